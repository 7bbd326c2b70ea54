/*
 * Supplies the high-country settings for the NZRegion model: fixed overrides for dairy energy, GHG
 * codes and distances, lactation and calving, plus three static twelve-entry tables for rain
 * proportion, mean temperature and sunshine. The month accessors index these tables by MonthEnum.
 * Because the tables are static, every instance reads the same data. Phosphorus-loss risk months
 * are left wholly to the base rule.
 */
using System;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    class HighCountry : NZRegion
    {
        public override double DairyElectricity { get { return 0.0041; } }
        public override double DairyFuel { get { return 0.0047; } }
        public override Int32 GHGCode { get { return 4; } }
        public override Int32 GHGDistanceGrazingOff { get { return 30; } }
        public override Int32 GHGDistanceWinterGrazingOff { get { return 40; } }
        public override Int32 LactationLength { get { return 268; } }
        public override Int32 MedianCalvingDay { get { return 218; } }
        public override String PhosphorousRiskMonths { get { return "(Usually no risk months)"; } }
        public override RainSeasonalityEnum SeasonalRain { get { return RainSeasonalityEnum.Winterdrier; } }
        public override PETSeasonalityEnum SeasonalPET { get { return PETSeasonalityEnum.Low; } }
        public override PETEnum PET { get { return PETEnum.Item500mmyr; } }

        /// <summary>
        /// The twelve proportions sum to about 1.0, so each entry reads as one month's share of the
        /// annual total. Keep that sum if you edit any value.
        /// </summary>
        static MonthDataDouble _rainProportion = new MonthDataDouble(
            new[]
            {
                0.088978906, 0.063833024, 0.091905716, 0.085003273, 0.090251538, 0.079682632, 0.071184065, 0.07904693, 0.077616402, 0.101626015, 0.078888117, 0.091983381,
            });


        protected override Boolean InSouthIsland { get { return true; } }
        protected override Int32 MECode { get { return 3; } }
        public HighCountry()
        {
        }


        /// <summary>
        /// Returns the base result unchanged and forces no months to true, whereas Taranaki sets
        /// its months after the base call.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            return base.GetPLossHighRiskMonths(rain, topography, runoff);
        }

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// Declared as MonthData&lt;Double&gt; but built as a MonthDataDouble, and read through the
        /// same MonthEnum indexer as the other tables.
        /// </summary>
        static MonthData<Double> _meanTemperature = new MonthDataDouble(
                    new[]{
                        15.1,14.3,12.0,8.3,4.5,1.9,1.1,2.2,4.8,8.2,11.2,14.0,
                    });
        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }

        static MonthData<double> _meanSunshineHours = new MonthDataDouble(
          new double[]
            {
                215, 197, 174, 134, 99, 85, 76, 123, 148, 175, 196, 205,
            });

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return _meanSunshineHours[month];
        }
    }
}
