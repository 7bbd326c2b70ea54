/*
 * Dairy variant of the weaned-and-birth request: region, nearest town and breed travel as XML
 * attributes, and the reply comes back in a DairyWeanedAndBirthModelResult holding birth and
 * weaned dates, start age and LatactionLength_Days.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelDairyWeanedAndBirthRequest : ModelWeanedAndBirthRequest {
         
        /// <summary>
        /// Declared here rather than inherited, since the ModelWeanedAndBirthRequest base adds no
        /// members of its own.
        /// </summary>
        private DairyBreedEnum breedField;
        
        private NearestTownEnum nearestTownField;
        
        private RegionEnum regionField;
        
        private DairyWeanedAndBirthModelResult resultField;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RegionEnum Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NearestTownEnum NearestTown {
            get {
                return this.nearestTownField;
            }
            set {
                this.nearestTownField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DairyBreedEnum Breed {
            get {
                return this.breedField;
            }
            set {
                this.breedField = value;
            }
        }
        
        /// <remarks/>
        public DairyWeanedAndBirthModelResult Result {
            // Never returns null: an absent result is replaced by a new empty one on read, which
            // also makes the serializer always write a Result element.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new DairyWeanedAndBirthModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
