/*
 * Tracks nutrient amounts in four pasture parts (top, residue, root and product), each holding
 * current amounts and caps for each nutrient. SetupPasture must run first, to set starting amounts
 * and caps from yields and percentage concentrations. ApplyPastureUptake then adds one period's
 * uptake to top, residue and root and records the period total, which GetUptake reads back.
 * GetTotalUptake sums the current amounts of all four parts. ClearResiduals empties the residue
 * but keeps its cap.
 */
using System;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Calculations for Nutrient amounts in pasture Top, Residual, Root and Product
    /// </summary>
    internal class PastureNutrients
    {
        /// <summary>
        /// Fixed yield used only to size the Top caps in SetupPasture.
        /// </summary>
        public double MaxYield
        {
            get
            {
                return 5000.0;
            }
        }

        /// <summary>
        /// Nutrient info in the top
        /// </summary>
        public PastureElement Top
        {
            get;
            private set;
        }

        /// <summary>
        /// Nutrient info in the residue
        /// </summary>
        public PastureElement Residue
        {
            get;
            private set;
        }

        /// <summary>
        /// Nutrient info in the root
        /// </summary>
        public PastureElement Root
        {
            get;
            private set;
        }

        /// <summary>
        /// Nutrient info in the product
        /// </summary>
        public PastureElement Product
        {
            get;
            private set;
        }

        private CompositeNutrient _monthlyUptake = new CompositeNutrient();
        public PastureNutrients()
        {
            Top = new PastureElement();
            Residue = new PastureElement();
            Root = new PastureElement();
            Product = new PastureElement();
        }

        public void SetupPasture(double topYield, double residueYield, CompositeNutrient plantNutrients)
        {
            double plantNutrientConcentration = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Concentrations arrive as percentages. For example, 3.5 becomes 0.035, so a top
                // yield of 2000 gives Top 70 and a Top cap of 5000 × 0.035 = 175.
                plantNutrientConcentration = (plantNutrients[nutrient].Value) / 100.0;   //Safe Because all non-null values have been set in cuttings
                Top.Nutrients[nutrient].Value = topYield * plantNutrientConcentration;
                Top.MaxNutrients[nutrient].Value = MaxYield * plantNutrientConcentration;
                Residue.Nutrients[nutrient].Value = residueYield * plantNutrientConcentration;
                // The residue cap is its starting amount, so later uptake can only bring the
                // residue back toward what it held at setup.
                Residue.MaxNutrients[nutrient].Value = Residue.Nutrients[nutrient].Value;
                Root.Nutrients[nutrient].Value = 0.0;
                // Root starts empty, and its cap is 6000 × concentration × a nutrient-specific
                // factor from BlockModelHelper.
                Root.MaxNutrients[nutrient].Value = 6000.0 * plantNutrientConcentration * BlockModelHelper.GetOtherRootNutrientFactor(nutrient);
                Product.Nutrients[nutrient].Value = 0.0; ;
                Product.MaxNutrients[nutrient].Value = 0.0;
            }
        }

        public void ApplyPastureUptake(double yield, double nitrogenConcentration, CompositeNutrient nutrientConcentration, double changeInResiduals)
        {
            double topUptake = 0;
            double residualUptake = 0;
            double rootUptake = 0;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Nitrogen uses the separate nitrogenConcentration argument, and every other
                // nutrient uses nutrientConcentration; both are percentages.
                if (nutrient == NutrientEnum.N)
                {
                    topUptake = yield * nitrogenConcentration / 100.0;
                }
                else
                {
                    topUptake = yield * nutrientConcentration[nutrient].Value / 100.0;
                }

                // Below 1, residue and root move toward that fraction of their caps, and the
                // uptake can be negative. For example, residue cap 70, current 60 and change 0.8
                // give 56 − 60 = −4. At 1 or above, residue is unchanged and root takes 30% of top
                // uptake, so a top uptake of 10 gives 3.
                if (changeInResiduals < 1.0)
                {
                    residualUptake = Residue.MaxNutrients[nutrient].Value * changeInResiduals - Residue.Nutrients[nutrient].Value;
                    rootUptake = Root.MaxNutrients[nutrient].Value * changeInResiduals - Root.Nutrients[nutrient].Value;
                }
                else
                {
                    residualUptake = 0.0;
                    rootUptake = topUptake * 0.3;
                }

                // This overwrites rather than adds, so GetUptake reports only the latest call.
                _monthlyUptake[nutrient].Value = topUptake + rootUptake + residualUptake;
                Top.Nutrients[nutrient].Value += topUptake;
                Residue.Nutrients[nutrient].Value += residualUptake;
                Root.Nutrients[nutrient].Value += rootUptake;
                // Root.Uptake likewise keeps only the latest call's root uptake, while
                // Root.Nutrients accumulates.
                Root.Uptake[nutrient].Value = rootUptake;

            }
        }

        /// <summary>
        /// Pasture uptake for month.
        /// </summary>
        /// <param name="nutrient"></param>
        /// <returns></returns>
        public double GetUptake(NutrientEnum nutrient)
        {
            return _monthlyUptake[nutrient].Value;
        }

        public double GetTotalUptake(NutrientEnum nutrient)
        {
            // This class sets Product to zero in SetupPasture and never adds to it, so the total
            // here comes from top, root and residue.
            return Top.Nutrients[nutrient].Value + Root.Nutrients[nutrient].Value + Product.Nutrients[nutrient].Value + Residue.Nutrients[nutrient].Value;
        }

        public void ClearResiduals()
        {
            Residue.Yield = 0;
            // MaxNutrients is kept, so a later ApplyPastureUptake with changeInResiduals below 1
            // rebuilds the residue from zero toward the old cap.
            Residue.Nutrients.Zero();
        }
    }
}
