namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportTargetKType {
        
        private int maintenanceRateField;
        
        private BlockEffluentReportTargetKItemType correspondingRateField;
        
        private int fertiliserRequiredField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetKItemType CorrespondingRate {
            get {
                if ((this.correspondingRateField == null)) {
                    this.correspondingRateField = new BlockEffluentReportTargetKItemType();
                }
                return this.correspondingRateField;
            }
            set {
                this.correspondingRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int MaintenanceRateP {
            get {
                return this.maintenanceRateField;
            }
            set {
                this.maintenanceRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int FertiliserRequiredP {
            get {
                return this.fertiliserRequiredField;
            }
            set {
                this.fertiliserRequiredField = value;
            }
        }
    }
}
