/*
 * Holds Southland's regional figures for the NZRegion base class: monthly rainfall shares, mean
 * temperatures and sunshine hours, plus fixed dairy energy, distance, lactation, calving and code
 * values. The base class reads the monthly tables through GetProportionOfRain,
 * GetMonthlyMeanTemperature and GetRegionMonthlyMeanSunshine. GetPLossHighRiskMonths takes the
 * base class's phosphorus-loss flags and adds a fixed May–September risk window on top.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class Southland : NZRegion
    {
        /// <summary>
        /// Twelve monthly fractions of annual rainfall that add up to 1, so an annual total times
        /// each entry gives that month's share; for example, 1000 mm times 0.102242152 is about 102
        /// mm.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(0.102242152, 0.070852018, 0.084304933,
                                                                             0.089686099, 0.102242152, 0.088789238,
                                                                             0.078923767, 0.06367713, 0.071748879,
                                                                             0.085201794, 0.07264574, 0.089686099);

        /// <summary>
        /// Static table that every Southland instance shares; GetMonthlyMeanTemperature returns its
        /// entries as they stand.
        /// </summary>
        private static MonthDataDouble _meanTemperature = new MonthDataDouble(14.8, 14.1, 12.3, 9.4, 6.3, 4, 3.1, 4, 6.4,
                                                                              9.2, 11.7, 14.1);

        public override double DairyElectricity
        {
            get { return 0.0041; }
        }

        public override double DairyFuel
        {
            get { return 0.0047; }
        }

        public override int GHGCode
        {
            get { return 4; }
        }

        public override int GHGDistanceGrazingOff
        {
            get { return 40; }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get { return 30; }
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
            get { return "(Typically May-Sept)"; }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get { return RainSeasonalityEnum.Nonetoweak; }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get { return PETSeasonalityEnum.Moderate; }
        }

        public override PETEnum PET
        {
            get { return PETEnum.Item500650mmyr; }
        }

        #region Temperature and Sunshine

        protected override bool InSouthIsland
        {
            get { return true; }
        }

        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }

        /// <summary>
        /// Monthly mean sunshine hours that GetRegionMonthlyMeanSunshine returns as they stand; a
        /// static table like the temperature and rain tables.
        /// </summary>
        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(179, 143, 122, 99, 79, 75, 63, 93, 106,
                                                                                136, 152, 162);

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return _meanSunshineHours[month];
        }

        #endregion

        #region Quality

        protected override int MECode
        {
            get { return 3; }
        }

        #endregion

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Keeps the base class's result for seven months and forces May through September to true,
        /// so those five months are high risk whatever the rain, topography or runoff. This matches
        /// the PhosphorousRiskMonths text.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography,
                                                               MonthDataDouble runoff)
        {
            MonthData<bool> monthlyGrowthMayBeLimitingFactor = base.GetPLossHighRiskMonths(rain, topography, runoff);
            
            monthlyGrowthMayBeLimitingFactor[MonthEnum.May] = true;
            monthlyGrowthMayBeLimitingFactor[MonthEnum.June] = true;
            monthlyGrowthMayBeLimitingFactor[MonthEnum.July] = true;
            monthlyGrowthMayBeLimitingFactor[MonthEnum.August] = true;
            monthlyGrowthMayBeLimitingFactor[MonthEnum.September] = true;

            return monthlyGrowthMayBeLimitingFactor;
        }
    }
}
