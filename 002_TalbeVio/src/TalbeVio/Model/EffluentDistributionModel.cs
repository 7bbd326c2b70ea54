/*
 * Moves each livestock enterprise's effluent nutrients through the farm's structures, lanes and
 * farm effluent system, and records nitrogen lost to the atmosphere. EffluentMovement runs three
 * steps in a fixed order. First it zeroes the totals left from any earlier run. Next it sets the
 * unused supplement nutrients on each feeding structure. Last it moves effluent for every
 * enterprise through its structures and, if the farm has lanes, works out lane losses. The farm
 * effluent system distributes effluent only after all enterprises have been through that step. The
 * static helpers share one loss-factor table that is built on first use; one computes atmospheric
 * nitrogen loss and the other a dung storage amount.
 */
using System;
using System.CodeDom;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Structures;
using TalbeVio.Nutrients;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Farm.Block;

namespace TalbeVio.Model
{
    class EffluentDistributionModel
    {
        FarmManagement _farmManager;
        /// <summary>
        /// One table shared by all instances and by the static helpers. It is filled once and never
        /// rebuilt.
        /// </summary>
        private static EffluentAtmosphericLoss _nitrogenAtmosphericLossFactors;

        /// <summary>
        /// The first read builds the table, so callers never see null.
        /// </summary>
        public static EffluentAtmosphericLoss NitrogenAtmosphericLossFactors
        {
            get
            {
                if (_nitrogenAtmosphericLossFactors == null)
                {
                    InitialiseAtmosphericLossFactors();
                }
                return _nitrogenAtmosphericLossFactors;
            }

        }

        public EffluentDistributionModel(FarmManagement analysis)
        {
            _farmManager = analysis;
        }

        /// <summary>
        /// Zeroing must come first, because CalculateNitrogenLossOff adds onto the enterprise's
        /// loss record with AddValue and would otherwise build on values from a previous run.
        /// </summary>
        public void EffluentMovement()
        {
            SetExistingPropertiesToZero();
            SetAllEnterprisesUnUtilisedConsumption();
            DoEffluentDistributionCalculation();
        }

        /// <summary>
        /// Each loss is the rate times that source's factor. For example, with rate 100 and factors
        /// of 0.3 volatilised, 0.2 denitrified and 0.01 N2O, the losses are 30, 20 and 1. The
        /// recorded second element is then 21, and 49 is returned.
        /// </summary>
        public static double CalculateNitrogenLossOff(LivestockEnterprise enterprise, NitrogenLossAtmosphericStructureEnum source, double rate)
        {
            double atVolatized = rate * NitrogenAtmosphericLossFactors.GetValue(source, NitrogenLossAtmosphericTypesEnum.Atvolat);
            double atDeniT = rate * NitrogenAtmosphericLossFactors.GetValue(source, NitrogenLossAtmosphericTypesEnum.Atdenit);
            double atN2O = rate * NitrogenAtmosphericLossFactors.GetValue(source, NitrogenLossAtmosphericTypesEnum.AtN2O);

            var lossOff = enterprise.GetEffluentNitrogenAtmosphericLosses();

            // The second element holds denitrified plus N2O and the third holds N2O alone. The
            // values are added to the enterprise's running losses for this source.
            lossOff.AddValue(source, new double[] { atVolatized, atDeniT + atN2O, atN2O });

            return rate - atVolatized - atDeniT - atN2O;
        }

        /// <summary>
        /// Zero storage time returns 0. Covered storage counts twice the storage time, up to 14;
        /// uncovered storage counts the time itself, up to 7. For example, a time of 10 gives 14
        /// times dungStored if covered and 7 times if not; a time of 3 covered gives 6.
        /// </summary>
        public static double GetDungStorageTime(int timeStorage, double dungStored, bool isCovered)
        {
            if (timeStorage == 0)
            {
                return 0d;
            }

            Func<int, int, int> storageTime = (storageFactor, maxStorageTime) =>
            {
                int time = storageFactor * timeStorage;
                if (time > maxStorageTime)
                {
                    time = maxStorageTime;
                }
                return time;
            };

            int days = isCovered ? storageTime(2, 14) : storageTime(1, 7);

            return days * dungStored;
        }

        /// <summary>
        /// Goes through every record for this enterprise on a structure. Structures that do not
        /// implement IEffluentMovement are skipped.
        /// </summary>
        private void CalculateEffluentMovement(int enterpriseID)
        {
            var record = (from p in _farmManager.GetEnterpriseOnStructure(enterpriseID)
                          select p).ToList();

            foreach (var item in record)
            {
                var structure = item.Structure as IEffluentMovement;
                if (structure != null)
                {
                    //get total nutrients
                    CompositeNutrient deposited = GetNutrients(item);

                    // get effluent proportion
                    MonthDataDouble proportion = GetEffluentProportion(item, deposited[NutrientEnum.N].Value);

                    //calculation
                    structure.CalculateEffluentMovement(item, deposited);

                    // The monthly proportions come from the deposited nitrogen before the
                    // structure's calculation. They then spread the structure's results across the
                    // months.
                    structure.ProportionOverMonths(item, proportion);
                }
            }
        }

