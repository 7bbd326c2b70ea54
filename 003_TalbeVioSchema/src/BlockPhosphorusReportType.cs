namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class BlockPhosphorusReportType : BlockReportType {
        
        private int blockIDField;
        
        private double lostToWaterField;
        
        private double totalLostField;
        
        private RunOffStatusEnum soilField;
        
        private RunOffStatusEnum fertiliserField;
        
        private RunOffStatusEnum effluentField;
        
        private bool fertiliserWarningField;
        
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
        public double TotalLost {
            get {
                return this.totalLostField;
            }
            set {
                this.totalLostField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LostToWater {
            get {
                return this.lostToWaterField;
            }
            set {
                this.lostToWaterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RunOffStatusEnum Soil {
            get {
                return this.soilField;
            }
            set {
                this.soilField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RunOffStatusEnum Fertiliser {
            get {
                return this.fertiliserField;
            }
            set {
                this.fertiliserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RunOffStatusEnum Effluent {
            get {
                return this.effluentField;
            }
            set {
                this.effluentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool FlagFertiliserWarning {
            get {
                return this.fertiliserWarningField;
            }
            set {
                this.fertiliserWarningField = value;
            }
        }
    }
}
