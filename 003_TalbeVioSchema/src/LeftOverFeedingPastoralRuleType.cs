/*
 * Defines a stock-management rule that XmlSerializer reads and writes as a Rate attribute and a
 * PercentageConsumed array, together with the per-enterprise share items that array holds. Three
 * ValidationRequired methods each test one condition and report failures through
 * SchemaValidationHelper.AddError under a fixed key. They check that the shares total 100, that
 * Rate lies in 1 to 100, and that the scenario holds an enterprise accepted by
 * IsEnterpriseAllowed. The Specified flags are set by the setters, so XmlSerializer writes Rate
 * and EnterpriseID only once they have been assigned or read from XML.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace TalbeVio.Schema
{
    [XmlType(Namespace = "overseer.org.nz")]
    public class LeftOverFeedingPastoralRuleType : StockManagementRuleType
    {

        private int rate;

        /// <summary>
        /// Stays false until Rate is set, so an unset Rate is left out of the XML.
        /// </summary>
        private bool rateFieldSpecified;

        private List<PercentageByEnterpriseType> listOfPercentageByEnterprise;

        /// <remarks/>
        [XmlAttribute]
        public int Rate
        {
            get
            {
                return this.rate;
            }
            set
            {
                this.rate = value;
                this.rateFieldSpecified = true;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool RateSpecified
        {
            get
            {
                return this.rateFieldSpecified;
            }
            set
            {
                this.rateFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("PercentageConsumed", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<PercentageByEnterpriseType> ListOfPercentageByEnterprise
        {
            get
            {
                // Created on first read, so callers such as Validate never see a null list.
                if (this.listOfPercentageByEnterprise == null)
                {
                    this.listOfPercentageByEnterprise = new List<PercentageByEnterpriseType>();
                }
                return this.listOfPercentageByEnterprise;
            }
            set
            {
                this.listOfPercentageByEnterprise = value;
            }
        }

        /// <summary>
        /// Only dairy goat enterprises qualify; ValidateDairyGoatsExistOnFarm uses this to decide
        /// whether the scenario has one.
        /// </summary>
        public bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyGoatEnterpriseType;
        }

        [ValidationRequired]
        public void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) 
        {
            // The integer shares must total exactly 100, for example 60 and 40. An empty list sums
            // to 0 and so also reports the error.
            var sum = ListOfPercentageByEnterprise.Sum(p => p.Percentage);

            if (sum != 100)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingPastoralRuleType.ListOfPercentageByEnterprise",
                    String.Format("Total consumed by enterprises must equal 100% when feeding paddock supplement left overs"));
            }
        }

        [ValidationRequired]
        public void ValidateLeftOverPercentage(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // The accepted range is 1 to 100 inclusive: 0, negative values and 101 each add the
            // Rate error.
            if (this.Rate <= 0 || this.rate > 100)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingPastoralRuleType.Rate",
                   String.Format("The percentage rate of dairy goat fed supplements left over must be at least 1 and no more than 100%"));
            }
        }

        [ValidationRequired]
        public void ValidateDairyGoatsExistOnFarm(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Any stops at the first enterprise that passes IsEnterpriseAllowed. If the list is
            // empty, the rule is reported with its ID.
            var exists = scenario.Resources.ListOfEnterprises.Any(p => this.IsEnterpriseAllowed(p));
            if (!exists)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "LeftOverFeedingPastoralRuleType.DairyGoatRequired",
                    String.Format("Dairy goat enterprises are required when using Left over feeding with Rule ID {0}", this.ID));
            }
        }
    }

    /// <remarks/>
    [XmlType(Namespace = "overseer.org.nz")]
    public class PercentageByEnterpriseType
    {

        private int enterpriseIDField;

        private bool enterpriseIDFieldSpecified;

        /// <summary>
        /// Has no Specified flag, so XmlSerializer writes this attribute even when it is 0.
        /// </summary>
        private int percentageField;

        /// <remarks/>
        [XmlAttribute]
        public int EnterpriseID
        {
            get
            {
                return this.enterpriseIDField;
            }
            set
            {
                this.enterpriseIDField = value;
                // Assigning EnterpriseID, including 0, marks it for serialization.
                this.enterpriseIDFieldSpecified = true;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        public bool EnterpriseIDSpecified
        {
            get
            {
                return this.enterpriseIDFieldSpecified;
            }
            set
            {
                this.enterpriseIDFieldSpecified = value;
            }
        }

        /// <remarks/>
        [XmlAttribute]
        public int Percentage
        {
            get
            {
                return this.percentageField;
            }
            set
            {
                this.percentageField = value;
            }
        }
    }
}
