/*
 * Holds a block's fertiliser, effluent and relative-yield nutrient sets. Each getter hands its
 * backing field by reference to CompositeNutrient.InstanceOf for the instance it returns.
 */
using TalbeVio.Nutrients;
namespace TalbeVio.Farm.Block.ObjectModel.Pastoral
{
    internal class BlockMaintenanceBudget
    {
        private CompositeNutrient _fertiliser;
        public CompositeNutrient Fertiliser
        {
            get { return CompositeNutrient.InstanceOf(ref _fertiliser); }
        }

        private CompositeNutrient _effluent;
        /// <summary>
        /// Backed by _effluent.
        /// </summary>
        public CompositeNutrient NoEffluent
        {
            get { return CompositeNutrient.InstanceOf(ref _effluent); }
        }

        private CompositeNutrient _relativeYield;
        public CompositeNutrient RelativeYield
        {
            get { return CompositeNutrient.InstanceOf(ref _relativeYield); }
        }
    }
}
