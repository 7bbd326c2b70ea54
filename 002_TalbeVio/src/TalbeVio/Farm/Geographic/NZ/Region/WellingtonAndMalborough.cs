namespace TalbeVio.Farm.Geographic.NZ.Region
{
    using System.Linq;

    using TalbeVio.Farm.Geographic.NZ.Atmospheric;
    using TalbeVio.Generic.Calendar;
    using TalbeVio.Schema;

    /// <summary>
    ///     In Wellington.
    /// </summary>
    internal class Wellington : NZRegion
    {
        /// <summary>
        ///     Gets the dairy electricity.
        /// </summary>
        /// <value>The dairy electricity.</value>
        public override double DairyElectricity
        {
            // A fixed regional factor with no inputs, shared by every farm in Wellington.
            get
            {
                return 0.0043d;
            }
        }

        /// <summary>
        ///     Gets the dairy fuel.
        /// </summary>
        /// <value>The dairy fuel.</value>
        public override double DairyFuel
        {
            get
            {
                return 0.0060d;
            }
        }

        /// <summary>
        ///     Gets the GHG code.
        /// </summary>
        /// <value>The GHG code.</value>
        public override int GHGCode
        {
            get
            {
                return 2;
            }
        }

        /// <summary>
        ///     Gets the GHG distance grazing off.
        /// </summary>
        /// <value>The GHG distance grazing off.</value>
        public override int GHGDistanceGrazingOff
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        ///     Gets the GHG distance winter grazing off.
        /// </summary>
        /// <value>The GHG distance winter grazing off.</value>
        public override int GHGDistanceWinterGrazingOff
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        ///     Gets the length of the lactation.
        /// </summary>
        /// <value>The length of the lactation.</value>
        public override int LactationLength
        {
            get
            {
                return 270;
            }
        }

        /// <summary>
        ///     Gets the median calving day.
        /// </summary>
        /// <value>The median calving day.</value>
        public override int MedianCalvingDay
        {
            get
            {
                // Calving day is a day-of-year number; the lactation length of 270 days runs on
                // from it.
                return 209;
            }
        }

        /// <summary>
        ///     Gets the phosphorous risk months.
        /// </summary>
        /// <value>The phosphorous risk months.</value>
        public override string PhosphorousRiskMonths
        {
            get
            {
                // Display text only; the months actually flagged as high risk come from
                // GetPLossHighRiskMonths.
                return "(Typically May-Oct)";
            }
        }

        /// <summary>
        ///     Gets the seasonal rain.
        /// </summary>
        /// <value>The seasonal rain.</value>
        public override RainSeasonalityEnum SeasonalRain
        {
            get
            {
                return RainSeasonalityEnum.Nonetoweak;
            }
        }

        /// <summary>
        ///     Gets the seasonal pet.
        /// </summary>
        /// <value>The seasonal pet.</value>
        public override PETSeasonalityEnum SeasonalPET
        {
            get
            {
                return PETSeasonalityEnum.High;
            }
        }

        /// <summary>
        /// Wellington and Marlborough both return the intermediate-high PET class; they differ in
        /// rain seasonality rather than in PET.
        /// </summary>
        public override PETEnum PET
        {
            get
            {
                return PETEnum.Item801950mmyr;
            }
        }

        /// <summary>
        ///     Gets the m e_ code.
        /// </summary>
        /// <value>The m e_ code.</value>
        protected override int MECode
        {
            get
            {
                // This code is separate from GHGCode even though both are 2 here; Marlborough uses
                // 3 for both, so keep each one in step with its own lookup.
                return 2; /* wellington */
            }
        }

        /// <summary>
        ///     Gets the proportion of rain.
        /// </summary>
        /// <returns>Proportion of rain in this month</returns>
        /// <param name="month">Month.</param>
        public override double GetProportionOfRain(MonthEnum month)
        {
            // Looks up this month's share of the annual rainfall; the twelve shares in the table
            // add up to about 1, so scaling an annual total by them spreads it across the year.
            return Wellington._rainProportion[month];
        }

        /// <summary>
        /// Starts from the base high-risk months and always forces June to October on, whatever the
        /// rain, slope or runoff.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            var highRisk = base.GetPLossHighRiskMonths(rain, topography, runoff);
            // The chained assignment sets all five months to true; months the base already marked
            // stay marked, because nothing here clears a flag.
            highRisk[MonthEnum.June] = highRisk[MonthEnum.July] = highRisk[MonthEnum.August] = highRisk[MonthEnum.September] = highRisk[MonthEnum.October] = true;
            return highRisk;
        }

        /// <summary>
        ///     Gets the monthly mean temperature.
        /// </summary>
        /// <returns>The monthly mean temperature.</returns>
        /// <param name="month">Month.</param>
        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            // Regional mean air temperature in degrees Celsius for the month, from the table
            // below, indexed January to December.
            return Wellington._meanTemperature[month];
        }

        /// <summary>
        ///     Gets the region monthly mean sunshine.
        /// </summary>
        /// <returns>The region monthly mean sunshine.</returns>
        /// <param name="month">Month.</param>
        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            // Regional mean sunshine hours for the month; the values run from 246 in January down
            // to 98 in July.
            return Wellington._meanSunshineHours[month];
        }

        /// <summary>
        ///     The _rain proportion.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(
                0.057646117,
                0.049639712,
                0.073658927,
                0.080064051,
                0.09367494,
                0.117694155,
                0.10888711,
                0.098478783,
                0.080064051,
                0.092073659,
                0.079263411,
                0.068855084);

        /// <summary>
        ///     The _mean temperature.
        /// </summary>
        private static MonthDataDouble _meanTemperature = new MonthDataDouble(17.6, 17.2, 15.5, 12.6, 9.6, 7.2, 6.2, 7.1, 9.1, 11.8, 14.2, 16.4);

        /// <summary>
        ///     The _mean hours of sunshine.
        /// </summary>
        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(246, 209, 191, 155, 128, 117, 98, 136, 156, 193, 210, 226);
    }

    /// <summary>
    ///     In Marlborough.
    /// </summary>
    internal class Malborough : NZRegion
    {
        /// <summary>
        ///     Gets the dairy electricity.
        /// </summary>
        /// <value>The dairy electricity.</value>
        public override double DairyElectricity
        {
            get
            {
                return 0.0046d;
            }
        }

        /// <summary>
        ///     Gets the dairy fuel.
        /// </summary>
        /// <value>The dairy fuel.</value>
        public override double DairyFuel
        {
            get
            {
                return 0.0038d;
            }
        }

        /// <summary>
        ///     Gets the GHG code.
        /// </summary>
        /// <value>The GHG code.</value>
        public override int GHGCode
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        ///     Gets the GHG distance grazing off.
        /// </summary>
        /// <value>The GHG distance grazing off.</value>
        public override int GHGDistanceGrazingOff
        {
            get
            {
                return 30;
            }
        }

        /// <summary>
        ///     Gets the GHG distance winter grazing off.
        /// </summary>
        /// <value>The GHG distance winter grazing off.</value>
        public override int GHGDistanceWinterGrazingOff
        {
            get
            {
                return 10;
            }
        }

        /// <summary>
        ///     Gets the length of the lactation.
        /// </summary>
        /// <value>The length of the lactation.</value>
        public override int LactationLength
        {
            get
            {
                return 268;
            }
        }

        /// <summary>
        ///     Gets the median calving day.
        /// </summary>
        /// <value>The median calving day.</value>
        public override int MedianCalvingDay
        {
            get
            {
                return 218;
            }
        }

        /// <summary>
        ///     Gets the phosphorous risk months.
        /// </summary>
        /// <value>The phosphorous risk months.</value>
        public override string PhosphorousRiskMonths
        {
            get
            {
                return "(Usually no risk months)";
            }
        }

        /// <summary>
        ///     Gets the seasonal rain.
        /// </summary>
        /// <value>The seasonal rain.</value>
        public override RainSeasonalityEnum SeasonalRain
        {
            get
            {
                return RainSeasonalityEnum.Low;
            }
        }

        /// <summary>
        ///     Gets the seasonal pet.
        /// </summary>
        /// <value>The seasonal pet.</value>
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
                return PETEnum.Item801950mmyr;
            }
        }

        /// <summary>
        ///     Gets a value indicating whether [in south island].
        /// </summary>
        /// <value><c>true</c> if [in south island]; otherwise, <c>false</c>.</value>
        protected override bool InSouthIsland
        {
            get
            {
                // Marlborough reports itself as South Island; Wellington does not override this,
                // so it takes the base value.
                return true;
            }
        }

        /// <summary>
        ///     Gets the m e_ code.
        /// </summary>
        /// <value>The m e_ code.</value>
        protected override int MECode
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        ///     Gets the proportion of rain.
        /// </summary>
        /// <returns>Proportion of rain in this month</returns>
        /// <param name="month">Month.</param>
        public override double GetProportionOfRain(MonthEnum month)
        {
            // Monthly rain shares for Marlborough; like Wellington's, they add up to about 1.
            return Malborough._rainProportion[month];
        }

        /// <summary>
        ///     Gets the monthly mean temperature.
        /// </summary>
        /// <returns>The monthly mean temperature.</returns>
        /// <param name="month">Regional mean monthly temperature</param>
        /// <param name="latitude">Latitude of this farm.</param>
        /// <param name="altitude">Altitude of the farm.</param>
        /// <param name="distanceFromCoast">Distance from coast.</param>
        public override double GetMonthlyMeanTemperature(MonthEnum month, double latitude, double altitude, int distanceFromCoast)
        {
            // A positive latitude selects the regression below; zero or a negative value falls
            // back to the base calculation.
            if (latitude > 0)
            {
                // Regression estimate of mean temperature. Distance from the coast enters twice,
                // once linearly and once through an exponential decay; at 10 the decay term is
                // multiplied by exp(-1), about 0.37, and at 0 by 1.
                return MetOfficeData.GetMeanConst(month)
                       + MetOfficeData.GetMeanLatitude(month) * latitude
                       + MetOfficeData.GetMeanAltitude(month) * altitude
                       + MetOfficeData.MeanSea(month) * distanceFromCoast
                       + MetOfficeData.MeanSeaExp(month) * System.Math.Exp(-0.1 * distanceFromCoast)
                       + MetOfficeData.GetMeanRegion(month);
            }
            // Uses the base estimate when no positive latitude is supplied.
            return base.GetMonthlyMeanTemperature(month, latitude, altitude, distanceFromCoast);
        }

        /// <summary>
        /// Only forwards to the base, so Marlborough never gets the forced winter months that
        /// Wellington adds; this matches the "no risk months" label.
        /// </summary>
        public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography, MonthDataDouble runoff)
        {
            return base.GetPLossHighRiskMonths(rain, topography, runoff);
        }

        /// <summary>
        ///     Gets the monthly mean temperature.
        /// </summary>
        /// <returns>The monthly mean temperature.</returns>
        /// <param name="month">Month.</param>
        protected override double GetMonthlyMeanTemperature(MonthEnum month)
        {
            return Malborough._meanTemperature[month];
        }

        /// <summary>
        ///     Gets the region monthly mean sunshine.
        /// </summary>
        /// <returns>The region monthly mean sunshine.</returns>
        /// <param name="month">Month.</param>
        protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
        {
            return Malborough._meanSunshineHours[month];
        }

        /// <summary>
        ///     The _rain proportion.
        /// </summary>
        private static MonthDataDouble _rainProportion = new MonthDataDouble(
                0.071428571,
                0.041033435,
                0.082066869,
                0.097264438,
                0.088145897,
                0.085106383,
                0.107902736,
                0.106382979,
                0.066869301,
                0.106382979,
                0.065349544,
                0.082066869);

        /// <summary>
        ///     The _mean temperature.
        /// </summary>
        private static MonthDataDouble _meanTemperature = new MonthDataDouble(19.5, 18.6, 15.9, 12.0, 8.1, 5.1, 4.4, 5.9, 8.8, 12.7, 16.0, 18.3);

        /// <summary>
        ///     The _mean hours of sunshine.
        /// </summary>
        private static MonthDataDouble _meanSunshineHours = new MonthDataDouble(256, 224, 224, 193, 177, 159, 152, 184, 183, 225, 228, 254);
    }
}
