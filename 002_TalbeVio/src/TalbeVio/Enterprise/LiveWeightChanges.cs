/*
 * Adds one stock class's yearly live-weight flows into its enterprise's running totals. GetWeights
 * builds a weight per head for each month from a January value plus half-month changes.
 * AddStockClassWeightChange then walks January to December, comparing head counts month to month:
 * a drop is booked as a sale by the class's fate, and a rise is booked as a purchase when the
 * class is bought in. Head still on farm in December are booked as sold. Virtual hooks let
 * subclasses add their own tallies at each of these events, and every total on the enterprise is
 * added to in place, so each call adds to what earlier calls left there.
 */
using System;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    abstract class LiveWeightChanges
    {
        /// <summary>
        /// Each month's weight is the previous month's weight plus half the previous month's change
        /// plus half this month's change. For example, with January at 32 kg, a January change of 4
        /// and a February change of 2, February is 32 + 2 + 1 = 35 kg.
        /// </summary>
        protected virtual MonthDataDouble GetWeights(double liveWeightStart, MonthDataDouble changeInLiveWeight, Func<double> getJanuaryChangeInWeight)
        {
            var weights = new MonthDataDouble();
            // January has no previous month, so the caller's callback supplies its value.
            weights[MonthEnum.January] = getJanuaryChangeInWeight();
            //We assume that weight goes up across the month for the starting numbers on farm plus half the change on farm
            foreach (var monthEnum in MonthEnumEnumerator.GetInRange(MonthEnum.February, MonthEnum.December))
            {
                var prev = MonthEnumEnumerator.Previous(monthEnum);
                // Every month from February onward reads the month before it, so the months must
                // be filled in calendar order.
                weights[monthEnum] = weights[prev] + (changeInLiveWeight[prev] / 2) + (changeInLiveWeight[monthEnum] / 2);
            }
            return weights;
        }
    }

    class LiveWeightChangesTrading : LiveWeightChanges
    {
        /// <summary>
        /// Every event below adds to totals on this shared enterprise object.
        /// </summary>
        protected LivestockEnterprise Enterprise { get; private set; }
        protected StockClassType StockClass { get; private set; }

        public LiveWeightChangesTrading(LivestockEnterprise enterprise, StockClassType stockClass)
        {
            this.Enterprise = enterprise;
            this.StockClass = stockClass;
        }

        public void AddStockClassWeightChange(MonthData<int> numbersOnFarm, int liveWeightStartAge, double liveWeightStart, MonthDataDouble changeInLiveWeight, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // January's weight is the start weight plus half of January's change, for example 30 +
            // 4 / 2 = 32 kg.
            var weights = this.GetWeights(liveWeightStart, changeInLiveWeight, () => liveWeightStart + changeInLiveWeight[MonthEnum.January] / 2d);
            // The comparison is seeded with January's own count, so January shows no change and is
            // handled by its own branch instead.
            var numbersLastMonth = numbersOnFarm[MonthEnum.January];
            int numbers = 0;
            foreach (var monthEnum in MonthEnumEnumerator.GetValues())
            {
                numbers = numbersOnFarm[monthEnum];
                var weightKg = weights[monthEnum];

                //We add the annual change in weight to total live weight on farm.
                this.Enterprise.LiveWeightOnFarm += numbers * changeInLiveWeight[monthEnum];

                // In January every head on farm counts as bought at January's weight, because
                // there is no earlier month to subtract.
                if (monthEnum == MonthEnum.January)
                {
                    if (this.StockClass.Source == EnterpriseMobSourceEnum.Purchased)
                    {
                        OnPurchaseInJanuary(numbers, weightKg, travelled);
                    }
                }
                else if (numbers < numbersLastMonth)  //Check for stock fate
                {
                    // Only the head lost since last month are sold, at this month's weight. For
                    // example, 100 falling to 80 at 40 kg gives 800 kg.
                    double liveWeightSold = weightKg * (numbersLastMonth - numbers);
                    SetSoldWeight(this.StockClass.Fate, liveWeightSold, travelled);

                    OnSaleDuringYear(liveWeightStartAge, liveWeightSold);
                }
                else if (numbers > numbersLastMonth)
                {
                    if (this.StockClass.Source == EnterpriseMobSourceEnum.Purchased)
                    {
                        // Only the added head count, for example 80 rising to 95 books 15 head.
                        OnPurchaseDuringYear(numbers, numbersLastMonth, weightKg, travelled);
                    }
                }
                // The count is updated after the branches, so next month compares against this
                // month.
                numbersLastMonth = numbers;
            }
            //Add all that are left at end of year
            if (numbersOnFarm[MonthEnum.December] > 0)
            {
                // The head left in December are booked as sold at December's weight. Head that
                // left during December were already booked inside the loop.
                OnSaleDuringDecember(this.StockClass.Fate, weights[MonthEnum.December], numbersOnFarm[MonthEnum.December], liveWeightStartAge);
            }
        }

        protected virtual void OnPurchaseInJanuary(int numbersOnFarm, double weight, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // Distance totals are weight × head × the brought-on distance, kept next to the plain
            // weight total.
            this.Enterprise.LiveWeightTransfered.Brought += weight * numbersOnFarm;
            this.Enterprise.LiveWeightDistance.Brought += weight * numbersOnFarm * travelled.BroughtOn;
        }

        protected virtual void OnPurchaseDuringYear(int numbersOnFarm, int numbersLastMonth, double weight, LiveStockEnterpriseDistanceTravelled travelled)
        {
            this.Enterprise.LiveWeightTransfered.Brought += weight * (numbersOnFarm - numbersLastMonth);
            this.Enterprise.LiveWeightDistance.Brought += weight * (numbersOnFarm - numbersLastMonth) * travelled.BroughtOn;
        }

        protected virtual void OnSaleDuringYear(int liveWeightStartAge, double liveWeightSold)
        { }

        /// <summary>
        /// Only store and works sales add weight here. No distance is added, and any other fate
        /// adds nothing.
        /// </summary>
        protected virtual void OnSaleDuringDecember(EnterpriseMobFateEnum fate, double liveWeight, int numbersOnFarm, int liveWeightStartAge)
        {
            double liveWeightSold = liveWeight * numbersOnFarm;
            if (fate == EnterpriseMobFateEnum.SoldStore)
            {
                this.Enterprise.LiveWeightTransfered.SoldStore += liveWeightSold;
            }
            else if (fate == EnterpriseMobFateEnum.SoldWorks)
            {
                this.Enterprise.LiveWeightTransfered.SoldWorks += liveWeightSold;
            }
        }

        private void SetSoldWeight(EnterpriseMobFateEnum fate, double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // Disease losses are added to the store-sale totals and distance.
            if (fate == EnterpriseMobFateEnum.Disease || fate == EnterpriseMobFateEnum.SoldStore)
            {
                this.Enterprise.LiveWeightTransfered.SoldStore += liveWeightSold;
                this.Enterprise.LiveWeightDistance.SoldStore += liveWeightSold * travelled.ToStore;
            }
            else if (fate == EnterpriseMobFateEnum.SoldWorks)
            {
                this.Enterprise.LiveWeightTransfered.SoldWorks += liveWeightSold;
                this.Enterprise.LiveWeightDistance.SoldWorks += liveWeightSold * travelled.ToWorks;
            }
        }
    }
}
