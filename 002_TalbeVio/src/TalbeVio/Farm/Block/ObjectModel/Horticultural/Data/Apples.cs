/*
 * Supplies the apple crop's fixed parameters to the horticultural model. The constructor fills the
 * inherited tables and scalars that the Produce base reads. The overrides return constant uptake,
 * coverage and soil-test values. Nothing here depends on outside state except the fruit age passed
 * to the coverage method.
 */
using TalbeVio.Nutrients;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
    internal class Apples : Produce
    {
        public override Schema.HortSystemEnum TypeOfSystem
        {
            get { return Schema.HortSystemEnum.Apples; }
        }

        public Apples()
        {
            // Each of these three tables holds twelve entries converted by Element, whereas the
            // eight-value nutrient arrays below go through CompositeNutrient.Create.
            _coverDatabase = Element
                (new double[] { 1.00, 1.00, 0.97, 0.80, 0.40, 0.30, 0.15, 0.24, 0.45, 0.80, 1.00, 1.00 });
            _nReleaseDatabase = Element
                (new double[] { 0.08, 0.06, 0.05, 0.04, 0.06, 0.08, 0.10, 0.11, 0.11, 0.11, 0.11, 0.09 });
            _nPropUpTakeDatabase = Element
                (new double[] { 0.19, 0.11, 0.09, 0.06, 0.00, 0.00, 0.00, 0.00, 0.00, 0.21, 0.17, 0.16 });

            EmbodiedChemicalSpray = 267.00d;
            WgtPerUnit = 1000;
            TypicalYield = 90;
            Prunings = 4860;
            Leafdrop = 6140;
            Framesize = 30000;
            TimeMat = 10;
            DMcontent = 0.161;
            ProductUnits = Schema.HortProductYieldEnum.trayssold;

            Products = CompositeNutrient.Create
                (new double[] { 0.189, 0.044, 0.716, 0.004, 0.044, 0.031, 0.03, 0 });
            Frame = CompositeNutrient.Create
                (new double[] { 0.75, 0.1, 0.43, 0.12, 0.29, 0.11, 0.02, 0 });
            Pruned = CompositeNutrient.Create
                (new double[] { 0.75, 0.1, 0.43, 0.12, 0.29, 0.11, 0.02, 0 });
            Leaves = 
                CompositeNutrient.Create(new double[8] { 2.14, 0.17, 1.28, 0.28, 1.41, 0.30, 0.02, 0 });
        }

        public override double GetNUpTake()
        {
            return 35.0/1000.0;
        }

        /// <summary>
        /// Grows linearly with age and has no upper bound: age 2.5 gives 0.5, age 5 gives 1.0 and
        /// age 10 gives 2.0.
        /// </summary>
        public override double GetCropAreaNoTreeCoverage(double ageOfFruit)
        {
            return ageOfFruit/5.0;
        }

        public override CompositeNutrient GetSoilTestValues()
        {
            return CompositeNutrient.Create(0.0, 57.0, 12.0, 0.0, 12.0, 35.0, 0.0, 0.0);
        }
    }
}
