using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Supplements.Removed
{
    /// <summary>
    /// Calculates the DM Removed/Exported based on HarvestSupplementRules, also keeps track of cumulative DM Removed/Exported
    /// from each block.
    /// </summary>
    internal class DryMatterRemovedExportedDistribution : DryMatterDistribution
    {
        public DryMatterRemovedExportedDistribution(FarmManagement farmManager, HarvestSupplementRuleType rule, EnterpriseDryMatter enterpriseDryMatter)
            : base(farmManager, rule, enterpriseDryMatter)
        {
        }

        protected override SupplementConsumedSource GetSupplementTarget(LivestockEnterprise enterprise)
        {
            // Removed and exported supplement is consumed on blocks, not from storage.
            return enterprise.SupplementConsumed.OnBlocks;
        }

        protected override void OnDistribution()
        {
            // Only removal rules for the same supplement as this harvest rule add to the harvest
            // block's exported total.
            var exportedSupplementRules = FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<RemoveSupplementFromFarmRuleType>().Where(p => p.SupplementID == Rule.SupplementID);

            foreach (var exportedSuppRule in exportedSupplementRules)
            {
                // Get the block
                var thisBlock = FarmManager.Blocks.Single(p => p.Block.ID == (Rule as HarvestSupplementRuleType).BlockID);
                // The full amount made is added once, however many removal rules match.
                thisBlock.DryMatterExported += (Attributes as SupplementRemovedAttributes).DryMatterMade;
                break;
            }
        }
    }
}
