/*
 * Supplies the Manawatu-Wanganui region's fixed values to the NZRegion base: dairy electricity and
 * fuel factors, GHG codes and grazing-off distances, lactation length, calving day, seasonality
 * and PET classes. Monthly rainfall shares, mean temperatures and sunshine hours come from static
 * twelve-value tables looked up by month. The phosphorus-loss risk months extend the base
 * calculation rather than replacing it.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class ManawatuWanganui : NZRegion
    {
        public override double DairyElectricity
        {
            get { return 0.0043; }
        }

        public override double DairyFuel
        {
            get { return 0.006; }
        }

        public override int GHGCode
        {
            get { return 2; }
        }

        public override int GHGDistanceGrazingOff
        {
            get { return 15; }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get { return 20; }
        }

        public override int LactationLength
        {
            get { return 270; }
        }

        public override int MedianCalvingDay
        {
            get { return 209; }
        }

        public override string PhosphorousRiskMonths
        {
            get { return "(Typically Jun-Sept)"; }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get { return RainSeasonalityEnum.Moderate; }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get { return PETSeasonalityEnum.Moderate; }
        }

        public override PETEnum PET
        {
            get { return PETEnum.Item651800mmyr; }
        }

        protected override int MECode
        {
            get { return 2; }
        }


        /// <summary>
        /// The twelve shares add up to 1, so multiplying an annual total by each share splits it
        /// across the months without losing or adding any.
        /// </summary>
        static MonthDataDouble _rainProportion = new MonthDataDouble(new double[]
        {
            0.068642253, 0.068789499, 0.076684679, 0.079414569, 0.094368199, 0.091318107,
            0.098327475, 0.081948132, 0.083595883, 0.092302083, 0.08214446, 0.082464661
        });

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography,
            MonthDataDouble runoff)
        {
            // The base result is computed first so that any months it flags from rain, topography
            // and runoff are kept.
            MonthData<bool> months = base.GetPLossHighRiskMonths(rain, topography, runoff);

            // June through September are then forced to true whatever the base returned, so the
            // result is the base months plus these four, matching the PhosphorousRiskMonths text.
            months[MonthEnum.June] = months[MonthEnum.July] = months[MonthEnum.August] = months[MonthEnum.September] = true;

            return months;
        }

        /// <summary>
        /// Shares the month order of the other MonthDataDouble tables, since every table is read
        /// with the same MonthEnum index.
        /// </summary>
        static MonthDataDouble _meanTemperature = new MonthDataDouble(new double[]
        {18.1, 17.8, 15.9, 12.7, 9.5, 7.1, 6.1, 7.1, 9.2, 11.8, 14.5, 16.8});

        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }

        static MonthDataDouble _meanSunshineHours = new MonthDataDouble(new double[]
        {225, 202, 179, 147, 115, 112, 92, 126, 133, 165, 189, 201});

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return _meanSunshineHours[month];
        }
    }
}
