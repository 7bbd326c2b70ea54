/*
 * Extends the weaned-and-birth result with one integer attribute, LatactionLength_Days. It has no
 * Specified flag, so every serialization writes it, as 0 when unset.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class DairyWeanedAndBirthModelResult : WeanedAndBirthModelResult {
        
        private int latactionLengthDaysField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LatactionLength_Days {
            get {
                return this.latactionLengthDaysField;
            }
            set {
                this.latactionLengthDaysField = value;
            }
        }
    }
}
