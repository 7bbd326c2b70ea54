/*
 * Holds a fuel amount and an area as XML attributes, and is the base type under which
 * XmlSerializer can also read and write three derived kinds of fuel-use entry. Each value setter
 * also sets its matching Specified flag, which XmlSerializer checks to decide whether to write
 * that attribute, so a value that was never assigned is left out of the output.
 */
namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <summary>
    /// XmlInclude registers these subclasses with the serializer, so an instance of one of them
    /// held as a FuelUseAreaType is written with an xsi:type and read back as that subclass.
    /// </summary>
    [XmlInclude(typeof(FuelUseAreaGeneral))]
    [XmlInclude(typeof(FuelUseAreaUserDefined))]
    [XmlInclude(typeof(FuelUseAreaCropSpecific))]
    [XmlTypeAttribute(Namespace = "farm-engine.example")]
    public class FuelUseAreaType
    {
        private int fuelUsed_lthaField;
        private bool fuelUse_lthaFieldSpecified;
        private int area_haField;
        private bool area_haFieldSpecified;

        [XmlAttribute]
        public int FuelUsed {
            get {
                return this.fuelUsed_lthaField;
            }
            set {
                this.fuelUsed_lthaField = value;
                this.fuelUse_lthaFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool FuelUsedSpecified {
            get {
                return this.fuelUse_lthaFieldSpecified;
            }
            // Setting this to false keeps the stored number but stops FuelUsed from being written
            // as an attribute.
            set {
                this.fuelUse_lthaFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int Area_ha {
            get {
                return this.area_haField;
            }
            set {
                this.area_haField = value;
                this.area_haFieldSpecified = true;
            }
        }

        [XmlIgnore()]
        public bool Area_haSpecified {
            get {
                return this.area_haFieldSpecified;
            }
            set {
                this.area_haFieldSpecified = value;
            }
        }
    }
}
