/*
 * Soil-test output: two scalar values, ASC and TBKReserveK, written as unqualified child elements,
 * plus a list of typical nutrient values. The list is wrapped in a TypicalValues element with one
 * NutrientItem element per entry.
 */
namespace TalbeVio.Schema {
    using System.Collections.Generic;
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class SoilTestModelResult : OverseeerEngineModelResult {
        
        /// <summary>
        /// Written as an element rather than an attribute and without a Specified flag, so ASC
        /// always appears, as 0 when unset.
        /// </summary>
        private int ascField;
        
        private double tbkReserveKField;
        
        private List<NutrientItemType> typicalValuesField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int ASC {
            get {
                return this.ascField;
            }
            set {
                this.ascField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TBKReserveK {
            get {
                return this.tbkReserveKField;
            }
            set {
                this.tbkReserveKField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<NutrientItemType> TypicalValues {
            // Creating the list on first read lets callers add items at once and gives the
            // deserializer a list to fill; an empty list still yields an empty TypicalValues
            // wrapper.
            get {
                if ((this.typicalValuesField == null)) {
                    this.typicalValuesField = new List<NutrientItemType>();
                }
                return this.typicalValuesField;
            }
            set {
                this.typicalValuesField = value;
            }
        }
    }
}
