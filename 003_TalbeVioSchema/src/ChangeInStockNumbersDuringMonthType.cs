/*
 * Holds one month's livestock movement counts for a single mob, each written to and read from XML
 * as an attribute in the "farmmodel.example" namespace. The count fields feed the read-only
 * EndNumber, which XML serialization skips and which is recomputed from the current field values
 * on every read. The distance-travelled fields are serialized alongside their counts but take no
 * part in that calculation.
 */
namespace TalbeVio.Schema
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "farmmodel.example")]
    public class ChangeInStockNumbersDuringMonthType
    {
        /// <summary>
        /// The month these counts describe; EndNumber does not use it.
        /// </summary>
        private MonthEnum month;

        /// <summary>
        /// Opening head count, the base from which EndNumber adds and subtracts every movement
        /// below.
        /// </summary>
        private int startNumber;

        /// <summary>
        /// Animals transferred in from another mob; EndNumber adds these.
        /// </summary>
        private int fromAnotherMob;

        /// <summary>
        /// Animals transferred out to another mob; EndNumber subtracts these.
        /// </summary>
        private int toAnotherMob;

        /// <summary>
        /// Deaths during the month; EndNumber subtracts these.
        /// </summary>
        private int deaths;

        /// <summary>
        /// Animals sent away to graze; EndNumber subtracts these until grazedOffReturn adds them
        /// back.
        /// </summary>
        private int grazedOff;

        /// <summary>
        /// This and the other distance-travelled fields are stored and serialized only, and
        /// EndNumber ignores them.
        /// </summary>
        private int grazedOffDistanceTravelled;

        /// <summary>
        /// Animals back from grazing; EndNumber adds these and nets them against grazedOff.
        /// </summary>
        private int grazedOffReturn;

        private int grazedOffReturnDistanceTravelled;

        /// <summary>
        /// Animals brought onto the farm; EndNumber adds these.
        /// </summary>
        private int broughtOn;

        private int broughtOnDistanceTravelled;

        /// <summary>
        /// Animals sold as store stock; EndNumber subtracts these.
        /// </summary>
        private int soldStore;

        private int soldStoreDistanceTravelled;

        /// <summary>
        /// Animals sold to works; EndNumber subtracts these separately from soldStore.
        /// </summary>
        private int soldWorks;

        private int soldWorksDistanceTravelled;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month
        {
            get
            {
                return this.month;
            }
            // Like every setter here, this stores the value as given with no range check, so a
            // negative or out-of-range value is kept as is.
            set
            {
                this.month = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StartNumber
        {
            get
            {
                return this.startNumber;
            }
            set
            {
                this.startNumber = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FromAnotherMob
        {
            get
            {
                return this.fromAnotherMob;
            }
            set
            {
                this.fromAnotherMob = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ToAnotherMob
        {
            get
            {
                return this.toAnotherMob;
            }
            set
            {
                this.toAnotherMob = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Deaths
        {
            get
            {
                return this.deaths;
            }
            set
            {
                this.deaths = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GrazedOff
        {
            get
            {
                return this.grazedOff;
            }
            set
            {
                this.grazedOff = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GrazedOffDistanceTravelled
        {
            get
            {
                return this.grazedOffDistanceTravelled;
            }
            set
            {
                this.grazedOffDistanceTravelled = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GrazedOffReturn
        {
            get
            {
                return this.grazedOffReturn;
            }
            set
            {
                this.grazedOffReturn = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int GrazedOffReturnDistanceTravelled
        {
            get
            {
                return this.grazedOffReturnDistanceTravelled;
            }
            set
            {
                this.grazedOffReturnDistanceTravelled = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BroughtOn
        {
            get
            {
                return this.broughtOn;
            }
            set
            {
                this.broughtOn = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int BroughtOnDistanceTravelled
        {
            get
            {
                return this.broughtOnDistanceTravelled;
            }
            set
            {
                this.broughtOnDistanceTravelled = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SoldStore
        {
            get
            {
                return this.soldStore;
            }
            set
            {
                this.soldStore = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SoldStoreDistanceTravelled
        {
            get
            {
                return this.soldStoreDistanceTravelled;
            }
            set
            {
                this.soldStoreDistanceTravelled = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SoldWorks
        {
            get
            {
                return this.soldWorks;
            }
            set
            {
                this.soldWorks = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SoldWorksDistanceTravelled
        {
            get
            {
                return this.soldWorksDistanceTravelled;
            }
            set
            {
                this.soldWorksDistanceTravelled = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int EndNumber
        {
            // Sums the movements with no clamping, so the result can be negative. Example: start
            // 100, to another mob 10, from another mob 5, grazed off 20, returned 15, deaths 2,
            // brought on 8, sold store 30, sold works 6 gives 100-10+5-20+15-2+8-30-6 = 60. The
            // property has no setter and is marked XmlIgnore, so any value read from XML is always
            // derived and never stored.
            get
            {
                return (startNumber - toAnotherMob + fromAnotherMob
                    - grazedOff + grazedOffReturn
                    - deaths + broughtOn - soldStore - soldWorks);
            }
        }
    }

}
