/*
 * Supplies fixed monthly climate tables and constant farm and emissions settings for one region by
 * overriding members of NZRegion. Three static twelve-value tables are built once and shared by
 * every instance: rain shares, mean temperatures and mean sunshine hours. The month-keyed
 * overrides simply index into them. Phosphorus-loss risk months start from the base class result
 * and then have a fixed April to October block forced on, which matches the text
 * PhosphorousRiskMonths returns.
 */
namespace TalbeVio.Farm.Geographic.NZ.Region
{
    using System.Linq;
    using TalbeVio.Schema;
    using TalbeVio.Generic.Calendar;

    /// <summary>
    /// Every property here returns a constant, so none of these values change per farm or per
    /// instance.
    /// </summary>
    internal class BayOfPlenty : NZRegion
    {
        /// <summary>
        /// Each value is one month's share of annual rain, and the twelve add to 1.000000001, so
        /// scaling an annual total by them gives back that total.
        /// </summary>
        private static MonthDataDouble _rainProportion = new TalbeVio.Generic.Calendar.MonthDataDouble(0.070663812, 0.072091363, 0.082084226, 0.079942898, 0.074232691, 0.095645967, 0.092790864, 0.105638829, 0.084939329, 0.087080657, 0.072805139, 0.082084226);
        private static MonthDataDouble _meanTemperature = new TalbeVio.Generic.Calendar.MonthDataDouble(20.2, 20, 17.9, 14.6, 10.9, 8.5, 7.3, 8.3, 10.5, 13.3, 16.0, 18.4);
        /// <summary>
        /// Sunshine hours per month, read only through GetRegionMonthlyMeanSunshine.
        /// </summary>
        private static MonthDataDouble _meanSunshineHours = new TalbeVio.Generic.Calendar.MonthDataDouble(241,205,191,167,148,132,116,148,149,187,202,221);

        public override int AEC
        {
            get
            {
                return 70;
            }
        }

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
                return 0.0049d;
            }
        }

        public override int GHGCode
        {
            get
            {
                return 1;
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
                return 264;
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
                return "(Typically Apr-Oct)";
            }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get
            {
                return PETSeasonalityEnum.Moderate;
            }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get
            {
                return RainSeasonalityEnum.Moderate;
            }
        }

        public override PETEnum PET
        {
            get
            {
                return PETEnum.Item801950mmyr;
            }
        }

        protected override int MECode
        {
            //Use mapped default code #1
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Has no setup of its own, since all of its data sits in the static tables.
        /// </summary>
        public BayOfPlenty()
			: base()
        {

        }

        /// <summary>
        /// Returns the month's share from _rainProportion unchanged, so the twelve results over a
        /// year sum to about one.
        /// </summary>
        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            // The base flags are kept as computed from rain, topography and runoff. The lines
            // below only ever set true, so a month the base marks as high risk stays so, and April
            // to October are high risk whatever the inputs.
            MonthData<bool> highRiskMonths = base.GetPLossHighRiskMonths(rain, topography, runoff);

            highRiskMonths[MonthEnum.April] = true;
            highRiskMonths[MonthEnum.May] = true;
            highRiskMonths[MonthEnum.June] = true;
            highRiskMonths[MonthEnum.July] = true;
            highRiskMonths[MonthEnum.August] = true;
            highRiskMonths[MonthEnum.September] = true;
            highRiskMonths[MonthEnum.October] = true;

            return highRiskMonths;
        }

        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            //Values taken from Table 2.9 page 2.18 of OE2
            return _meanTemperature[month];
        }

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            //values taken from Table 2.11 page 2.20 of OE2
            return _meanSunshineHours[month];
        }
    }
}
