/*
 * Base result holding a birth date, a weaned date and a start age as XML attributes. Each value
 * pairs with a Specified flag: assigning the value sets the flag, and XmlSerializer writes the
 * attribute only while the flag is true, so unset values are left out of the XML instead of
 * appearing as defaults.
 */
namespace TalbeVio.Schema {
    using System;
    using System.Xml.Serialization;

    [XmlIncludeAttribute(typeof(DairyGoatModelResult))]
    [XmlIncludeAttribute(typeof(SheepModelResult))]
    [XmlIncludeAttribute(typeof(DairyWeanedAndBirthModelResult))]
    [XmlIncludeAttribute(typeof(DeerModelResult))]
    [XmlIncludeAttribute(typeof(BeefModelResult))]
    [XmlIncludeAttribute(typeof(DairyModelResult))]
    [XmlTypeAttribute(Namespace = "overseer.org.nz")]
    [XmlIncludeAttribute(typeof(DairyProductionModelResult))]
    public partial class WeanedAndBirthModelResult : OverseeerEngineModelResult {
        
        /// <summary>
        /// Unset, this field holds DateTime.MinValue; the Specified flag is what tells a real date
        /// from that default.
        /// </summary>
        private System.DateTime birthDateField;
        
        private bool birthDateFieldSpecified;
        
        private System.DateTime weanedDateField;
        
        private bool weanedDateFieldSpecified;
        
        private int startAgeField;
        
        private bool startAgeFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime BirthDate {
            get {
                return this.birthDateField;
            }
            set {
                this.birthDateField = value;
                // Setting the flag here means any assignment, even of the default value, causes
                // the attribute to be written.
                this.birthDateFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BirthDateSpecified {
            get {
                return this.birthDateFieldSpecified;
            }
            set {
                // Clearing the flag drops the attribute from output without changing the stored
                // date; on deserialization the serializer sets it true when the attribute is
                // present.
                this.birthDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime WeanedDate {
            get {
                return this.weanedDateField;
            }
            set {
                this.weanedDateField = value;
                this.weanedDateFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WeanedDateSpecified {
            get {
                return this.weanedDateFieldSpecified;
            }
            set {
                this.weanedDateFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StartAge {
            get {
                return this.startAgeField;
            }
            set {
                this.startAgeField = value;
                // Same rule as the dates: assigning 0 still marks StartAge as present, so 0 is
                // written rather than omitted.
                this.startAgeFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartAgeSpecified {
            get {
                return this.startAgeFieldSpecified;
            }
            set {
                this.startAgeFieldSpecified = value;
            }
        }
    }
}
