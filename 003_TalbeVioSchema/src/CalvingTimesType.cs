namespace TalbeVio.Schema
{
    using System.Diagnostics.CodeAnalysis;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CalvingTimesType {
        
        private int midCarvDayField;
        
        private bool midCarvDayFieldSpecified;
        
        private MonthEnum midCarvMonthField;
        
        private bool midCarvMonthFieldSpecified;
        
        private int dryDayField;
        
        private bool dryDayFieldSpecified;
        
        private MonthEnum dryMonthField;
        
        private bool dryMonthFieldSpecified;
        
        private double calvingHerdPercentField;
        
        private bool calvingHerdPercentFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MidCalvingDay {
            get {
                return this.midCarvDayField;
            }
            set {
                this.midCarvDayField = value;
                this.midCarvDayFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCalvingDaySpecified {
            get {
                return this.midCarvDayFieldSpecified;
            }
            set {
                this.midCarvDayFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum MidCalvingMonth {
            get {
                return this.midCarvMonthField;
            }
            set {
                this.midCarvMonthField = value;
                this.midCarvMonthFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MidCalvingMonthSpecified {
            get {
                return this.midCarvMonthFieldSpecified;
            }
            set {
                this.midCarvMonthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DryDay {
            get {
                return this.dryDayField;
            }
            set {
                this.dryDayField = value;
                this.dryDayFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryDaySpecified {
            get {
                return this.dryDayFieldSpecified;
            }
            set {
                this.dryDayFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum DryMonth {
            get {
                return this.dryMonthField;
            }
            set {
                this.dryMonthField = value;
                this.dryMonthFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryMonthSpecified {
            get {
                return this.dryMonthFieldSpecified;
            }
            set {
                this.dryMonthFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double CalvingHerdPercentage {
            get {
                return this.calvingHerdPercentField;
            }
            set {
                this.calvingHerdPercentField = value;
                this.calvingHerdPercentFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CalvingHerdPercentSpecified {
            get {
                return this.calvingHerdPercentFieldSpecified;
            }
            set {
                this.calvingHerdPercentFieldSpecified = value;
            }
        }

        public bool HasValues()
        {
            return MidCalvingDay > 0 ||  MidCalvingMonth != 0  || DryDay > 0  || DryMonth != 0 || CalvingHerdPercentage > 0;
        }

        [ValidationRequired]
        public void ValidateCalvingDay(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (MidCalvingDay > 0 && MonthEnumEnumerator.DayIsNotValid(MidCalvingMonth, MidCalvingDay))
            {
                int daysInMonth = MonthEnumEnumerator.DaysInMonth(MidCalvingMonth);
                SchemaValidationHelper.AddError(
                    errorHandler, 
                    errorKeys, 
                    "CalvingTimesType.MidCalvingDay", 
                    string.Format("The mid calving day of {0} does not fall within the allowed days for the month of {1}.  Please specify a calving day from 1 to {2}.", 
                        MidCalvingDay, 
                        MidCalvingMonth,
                        daysInMonth));
            }
        }
    }
}
