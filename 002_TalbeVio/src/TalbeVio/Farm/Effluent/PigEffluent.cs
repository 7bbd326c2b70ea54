/*
 * Holds nutrient quantities for imported pig effluent liquids and solids and for solids
 * separation, together with the areas for separated and imported solids. Each nutrient object is
 * created on first read, so callers get a usable object without setting one first.
 */
using System; 

using TalbeVio.Reports;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Generic;

namespace TalbeVio.Farm.Effluent
{
    /// <summary>
    /// Pig effluent data
    /// </summary>
    internal class PigEffluent
    {
        private CompositeNutrient _importedLiquids;

        public CompositeNutrient LiquidsImported
        {
            get
            {
                // The field is passed by ref so InstanceOf can assign it.
                return CompositeNutrient.InstanceOf(ref _importedLiquids);
            }
        }

        /// <summary>
        /// Lazy with no factory builds the CompositeNutrient through its parameterless constructor
        /// on first access to Value.
        /// </summary>
        private Lazy<CompositeNutrient> _solidsSeperation = new Lazy<CompositeNutrient>();

        public CompositeNutrient SolidsSeperation
        {
            get
            {
                return _solidsSeperation.Value;
            }
        }

        private Lazy<CompositeNutrient> _solids = new Lazy<CompositeNutrient>();

        public CompositeNutrient SolidsImported
        {
            get
            {
                return _solids.Value;
            }
        }

        public double SoilsSeperationArea
        {
            get;
            set;
        }

        public double SolidsArea
        {
            get;
            set;
        }
    }
}
