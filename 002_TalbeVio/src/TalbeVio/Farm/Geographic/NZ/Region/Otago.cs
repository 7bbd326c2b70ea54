/*
 * Supplies fixed values for one South Island region by overriding the NZRegion members: dairy
 * energy factors, grazing-off distances, lactation and calving days, phosphorus risk text,
 * seasonality and PET classes, and region codes. The monthly rainfall share, mean temperature and
 * sunshine come from three static tables that are shared by every instance and indexed by
 * MonthEnum. Two methods add regional rules on top of the base class. One marks August as a high
 * phosphorus-loss month whatever the base result was. The other fills a defaulted rain seasonality
 * from the distance to the coast.
 */
namespace TalbeVio.Farm.Geographic.NZ.Region
{
    using TalbeVio.Generic.Calendar;
    using TalbeVio.Schema;

    internal class Otago : NZRegion
    {
        public override double DairyElectricity
        {
            get
            {
                return 0.0041;
            }
        }

        public override double DairyFuel
        {
            get
            {
                return 0.0047;
            }
        }

        public override int GHGCode
        {
            get
            {
                return 4;
            }
        }

        public override int GHGDistanceGrazingOff
        {
            get
            {
                return 40;
            }
        }

        public override int GHGDistanceWinterGrazingOff
        {
            get
            {
                return 30;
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
                return 218;
            }
        }

        public override string PhosphorousRiskMonths
        {
            get
            {
                return "(Typically Aug)";
            }
        }

        public override RainSeasonalityEnum SeasonalRain
        {
            get
            {
                return RainSeasonalityEnum.Moderate;
            }
        }

        public override PETSeasonalityEnum SeasonalPET
        {
            get
            {
                return PETSeasonalityEnum.High;
            }
        }

        public override PETEnum PET
        {
            get
            {
                return PETEnum.Item651800mmyr;
            }
        }

        protected override bool InSouthIsland
        {
            get
            {
                return true;
            }
        }

        protected override int MECode
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Twelve monthly rainfall shares that add up to about 1.0, so GetProportionOfRain returns
        /// the fraction of annual rain that falls in a month; their month order is whatever the
        /// MonthDataDouble array constructor assigns.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(new double[] { 0.080582097, 0.070870871, 0.089111839, 0.082978433, 0.090196257, 0.0837489, 0.075070525,
            0.076858677, 0.069035702, 0.102767919, 0.07643856, 0.102340219});

        /// <summary>
        /// Monthly mean temperatures in the same array order as the rainfall table; they are
        /// returned unchanged by GetMonthlyMeanTemperature.
        /// </summary>
        private static MonthDataDouble _meanTemperature = new MonthDataDouble(new double[] { 15.8, 15.1, 12.8, 9.3, 5.9, 3.1, 2.4, 3.5, 6.1, 9.5, 12.3, 14.9 });

        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(new double[] { 195, 177, 156, 128, 97, 95, 82, 126, 143, 165, 184, 191 });

        /// <summary>
        /// The base class works out the risk months from rain, topography and runoff, then August
        /// is forced to true, so it is always flagged here even if the base computation left it
        /// false.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            MonthData<bool> result = base.GetPLossHighRiskMonths(rain, topography, runoff);
            result[MonthEnum.August] = true;
            return result;
        }

        public override double GetProportionOfRain(MonthEnum month)
        {
            return _rainProportion[month];
        }

        public override void ApplyClimateSeasonal(ClimateData climate, SlopeEnum slope, int distanceFromCoast)
        {
            // Only a Usedefault value is replaced; any explicit seasonality the user already set
            // is left as it is.
            if (climate.RainfallSeasonalVariation == RainSeasonalityEnum.Usedefault)
            {
                // The test is a strict less-than, so 29 gives Winterdrier while exactly 30 or more
                // falls back to this region's Moderate SeasonalRain.
                if (distanceFromCoast < 30)
                {
                    climate.RainfallSeasonalVariation = RainSeasonalityEnum.Winterdrier;
                }
                else
                {
                    climate.RainfallSeasonalVariation = this.SeasonalRain;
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
