/*
 * Works out how many weaned animals leave as sold store and adds their live weight, and their
 * weight multiplied by distance, to an enterprise's totals. AddStockClassWeightChange is the entry
 * point. It computes the sold count through the overridable GetAmountWeanedSold and passes it to
 * the overridable OnSetLiveWeightStore, which subclasses use to redirect where the weight is
 * booked.
 */
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Enterprise
{
    internal class LiveWeightChangesReplacements : LiveWeightChanges
    {
        protected LivestockEnterprise Enterprise { get; private set; }

        public LiveWeightChangesReplacements(LivestockEnterprise enterprise) : this(enterprise, 1)
        {

        }

        /// <summary>
        /// Scales the shortfall of weaned animals before rounding. The single-argument constructor
        /// sets it to 1.
        /// </summary>
        private double _euthanisedFactor = 1;

        public LiveWeightChangesReplacements(LivestockEnterprise enterprise, double euthanisedFactor)
        {
            Enterprise = enterprise;
            _euthanisedFactor = euthanisedFactor;
        }

        public void AddStockClassWeightChange(double weanedWeight, int expectedWeanedNumber, int actualWeanedNumber, LiveStockEnterpriseDistanceTravelled travelled)
        {
            // Nothing is added when no animals were expected to wean, even if actualWeanedNumber
            // is positive.
            if(expectedWeanedNumber > 0)
            {
                var weanedOut = GetAmountWeanedSold(expectedWeanedNumber, actualWeanedNumber);
                OnSetLiveWeightStore(weanedWeight, weanedOut, travelled);
            }
        }

        protected virtual void OnSetLiveWeightStore(double weanedWeight, int weanedAnimalsSold, LiveStockEnterpriseDistanceTravelled travelled)
        {
            Enterprise.LiveWeightTransfered.SoldStore += weanedWeight * weanedAnimalsSold;
            Enterprise.LiveWeightDistance.SoldStore += weanedWeight * weanedAnimalsSold * travelled.ToStore;
        }

        /// <summary>
        /// Shortfall is clamped at zero, so more actual than expected gives 0. For example,
        /// expected 10, actual 7 and factor 1 give 3. With a factor of 0.5 the result is 1.5 before
        /// rounding.
        /// </summary>
        protected virtual int GetAmountWeanedSold(int expectedWeanedNumber, int actualWeanedNumber)
        {
            //extracted based on protocol.
            return (Math.Max(expectedWeanedNumber - actualWeanedNumber, 0) * _euthanisedFactor).Round();
        }
    }
}
