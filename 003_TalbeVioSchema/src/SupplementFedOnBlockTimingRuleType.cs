/*
 * Ties a supplement timing rule to one block and reports an error when no enterprise grazes that
 * block in the scenario.
 */
using System.Xml.Serialization;


namespace TalbeVio.Schema
{
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class SupplementFedOnBlockTimingRuleType : SupplementTimingRuleType {
		[System.Xml.Serialization.XmlIgnoreAttribute()]
        [IgnoreOnValidation]
		public BlockType Block { get; set; }

		[ValidationRequired]
		public void ValidateBlockAllowed(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Block is not read from XML, so it must be assigned before validation runs; the error
			// key holds both rule ID and block ID.
			if (!Block.IsAnimalGrazing(scenario))
			{
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
	                string.Format("SupplementFedOnBlockTimingRuleType[{0}].GrazingRequired[{1}]", ID, Block.ID),
                    string.Format("Block {0} [{1}] does not currently have enterprises grazing for feeding by timing with SupplementFedOnBlockTimingRuleType ID {2}.",
                                  Block.Name, Block.ID, ID), ErrorTypeEnum.Error);
			}
        }
	}
}
