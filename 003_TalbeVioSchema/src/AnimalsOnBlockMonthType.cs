namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class AnimalsOnBlockMonthType {
        
        private MonthEnum monthField;
        
        private bool monthFieldSpecified;
        
        private int enterpriseIDField;
        
        private bool enterpriseIDFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.monthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EnterpriseID {
            get {
                return this.enterpriseIDField;
            }
            set {
                this.enterpriseIDField = value;
                this.enterpriseIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnterpriseIDSpecified {
            get {
                return this.enterpriseIDFieldSpecified;
            }
            set {
                this.enterpriseIDFieldSpecified = value;
            }
        }
    }
}
