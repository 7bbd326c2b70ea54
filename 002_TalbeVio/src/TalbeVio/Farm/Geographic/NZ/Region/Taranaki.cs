/*
 * Supplies the Taranaki settings for the NZRegion model: fixed overrides for AEC, dairy energy,
 * GHG, lactation and seasonality, and static monthly tables for rain share, sunshine and
 * temperature, read by MonthEnum. Two methods change the base behaviour. The phosphorus-risk
 * override takes the base month flags and forces April to December on. The climate hook replaces a
 * Nonetoweak rainfall seasonality reading based on distance from the coast.
 */
using System;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Generic;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    class Taranaki : NZRegion
    {
        public override Int32 AEC { get { return 70; } }
        public override double DairyElectricity { get { return 0.0036; } }
        public override double DairyFuel { get { return 0.0029; } }
        public override Int32 GHGCode { get { return 1; } }
        public override Int32 GHGDistanceGrazingOff { get { return 30; } }
        public override Int32 GHGDistanceWinterGrazingOff { get { return 30; } }
        public override Int32 LactationLength { get { return 266; } }
        public override Int32 MedianCalvingDay { get { return 207; } }
        public override String PhosphorousRiskMonths { get { return "(Typically Apr-Dec)"; } }
        public override RainSeasonalityEnum SeasonalRain { get { return RainSeasonalityEnum.Low; } }
        public override PETSeasonalityEnum SeasonalPET { get { return PETSeasonalityEnum.Moderate; } }
        public override PETEnum PET { get { return PETEnum.Item651800mmyr; } }

        /// <summary>
        /// These proportions also sum to about 1.0. Each entry is read as that month's share of
        /// annual rain.
        /// </summary>
        static MonthDataDouble _rainProportion = new MonthDataDouble(
            new []
            {
                0.068117978, 0.066713483, 0.082162921, 0.091994382, 0.087078652, 0.101825843, 0.100421348, 0.089185393, 0.077247191, 0.087078652, 0.075842697, 0.072331461,
            });

        protected override Int32 MECode { get { return 2; } }
        public Taranaki()
        {
        }

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            // The base flags are computed first and then April through December are forced to
            // true. After that, only January to March can still be false, and only if the base
            // rule left them false. This matches the PhosphorousRiskMonths text.
            var risks = base.GetPLossHighRiskMonths(rain, topography, runoff);
            risks[MonthEnum.April] = true;
            risks[MonthEnum.May] = true;
            risks[MonthEnum.June] = true;
            risks[MonthEnum.July] = true;
            risks[MonthEnum.August] = true;
            risks[MonthEnum.September] = true;

            risks[MonthEnum.October] = true;
            risks[MonthEnum.November] = true;
            risks[MonthEnum.December] = true;


            return risks;
        }

        /// <summary>
        /// Changes the passed ClimateData in place and returns nothing.
        /// </summary>
        public override void ApplyClimateSeasonal(ClimateData climate, SlopeEnum slope, Int32 distanceFromCoast)
        {
            // Only a Nonetoweak value is replaced, and any other seasonality is left as it was.
            // Both branches end at Low, because SeasonalRain is Low here. A distance of 10 takes
            // the first branch and a distance of 50 takes the second, and each sets Low.
            if (climate.RainfallSeasonalVariation == RainSeasonalityEnum.Nonetoweak)
            {
                if (distanceFromCoast < 30)
                    climate.RainfallSeasonalVariation = RainSeasonalityEnum.Low;
                else
                    climate.RainfallSeasonalVariation = SeasonalRain;
            }
        }


        static MonthData<double> _meanSunshineHours = new MonthDataDouble(
               new double[]
            {
                244, 223, 202, 173, 144, 134, 118, 154, 160, 190, 204, 228,
            });

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return _meanSunshineHours[month];
        }




        /// <summary>
        /// The region's mean temperature for each month, read through the MonthEnum indexer by
        /// GetMonthlyMeanTemperature.
        /// </summary>
        static MonthData<double> _meanTemperature = new MonthDataDouble(
            new[]
            {
                18.4,18.2,16.1,12.9,9.9,7.6,6.4,7.4,9.5,12.1,14.7,17.0,
            });

        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }
    }
}
