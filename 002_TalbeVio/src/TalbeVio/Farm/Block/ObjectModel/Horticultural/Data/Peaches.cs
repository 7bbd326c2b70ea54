/*
 * Describes peach crops for the produce model. The constructor fills three twelve-value tables
 * through Element, sets fixed crop constants, and builds four eight-value composition arrays with
 * Create. The two overrides return a constant N uptake and a crop area that grows linearly with
 * fruit age.
 */
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
    internal class Peaches : Produce
    {
        public override HortSystemEnum TypeOfSystem => HortSystemEnum.Peaches;

        public Peaches()
        {
            // Each of these three tables holds twelve proportions, one per position, in the same
            // order.
            _coverDatabase = Element(new[] { 1.00, 1.00, 1.00, 0.96, 0.44, 0.17, 0.16, 0.18, 0.28, 0.67, 0.98, 1.00 });
            _nReleaseDatabase = Element(new[] { 0.09, 0.06, 0.06, 0.04, 0.04, 0.07, 0.09, 0.11, 0.11, 0.12, 0.12, 0.10 });
            _nPropUpTakeDatabase = Element(new[] { 0.15, 0.10, 0.09, 0.07, 0.03, 0.00, 0.00, 0.00, 0.00, 0.18, 0.23, 0.15 });
            EmbodiedChemicalSpray = 339;
            WgtPerUnit = 1000;
            TypicalYield = 20.0;
            Prunings = 6825;
            Leafdrop = 3175;
            Framesize = 10000;
            TimeMat = 10;
            DMcontent = 0.123;
            ProductUnits = HortProductYieldEnum.tonnespicked;
            // Frame and Pruned get identical values, and each of the four arrays has eight
            // entries.
            Products = new[] { 0.908, 0.097, 1.596, 0.14, 0.041, 0.057, 0.03, 0.00 }.Create();
            Frame = new[] { 1.4, 0.13, 0.51, 0.13, 0.48, 0.26, 0.02, 0.00 }.Create();
            Pruned = new[] { 1.4, 0.13, 0.51, 0.13, 0.48, 0.26, 0.02, 0.00 }.Create();
            Leaves = new[] { 4.0, 0.2, 1.5, 0.3, 2.35, 0.7, 0.02, 0.00 }.Create();
        }

        public override double GetNUpTake()
        {
            return 0.034;
        }

        /// <summary>
        /// The result is age divided by 5, so age 2 gives 0.4 and age 5 gives 1.0. Nothing caps it,
        /// so age 10 gives 2.0.
        /// </summary>
        public override double GetCropAreaNoTreeCoverage(double ageOfFruit)
        {
            return ageOfFruit / 5;
        }


    }
}
