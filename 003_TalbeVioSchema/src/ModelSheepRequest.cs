/*
 * Sheep variant of the weaned-and-birth request with a SheepModelResult element, which adds
 * nothing beyond the inherited dates and start age.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelSheepRequest : ModelWeanedAndBirthRequest {
        
        private SheepModelResult resultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SheepModelResult Result {
            // Creating the result on first read keeps the property non-null for callers and the
            // serializer.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new SheepModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
