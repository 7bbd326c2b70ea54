using System.Xml.Serialization;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class ImportSupplementRuleType : SupplementAmountRuleType, ISupplementSourceRule
	{
        [ValidationRequired]
        public override void ValidateEstimationMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            base.ValidateEstimationMethod(errorHandler, errorKeys);
            if (Supplement.EstimationMethod == EstimationMethodEnum.Estimateweightfromnumberofcuts)
            {
                Supplement.ValidateAreaCut(errorHandler, errorKeys);
            }
        }
        public override void ValidateSupplementaryFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Supplement.Category != SupplementCategoryEnum.Userdefined && string.IsNullOrWhiteSpace(Supplement.Name))
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ImportSupplementRuleType.SupplementaryFeed",
                    "A supplementary feed is required");
            }
        }

		[ValidationRequired]
		public void ValidateEnterprisesExist(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			if (!scenario.HasEnterprises())
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "ImportSupplementRuleType.EnterprisesRequired",
					string.Format(
						"Supplement with ID {0} are imported onto the farm but there are no enterprises to fed them to",
						ID));
			}
		}

        [ValidationRequired]
        public void ValidateSilageUsed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Supplement.SilageStack)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "ImportSupplementRuleType.SilageStackInvalid",
                    string.Format(
                        "Imported supplement with ID {0} is not allowed silage stack usage",
                        ID));
            }

            if (Supplement.StackContained)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "ImportSupplementRuleType.SilageStackContainedInvalid",
                    string.Format(
                        "Imported supplement with ID {0} is not allowed to have effluent from stack contained ",
                        ID));
            }
        }
	}
}