        private void CalculateFarmDairyEffluentSystem(LivestockEnterprise enterprise)
        {
            _farmManager.EffluentSystem.CalculateEffluentDistribution(enterprise);
        }

        /// <summary>
        /// Two passes over the enterprises. The farm effluent system runs only after every
        /// enterprise's structure and lane results are in place.
        /// </summary>
        private void DoEffluentDistributionCalculation()
        {
            foreach (var enterprise in _farmManager.Enterprises)
            {
                // calculated in this model
                CalculateEffluentMovement(enterprise.Id);
                // calculated in this model
                if(_farmManager.HasLanesOnFarm() == true)
                {
                    // Farms without lanes get no lane losses and no lane dung added to paddock
                    // dung.
                    RaceLosses(enterprise);
                }
            }

            foreach (var enterprise in _farmManager.Enterprises)
            {
                CalculateFarmDairyEffluentSystem(enterprise);
            }
        }

        /// <summary>
        /// Each month's share is its nitrogen over the total. If the total is zero, every share is
        /// zero.
        /// </summary>
        private MonthDataDouble GetEffluentProportion(
            EnterpriseOnStructure onStructure, double totalEffluentNitrogenDeposited)
        {
            MonthDataDouble results = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // For example, 25 of this month's nitrogen out of a total of 100 gives a share of
                // 0.25 for the month.
                double amount = onStructure.EffluentDepositedOverMonth[month][NutrientEnum.N].Value;

                results[month] = totalEffluentNitrogenDeposited != 0d ? amount / totalEffluentNitrogenDeposited : 0d;
            }
            return results;
        }

        /// <summary>
        /// Returns a clone of EffluentDeposited rather than the object itself.
        /// </summary>
        private CompositeNutrient GetNutrients(EnterpriseOnStructure onStructure)
        {
            return onStructure.EffluentDeposited.Clone();
        }


