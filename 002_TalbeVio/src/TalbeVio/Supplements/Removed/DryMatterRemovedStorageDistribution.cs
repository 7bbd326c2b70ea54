/*
 * Distributes harvested supplement that is moved to storage. It reads the harvest rule and the
 * removed-supplement attributes. It adds the dry matter to the harvest block's storage only when a
 * matching move-to-storage rule exists, and always adds the dry matter made to the farm's stored
 * total. Livestock consumption is counted against supplement consumed on blocks.
 */
using System;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;
using TalbeVio.Schema;


namespace TalbeVio.Supplements.Removed
{
    internal class DryMatterRemovedStorageDistribution : DryMatterDistribution
    {
        public DryMatterRemovedStorageDistribution(FarmManagement farmManager, HarvestSupplementRuleType rule, EnterpriseDryMatter enterpriseDryMatter) : base(farmManager, rule, enterpriseDryMatter)
        { }

        protected override SupplementConsumedSource GetSupplementTarget(LivestockEnterprise enterprise)
        {
            return enterprise.SupplementConsumed.OnBlocks;
        }

        protected override void OnDistribution()
        {
            // The query is lazy and runs when Any is called; it matches move-to-storage rules by
            // supplement ID.
            var removed = FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<MoveSupplementToStorageRuleType>().Where(p => p.SupplementID == Rule.SupplementID);
            // Both casts run before the rule check, so a wrong attributes or rule type throws even
            // when no move-to-storage rule matches.
            var attributes = GetRemovedAttributes();
            var harvestRule = GetHarvestedRule();

            // The dry matter is added to the block once when at least one move-to-storage rule
            // matches the supplement.
            if (removed.Any())
            {
                // Single throws unless exactly one block has the harvest rule's block ID.
                var block = FarmManager.Blocks.Single(p => p.Block.ID == harvestRule.BlockID);
                block.DryMatterToStorage += attributes.DryMatter;
            }

            FarmManager.Supplements.DryMatterMadeStorage += attributes.DryMatterMade;
        }

        private SupplementRemovedAttributes GetRemovedAttributes()
        {
            var attributes = Attributes as SupplementRemovedAttributes;
            if (attributes == null)
                throw new System.NullReferenceException("Attributes of DryMatterRmoevedStorageDistribution do not contain DryMatterMade properties");
            return attributes;
        }

        private HarvestSupplementRuleType GetHarvestedRule()
        {
            var rule = Rule as HarvestSupplementRuleType;
            if (rule == null)
                throw new System.NullReferenceException("Rule ID [" + this.Rule.ID + "] of Dry matter removed to storage should be of type HarvestSupplementRuleType");

            return rule;
        }
    }
}
