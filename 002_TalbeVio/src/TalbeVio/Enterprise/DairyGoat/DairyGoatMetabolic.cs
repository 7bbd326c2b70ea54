/*
 * Supplies dairy-goat settings and formulas to the shared Metabolic energy model through its
 * overrides. CalculateBirthParameters sets the birth weight and single births, then builds a
 * per-day lactation curve in _proportionLactating. CalculateMilkYield reads that curve, so milk
 * yield depends on that call having run first. The daily shares are scaled to sum to one across
 * the year, which spreads AnnualMilkYield over the lactation days. The other overrides return
 * fixed values or constant-based formulas for grazing, activity, milk energy, live weight and
 * pregnancy energy.
 */
using System;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.DairyGoat
{
    internal class DairyGoatMetabolic : Metabolic
    {
        /// <summary>
        /// Every month's multiplier is 1, so lactating adults keep HerdWeight all year and their
        /// daily live-weight change works out to zero.
        /// </summary>
        static MonthDataDouble dairyGoatlwt = new MonthDataDouble(1.0, 1.0, 1.0, 1, 1, 1, 1, 1, 1, 1, 1, 1);

        /// <summary>
        /// Daily share of the annual milk yield, indexed by day of lactation minus one;
        /// CalculateDaysOfLactation fills it and CalculateMilkYield reads it.
        /// </summary>
        double[] _proportionLactating = new double[DataConstants.DaysInYear];

        public DairyGoatMetabolic(MetabolicInputParameters inParams)
            : base(inParams)
        {
            WeaningAge = 90;
            ProducesMilk = true;
            SpeciesMaint = 1.25;
            GestationLength = 150;
            MinimumLactatingAge = 300;
            MinimumGestationAge = 155;
        }

        protected override bool IsDairy { get { return false;} }

        /// <summary>
        /// Builds the lactation curve: a polynomial in day of lactation up to LactationLength, zero
        /// after that, then every day divided by the total so the shares sum to one. With no
        /// lactation length, all shares are zero.
        /// </summary>
        protected virtual void CalculateDaysOfLactation()
        {
            double totalLactation = 0;
            bool twice = true;
            if (this.Parameters.LactationLength > 0)
            {
                totalLactation = 0;
                int doy = 1;
                int ndx = 0;
                while (doy <= DataConstants.DaysInYear)
                {
                    if (doy <= this.Parameters.LactationLength)
                    {
                        if (twice) _proportionLactating[ndx] = -0.0000041603 * doy * doy * doy * doy + 0.00010616 * doy * doy * doy - 0.001035 * doy * doy + 0.0042948 * doy - 0.0020866;
                        else _proportionLactating[ndx] = 2.0013E-5 * doy * doy * doy - 0.00051572 * doy * doy + 0.0033751 * doy - 0.0014657;

                        // A year-long lactation gets a floor of 0.003 per day and any shorter one
                        // 0.0005; the floor keeps every lactating day above zero, so the total
                        // used as the divisor is positive.
                        if (this.Parameters.LactationLength == DataConstants.DaysInYear)
                        {
                            if (_proportionLactating[ndx] < 0.003) _proportionLactating[ndx] = 0.003;
                        }
                        else if (_proportionLactating[ndx] < 0.0005) _proportionLactating[ndx] = 0.0005;
                        totalLactation += _proportionLactating[ndx];
                    }
                    else _proportionLactating[ndx] = 0;
                    doy++;
                    ndx++;
                }
                for (int i = 0; i < _proportionLactating.Length; i++)
                {
                    // For example, a day holding 0.004 out of a total of 2.0 becomes 0.002 of the
                    // year's milk.
                    _proportionLactating[i] = _proportionLactating[i] / totalLactation;
                }
            }
            else
            {
                for (int i = 0; i < _proportionLactating.Length; i++)
                {
                    _proportionLactating[i] = 0;
                }
            }
        }

        protected override double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
        {
            // Spreads the pregnancy requirement over numberOfDays, divides it by Kpreg and raises
            // it by 15%.
            return pregnanacy / Kpreg / numberOfDays * 1.15;
        }

        protected override BirthParameters CalculateBirthParameters(double srw)
        {
            BirthParameters birthParams = new BirthParameters();
            // Birth weight is 7% of mature weight, e.g. 60 kg gives 4.2 kg.
            birthParams.BirthWeight1 = this.Parameters.MatureWeight * 0.07;

            // A weaning weight already set is kept; only zero is replaced by 16.
            if (this.WeaningWeight == 0) this.WeaningWeight = 16;

            birthParams.ProportionSingle = 1;

            // The curve is rebuilt here so that CalculateMilkYield sees the current
            // LactationLength.
            CalculateDaysOfLactation();

            return birthParams;
        }

        protected override double CalculateMilkYield(int dayLactation, int lactlen, SlopeEnum slope, double mle, double bfm)
        {
            // dayLactation must lie between 1 and DaysInYear to index the curve. For example, an
            // annual yield of 800 and a share of 0.002 give 800 × 1.032 × 0.002 ≈ 1.65.
            return this.Parameters.AnnualMilkYield * 1.032 * _proportionLactating[dayLactation - 1];
        }

        protected override double GetSpGrazeFactor(double liveWeight)
        {
            // Fixed at 0.02 whatever the live weight.
            return 0.02;
        }

        protected override double GetnEMilk()
        {
            // Energy per unit of milk from fat and protein: fat 4 and protein 3.5 give 3.2115,
            // then 3.051 after the 0.95 factor.
            double CNEMilk = 0.376 * this.Parameters.Cmilkfat + 0.209 * this.Parameters.Cmilkprotein + 0.976;
            return CNEMilk * 0.95;
        }


        protected override void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation, ref double lwt, ref double meanlwt, ref double dailyLwtChange)
        {
            // Only lactating females older than 730 days take their weight from the monthly table;
            // all others keep the lwt and dailyLwtChange passed in.
            if (this.Parameters.LactatingFemale && this.DayAge > 730)
            {
                lwt = this.Parameters.HerdWeight * dairyGoatlwt[month];

                dailyLwtChange = Parameters.MatureWeight * (dairyGoatlwt[MonthEnumEnumerator.Next(month)] - dairyGoatlwt[month]) / CalendarHelper.DaysInMonth(month);
            }

            // Mean weight is taken 15 days into the month from the start weight and the daily
            // change.
            meanlwt = lwt + dailyLwtChange * 15;
        }



        /// <summary>
        /// Sums pregnancy energy over litter sizes one to four, each weighted by its proportion and
        /// multiplied by the number of young. Each size uses its own fraction of srw in the ratio.
        /// At ra of 1 both exponential factors equal 1, so the single-birth term reduces to ratio ×
        /// BirthWeight1 × 1.43 × 4.33 × 4.21705 / gestationLength.
        /// </summary>
        protected override double CalculatePregnancyNE(double ra, double srw, int gestationLength, BirthParameters birthParams)
        {
            double ratio = 0;
            double birthWeight, pregnancyNE = 0;
            if (birthParams.BirthWeight1 > 0)
            {
                birthWeight = birthParams.BirthWeight1 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                ratio = 1 + (RC - 1) * (birthWeight / (0.1 * srw));
                pregnancyNE += ratio * birthParams.BirthWeight1 * 1.43 * 4.33 * 4.21705 / gestationLength * Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionSingle;
            }
            if (birthParams.BirthWeight2 > 0)
            {
                birthWeight = birthParams.BirthWeight2 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                ratio = 1 + (RC - 1) * (birthWeight / (0.085 * srw));
                pregnancyNE += ratio * 2 * birthParams.BirthWeight2 * 1.43 * 4.33 * 4.21705 / gestationLength * Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionTwin;
            }
            if (birthParams.BirthWeight3 > 0)
            {
                birthWeight = birthParams.BirthWeight3 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                ratio = 1 + (RC - 1) * (birthWeight / (0.07 * srw));
                pregnancyNE += ratio * 3 * birthParams.BirthWeight3 * 1.43 * 4.33 * 4.21705 / gestationLength * Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionTriplet;
            }
            if (birthParams.BirthWeight4 > 0)
            {
                birthWeight = birthParams.BirthWeight4 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                ratio = 1 + (RC - 1) * (birthWeight / (0.055 * srw));
                pregnancyNE += ratio * 4 * birthParams.BirthWeight4 * 1.43 * 4.33 * 4.21705 / gestationLength * Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionQuadruplet;
            }
            return pregnancyNE;
        }

        protected override double GetMetabolicActivity(MonthEnum month, double meanLiveWeight, DailyResultArgs results, double numberDays)
        {
            // Activity energy is always zero for goats here.
            return 0;
        }

        protected override void DetermineDayLactation(DailyResultArgs results, int day, double lactlen)
        {
            // Passes true for the flag of the base overload.
            DetermineDayLactation(results, true, day, lactlen);
        }

    }
}
