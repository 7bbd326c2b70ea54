/*
 * Looks up two figures for a code fixed when the object is built: a nitrogen concentration from
 * one table and a monthly metabolic energy value from another. Both tables are static and shared
 * by every instance. The same code indexes both, so a code works only if both tables accept it,
 * which is 0 to 3 as written.
 */
using System.Collections.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Geographic
{
    public class GeographicMetabolicEnergy
    {
        /// <summary>
        /// Indexed directly by the code: codes 0 and 1 give 0.0, code 2 gives 0.12 and code 3 gives
        /// 0.23.
        /// </summary>
        private static readonly double[] _nitrogenConcentrationME = { 0.0, 0.0, 0.12, 0.23 };

        // ReSharper disable once InconsistentNaming
        private static readonly Dictionary<int, MonthDataDouble> _metabolicEnergy = new Dictionary<int, MonthDataDouble>
            {
                { 0, new MonthDataDouble(new double[] { 10.65, 10.52, 10.43, 10.93, 10.90, 10.91, 10.96, 11.04, 11.31, 11.31, 11.14, 11.06 }) },
                { 1, new MonthDataDouble(new double[] { 10.89, 10.50, 10.39, 10.72, 10.61, 10.89, 11.17, 11.17, 11.67, 11.56, 11.47, 10.83 }) },
                { 2, new MonthDataDouble(new double[] { 10.28, 10.44, 10.33, 10.92, 10.94, 11.00, 10.94, 11.33, 11.28, 11.22, 11.44, 11.56 }) },
                { 3, new MonthDataDouble(new double[] { 10.78, 10.61, 10.56, 11.14, 11.14, 10.83, 10.75, 10.61, 11.00, 11.17, 10.50, 10.78 }) }
            };

        /// <summary>
        /// The constructor does not check the code, so a bad code fails only when a getter is
        /// called.
        /// </summary>
        private readonly int _metabolicEnergyCode;

        public GeographicMetabolicEnergy(int code)
        {
            _metabolicEnergyCode = code;
        }

        /// <summary>
        /// Returns the nitrogen concentration for the metabolic energy code
        /// </summary>
        public virtual double GetNitrogenConcentration()
        {
            // A code outside 0–3 throws IndexOutOfRangeException here.
            return _nitrogenConcentrationME[_metabolicEnergyCode];
        }

        public double GetMetabolicEnergy(MonthEnum month)
        {
            // A code that is not a dictionary key throws KeyNotFoundException. Otherwise the month
            // picks one of the twelve values in that code's row.
            return _metabolicEnergy[_metabolicEnergyCode][month];
        }
    }
}
