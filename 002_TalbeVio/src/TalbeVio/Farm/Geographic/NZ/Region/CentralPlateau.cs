/*
 * Supplies fixed settings for the Central Plateau region: farming constants, seasonality classes,
 * and monthly tables of rain share, mean temperature and sunshine hours that are read through the
 * overridden getters. Every value is a constant, so each instance answers the same, and the tables
 * are static and shared by all instances. The only logic is in the P-loss risk months, which
 * extend the base result.
 */
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;


namespace TalbeVio.Farm.Geographic.NZ.Region {
    class CentralPlateau : NZRegion {

        #region Properties


        public override int LactationLength { get { return 264; } }

        public override int MedianCalvingDay { get { return 201; } }

        public override double DairyElectricity { get { return 0.0039; } }

        public override double DairyFuel { get { return 0.006; } }

        public override int GHGCode { get { return 2; } }

        public override int GHGDistanceGrazingOff { get { return 30; } }

        public override int GHGDistanceWinterGrazingOff { get { return 50; } }

        /// <summary>
        /// Text form of the months forced to high risk in GetPLossHighRiskMonths, so the two should
        /// be kept in step.
        /// </summary>
        public override string PhosphorousRiskMonths { get { return "(Typically Jun-Oct)"; } }

        protected override int MECode { get { return 2; } }

        public override TalbeVio.Schema.PETSeasonalityEnum SeasonalPET {
            get {
                return TalbeVio.Schema.PETSeasonalityEnum.High;
            }
        }

        public override TalbeVio.Schema.RainSeasonalityEnum SeasonalRain {
            get {
                return TalbeVio.Schema.RainSeasonalityEnum.Winterdrier;
            }
        }

        public override TalbeVio.Schema.PETEnum PET {
            get {
                return TalbeVio.Schema.PETEnum.Item500650mmyr;
            }
        }

        #endregion

        #region Rain Proportion

        /// <summary>
        /// Twelve monthly shares of annual rain, one per month, that add up to 1 to rounding, so
        /// splitting an annual total by them loses nothing.
        /// </summary>
        static MonthDataDouble _rainProportion = new MonthDataDouble(new double[] { 0.076992754, 0.069746377, 0.075181159, 0.067028986, 0.078804348, 0.089673913, 0.095108696, 0.098731884, 0.081521739, 0.092391304, 0.076992754, 0.097826087 });

        public override double GetProportionOfRain(TalbeVio.Schema.MonthEnum month) {
            return _rainProportion[month];
        }

        /// <summary>
        /// The base decision from rain, topography and runoff is kept, then June to October are set
        /// true whatever the inputs, so this override can only add risk months and never clears
        /// one.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff) {
            var months = base.GetPLossHighRiskMonths(rain, topography, runoff);

            months[MonthEnum.June] = true;
            months[MonthEnum.July] = true;
            months[MonthEnum.August] = true;
            months[MonthEnum.September] = true;
            months[MonthEnum.October] = true;

            return months;
        }

        #endregion

        #region Temperature Proportion

        static MonthDataDouble _meanTemperature = new MonthDataDouble(new double[] { 18.3, 18.1, 15.8, 12.4, 8.9, 6.5, 5.4, 6.5, 8.6, 11.6, 14.4, 16.7 });

        protected override double GetMonthlyMeanTemperature(MonthEnum month) {
            return _meanTemperature[month];
        }

        #endregion

        #region Sunshine Hours

        static MonthDataDouble _meanSunshineHours = new MonthDataDouble(new double[] { 227, 200, 176, 157, 129, 120, 99, 129, 140, 183, 194, 211 });

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month) {
            return _meanSunshineHours[month];
        }

        #endregion

    }
}
