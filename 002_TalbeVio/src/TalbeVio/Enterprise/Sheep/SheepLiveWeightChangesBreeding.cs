/*
 * Adds sheep-specific totals when breeding stock are sold to store, then passes the sale on to the
 * base class.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Reports;
using TalbeVio.Farm;
using TalbeVio.Enterprise;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Farm.Effluent;

namespace TalbeVio.Enterprise.Sheep
{
    class SheepLiveWeightChangesBreeding : LiveWeightChangesBreeding
    {
        public SheepLiveWeightChangesBreeding(LivestockEnterprise enterprise, StockClassType stockClass)
            : base(enterprise, stockClass) { }

        protected override void OnBreedingSoldToStore(int liveWeightStartAge, double liveWeightSold)
        {
            SheepEnterprise enterprise = Enterprise as SheepEnterprise;

            // A start age under 9 counts toward lamb live weight sold and anything older toward
            // mutton, so age 8 goes to LiveWeightSoldLamb and age 9 to LiveWeightSoldMutton. The
            // enterprise must be a SheepEnterprise, or the cast yields null and this line throws.
            if (liveWeightStartAge < 9)
                enterprise.LiveWeightSoldLamb += liveWeightSold;
            else
                enterprise.LiveWeightSoldMutton += liveWeightSold;

            base.OnBreedingSoldToStore(liveWeightStartAge, liveWeightSold);
        }
    }
}
