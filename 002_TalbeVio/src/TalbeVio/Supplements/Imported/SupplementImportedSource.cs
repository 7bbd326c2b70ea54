/*
 * Points the shared supplement accounting at imported feed: it reads the consumed source's
 * imported component and records weight digested in the enterprise's
 * SupplementsAddedWeightDigested total.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;
using TalbeVio.Model;
using TalbeVio.Schema;

namespace TalbeVio.Supplements.Imported
{
  internal class SupplementImportedSource : ISupplementSource, IWeightDigestedSource, IBlockSupplementSource
  {
    public SupplementComponentNonUtilised GetSupplementComponent(SupplementConsumedSource source)
    {
      return source.Imported;
    }

    public void AddWeightDigested(LivestockEnterprise enterprise, double amountToAdd)
    {
      enterprise.SupplementsAddedWeightDigested += amountToAdd;
    }

    public double GetWeightDigested(LivestockEnterprise enterprise)
    {
      return enterprise.SupplementsAddedWeightDigested;
    }

    public void SetWeightDigested(LivestockEnterprise enterprise, double amount)
    {
      enterprise.SupplementsAddedWeightDigested = amount;
    }

    /// <summary>
    /// Adds rather than sets, so amounts from several calls build up on the block's
    /// DryMatterImported.
    /// </summary>
    public void AllocateSupplementRemoved(BaseBlock block, double amount)
    {
      block.DryMatterImported += amount;
    }
  }
}
