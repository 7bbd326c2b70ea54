/*
 * Holds a flat set of numeric factors, flags and prices and maps each one to an XML attribute on a
 * single element, so XmlSerializer can write or read the whole set in one pass. Every public
 * member is a plain get/set pair over its own private field. Nothing is computed, validated or
 * range-checked, so whatever a caller or a document supplies is stored as is. The one coupled pair
 * is UseFarmN2O and UseFarmN2OSpecified: setting the first also sets the second, and together they
 * decide whether that attribute is written.
 */
namespace TalbeVio.Schema {
    /// <summary>
    /// Uses the same XML namespace as the other schema types in this namespace, so changing it
    /// changes how this type is named when serialized.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GreenHouseGasEmissionFactorsType {
        
        /// <summary>
        /// None of the double fields has an initializer. A new instance, or one read from XML that
        /// lacks an attribute, therefore holds 0.0 for that factor, and a reader cannot tell a
        /// missing attribute from an explicit zero.
        /// </summary>
        private double _emissionFactorN2OUrine;
        
        private double _emissionFactorN2ODung;
        
        private double _emissionFactorN2OFert;
        
        /// <summary>
        /// Backs EmissionFactorN2OEffluentSpray. The XML attribute name comes from the property,
        /// not from this field, so the field can be renamed without changing the document format.
        /// </summary>
        private double _emissionFactorN2OEffluentSpary;
        
        /// <summary>
        /// Each property name below becomes an attribute name exactly, with its casing and digits.
        /// Renaming a property changes the format, and a file written under the old name would then
        /// leave that value at its default.
        /// </summary>
        private double _emissionFactorN2OEffluent2pond;
        
        private double _emissionFactorN2OEffluentOther;
        
        private double _emissionFactorN2OIndirectExcretionVolatisation;
        
        private double _emissionFactorN2OIndirectExcretionLeach;
        
        private double _emissionFactorN2OIndirectBackgroundVolatisation;
        
        private double _emissionFactorN2OIndirectBackgroundLeach;
        
        /// <summary>
        /// The ten methane dry-matter-intake values and the seven dung values are independent
        /// fields. Nothing here ties one livestock class to another or checks that a value was
        /// supplied.
        /// </summary>
        private double _methaneDryMatterIntakeDairy;
        
        private double _methaneDryMatterIntakeDairyrep;
        
        private double _methaneDryMatterIntakeSheep;
        
        private double _methaneDryMatterIntakeBeef;
        
        private double _methaneDryMatterIntakeDeer;
        
        private double _methaneDryMatterIntakeGoats;
        
        private double _methaneDryMatterIntakeCamelids;
        
        private double _methaneDryMatterIntakeHorses;
        
        private double _methaneDryMatterIntakeUserDefined;
        
        /// <summary>
        /// Separate from MethaneDryMatterIntakeSheep; the two are distinct attributes, and setting
        /// one leaves the other untouched.
        /// </summary>
        private double _methaneDryMatterIntakeyoungsheep;
        
        private double _methaneDungDairy;
        
        private double _methaneDungDairyrep;
        
        private double _methaneDungSheep;
        
        private double _methaneDungBeef;
        
        private double _methaneDungDeer;
        
        private double _methaneDungDairyGoats;
        
        private double _methaneDungOther;
        
        /// <summary>
        /// CO2 and energy factors for diesel, petrol and electricity are stored as separate values.
        /// This class never derives one from another, so each must be supplied on its own.
        /// </summary>
        private double _emissionFactorCO2Diesel;
        
        private double _emissionFactorCO2Petrol;
        
        private double _emissionFactorCO2Electricity;
        
        private double _emissionFactorEnergyDiesel;
        
        private double _emissionFactorEnergyPetrol;
        
        private double _emissionFactorEnergyElectricity;
        
        /// <summary>
        /// Two pairs of global-warming-potential values are kept side by side along with a
        /// selector. This type stores all four whatever the selector says and applies neither pair
        /// itself.
        /// </summary>
        private double _globalWarmingPotentialMethane;
        
