/*
 * Gives the weaned-and-birth request a Result of type DairyGoatModelResult, created on first read
 * so it is never null when fetched and is always present when serialized.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelDairyGoatRequest : ModelWeanedAndBirthRequest {
        
        private DairyGoatModelResult resultField;

        /// <remarks/>
        public DairyGoatModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new DairyGoatModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
