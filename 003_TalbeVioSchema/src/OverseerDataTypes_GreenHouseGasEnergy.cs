/*
 * Holds the greenhouse-gas energy footprint section of an XML document as plain classes that
 * System.Xml.Serialization.XmlSerializer reads and writes. GreenHouseGasEnergyFootprintType is the
 * parent and reaches its fuel, electricity, other-input and capital parts through child-element
 * properties, and the capital part nests a further block of tractor implement counts. Every data
 * property is paired with a public bool named after it plus "Specified", which the serializer
 * checks before writing and sets when reading, so an unset value and an explicit zero or false
 * stay distinct. Setters raise that flag as a side effect (object-typed ones only for a non-null
 * value), and the Specified properties can lower it again without touching the stored value.
 */
namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <summary>
    /// Parent of the four optional child elements. The XmlType attribute puts this type in the
    /// namespace it names, while each child below is marked Unqualified, so the child element names
    /// are written without a namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GreenHouseGasEnergyFootprintType {
        
        /// <summary>
        /// Only the public properties are seen by the serializer, so the order in which these
        /// private fields are declared has no effect on the XML.
        /// </summary>
        private GHGFootprintFuelType fuelField;
        
        /// <summary>
        /// Stays false until a non-null object is assigned through Fuel or FuelSpecified is set to
        /// true; lazy creation in the getter does not change it.
        /// </summary>
        private bool fuelFieldSpecified;
        
        private GHGFootprintElectricityType electricityField;
        
        private bool electricityFieldSpecified;
        
        private GHGFootprintOtherFarmInputsType otherField;
        
        private bool otherFieldSpecified;
        
        private GHGFootprintFarmCapitalType capitalField;
        
        private bool capitalFieldSpecified;
        
        /// <summary>
        /// Child element named after the property; its getter and setter share the flag with
        /// ElectricitySpecified.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintElectricityType Electricity {
            get {
                // Creates an empty object on first read so a caller can write
                // Electricity.Usage_kWhayr = 500 without a null check. That read does not raise
                // the flag, so the Electricity element is still left out of the output until
                // ElectricitySpecified is set to true or an object is assigned.
                if ((this.electricityField == null)) {
                    this.electricityField = new GHGFootprintElectricityType();
                }
                return this.electricityField;
            }
            set {
                this.electricityField = value;
                // Assigning null lowers the flag and leaves the field null, so the next read hands
                // back a fresh empty object instead of null; assigning any object raises the flag.
                this.electricityFieldSpecified = (value != null);
            }
        }
        
        /// <summary>
        /// XmlSerializer pairs this with Electricity by name: when it is false the element is
        /// skipped on write, and after a read it is true only if the element was present. XmlIgnore
        /// keeps the flag itself out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ElectricitySpecified {
            get {
                return this.electricityFieldSpecified;
            }
            set {
                this.electricityFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintFuelType Fuel {
            get {
                // Same lazy creation as Electricity: Fuel never reads back as null, so a caller
                // that fills in values on it must also set FuelSpecified, or assign the object
                // through the setter, for the element to be written.
                if ((this.fuelField == null)) {
                    this.fuelField = new GHGFootprintFuelType();
                }
                return this.fuelField;
            }
            set {
                this.fuelField = value;
                // A non-null assignment is the usual way to mark the fuel block as present; null
                // unmarks it and drops the stored object.
                this.fuelFieldSpecified = (value != null);
            }
        }
        
        /// <summary>
        /// Can be set to false to drop the Fuel element from the output while the object and its
        /// values stay in memory.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FuelSpecified {
            get {
                return this.fuelFieldSpecified;
            }
            set {
                this.fuelFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintOtherFarmInputsType Other {
            get {
                // Lazily created like the other children; reading Other alone never makes the
                // element appear in the XML.
                if ((this.otherField == null)) {
                    this.otherField = new GHGFootprintOtherFarmInputsType();
                }
                return this.otherField;
            }
            set {
                this.otherField = value;
                // Raises the flag for any object, including one whose own values were never set.
                // Such an object is written as an empty element because each of its attributes is
                // still unflagged.
                this.otherFieldSpecified = (value != null);
            }
        }
        
        /// <summary>
        /// Controls output of the Other element; the serializer sets it to true on read when the
        /// element is found.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherSpecified {
            get {
                return this.otherFieldSpecified;
            }
            set {
                this.otherFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintFarmCapitalType Capital {
            get {
                // Returns a new empty capital block on first read instead of null. Like the
                // others, it leaves CapitalSpecified false until the flag is set directly or an
                // object is assigned.
                if ((this.capitalField == null)) {
                    this.capitalField = new GHGFootprintFarmCapitalType();
                }
                return this.capitalField;
            }
            set {
                this.capitalField = value;
                // A non-null value marks Capital for output; null clears both the object and the
                // flag.
                this.capitalFieldSpecified = (value != null);
            }
        }
        
        /// <summary>
        /// Lowering this hides the whole capital block, including its nested implement counts, from
        /// the output.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CapitalSpecified {
            get {
                return this.capitalFieldSpecified;
            }
            set {
                this.capitalFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Farm capital figures, written as attributes of the Capital element plus one nested
    /// TractorPoweredImplements element. Each value-typed property is optional on its own: its flag
    /// starts false, so an attribute that was never assigned is left out, while one assigned 0 or
    /// false is written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFarmCapitalType {
        
        /// <summary>
        /// Numeric fields default to 0 and bool fields to false, which is why each keeps a separate
        /// flag: the value alone cannot show whether it was ever set.
        /// </summary>
        private double totalBuildingFloorAreaField;

        private bool totalBuildingFloorAreaFieldSpecified;

        private double totalTrackRaceLengthField;

        private bool totalTrackRaceLengthFieldSpecified;
        
        private double totalBoundaryFenceLengthField;
        
        private bool totalBoundaryFenceLengthFieldSpecified;
        
        private double totalInternalFenceLengthField;
        
        private bool totalInternalFenceLengthFieldSpecified;
        
        private double totalOpenDrainLengthField;
        
        private bool totalOpenDrainLengthFieldSpecified;
        
        private double totalPipeAreaField;
        
        private bool totalPipeAreaFieldSpecified;
        
        private double totalModelDrainAreaField;
        
        private bool totalModelDrainAreaFieldSpecified;
        
        private double totalHumpHollowAreaField;
        
        private bool totalHumpHollowAreaFieldSpecified;
        
        /// <summary>
        /// Counts here are int, while the lengths, areas and horse power are double, so fractional
        /// counts cannot be held.
        /// </summary>
        private int tractorCountField;
        
        private bool tractorCountFieldSpecified;
        
        private double tractorHorsePowerField;
        
        private bool tractorHorsePowerFieldSpecified;
        
        private int LightTruckUteCountField;
        
        private bool LightTruckUteCountFieldSpecified;
        
        private int twoWheelerMotorBikeCountField;
        
        private bool twoWheelerMotorBikeCountFieldSpecified;
        
        private int fourWheelerMotorBikeCountField;
        
        private bool fourWheelerMotorBikeCountFieldSpecified;
        
        private int heavyTruckWeightField;
        
        private bool heavyTruckWeightFieldSpecified;
        
        /// <summary>
        /// Object-typed field; it follows the null-aware flag rule used in the parent class rather
        /// than the rule of the value fields, whose setters raise the flag on every assignment.
        /// </summary>
        private GHGFootprintTractorPoweredImplementType tractorPoweredImplementsField;
        
        private bool tractorPoweredImplementsFieldSpecified;
        
        private int dairyShedField;
        
        private bool dairyShedFieldSpecified;
        
        private int paddockCountField;
        
        private bool paddockCountFieldSpecified;
        
        /// <summary>
        /// For these two bool fields the flag is the only way to tell a value set to false from one
        /// never set.
        /// </summary>
        private bool internalElectricFenceField;
        
        private bool internalElectricFenceFieldSpecified;
        
        private bool waterReticulatedField;
        
        private bool waterReticulatedFieldSpecified;
        
        /// <summary>
        /// Serialized as an attribute named after the property. The number is written in
        /// culture-invariant form, so 1250.5 becomes "1250.5" whatever the machine's locale.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalBuildingFloorArea {
            get {
                return this.totalBuildingFloorAreaField;
            }
            set {
                this.totalBuildingFloorAreaField = value;
                // Any assignment marks the attribute as present, including 0: setting 0 writes
                // TotalBuildingFloorArea="0" rather than omitting it. On read the setter runs only
                // for attributes that are present, so a missing one leaves the flag false and the
                // value 0.
                this.totalBuildingFloorAreaFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Setting this to false after a value was assigned keeps the number in memory but omits
        /// the attribute. Setting it to true without assigning a value writes the default "0".
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalBuildingFloorAreaSpecified {
            get {
                return this.totalBuildingFloorAreaFieldSpecified;
            }
            set {
                this.totalBuildingFloorAreaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional double attribute, written only while TotalTrackRaceLengthSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalTrackRaceLength {
            get {
                return this.totalTrackRaceLengthField;
            }
            set {
                this.totalTrackRaceLengthField = value;
                // The later call wins: assigning a length after setting
                // TotalTrackRaceLengthSpecified to false raises the flag again, and setting the
                // flag to false after the assignment hides the value.
                this.totalTrackRaceLengthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalTrackRaceLengthSpecified {
            get {
                return this.totalTrackRaceLengthFieldSpecified;
            }
            set {
                this.totalTrackRaceLengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional double attribute on Capital; its flag is raised by the setter below and can be
        /// lowered through TotalBoundaryFenceLengthSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalBoundaryFenceLength {
            get {
                return this.totalBoundaryFenceLengthField;
            }
            set {
                this.totalBoundaryFenceLengthField = value;
                this.totalBoundaryFenceLengthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalBoundaryFenceLengthSpecified {
            get {
                return this.totalBoundaryFenceLengthFieldSpecified;
            }
            set {
                this.totalBoundaryFenceLengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Kept apart from the boundary fence length; each has its own flag, so one can be written
        /// while the other is omitted.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalInternalFenceLength {
            get {
                return this.totalInternalFenceLengthField;
            }
            set {
                this.totalInternalFenceLengthField = value;
                this.totalInternalFenceLengthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalInternalFenceLengthSpecified {
            get {
                return this.totalInternalFenceLengthFieldSpecified;
            }
            set {
                this.totalInternalFenceLengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional double attribute; a value read from XML also raises the flag, since the
        /// serializer goes through this setter.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalOpenDrainLength {
            get {
                return this.totalOpenDrainLengthField;
            }
            set {
                this.totalOpenDrainLengthField = value;
                this.totalOpenDrainLengthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalOpenDrainLengthSpecified {
            get {
                return this.totalOpenDrainLengthFieldSpecified;
            }
            set {
                this.totalOpenDrainLengthFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional double attribute written only while its flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalPipeArea {
            get {
                return this.totalPipeAreaField;
            }
            set {
                this.totalPipeAreaField = value;
                this.totalPipeAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalPipeAreaSpecified {
            get {
                return this.totalPipeAreaFieldSpecified;
            }
            set {
                this.totalPipeAreaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Both this property and TotalMoleDrainAreaSpecified use the totalModelDrainArea fields,
        /// and the XML attribute takes its name from the property, TotalMoleDrainArea.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalMoleDrainArea {
            get {
                return this.totalModelDrainAreaField;
            }
            set {
                this.totalModelDrainAreaField = value;
                this.totalModelDrainAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalMoleDrainAreaSpecified {
            get {
                return this.totalModelDrainAreaFieldSpecified;
            }
            set {
                this.totalModelDrainAreaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional double attribute; as with the other areas, an explicit 0 is written while an
        /// untouched value is not.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalHumpHollowArea {
            get {
                return this.totalHumpHollowAreaField;
            }
            set {
                this.totalHumpHollowAreaField = value;
                this.totalHumpHollowAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalHumpHollowAreaSpecified {
            get {
                return this.totalHumpHollowAreaFieldSpecified;
            }
            set {
                this.totalHumpHollowAreaFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Parsed as a 32-bit integer on read, so a document value with a decimal part, such as
        /// "2.5", cannot be converted and makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TractorCount {
            get {
                return this.tractorCountField;
            }
            set {
                this.tractorCountField = value;
                // Raising the flag here means TractorCount = 0 produces TractorCount="0" in the
                // output, unlike a tractor count that was never assigned.
                this.tractorCountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TractorCountSpecified {
            get {
                return this.tractorCountFieldSpecified;
            }
            set {
                this.tractorCountFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Held as double, unlike TractorCount, so a value such as 85.5 round-trips unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TractorHorsePower {
            get {
                return this.tractorHorsePowerField;
            }
            set {
                this.tractorHorsePowerField = value;
                this.tractorHorsePowerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TractorHorsePowerSpecified {
            get {
                return this.tractorHorsePowerFieldSpecified;
            }
            set {
                this.tractorHorsePowerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The attribute is named LightTruckCount after the property, while the backing fields are
        /// named LightTruckUteCount; the serializer sees only the property name.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LightTruckCount {
            get {
                return this.LightTruckUteCountField;
            }
            set {
                this.LightTruckUteCountField = value;
                this.LightTruckUteCountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LightTruckCountSpecified {
            get {
                return this.LightTruckUteCountFieldSpecified;
            }
            set {
                this.LightTruckUteCountFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute with its own flag, set whenever a count is assigned.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TwoWheelerMotorBikeCount {
            get {
                return this.twoWheelerMotorBikeCountField;
            }
            set {
                this.twoWheelerMotorBikeCountField = value;
                this.twoWheelerMotorBikeCountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TwoWheelerMotorBikeCountSpecified {
            get {
                return this.twoWheelerMotorBikeCountFieldSpecified;
            }
            set {
                this.twoWheelerMotorBikeCountFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; it is independent of the two-wheeler count, so either can be
        /// omitted alone.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FourWheelerMotorBikeCount {
            get {
                return this.fourWheelerMotorBikeCountField;
            }
            set {
                this.fourWheelerMotorBikeCountField = value;
                this.fourWheelerMotorBikeCountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FourWheelerMotorBikeCountSpecified {
            get {
                return this.fourWheelerMotorBikeCountFieldSpecified;
            }
            set {
                this.fourWheelerMotorBikeCountFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Held as int, so a document value with a decimal part cannot be read into it.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HeavyTruckWeight {
            get {
                return this.heavyTruckWeightField;
            }
            set {
                this.heavyTruckWeightField = value;
                this.heavyTruckWeightFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeavyTruckWeightSpecified {
            get {
                return this.heavyTruckWeightFieldSpecified;
            }
            set {
                this.heavyTruckWeightFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The only child element of Capital. Unlike the attributes it is written only when
        /// TractorPoweredImplementsSpecified is true, and its getter creates an empty object rather
        /// than returning null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintTractorPoweredImplementType TractorPoweredImplements {
            get {
                // Creates the implement block on first read without flagging it, so counts set
                // through this getter stay out of the output until the flag is raised.
                if ((this.tractorPoweredImplementsField == null)) {
                    this.tractorPoweredImplementsField = new GHGFootprintTractorPoweredImplementType();
                }
                return this.tractorPoweredImplementsField;
            }
            set {
                this.tractorPoweredImplementsField = value;
                // Assigning a non-null block marks it for output; null clears it and the flag.
                this.tractorPoweredImplementsFieldSpecified = (value != null);
            }
        }
        
        /// <summary>
        /// Setting this to true also writes an empty TractorPoweredImplements element when none of
        /// its counts were assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TractorPoweredImplementsSpecified {
            get {
                return this.tractorPoweredImplementsFieldSpecified;
            }
            set {
                this.tractorPoweredImplementsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Backed by dairyShedField; the XML attribute takes its name DairyShedNumberOfCups from
        /// the property.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DairyShedNumberOfCups {
            get {
                return this.dairyShedField;
            }
            set {
                this.dairyShedField = value;
                this.dairyShedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DairyShedNumberOfCupsSpecified {
            get {
                return this.dairyShedFieldSpecified;
            }
            set {
                this.dairyShedFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written whenever a value was assigned, including 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PaddockCount {
            get {
                return this.paddockCountField;
            }
            set {
                this.paddockCountField = value;
                this.paddockCountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaddockCountSpecified {
            get {
                return this.paddockCountFieldSpecified;
            }
            set {
                this.paddockCountFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written as "true" or "false": assigning false still writes
        /// InternalElectricFence="false", while never assigning leaves the attribute out.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool InternalElectricFence {
            get {
                return this.internalElectricFenceField;
            }
            set {
                this.internalElectricFenceField = value;
                this.internalElectricFenceFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool InternalElectricFenceSpecified {
            get {
                return this.internalElectricFenceFieldSpecified;
            }
            set {
                this.internalElectricFenceFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional bool attribute; on read, a missing attribute leaves both the value and its flag
        /// false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WaterReticulated {
            get {
                return this.waterReticulatedField;
            }
            set {
                this.waterReticulatedField = value;
                this.waterReticulatedFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Last flag of the class. It can suppress a true value from output, since only the flag,
        /// not the value, decides whether the attribute is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WaterReticulatedSpecified {
            get {
                return this.waterReticulatedFieldSpecified;
            }
            set {
                this.waterReticulatedFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Counts per implement kind, each an optional int attribute of the TractorPoweredImplements
    /// element. An explicitly assigned 0 is written, while an untouched count is not.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintTractorPoweredImplementType {
        
        /// <summary>
        /// Each int count below is paired with its own flag field; no field is shared between two
        /// counts.
        /// </summary>
        private int mowerField;
        
        private bool mowerFieldSpecified;
        
        private int forageHarvesterField;
        
        private bool forageHarvesterFieldSpecified;
        
        private int silageWagonField;
        
        private bool silageWagonFieldSpecified;
        
        private int baleFeederField;
        
        private bool baleFeederFieldSpecified;
        
        private int frontEndLoaderField;
        
        private bool frontEndLoaderFieldSpecified;
        
        private int fertiliserSpreaderField;
        
        private bool fertiliserSpreaderFieldSpecified;
        
        private int sprayerField;
        
        private bool sprayerFieldSpecified;
        
        private int hayRakeField;
        
        private bool hayRakeFieldSpecified;
        
        private int hayBalerField;
        
        private bool hayBalerFieldSpecified;
        
        private int ploughField;
        
        private bool ploughFieldSpecified;
        
        private int discsField;
        
        private bool discsFieldSpecified;
        
        private int cultivatorField;
        
        private bool cultivatorFieldSpecified;
        
        private int harrowsField;
        
        private bool harrowsFieldSpecified;
        
        private int rollerField;
        
        private bool rollerFieldSpecified;
        
        private int drillField;
        
        private bool drillFieldSpecified;
        
        private int trailerField;
        
        private bool trailerFieldSpecified;
        
        private int postRammerField;
        
        private bool postRammerFieldSpecified;
        
        private int graderBladeField;
        
        private bool graderBladeFieldSpecified;

        /// <summary>
        /// Attribute named Mower after the property; its value is read and written as a 32-bit
        /// integer.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Mower {
            get {
                return this.mowerField;
            }
            set {
                this.mowerField = value;
                // Assigning any count, even 0, sets the flag, so Mower = 0 is written as
                // Mower="0".
                this.mowerFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Clearing this omits the Mower attribute while keeping the stored count.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MowerSpecified {
            get {
                return this.mowerFieldSpecified;
            }
            set {
                this.mowerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute, written only while ForageHarvesterSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ForageHarvester {
            get {
                return this.forageHarvesterField;
            }
            set {
                this.forageHarvesterField = value;
                this.forageHarvesterFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ForageHarvesterSpecified {
            get {
                return this.forageHarvesterFieldSpecified;
            }
            set {
                this.forageHarvesterFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; its flag is raised by assignment and by reading the attribute
        /// from XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SilageWagon {
            get {
                return this.silageWagonField;
            }
            set {
                this.silageWagonField = value;
                this.silageWagonFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SilageWagonSpecified {
            get {
                return this.silageWagonFieldSpecified;
            }
            set {
                this.silageWagonFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute with the same flag rules as the other implement counts.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BaleFeeder {
            get {
                return this.baleFeederField;
            }
            set {
                this.baleFeederField = value;
                this.baleFeederFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaleFeederSpecified {
            get {
                return this.baleFeederFieldSpecified;
            }
            set {
                this.baleFeederFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The attribute name comes from this property, FontEndLoader, not from the frontEndLoader
        /// fields behind it, so a document must use that spelling for the value to be read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FontEndLoader {
            get {
                return this.frontEndLoaderField;
            }
            set {
                this.frontEndLoaderField = value;
                this.frontEndLoaderFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FontEndLoaderSpecified {
            get {
                return this.frontEndLoaderFieldSpecified;
            }
            set {
                this.frontEndLoaderFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; a missing attribute on read leaves the count 0 and unflagged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FertiliserSpreader {
            get {
                return this.fertiliserSpreaderField;
            }
            set {
                this.fertiliserSpreaderField = value;
                this.fertiliserSpreaderFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserSpreaderSpecified {
            get {
                return this.fertiliserSpreaderFieldSpecified;
            }
            set {
                this.fertiliserSpreaderFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written only while SprayerSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Sprayer {
            get {
                return this.sprayerField;
            }
            set {
                this.sprayerField = value;
                this.sprayerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SprayerSpecified {
            get {
                return this.sprayerFieldSpecified;
            }
            set {
                this.sprayerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute kept apart from HayBaler; each carries its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HayRake {
            get {
                return this.hayRakeField;
            }
            set {
                this.hayRakeField = value;
                this.hayRakeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HayRakeSpecified {
            get {
                return this.hayRakeFieldSpecified;
            }
            set {
                this.hayRakeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HayBaler {
            get {
                return this.hayBalerField;
            }
            set {
                this.hayBalerField = value;
                this.hayBalerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HayBalerSpecified {
            get {
                return this.hayBalerFieldSpecified;
            }
            set {
                this.hayBalerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; a value too large for int in the document makes deserialization
        /// fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Plough {
            get {
                return this.ploughField;
            }
            set {
                this.ploughField = value;
                this.ploughFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PloughSpecified {
            get {
                return this.ploughFieldSpecified;
            }
            set {
                this.ploughFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written only while DiscsSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Discs {
            get {
                return this.discsField;
            }
            set {
                this.discsField = value;
                this.discsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DiscsSpecified {
            get {
                return this.discsFieldSpecified;
            }
            set {
                this.discsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute following the same assignment-sets-flag rule.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Cultivator {
            get {
                return this.cultivatorField;
            }
            set {
                this.cultivatorField = value;
                this.cultivatorFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CultivatorSpecified {
            get {
                return this.cultivatorFieldSpecified;
            }
            set {
                this.cultivatorFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Harrows {
            get {
                return this.harrowsField;
            }
            set {
                this.harrowsField = value;
                this.harrowsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HarrowsSpecified {
            get {
                return this.harrowsFieldSpecified;
            }
            set {
                this.harrowsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written only while RollerSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Roller {
            get {
                return this.rollerField;
            }
            set {
                this.rollerField = value;
                this.rollerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RollerSpecified {
            get {
                return this.rollerFieldSpecified;
            }
            set {
                this.rollerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; setting DrillSpecified to true without a count writes Drill="0".
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Drill {
            get {
                return this.drillField;
            }
            set {
                this.drillField = value;
                this.drillFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrillSpecified {
            get {
                return this.drillFieldSpecified;
            }
            set {
                this.drillFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Trailer {
            get {
                return this.trailerField;
            }
            set {
                this.trailerField = value;
                this.trailerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TrailerSpecified {
            get {
                return this.trailerFieldSpecified;
            }
            set {
                this.trailerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written only while PostRammerSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PostRammer {
            get {
                return this.postRammerField;
            }
            set {
                this.postRammerField = value;
                this.postRammerFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PostRammerSpecified {
            get {
                return this.postRammerFieldSpecified;
            }
            set {
                this.postRammerFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Last implement count; its flag behaves like the others, raised by assignment and lowered
        /// through GraderBladeSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GraderBlade {
            get {
                return this.graderBladeField;
            }
            set {
                this.graderBladeField = value;
                this.graderBladeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GraderBladeSpecified {
            get {
                return this.graderBladeFieldSpecified;
            }
            set {
                this.graderBladeFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Quantities of other farm inputs, each an optional int attribute of the Other element, with a
    /// flag per value that decides whether it is written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintOtherFarmInputsType {
        
        /// <summary>
        /// Each int quantity below has a matching flag field; the acids flag is reached through two
        /// public properties.
        /// </summary>
        private int acidsField;
        
        private bool acidsFieldSpecified;
        
        private int remediesField;
        
        private bool remediesFieldSpecified;
        
        private int otherChemicalsField;
        
        private bool otherChemicalsFieldSpecified;
        
        private int raceAggregatesField;
        
        private bool raceAggregatesFieldSpecified;
        
        private int seedField;
        
        private bool seedFieldSpecified;
        
        /// <summary>
        /// Optional int attribute; assigning raises acidsFieldSpecified, which both flag properties
        /// below expose.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Acids {
            get {
                return this.acidsField;
            }
            set {
                this.acidsField = value;
                this.acidsFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Reads and writes the same acidsFieldSpecified field as AcidsSpecified, so either
        /// property turns Acids output on or off. XmlIgnore keeps it out of the XML, and no member
        /// named Acides exists for the serializer to pair it with.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcidesSpecified {
            get {
                return this.acidsFieldSpecified;
            }
            set {
                this.acidsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Paired with Acids by name, so the serializer writes Acids only when this flag is set.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AcidsSpecified {
            get {
                return this.acidsFieldSpecified;
            }
            set {
                this.acidsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// The attribute is named AnimalRemedies after the property, while its backing fields are
        /// the remedies fields.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalRemedies {
            get {
                return this.remediesField;
            }
            set {
                this.remediesField = value;
                this.remediesFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Controls whether AnimalRemedies is written; it shares its backing field with no other
        /// property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalRemediesSpecified {
            get {
                return this.remediesFieldSpecified;
            }
            set {
                this.remediesFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute written only while OtherChemicalsSpecified is true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OtherChemicals {
            get {
                return this.otherChemicalsField;
            }
            set {
                this.otherChemicalsField = value;
                this.otherChemicalsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherChemicalsSpecified {
            get {
                return this.otherChemicalsFieldSpecified;
            }
            set {
                this.otherChemicalsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; an explicit 0 is written, an untouched value is not.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int RaceAggregates {
            get {
                return this.raceAggregatesField;
            }
            set {
                this.raceAggregatesField = value;
                this.raceAggregatesFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RaceAggregatesSpecified {
            get {
                return this.raceAggregatesFieldSpecified;
            }
            set {
                this.raceAggregatesFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Optional int attribute; its flag is the last one in the class and works like the rest.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Seed {
            get {
                return this.seedField;
            }
            set {
                this.seedField = value;
                this.seedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SeedSpecified {
            get {
                return this.seedFieldSpecified;
            }
            set {
                this.seedFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Electricity use, written as two optional attributes of the Electricity element: a yearly
    /// figure in whole numbers and a coverage value from an enum.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintElectricityType {
        
        /// <summary>
        /// Starts at the enum's zero value, so without the flag a default coverage could not be
        /// told apart from one chosen on purpose.
        /// </summary>
        private GHGElectricityUsageCoverageEnum usageCoverageField;
        
        private bool usageCoverageFieldSpecified;
        
        private int usage_kWhayrField;
        
        private bool usage_kWhayrFieldSpecified;
        
        /// <summary>
        /// Held as int, so a usage given with a decimal part in the document cannot be read and
        /// makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Usage_kWhayr {
            get {
                return this.usage_kWhayrField;
            }
            set {
                this.usage_kWhayrField = value;
                // Any assignment flags the usage for output, so Usage_kWhayr = 0 writes
                // Usage_kWhayr="0".
                this.usage_kWhayrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Usage_kWhayrSpecified {
            get {
                return this.usage_kWhayrFieldSpecified;
            }
            set {
                this.usage_kWhayrFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written as an attribute holding the enum's XML name for the value; on read, text that
        /// matches no member of the enum makes deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GHGElectricityUsageCoverageEnum UsageCoverage {
            get {
                return this.usageCoverageField;
            }
            set {
                this.usageCoverageField = value;
                this.usageCoverageFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Clearing this leaves UsageCoverage out of the output even after a value was assigned.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsageCoverageSpecified {
            get {
                return this.usageCoverageFieldSpecified;
            }
            set {
                this.usageCoverageFieldSpecified = value;
            }
        }
    }
}