        private double _globalWarmingPotentialN2O;
        
        private double _globalWarmingPotentialMethaneIPCC;
        
        private double _globalWarmingPotentialN20IPCC;
        
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value. It also holds that value
        /// after reading XML that lacks this attribute.
        /// </summary>
        private GlobalWarmingPotentialOptionEnum _globalWarmingPotentialOption;
        
        /// <summary>
        /// Initialised to true, so an instance reads as true both when newly created and when
        /// loaded from XML that omits this attribute.
        /// </summary>
        private bool _useFarmN2O = true;
        
        /// <summary>
        /// Follows the XmlSerializer convention for a bool named after a property plus Specified.
        /// While it is false, UseFarmN2O is left out of the output, and it becomes true when the
        /// attribute is read in.
        /// </summary>
        private bool _useFarmN2OSpecified;
        
        /// <summary>
        /// The four allocation values are ints, so a fractional number in the XML attribute makes
        /// deserialization fail instead of being rounded.
        /// </summary>
        private int _allocationDairy;
        
        private int _allocationSheep;
        
        private int _allocationDeer;
        
        private int _allocationGoats;
        
        /// <summary>
        /// Stored independently of the price fields below. Setting it neither clears nor requires
        /// them, and they are serialized whatever its value.
        /// </summary>
        private bool _priceUse;
        
        private double _priceWoolLamb;
        
        private double _priceWoolOther;
        
        private double _priceMeatLamb;
        
        private double _priceMeatOther;
        
        private double _priceVelvet;
        
        private double _priceVenison;
        
