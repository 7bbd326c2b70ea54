/*
 * Supplies fixed climate, farm-practice and emission constants for one New Zealand region by
 * overriding NZRegion members. The monthly rain share, mean temperature and sunshine are held in
 * static twelve-value tables that all instances share and that are looked up by month.
 */
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    class WestCoastSouthIsland : NZRegion
    {
        #region Initialisation

        /// <summary>
        /// The twelve shares add up to 1, so each gives the fraction of annual rain that falls in
        /// that month.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(new double[] { 0.085203426, 0.059275434, 0.075491026, 0.085692118, 0.088751124, 0.084456413, 0.081632384, 0.080241563, 0.087853603, 0.093449751, 0.082139812, 0.095813347 });

        private static MonthDataDouble _meanTemperature = new MonthDataDouble(new double[] { 16.9, 16.5, 14.7, 11.5, 8.1, 5.2, 4.3, 5.4, 8.1, 11.2, 13.5, 15.9 });
        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(new double[] { 211, 186, 167, 143, 115, 122, 102, 132, 142, 159, 178, 193 });

        #endregion

        #region Constructors

        #endregion

        #region Properties

        /// <summary>
        /// These region constants are returned unchanged for every farm; none of them depends on
        /// farm input.
        /// </summary>
        public override double DairyElectricity { get { return 0.0046; } }

        public override double DairyFuel { get { return 0.0069; } }

        public override int GHGCode { get { return 2; } }

        public override int GHGDistanceGrazingOff { get { return 153; } }

        public override int GHGDistanceWinterGrazingOff { get { return 250; } }

        public override int LactationLength { get { return 268; } }

        public override int MedianCalvingDay { get { return 218; } }

        public override string PhosphorousRiskMonths { get { return "(All months)"; } }

        public override Schema.RainSeasonalityEnum SeasonalRain { get { return Schema.RainSeasonalityEnum.Nonetoweak; } }

        public override Schema.PETSeasonalityEnum SeasonalPET { get { return Schema.PETSeasonalityEnum.Low; } }

        public override Schema.PETEnum PET { get { return Schema.PETEnum.Item500650mmyr; } }

        #endregion

        #region Overrides

        protected override bool InSouthIsland { get { return true; } }

        protected override int MECode { get { return 3; } }

        /// <summary>
        /// Looks up the month in the static table, so every instance of this region returns the
        /// same share.
        /// </summary>
        public override double GetProportionOfRain(Schema.MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Ignores rain, slope and runoff and marks every month as high risk, which matches the
        /// "(All months)" text of PhosphorousRiskMonths.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, Schema.SlopeEnum topography, MonthDataDouble runoff)
        {
            return new MonthData<bool>(true);
        }

        /// <summary>
        /// Like the rain share, temperature and sunshine come straight from the static tables, with
        /// no adjustment per farm.
        /// </summary>
        protected override double GetMonthlyMeanTemperature(Schema.MonthEnum month)
        {
            return _meanTemperature[month];
        }

        protected override double GetRegionMonthlyMeanSunshine(Schema.MonthEnum month)
        {
            return _meanSunshineHours[month];
        }

        #endregion

        #region Methods

        #endregion
    }
}
