/*
 * Two contracts. One adds to, reads and sets a digested weight per livestock enterprise. The other
 * extends it with a lookup of the non-utilised supplement component for a consumed source.
 */
using TalbeVio.Enterprise;

namespace TalbeVio.Supplements
{
    internal interface IWeightDigestedSource
    {
        void AddWeightDigested(LivestockEnterprise enterprise, double amountToAdd);
        double GetWeightDigested(LivestockEnterprise enterprise);
        void SetWeightDigested(LivestockEnterprise enterprise, double amount);
    }

    internal interface ISupplementSource : IWeightDigestedSource
    {
        SupplementComponentNonUtilised GetSupplementComponent(SupplementConsumedSource source);
    }
}
