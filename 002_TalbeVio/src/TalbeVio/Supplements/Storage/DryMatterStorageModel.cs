/*
 * Specialises the generic dry-matter model for stored supplements: both source hooks hand back a
 * new SupplementStorageSource, and the storage-loss step is left empty.
 */
using TalbeVio.Farm;
using TalbeVio.Supplements.Storage;
using TalbeVio.Schema;

namespace TalbeVio.Supplements.Storage
{
	internal class DryMatterStorageModel : DryMatterModel<StoredSupplementRuleType>
	{
		public DryMatterStorageModel(FarmManagement farmManager) : base(farmManager)
		{
		}

		protected override ISupplementSource GetSupplementSource()
		{
			return new SupplementStorageSource();
		}

		protected override IBlockSupplementSource GetBlockSupplementSource()
		{
			return new SupplementStorageSource();
		}

		protected override void FactorDryMatterStorageLoss()
		{
			// Storage already considers losses - no need to do it here
		}
	}
}
