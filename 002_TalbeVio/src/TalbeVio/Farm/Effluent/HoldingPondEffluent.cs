/*
 * Splits one nutrient amount reaching a livestock holding pond into sludge and liquid fractions.
 * CalculateEffluentMovement applies nitrogen losses, adds unutilised feed, and picks a sludge
 * ratio based on how the pond is sprayed. It leaves the two shares in PondSludge and Liquid. The
 * static ratio tables are shared by all instances and are indexed by nutrient.
 */
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using TalbeVio.Model;

namespace TalbeVio.Farm.Effluent
{
    internal class HoldingPondEffluent
    {
        private LivestockEnterprise _enterprise;
        private EffluentDistribution _effluent;

        /// <summary>
        /// Other is 0, so an unset Sprayed uses the long ratio.
        /// </summary>
        public enum SprayMethod
        {
            Regularly = 1,
            StirredAndSprayedRegularly = 2,
            Other = 0,
        }

        public SprayMethod Sprayed { get; set; }

        public double PondSludge { get; private set; }

        public double Liquid { get; private set; }

        public HoldingPondEffluent(LivestockEnterprise enterprise, EffluentDistribution effluent)
        {
            _enterprise = enterprise;
            _effluent = effluent;
        }
       
        public void CalculateEffluentMovement(NutrientEnum nutrient, double nutrientApplied, double unutilisedFeed )
        {
            double total = nutrientApplied;
            if (nutrient == NutrientEnum.N)
            {
                // Only nitrogen loses an atmospheric share before the split.
                total = EffluentDistributionModel.CalculateNitrogenLossOff(_enterprise, NitrogenLossAtmosphericStructureEnum.LHoldingPond, total);
            }
            total += unutilisedFeed;
            unutilisedFeed = 0;
            if (Sprayed == SprayMethod.Regularly)
            {
                PondSludge = total* GetSludgeShortRatio(nutrient);
            }
            else if(Sprayed== SprayMethod.StirredAndSprayedRegularly)
            {
                // A tenth of the short ratio: a ratio of 0.3 and a total of 100 gives a sludge of
                // 3 and a liquid of 97.
                PondSludge = total * GetSludgeShortRatio(nutrient) * 0.1;
            }
            else
            {
                PondSludge = total * GetSludgeLongRatio(nutrient);
            }
            
            // Liquid is taken before the sludge nitrogen loss below, so that loss lowers only
            // PondSludge.
            Liquid =  total - PondSludge;

            if (nutrient == NutrientEnum.N)
            {
                PondSludge = EffluentDistributionModel.CalculateNitrogenLossOff(_enterprise, NitrogenLossAtmosphericStructureEnum.Lsludge, PondSludge);
            }
            
        }

        /// <summary>
        /// Per-nutrient sludge fractions, read through the nutrient indexer.
        /// </summary>
        private static CompositeNutrient _sludgeLongRatio = CompositeNutrient.Create(new double[] { 0.3, 0.7, 0.1, 0.5, 0.95, 0.85, 0.35, 0.56 });
        
        private static CompositeNutrient _sludgeShortRatio = CompositeNutrient.Create(new double[] { 0.1, 0.3, 0.033, 0.165, 0.31, 0.28, 0.12, 0.23 });

        public static double GetSludgeLongRatio(NutrientEnum nutrient)
        {
            return _sludgeLongRatio[nutrient].Value;
        }

        public static double GetSludgeShortRatio(NutrientEnum nutrient)
        {
            return _sludgeShortRatio[nutrient].Value;
        }

    }
}
