namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportTargetNType {
        
        private BlockEffluentReportTargetNItemType maintenanceRateField;
        
        private BlockEffluentReportTargetNItemType correspondingRateField;
        
        private BlockEffluentReportTargetNItemType fertiliserRequiredField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetNItemType CorrespondingRate {
            get {
                if ((this.correspondingRateField == null)) {
                    this.correspondingRateField = new BlockEffluentReportTargetNItemType();
                }
                return this.correspondingRateField;
            }
            set {
                this.correspondingRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetNItemType MaintenanceRate {
            get {
                if ((this.maintenanceRateField == null)) {
                    this.maintenanceRateField = new BlockEffluentReportTargetNItemType();
                }
                return this.maintenanceRateField;
            }
            set {
                this.maintenanceRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetNItemType FertiliserRequired {
            get {
                if ((this.fertiliserRequiredField == null)) {
                    this.fertiliserRequiredField = new BlockEffluentReportTargetNItemType();
                }
                return this.fertiliserRequiredField;
            }
            set {
                this.fertiliserRequiredField = value;
            }
        }
    }
}
