using System.Xml.Serialization;

namespace TalbeVio.Schema
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class RemoveSupplementFromFarmRuleType : SupplementAmountRuleType, ISupplementDestinationRule {
	}
}
