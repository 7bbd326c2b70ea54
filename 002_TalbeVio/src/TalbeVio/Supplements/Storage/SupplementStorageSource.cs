/*
 * Storage-specific source that directs supplement reads and writes to the storage fields:
 * FromStorage on the consumed record, SupplementStoredWeightDigested on the enterprise and
 * DryMatterFromStorage on the block. It holds no state of its own.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;

namespace TalbeVio.Supplements.Storage
{
    internal class SupplementStorageSource : ISupplementSource, IWeightDigestedSource, IBlockSupplementSource
    {
        public SupplementComponentNonUtilised GetSupplementComponent(SupplementConsumedSource source)
        {
            return source.FromStorage;
        }

        public void AddWeightDigested(LivestockEnterprise enterprise, double amountToAdd)
        {
            // Accumulates, whereas SetWeightDigested overwrites.
            enterprise.SupplementStoredWeightDigested += amountToAdd;
        }

        public double GetWeightDigested(LivestockEnterprise enterprise)
        {
            return enterprise.SupplementStoredWeightDigested;
        }

        public void SetWeightDigested(LivestockEnterprise enterprise, double amount)
        {
            enterprise.SupplementStoredWeightDigested = amount;
        }

        public void AllocateSupplementRemoved(BaseBlock block, double amount)
        {
            block.DryMatterFromStorage += amount;
        }
    }
}
