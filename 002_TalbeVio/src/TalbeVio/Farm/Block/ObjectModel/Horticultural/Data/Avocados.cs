/*
 * Fills the Produce base with fixed avocado figures: twelve-value cover, nitrogen-release and
 * uptake arrays passed through Element, yield and biomass constants, and eight-value nutrient
 * composites for fruit, frame, prunings and leaves. Everything is set in the constructor, so an
 * instance is complete once built, and the two overrides answer from constants or fruit age alone.
 */
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
    internal class Avocados : Produce
    {
        public override HortSystemEnum TypeOfSystem
        {
            get { return HortSystemEnum.Avocados; }
        }

        public Avocados()
        {
            _coverDatabase = Element(new double[] { 0.96, 0.96, 0.94, 0.91, 0.86, 0.65, 0.6, 0.61, 0.64, 0.74, 0.85, 0.93 });
            // These twelve values already total 1.0, so unlike the uptake array below they are not
            // passed through ToShares.
            _nReleaseDatabase = Element(new double[] { 0.1, 0.07, 0.07, 0.05, 0.04, 0.03, 0.06, 0.1, 0.11, 0.13, 0.13, 0.11 });
            // Monthly shares of nitrogen uptake. These are scaled to sum to 1.0, with the peak late in the
            // array (0.21, 0.2).
            _nPropUpTakeDatabase = Element(ToShares(new double[] { 0.15, 0.14, 0.11, 0.07, 0.03, 0.01, 0.01, 0.02, 0.06, 0.14, 0.21, 0.2 }));
            

            EmbodiedChemicalSpray = 232; // kgCO2e.ha.yr
            WgtPerUnit = 1000; //g/fruit
            TypicalYield = 36; //T/FreshHa 
            Prunings = 10282; // kgDM/ha
            Leafdrop = 2173; // kgDM/ha
            // Pruned repeats the Frame composition value for value, so the frame and pruned
            // material share one nutrient make-up.
            Framesize = 106000; //m2/Fruit
            TimeMat = 30; //years
            DMcontent = 0.257; //proportion dm in fruit 
            ProductUnits = HortProductYieldEnum.tonnespicked;

            // Each composite takes eight values in a fixed order, and the last is zero in all
            // four.
            Products =
                TalbeVio.Nutrients.CompositeNutrient.Create(new double[]
                                                                      {
                                                                          1.231, 0.159, 2.328, 0.955, 0.043, 0.152,
                                                                          0.039, 0
                                                                      });

            Frame =
                TalbeVio.Nutrients.CompositeNutrient.Create(new double[]
                                                                      {
                                                                          0.77, 0.09, 0.41, 0.15, 0.36, 0.17, 0.02,
                                                                          0
                                                                      });

            Pruned =
                TalbeVio.Nutrients.CompositeNutrient.Create(new double[]
                                                                      {
                                                                          0.77, 0.09, 0.41, 0.15, 0.36, 0.17, 0.02,
                                                                          0
                                                                      });

            Leaves =
                TalbeVio.Nutrients.CompositeNutrient.Create(new double[]
                                                                      {
                                                                          2.19, 0.14, 1.22, 0.35, 1.73, 0.45, 0.02,
                                                                          0
                                                                      });
        }

        /// <summary>
        /// Divides each value by the array total, so the result keeps the input's proportions but
        /// sums to 1; an empty array returns an empty array.
        /// </summary>
        private static double[] ToShares(double[] values)
        {
            double total = values.Sum();
            return values.Select(v => v / total).ToArray();
        }

        public override double GetNUpTake()
        {
            return 0.075;
        }

        public override double GetCropAreaNoTreeCoverage(double ageOfFruit)
        {
            // Grows linearly with age and is not capped, so age 7 gives 0.5, age 14 gives 1.0 and
            // age 28 gives 2.0.
            return ageOfFruit / 14.0;
        }
    }
}
