namespace TalbeVio.Schema {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    public partial class CropRotationLandUsageResult : OverseeerEngineModelResult {
        
        private List<ModelCropRotationLandUsageYearMonthItemResult> landUsageField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("LandUsage", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<ModelCropRotationLandUsageYearMonthItemResult> LandManagement {
            get {
                if ((this.landUsageField == null)) {
                    this.landUsageField = new List<ModelCropRotationLandUsageYearMonthItemResult>();
                }
                return this.landUsageField;
            }
            set {
                this.landUsageField = value;
            }
        }
    }
}
