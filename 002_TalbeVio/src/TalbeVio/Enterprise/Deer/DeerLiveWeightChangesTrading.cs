/*
 * Adds deer bookkeeping to the trading live-weight hooks. Before each base hook runs, it adjusts
 * LiveWeightSoldMaleDeer on the enterprise, which must be a DeerEnterprise, for male stock classes
 * only: purchased weight is subtracted and weight sold to store or works is added.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Deer {
    internal class DeerLiveWeightChangesTrading : LiveWeightChangesTrading {
        public DeerLiveWeightChangesTrading(LivestockEnterprise enterprise, StockClassType stockClass)
            : base(enterprise, stockClass) {
        }

        /// <summary>
        /// A January purchase removes the weight of all animals on farm, so 30 males at 90 kg
        /// subtract 2700.
        /// </summary>
        protected override void OnPurchaseInJanuary(int numbersOnFarm, double weight, LiveStockEnterpriseDistanceTravelled travelled) {
            var deerEnterprise = Enterprise as DeerEnterprise;

            if(StockClass.Sex == SexEnum.Male) {
                deerEnterprise.LiveWeightSoldMaleDeer -= weight * numbersOnFarm;
            }
            base.OnPurchaseInJanuary(numbersOnFarm, weight, travelled);
        }

        protected override void OnSaleDuringYear(int liveWeightStartAge, double liveWeightSold) {
            var deerEnterprise = Enterprise as DeerEnterprise;
            // Only the SoldStore and SoldWorks fates count as sales here; liveWeightStartAge is
            // just passed on to the base.
            var isSold = StockClass.Fate == EnterpriseMobFateEnum.SoldStore || StockClass.Fate == EnterpriseMobFateEnum.SoldWorks;

            if(isSold && StockClass.Sex == SexEnum.Male) {
                deerEnterprise.LiveWeightSoldMaleDeer += liveWeightSold;
            }
            base.OnSaleDuringYear(liveWeightStartAge, liveWeightSold);
        }

        protected override void OnPurchaseDuringYear(int numbersOnFarm, int numbersLastMonth, double weight, LiveStockEnterpriseDistanceTravelled travelled) {
            var deerEnterprise = Enterprise as DeerEnterprise;

            // If numbers fell since last month, the difference is negative and weight is added
            // back, so a drop from 120 to 100 at 50 kg adds 1000.
            if(StockClass.Sex == SexEnum.Male) {
                // Subtracts weight times (now − last month). For example, 100 last month and 120
                // now at 50 kg subtracts 1000 kg.
                deerEnterprise.LiveWeightSoldMaleDeer -= weight * (numbersOnFarm - numbersLastMonth);
            }

            base.OnPurchaseDuringYear(numbersOnFarm, numbersLastMonth, weight, travelled);
        }
    }
}
