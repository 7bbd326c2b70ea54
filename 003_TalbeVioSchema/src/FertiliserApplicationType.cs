namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SolidEffluentApplicationMonthType : MonthAllocationType {

        private string sourceField;

        [XmlAttributeAttribute()]
        public string Source {
            get {
                return this.sourceField;
            }
            set {
                this.sourceField = value;
            }
        }
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    [XmlIncludeAttribute(typeof(FertiliserCropApplicationMonthType))]
    public class FertiliserApplicationMonthType : MonthAllocationType {
    }

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class FertiliserCropApplicationMonthType : FertiliserApplicationMonthType {

        private NitrogenFertAppMethodEnum nFertAppMethodField;

        private bool nFertAppMethodFieldSpecified;

        [XmlAttributeAttribute()]
        public NitrogenFertAppMethodEnum NFertAppMethod {
            get {
                return this.nFertAppMethodField;
            }
            set {
                this.nFertAppMethodField = value;
                this.nFertAppMethodFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool NFertAppMethodSpecified {
            get {
                return this.nFertAppMethodFieldSpecified;
            }
            set {
                this.nFertAppMethodFieldSpecified = value;
            }
        }
    }
}
