/*
 * Abstract base for dairy metabolic requirement calculations. It keeps the dairy enterprise data
 * given at construction and answers growth-curve and milk density lookups from that data. It also
 * turns calving time records into a herd proportion, a mean birth day and a dry-off day. The
 * replacement live-weight store from the base calculation is moved onto the farm's dairy
 * replacement enterprise instead of being returned.
 */
using System;

using TalbeVio.Schema;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using System.Linq;

using TalbeVio.Farm;

namespace TalbeVio.Enterprise.Dairy
{
    abstract class DairyMetabolicRequirements : MetabolicRequirements
    {
        protected DairyEnterpriseType _dairyData { get; set; }
        protected DairyMetabolicRequirements(FarmManagement farmManager, DairyEnterpriseType enterprise)
            : base(farmManager)
        {
            _dairyData = enterprise;
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _dairyData.GetWeightProportionAtAge(ageInMonths);
        }

        /// <summary>
        /// Results come back through the ref parameters. With no calving times the proportion is 1
        /// and both days are 0. Otherwise calvingIndex must be a valid list index, and the
        /// proportion is the herd percentage over 100, so 40 gives 0.4. A day is written only when
        /// the proportion is non-zero and that day's month is defined; in every other case the
        /// caller's value stays.
        /// </summary>
        protected void GetCalvingParameters(int calvingIndex, ref double proportion, ref int meanBirthDay, ref int dryOffDay)
        {
            if (_dairyData.PeakCowNumbers.ListOfCalvingTimes.Count == 0)
            {
                proportion = 1;
                dryOffDay = 0;
                meanBirthDay = 0;
                return;
            }
            var calvingTime = _dairyData.PeakCowNumbers.ListOfCalvingTimes[calvingIndex];
            proportion = (Double)calvingTime.CalvingHerdPercentage / 100.0;
            if (!Utils.IsZero(proportion))
            {
                if (calvingTime.MidCalvingMonth > MonthEnum.Undefined)
                {
                    // Day of year is the month's start day plus the day within the month.
                    meanBirthDay = DataConstants.MonthStartDays[calvingTime.MidCalvingMonth] + calvingTime.MidCalvingDay;
                }
                if (calvingTime.DryMonth > MonthEnum.Undefined)
                {
                    dryOffDay = DataConstants.MonthStartDays[calvingTime.DryMonth] + calvingTime.DryDay;
                }
            }
        }

        /// <summary>
        /// The base total is added to the single DairyReplacementEnterprise, if the farm has one,
        /// and 0 is always returned. SingleOrDefault throws when the farm has more than one such
        /// enterprise.
        /// </summary>
        protected override double GetBreedingReplacementLiveWeightStore(int numberOfAnimalsSold, double weanedWeight)
        {
            var totalSold = base.GetBreedingReplacementLiveWeightStore(numberOfAnimalsSold, weanedWeight);
            DairyReplacementEnterprise replacement = null;
            // Setup the store dairy replacements received if there is any
            if ((replacement = FarmManager.Enterprises.OfType<DairyReplacementEnterprise>().SingleOrDefault()) != null)
            {
                // increment dairy replacements received to include females traded in
                replacement.LiveWeightTransfered.SoldStore += totalSold;
            }
            return 0.0;
        }

        protected virtual Double GetMilkBulkDensityKgPerLtr()
        {
            return _dairyData.GetMilkBulkDensityKgPerLtr();
        }

    }
}
