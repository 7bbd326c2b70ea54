namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OverseerObjectIDType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class OverseerObjectTagType {

        private string tagField;

        private bool tagFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Tag {
            get {
                return this.tagField;
            }
            set {
                this.tagField = value;
                this.tagFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TagSpecified {
            get {
                return this.tagFieldSpecified;
            }
            set {
                this.tagFieldSpecified = value;
            }
        }
    }
}
