/*
 * Soil-test request for fruit crop blocks, adding a HortSystemEnum attribute to the members
 * inherited from ModelSoilTestRequest; lacking a Specified flag, it is always serialized.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class ModelFruitCropSoilTestRequest : ModelSoilTestRequest {

        private HortSystemEnum typeOfFruitCropBlock;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HortSystemEnum TypeOfFruitCropBlock
        {
            get
            {
                return this.typeOfFruitCropBlock;
            }
            set
            {
                this.typeOfFruitCropBlock = value;
            }
        }
    }
}
