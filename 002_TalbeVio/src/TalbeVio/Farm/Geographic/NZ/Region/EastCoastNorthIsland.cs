/*
 * Supplies East Coast North Island climate and farm constants to the NZ region model. Static
 * twelve-value tables give rain proportions, mean temperatures and sunshine hours, each looked up
 * by MonthEnum. The public temperature method uses a MetOfficeData regression when latitude is
 * positive and otherwise defers to the base class. P-loss risk months are added on top of the base
 * result, and the set depends on rainfall and slope. ApplyClimateSeasonal fills in rain
 * seasonality only when the climate asks for the default.
 */
using System;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Farm.Geographic.NZ.Atmospheric;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class EastCoastNorthIsland : NZRegion
    {
        /// <summary>
        /// The twelve proportions sum to 1, so a month's value is its share of annual rain.
        /// </summary>
        private static readonly MonthDataDouble _rainProportion =
            new MonthDataDouble(new[]
                                    {
                                        0.055481483, 0.070156539, 0.094754029, 0.087109324, 0.089020914, 0.107019496,
                                        0.11071403, 0.089498385, 0.086759232, 0.070713684, 0.070129671, 0.068643213
                                    });

        private static readonly MonthDataDouble _meanTemperature = new MonthDataDouble(
            new[] { 18.8, 18.2, 16, 12.5, 9.1, 6.5, 5.7, 6.8, 9.2, 12.2, 15.1, 17.5 });

        private static readonly MonthDataDouble _meanSunshineHours = new MonthDataDouble(
            new[] { 238d, 202d, 182d, 155d, 141d, 125d, 115d, 145d, 162d, 201d, 208d, 226d });

        public override double DairyElectricity => 0.0043;

        public override double DairyFuel => 0.006;

        public override int GHGCode => 3;

        public override int GHGDistanceGrazingOff => 30;

        public override int GHGDistanceWinterGrazingOff => 40;

        public override int LactationLength => 270;

        protected override int MECode => 3;

        public override int MedianCalvingDay => 209;

        /// <summary>
        /// This text names the months flagged by the low-rain, non-flat branch of
        /// GetPLossHighRiskMonths.
        /// </summary>
        public override string PhosphorousRiskMonths => "(Typically Feb, Mar, May-Sept)";

        public override RainSeasonalityEnum SeasonalRain => RainSeasonalityEnum.Moderate;

        public override PETSeasonalityEnum SeasonalPET => PETSeasonalityEnum.High;

        public override PETEnum PET => PETEnum.Item801950mmyr;

        /// <summary>
        /// The method starts from the base result and only sets months to true; it never clears a
        /// month the base flagged. Runoff reaches only the base call.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography,
                                                               MonthDataDouble runoff)
        {
            var result = base.GetPLossHighRiskMonths(rain, topography, runoff);

            // With rain 900 on a non-flat slope, seven months are flagged: Feb, Mar and May to
            // Sep. With rain 900 on Flat, or with rain 1000 or more on any slope, only May to Sep
            // are flagged.
            if (rain < 1000 && topography != SlopeEnum.Flat)
            {
                result[MonthEnum.February] = true;
                result[MonthEnum.March] = true;

                result[MonthEnum.May] = true;
                result[MonthEnum.June] = true;
                result[MonthEnum.July] = true;
                result[MonthEnum.August] = true;
                result[MonthEnum.September] = true;

            }
            else
            {
                result[MonthEnum.May] = true;
                result[MonthEnum.June] = true;
                result[MonthEnum.July] = true;
                result[MonthEnum.August] = true;
                result[MonthEnum.September] = true;

            }

            return result;
        }

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Distance from the coast enters twice: once linearly, and once through exp(-0.1·d). That
        /// second factor is 1 at d=0 and about 0.37 at d=10. A latitude of zero or below skips the
        /// regression entirely.
        /// </summary>
        public override double GetMonthlyMeanTemperature(MonthEnum month, double latitude, double altitude, int distanceFromCoast)
        {
            if (latitude > 0)
                return MetOfficeData.GetMeanConst(month)
                     + MetOfficeData.GetMeanLatitude(month) * latitude
                     + MetOfficeData.GetMeanAltitude(month) * altitude
                     + MetOfficeData.MeanSea(month) * distanceFromCoast
                     + MetOfficeData.MeanSeaExp(month) * Math.Exp(-0.1 * distanceFromCoast)
                     + MetOfficeData.GetMeanRegion(month);

            return base.GetMonthlyMeanTemperature(month, latitude, altitude, distanceFromCoast);
        }

        /// <summary>
        /// Only a Usedefault setting is replaced, and any explicit choice is kept.
        /// distanceFromCoast does not affect the result.
        /// </summary>
        public override void ApplyClimateSeasonal(ClimateData climate, SlopeEnum slope, int distanceFromCoast)
        {
            if (climate.RainfallSeasonalVariation == RainSeasonalityEnum.Usedefault)
            {
                // This compares underlying enum values, so only slopes two or more steps above
                // Flat take this branch. Both branches give Moderate here, because SeasonalRain
                // returns Moderate.
                if (slope > SlopeEnum.Flat + 1)
                    climate.RainfallSeasonalVariation = RainSeasonalityEnum.Moderate;
                else
                    climate.RainfallSeasonalVariation = SeasonalRain;
            }
        }


        /// <summary>
        /// This protected overload reads the fixed regional table and ignores location, unlike the
        /// public overload that takes latitude and altitude.
        /// </summary>
        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return _meanSunshineHours[month];
        }
    }
}
