/*
 * Routes the generic supplement interfaces to removed-supplement data. The consumed component is
 * the FromBlocks part of the source. Digested weight is read, added to or overwritten on the
 * enterprise's SupplementsRemovedWeightDigested. Allocations accumulate on the block's
 * DryMatterFromBlocks.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;

namespace TalbeVio.Supplements.Removed
{
    internal class SupplementRemovedSource : ISupplementSource, IWeightDigestedSource, IBlockSupplementSource
    {
        public SupplementComponentNonUtilised GetSupplementComponent(SupplementConsumedSource source)
        {
            return source.FromBlocks;
        }

        public void AddWeightDigested(LivestockEnterprise enterprise, double amountToAdd)
        {
            enterprise.SupplementsRemovedWeightDigested += amountToAdd;
        }

        public double GetWeightDigested(LivestockEnterprise enterprise)
        {
            return enterprise.SupplementsRemovedWeightDigested;
        }

        public void SetWeightDigested(LivestockEnterprise enterprise, double amount)
        {
            // This overwrites the running total that AddWeightDigested builds up.
            enterprise.SupplementsRemovedWeightDigested = amount;
        }

        public void AllocateSupplementRemoved(BaseBlock block, double amount)
        {
            block.DryMatterFromBlocks += amount;
        }
    }
}
