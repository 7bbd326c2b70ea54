/*
 * Holds a pasture's yield, its maximum yield, and three nutrient sets (current, maximum and
 * uptake). The constructor creates all three sets, and their setters are private, so callers
 * change their contents but never replace or null them.
 */
using TalbeVio.Nutrients;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    internal class PastureElement
    {
        public double Yield { get; set; }
        public double MaxYield { get; set; }

        public CompositeNutrient Nutrients { get; private set; }
        public CompositeNutrient MaxNutrients { get; private set; }
        public CompositeNutrient Uptake { get; private set; }

        public PastureElement()
        {
            Nutrients = new CompositeNutrient();
            MaxNutrients = new CompositeNutrient();
            Uptake = new CompositeNutrient();
        }
    }
}
