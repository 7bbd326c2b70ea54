/*
 * Holds dairy production outputs: four integer and two double values, each mapped to an XML
 * attribute on the result element. Plain fields back every property with no validation, so any
 * value, negative included, passes through unchanged.
 */
namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public partial class DairyProductionModelResult : OverseeerEngineModelResult {
        
        /// <summary>
        /// No property here has a Specified flag, so the serializer writes every attribute even
        /// while it still holds its default of 0, and a reader cannot tell an unset value from a
        /// real zero.
        /// </summary>
        private int fatYieldField;
        
        private int milkVolumeYieldField;
        
        private int lactactionLengthField;
        
        private int milkProteinField;

        /// <summary>
        /// XmlSerializer writes doubles in culture-invariant form, so a value such as 4.85 keeps
        /// its decimal point whatever the machine locale.
        /// </summary>
        private double milkFatContentField;

        private double milkProteinContentField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MilkProtein {
            get {
                return this.milkProteinField;
            }
            set {
                this.milkProteinField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MilkFatContent
        {
            get
            {
                return this.milkFatContentField;
            }
            set
            {
                this.milkFatContentField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MilkProteinContent
        {
            get
            {
                return this.milkProteinContentField;
            }
            set
            {
                this.milkProteinContentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LactactionLength {
            // When deserializing, an attribute missing from the XML leaves the field at 0, because
            // the serializer calls setters only for attributes it finds.
            get {
                return this.lactactionLengthField;
            }
            set {
                this.lactactionLengthField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FatYield {
            get {
                return this.fatYieldField;
            }
            set {
                this.fatYieldField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MilkVolumeYield {
            get {
                return this.milkVolumeYieldField;
            }
            set {
                this.milkVolumeYieldField = value;
            }
        }
    }
}
