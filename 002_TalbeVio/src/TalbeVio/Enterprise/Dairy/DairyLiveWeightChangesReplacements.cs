/*
 * Dairy variant of replacement live-weight tracking: sold-to-store weight goes to the replacement
 * enterprise while weight-distance stays on the owning enterprise.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyLiveWeightChangesReplacements : LiveWeightChangesReplacements
    {
        private DairyReplacementEnterprise _replacements;

        public DairyLiveWeightChangesReplacements(LivestockEnterprise enterprise, DairyReplacementEnterprise replacement)
            : base(enterprise, 1)
        {
            _replacements = replacement;
        }

        protected override void OnSetLiveWeightStore(double weanedWeight, int weanedAnimalsSold, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // For example, 100 kg weaned weight and 3 animals add 300 to the replacements' sold
            // store.
            _replacements.LiveWeightTransfered.SoldStore += weanedWeight * weanedAnimalsSold;
            // With ToStore at 50, the same animals add 15000 to the owning enterprise's
            // weight-distance.
            Enterprise.LiveWeightDistance.SoldStore += weanedWeight * weanedAnimalsSold * travelled.ToStore;
        }
    }
}
