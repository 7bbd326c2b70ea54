namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlIncludeAttribute(typeof(ModelPastoralSoilTestRequest))]
    [XmlIncludeAttribute(typeof(ModelFruitCropSoilTestRequest))]
    [XmlIncludeAttribute(typeof(ModelCutAndCarrySoilTestRequest))]
    [XmlIncludeAttribute(typeof(ModelArableCropSoilTestRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelSoilTestRequest : TalbeVioModelRequestItem {
        
        private SoilGroupEnum soilGroupField;
        
        private SoilOrderEnum soilOrderField;
        
        private SoilTestModelResult resultField;

        private bool isDairyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilGroupEnum SoilGroup {
            get {
                return this.soilGroupField;
            }
            set {
                this.soilGroupField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilOrderEnum SoilOrder {
            get {
                return this.soilOrderField;
            }
            set {
                this.soilOrderField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilTestModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new SoilTestModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsDairy
        {
            get
            {
                return this.isDairyField;
            }
            set
            {
                this.isDairyField = value;
            }
        }
    }
}
