/*
 * Gives the weaned-and-birth request a beef-typed Result element.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelBeefRequest : ModelWeanedAndBirthRequest {
        
        private BeefModelResult resultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BeefModelResult Result {
            // The getter creates an empty result on first read, so callers and the serializer
            // never see null; assigning null only resets it until the next read.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new BeefModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
