namespace TalbeVio.Schema
{
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;


    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute("SnowFall", AnonymousType=true, Namespace="overseer.org.nz")]
    public class SnowFallType {

        private int amountField;

        private bool amountFieldSpecified;

        private SnowFallConditionEnum snowFallConditionField;

        private bool conversionFieldSpecified;

        private MonthEnum monthField;

        private bool monthFieldSpecified;

        [XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.monthFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public int Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
                this.amountFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool AmountSpecified {
            get {
                return this.amountFieldSpecified;
            }
            set {
                this.amountFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public SnowFallConditionEnum Coverage {
            get {
                return this.snowFallConditionField;
            }
            set {
                this.snowFallConditionField = value;
                this.conversionFieldSpecified = true;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CoverageSpecified {
            get {
                return this.conversionFieldSpecified;
            }
            set {
                this.conversionFieldSpecified = value;
            }
        }

        [ValidationRequired()]
        public void ValidateAmount(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if( Amount < 1)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("SnowFallType.Amount"), string.Format("The snowfall amount must be greater than 0 in {0}", this.Month));
        }
    }
}
