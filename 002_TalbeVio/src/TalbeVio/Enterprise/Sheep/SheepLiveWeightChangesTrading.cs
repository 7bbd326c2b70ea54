/*
 * Sheep version of the trading live-weight bookkeeping. Before the base class books each sale, it
 * also adds the sold weight to the sheep enterprise's lamb-trade or mutton-trade total, chosen by
 * the class's start age. These totals are added whatever the class's fate.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Sheep
{
    class SheepLiveWeightChangesTrading : LiveWeightChangesTrading
    {
        public SheepLiveWeightChangesTrading(LivestockEnterprise enterprise, StockClassType stockClass)
            : base(enterprise, stockClass)
        { }

        protected override void OnSaleDuringYear(int liveWeightStartAge, double liveWeightSold)
        {
            this.SetSheepMeatTraded(liveWeightStartAge, liveWeightSold);
            base.OnSaleDuringYear(liveWeightStartAge, liveWeightSold);
        }

        protected override void OnSaleDuringDecember(EnterpriseMobFateEnum fate, double liveWeight, int numbersOnFarm, int liveWeightStartAge)
        {
            // The December hook passes weight per head, so the total sold is weight × head
            // remaining.
            this.SetSheepMeatTraded(liveWeightStartAge, liveWeight * numbersOnFarm);
            base.OnSaleDuringDecember(fate, liveWeight, numbersOnFarm, liveWeightStartAge);
        }

        private void SetSheepMeatTraded(int liveWeightStartAge, double liveWeightSold)
        {
            // The enterprise must be a SheepEnterprise; otherwise the cast gives null and the next
            // assignment throws.
            SheepEnterprise sheepEnterprise = this.Enterprise as SheepEnterprise;

            // Start ages below 9 count as lamb, so 6 goes to lamb and 9 goes to mutton.
            if (liveWeightStartAge < 9)
            {//Lamb
                sheepEnterprise.LiveWeightSoldLambTrade += liveWeightSold;
            }
            else
            {//Mutton
                sheepEnterprise.LiveWeightSoldMuttonTrade += liveWeightSold;
            }
        }
    }
}