        /// <summary>
        /// The null check means a second call leaves the table unchanged.
        /// </summary>
        static void InitialiseAtmosphericLossFactors()
        {
            if (_nitrogenAtmosphericLossFactors == null)
            {
                _nitrogenAtmosphericLossFactors = new EffluentAtmosphericLoss();

                // Each source gets a three-element array of volatilised, denitrified and N2O
                // factors. Only the shed, spray, pond, holding pond and feed pad sources have
                // non-zero factors; every other source loses nothing through
                // CalculateNitrogenLossOff.
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lshed, new double[] { 0.06, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lspray, new double[] { 0.02, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lpond, new double[] { 0.3, 0.2, 0.01 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.LHoldingPond, new double[] { 0.15, 0.05, 0.01 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lfeedpad, new double[] { 0.35, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.LwinPad, new double[] { 0, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lrace, new double[] { 0, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lstack, new double[] { 0, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lbunker, new double[] { 0, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lsludge, new double[] { 0, 0, 0 });
                _nitrogenAtmosphericLossFactors.SetValue(NitrogenLossAtmosphericStructureEnum.Lstandoff, new double[] { 0, 0, 0 });
            }
        }

        private void SetExistingPropertiesToZero()
        {
            foreach (var enterprise in _farmManager.Enterprises)
            {
                foreach (NutrientEnum type in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Clears the liquid nutrients that each enterprise receives from the feed pad,
                    // wintering pad and stand-off.
                    enterprise.Effluent.FromFeedPad.Liquids[type].Value = 0.0;
                    enterprise.Effluent.FromWinteringPad.Liquids[type].Value = 0.0;
                    enterprise.Effluent.FromStandOff.Liquids[type].Value = 0.0;
                }
            }

            foreach (NutrientEnum type in Enum.GetValues(typeof(NutrientEnum)))
            {
                // effluent and solids deposited into and out of effluent and solids structures
                foreach (var onStructure in _farmManager.AnimalsOnStructure)
                {
                    // Solids are cleared on every structure that has animals on it.
                    onStructure.Structure.Effluent.Solids[type].Value = 0.0;
                }

                // effluent structures
                foreach (var onStructure in _farmManager.GetEnterpriseOnStructure<WinteringPad>())
                {
                    // Sprayed and sludge amounts are cleared only on wintering pad structures.
                    onStructure.Structure.Effluent.SprayedOnBlocks[type].Value = 0.0;
                    onStructure.Structure.Effluent.PondSludge[type].Value = 0.0;
                }

                // effluent and solids deposited into and out of effluent ponds
                _farmManager.EffluentSystem.PondToStream[type].Value = 0.0;
                _farmManager.EffluentSystem.ExportedSolids[type].Value = 0.0;
                _farmManager.EffluentSystem.ExportedLiquids[type].Value = 0.0;

                _farmManager.EffluentSystem.Distribution.SprayedOnBlocks[type].Value = 0.0;
                _farmManager.EffluentSystem.Distribution.PondSludge[type].Value = 0.0;

                _farmManager.EffluentSystem.Distribution.Solids[type].Value = 0.0;
            }

            // nutrient atmosphere losses
            foreach (var enterprise in _farmManager.Enterprises)
            {
                // Clears the running atmospheric losses that CalculateNitrogenLossOff adds to, and
                // the per-source losses that RaceLosses writes.
                enterprise.GetEffluentNitrogenAtmosphericLosses().Zero();
                enterprise.NutrientLossesBySource.Zero();
            }
        }

        private void RaceLosses(LivestockEnterprise enterprise)
        {
            // Lane leaching uses the climate of the pastoral blocks.
            var routeBlocks = from record in _farmManager.Blocks
                              where record.TypeOfBlock == BlockTypeEnum.Pastoral ||
                                    record.TypeOfBlock == BlockTypeEnum.Pastoral
                              select record;

            // Area-weighted mean rainfall. For example, 10 ha at 1000 and 30 ha at 1400 give
            // (10000 + 42000) / 40 = 1300. With no pastoral area, 1200 is used.
            double totalRainFall = routeBlocks.Sum(p => p.Block.Area_ha * p.Climate.MeanAnnualRainFall);
            double totalRouteArea = routeBlocks.Sum(p => p.Block.Area_ha);

            if (totalRouteArea > 0)
            {
                totalRainFall = totalRainFall / totalRouteArea;
            }
            else
            {
                totalRainFall = 1200;
            }

            // For example, 1300 gives (1300 - 650) * 0.8 = 520 wet days. Any rainfall below 650
            // gives 0.
            double wetDays = (totalRainFall - 650) * 0.8;
            if (wetDays < 0)
            {
                wetDays = 0;
            }

            double leachFactorRace = BlockModelHelper.CalculateLeachingFactor(wetDays);

            foreach (NutrientEnum key in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Each nutrient is split into loss processes on the enterprise's lane source.
                // Values are set, not added.
                var enterpriseLoss = enterprise.NutrientLossesBySource.GetSource(SourceLossEnum.Lane);

                double nInput = enterprise.NutrientToLane[key].Value;

                switch (key)
                {
                    case NutrientEnum.N:
                        // For a lane input of 100: 2 volatilised, 0.02 denitrified and 0.01 N2O.
                        // These replace the race entry in the atmospheric losses.
                        double atVolA = nInput * 0.02d;
                        double atDeNit = nInput * 0.0002d;
                        double atN2O = nInput * 0.0001d;
                        enterprise.GetEffluentNitrogenAtmosphericLosses().SetValue(NitrogenLossAtmosphericStructureEnum.Lrace,
                            new double[]
                            {
                                atVolA,
                                atDeNit,
                                atN2O
                            });

                        var nLeach = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);
                        // The leached amount is 15% of the input scaled by the rainfall-based
                        // leaching factor.
                        nLeach[NutrientEnum.N].Value = nInput * 0.15 * leachFactorRace;

                        // Immobilised is the input minus the volatilised, denitrified and leached
                        // amounts, with a floor of zero.
                        double imm = nInput - atVolA - atDeNit - nLeach[NutrientEnum.N].Value;
                        if (imm < 0)
                        {
                            imm = 0;
                        }

                        var nImmo = enterpriseLoss.GetNutrients(ProcessLossEnum.Immobilisation);
                        nImmo[NutrientEnum.N].Value = imm;
                        break;
                    case NutrientEnum.Ca:
                        var nLeach1 = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);
                        // The leached amount grows with the input per pastoral hectare. For
                        // example, 100 over 50 ha gives 100 * (0.0075 + 0.0001) * 6 = 4.56. The
                        // rest is inorganic, with a floor of zero.
                        nLeach1[NutrientEnum.Ca].Value = nInput * (0.0075 + 0.00005 * nInput / _farmManager.AreaOfPastoral) * 6d;

                        double nInorganic = nInput - nLeach1[NutrientEnum.Ca].Value;
                        if (nInorganic < 0)
                        {
                            nInorganic = 0;
                        }

                        var nInorganicHA = enterpriseLoss.GetNutrients(ProcessLossEnum.Inorganic);
                        nInorganicHA[NutrientEnum.Ca].Value = nInorganic;
                        break;
                    case NutrientEnum.H:
                        var nLeach2 = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);
                        // 30% is leached and the rest is immobilised, with a floor of zero.
                        nLeach2[NutrientEnum.H].Value = nInput * 0.3;

                        double nOrganic = nInput - nLeach2[key].Value;
                        if (nOrganic < 0)
                        {
                            nOrganic = 0;
                        }

                        var nOrganicInOrganic = enterpriseLoss.GetNutrients(ProcessLossEnum.Immobilisation);
                        nOrganicInOrganic[NutrientEnum.H].Value = nOrganic;
                        break;
                    case NutrientEnum.Na:
                        // 30% is immobilised and the other 70% is leached.
                        double perennialOrganic = nInput * 0.3;

                        var perennialOrganicInOrganic = enterpriseLoss.GetNutrients(ProcessLossEnum.Immobilisation);
                        perennialOrganicInOrganic[NutrientEnum.Na].Value = perennialOrganic;

                        var perennialLeach = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);
                        perennialLeach[NutrientEnum.Na].Value = nInput - perennialOrganic;
                        break;
                    case NutrientEnum.P:
                    case NutrientEnum.S:
                    case NutrientEnum.Mg:
                        var nLeachPortion = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);
                        // 20% of the input, scaled by the leaching factor, is leached and the rest
                        // is inorganic.
                        nLeachPortion[key].Value = nInput * 0.2 * leachFactorRace;

                        var nPortionInOrganic = enterpriseLoss.GetNutrients(ProcessLossEnum.Inorganic);
                        nPortionInOrganic[key].Value = nInput - nLeachPortion[key].Value;
                        break;
                    case NutrientEnum.K:
                        var kLeach = enterpriseLoss.GetNutrients(ProcessLossEnum.Leaching);

                        // k is the lane nitrogen input, not potassium.
                        var k = enterprise.NutrientToLane[NutrientEnum.N].Value;

                        if (nInput > 0)
                        {
                            // When k is non-zero, this works out to 0.08197 times the nitrogen
                            // already leached on this lane source. For example, 10 of leached N
                            // gives 0.8197 of K. The result depends on the N value present when K
                            // is reached. When the K input is zero, the leached K value is left
                            // unchanged.
                            kLeach[NutrientEnum.K].Value = (0.02492 * k + 0.05705 * k)
                                                       / k
                                                       * kLeach[NutrientEnum.N].Value;
                        }

                        var kInOrganic = enterpriseLoss.GetNutrients(ProcessLossEnum.Inorganic);
                        kInOrganic[NutrientEnum.K].Value = nInput - kLeach[NutrientEnum.K].Value;
                        break;
                }
            }

            // Lane dung is added to paddock dung on each call, not set.
            enterprise.GHGDung.Paddock = enterprise.GHGDung.Paddock + enterprise.DungToLane;
        }

        private void SetAllEnterprisesUnUtilisedConsumption()
        {
            foreach (var enterprise in _farmManager.Enterprises)
            {
                foreach (NutrientEnum type in NutrientEnum.GetValues(typeof(NutrientEnum)))
                {
                    // Each feeding location is paired with the structure type that receives its
                    // unused supplement nutrients.
                    SetUnUtilisedConsumption<InShedFeed>(type, enterprise, enterprise.SupplementConsumed.InShed);
                    SetUnUtilisedConsumption<Feedpad>(type, enterprise, enterprise.SupplementConsumed.OnFeedPad);
                    SetUnUtilisedConsumption<WinteringPad>(type, enterprise, enterprise.SupplementConsumed.OnWinteringPad);
                }
            }
        }

        private void SetUnUtilisedConsumption<T>(NutrientEnum nutrient, LivestockEnterprise enterprise, Supplements.SupplementConsumedSource source)
            where T : PhysicalStructure
        {
            // Every structure of type T that the enterprise uses gets the same total, which is the
            // sum of the six sources. The value is overwritten, not accumulated.
            foreach (var structure in _farmManager.GetEnterpriseOnStructure<T>(enterprise.Id))
            {
                // Imported supplement
                // Supplement from block grazing
                // Supplement from crop cut and carried

                // Amount they were offered - Amount they consumed
                structure.UnUtilised[nutrient].Value = source.Imported.UnUtilisedNutrients[nutrient].Value
                                                        + source.FromBlocks.UnUtilisedNutrients[nutrient].Value
                                                        + source.FromCropCutAndCarry.UnUtilisedNutrients[nutrient].Value
                                                        + source.FromStorage.UnUtilisedNutrients[nutrient].Value
                                                        + source.FromLeftOvers.UnUtilisedNutrients[nutrient].Value
                                                        + source.FromBlockLeftOvers.UnUtilisedNutrients[nutrient].Value;
            }
        }
    }
}
