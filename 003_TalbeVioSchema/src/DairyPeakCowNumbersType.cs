/*
 * Holds a dairy herd's peak cow numbers as an XML type in the overseer.org.nz namespace: breed,
 * amount, a replacement grazing option, a constant-numbers flag and a list of calving times. Each
 * value setter also marks its matching flag, so the XML serializer writes only the attributes that
 * were assigned. Two validators report through SchemaValidationHelper.AddError. One checks the
 * calving-time percentages. The other needs the whole scenario to decide whether a grazing option
 * is required.
 */
namespace TalbeVio.Schema
{
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Linq;

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyPeakCowNumbersType
    {
        /// <summary>
        /// Created on first read by the ListOfCalvingTimes getter, so callers never get null
        /// through the property. Assigning null only lasts until the next read, which puts in a new
        /// empty list.
        /// </summary>
        private System.Collections.Generic.List<CalvingTimesType> listOfCalvingTimesField;
        
        private DairyBreedEnum breedField;
        
        /// <summary>
        /// The ...Specified properties that read these flags tell XmlSerializer whether to write
        /// the paired attribute, and it sets them when it reads one.
        /// </summary>
        private bool breedFieldSpecified;
        
        private int amountField;
        
        private bool amountFieldSpecified;
        
        private DairyReplacementGrazingEnum replacementGrazingField;
        
        private bool replacementGrazingFieldSpecified;
        
        /// <summary>
        /// Has no Specified pair, so the serializer writes it whatever its value.
        /// </summary>
        private bool constantNumbersField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DairyReplacementGrazingEnum ReplacementGrazingOption {
            get {
                return this.replacementGrazingField;
            }
            set {
                this.replacementGrazingField = value;
                this.replacementGrazingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplacementGrazingOptionSpecified {
            get {
                return this.replacementGrazingFieldSpecified;
            }
            set {
                this.replacementGrazingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
                this.amountFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AmountSpecified {
            get {
                return this.amountFieldSpecified;
            }
            set {
                this.amountFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DairyBreedEnum Breed {
            get {
                return this.breedField;
            }
            set {
                this.breedField = value;
                this.breedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BreedSpecified {
            get {
                return this.breedFieldSpecified;
            }
            set {
                this.breedFieldSpecified = value;
            }
        }
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CalvingTimes", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<CalvingTimesType> ListOfCalvingTimes {
            get {
                if (this.listOfCalvingTimesField == null) {
                    this.listOfCalvingTimesField = new List<CalvingTimesType>();
                }
                return this.listOfCalvingTimesField;
            }
            set {
                this.listOfCalvingTimesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ConstantNumbers {
            get {
                return this.constantNumbersField;
            }
            set {
                this.constantNumbersField = value;
            }
        }

        /// <summary>
        /// Runs two passes: an error for each entry that has values but a non-positive share, then
        /// one error if the shares don't total 100.
        /// </summary>
        public void ValidateCalvingTimes(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // percentage calving herd needs to add up to 100%
            double total = ListOfCalvingTimes.Sum(p => p.CalvingHerdPercentage);
            // The index goes into the error key, so each bad entry is reported under its own
            // position, for example DairyEnterpriseType.CalvingTimes[2].
            for (int i = 0, n = ListOfCalvingTimes.Count(); i < n; i++)
            {
                var calvingTimesType = ListOfCalvingTimes[i];
                // Entries for which HasValues is false are not flagged here, but their percentage
                // still counts in the total above.
                if (calvingTimesType.HasValues() && calvingTimesType.CalvingHerdPercentage <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        string.Format("DairyEnterpriseType.CalvingTimes[{0}]", i),
                        "Calving percentage of cows must be greater than 0");
                }
            }

            // The tolerance absorbs floating-point drift: 33.3 + 33.3 + 33.4 may not sum to
            // exactly 100.0 yet passes, while 60 + 30 = 90 fails. The total check is skipped when
            // IsNotEmpty returns false.
            if (ListOfCalvingTimes.IsNotEmpty() && System.Math.Abs(total - 100.0) > 0.0001)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.CalvingTimes", "Calving percentage of cows must add up to 100% across herds used");
            }
        }

        /// <summary>
        /// The option is only demanded when some enterprise in scenario.Resources is a
        /// DairyReplacementEnterpriseType; otherwise the method adds nothing.
        /// </summary>
        public void ValidateReplacementGrazingOption(OverseerAnalysisTypeScenario scenario,
            IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // if set then DairyReplacementGrazingOption needs to be specified
            if (scenario.Resources.ListOfEnterprises.Any(p => p is DairyReplacementEnterpriseType))
            {
                // An option never assigned and one explicitly set to NotDefined both count as
                // missing, because the setter marks it specified either way.
                if (!ReplacementGrazingOptionSpecified || ReplacementGrazingOption == DairyReplacementGrazingEnum.NotDefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                        "DairyPeakCowNumbersType.ReplacementGrazingOption",
                        "Please specify the replacement grazing option when dairy replacements are on the farm");
                }
            }
        }
    }
}
