/*
 * Supplies the Nelson region's constants and monthly climate tables to the NZRegion base, which
 * calls these overrides whenever it needs regional values. The three monthly tables are static, so
 * every instance reads the same arrays, and each is indexed by MonthEnum. Only two overrides
 * contain logic, and both adjust a result rather than compute one from scratch: phosphorus-loss
 * risk months are added on top of the base result, and rainfall seasonality is filled in only when
 * it was left at its default.
 */
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class Nelson : NZRegion
    {
        /// <summary>
        /// The twelve fractions add up to 1 within rounding, so multiplying an annual rainfall by
        /// one month's fraction gives that month's share of the year.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(new double[] { 0.075550892, 0.059811123, 0.0818468, 0.090241343, 0.080797482, 0.089192025, 0.090241343, 0.094438615, 0.07660021, 0.096537251, 0.086044071, 0.078698846 });
        private static MonthDataDouble _meanTemperature = new MonthDataDouble(new double[] { 18.6, 18.0, 15.8, 12.2, 8.3, 5.4, 4.4, 5.8, 8.6, 12.0, 14.8, 17.3 });
        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(new double[] { 266.0, 229.0, 212.0, 188.0, 173.0, 157.0, 143.0, 171.0, 186.0, 212.0, 225.0, 245.0 });

        public override double DairyElectricity
        {
            get { return 0.0046; }
        }

        public override double DairyFuel
        {
            get { return 0.0038; }
        }

        public override int GHGCode
        {
            get { return 2; }
        }

        public override int GHGDistanceGrazingOff
        {
            get { return 30; }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get { return 10; }
        }

        public override int LactationLength
        {
            get { return 268; }
        }

        public override int MedianCalvingDay
        {
            get { return 218; }
        }

        public override string PhosphorousRiskMonths
        {
            get { return "(Typically May-Oct)"; }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get { return RainSeasonalityEnum.Low; }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get { return PETSeasonalityEnum.High; }
        }

        public override PETEnum PET
        {
            get
            {
                return PETEnum.Item801950mmyr;
            }
        }

        protected override bool InSouthIsland { get { return true; } }

        protected override int MECode
        {
            get { return 3; }
        }

        
        /// <summary>
        /// Starts from whatever months the base marks and then forces June through November to
        /// true; it never clears a month, so a month flagged by the base stays flagged.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            MonthData<bool> highRiskMonths = base.GetPLossHighRiskMonths(rain, topography, runoff);
            highRiskMonths[MonthEnum.June] = true;
            highRiskMonths[MonthEnum.July] = true;
            highRiskMonths[MonthEnum.August] = true;
            highRiskMonths[MonthEnum.September] = true;
            highRiskMonths[MonthEnum.October] = true;
            highRiskMonths[MonthEnum.November] = true;
            return highRiskMonths;
        }

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Changes the climate only when its seasonality is Usedefault, so a value already chosen
        /// is kept. Sites under 30 from the coast get Moderate, e.g. 29 gives Moderate while 30
        /// falls through to the regional Low.
        /// </summary>
        public override void ApplyClimateSeasonal(ClimateData climate, SlopeEnum slope, int distanceFromCoast)
        {
            if (climate.RainfallSeasonalVariation == RainSeasonalityEnum.Usedefault)
            {
                if (distanceFromCoast < 30)
                {
                    climate.RainfallSeasonalVariation = RainSeasonalityEnum.Moderate;
                }
                else
                {
                    climate.RainfallSeasonalVariation = SeasonalRain;
                }
            }
        }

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
