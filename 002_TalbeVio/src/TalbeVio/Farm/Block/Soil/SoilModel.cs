using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Soil
{
    /// <summary>
    /// This holds the logic used to perform the calculations of soil descriptors.
    /// </summary>
    /// <remarks>
    /// Various logic is done to calculate soil properties, this can then feed into better calculations of various things
    /// such as N leaching or potassium leaching etc.
    /// </remarks>
    static class SoilModel
    {
        #region Constants

        /// <summary>
        /// The base potassium level in soil used as geus to adjust mineralisation rates
        /// </summary>
        public const double MINERALISATION_BASE = 50d;

        #endregion

        #region Potassium Losses

        /// <summary>
        /// Returns zero unless rain exceeds 400 and the soil group is known; otherwise an
        /// exponential curve saturating at the soil's K max level, capped at 6.0 after the leaching
        /// adjustment.
        /// </summary>
        public static double CalculatePotassiumLeachPotential(double rain, SoilData soil)
        {
            if ((rain - 400d > 0) && soil.Description.SoilGroup != SoilGroupEnum.NotSet)
            {
                double maxK = soil.ReadSoilData(SoilDataEnum.soiKmaxlevel);
                double curveK = soil.ReadSoilData(SoilDataEnum.soiKcurvature);
                // Saturating curve: at rain 0 potK is 0 and it approaches maxK as rain grows; e.g.
                // maxK 10, curvature 0.001, rain 1000 gives about 6.32.
                double potK = (maxK) * (1 - Math.Exp((-curveK) * rain));
                double leachAdjust = soil.AdjustLeaching(false);
                // The cap applies after the leaching adjustment, so a large adjustment can never
                // push the result above 6.0.
                return Math.Min((potK * leachAdjust), 6.0);
            }
            return 0.0;
        }

        #endregion Potassium Losses

        #region Nitrogen Leaching

        #region Runoff

        /// <summary>
        /// Calculate the run off propensity for the block given the specified drainage.
        /// </summary>
        /// <param name="block">The block for which to calculate</param>
        /// <param name="proportionDrained">The proportion of the block that is currently being drained</param>
        /// <returns></returns>
        /// <remarks>
        /// If drainage is 1... the block is considered to be fully drained. Any lower and then the drainage can
        /// start to incur penalties.
        /// </remarks>
        public static double CalculateRunOffPropensity(BaseBlock block, double proportionDrained)
        {
            //ReGrasp
            ReGraspEnterpriseManager manager = block.EnterpriseManager.ReGraspEnterprise;
            // When a ReGrasp enterprise is present it supplies the whole result and none of the
            // soil-based logic below runs.
            if (manager != null)
            {
                return manager.SetRunOffPropensity(block, proportionDrained);
            }

            // The base drainage class based upon the drainage 
            double drainageClass = (int)block.Soil.GetDrainageClass();

            SoilData soil = block.Soil;

            // The artificial drainage class
            int artificialDrainageClass = 0;

            // This overwrites drainageClass and sets artificialDrainageClass, using the soil's own
            // recorded proportion drained rather than the proportionDrained argument.
            GetRunOffPropensityDrainage(block.Soil, block.Soil.Drainage.ProportionDrained, ref artificialDrainageClass, ref drainageClass);

            double k = 0.0;

            // If the top 200mm of the soil is the same the profile, the soil will dry faster as a result
            if (soil.Description.SoilGroup == SoilGroupEnum.Sedimentary 
                    || soil.Description.TopSoilTexture == SoilTextureEnum.Sandy_loam_Intermediate_hydrophobicity_13)
            {
                // The group-specific k values are only considered for anion storage capacity below
                // 20; otherwise k stays 0 and the fallback below decides.
                if (soil.AnionStorageCapcity < 20)
                {
                    // FOr these soil grous the K is set at different values, (40, 60 and 50% respectively of the overal value)
                    if (soil.Description.SoilGroup == SoilGroupEnum.Podzol)
                        k = 0.4;
                    else if (soil.Description.SoilGroup == SoilGroupEnum.RecentYGEBGE)
                        k = 0.6;
                    else if (soil.Description.SoilGroup == SoilGroupEnum.Sedimentary ||
                             soil.Description.SoilGroup == SoilGroupEnum.RecentYGEBGE ||
                             soil.Description.SoilOrder == SoilOrderEnum.Recent)
                    {
                        // K curve index is halved but dries out faster depending on the level of drainage
                        if (artificialDrainageClass > 2)
                        {
                            // proportionDrained is a fraction: 1 gives k 0.5, 0 gives k 1.0.
                            if (soil.Drainage.DrainageMethod != DrainageMethodEnum.None)
                                k = 0.5 + 0.5 * (1 - proportionDrained);
                            else
                                k = 0.5;
                        }
                        else
                            k = 1.0; // The soil hardly dries out at all willy-nilly
                    }
                }
            }

            // A k of zero means no rule above applied, so a fallback estimate is used.
            if (k == 0.0)
            {
                // Otherwise some other mechanism that is different
                if (soil.Description.TopSoilTexture != default(SoilTextureEnum))
                {
                    k = soil.GetHydrophoticityValues(soil.Description.TopSoilTexture);
                }
                else if (soil.Clay > 0.0)
                {
                    // Estimate base class from total clay content
                    k = 0.0196 * soil.Clay;
                    // Clay-based k is clamped to 0.2..1.0; e.g. clay 30 gives 0.588, clay 60 gives
                    // 1.176 and is clamped to 1.0.
                    if (k > 1.0)
                        k = 1.0;
                    if (k < 0.20)
                        k = 0.2;
                }
                else
                    k = soil.ReadSoilData(SoilDataEnum.soiHydroclass);

                // MEGA hack - Section for the fact that actual drainage may be worse than recorded drainage
                double kdelta = artificialDrainageClass - soil.ReadSoilData(SoilDataEnum.soiDrainageclass);
                // Only a worse artificial class than the recorded one raises k; each class step
                // moves k 10% of the way toward 1.
                if (kdelta > 0.0)
                {
                    k = k + 0.1 * kdelta * (1 - k);
                    if (k > 1.0)
                        k = 1.0;
                }
            }

            // The result is never below the drainage-derived class, whatever k is.
            return Math.Max(drainageClass, k * soil.ReadSoilData(SoilDataEnum.soiDispindex));
        }

        /// <summary>
        /// Sets drainage to the current profile class and drainageClass to its runoff propensity;
        /// falls back to well drained with propensity 1 when either value is zero or negative.
        /// </summary>
        public static void GetRunOffPropensityDrainage(SoilData soil, double proportionDrained, ref int drainage, ref double drainageClass)
        {
            int runOffPropen = Convert.ToInt32(soil.ReadSoilData(SoilDataEnum.soiRunOffPropen));

            drainage = soil.GetCurrentProfileDrainageClass(proportionDrained);

            if (runOffPropen > 0 && drainage > 0)
            {
                drainageClass = SoilData.GetRunOffPropensity((DrainageClassEnum)drainage, runOffPropen);
            }
            else
                drainageClass = SoilData.GetRunOffPropensity(DrainageClassEnum.Well, 1);
        }

        #endregion Runoff

        #endregion Nitrogen Leaching

        #region Phosphorus Losses

        /// <summary>
        /// Returns P loss and also hands back surplus rain, dissolved P and the mole/tile factor
        /// through the ref parameters.
        /// </summary>
        public static double CalculatePhosphorusLoss(BaseBlock block, double runOffPropensity, double drainageProportion, double slopeFactor, ref double surplusrain, ref double dissolvedP, ref double soilMole)
        {
            bool hasDeerEnterprise = false;
            bool hasWallows = false;
            bool hasPaceFenceline = false;
            double rain = block.Climate.MeanAnnualRainFall;
            double irrigation = block.Budget.TotalIrrigation.Round();

            SoilData soil = block.Soil;
            DrainageMethodEnum drainageMethod = soil.Drainage.DrainageMethod;
            IEnumerable<Enterprise.Deer.DeerEnterpriseOnBlock> deerEnterprises = block.EnterpriseManager.OfType<Enterprise.Deer.DeerEnterpriseOnBlock>();

            foreach (var ent in deerEnterprises)
            {
                hasDeerEnterprise = true;
                hasWallows = hasWallows || ent.UnderlyingType.IsWallows;
                hasPaceFenceline = hasPaceFenceline || ent.UnderlyingType.IsPaceFenceline;
            }

            // Precalcualte surplus rain
            if ((rain + irrigation) <= 1500)
            {
                // Linear below 1500 mm of rain plus irrigation; e.g. 1281 mm gives 2.0, and
                // anything under about 711 mm is then floored to 0.1.
                surplusrain = (rain + irrigation - 681.0) / 300.0;
            }
            else
                surplusrain = 4.6 - 4.6 * Math.Exp(-0.000603 * (rain + irrigation));

            // Floor keeps surplus rain positive, so dissolved P and the loss never become zero or
            // negative from low rain.
            if (surplusrain < 0.1) surplusrain = 0.1;

            // Set only for tile drains, e.g. drainageProportion 0.8 gives 0.25.
            soilMole = drainageMethod == DrainageMethodEnum.Moletilesystem ? 0.3125 * drainageProportion : 0d;

            var deerFactor = hasDeerEnterprise && hasWallows ? 1 : 0;

            {
                // Wallows add a flat 1 to the final loss rather than scaling it.
                double p = deerFactor;

                {
                    // A log of OlsenP is taken, so an OlsenP of zero sends j to zero and negative
                    // values give NaN.
                    double j = Math.Exp((Math.Log(soil.Tests.OlsenP) + 1.69
                                         - 0.0057 * soil.AnionStorageCapcity
                                         - 0.895 * soil.BulkDensity
                                           / 1000.0) / 1.13);

                    // Divides by anion storage capacity, so a capacity of zero makes this
                    // infinite.
                    dissolvedP = (0.022 * (j / soil.AnionStorageCapcity) + 0.022) / 0.03 * surplusrain;

                    {
                        double loss = (j * soil.StructInteg / 2 + dissolvedP) / 2 * runOffPropensity * slopeFactor;
                        {
                            double totalLoss = loss * surplusrain;

                            if (hasDeerEnterprise && hasPaceFenceline)
                            {
                                // Equivalent to scaling by 1.06: 2% of the loss is counted four
                                // times.
                                totalLoss = totalLoss * 0.98 + totalLoss * 4 * 0.02;
                            }

                            return totalLoss + p;
                        }
                    }
                }
            }


        }

        #endregion Phosphorus Losses

        #region Soil Nutrients

        /// <summary>
        /// Uses the soil's own recorded tests.
        /// </summary>
        public static CompositeNutrient CalculateSoilNutrients(SoilData soil)
        {
            return CalculateSoilNutrients(soil, soil.Tests);
        }

        public static CompositeNutrient CalculateSoilNutrients(SoilData soil, SoilTestsType soilTests)
        {
            CompositeNutrient soilNutrients = new CompositeNutrient();

            // N and S are always reported as zero from soil tests.
            soilNutrients[NutrientEnum.N].Value = 0;
            soilNutrients[NutrientEnum.P].Value = CalculatePhosphorus(soilTests.OlsenP, soil);
            soilNutrients[NutrientEnum.K].Value = CalculatePotassium(soilTests.QTK);
            soilNutrients[NutrientEnum.S].Value = 0;
            soilNutrients[NutrientEnum.Ca].Value = CalculateCalcium(soilTests.QTCa, soil);
            soilNutrients[NutrientEnum.Mg].Value = CalculateMagnesium(soilTests.QTMg, soil);
            soilNutrients[NutrientEnum.Na].Value = CalculateSodium(soilTests.QTNa, soil);

            return soilNutrients;
        }

        public static double CalculatePotassium(double qtK)
        {
            // Fixed factor: a QTK of 10 gives 270.
            return qtK * SoilData.QTK_Conv;
        }

        public static double CalculateCalcium(double qtCa, SoilData soilData)
        {
            // Conversion factor is looked up by soil group and order and written back into
            // args.Value by the read.
            SoilDataEventArgs args = new SoilDataEventArgs(SoilDataEnum.soiQTCaconv, soilData.Description.SoilGroup, soilData.Description.SoilOrder, -1, 0, false);

            soilData.ReadSoilData(args);

            return qtCa * args.Value;
        }

        public static double CalculatePhosphorus(double olsenP, SoilData data)
        {
            double olSeng = data.ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiOlSeng, data));
            // With olSeng g, the result solves olsenP = olsenf * P^g, i.e. P = (olsenP /
            // olsenf)^(1/g).
            double olsenf = Math.Pow(200, (1 - olSeng)) / data.ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiOlsenf, data));
            double exponent = 1.0 / olSeng;
            return Math.Pow(olsenP / olsenf, exponent);
        }

        public static double CalculateMagnesium(double qtMg, SoilData data)
        {
            return qtMg * data.ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiQTMgconv, data));
        }

        public static double CalculateSodium(double qtMg, SoilData data)
        {
            return qtMg * data.ReadSoilData(new SoilDataEventArgs(SoilDataEnum.soiQTNaconv, data));
        }

	    #endregion Soil Nutrients

        static Dictionary<SoilGroupEnum, CompositeNutrient> _soilTestDairy = new Dictionary<SoilGroupEnum, CompositeNutrient>
        {
            {SoilGroupEnum.Sand, CompositeNutrient.Create(0, 30, 7, 8, 9, 21, 8, 0)},
            {SoilGroupEnum.Volcanic, CompositeNutrient.Create(0, 32, 7, 11, 8, 20, 7, 0)},
            {SoilGroupEnum.Pumice, CompositeNutrient.Create(0, 38, 5, 6, 6, 16, 5, 0)},
            {SoilGroupEnum.RecentYGEBGE, CompositeNutrient.Create(0, 30, 7, 8, 9, 23, 8, 0)},
            {SoilGroupEnum.Sedimentary, CompositeNutrient.Create(0, 30, 7, 8, 9, 23, 8, 0)},
            {SoilGroupEnum.Podzol, CompositeNutrient.Create(0, 36, 5, 13, 10, 23, 8, 0)},
            {SoilGroupEnum.Peat, CompositeNutrient.Create(0, 30, 7, 8, 9, 21, 8, 0)},
        };

        static Dictionary<SoilGroupEnum, CompositeNutrient> _soilTestNonDairy = new Dictionary<SoilGroupEnum, CompositeNutrient>
        {
            {SoilGroupEnum.Sand, CompositeNutrient.Create(0, 16, 7, 6, 7, 21, 8, 0)},
            {SoilGroupEnum.Volcanic, CompositeNutrient.Create(0, 16, 7, 8, 6, 20, 7, 0)},
            {SoilGroupEnum.Pumice, CompositeNutrient.Create(0, 17, 5, 4, 5, 16, 5, 0)},
            {SoilGroupEnum.RecentYGEBGE, CompositeNutrient.Create(0, 16, 7, 6, 7, 23, 8, 0)},
            {SoilGroupEnum.Sedimentary, CompositeNutrient.Create(0, 16, 7, 6, 7, 23, 8, 0)},
            {SoilGroupEnum.Podzol, CompositeNutrient.Create(0, 18, 5, 9, 8, 23, 8, 0)},
            {SoilGroupEnum.Peat, CompositeNutrient.Create(0, 16, 7, 6, 7, 21, 8, 0)},
        };

        static Dictionary<SoilGroupEnum, int> _sodiumSoilTest = new Dictionary<SoilGroupEnum, int>
        {
            {SoilGroupEnum.Sand, 8}, {SoilGroupEnum.Volcanic, 7}, {SoilGroupEnum.Pumice, 5},
            {SoilGroupEnum.RecentYGEBGE, 8}, {SoilGroupEnum.Sedimentary, 8}, {SoilGroupEnum.Podzol, 8},
            {SoilGroupEnum.Peat, 8},
        };

        static Dictionary<SoilGroupEnum, int> _sulphateSoilTest = new Dictionary<SoilGroupEnum, int>
        {
           {SoilGroupEnum.Sand, 8}, {SoilGroupEnum.Volcanic, 11}, {SoilGroupEnum.Pumice, 6},
            {SoilGroupEnum.RecentYGEBGE, 13},  {SoilGroupEnum.Sedimentary, 13}, {SoilGroupEnum.Podzol, 13},
            {SoilGroupEnum.Peat, 8},
        };

        /// <summary>
        /// Get the default soil test for the specified if the SoilGroup is none then we'll use Gravelly as the "best" case
        /// </summary>
        /// <param name="group">The soil group to get the soil test for</param>
        /// <returns>The single result of the soil test at the </returns>
        public static CompositeNutrient GetSoilTestForDairy(SoilGroupEnum group)
        {
           // A group of none falls back to the gravelly defaults; any other group missing from the
           // table throws.
           if (group == SoilGroupEnum.NotSet)
                return _soilTestDairy[SoilGroupEnum.Sand].Clone();
            
            return _soilTestDairy[group].Clone();
        }

        public static CompositeNutrient GetSoilTestForNonDairy(SoilGroupEnum group)
        {
           if (group == SoilGroupEnum.NotSet)
                return _soilTestNonDairy[SoilGroupEnum.Sand].Clone();            

            return _soilTestNonDairy[group].Clone();
        }

        public static int GetSoilTestForSodium(SoilGroupEnum soilGroup)
        {
            // No fallback for none here, unlike the dairy and non-dairy lookups; an unlisted group
            // throws.
            return _sodiumSoilTest[soilGroup];
        }

        public static int GetSoilTestForSulphate(SoilGroupEnum soilGroup)
        {
            return _sulphateSoilTest[soilGroup];
        }
    }
}
