/*
 * Supplies monthly climate tables and constant settings for a second region, in the same shape as
 * the other region classes. Three shared static twelve-value tables answer the month-keyed
 * lookups, and each setting property returns a constant. Unlike the Bay of Plenty class it does
 * not override AEC, so that value comes from NZRegion. Its phosphorus-loss override forces May to
 * October on top of the base class result, one month shorter than the block the Bay of Plenty
 * class forces.
 */
namespace TalbeVio.Farm.Geographic.NZ.Region
{
    using System.Linq;
    using TalbeVio.Schema;
    using TalbeVio.Generic.Calendar;

    internal class KingCountryTaihape : NZRegion
    {
        /// <summary>
        /// Monthly shares of annual rain, and these twelve also sum to 1.000000001.
        /// </summary>
        private static MonthDataDouble _rainProportion = new TalbeVio.Generic.Calendar.MonthDataDouble(0.068117978, 0.066713483, 0.082162921, 0.091994382, 0.087078652, 0.101825843, 0.100421348, 0.089185393, 0.077247191, 0.087078652, 0.075842697, 0.072331461);
        /// <summary>
        /// Declared before the temperature table here, but field order has no effect because each
        /// table is read only by its own method.
        /// </summary>
        private static MonthDataDouble _meanSunshineHours = new TalbeVio.Generic.Calendar.MonthDataDouble(242,205,191,170,148,136,117,150,155,188,206,227);
        private static MonthDataDouble _meanTemperature = new TalbeVio.Generic.Calendar.MonthDataDouble(18.8, 18.7, 16.7, 13.5, 10.3, 8.1, 6.8, 7.8, 9.7, 12.5, 15.1, 17.3);
    
        public override double DairyElectricity
        {
            get
            {
                return 0.0039d;
            }
        }

        public override double DairyFuel
        {
            get
            {
                return 0.006d;
            }
        }

        public override int GHGCode
        {
            //KCT North of State Highway 1 (Off Greenlands Line), so use index of 2
            get
            {
                return 2;
            }
        }

        public override int GHGDistanceGrazingOff
        {
            get
            {
                return 30;
            }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get
            {
                return 50;
            }
        }

        public override int LactationLength
        {
            get
            {
                return 268;
            }
        }

        public override int MedianCalvingDay
        {
            get
            {
                return 201;
            }
        }

        public override string PhosphorousRiskMonths
        {
            get
            {
                return "(Typically May-Oct)";
            }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get
            {
                return RainSeasonalityEnum.Low;
            }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get
            {
                return PETSeasonalityEnum.Moderate;
            }
        }

        public override PETEnum PET
        {
            get
            {
                return PETEnum.Item651800mmyr;
            }
        }

        protected override int MECode
        {
            //South of Stat Highway 4
            get
            {
                return 2;
            }
        }

        /// <summary>
        /// Nothing to initialise, because the tables are static and filled when the type is first
        /// used.
        /// </summary>
        public KingCountryTaihape()
			: base()
        {

        }

        /// <summary>
        /// Direct index into _rainProportion, with no scaling.
        /// </summary>
        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            // Keeps every flag the base computes from rain, topography and runoff and only adds
            // flags. May to October always come back true, and April is true only if the base sets
            // it.
            MonthData<bool> highRiskmonths = base.GetPLossHighRiskMonths(rain, topography, runoff);

            highRiskmonths[MonthEnum.May] = true;
            highRiskmonths[MonthEnum.June] = true;
            highRiskmonths[MonthEnum.July] = true;
            highRiskmonths[MonthEnum.August] = true;
            highRiskmonths[MonthEnum.September] = true;
            highRiskmonths[MonthEnum.October] = true;

            return highRiskmonths;
        }

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            //Manual, from graph of page 2.11 of OE2
            return _meanSunshineHours[month];
        }

        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            //Manual, from graph of page 2.11 of OE2
            return _meanTemperature[month];
        }
    }
}
