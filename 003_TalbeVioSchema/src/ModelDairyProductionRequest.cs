/*
 * Request item that sends breed, region, nearest town and a milk-solids figure as XML attributes
 * and receives a DairyProductionModelResult as a child Result element. The inputs are plain stored
 * values; the result object is created lazily so it exists even before any model has filled it.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelDairyProductionRequest : TalbeVioModelRequestItem {
        
        private DairyBreedEnum breedField;
        
        private RegionEnum regionField;
        
        private NearestTownEnum nearestTownField;
        
        /// <summary>
        /// Stored as an integer with no bounds check; zero or negative values pass through as
        /// given, and a missing attribute leaves 0.
        /// </summary>
        private int milkSolidsField;
        
        private DairyProductionModelResult resultField;
        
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
        public int MilkSolids {
            get {
                return this.milkSolidsField;
            }
            set {
                this.milkSolidsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public DairyProductionModelResult Result {
            // Reading Result on a fresh request, or on one deserialized without a Result element,
            // yields a new empty result, and serialization always emits the element because the
            // getter never returns null.
            get {
                if ((this.resultField == null)) {
                    this.resultField = new DairyProductionModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
}
