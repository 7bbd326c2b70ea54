/*
 * Sheep-specific overrides for the metabolic energy model: the constructor fixes the gestation and
 * age limits, and the overrides supply wool energy, litter-size proportions and birth weights, a
 * milk yield curve, monthly ewe live weight and pregnancy energy. CalculateBirthParameters
 * produces the BirthParameters that CalculatePregnancyNE then reads, and its MLE and BFM values
 * match the parameter names of CalculateMilkYield. State shared through the base class includes
 * Parameters, WeaningWeight, DayAge and RC.
 */
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Enterprise
{
    class SheepMetabolic : Metabolic
    {
        /// <summary>
        /// Breed codes compared with Parameters.Breed in CalculateBirthParameters to choose the
        /// braheman factor; every other breed value gets 0.01.
        /// </summary>
        private const int EastFriesian = 5;
        private const int RomneyEFcross = -1;
        private const double KWOOL = 0.18;  // megajoules/kg wool

        /// <summary>
        /// The base constructor runs first, so these assignments overwrite whatever values it set.
        /// </summary>
        public SheepMetabolic(MetabolicInputParameters inParams)
            : base(inParams)
        {
            // Set Sheep Specific values
            SpeciesMaint = 1;
            GestationLength = 150;
            MinimumLactatingAge = 305;
            MinimumGestationAge = 155;
        }

        protected override double GetWoolProductionDuringLactation()
        {
            // Uses a fixed yearly growth of 2 rather than Parameters.YearlyWoolGrowth, which
            // GetWoolProductionMetabolicEnergy uses instead.
            return GetWoolProductionDuringLactation(2);
        }

        private double GetWoolProductionDuringLactation(double yearlyWoolGrowth)
        {
            // Daily growth is scaled by 1.15 × 0.7, reduced by 0.004, floored at zero, then
            // multiplied by 24 and divided by KWOOL; low enough growth therefore yields 0.
            return 24 * Math.Max(0, (yearlyWoolGrowth / DataConstants.DaysInYear) * 1.15 * 0.7 - 0.004) / KWOOL;
        }

        protected override BirthParameters CalculateBirthParameters(double srw)
        {
            BirthParameters birthParams = new BirthParameters();

            double percentageBorn = Parameters.PercentageBorn;

            // At 101 or below, only ProportionSingle is set (to 1) and the other proportions are
            // not assigned here. Example at 150: p = 1.5 gives single 0.4957, twin 0.5063, triplet
            // −0.0065 → 0, quadruplet 1 − 0.4957 − 0.5063 → 0.
            if (percentageBorn > 101)
            {
                birthParams.ProportionSingle = Math.Max(0.19, (0.5164 * (percentageBorn / 100) * (percentageBorn / 100)) - (2.3561 * (percentageBorn / 100)) + 2.8679);
                birthParams.ProportionTwin = Math.Max(0, (-0.9478 * (percentageBorn / 100) * (percentageBorn / 100)) + (3.4823 * (percentageBorn / 100)) - 2.5846);
                birthParams.ProportionTriplet = Math.Max(0, (0.3106 * (percentageBorn / 100) * (percentageBorn / 100)) - (0.7495 * (percentageBorn / 100)) + 0.4189);
                // Quadruplets take whatever the first three proportions leave, floored at zero, so
                // the four sum to 1 unless a floor was applied.
                birthParams.ProportionQuadruplet = Math.Max(0, (1 - birthParams.ProportionSingle - birthParams.ProportionTwin - birthParams.ProportionTriplet));
            }
            else
            {
                birthParams.ProportionSingle = 1;
            }

            // With MatureWeight equal to srw, ratio is 1 and BirthWeight1 is 0.100 × srw; at ratio
            // 0.5 every birth weight is scaled by 0.835.
            double ratio = Parameters.MatureWeight / srw;

            birthParams.BirthWeight1 = 0.100 * (1 - 0.33 * (1 - ratio)) * srw;
            birthParams.BirthWeight2 = 0.085 * (1 - 0.33 * (1 - ratio)) * srw;
            birthParams.BirthWeight3 = 0.070 * (1 - 0.33 * (1 - ratio)) * srw;
            birthParams.BirthWeight4 = 0.055 * (1 - 0.33 * (1 - ratio)) * srw;

            // Triplets and quadruplets share one coefficient. With the 150 example: 1.002884 ×
            // 0.4957 + 1.287357 × 0.5063 ≈ 1.149.
            birthParams.MLE = (1.002884363 * birthParams.ProportionSingle) + (1.287356551 * birthParams.ProportionTwin) + (1.368048232 * (birthParams.ProportionTriplet + birthParams.ProportionQuadruplet));

            double braheman = 0;

            if (Parameters.Breed == EastFriesian)
            {
                braheman = 0.2;
            }
            else if (Parameters.Breed == RomneyEFcross)
            {
                braheman = 0.1;
            }
            else
            {
                braheman = 0.01;
            }

            // Larger litters get increasing multiples of braheman. With the 150 example and the
            // default 0.01: 0.4957 + 1.01 × 0.5063 ≈ 1.007.
            birthParams.BFM = birthParams.ProportionSingle + (1 + braheman) * birthParams.ProportionTwin + (1 + braheman * 1.5) * birthParams.ProportionTriplet + (1 + braheman * 1.8) * birthParams.ProportionQuadruplet;

            // Gives WeaningWeight a default of 20 when it is still zero, as a side effect of
            // computing the birth parameters.
            if (WeaningWeight == 0)
            {
                WeaningWeight = 20;
            }

            return birthParams;
        }

        protected override double CalculateMilkYield(
            int dayLactation, 
            int lactlen, 
            SlopeEnum slope,
            double mle, 
            double bfm)
        {
            // The lactation curve equals day^0.41 × e^(−0.0287 × day) and evaluates to 0 on day 0.
            // The pasture term is quadratic in pasture mass × 1000 − 1300, so it vanishes at 1300.
            double milkYield =
                  (1.01 * Math.Exp(0.41 *
                  Math.Log(dayLactation) -
                  0.0287 * dayLactation) *
                  mle * bfm * 1000)
                  + 0.4144
                  * (Enterprise.GetPastureMass(slope) * 1000 - 1300)
                  + -0.001 * Math.Pow(Enterprise.GetPastureMass(slope) * 1000 - 1300, 2);
            return milkYield / 1000;
        }

        protected override double GetWoolProductionMetabolicEnergy()
        {
            return GetWoolProductionDuringLactation(Parameters.YearlyWoolGrowth);
        }

        /// <summary>
        /// Constant for sheep whatever the live weight.
        /// </summary>
        protected override double GetSpGrazeFactor(double liveWeight)
        {
            return 0.02;
        }


        protected override double GetnEMilk()
        {
            return 0.376 * Parameters.Cmilkfat + 0.209 * Parameters.Cmilkprotein + 0.976;
        }

        protected override void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation, ref double lwt, ref double meanlwt, ref double dailyLwtChange)
        {
            // Only lactating ewes older than 730 days overwrite lwt and dailyLwtChange. Otherwise
            // the caller's values pass through, and only meanlwt is recomputed.
            if (Parameters.LactatingFemale && DayAge > 730)
            {
                //if female, sheep model produces milk, and stock year is greater than 2 years(730 days)
                lwt = Parameters.HerdWeight * _ewelwt[month];

                dailyLwtChange = Parameters.MatureWeight * (_ewelwt[MonthEnumEnumerator.Next(month)] - _ewelwt[month]) / CalendarHelper.DaysInMonth(month);
            }

            // Adds 15 days of change to estimate the weight at mid-month.
            meanlwt = lwt + dailyLwtChange * 15;
        }

        /// <summary>
        /// Twelve monthly multipliers indexed by MonthEnum, relative to the peak of 1.000 at the
        /// fourth entry.
        /// </summary>
        private static MonthDataDouble _ewelwt = new MonthDataDouble(new double[] {
            0.936,
            0.940,
            0.982,
            1.000,
            0.995,
            0.957,
            0.930,
            0.900,
            0.856,
            0.892,
            0.924,
            0.926 });

        /// <summary>
        /// Calculates the NE associated with pregnancy for the current weeks.
        /// </summary>
        protected override double CalculatePregnancyNE(double ra, double srw, int gestationLength, BirthParameters birthParams)
        {
            double RAZ;		// adjusted RA, ewebirthweight at a certain RA
            double ewebirthweight;	// 	ewes weight at birth
            double NEpregnancy = 0.0;	// energy required by the fetus calculated by weekx

            // Each litter size contributes only when its birth weight is positive. The term is
            // multiplied by the number of lambs and by that size's proportion, so sizes with a
            // zero proportion add nothing.
            if (birthParams.BirthWeight1 > 0)
            {
                ewebirthweight = birthParams.BirthWeight1 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                // Dividing by the same fraction of srw used for BirthWeight1 scales the RC
                // adjustment by how far the ra-adjusted weight is from that fraction.
                RAZ = 1 + (RC - 1) * (ewebirthweight / (0.1 * srw));
                NEpregnancy += RAZ * 1 * birthParams.BirthWeight1 * 1.43 * 4.33 * 4.21705 / gestationLength *
                    Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionSingle;
            }

            if (birthParams.BirthWeight2 > 0)
            {
                ewebirthweight = birthParams.BirthWeight2 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                RAZ = 1 + (RC - 1) * (ewebirthweight / (0.085 * srw));
                NEpregnancy += RAZ * 2 * birthParams.BirthWeight2 * 1.43 * 4.33 * 4.21705 / gestationLength *
                    Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionTwin;
            }

            if (birthParams.BirthWeight3 > 0)
            {
                ewebirthweight = birthParams.BirthWeight3 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                RAZ = 1 + (RC - 1) * (ewebirthweight / (0.07 * srw));
                NEpregnancy += RAZ * 3 * birthParams.BirthWeight3 * 1.43 * 4.33 * 4.21705 / gestationLength *
                    Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionTriplet;
            }

            if (birthParams.BirthWeight4 > 0)
            {
                ewebirthweight = birthParams.BirthWeight4 * Math.Exp(1.304 * (1 - Math.Exp(2.625 * (1 - ra))));
                RAZ = 1 + (RC - 1) * (ewebirthweight / (0.055 * srw));
                NEpregnancy += RAZ * 4 * birthParams.BirthWeight4 * 1.43 * 4.33 * 4.21705 / gestationLength *
                    Math.Exp(0.965 * (1 - ra) + 4.37 * (1 - Math.Exp(0.965 * (1 - ra)))) * birthParams.ProportionQuadruplet;
            }
            // The result is the sum over litter sizes 1 to 4.
            return NEpregnancy;
        }
    }
}
