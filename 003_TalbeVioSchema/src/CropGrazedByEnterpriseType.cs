namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CropGrazedByEnterpriseType {

        private int enterpriseIDField;

        private bool enterpriseIDFieldSpecified;

        private double percentGrazedField;

        private bool percentGrazedFieldSpecified;

        [XmlAttributeAttribute()]
        public int EnterpriseID {
            get {
                return this.enterpriseIDField;
            }
            set {
                this.enterpriseIDField = value;
                this.enterpriseIDFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool EnterpriseIDSpecified {
            get {
                return this.enterpriseIDFieldSpecified;
            }
            set {
                this.enterpriseIDFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public double GrazedPercentage {
            get {
                return this.percentGrazedField;
            }
            set {
                this.percentGrazedField = value;
                this.percentGrazedFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool GrazedPercentageSpecified {
            get {
                return this.percentGrazedFieldSpecified;
            }
            set {
                this.percentGrazedFieldSpecified = value;
            }
        }

        [XmlIgnoreAttribute()]
        [IgnoreOnValidation]
        public LivestockEnterpriseType Enterprise { get; set; }
    }
}
