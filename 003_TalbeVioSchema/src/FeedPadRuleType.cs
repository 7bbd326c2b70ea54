using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class FeedPadRuleType : StructureStockManagementRuleType {
		private List<FeedPadMonthType> listOfFeedPadMonthsField;

		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[System.Xml.Serialization.XmlArrayItemAttribute("FeedPadMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public List<FeedPadMonthType> ListOfFeedPadMonths {
			get {
				if (this.listOfFeedPadMonthsField == null) {
					this.listOfFeedPadMonthsField = new List<FeedPadMonthType>();
				}
				return this.listOfFeedPadMonthsField;
			}
			set {
				this.listOfFeedPadMonthsField = value;
			}
		}

        public override bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyEnterpriseType;
        }

	    public override double GetPercentageGrazing(MonthEnum month)
	    {
            var feedPadMonth = ListOfFeedPadMonths.SingleOrDefault(p => p.Month == month) ??
                                new FeedPadMonthType
                                {
                                    MilkingCowsPercentage = 0
                                };

	        return feedPadMonth.MilkingCowsPercentage;
	    }

		[ValidationRequired]
		public void ValidateSupplementaryFeedOnStructure(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			if (!HasSupplementaryFeedAllocated(scenario, DefoliationFateEnum.Feedpad))
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FeedPadRuleType.NoSupplementaryFeed",
					string.Format("Feeding in {0} has been defined for {1} but no supplementary feed or fodder crop has been allocated to feeding",
					Structure, Enterprise));
			}
		}

		[ValidationRequired]
		public void ValidateMonthlyFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			var timeOnFeedPad = false;
			foreach (var item in ListOfFeedPadMonths)
			{
			    if (item.Month == MonthEnum.Undefined)
			    {
			        SchemaValidationHelper.AddError(errorHandler, errorKeys,
			            "FeedPadRuleType.InvalidMonth",
			            string.Format("The month {0} is invalid when specifying Feed pad usage", item.Month));
			    }
			    else
			    {
			        var index = (int)item.Month - 1;
			        if (item.MilkingCowsPercentage > 0)
			        {
			            if (item.MilkingCowsPercentage > 100)
			            {
			                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedPadRuleType.NumberOn[{0}]", index),
			                                                string.Format("The percentage of milking cows using a feed pad  for {0} must be less than 100%", item.Month));
			            }

			            if (item.TimeOnPad_hrsDay <= 0)
			            {
			                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedPadRuleType.TimeOnPad[{0}]", index),
			                                                string.Format("The time on feed pad for {0} must be specified", item.Month));
			            }
			            else
			            {
			                ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);
			            }
			            timeOnFeedPad = true;
			        }
			        else
			            if (item.TimeOnPad_hrsDay > 0)
			            {
			                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedPadRuleType.NumberOn[{0}]", index),
			                                                string.Format("The percentage of milking cows using a feed pad for {0} must be specified", item.Month));
			                ValidateHoursPerDayFeeding(item, errorHandler, errorKeys, index);
			                timeOnFeedPad = true;
			            }
			    }
				
			}

			if (!timeOnFeedPad)
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedPadRuleType.TotalTimeOnPad",
                                                "Information on milking cows using this feed pad must be entered for at least one month");
			}
		}

        public override bool IsGrazingOnMonth(MonthEnum month)
        {
            return ListOfFeedPadMonths.IsNotEmpty() ? 
                ListOfFeedPadMonths.Exists(p => p.Month == month) : false;
        }

        public override IEnumerable<MonthEnum> GetMonthsUsed()
        {
            return ListOfFeedPadMonths.Select(d => d.Month);
        }

	    private void ValidateHoursPerDayFeeding(FeedPadMonthType item, IErrorContainer errorHandler, ErrorValueDictionary errorKeys, int index)
	    {
	        if (item.TimeOnPad_hrsDay > 12)
	        {
	            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedPadRuleType.TimeOnPad[{0}]", index),
	                                            string.Format("The time on feed pad for {0} must be equal to or less than 12hrs",
	                                                          item.Month));
	        }
	    }
	}
}
