namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class BlockEffluentReportType : BlockReportType {
        
        private int blockIDField;
        
        private BlockEffluentReportTargetKType maintenanceKField;
        
        private BlockEffluentReportTargetNType nitrogenKgField;
        
        private BlockEffluentReportTargetKType potassiumKgField;
        
        private BlockEffluentReportComparisonType comparisonField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int BlockID {
            get {
                return this.blockIDField;
            }
            set {
                this.blockIDField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetKType PotassiumMaintenance {
            get {
                if ((this.maintenanceKField == null)) {
                    this.maintenanceKField = new BlockEffluentReportTargetKType();
                }
                return this.maintenanceKField;
            }
            set {
                this.maintenanceKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetNType Nitrogen150kg {
            get {
                if ((this.nitrogenKgField == null)) {
                    this.nitrogenKgField = new BlockEffluentReportTargetNType();
                }
                return this.nitrogenKgField;
            }
            set {
                this.nitrogenKgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportTargetKType Potassium100Kg {
            get {
                if ((this.potassiumKgField == null)) {
                    this.potassiumKgField = new BlockEffluentReportTargetKType();
                }
                return this.potassiumKgField;
            }
            set {
                this.potassiumKgField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentReportComparisonType NutrientComparison {
            get {
                if ((this.comparisonField == null)) {
                    this.comparisonField = new BlockEffluentReportComparisonType();
                }
                return this.comparisonField;
            }
            set {
                this.comparisonField = value;
            }
        }
    }
}
