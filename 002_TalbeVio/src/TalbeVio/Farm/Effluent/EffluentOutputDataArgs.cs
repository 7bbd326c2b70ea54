/*
 * Holds effluent concentration results and per-month nutrient series. Each monthly series sits
 * behind a Lazy wrapper and is built the first time its property is read. Later reads return that
 * same instance, so callers can fill a series through the property and see their values on the
 * next read. A series that is never read is never allocated.
 */
using System.Diagnostics.CodeAnalysis;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using System;

namespace TalbeVio.Farm.Effluent
{
    [ExcludeFromCodeCoverage]
    internal class EffluentOutputDataArgs
    {
        /// <summary>
        /// These four plain fields stay 0 until a caller assigns them.
        /// </summary>
        public double LiquidConcentration;
        public double SolidConcentration;
        public double LiquidImportedConcentration;
        public double SolidImportedConcentration;
        /// <summary>
        /// Lazy with no factory creates the value with the type's parameterless constructor. By
        /// default it does this under a lock, so only one instance is ever published.
        /// </summary>
        private Lazy<MonthDataNutrient> _winteringPadliquidsOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient WinteringPadLiquidsOverMonth { get { return _winteringPadliquidsOverMonth.Value; } }
        private Lazy<MonthDataNutrient> _importedDairyOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient ImportedDairyOverMonth { get { return _importedDairyOverMonth.Value; } }
        private Lazy<MonthDataNutrient> _solidsOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient SolidsOverMonth { get { return _solidsOverMonth.Value; } }

        private Lazy<MonthDataNutrient> _solidsImportedOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient SolidsImportedOverMonth { get { return _solidsImportedOverMonth.Value; } }

        private Lazy<MonthDataNutrient> _liquidsOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient LiquidsOverMonth { get { return _liquidsOverMonth.Value; } }

        private Lazy<MonthDataNutrient> _importedPigOverMonth = new Lazy<MonthDataNutrient>();
        public MonthDataNutrient ImportedPigOverMonth { get { return _importedPigOverMonth.Value; } }

        /// <summary>
        /// Unlike the other series, this one is a plain double per month, not a nutrient set.
        /// </summary>
        private Lazy<MonthDataDouble> _inOrganicN = new Lazy<MonthDataDouble>();
        public MonthDataDouble InOrganicN { get { return _inOrganicN.Value; } }
    }
}