        /// <summary>
        /// Value-type attributes like this one have no Specified partner or default-value marker,
        /// so XmlSerializer writes every one of them on output, even when it is 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OUrine {
            get {
                return this._emissionFactorN2OUrine;
            }
            set {
                this._emissionFactorN2OUrine = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2ODung {
            get {
                return this._emissionFactorN2ODung;
            }
            set {
                this._emissionFactorN2ODung = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OFert {
            get {
                return this._emissionFactorN2OFert;
            }
            set {
                this._emissionFactorN2OFert = value;
            }
        }
        
        /// <summary>
        /// The getter and setter use the differently spelled backing field. Only the property name
        /// reaches the document.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OEffluentSpray {
            get {
                return this._emissionFactorN2OEffluentSpary;
            }
            set {
                this._emissionFactorN2OEffluentSpary = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OEffluent2pond {
            get {
                return this._emissionFactorN2OEffluent2pond;
            }
            set {
                this._emissionFactorN2OEffluent2pond = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OEffluentOther {
            get {
                return this._emissionFactorN2OEffluentOther;
            }
            set {
                this._emissionFactorN2OEffluentOther = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OIndirectExcretionVolatisation {
            get {
                return this._emissionFactorN2OIndirectExcretionVolatisation;
            }
            set {
                this._emissionFactorN2OIndirectExcretionVolatisation = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OIndirectExcretionLeach {
            get {
                return this._emissionFactorN2OIndirectExcretionLeach;
            }
            set {
                this._emissionFactorN2OIndirectExcretionLeach = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OIndirectBackgroundVolatisation {
            get {
                return this._emissionFactorN2OIndirectBackgroundVolatisation;
            }
            set {
                this._emissionFactorN2OIndirectBackgroundVolatisation = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorN2OIndirectBackgroundLeach {
            get {
                return this._emissionFactorN2OIndirectBackgroundLeach;
            }
            set {
                this._emissionFactorN2OIndirectBackgroundLeach = value;
            }
        }
        
        /// <summary>
        /// Doubles are written and parsed in XML's culture-independent number format. A decimal
        /// comma in a source document therefore makes reading fail rather than being taken as a
        /// separator.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeDairy {
            get {
                return this._methaneDryMatterIntakeDairy;
            }
            set {
                this._methaneDryMatterIntakeDairy = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeDairyrep {
            get {
                return this._methaneDryMatterIntakeDairyrep;
            }
            set {
                this._methaneDryMatterIntakeDairyrep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeSheep {
            get {
                return this._methaneDryMatterIntakeSheep;
            }
            set {
                this._methaneDryMatterIntakeSheep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeBeef {
            get {
                return this._methaneDryMatterIntakeBeef;
            }
            set {
                this._methaneDryMatterIntakeBeef = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeDeer {
            get {
                return this._methaneDryMatterIntakeDeer;
            }
            set {
                this._methaneDryMatterIntakeDeer = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeGoats {
            get {
                return this._methaneDryMatterIntakeGoats;
            }
            set {
                this._methaneDryMatterIntakeGoats = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeCamelids {
            get {
                return this._methaneDryMatterIntakeCamelids;
            }
            set {
                this._methaneDryMatterIntakeCamelids = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeHorses {
            get {
                return this._methaneDryMatterIntakeHorses;
            }
            set {
                this._methaneDryMatterIntakeHorses = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeUserDefined {
            get {
                return this._methaneDryMatterIntakeUserDefined;
            }
            set {
                this._methaneDryMatterIntakeUserDefined = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDryMatterIntakeyoungsheep {
            get {
                return this._methaneDryMatterIntakeyoungsheep;
            }
            set {
                this._methaneDryMatterIntakeyoungsheep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungDairy {
            get {
                return this._methaneDungDairy;
            }
            set {
                this._methaneDungDairy = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungDairyrep {
            get {
                return this._methaneDungDairyrep;
            }
            set {
                this._methaneDungDairyrep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungSheep {
            get {
                return this._methaneDungSheep;
            }
            set {
                this._methaneDungSheep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungBeef {
            get {
                return this._methaneDungBeef;
            }
            set {
                this._methaneDungBeef = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungDeer {
            get {
                return this._methaneDungDeer;
            }
            set {
                this._methaneDungDeer = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungDairyGoats {
            get {
                return this._methaneDungDairyGoats;
            }
            set {
                this._methaneDungDairyGoats = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MethaneDungOther {
            get {
                return this._methaneDungOther;
            }
            set {
                this._methaneDungOther = value;
            }
        }
        
        /// <summary>
        /// An energy-related factor of 0.0 is stored and serialized like any other value. Nothing
        /// here distinguishes an unset factor from a real zero.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorCO2Diesel {
            get {
                return this._emissionFactorCO2Diesel;
            }
            set {
                this._emissionFactorCO2Diesel = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorCO2Petrol {
            get {
                return this._emissionFactorCO2Petrol;
            }
            set {
                this._emissionFactorCO2Petrol = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorCO2Electricity {
            get {
                return this._emissionFactorCO2Electricity;
            }
            set {
                this._emissionFactorCO2Electricity = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorEnergyDiesel {
            get {
                return this._emissionFactorEnergyDiesel;
            }
            set {
                this._emissionFactorEnergyDiesel = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorEnergyPetrol {
            get {
                return this._emissionFactorEnergyPetrol;
            }
            set {
                this._emissionFactorEnergyPetrol = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EmissionFactorEnergyElectricity {
            get {
                return this._emissionFactorEnergyElectricity;
            }
            set {
                this._emissionFactorEnergyElectricity = value;
            }
        }
        
        /// <summary>
        /// This property does not consult GlobalWarmingPotentialSelection. A document carrying both
        /// GlobalWarmingPotentialMethane and GlobalWarmingPotentialIPCCMethane round-trips both
        /// numbers unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double GlobalWarmingPotentialMethane {
            get {
                return this._globalWarmingPotentialMethane;
            }
            set {
                this._globalWarmingPotentialMethane = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double GlobalWarmingPotentialN2O {
            get {
                return this._globalWarmingPotentialN2O;
            }
            set {
                this._globalWarmingPotentialN2O = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double GlobalWarmingPotentialIPCCMethane {
            get {
                return this._globalWarmingPotentialMethaneIPCC;
            }
            set {
                this._globalWarmingPotentialMethaneIPCC = value;
            }
        }
        
        /// <summary>
        /// The attribute name is taken from this property name exactly as spelled. Files must use
        /// that spelling, or the value stays at 0.0 on load.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double GlobalWarmingPotentialIPCCN20 {
            get {
                return this._globalWarmingPotentialN20IPCC;
            }
            set {
                this._globalWarmingPotentialN20IPCC = value;
            }
        }
        
        /// <summary>
        /// Serialized under the property's name rather than the field's, so the document attribute
        /// is GlobalWarmingPotentialSelection. An attribute value that matches no enum member makes
        /// deserialization fail.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GlobalWarmingPotentialOptionEnum GlobalWarmingPotentialSelection {
            get {
                return this._globalWarmingPotentialOption;
            }
            set {
                this._globalWarmingPotentialOption = value;
            }
        }
        
        /// <summary>
        /// Example: a new instance reads true with Specified false, so the attribute is omitted.
        /// After it is set to false, Specified becomes true and the attribute is written as false,
        /// and reading that file back gives false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseFarmN2O {
            get {
                return this._useFarmN2O;
            }
            set {
                // The setter does more than store: any assignment, including one that repeats the
                // current value, marks the attribute for output.
                this._useFarmN2O = value;
                // Without this line, a caller who sets UseFarmN2O would also have to set
                // UseFarmN2OSpecified, or the new value would be silently dropped from the output.
                this._useFarmN2OSpecified = true;
            }
        }
        
        /// <summary>
        /// Kept out of the document so it never appears as an attribute. XmlSerializer still reads
        /// it to decide whether UseFarmN2O is written.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseFarmN2OSpecified {
            get {
                return this._useFarmN2OSpecified;
            }
            // Setting this to false after UseFarmN2O was assigned hides the value from output
            // without changing it. Setting it to true writes the current value, which is true
            // unless it was assigned.
            set {
                this._useFarmN2OSpecified = value;
            }
        }
        
        /// <summary>
        /// Has no default other than 0, so a document missing this attribute loads as zero
        /// allocation for dairy.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AllocationDairy {
            get {
                return this._allocationDairy;
            }
            set {
                this._allocationDairy = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AllocationSheep {
            get {
                return this._allocationSheep;
            }
            set {
                this._allocationSheep = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AllocationDeer {
            get {
                return this._allocationDeer;
            }
            set {
                this._allocationDeer = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AllocationGoats {
            get {
                return this._allocationGoats;
            }
            set {
                this._allocationGoats = value;
            }
        }
        
        /// <summary>
        /// Unlike UseFarmN2O, this flag starts false and has no Specified partner, so it is always
        /// written, including when false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PriceUse {
            get {
                return this._priceUse;
            }
            set {
                this._priceUse = value;
            }
        }
        
        /// <summary>
        /// The six price values are plain doubles with no lower bound. Negative numbers and zero
        /// are stored and serialized like any other value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceWoolLamb {
            get {
                return this._priceWoolLamb;
            }
            set {
                this._priceWoolLamb = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceWoolOther {
            get {
                return this._priceWoolOther;
            }
            set {
                this._priceWoolOther = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceMeatLamb {
            get {
                return this._priceMeatLamb;
            }
            set {
                this._priceMeatLamb = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceMeatOther {
            get {
                return this._priceMeatOther;
            }
            set {
                this._priceMeatOther = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceVelvet {
            get {
                return this._priceVelvet;
            }
            set {
                this._priceVelvet = value;
            }
        }
        
        /// <summary>
        /// A document written before any of these properties existed still loads. Each missing
        /// attribute simply leaves its field at its initial value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PriceVenison {
            get {
                return this._priceVenison;
            }
            set {
                this._priceVenison = value;
            }
        }
    }
}
