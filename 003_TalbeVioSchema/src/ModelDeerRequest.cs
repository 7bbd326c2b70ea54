/*
 * Deer variant of the weaned-and-birth request, adding a breed attribute and a DeerModelResult
 * element.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;

    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelDeerRequest : ModelWeanedAndBirthRequest {
        
        private DeerModelResult resultField;
        
        /// <summary>
        /// No Specified flag marks this optional, so the breed attribute is always written, holding
        /// the enum value 0 when never set.
        /// </summary>
        private DeerBreedEnum breedField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DeerBreedEnum Breed {
            get {
                return this.breedField;
            }
            set {
                this.breedField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DeerModelResult Result {
            // Lazy creation means the result is never null when read.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new DeerModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
