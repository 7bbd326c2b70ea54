/*
 * Works out the share of dairy excreta that goes to lanes and to shed effluent, scaled by how much
 * once-a-day milking is used. Two static tables give a race (lane) multiplier and a shed
 * multiplier for each once-a-day option, and the constructor applies them to fixed base fractions.
 */
using System.Collections.Generic;
using TalbeVio.Schema;
using OnceADayMilkingEnum = TalbeVio.Schema.OnceADayMilkingEnum;

namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyExcretaTransferFactor : ExcretaTransferFactor
    {
        /// <summary>
        /// Shed multipliers by once-a-day milking option; Never leaves the base fraction unchanged.
        /// </summary>
        static Dictionary<OnceADayMilkingEnum, double> _onceADayShedFactor = new Dictionary<OnceADayMilkingEnum, double>()
            {
                {OnceADayMilkingEnum.Never, 1.0},
                {OnceADayMilkingEnum.Allseason, 0.8},
                {OnceADayMilkingEnum.Duringcalving, 0.97},
                {OnceADayMilkingEnum.Duringdryingoff, 0.97},
                {OnceADayMilkingEnum.Duringcalvinganddryingoff, 0.93},
                {OnceADayMilkingEnum.Halfofseason, 0.9}
            };

        static Dictionary<OnceADayMilkingEnum, double> _onceADayRaceFactor = new Dictionary<OnceADayMilkingEnum, double>()
            {
                {OnceADayMilkingEnum.Never, 1.0},
                {OnceADayMilkingEnum.Allseason, 0.7},
                {OnceADayMilkingEnum.Duringcalving, 0.95},
                {OnceADayMilkingEnum.Duringdryingoff, 0.95},
                {OnceADayMilkingEnum.Duringcalvinganddryingoff, 0.9},
                {OnceADayMilkingEnum.Halfofseason, 0.85}
            };

        public DairyExcretaTransferFactor(TalbeVio.Schema.OnceADayMilkingEnum onceADayMilking)
        {
            // For example, Allseason gives ToLanes = 0.035 × 0.7 = 0.0245 and ToEffluent = 0.078 ×
            // 0.8 = 0.0624. An option missing from either table throws KeyNotFoundException.
            ToLanes = 0.035*_onceADayRaceFactor[onceADayMilking];
            ToEffluent = 0.078*_onceADayShedFactor[onceADayMilking];
            IsEffectedByLanes = false;
        }
    }
}
