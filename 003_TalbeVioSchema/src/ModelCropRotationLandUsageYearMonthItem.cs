namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelCropRotationLandUsageYearMonthItemResult))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class ModelCropRotationLandUsageYearMonthItem {
        
        private MonthEnum monthField;
        
        private CropManagementEnum managementOptionField;
        
        private CropSeqNumEnum typeOfCropField;
        
        private int assessmentYearIndexField;
        
        private bool finalHarvestField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AssessmentYearIndex {
            get {
                return this.assessmentYearIndexField;
            }
            set {
                this.assessmentYearIndexField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CropManagementEnum ManagementOption {
            get {
                return this.managementOptionField;
            }
            set {
                this.managementOptionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CropSeqNumEnum TypeOfCrop {
            get {
                return this.typeOfCropField;
            }
            set {
                this.typeOfCropField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FinalHarvest {
            get {
                return this.finalHarvestField;
            }
            set {
                this.finalHarvestField = value;
            }
        }
    }
}
