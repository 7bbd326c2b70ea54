namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelSoilTestAdvancedRequest : TalbeVioModelRequestItem {
        
        private SoilGroupEnum soilGroupField;
        
        private SoilOrderEnum soilOrderField;
        
        private double carbonField;
        
        private int clayField;
        
        private int bulkDensityField;
        
        private bool isDairyOnBlockField;
        
        private SoilTextureEnum topSoilTextureField;
        
        private SoilTestAdvancedModelResult resultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilTestAdvancedModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new SoilTestAdvancedModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsDairyOnBlock {
            get {
                return this.isDairyOnBlockField;
            }
            set {
                this.isDairyOnBlockField = value;
            }
        }
        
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
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Carbon {
            get {
                return this.carbonField;
            }
            set {
                this.carbonField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Clay {
            get {
                return this.clayField;
            }
            set {
                this.clayField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BulkDensity {
            get {
                return this.bulkDensityField;
            }
            set {
                this.bulkDensityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilTextureEnum TopSoilTexture {
            get {
                return this.topSoilTextureField;
            }
            set {
                this.topSoilTextureField = value;
            }
        }
    }
}
