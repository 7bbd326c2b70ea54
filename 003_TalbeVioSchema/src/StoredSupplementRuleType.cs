using System.Xml.Serialization;
using System.Linq;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class StoredSupplementRuleType : SupplementAmountRuleType, ISupplementSourceRule
	{
		[ValidationRequired]
		public void ValidateEnterprisesExist(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			if (!scenario.HasEnterprises())
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "StoredSupplementRuleType.EnterprisesRequired",
					string.Format(
						"sSupplement from storage with ID {0} are bought onto the farm but there are no enterprises to fed them to",
						ID));
			}
		}
	}
}
