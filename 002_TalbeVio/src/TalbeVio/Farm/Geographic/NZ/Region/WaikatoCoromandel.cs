/*
 * Supplies the Waikato/Coromandel region's fixed climate and farm-system constants to the NZRegion
 * base class. Three static monthly tables (rain share, mean temperature and sunshine hours) are
 * looked up by MonthEnum through the overrides, and the other properties return literal constants.
 * Phosphorus-loss risk starts from the base class result and then marks May to October as high
 * risk for any input, which matches the text that PhosphorousRiskMonths returns.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using System;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    internal class WaikatoCoromandel: NZRegion
    {
        #region populate static monthly data

        /// <summary>
        /// Twelve fractions in Jan–Dec order that add up to about 1.0, so each is that month's
        /// share of a yearly rain total. June's 0.103 is about one and two-thirds times February's
        /// 0.062. Changing one value without rebalancing the others moves the sum away from 1.
        /// </summary>
        static private readonly MonthDataDouble _rainProportion =
            new MonthDataDouble(new double[] {
            0.066327673, // Jan
            0.062086944, // Feb
            0.089465047, // Mar
            0.083335766, // Apr
            0.080501547, // May
            0.10293306,  // Jun
            0.103401897, // Jul
            0.096723845, // Aug
            0.085869012, // Sep
            0.07921494,  // Oct
            0.074236377, // Nov
            0.075903892}); // Dec

        /// <summary>
        /// Monthly mean temperatures, Jan–Dec, read only through GetMonthlyMeanTemperature. July is
        /// the coldest month at 7.4 and January the warmest at 19.7.
        /// </summary>
        static private readonly MonthDataDouble _meanTemperature =
            new MonthDataDouble(new double[] {
                19.7,  // Jan
                19.6,  // Feb
                17.6,  // Mar
                14.3,  // Apr
                11.0,  // May
                 8.6,  // Jun
                 7.4,  // Jul
                 8.5,  // Aug
                10.6,  // Sep
                13.4,  // Oct
                15.9,  // Nov
                18.2});  // Dec

        /// <summary>
        /// Monthly sunshine hours, Jan–Dec, served by GetRegionMonthlyMeanSunshine. July has the
        /// fewest at 117 and January the most at 242.
        /// </summary>
        static private readonly MonthDataDouble _meanSunshineHours =
            new MonthDataDouble(new double[] {
                242,  // Jan
                205,  // Feb
                191,  // Mar
                170,  // Apr
                148,  // May
                136,  // Jun
                117,  // Jul
                150,  // Aug
                155,  // Sep
                188,  // Oct
                206,  // Nov
                227}); // Dec

        #endregion

        public override int GHGCode
        {
            get { return 1; }
        }

        public override int GHGDistanceGrazingOff
        {
            get { return 30; }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get { return 50; }
        }

        public override int AEC
        {
            get { return 70; }
        }

        public override double DairyElectricity
        {
            get { return 0.0046; }
        }

        public override double DairyFuel
        {
            get { return 0.0054; }
        }
        
        protected override int MECode
        {
            get { return 1; }
        }

        public override int LactationLength
        {
            get { return 268; }
        }

        public override int MedianCalvingDay
        {
            get { return 201; }
        }

        /// <summary>
        /// This is display text only. The months that are actually flagged come from
        /// GetPLossHighRiskMonths, so a change to one should be mirrored in the other.
        /// </summary>
        public override String PhosphorousRiskMonths
        {
            get { return ("(Typically May-Oct)"); }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get { return PETSeasonalityEnum.Moderate; }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get { return RainSeasonalityEnum.Moderate; }
        }

        public override PETEnum PET
        {
            get { return PETEnum.Item651800mmyr; }
        }

        /// <summary>
        /// Returns this month's fraction from _rainProportion; MonthDataDouble maps the MonthEnum
        /// to its slot.
        /// </summary>
        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override MonthData<bool> GetPLossHighRiskMonths(
            Double rain,
            SlopeEnum topography,
            MonthDataDouble runoff)
        {
            // The base result is kept and only added to. Months the base marks as high risk stay
            // marked, and the six assignments below can set entries to true but never clear one.
            var pLossRisk = base.GetPLossHighRiskMonths(rain, topography, runoff);

            // Additionally, May-Oct high risk

            pLossRisk[MonthEnum.May] = true;
            pLossRisk[MonthEnum.June] = true;
            pLossRisk[MonthEnum.July] = true;
            pLossRisk[MonthEnum.August] = true;
            pLossRisk[MonthEnum.September] = true;
            pLossRisk[MonthEnum.October] = true;

            // Returns the same object the base call gave, now with at least May to October set,
            // whatever rain, topography or runoff were passed.
            return pLossRisk;
        }

        protected override Double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return _meanTemperature[month];
        }

        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return (_meanSunshineHours[month]);
        }

    }
}
