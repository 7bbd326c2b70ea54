namespace TalbeVio.Schema {
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepMonthlyStockClassType))]
    public class SheepStockClassType : StockClassType {
        
        private SheepBreedEnum breedField;
        
        private bool breedFieldSpecified;
        
        private bool matedField;
        
        private bool matedFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SheepBreedEnum Breed {
            get {
                return this.breedField;
            }
            set {
                this.breedField = value;
                this.breedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreedSpecified {
            get {
                return this.breedFieldSpecified;
            }
            set {
                this.breedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Mated {
            get {
                return this.matedField;
            }
            set {
                this.matedField = value;
                this.matedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MatedSpecified {
            get {
                return this.matedFieldSpecified;
            }
            set {
                this.matedFieldSpecified = value;
            }
        }
    }
}
