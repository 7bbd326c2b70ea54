/*
 * Request item carrying region, nearest town and breed as XML attributes, paired with a
 * DairyModelResult that holds the computed replacement rate and mature weight.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelDairyRequest : TalbeVioModelRequestItem {
         
        /// <summary>
        /// Enum fields start at the enum value 0, and because these have no Specified flag the
        /// serializer always tries to write them, so an unset breed is sent as that default.
        /// </summary>
        private DairyBreedEnum breedField;
        
        private NearestTownEnum nearestTownField;
        
        private RegionEnum regionField;
        
        private DairyModelResult resultField;
      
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
        public DairyModelResult Result {
            // Lazily created on first read; without an XmlElement attribute the property is still
            // serialized as an element named Result.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new DairyModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
