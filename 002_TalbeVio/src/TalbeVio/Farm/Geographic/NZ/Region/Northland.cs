/*
 * Supplies Northland climate and farm constants to the NZ region model. Static twelve-value tables
 * give rain proportions, mean temperatures and sunshine hours, each read by MonthEnum. P-loss risk
 * months are set to March through October whatever the rain or slope, on top of the base result.
 * The region also reports that it adds no diesel greenhouse emissions. It keeps the base behaviour
 * for location-based temperature and for climate seasonality.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class Northland : NZRegion
    {
        /// <summary>
        /// The twelve proportions sum to 1, so a month's value is its share of annual rain.
        /// </summary>
        private static readonly MonthDataDouble _rainProportion =
            new MonthDataDouble(new[]
                                    {
                                        0.060927942, 0.067203472, 0.076916925, 0.078903225, 0.084852315, 0.115910064,
                                        0.112852651, 0.105935812, 0.093450392, 0.073784064, 0.062053127, 0.067210011
                                    });

        private static readonly MonthDataDouble _meanTemperature = new MonthDataDouble(
            new[] { 19.5d, 19.4d, 18, 15.2, 12.3, 10.5, 9.2, 9.8, 11.4, 13.9, 16.2, 18.1 });

        private static readonly MonthDataDouble _meanSunshineHours = new MonthDataDouble(
            new[] { 220d, 191d, 178d, 150d, 139d, 135d, 117d, 151d, 158d, 179d, 190d, 214d });

        public override double DairyElectricity => 0.0043;

        public override double DairyFuel => 0.0086;

        public override int GHGCode => 1;

        public override int GHGDistanceGrazingOff => 10;

        public override int GHGDistanceWinterGrazingOff => 15;

        public override int LactationLength => 264;

        protected override int MECode => 1;

        public override int MedianCalvingDay => 195;

        /// <summary>
        /// This text matches the eight months GetPLossHighRiskMonths always flags.
        /// </summary>
        public override string PhosphorousRiskMonths => "(Typically Mar-Oct)";

        public override PETSeasonalityEnum SeasonalPET => PETSeasonalityEnum.Moderate;

        public override RainSeasonalityEnum SeasonalRain => RainSeasonalityEnum.Moderate;

        public override PETEnum PET => PETEnum.Item801950mmyr;

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Rain, topography and runoff reach only the base call. The eight months set here are
        /// added to whatever the base flagged and never cleared.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography,
                                                               MonthDataDouble runoff)
        {
            var result = base.GetPLossHighRiskMonths(rain, topography, runoff);

            result[MonthEnum.March] = true;
            result[MonthEnum.April] = true;
            result[MonthEnum.May] = true;
            result[MonthEnum.June] = true;
            result[MonthEnum.July] = true;
            result[MonthEnum.August] = true;
            result[MonthEnum.September] = true;
            result[MonthEnum.October] = true;

            return result;
        }

        /// <summary>
        /// This returns false for every call, so this region adds no diesel greenhouse emissions.
        /// </summary>
        public override bool ContributesToGreenHouseGasDieselEmissions()
        {
            return false;
        }

        /// <summary>
        /// This protected overload returns the fixed regional mean for the month, with no location
        /// adjustment.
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
