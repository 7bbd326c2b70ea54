/*
 * Defines grapes as a Produce type. The constructor fills the tables, yield figures, prunings,
 * leaf drop and nutrient compositions that the base class works from. Two overrides supply a fixed
 * nitrogen uptake and an area figure that grows linearly with age.
 */
using TalbeVio.Schema;
using TalbeVio.Nutrients;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
    class Grapes : Produce
    {
        public override HortSystemEnum TypeOfSystem { get { return HortSystemEnum.Grapes; } }

        public Grapes()
        {
            _coverDatabase = Element(
                  new double[] { 0.77, 0.76, 0.71, 0.6, 0.09, 0.06, 0.05, 0.06, 0.09, 0.18, 0.52, 0.71 });

            _nReleaseDatabase = Element(
                  new double[] { 0.08, 0.06, 0.05, 0.04, 0.05, 0.08, 0.1, 0.11, 0.11, 0.12, 0.11, 0.1 });

            _nPropUpTakeDatabase = Element(
                  new double[] { 0.14, 0.1, 0.09, 0.08, 0, 0, 0, 0, 0, 0.14, 0.26, 0.18 });

            EmbodiedChemicalSpray = 82;
            WgtPerUnit = 1000;
            TypicalYield = 10.0;
            Prunings = 6450;
            Leafdrop = 3883;
            Framesize = 10000;
            TimeMat = 6.0;
            DMcontent = 0.187;

            ProductUnits = HortProductYieldEnum.tonnespicked;

            // Each composition takes eight values in the same positional order. Frame and Pruned
            // are given identical values, so editing one without the other makes them differ.
            Products = CompositeNutrient.Create(new double[] { 0.539, 0.053, 1.021, 0.14, 0.075, 0.027, 0.011, 0.0 });
            Frame = CompositeNutrient.Create(new double[] { 0.31, 0.2, 0.65, 0.14, 0.39, 0.19, 0.1, 0.0 });
            Pruned = CompositeNutrient.Create(new double[] { 0.31, 0.2, 0.65, 0.14, 0.39, 0.19, 0.1, 0.0 });
            Leaves = CompositeNutrient.Create(new double[] { 0.89, 0.32, 1.94, 0.32, 1.87, 0.5, 0.1, 0.0 }); 
        }



        public override double GetNUpTake()
        {
            // This is a constant that does not depend on yield, age or any field set in the
            // constructor.
            return 0.066;
        }

        /// <summary>
        /// The result grows linearly with age and has no cap: age 2 gives 0.4, age 5 gives 1.0 and
        /// age 10 gives 2.0.
        /// </summary>
        public override double GetCropAreaNoTreeCoverage(double ageOfFruit)
        {
            return ageOfFruit / 5.0;
        }
    }
}
