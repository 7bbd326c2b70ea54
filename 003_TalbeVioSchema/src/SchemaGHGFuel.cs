/*
 * Defines XmlSerializer-shaped classes for a greenhouse-gas fuel footprint. GHGFootprintFuelType
 * groups three child objects (transport distances, fuel usage and fertiliser application methods)
 * plus per-truck-size attributes. Each scalar is an int or enum attribute paired with an
 * XXXSpecified flag. Every setter raises its flag, so XmlSerializer writes the attribute only
 * after it is assigned or its flag is set by hand. Child objects and lists are created on first
 * read, so getters never return null. FuelUseAreaGeneral adds an activity to a fuel use area and
 * looks up a fixed default usage per activity.
 */
namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <summary>
    /// The type is mapped into the XML namespace given here; child elements marked Form Unqualified
    /// below are written without a namespace.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFuelType {
        
        /// <summary>
        /// Backing fields stay null until a getter or setter touches them; the matching
        /// FieldSpecified flag, not the null check, decides whether XmlSerializer writes the
        /// element.
        /// </summary>
        private GHGFootprintFuelUsageType usageField;
        
        /// <summary>
        /// Each child object and each attribute has its own flag, so the three child elements and
        /// four truck attributes can be present or absent independently.
        /// </summary>
        private bool usageFieldSpecified;
        
        private GHGFootprintFuelTransportType transportField;

        private bool transportFieldSpecified;

        private GHGFootprintFertiliserApplicationType fertiliserApplicationField;
        
        private bool fertiliserApplicationFieldSpecified;
        
        /// <summary>
        /// Truck values default to 0 and stay out of the XML until set, so 0 in memory can mean
        /// either "not given" or an explicit zero; check the matching Specified flag to tell them
        /// apart.
        /// </summary>
        private int largeTruck_kmTField;
        
        private bool largeTruck_kmTFieldSpecified;
        
        private int mediumTruck_kmTField;
        
        private bool mediumTruck_kmTFieldSpecified;
        
        private int mediumSmallTruck_kmTField;
        
        private bool mediumSmallTruck_kmTFieldSpecified;
        
        private int smallTruck_kmTField;
        
        private bool smallTruck_kmTFieldSpecified;

        /// <summary>
        /// Reading Transport on a new object creates an empty transport object but leaves
        /// TransportSpecified false. Filling it in through the getter, as in fuel.Transport.Lime =
        /// 5, therefore does not by itself put the element into the XML; assign the property or set
        /// TransportSpecified to true.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintFuelTransportType Transport {
            get {
                if (transportField == null)
                    transportField = new GHGFootprintFuelTransportType();
                return this.transportField;
            }
            // Assigning null clears both the field and the flag; the next read then returns a
            // fresh empty object rather than null.
            set {
                this.transportField = value;
                this.transportFieldSpecified = value != null;
            }
        }

        /// <summary>
        /// XmlSerializer pairs this ignored flag with Transport by name and leaves the element out
        /// while it is false, so renaming either property breaks the pairing.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TransportSpecified {
            get {
                return this.transportFieldSpecified;
            }
            set {
                this.transportFieldSpecified = value;
            }
        }

        /// <summary>
        /// Same lazy-create and flag rules as Transport: a read never yields null, and only
        /// assigning a non-null object marks Usage for output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintFuelUsageType Usage {
            get {
                if(usageField == null)
                    usageField = new GHGFootprintFuelUsageType();
                return this.usageField;
            }
            set {
                this.usageField = value;
                this.usageFieldSpecified = value != null;
            }
        }
        
        /// <summary>
        /// Setting this to true after filling the lazily created Usage object emits it without
        /// reassigning the property.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsageSpecified {
            get {
                return this.usageFieldSpecified;
            }
            set {
                this.usageFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// When this element is written, all three list wrappers inside it appear as well, even if
        /// empty, because their getters never return null.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GHGFootprintFertiliserApplicationType FertiliserApplication {
            get {
                if(fertiliserApplicationField == null)
                    fertiliserApplicationField = new GHGFootprintFertiliserApplicationType();
                return this.fertiliserApplicationField;
            }
            set {
                this.fertiliserApplicationField = value;
                this.fertiliserApplicationFieldSpecified = value != null;
            }
        }
        
        /// <summary>
        /// Setting this false omits the whole fertiliser application element, including any entries
        /// already added to its lists.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserApplicationSpecified {
            get {
                return this.fertiliserApplicationFieldSpecified;
            }
            set {
                this.fertiliserApplicationFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written as an XML attribute. Assigning any value, 0 included, marks it specified, so
        /// LargeTruck_kmT = 0 still emits the attribute with value 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LargeTruck_kmT {
            get {
                return this.largeTruck_kmTField;
            }
            set {
                this.largeTruck_kmTField = value;
                this.largeTruck_kmTFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Setting this false hides the attribute from the XML without resetting the stored number,
        /// so setting it back to true brings the old value back.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LargeTruck_kmTSpecified {
            get {
                return this.largeTruck_kmTFieldSpecified;
            }
            set {
                this.largeTruck_kmTFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Same rules as LargeTruck_kmT; the value is stored as given, with no range or sign check,
        /// so a negative distance is written unchanged.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MediumTruck_kmT {
            get {
                return this.mediumTruck_kmTField;
            }
            set {
                this.mediumTruck_kmTField = value;
                this.mediumTruck_kmTFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MediumTruck_kmTSpecified {
            get {
                return this.mediumTruck_kmTFieldSpecified;
            }
            set {
                this.mediumTruck_kmTFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Has its own flag, so setting MediumTruck_kmT does not cause this attribute to be
        /// written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MediumSmallTruck_kmT {
            get {
                return this.mediumSmallTruck_kmTField;
            }
            set {
                this.mediumSmallTruck_kmTField = value;
                this.mediumSmallTruck_kmTFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MediumSmallTruck_kmTSpecified {
            get {
                return this.mediumSmallTruck_kmTFieldSpecified;
            }
            set {
                this.mediumSmallTruck_kmTFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Reading before any set returns 0, with SmallTruck_kmTSpecified false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SmallTruck_kmT {
            get {
                return this.smallTruck_kmTField;
            }
            set {
                this.smallTruck_kmTField = value;
                this.smallTruck_kmTFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Deserialising XML that lacks this attribute leaves the flag false and the value 0, the
        /// same as a newly constructed object.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SmallTruck_kmTSpecified {
            get {
                return this.smallTruck_kmTFieldSpecified;
            }
            set {
                this.smallTruck_kmTFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Holds three lists of application records, one per fertiliser group. The lists carry no
    /// Specified flags: each is written whenever the enclosing element is, as a wrapper named after
    /// the property with one Application child per entry.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFertiliserApplicationType {
        
        /// <summary>
        /// Lists are created on the first read of their property, so code may call Add directly on
        /// ListOfLime, ListOfOther or ListOfNitrogen without a null check.
        /// </summary>
        private System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> nitrogenFertiliserField;
        
        private System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> otherFertiliserField;
        
        private System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> limeField;

        /// <summary>
        /// Items are written as Application elements under a ListOfLime wrapper. All three lists
        /// use the same item name, so only the wrapper name tells them apart in the XML.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Application", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> ListOfLime {
            get {
                if (limeField == null)
                {
                    limeField = new System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType>();
                }
                return this.limeField;
            }
            // Assigning null is allowed; the next read replaces it with a new empty list, so the
            // getter never hands XmlSerializer a null list.
            set {
                this.limeField = value;
            }
        }
       
        /// <summary>
        /// Same shape as ListOfLime under a ListOfOther wrapper; XmlSerializer goes by the property
        /// name, not by the differently named backing field.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Application", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> ListOfOther {
            get {
                if (otherFertiliserField == null)
                {
                    otherFertiliserField = new System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType>();
                }
                return this.otherFertiliserField;
            }
            set {
                this.otherFertiliserField = value;
            }
        }

        /// <summary>
        /// The two attributes are listed in the opposite order from the other lists, which has no
        /// effect; output follows the same pattern under ListOfNitrogen.
        /// </summary>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Application", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType> ListOfNitrogen {
            get {
                if (nitrogenFertiliserField == null)
                {
                    nitrogenFertiliserField = new System.Collections.Generic.List<GHGFootprintFertiliserApplicationMethodType>();
                }
                return this.nitrogenFertiliserField;
            }
            set {
                this.nitrogenFertiliserField = value;
            }
        }
    }
    
    /// <summary>
    /// One application record: the application method and the slope, both written as attributes
    /// only once set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFertiliserApplicationMethodType {
        
        private GHGFertiliserApplicationMethodEnum methodField;
        
        private bool methodFieldSpecified;
        
        private SlopeEnum topologyField;
        
        private bool topologyFieldSpecified;

        /// <summary>
        /// Setting Method, even to the enum's zero value, marks it for output; before that, the
        /// attribute is left out and reads back as the zero value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GHGFertiliserApplicationMethodEnum Method {
            get {
                return this.methodField;
            }
            set {
                this.methodField = value;
                this.methodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MethodSpecified {
            get {
                return this.methodFieldSpecified;
            }
            set {
                this.methodFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Stored in topologyField. That field name is internal only; the XML attribute is named
        /// Topography.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SlopeEnum Topography {
            get {
                return this.topologyField;
            }
            set {
                this.topologyField = value;
                this.topologyFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// TopologySpecified and TopographySpecified both read and write topologyFieldSpecified, so
        /// either one controls whether Topography is written. XmlSerializer finds the flag through
        /// the name TopographySpecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopologySpecified {
            get {
                return this.topologyFieldSpecified;
            }
            set {
                this.topologyFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Clearing this flag also makes TopologySpecified read false, and the reverse.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopographySpecified {
            get {
                return this.topologyFieldSpecified;
            }
            set {
                this.topologyFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Transport distances for each kind of cartage, as int attributes plus a Units enum; each
    /// value is written only after its setter runs or its flag is set.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFuelTransportType {
        
        private int fertiliserField;
        
        private bool fertiliserFieldSpecified;
        
        private int limeField;
        
        private bool limeFieldSpecified;
        
        private int organicMaterialField;
        
        private bool organicMaterialFieldSpecified;
        
        private int haySilagesField;
        
        private bool haySilagesFieldSpecified;
        
        private int otherSupplementsField;
        
        private bool otherSupplementsFieldSpecified;
        
        private int animalsSoldToStoreField;
        
        private bool animalsSoldToStoreFieldSpecified;
        
        private int animalsSoldToWorksField;
        
        private bool animalsSoldToWorksFieldSpecified;
        
        private int animalsBroughtField;
        
        private bool animalsBroughtFieldSpecified;
        
        private int dairyGrazersField;
        
        private bool dairyGrazersFieldSpecified;
        
        private int winteringOffField;
        
        private bool winteringOffFieldSpecified;
        
        /// <summary>
        /// Units has its own flag, so distances can be written with no Units attribute; anyone
        /// reading them back then sees the enum's zero value for Units.
        /// </summary>
        private DistanceUnitEnum distanceUnitsField;
        
        private bool distanceUnitsFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DistanceUnitEnum Units {
            get {
                return this.distanceUnitsField;
            }
            set {
                this.distanceUnitsField = value;
                this.distanceUnitsFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Independent of the distance flags: setting Fertiliser or any other distance does not set
        /// UnitsSpecified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified {
            get {
                return this.distanceUnitsFieldSpecified;
            }
            set {
                this.distanceUnitsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Example: Fertiliser = 12 stores 12 and sets FertiliserSpecified, so the output gains a
        /// Fertiliser attribute with value 12.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Fertiliser {
            get {
                return this.fertiliserField;
            }
            set {
                this.fertiliserField = value;
                this.fertiliserFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserSpecified {
            get {
                return this.fertiliserFieldSpecified;
            }
            set {
                this.fertiliserFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Backed by this class's own limeField, which is unrelated to the lime list field of the
        /// same name in GHGFootprintFertiliserApplicationType.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Lime {
            get {
                return this.limeField;
            }
            set {
                this.limeField = value;
                this.limeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeSpecified {
            get {
                return this.limeFieldSpecified;
            }
            set {
                this.limeFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Follows the same rule, where setting marks the value specified; negative numbers are
        /// stored and written as given.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OrganicMaterial {
            get {
                return this.organicMaterialField;
            }
            set {
                this.organicMaterialField = value;
                this.organicMaterialFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrganicMaterialSpecified {
            get {
                return this.organicMaterialFieldSpecified;
            }
            set {
                this.organicMaterialFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Reading before any set returns 0, with HaySilagesSpecified false, so the attribute is
        /// not written.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HaySilages {
            get {
                return this.haySilagesField;
            }
            set {
                this.haySilagesField = value;
                this.haySilagesFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HaySilagesSpecified {
            get {
                return this.haySilagesFieldSpecified;
            }
            set {
                this.haySilagesFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Has its own flag; clearing OtherSupplementsSpecified drops only this attribute and keeps
        /// the stored number.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OtherSupplements {
            get {
                return this.otherSupplementsField;
            }
            set {
                this.otherSupplementsField = value;
                this.otherSupplementsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherSupplementsSpecified {
            get {
                return this.otherSupplementsFieldSpecified;
            }
            set {
                this.otherSupplementsFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// AnimalsSoldToStore and AnimalsSoldToWorks are separate attributes with separate flags,
        /// so setting one leaves the other out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalsSoldToStore {
            get {
                return this.animalsSoldToStoreField;
            }
            set {
                this.animalsSoldToStoreField = value;
                this.animalsSoldToStoreFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalsSoldToStoreSpecified {
            get {
                return this.animalsSoldToStoreFieldSpecified;
            }
            set {
                this.animalsSoldToStoreFieldSpecified = value;
            }
        }

        /// <summary>
        /// Same rules as AnimalsSoldToStore; e.g. AnimalsSoldToWorks = 0 is still written because
        /// the setter marks it specified.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalsSoldToWorks {
            get {
                return this.animalsSoldToWorksField;
            }
            set {
                this.animalsSoldToWorksField = value;
                this.animalsSoldToWorksFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalsSoldToWorksSpecified {
            get {
                return this.animalsSoldToWorksFieldSpecified;
            }
            set {
                this.animalsSoldToWorksFieldSpecified = value;
            }
        }

        /// <summary>
        /// Has its own flag like the other distances; it is written only after assignment or after
        /// AnimalsBroughtSpecified is set to true.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalsBrought {
            get {
                return this.animalsBroughtField;
            }
            set {
                this.animalsBroughtField = value;
                this.animalsBroughtFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalsBroughtSpecified {
            get {
                return this.animalsBroughtFieldSpecified;
            }
            set {
                this.animalsBroughtFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Reading before any set returns 0, with DairyGrazersSpecified false.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DairyGrazers {
            get {
                return this.dairyGrazersField;
            }
            set {
                this.dairyGrazersField = value;
                this.dairyGrazersFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DairyGrazersSpecified {
            get {
                return this.dairyGrazersFieldSpecified;
            }
            set {
                this.dairyGrazersFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Last of the distance attributes; the same set-marks-specified rule applies.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int WinteringOff {
            get {
                return this.winteringOffField;
            }
            set {
                this.winteringOffField = value;
                this.winteringOffFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Setting this to true without ever setting WinteringOff writes the attribute with value
        /// 0.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WinteringOffSpecified {
            get {
                return this.winteringOffFieldSpecified;
            }
            set {
                this.winteringOffFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// Fuel use figures: three yearly fuel quantities, six per-activity values and a list of
    /// service entries. The scalars follow the set-marks-specified rule. The list has no flag and
    /// is always written, as a ListOfCropServices wrapper, whenever this element is written.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class GHGFootprintFuelUsageType {
        
        /// <summary>
        /// Holds FuelUseAreaType entries; FuelUseAreaGeneral below is one subclass that can be
        /// placed in it.
        /// </summary>
        private System.Collections.Generic.List<FuelUseAreaType> fuelServicesField;
        
        private int petrol_ltyrField;
        
        private bool petrol_ltyrFieldSpecified;
        
        private int diesel_ltyrField;
        
        private bool diesel_ltyrFieldSpecified;
        
        private int aviationFuel_ltyrField;
        
        private bool aviationFuel_ltyrFieldSpecified;
        
        private int supplementMakingField;
        
        private bool supplementMakingFieldSpecified;
        
        private int fertiliserNitrogenSpreadingField;
        
        private bool fertiliserNitrogenSpreadingFieldSpecified;
        
        private int fertiliserOtherSpreadingField;
        
        private bool fertiliserOtherSpreadingFieldSpecified;
        
        private int limeSpreadingField;
        
        private bool limeSpreadingFieldSpecified;
        
        private int organicMaterialSpreadingField;
        
        private bool organicMaterialSpreadingFieldSpecified;
        
        private int animalTransportField;
        
        private bool animalTransportFieldSpecified;

        /// <summary>
        /// Each entry is written as a Service element. The getter creates the list on first read,
        /// so Add needs no null check, and assigning null only resets it to empty on the next read.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Service", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<FuelUseAreaType> ListOfCropServices {
            get {
                if (fuelServicesField == null)
                {
                    fuelServicesField = new System.Collections.Generic.List<FuelUseAreaType>();
                }
                return this.fuelServicesField;
            }
            set {
                this.fuelServicesField = value;
            }
        }

        /// <summary>
        /// Petrol_ltyr, Diesel_ltyr and AviationFuel_ltyr each have their own flag; e.g. setting
        /// only Diesel_ltyr = 500 writes just that one of the three.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Petrol_ltyr {
            get {
                return this.petrol_ltyrField;
            }
            set {
                this.petrol_ltyrField = value;
                this.petrol_ltyrFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// Clearing this keeps the petrol figure in memory but leaves it out of the XML.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Petrol_ltyrSpecified {
            get {
                return this.petrol_ltyrFieldSpecified;
            }
            set {
                this.petrol_ltyrFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Diesel_ltyr {
            get {
                return this.diesel_ltyrField;
            }
            set {
                this.diesel_ltyrField = value;
                this.diesel_ltyrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Diesel_ltyrSpecified {
            get {
                return this.diesel_ltyrFieldSpecified;
            }
            set {
                this.diesel_ltyrFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Same rules as Petrol_ltyr and Diesel_ltyr; the value is stored as given, with no range
        /// check.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AviationFuel_ltyr {
            get {
                return this.aviationFuel_ltyrField;
            }
            set {
                this.aviationFuel_ltyrField = value;
                this.aviationFuel_ltyrFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AviationFuel_ltyrSpecified {
            get {
                return this.aviationFuel_ltyrFieldSpecified;
            }
            set {
                this.aviationFuel_ltyrFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Each of the six per-activity values, from SupplementMaking through AnimalTransport, is
        /// an int attribute with its own flag.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SupplementMaking {
            get {
                return this.supplementMakingField;
            }
            set {
                this.supplementMakingField = value;
                this.supplementMakingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupplementMakingSpecified {
            get {
                return this.supplementMakingFieldSpecified;
            }
            set {
                this.supplementMakingFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// FertiliserNitrogenSpreading and FertiliserOtherSpreading are kept and flagged
        /// separately, so either can be written without the other.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FertiliserNitrogenSpreading {
            get {
                return this.fertiliserNitrogenSpreadingField;
            }
            set {
                this.fertiliserNitrogenSpreadingField = value;
                this.fertiliserNitrogenSpreadingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserNitrogenSpreadingSpecified {
            get {
                return this.fertiliserNitrogenSpreadingFieldSpecified;
            }
            set {
                this.fertiliserNitrogenSpreadingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FertiliserOtherSpreading {
            get {
                return this.fertiliserOtherSpreadingField;
            }
            set {
                this.fertiliserOtherSpreadingField = value;
                this.fertiliserOtherSpreadingFieldSpecified = true;
            }
        }
       
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertiliserOtherSpreadingSpecified {
            get {
                return this.fertiliserOtherSpreadingFieldSpecified;
            }
            set {
                this.fertiliserOtherSpreadingFieldSpecified = value;
            }
        }

        /// <summary>
        /// Setting LimeSpreading raises limeSpreadingFieldSpecified, which both flag properties
        /// below read.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LimeSpreading {
            get {
                return this.limeSpreadingField;
            }
            set {
                this.limeSpreadingField = value;
                this.limeSpreadingFieldSpecified = true;
            }
        }
        
        /// <summary>
        /// LimeSpreadingSpecifiedSpecified and LimeSpreadingSpecified are two names for one flag;
        /// setting either to false drops LimeSpreading from the output, and setting either to true
        /// brings it back.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeSpreadingSpecifiedSpecified {
            get {
                return this.limeSpreadingFieldSpecified;
            }
            set {
                this.limeSpreadingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LimeSpreadingSpecified {
            get {
                return this.limeSpreadingFieldSpecified;
            }
            set {
                this.limeSpreadingFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Follows the same set-marks-specified rule; reading before any set returns 0.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OrganicMaterialSpreading {
            get {
                return this.organicMaterialSpreadingField;
            }
            set {
                this.organicMaterialSpreadingField = value;
                this.organicMaterialSpreadingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrganicMaterialSpreadingSpecified {
            get {
                return this.organicMaterialSpreadingFieldSpecified;
            }
            set {
                this.organicMaterialSpreadingFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Last of the per-activity values; AnimalTransport = 0 is still written once assigned.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnimalTransport {
            get {
                return this.animalTransportField;
            }
            set {
                this.animalTransportField = value;
                this.animalTransportFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnimalTransportSpecified {
            get {
                return this.animalTransportFieldSpecified;
            }
            set {
                this.animalTransportFieldSpecified = value;
            }
        }
    }
    
    /// <summary>
    /// A fuel use area tied to one general activity. It can look up a fixed default usage for each
    /// activity, kept in a static table that all instances share.
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class FuelUseAreaGeneral : FuelUseAreaType {
        private GHGFuelGeneralActivityEnum activityField;

        private bool activityFieldSpecified;

        /// <summary>
        /// Written as an attribute only once set; until then it holds the enum's zero value.
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GHGFuelGeneralActivityEnum Activity {
            get {
                return this.activityField;
            }
            set {
                this.activityField = value;
                this.activityFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ActivitySpecified {
            get {
                return this.activityFieldSpecified;
            }
            set {
                this.activityFieldSpecified = value;
            }
        }
        /// <summary>
        /// Looks the given activity up in the static table; e.g. Ploughing returns 25 and Spraying
        /// returns 3. An activity missing from the table throws KeyNotFoundException.
        /// </summary>
        public int GetDefaultUsage(GHGFuelGeneralActivityEnum activity)
        {
            return _defaultFuelUsage[activity];
        }   

        /// <summary>
        /// Uses the current Activity whether or not ActivitySpecified is true, so on an instance
        /// never given an activity it looks up the enum's zero value.
        /// </summary>
        public int GetDefaultUsage()
        {
            return _defaultFuelUsage[this.Activity];
        }

        // default values
        private static System.Collections.Generic.Dictionary<GHGFuelGeneralActivityEnum,int> _defaultFuelUsage = 
            new System.Collections.Generic.Dictionary<GHGFuelGeneralActivityEnum,int>()
                            {
                                {GHGFuelGeneralActivityEnum.Ploughing,25}, 
                                {GHGFuelGeneralActivityEnum.Cultivating,6}, 
                                {GHGFuelGeneralActivityEnum.Discing,12}, 
                                {GHGFuelGeneralActivityEnum.Rip30cm,18}, 
                                {GHGFuelGeneralActivityEnum.Rip50cm,25}, 
                                {GHGFuelGeneralActivityEnum.DiscRipper,30}, 
                                {GHGFuelGeneralActivityEnum.StripTilling,8},
                                {GHGFuelGeneralActivityEnum.MinimunTill,10}, 
                                {GHGFuelGeneralActivityEnum.Subsoil,21}, 
                                {GHGFuelGeneralActivityEnum.Chisel,28}, 
                                {GHGFuelGeneralActivityEnum.RotaryHoe,28}, 
                                {GHGFuelGeneralActivityEnum.StripTill,2}, 
                                {GHGFuelGeneralActivityEnum.RotorSpike,8}, 
                                {GHGFuelGeneralActivityEnum.Rolling,4}, 
                                {GHGFuelGeneralActivityEnum.Power,8}, 
                                {GHGFuelGeneralActivityEnum.Light,4}, 
                                {GHGFuelGeneralActivityEnum.Convention,5}, 
                                {GHGFuelGeneralActivityEnum.DirectDrill,10}, 
                                {GHGFuelGeneralActivityEnum.Spraying,3}, 
                                {GHGFuelGeneralActivityEnum.Mulch,10}, 
                                {GHGFuelGeneralActivityEnum.SoilFinisher,11}, 
                                {GHGFuelGeneralActivityEnum.Planting,2}
                            };
    }
}
