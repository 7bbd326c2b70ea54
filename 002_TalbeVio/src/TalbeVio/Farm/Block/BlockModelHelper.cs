using System;
using System.Linq;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Farm.Block
{
    class BlockModelHelper
    {
        public const double SOM_A = 1;
        public const double SOM_B = 0.2;
        public const double SOM_XO = 0.5;
        public const double DENIT_A = 0.05;
        public const double DENIT_B = 0.8;
        public const double LEACH_B = 0.941;
        public const double LEACH_B_HIGH = 0.6;
        public const double OM_NP = 0.1;
        public const double OM_NS = 0.1;
        public const int STOVER_A = 10;
        public const int ROOTS_A = 10;
        public static void CreateRelativeYieldReportItem(TalbeVio.Farm.Block.ObjectModel.Pastoral.PastoralBlock block, Schema.RYNutrientBudgetLineType reportItem, Schema.SoilTestsType soilTest, TalbeVio.Nutrients.CompositeNutrient fertiliserAdded)
        {
            TalbeVio.Nutrients.CompositeNutrient ryNutrientFactor = new TalbeVio.Nutrients.CompositeNutrient();

            // Fills ryNutrientFactor with per-nutrient factors on a 0-1 scale; both it and the
            // overall value are scaled by 100 so the report shows percentages.
            double ryValue = TalbeVio.Model.PlantModel.CalculateRelativeYield((BaseBlock)block, fertiliserAdded, soilTest, ryNutrientFactor);

            ryNutrientFactor *= 100.0;

            reportItem.All = ((ryValue * 100.0).Round());
            NutrientBudgetReportHelper.PlusEquals(reportItem, ryNutrientFactor);
        }


        /// <summary>
        /// Returns 1 (no effect) unless animals graze the block; autumn pugging applies the block's
        /// factor in every month, winter pugging only from May to August.
        /// </summary>
        public static double CalculateDenitrificationPuggingFactorTime(BaseBlock block, Schema.MonthEnum month, Boolean isAnimalGrazing)
        {
            double puggingFilter = 1;
            if (isAnimalGrazing)
            {
                if (block.Soil.Drainage.PugOccurence == Schema.PugOccurenceEnum.Winterorrain) { puggingFilter = block.DenitrificationPuggingFactor; }
                else if (block.Soil.Drainage.PugOccurence == Schema.PugOccurenceEnum.Winter && (month == Schema.MonthEnum.May || month == Schema.MonthEnum.June || month == Schema.MonthEnum.July || month == Schema.MonthEnum.August)) { puggingFilter = block.DenitrificationPuggingFactor; }

            }
            return puggingFilter;
        }
        public static Boolean IsDairyOnBlock(BaseBlock block) {
            return block.EnterpriseManager.IsEnterpriseOnBlock<Enterprise.Dairy.DairyEnterprise>();
        }

        /// <summary>
        /// The base value depends on drainage class, and every class poorer than Moderately shares
        /// the lowest base; the result is clamped at zero.
        /// </summary>
        public static double GetSLI(Schema.DrainageClassEnum drainageClass, double drainage, double ascc) {
            double sli = 5.2051;
            if (drainageClass == TalbeVio.Schema.DrainageClassEnum.Well) sli = 5.2051;
            else if (drainageClass == TalbeVio.Schema.DrainageClassEnum.Moderatelywell) sli = 4.6151;
            else if (drainageClass > TalbeVio.Schema.DrainageClassEnum.Moderatelywell) sli = 4.0251;

            // Example: Well drained, drainage 300, ascc 20 gives 0.6 - 0.996 + 5.2051 + 1.3 =
            // 6.1091.
            return Math.Max((0.002 * drainage) + ((-0.0498 * ascc) + sli) + 1.3, 0);
        }

        /// <summary>
        /// Each array is in NutrientEnum order and is read through the indexer below; the last
        /// entry is 0 in every table.
        /// </summary>
        private static TalbeVio.Nutrients.CompositeNutrient _otherRootNutrientFactor = TalbeVio.Nutrients.CompositeNutrient.Create(new double[] { 1, 0.8, 1, 1, 0.4, 0.9, 1.2, 0 });
        private static TalbeVio.Nutrients.CompositeNutrient _seedRootNutrientFactor = TalbeVio.Nutrients.CompositeNutrient.Create(new double[] { 0.8, 0.9, 0.9, 0.8, 0.33, 0.9, 1.2, 0 });
        private static TalbeVio.Nutrients.CompositeNutrient _rootNutrientFactor = TalbeVio.Nutrients.CompositeNutrient.Create(new double[] { 1,0.8,1,1,0.4,0.9, 1.2,0});
        private static TalbeVio.Nutrients.CompositeNutrient _legumesRootNutrientFactor = TalbeVio.Nutrients.CompositeNutrient.Create(new double[] { 1, 1, 1, 0.8, 0.2, 0.5, 1.2, 0 });
        private static TalbeVio.Nutrients.CompositeNutrient _cerealsRootNutrientFactor = TalbeVio.Nutrients.CompositeNutrient.Create(new double[] { 0.8, 0.9, 0.9, 0.8, 0.33, 0.9, 1.2, 0 });

        public static double GetOtherRootNutrientFactor(TalbeVio.Schema.NutrientEnum nutrient) { return _otherRootNutrientFactor[nutrient].Value; }
        public static double GetSeedRootNutrientFactor(TalbeVio.Schema.NutrientEnum nutrient) { return _seedRootNutrientFactor[nutrient].Value; }
        public static double GetRootNutrientFactor(TalbeVio.Schema.NutrientEnum nutrient) { return _rootNutrientFactor[nutrient].Value; }
        public static double GetLegumesRootNutrientFactor(TalbeVio.Schema.NutrientEnum nutrient) { return _legumesRootNutrientFactor[nutrient].Value; }
        public static double GetCerealsRootNutrientFactor(TalbeVio.Schema.NutrientEnum nutrient) { return _cerealsRootNutrientFactor[nutrient].Value; }
        /// <summary>
        /// The factor grows linearly with kRate, e.g. kRate 100 gives (0.0075 + 0.005) *
        /// kLeachPotential = 0.0125 * kLeachPotential.
        /// </summary>
        public static double CalculatePotassiumLossFactor(TalbeVio.Farm.Block.Soil.SoilData soil, double kLeachPotential, double kRate, bool hasBorderDyke)
        {
            TalbeVio.Schema.ParentMaterialEnum parentMaterial = soil.Description.ParentMaterial;
            double potassiumLossFactor = (0.0075 + (0.00005 * kRate)) * kLeachPotential;
            // Only border-dyke blocks whose parent material is above the enum's first value get
            // the extra border leaching factor.
            if (hasBorderDyke && ((int)parentMaterial > 0))
            {
               potassiumLossFactor *= soil.GetParentMaterialBorderLeachingFactor();
            }
            return potassiumLossFactor;
        }
        /// <summary>
        /// Above 550 drainage a flatter curve, offset by 650 and scaled by 1.018337489, is used
        /// instead. The result is floored at DENIT_A, so zero drainage gives 0.05, not 0.
        /// </summary>
        public static double CalculateLeachingFactor(double totalDrainage)
        {
            double leachingFactor = 0;
            if (totalDrainage > 550)
            {
                leachingFactor = (1.6 - 1.6 * Math.Exp(-0.0008 * (totalDrainage + 650))) * 1.018337489;
            }
            else
            {
                leachingFactor = 1.6 - 1.6 * Math.Exp(-0.0018 * (totalDrainage));
            }

            return Math.Max(leachingFactor, TalbeVio.Farm.Block.BlockModelHelper.DENIT_A);
        }

        /// <summary>
        /// Twelve monthly shares of annual N fixation; they add up to 1.0.
        /// </summary>
        private static MonthDataDouble _proportionNFix = new MonthDataDouble(new double[] { 0.06, 0.05, 0.09, 0.09, 0.05, 0.04, 0.04, 0.1, 0.15, 0.13, 0.12, 0.08 });

        public static double GetProportionOfNitrogenFixation(TalbeVio.Schema.MonthEnum month) { return _proportionNFix[month]; }

    }
}
