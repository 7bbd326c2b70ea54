using System.Xml.Serialization;

using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class InShedFeedingRuleType : StructureStockManagementRuleType {
		private List<InShedFeedingMonthType> listOfInShedFeedingMonthsField;

		[System.Xml.Serialization.XmlArrayItemAttribute("InShedFeedingMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		[System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public List<InShedFeedingMonthType> ListOfInShedFeedingMonths {
			get {
				if (this.listOfInShedFeedingMonthsField == null) {
					this.listOfInShedFeedingMonthsField = new List<InShedFeedingMonthType>();
				}
				return this.listOfInShedFeedingMonthsField;
			}
			set {
				this.listOfInShedFeedingMonthsField = value;
			}
		}

        public override bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return enterprise is DairyEnterpriseType || enterprise is DairyGoatEnterpriseType;
        }

        public override double GetPercentageGrazing(MonthEnum month)
	    {
	        var preSeasonAndWinterFeeding = ListOfInShedFeedingMonths.SingleOrDefault(p => p.Month == month) ??
	                            new InShedFeedingMonthType {PercentOfAnimals = 0};

	        return preSeasonAndWinterFeeding.PercentOfAnimals;
	    }

        public override IEnumerable<MonthEnum> GetMonthsUsed()
        {
            return ListOfInShedFeedingMonths.Select(d => d.Month);
        }


		[ValidationRequired]
		public void ValidateMonthlyFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			foreach (var item in ListOfInShedFeedingMonths)
			{
				if (item.PercentOfAnimals <= 0 || item.PercentOfAnimals > 100)
				{
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "InShedFeedingRuleType.NumberOn",
                        "The percentage of animals for a given month should be between 0 and 100%");
				}
			}
		}

		[ValidationRequired]
		public void ValidateSupplementaryFeedOnStructure(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			if (!HasSupplementaryFeedAllocated(scenario, DefoliationFateEnum.Inshed))
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "InShedFeedingRuleType.NoSupplementaryFeed",
                    string.Format("Feeding in {0} has been defined for {1} but no supplementary feed or fodder crop has been allocated to feeding",
					Structure, Enterprise));
			}
		}
	}
}
