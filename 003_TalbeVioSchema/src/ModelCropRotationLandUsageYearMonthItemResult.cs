namespace TalbeVio.Schema {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class ModelCropRotationLandUsageYearMonthItemResult : ModelCropRotationLandUsageYearMonthItem {
        
        private bool matureField;
        
        private List<CropManagementEnum> managementOptionsAllowedField;
        
        private bool allowedField;

        private string messageField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Allowed
        {
            get
            {
                return this.allowedField;
            }
            set
            {
                this.allowedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCropMature {
            get {
                return this.matureField;
            }
            set {
                this.matureField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("Option", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<CropManagementEnum> ManagementOptionsAllowed {
            get {
                if ((this.managementOptionsAllowedField == null)) {
                    this.managementOptionsAllowedField = new List<CropManagementEnum>();
                }
                return this.managementOptionsAllowedField;
            }
            set {
                this.managementOptionsAllowedField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Message
        {
            get
            {
                return this.messageField;
            }
            set
            {
                this.messageField = value;
            }
        }
    }
}
