/*
 * Supplies Canterbury's fixed regional constants and monthly climate tables to NZRegion,
 * overriding the base where this region differs. Monthly mean temperature uses a met-data
 * regression when a positive latitude is given. Default PET depends on slope. The monthly lookups
 * read the static tables by month.
 */
using System;

namespace TalbeVio.Farm.Geographic.NZ.Region
{
    class Canterbury : NZRegion
    {
        public override double DairyElectricity
        {
            get { return 0.0043; }
        }
        public override double DairyFuel
        {
            get { return 0.0038; }
        }
        public override int GHGCode
        {
            get { return 3; }
        }
        public override int GHGDistanceGrazingOff
        {
            get { return 50; }
        }
        public override int GHGDistanceWinterGrazingOff
        {
            get { return 15; }
        }
        public override int LactationLength
        {
            get { return 268; }
        }
        public override int MedianCalvingDay
        {
            get { return 218; }
        }
        /// <summary>
        /// Display text only. GetPLossHighRiskMonths sets its months separately, so changing one
        /// does not change the other.
        /// </summary>
        public override string PhosphorousRiskMonths
        {
            get { return "(Typically Jul, Aug)"; }
        }
        public override TalbeVio.Schema.RainSeasonalityEnum SeasonalRain
        {
            get { return TalbeVio.Schema.RainSeasonalityEnum.Low; }
        }
        public override TalbeVio.Schema.PETSeasonalityEnum SeasonalPET
        {
            get { return TalbeVio.Schema.PETSeasonalityEnum.High; }
        }
        public override TalbeVio.Schema.PETEnum PET
        {
            get { return TalbeVio.Schema.PETEnum.Item801950mmyr; }
        }

        protected override bool InSouthIsland
        {
            get { return true; }
        }
        protected override int MECode
        {
            get { return 3; }
        }
        /// <summary>
        /// Twelve monthly shares of annual rain that sum to 1, so multiplying an annual total by
        /// GetProportionOfRain spreads it over the year.
        /// </summary>
        private static Generic.Calendar.MonthDataDouble _rainProportion = new Generic.Calendar.MonthDataDouble(0.067287771, 0.065782138, 0.094804749, 0.098719091, 0.081593654, 0.087700526, 0.097510543, 0.092787395, 0.072458957, 0.088932187, 0.074644895, 0.077778093);

        private static Generic.Calendar.MonthDataDouble _meanTemperature
            = new Generic.Calendar.MonthDataDouble(17.5, 16.6, 14.2, 10.7, 6.8, 3.8, 3.2, 4.4, 7.3, 10.9, 14.1, 16.6);

        private static Generic.Calendar.MonthDataDouble _meanSunshineHours
            = new Generic.Calendar.MonthDataDouble(215, 186, 170, 155, 136, 125, 119, 144, 161, 191, 201, 204);

        /// <summary>
        /// Starts from the base result and forces August and September to high risk whatever the
        /// inputs; other months keep the base value.
        /// </summary>
        public override Generic.Calendar.MonthData<bool> GetPLossHighRiskMonths(double rain, TalbeVio.Schema.SlopeEnum topography, Generic.Calendar.MonthDataDouble runoff)
        {

            TalbeVio.Generic.Calendar.MonthData<bool> ret = base.GetPLossHighRiskMonths(rain, topography, runoff);
            ret[TalbeVio.Schema.MonthEnum.August] = true;
            ret[TalbeVio.Schema.MonthEnum.September] = true;
            return ret;
        }
        public override double GetProportionOfRain(TalbeVio.Schema.MonthEnum month)
        {
            return _rainProportion[month];
        }

        /// <summary>
        /// A positive latitude selects the met-data regression: a constant, latitude, altitude and
        /// coast-distance terms, an exponential coastal term and a regional offset. A distance of
        /// 10 gives an exponential factor of exp(-1) ≈ 0.37. Zero or negative latitude defers to
        /// the base.
        /// </summary>
        public override double GetMonthlyMeanTemperature(TalbeVio.Schema.MonthEnum month, double latitude, double altitude, int distanceFromCoast)
        {
            if (latitude > 0)
                return Atmospheric.MetOfficeData.GetMeanConst(month) +
                    Atmospheric.MetOfficeData.GetMeanLatitude(month) * latitude +
                    Atmospheric.MetOfficeData.GetMeanAltitude(month) * altitude +
                    Atmospheric.MetOfficeData.MeanSea(month) * distanceFromCoast +
                    Atmospheric.MetOfficeData.MeanSeaExp(month) * Math.Exp(-0.1 * distanceFromCoast) +
                    Atmospheric.MetOfficeData.GetMeanRegion(month);
            return base.GetMonthlyMeanTemperature(month, latitude, altitude, distanceFromCoast);
        }

        /// <summary>
        /// An entered annual PET in mm is handled by the base. Otherwise, a default PET class takes
        /// the region's value, which is replaced by Item651800mmyr for any slope ordered above
        /// Flat. A default seasonal variation is filled in every case, including after the base
        /// call.
        /// </summary>
        public override void ApplyClimatePET(ClimateData climate, Schema.SlopeEnum slope)
        {
            if (climate.AnnualPET_mm > 0)
            {
                base.ApplyClimatePET(climate, slope);
            }
            else if (climate.AnnualPET == Schema.PETEnum.Usedefault)
            {
                climate.AnnualPET = PET;
                if (slope > Schema.SlopeEnum.Flat)
                {
                    climate.AnnualPET = Schema.PETEnum.Item651800mmyr;
                }
            }

            if (climate.PETSeasonalVariation == Schema.PETSeasonalityEnum.Usedefault)
            {
                climate.PETSeasonalVariation = SeasonalPET;
            }
        }

        /// <summary>
        /// Plain lookup in the temperature table. The public overload with position arguments
        /// computes its own value when the latitude is positive.
        /// </summary>
        protected override double GetMonthlyMeanTemperature(TalbeVio.Schema.MonthEnum month)
        {
            return _meanTemperature[month];
        }

        public Canterbury() : base() { }

        /// <summary>
        /// Lookup in the sunshine-hours table by month.
        /// </summary>
        protected override double GetRegionMonthlyMeanSunshine(TalbeVio.Schema.MonthEnum month)
        {
            return _meanSunshineHours[month];
        }
    }
}
