using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;

namespace TalbeVio.Schema
{
    /*UI Rules

        Required:

        ListOfWinteringPadMonths - every month row is valid - ValidateMonthlyFeed
        Supplementary feed allocation to structure - ValidateSupplementaryFeedOnStructure

    */


    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")]
    public class WinteringPadRuleType : StructureStockManagementRuleType
    {

        private List<WinteringPadMonthType> listOfWinteringPadMonthsField;

        private WinPadFeedingRegimeEnum feedingRegimeField;

        private bool feedingRegimeFieldSpecified;

        private bool isFarmGrazedOutPriorField;

        private bool isFarmGrazedOutPriorFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("WinteringPadMonth", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public List<WinteringPadMonthType> ListOfWinteringPadMonths
        {
            get
            {
                if (this.listOfWinteringPadMonthsField == null)
                {
                    this.listOfWinteringPadMonthsField = new List<WinteringPadMonthType>();
                }
                return this.listOfWinteringPadMonthsField;
            }
            set
            {
                this.listOfWinteringPadMonthsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WinPadFeedingRegimeEnum FeedingRegime
        {
            get
            {
                return this.feedingRegimeField;
            }
            set
            {
                this.feedingRegimeField = value;
                this.feedingRegimeFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedingRegimeSpecified
        {
            get
            {
                return this.feedingRegimeFieldSpecified;
            }
            set
            {
                this.feedingRegimeFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsFarmGrazedOutPrior
        {
            get
            {
                return this.isFarmGrazedOutPriorField;
            }
            set
            {
                this.isFarmGrazedOutPriorField = value;
                this.isFarmGrazedOutPriorFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsFarmGrazedOutPriorSpecified
        {
            get
            {
                return this.isFarmGrazedOutPriorFieldSpecified;
            }
            set
            {
                this.isFarmGrazedOutPriorFieldSpecified = value;
            }
        }

        public override bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyEnterpriseType || 
                   enterprise is DairyReplacementEnterpriseType ||
                   enterprise is DairyGoatEnterpriseType ||
                   enterprise is BeefEnterpriseType || 
                   enterprise is DeerEnterpriseType;  
        }

        [ValidationRequired]
        public void ValidateMonthlyFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) 
        {
            var feedSpecified = false;

            for (int i = 0; i < this.ListOfWinteringPadMonths.Count; i++)
            {
                WinteringPadMonthType item = this.ListOfWinteringPadMonths[i];

                if (item.Month == default(MonthEnum))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadRuleType.InvalidMonth",
                        String.Format("The month {0} is invalid when specifying Wintering pad usage", item.Month));
                    continue;
                }

                var index = ((int)item.Month)-1; // adjust for position

                if (item.PercentOfAnimals > 0)
                {
                    if (item.PercentOfAnimals > 100)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinteringPadRuleType.NumberOn[{0}]", index),
                            "The percentage of cattle using this wintering pad must not be greater than 100% ");
                    }

                    if (this.FeedingRegime == WinPadFeedingRegimeEnum.Winteringpadgrazing)
                    {
                        if (item.HoursGrazing <= 0)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinteringPadRuleType.TimeOnPad[{0}]", index),
                                String.Format("The time on wintering pad for {0} must be specified", item.Month));
                        }
                        else
                        {
                            ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);
                        }
                    }

                    feedSpecified = true;

                }
                else if(item.HoursGrazing > 0)
                {
                    if (this.FeedingRegime == WinPadFeedingRegimeEnum.Winteringpadgrazing)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinteringPadRuleType.NumberOn[{0}]", index),
                            String.Format("The percentage of cattle for {0} must be specified", item.Month));

                        ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);
                    }
                    else
                    { 
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinteringPadRuleType.FeedingRegime", index),
                            String.Format("The Feeding Regime of wintering pads must [Wintering pad + grazing] only if you wish to specify Hours grazing for {0}", item.Month));
                    }

                    feedSpecified = true;
                }

            }

            if (!feedSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadRuleType.TotalTimeOnPad",
                   "Information on animals using this wintering pad must be entered for at least one month");
            }

        }

        [ValidationRequired]
        public void ValidateSupplementaryFeedOnStructure(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // check that feed allocation exists on this structure
            if (!HasSupplementaryFeedAllocated(scenario, DefoliationFateEnum.Winteringpadbarn))
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadRuleType.NoSupplementaryFeed",
                    String.Format("Feeding in {0} has been defined for {1} but no supplementary feed or fodder crop has been allocated to feeding",Structure,Enterprise));
            }
        }

        public override bool IsGrazingOnMonth(Schema.MonthEnum month)
        {
            if (ListOfWinteringPadMonths.IsNotEmpty())
            {
                return ListOfWinteringPadMonths.Exists(p => p.Month == month);
            }

            return false;
        }

        public override double GetPercentageGrazing(Schema.MonthEnum month)
        {
            var grazing = ListOfWinteringPadMonths.SingleOrDefault(p => p.Month == month) ?? new WinteringPadMonthType();

            return grazing.PercentOfAnimals;
        }

        public override IEnumerable<Schema.MonthEnum> GetMonthsUsed()
        {
            return this.ListOfWinteringPadMonths.Select(d => d.Month);
        }

        void ValidateHoursPerDayFeeding(WinteringPadMonthType item, IErrorContainer errorHandler, ErrorValueDictionary errorKeys, int index)
        {
            if (item.HoursGrazing > 12)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, String.Format("WinteringPadRuleType.TimeOnPad[{0}]", index),
                    String.Format("The hours grazing on wintering pad for {0} must no more than 12hrs", item.Month));
            }
        }
    }
}
