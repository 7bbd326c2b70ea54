using System.Xml.Serialization;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class MoveSupplementToStorageRuleType : SupplementAmountRuleType, ISupplementDestinationRule
	{
        [ValidationRequired]
		public void ValidateCategory(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Supplement.Category == SupplementCategoryEnum.DirectFeeding)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "MoveSupplementToStorageRuleType.InvalidCategory",
                     string.Format("Direct cut supplement identified by supplement ID [{0}] cannot be placed in storage when Direct feeding selected",
                     SupplementID));
            }
        }
	}
}
