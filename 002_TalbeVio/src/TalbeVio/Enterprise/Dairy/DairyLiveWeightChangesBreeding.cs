/*
 * Routes the purchase and sale weight records of a breeding live-weight calculation to a dairy
 * replacement enterprise. The constructor keeps that enterprise, and each override forwards to the
 * base method with it.
 */
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyLiveWeightChangesBreeding : LiveWeightChangesBreeding
    {
        private DairyReplacementEnterprise _replacementEnterprise;

        public DairyLiveWeightChangesBreeding(LivestockEnterprise enterprise, TalbeVio.Schema.StockClassType stockClass, DairyReplacementEnterprise replacement)
            :base(enterprise, stockClass)
        {
            // A null replacement is swapped for a new empty enterprise, so the overrides always
            // have a target.
            _replacementEnterprise = replacement ?? new DairyReplacementEnterprise();
        }

        protected override void OnSetReplacementsBought(LivestockEnterprise enterprise, double liveWeightBrought, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // The incoming enterprise is ignored and the stored replacement enterprise is passed
            // instead. The sold-to-store and sold-to-works overrides below work the same way.
            base.OnSetReplacementsBought(_replacementEnterprise, liveWeightBrought, travelled);
        }

        protected override void OnSetReplacementSoldToStore(LivestockEnterprise enterprise, double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
        {
            base.OnSetReplacementSoldToStore(_replacementEnterprise, liveWeightSold, travelled);
        }

        protected override void OnSetReplacmentSoldToWorks(LivestockEnterprise enterprise, double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
        {
            base.OnSetReplacmentSoldToWorks(_replacementEnterprise, liveWeightSold, travelled);
        }
    }
}
