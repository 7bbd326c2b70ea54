namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ScenarioPhosphorusReportType : ScenarioReportType {
        
        private double lostToWaterField;
        
        private double totalLostField;
        
        private double riparianField;
        
        private double otherSourcesField;
        
        private double fullFarmField;

        private double fullFarmRateField;
        
        private bool pondLossIncludedField;
        
        private bool pondLossIncludedFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PondLossIncluded {
            get {
                return this.pondLossIncludedField;
            }
            set {
                this.pondLossIncludedField = value;
                this.pondLossIncludedFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PondLossIncludedSpecified {
            get {
                return this.pondLossIncludedFieldSpecified;
            }
            set {
                this.pondLossIncludedFieldSpecified = value;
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
        public double OtherSources {
            get {
                return this.otherSourcesField;
            }
            set {
                this.otherSourcesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Riparian {
            get {
                return this.riparianField;
            }
            set {
                this.riparianField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TotalFarmOutput {
            get {
                return this.fullFarmField;
            }
            set {
                this.fullFarmField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FarmLostToWater {
            get {
                return this.fullFarmRateField;
            }
            set {
                this.fullFarmRateField = value;
            }
        }
    }
}
