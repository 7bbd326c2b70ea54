/*
 * Works out pasture nutrient concentrations and the nutrient-limited relative yield for a block
 * from soil, fertiliser, irrigation, effluent and soluble nutrient amounts.
 * GetNutrientMaintenanceConcentration covers P, S, K and Mg. GetNutrientConcentration fills a
 * CompositeNutrient for every nutrient and also writes monthly nitrogen values into the caller's
 * nConcentration. CalculateRelativeYield multiplies per-nutrient response curves together. Each
 * nutrient has a private calculator that returns a fixed figure for Lucerne and a formula for
 * other pasture types; the only shared state is the static seasonal nitrogen table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Model
{
    internal class PlantModel
    {
        #region Nutrient Concentration
        
        /// <summary>
        /// Monthly multipliers for the clover base factor in CalculateNitrogenConcentration; the
        /// twelve values average about 0.999, so they shift nitrogen between months rather than
        /// raising the annual level.
        /// </summary>
        static readonly MonthDataDouble NitrogenConcentrationSeasonal = new MonthDataDouble(
            1.05, 1.1, 1.05, 0.91, 0.9, 0.93, 0.98, 0.95, 1.06, 0.99, 1.01, 1.06);

        /// <summary>
        /// Returns 0 for any nutrient other than P, S, K or Mg, and it skips the 10% reduction that
        /// GetNutrientConcentration applies. Here the K applied for the Mg calculation is
        /// fertiliser plus irrigation plus 88% of liquid effluent K, with no soil K, while the K
        /// calculation itself adds soil K.
        /// </summary>
        public static double GetNutrientMaintenanceConcentration(Farm.Block.BaseBlock block, CompositeNutrient soilNutrients, NutrientEnum nutrient, CompositeNutrient lime, int capitalYears)
        {
            var budget = block.Budget;

            if (nutrient == NutrientEnum.P)
            {
                return CalculatePhospherousConcentration(block.TypeOfPastureApplied, soilNutrients[NutrientEnum.P].Value + budget.FertiliserNutrients[NutrientEnum.P].Value);
            } 

            if (nutrient == NutrientEnum.S)
            {
                return CalculateSulphurConcentration(block.TypeOfPastureApplied, block.Soil, block.GetCurrentProfileDrainageClass(), budget.TotalDrainage, budget.FertiliserNutrients[NutrientEnum.S].Value);
            } 

            if (nutrient == NutrientEnum.K)
            {
                var am = budget.FertiliserNutrients[nutrient].Value + soilNutrients[NutrientEnum.K].Value + budget.IrrigationIn[nutrient].Value;
                return CalculatePotassiumConcentration(block.TypeOfPastureApplied, am); 
            }
            
            if (nutrient == NutrientEnum.Mg)
            {
                var magnesiumSoil = soilNutrients[NutrientEnum.Mg].Value + budget.FertiliserNutrients[NutrientEnum.Mg].Value + budget.IrrigationIn[nutrient].Value;
                var kApplied = budget.FertiliserNutrients[NutrientEnum.K].Value + budget.IrrigationIn[NutrientEnum.K].Value + budget.EffluentLiquid[NutrientEnum.K].Value * 0.88;
                return CalculateMagnesiumConcentration(block.TypeOfPastureApplied, block.Soil, kApplied, magnesiumSoil, lime, capitalYears);
            }

            return 0;
        }

        /// <summary>
        /// The kApplied sum of fertiliser, soil and soluble K feeds the K, Mg and Na calculators,
        /// so a change to it moves all three. Nitrogen is computed last because it also overwrites
        /// the caller's monthly nConcentration.
        /// </summary>
        public static CompositeNutrient GetNutrientConcentration(Farm.Block.BaseBlock block, double pastureNitrogenConcentration, CompositeNutrient fertiliserNutrients, CompositeNutrient soilNutrients,
                                                                 double clover, EnterpriseOnBlockManagement animals, MonthDataDouble inOrganicNitrogen,
                                                                 MonthDataDouble soilMoisture, double sumFC, ref MonthDataDouble nConcentration, DrainageClassEnum drainage,
                                                                 CompositeNutrient solubleNutrients, CompositeNutrient lime, int capitalYears)
        {
            var concentrations = new CompositeNutrient();
            var budget = block.Budget;
            
            concentrations[NutrientEnum.P].Value = CalculatePhospherousConcentration(block.TypeOfPastureApplied, soilNutrients[NutrientEnum.P].Value + fertiliserNutrients[NutrientEnum.P].Value);

            var kApplied = fertiliserNutrients[NutrientEnum.K].Value + soilNutrients[NutrientEnum.K].Value + solubleNutrients[NutrientEnum.K].Value;
            concentrations[NutrientEnum.K].Value = CalculatePotassiumConcentration(block.TypeOfPastureApplied, kApplied);

            // The block's total drainage is rounded before use here, while
            // GetNutrientMaintenanceConcentration passes it unrounded, so the two paths can give
            // slightly different S values.
            concentrations[NutrientEnum.S].Value = CalculateSulphurConcentration(block.TypeOfPastureApplied, block.Soil, drainage, budget.TotalDrainage.Round(), fertiliserNutrients[NutrientEnum.S].Value);

            concentrations[NutrientEnum.Ca].Value = CalculateCalciumConcentration(block.TypeOfPastureApplied, clover, soilNutrients[NutrientEnum.Ca].Value);

            var magnesiumSoil = soilNutrients[NutrientEnum.Mg].Value + fertiliserNutrients[NutrientEnum.Mg].Value + solubleNutrients[NutrientEnum.Mg].Value;
            
            concentrations[NutrientEnum.Mg].Value = CalculateMagnesiumConcentration(block.TypeOfPastureApplied, block.Soil, kApplied, magnesiumSoil, lime, capitalYears);

            concentrations[NutrientEnum.Na].Value = CalculateSodiumConcentation(block.TypeOfPastureApplied, block.Soil.Description.SoilGroup, kApplied, soilNutrients[NutrientEnum.Na].Value);
            
            // CalculateAcidityConcentration divides by 1000, so this makes the net scale one tenth
            // of the raw acidity, e.g. raw 0.755 becomes 0.0755.
            concentrations[NutrientEnum.H].Value = CalculateAcidityConcentration(block.TypeOfPastureApplied, fertiliserNutrients[NutrientEnum.N].Value, clover) * 100;

            concentrations[NutrientEnum.N].Value = CalculateNitrogenConcentration(block, pastureNitrogenConcentration, animals, soilMoisture, sumFC, inOrganicNitrogen, nConcentration);

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Both Lucerne tests are the same, so the test amounts to pasture other than
                // Lucerne: every nutrient except N and H is then cut by 10%, e.g. P 0.2 becomes
                // 0.18. Lucerne keeps its fixed values.
                if (block.TypeOfPastureApplied != PastureTypeEnum.Lucerne 
                    && block.TypeOfPastureApplied != PastureTypeEnum.Lucerne
                    && nutrient != NutrientEnum.N
                    && nutrient != NutrientEnum.H)
                {
                    concentrations[nutrient].Value *= 0.9;
                } 
            }

            return concentrations;
        }

        /// <summary>
        /// Chooses one of three paths: a positive supplied concentration is used for every month,
        /// Lucerne gets 3.5 for every month, and any other pasture gets a monthly formula. In each
        /// path the months are written into nConcentration and the return value is the mean of the
        /// twelve months.
        /// </summary>
        private static double CalculateNitrogenConcentration(Farm.Block.BaseBlock block, double pastureNitrogenConcentration, EnterpriseOnBlockManagement animals, MonthDataDouble soilMoistureByMonth,
                                                             double totalSoilMoisture, MonthDataDouble inOrganicApplied, MonthDataDouble nConcentration)
        {
            if (pastureNitrogenConcentration > 0)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    nConcentration[month] = pastureNitrogenConcentration;
                }

                return pastureNitrogenConcentration;
            }

            if (block.TypeOfPastureApplied == PastureTypeEnum.Lucerne)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    nConcentration[month] = 3.5;
                }

                return 3.5;
            }

            var cloverBaseFactor = GetCloverBaseFactor(block, animals);

            MonthEnum[] monthReduceSoilTempAffect = {
                                      MonthEnum.December, MonthEnum.January,
                                      MonthEnum.February, MonthEnum.March
                                  };

            MonthEnum[] monthReduceSoilTempAffectBecauseOfFertiliseApplied = {
                                      MonthEnum.November, MonthEnum.December,
                                      MonthEnum.January, MonthEnum.February,
                                      MonthEnum.March, MonthEnum.April
                                  };

            var sumInOrganic = inOrganicApplied.Sum();
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                
                // Browntop and tussock always get −0.4, paspalum only in December–March and kikuyu
                // only in November–April; other pastures get 0. Because tfactor takes the largest
                // of the three factors, −0.4 only counts when it is above both the moisture factor
                // and the slope correction.
                double conditionalFactor = 0;
                if (block.TypeOfPastureApplied == PastureTypeEnum.Browntop)
                {
                    conditionalFactor = -0.4;
                }
                else if (block.TypeOfPastureApplied == PastureTypeEnum.Unimprovedtussockgrasslands)
                {
                    conditionalFactor = -0.4;
                }
                else if (block.TypeOfPastureApplied == PastureTypeEnum.SummerC4paspalumpastures)
                {
                    if (monthReduceSoilTempAffect.ToLookup(p => p).Contains(month))
                    {
                        conditionalFactor = -0.4;
                    }
                }
                else if (block.TypeOfPastureApplied == PastureTypeEnum.C4Kikuyupastures)
                {
                    if (monthReduceSoilTempAffectBecauseOfFertiliseApplied.ToLookup(p => p).Contains(month))
                    {
                        conditionalFactor = -0.4;
                    }
                }

                // The share of total soil moisture missing this month: 60 out of 100 gives 0.4,
                // which is later subtracted. A zero total makes this an infinite or NaN double.
                var moistureFactor = 1 - soilMoistureByMonth[month] / totalSoilMoisture;
                var slopeCorrection = SlopeData.GetNitrogenCorrection(block.Topography);
                var tfactor = Math.Max(conditionalFactor, moistureFactor);
                tfactor = Math.Max(tfactor, slopeCorrection);

                var monthBefore = MonthEnumEnumerator.Previous(month);
                double factorOrganicNApplied;
                // Inorganic N applied in the previous month adds up to 0.22: anything above 10
                // gives the cap, and 5 gives 0.22 × 5 / 10 = 0.11.
                if (inOrganicApplied[monthBefore] > 10)
                {
                    factorOrganicNApplied = 0.22;
                }
                else
                {
                    factorOrganicNApplied = 0.22 * inOrganicApplied[monthBefore] / 10;
                }

                double fertiliserFactor;
                // Depends only on the annual total, so it adds the same amount to every month: 150
                // gives (150 − 100) × 0.001 = 0.05, and 100 or less adds nothing.
                if (sumInOrganic > 100)
                {
                    fertiliserFactor = (sumInOrganic - 100) * 0.001;
                }
                else
                {
                    fertiliserFactor = 0;
                }

                // Example: clover base 3.3 × seasonal 1.05 = 3.465, minus tfactor 0.4, plus 0.11
                // and 0.05, gives 3.225.
                nConcentration[month] = cloverBaseFactor * NitrogenConcentrationSeasonal[month] - tfactor + factorOrganicNApplied + fertiliserFactor;
            }

            // Monthly Mean Nitrogen Concentration
            return nConcentration.Sum(p => p.Value) / 12.0;
        }
        
        /// <summary>
        /// Starts at 3.3 and is replaced by the clover base factor of the first animal whose
        /// rounded share of consumed pasture is above 50. A block with Merino then loses 0.4, and
        /// the region's nitrogen correction is added last.
        /// </summary>
        private static double GetCloverBaseFactor(Farm.Block.BaseBlock block, IEnumerable<EnterpriseOnBlock> animals)
        {
            // Get the clover type for the animal consuming the highest propotion of pasture from the block.

            var cloverBaseFactor = 3.3;

            foreach (var animal in animals)
            {
                // The above-50 test uses the value as rounded by Utils.SpecialDelphiRound, not the
                // raw percentage.
                var percentConsumed = Utils.SpecialDelphiRound(animal.PercentageOfPastureConsumed);

                if (percentConsumed > 50)
                {
                    cloverBaseFactor = animal.CloverBaseFactor;
                    break;
                }
            }

            if (block.FarmManager.BlockHasMerino(block))
            {
                cloverBaseFactor -= 0.4;
            }

            // regional correction
            cloverBaseFactor += block.Region.GetNitrogenConcentration();

            return cloverBaseFactor;
        }

        /// <summary>
        /// Rises from 0 toward a limit of 0.5 as the P amount grows; 100 gives 0.5 × (1 − e^−0.4) ≈
        /// 0.165.
        /// </summary>
        private static double CalculatePhospherousConcentration(PastureTypeEnum pasture, double pConcentration)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 0.25;
            }

            // If it's pasture
            return 0.005 * (1 - Math.Exp(-0.004 * pConcentration)) * 100;
        }

        /// <summary>
        /// Ranges from 1 at zero K toward 3.5; about 120.4 units of K gives the halfway value,
        /// 2.25.
        /// </summary>
        private static double CalculatePotassiumConcentration(PastureTypeEnum pasture, double kConcentration)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 1.8;
            }

            // If it's pasture
            return (1 + 2.5 * (1 - Math.Exp(-0.005756463 * kConcentration)));
        }

        /// <summary>
        /// Any soil group other than Sand uses the fine-textured slope coefficient. The rate term
        /// shrinks as the leaching index grows, through its logarithm, so the index must be
        /// positive for Math.Log to give a finite value.
        /// </summary>
        private static double CalculateSulphurConcentration(PastureTypeEnum pasture, SoilData soil, DrainageClassEnum drainageClass, double totalDrainage, double sulpharRate)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 0.23;
            }

            var sliConcentraion = BlockModelHelper.GetSLI(drainageClass, totalDrainage, soil.AnionStorageCapcity);
            var peSo = soil.GetPESo();

            double slopeCoefficient;
            if (soil.Description.SoilGroup == SoilGroupEnum.Sand)
            {
                slopeCoefficient = 0.0076 * peSo + 0.0644;
            }
            else
            {
                // Fine Textured
                slopeCoefficient = 0.0106 * peSo + 0.0894;
            }

            var interceptCoefficient = -0.0004 * Math.Log(sliConcentraion) + 0.0015;

            return slopeCoefficient + interceptCoefficient * sulpharRate;
        }

        /// <summary>
        /// Clover is used as a fraction from 0 to 1: at 0 only the grass curve a counts, at 1 only
        /// the clover curve b, and 0.3 gives 0.7a + 0.3b.
        /// </summary>
        private static double CalculateCalciumConcentration(PastureTypeEnum pasture, double clover, double caConcentration)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 0.8;
            }

            // If it's pasture
            var a = 0.0643 * Math.Pow(caConcentration, 0.2884);
            var b = 0.1065 * Math.Pow(caConcentration, 0.3157);

            return a * (1 - clover) + b * clover;
        }

        /// <summary>
        /// Base concentration runs from 0.05 at zero soil Mg toward 0.33 and is multiplied by a K
        /// suppression factor, e.g. 100 K gives e^−0.084 ≈ 0.919. Lime changes the result only when
        /// capitalYears is 5 or less.
        /// </summary>
        private static double CalculateMagnesiumConcentration(PastureTypeEnum pasture, SoilData soil, double kAdded, double mgSoil, CompositeNutrient lime, int capitalYears)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 1.5;
            }

            // If it's pasture
            var limeFactor = 1.0;
            var limeMg = lime[NutrientEnum.Mg].Value;
            var limeCa = lime[NutrientEnum.Ca].Value;

            if (capitalYears <= 5)
            {
                // True when lime Mg is above 10. With 1000 lime Ca, the factor is 1 + 0.04 × 1 ×
                // 2.5 = 1.1 on most soils and 1.28 on RecentYGEBGE; low lime Mg gives 1 − 0.003 ×
                // 2.5 = 0.9925.
                if (limeMg / (100) > 0.1)
                {
                    limeFactor = soil.Description.SoilGroup == SoilGroupEnum.RecentYGEBGE ? 0.112 : 0.04;
                }
                else
                {
                    limeFactor = -0.003;
                }

                limeFactor = 1 + limeFactor * (limeCa / (1000)) * (100d / 40);
            }

            var kFactor = Math.Exp(-0.00084 * kAdded);

            return (0.05 + 0.28 * (1 - Math.Exp(-0.01 * mgSoil))) * kFactor * limeFactor;
        }

        private static double CalculateSodiumConcentation(PastureTypeEnum pasture, SoilGroupEnum soilGroup, double kAdded, double naConcentration)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return 0.04;
            }

            // Drops linearly from 1 at zero added K to 0.6 at 130 and stays at 0.6 beyond; 65
            // gives 0.8.
            double kFactor;

            if (kAdded > 130)
            {
                kFactor = 0.6;
            }
            else
            {
                kFactor = 1 - 0.4 * kAdded / 130;
            }

            if (soilGroup == SoilGroupEnum.Sand)
            {
                return (0.0009 * naConcentration + 0.0245) * kFactor / 100;
            }

            // Fine Textured
            return (0.0018 * naConcentration + 0.038) * kFactor / 100;
        }

        /// <summary>
        /// A clover-weighted blend of two acidity rates, divided by 1000. With no fertiliser N and
        /// clover 0.3 it gives 0.3 × 1.35 + 0.7 × 0.5 = 0.755, then 0.000755. Lucerne uses only the
        /// clover rate.
        /// </summary>
        private static double CalculateAcidityConcentration(PastureTypeEnum pasture, double nitrogenFromFertiliser, double cloverContent)
        {
            if (pasture == PastureTypeEnum.Lucerne)
            {
                return (1.35 - 0.0001 * nitrogenFromFertiliser) / 1000;
            }

            var acidityOfNitrogenFixingClovers = 1.35 - 0.0001 * nitrogenFromFertiliser;
            var acidityOfSoilNH4Uptake = 0.5 + 0.0003 * nitrogenFromFertiliser;
            var acidity = cloverContent * acidityOfNitrogenFixingClovers + (1 - cloverContent) * acidityOfSoilNH4Uptake;

            return acidity / 1000;
        }

        #endregion

        #region Yield
        
        /// <summary>
        /// Uses the block's own soil tests, so the TotalS used for sulphur comes from the same soil
        /// as the PESo fallback.
        /// </summary>
        public static double CalculateRelativeYield(Farm.Block.BaseBlock block, CompositeNutrient fertiliserAdded, CompositeNutrient @yield)
        {
            return CalculateRelativeYield(block, fertiliserAdded, block.Soil.Tests, @yield);
        }

        /// <summary>
        /// Multiplies one response value per nutrient; H, N, Na and Ca count as 1. Because the
        /// terms multiply, a zero supply of P, K or Mg makes the whole yield 0. Each factor is also
        /// written into cropYield for the caller.
        /// </summary>
        public static double CalculateRelativeYield(Farm.Block.BaseBlock block, CompositeNutrient fertiliserAdded, SoilTestsType soilTests, CompositeNutrient cropYield)
        {
            CompositeNutrient soilNutrients = SoilModel.CalculateSoilNutrients(block.Soil, soilTests);

            double totalY = 1;
            double curY = 0;

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                double nutrientValue = soilNutrients[nutrient].Value + fertiliserAdded[nutrient].Value;
                switch (nutrient)
                {
                    case NutrientEnum.H:
                    case NutrientEnum.N:
                    case NutrientEnum.Na:
                    case NutrientEnum.Ca:
                        curY = 1;
                        break;
                    case NutrientEnum.P:
                        // Example: a total of 100 gives 1 − e^−0.959 ≈ 0.617.
                        curY = 1 - Math.Exp(-0.0095941046 * nutrientValue);
                        break;
                    case NutrientEnum.K:

                        curY = 1 - Math.Exp(-0.020932592 * nutrientValue);
                        break;
                    case NutrientEnum.Mg:
                        curY = 1 - Math.Exp(-0.077 * nutrientValue);
                        break;
                    case NutrientEnum.S:
                        // The branch and the formula both read soilTests.TotalS, which can be a
                        // different test set from the block's own soil tests.
                        if (soilTests.TotalS > 0)
                        {
                            curY = (1 - Math.Exp(-0.003583 * soilTests.TotalS - 0.06 * nutrientValue));
                        }
                        else
                        {
                            // When the tests have no positive total S, the soil's PESo takes its
                            // place with a larger coefficient.
                            curY = (1 - Math.Exp(-0.19 * block.Soil.GetPESo() - 0.06 * nutrientValue));
                        }
                        break;
                }
                // Written before it is multiplied in, so cropYield holds each nutrient's own
                // factor and not the running product.
                cropYield[nutrient].Value = curY;
                // Relative yield
                totalY *= curY;
            }

            return totalY;
        }
        
        #endregion
    }
}
