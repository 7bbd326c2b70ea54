using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic.NZ.Atmospheric
{
    /// <summary>
    /// Long-term climate figures for the regions and the daily soil water balance of the blocks.
    /// </summary>
    /// <remarks>
    /// Where the figures come from: they are worked out from the callers (NZRegion and the region
    /// classes, BaseBlock, CropBlock, IrrigationData and RiparianModel) and from the region and town
    /// tables in this tree. Rain is in mm, PET in mm, temperatures in °C, days are days of a
    /// 365-day year counted from 0 (1 January), as DataConstants and the callers count them.
    /// - Seasonal rain proportions: the nearest-town rain tables of NZRegion, grouped by how much
    ///   wetter May-Aug is than Nov-Feb (over 0.14 of the year: peaked, the default row; 0.10-0.14
    ///   moderate; 0.06-0.10 low; 0-0.06 none to weak; drier winters), each row their mean.
    /// - Temperature regression: the latitude slope is the Northland table less the Southland table
    ///   over those regions' latitudes (about 35.5 and 46 °S); the regional term is half the mean
    ///   difference between the east and west coast tables at like latitudes (East Coast North
    ///   Island less Taranaki, Canterbury less West Coast South Island): eastern regions add it,
    ///   the others subtract it; a coastal site takes the western (maritime) side and an inland one
    ///   moves to the eastern side over 100 km; the constant returns the Northland table at sea
    ///   level on the coast; altitude uses the standard lapse rate of 0.0065 °C/m.
    /// - Rain categories and their daily patterns: the five bands that RiparianModel indexes, with
    ///   rain on 85 to 190 days a year, wet days running in spells. The callers scale each pattern
    ///   to the block's own monthly or annual rain.
    /// - PET: the annual bands of PETEnum (their mid values), peaking mid January and falling to
    ///   its trough mid July, by the seasonal variation chosen; a day with water on it has 3/4 of
    ///   the PET of a dry day.
    /// </remarks>
    internal static class MetOfficeData
    {
        #region Temperature regression (°C)

        private static readonly MonthDataDouble _meanConst = new MonthDataDouble(new double[] { 35.89, 37.37, 36.97, 34.21, 31.54, 31.23, 28.92, 28.61, 27.75, 29.69, 31.91, 32.22 });

        private static readonly MonthDataDouble _meanLatitude = new MonthDataDouble(new double[] { -0.448, -0.505, -0.543, -0.552, -0.571, -0.619, -0.581, -0.552, -0.476, -0.448, -0.429, -0.381 });

        private static readonly MonthDataDouble _meanRegion = new MonthDataDouble(new double[] { 0.25, 0.03, -0.15, -0.30, -0.53, -0.62, -0.45, -0.40, -0.28, -0.05, 0.25, 0.30 });

        /// <summary>
        /// Constant of the mean monthly temperature regression.
        /// </summary>
        public static double GetMeanConst(MonthEnum month)
        {
            return _meanConst[month];
        }

        /// <summary>
        /// Change in mean monthly temperature per degree of latitude south.
        /// </summary>
        public static double GetMeanLatitude(MonthEnum month)
        {
            return _meanLatitude[month];
        }

        /// <summary>
        /// Change in mean monthly temperature per metre of altitude.
        /// </summary>
        public static double GetMeanAltitude(MonthEnum month)
        {
            return -0.0065;
        }

        /// <summary>
        /// Change in mean monthly temperature per km from the coast.
        /// </summary>
        public static double MeanSea(MonthEnum month)
        {
            return _meanRegion[month] / 100;
        }

        /// <summary>
        /// Coastal term, multiplied by exp(-0.1 × km from the coast).
        /// </summary>
        public static double MeanSeaExp(MonthEnum month)
        {
            return -_meanRegion[month];
        }

        /// <summary>
        /// Regional term: the eastern regions add it, the others subtract it.
        /// </summary>
        public static double GetMeanRegion(MonthEnum month)
        {
            return _meanRegion[month];
        }

        #endregion

        #region Rain

        /// <summary>
        /// Share of the annual rain in each month, by rainfall seasonality. Each row sums to 1.
        /// </summary>
        private static readonly Dictionary<RainSeasonalityEnum, MonthDataDouble> _seasonalRain = new Dictionary<RainSeasonalityEnum, MonthDataDouble>
        {
            { RainSeasonalityEnum.Usedefault, new MonthDataDouble(new double[] { 0.0597, 0.0619, 0.0807, 0.0833, 0.0902, 0.1136, 0.1136, 0.0985, 0.0871, 0.0752, 0.0679, 0.0683 }) },
            { RainSeasonalityEnum.Moderate, new MonthDataDouble(new double[] { 0.0650, 0.0563, 0.0867, 0.0838, 0.0870, 0.0985, 0.1052, 0.0994, 0.0808, 0.0874, 0.0731, 0.0768 }) },
            { RainSeasonalityEnum.Low, new MonthDataDouble(new double[] { 0.0650, 0.0681, 0.0904, 0.0878, 0.0839, 0.0957, 0.0978, 0.0932, 0.0828, 0.0864, 0.0733, 0.0756 }) },
            { RainSeasonalityEnum.Nonetoweak, new MonthDataDouble(new double[] { 0.0787, 0.0693, 0.0787, 0.0806, 0.0881, 0.0900, 0.0850, 0.0858, 0.0759, 0.0975, 0.0809, 0.0895 }) },
            { RainSeasonalityEnum.Winterdrier, new MonthDataDouble(new double[] { 0.0890, 0.0634, 0.0917, 0.0939, 0.0883, 0.0759, 0.0726, 0.0711, 0.0732, 0.0997, 0.0805, 0.1007 }) },
        };

        /// <summary>
        /// Lowest annual rain (mm) of rain categories 1 to 4; category 0 is everything below 750.
        /// </summary>
        private static readonly double[] _rainCategoryLimits = { 750, 1100, 1600, 2400 };

        /// <summary>
        /// Annual total (mm) of each rain category's daily pattern.
        /// </summary>
        private static readonly double[] _annualRain = { 600, 900, 1300, 1900, 3000 };

        /// <summary>
        /// Days with rain in a year of each rain category's daily pattern.
        /// </summary>
        private static readonly int[] _rainDays = { 85, 115, 140, 165, 190 };

        /// <summary>
        /// Chance that a wet day is followed by another wet day.
        /// </summary>
        private const double WetAfterWet = 0.6;

        private static readonly double[][] _dailyRain = CreateDailyRain();

        /// <summary>
        /// Builds each rain category's year of daily rain (mm). Wet and dry days follow a two-state
        /// chain with the category's share of wet days, wet-day amounts are exponential, both drawn
        /// from a fixed linear congruential sequence (so every run has the same year), and the year
        /// is scaled to the category's annual total.
        /// </summary>
        private static double[][] CreateDailyRain()
        {
            uint seed = 717;
            Func<double> next = () =>
            {
                seed = seed * 1664525 + 1013904223;
                return (seed >> 8) / 16777216.0;
            };
            var pattern = new double[_annualRain.Length][];
            for (int category = 0; category < pattern.Length; category++)
            {
                double wetShare = (double)_rainDays[category] / DataConstants.DaysInYear;
                double wetAfterDry = wetShare * (1 - WetAfterWet) / (1 - wetShare);
                bool wet = false;
                pattern[category] = new double[DataConstants.DaysInYear];
                for (int day = 0; day < DataConstants.DaysInYear; day++)
                {
                    wet = next() < (wet ? WetAfterWet : wetAfterDry);
                    pattern[category][day] = wet ? -Math.Log(1 - next()) : 0;
                }
                double scale = _annualRain[category] / pattern[category].Sum();
                for (int day = 0; day < DataConstants.DaysInYear; day++)
                {
                    pattern[category][day] *= scale;
                }
            }
            return pattern;
        }

        /// <summary>
        /// Day of a 365-day year for any day count, so -1 is 31 December and 365 is 1 January.
        /// </summary>
        private static int GetDayOfYear(int day)
        {
            return (day % DataConstants.DaysInYear + DataConstants.DaysInYear) % DataConstants.DaysInYear;
        }

        /// <summary>
        /// Rain category (0 to 4) of an annual rainfall in mm, wetter categories higher.
        /// </summary>
        public static int GetRainAdsorptionCategory(double annualRain)
        {
            int category = 0;
            while (category < _rainCategoryLimits.Length && annualRain >= _rainCategoryLimits[category])
            {
                category++;
            }
            return category;
        }

        /// <summary>
        /// Rain category (0 to 4) of a climate's annual rain, the sum of its monthly rain.
        /// </summary>
        public static int GetRainCategory(ClimateData climate)
        {
            return GetRainAdsorptionCategory(climate.MonthlyRainFall.Sum());
        }

        /// <summary>
        /// Annual total (mm) of a rain category's daily pattern.
        /// </summary>
        public static double GetAnnualRain(int rainCategory)
        {
            return _annualRain[rainCategory];
        }

        /// <summary>
        /// Rain (mm) of a rain category's daily pattern on a day of the year.
        /// </summary>
        public static double GetDailyRain(int day, int rainCategory)
        {
            return _dailyRain[rainCategory][GetDayOfYear(day)];
        }

        /// <summary>
        /// Rain (mm) of a rain category's daily pattern over the given number of days from a day of
        /// the year on, that day included.
        /// </summary>
        public static double GetForecastedRainFall(int dayOfYear, int rainCategory, int forecastedDays)
        {
            double rain = 0;
            for (int day = 0; day < forecastedDays; day++)
            {
                rain += GetDailyRain(dayOfYear + day, rainCategory);
            }
            return rain;
        }

        /// <summary>
        /// Factor that turns a rain category's daily pattern in a month into the month's rain (mm),
        /// so that the month's days sum to it.
        /// </summary>
        public static double GetMonthlyRainAdjustment(MonthEnum month, int rainCategory, double monthlyRain)
        {
            return monthlyRain / GetForecastedRainFall(DataConstants.MonthStartDays[month] - 1, rainCategory, CalendarHelper.DaysInMonth(month));
        }

        /// <summary>
        /// Share of the annual rain that falls in a month, by rainfall seasonality.
        /// </summary>
        public static double GetSeasonalRainProportion(RainSeasonalityEnum seasonality, MonthEnum month)
        {
            return _seasonalRain[seasonality][month];
        }

        #endregion

        #region Potential evapotranspiration

        /// <summary>
        /// Annual PET (mm) of each PET band; the default is the middle band.
        /// </summary>
        private static readonly Dictionary<PETEnum, double> _annualPET = new Dictionary<PETEnum, double>
        {
            { PETEnum.Usedefault, 725 },
            { PETEnum.Item500mmyr, 450 },
            { PETEnum.Item500650mmyr, 575 },
            { PETEnum.Item651800mmyr, 725 },
            { PETEnum.Item801950mmyr, 875 },
            { PETEnum.Item950mmyr, 1025 },
        };

        /// <summary>
        /// Seasonal swing of daily PET about its annual mean, as a share of the mean.
        /// </summary>
        private static readonly Dictionary<PETSeasonalityEnum, double> _seasonalPET = new Dictionary<PETSeasonalityEnum, double>
        {
            { PETSeasonalityEnum.Usedefault, 0.7 },
            { PETSeasonalityEnum.Low, 0.55 },
            { PETSeasonalityEnum.Moderate, 0.7 },
            { PETSeasonalityEnum.High, 0.85 },
        };

        /// <summary>
        /// Day of the year of the highest PET (mid January).
        /// </summary>
        private const int PeakPETDay = 14;

        /// <summary>
        /// PET of a dry day and of a day with rain or irrigation, as shares of the mean day's; a wet
        /// day has 3/4 of a dry day's PET, and a year with 4 wet days in 10 keeps the band's total.
        /// </summary>
        private const double DryDayPET = 1.1, WetDayPET = 0.825;

        /// <summary>
        /// PET (mm) on a day of the year for the climate's annual PET band and PET seasonality,
        /// lower on a day with water on it (dailyWater, mm).
        /// </summary>
        public static double GetDailyPET(int day, ClimateData climate, double dailyWater)
        {
            double pet = _annualPET[climate.AnnualPET] / DataConstants.DaysInYear
                * (1 + _seasonalPET[climate.PETSeasonalVariation] * Math.Cos(2 * Math.PI * (GetDayOfYear(day) - PeakPETDay) / DataConstants.DaysInYear));
            return pet * (dailyWater > 0 ? WetDayPET : DryDayPET);
        }

        /// <summary>
        /// Factor that scales the daily PET of the climate's band to its annual PET in mm, when
        /// that is given; 1 otherwise.
        /// </summary>
        public static double GetPETAdjustment(ClimateData climate)
        {
            return climate.AnnualPET_mm > 0 ? climate.AnnualPET_mm / _annualPET[climate.AnnualPET] : 1;
        }

        #endregion

        #region Daily soil water balance

        /// <summary>
        /// Share of the infiltration capacity left to a pugged soil.
        /// </summary>
        private const double PuggedInfiltration = 0.5;

        /// <summary>
        /// Works out one day of the soil water balance (all in mm).
        /// </summary>
        /// <remarks>
        /// Water beyond the day's infiltration capacity (the conductivity, halved on a pugged soil)
        /// runs off; of the rest, a dry soil sheds the hydrophobic share (hydroGamma times its
        /// dryness between field capacity and wilting point). The soil takes the rest up to
        /// saturation, and any more runs off. Evapotranspiration is then taken out, and water above
        /// field capacity drains: each day the share conductivity / (conductivity +
        /// drainageConstant), rising to all of it as the soil nears saturation.
        /// Pugging: Winter in May-Aug; Winter or rain in May-Aug and on wet soil (above field
        /// capacity) in any month; Occasional on wet soil in May-Aug; Rare never.
        /// </remarks>
        /// <param name="water">Rain, irrigation and snow melt of the day</param>
        /// <param name="pet">PET of the day; evapotranspiration already holds the day's loss</param>
        /// <param name="conductivity">Infiltration and drainage rate of the soil (mm/day)</param>
        /// <param name="hydroGamma">Hydrophobicity of the soil</param>
        /// <param name="fieldCapacity">Field capacity of the profile</param>
        /// <param name="wiltingPoint">Wilting point of the profile</param>
        /// <param name="saturation">Most water the profile holds</param>
        /// <param name="drainageConstant">Drainage class constant (mm/day); higher drains slower</param>
        /// <param name="pug">Pugging occurrence</param>
        /// <param name="month">Month of the day</param>
        /// <param name="evapotranspiration">Evaporation and transpiration of the day</param>
        /// <param name="runoff">Surface runoff of the day (returned)</param>
        /// <param name="drainage">Drainage of the day (returned)</param>
        /// <param name="soilMoisture">Soil water, carried from day to day</param>
        public static void GetDailyWater(double water, double pet, double conductivity, double hydroGamma, double fieldCapacity, double wiltingPoint,
            double saturation, double drainageConstant, PugOccurenceEnum pug, MonthEnum month, double evapotranspiration,
            ref double runoff, ref double drainage, ref double soilMoisture)
        {
            bool winter = month >= MonthEnum.May && month <= MonthEnum.August;
            bool wetSoil = soilMoisture > fieldCapacity;
            bool pugged = (pug == PugOccurenceEnum.Winter && winter) || (pug == PugOccurenceEnum.Winterorrain && (winter || wetSoil))
                || (pug == PugOccurenceEnum.Occasional && winter && wetSoil);
            double dryness = Math.Min(Math.Max((fieldCapacity - soilMoisture) / (fieldCapacity - wiltingPoint), 0), 1);

            runoff = Math.Max(water - conductivity * (pugged ? PuggedInfiltration : 1), 0);
            runoff += (water - runoff) * hydroGamma * dryness;
            soilMoisture += water - runoff;
            if (soilMoisture > saturation)
            {
                runoff += soilMoisture - saturation;
                soilMoisture = saturation;
            }
            soilMoisture = Math.Max(soilMoisture - evapotranspiration, 0);

            drainage = 0;
            if (soilMoisture > fieldCapacity)
            {
                double share = conductivity / (conductivity + drainageConstant);
                double wetness = (soilMoisture - fieldCapacity) / (saturation - fieldCapacity);
                drainage = (soilMoisture - fieldCapacity) * (share + (1 - share) * wetness * wetness);
                soilMoisture -= drainage;
            }
        }

        #endregion
    }
}
