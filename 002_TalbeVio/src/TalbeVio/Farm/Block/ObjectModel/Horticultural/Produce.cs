using System.Linq.Expressions;

using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    /// <summary>
    /// Base class for all produce types for horticulture blocks
    /// </summary>
    internal abstract class Produce
    {
        public double WgtPerUnit;

        public double TypicalYield;

        public HortProductYieldEnum ProductUnits;

        public double Prunings;

        public double Leafdrop;

        public double Framesize;

        public double TimeMat;

        public double DMcontent;

        public CompositeNutrient Products;

        public CompositeNutrient Frame;

        public CompositeNutrient Pruned;

        public CompositeNutrient Leaves;

        protected MonthDataDouble _coverDatabase;

        protected MonthDataDouble _nReleaseDatabase;

        protected MonthDataDouble _nPropUpTakeDatabase;

        protected double EmbodiedChemicalSpray
        {
            get;
            set;
        }

        public abstract HortSystemEnum TypeOfSystem
        {
            get;
        }

        /// <summary>
        /// Gets the crop K cover for a particular month.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public virtual double GetKCover(MonthEnum month)
        {
            // N_A is not a real month, so it gives zero instead of indexing the monthly table.
            if (month == MonthEnum.Undefined) { return 0; }

            return _coverDatabase[month];
        }

        /// <summary>
        /// Returns the proportion of N demand (uptake) that the block should receive for this month.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public virtual double GetPropNUptake(MonthEnum month)
        {
            // N_A gives zero uptake, matching the other monthly getters.
            if (month == MonthEnum.Undefined) { return 0; }
            return _nPropUpTakeDatabase[month];
        }

        /// <summary>
        /// Gets the proportion of fruiting N contained in the annual uptake.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        public virtual double GetNRelease(MonthEnum month)
        {
            if (month == MonthEnum.Undefined) { return 0; }

            return _nReleaseDatabase[month];
        }

        public abstract double GetCropAreaNoTreeCoverage(double ageOfFruit);

        /// <summary>
        /// Gets the soil test values.
        /// </summary>
        /// <returns></returns>
        public virtual CompositeNutrient GetSoilTestValues()
        {
            // Default soil test values shared by every produce type unless a subclass overrides
            // them; all other slots are zero.
            return CompositeNutrient.Create(0, 53, 12, 0, 10, 29, 0, 0);
        }

        /// <summary>
        /// Scales the per-area spray figure by block area, e.g. 2.5 per hectare over 4 hectares
        /// gives 10.
        /// </summary>
        public double GetEmobiedChemicalSpray(double area)
        {
            return EmbodiedChemicalSpray * area;
        }

        public abstract double GetNUpTake();

        /// <summary>
        /// Wraps a plain array as month-indexed data, so the array must hold one value per month.
        /// </summary>
        protected MonthDataDouble Element(double[] data)
        {
            return new MonthDataDouble(data);
        }
    }
}
