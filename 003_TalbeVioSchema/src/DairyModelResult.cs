/*
 * Carries two integer outputs, a replacement rate and a mature weight, each read and written as an
 * XML attribute of the result element. Neither has a Specified companion, so an unset value still
 * serializes as 0.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class DairyModelResult : OverseeerEngineModelResult {
        
        private int matureWeightField;
        
        private int replacementRateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ReplacementRate {
            get {
                return this.replacementRateField;
            }
            set {
                this.replacementRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MatureWeight {
            get {
                return this.matureWeightField;
            }
            set {
                this.matureWeightField = value;
            }
        }
    }
}
