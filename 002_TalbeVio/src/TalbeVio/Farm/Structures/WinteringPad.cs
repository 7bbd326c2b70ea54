/*
 * Models a wintering pad or stand-off structure. It splits the nutrients an enterprise deposits
 * between the pad bed and a concrete apron by the hours spent on the apron. It then takes off
 * atmospheric nitrogen and leaching losses and divides what remains into solid and liquid streams.
 * Each stream goes to export, farm effluent solids, sprayed blocks, pond sludge or a loss pool.
 * CalculateEffluentMovement picks a covered or uncovered path, and each path loops over every
 * nutrient, with the Solid and Liquid values acting as running totals that the helpers in each
 * iteration read and add to in a fixed order. onStructure.UnUtilised is folded in and zeroed by
 * whichever helper reaches it first, and the phosphorus pass also adds dung amounts to the
 * enterprise's GHGDung buckets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Effluent;
using TalbeVio.Generic.Calendar;
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Structures
{
    /// <summary>
    /// Every configuration property below reads straight through to the structure object, so the
    /// pad keeps no separate copy of its settings.
    /// </summary>
    internal class WinteringPad : StockPad, IEffluentMovement
    {
        /// <summary>
        /// Backing object for every configuration property of the pad, fixed at construction.
        /// </summary>
        private readonly WinteringPadStructureType _structure;
        /// <summary>
        /// Gives access to the farm-wide EffluentSystem totals (exports, pond-to-stream, monthly
        /// exported nitrogen) and to AnimalsOnStructure, which is used for the cow-hour totals.
        /// </summary>
        private readonly FarmManagement _farmManager;
        /// <summary>
        /// Written and read only inside SetEffluentLiquids, which resets it to 0 on every call.
        /// </summary>
        private double _sludge;

        public WinPadConstructionEnum PadConstruction => _structure.PadConstruction;
        public SolidDisposalMethodEnum SolidDisposal => _structure.SolidDisposal;
        public int TimeStorage => _structure.TimeStorage;
        public SolidDisposalMethodEnum Pondslurry => _structure.Pondslurry;
        public bool AddedFDE => _structure.AddedFDE;
        public StackStorageMethodEnum SolidStorage => _structure.SolidStorage;
        public bool SolidSeparation => _structure.SolidSeparation;
        public WinPadEffTreatEnum LiquidTreatment => _structure.LiquidTreatment;
        public WinPadBunkerLiningEnum BunkerLining => _structure.BunkerLining;
        public ManureRemovalMethodEnum UnLinedCleaning => _structure.UnLinedCleaning;
        public bool ScrapedStack => _structure.ScrapedStack;
        /// <summary>
        /// Divided by 12.0 in the covered nitrogen loss, and halved and rounded when it is used as
        /// a dung storage time.
        /// </summary>
        public int TimeBunker => _structure.TimeBunker;
        public bool LiquidDrained => _structure.LiquidDrained;
        /// <summary>
        /// Treated as hours out of 24, so TimeApron / 24 is the share that goes to the concrete
        /// apron; for example 6 hours sends 25% to concrete and 75% to the bed.
        /// </summary>
        public int TimeApron => _structure.TimeApron;
        public ManureRemovalMethodEnum ManureApron => _structure.ManureApron;
        public bool SolidSepApron => _structure.SolidSepApron;
        public bool StackApron => _structure.StackApron;
        public bool Lined => _structure.Lined;
        public bool Scraped => _structure.Scraped;
        public StandOffSurfaceEnum Surface => _structure.Surface;
        
        /// <summary>
        /// Created empty in the constructor, so readers never get null.
        /// </summary>
        public MonthDataDouble ExportedNitrogenInLiquids { get; private set; }

        /// <summary>
        /// Uses a fresh WinteringPadStructureType, so every property returns that type's default
        /// values.
        /// </summary>
        public WinteringPad(FarmManagement farmManager) : this(farmManager,new WinteringPadStructureType())
        {
        }
        
        /// <summary>
        /// The base receives the structure ID, and Name is assigned once here, so a later
        /// reassignment of the structure's Name is not seen by the pad.
        /// </summary>
        public WinteringPad(FarmManagement farmManager, WinteringPadStructureType structure)
            : base(structure.ID)
        {
            _farmManager = farmManager;
            _structure = structure;
            Name = _structure.Name;
            ExportedNitrogenInLiquids = new MonthDataDouble();
        }

        /// <summary>
        /// Only the covered wintering pad or animal shelter construction takes the covered path;
        /// every other construction value is handled as uncovered.
        /// </summary>
        public void CalculateEffluentMovement(EnterpriseOnStructure onStructure, CompositeNutrient nutrientsFromStructure)
        {
            if (PadConstruction == WinPadConstructionEnum.Coveredwinteringpadoranimalshelter)
            {
                CalculateCoveredEffluentDistribution(onStructure, nutrientsFromStructure);
            }
            else
            {
                CalculatedUnCoveredEffluentDistribution(onStructure, nutrientsFromStructure);
            }
        }

        /// <summary>
        /// For each month, the annual nitrogen totals are multiplied by that month's proportion; if
        /// the proportions sum to 1, the monthly additions add back up to the annual figures.
        /// </summary>
        public void ProportionOverMonths(EnterpriseOnStructure onStructure, MonthDataDouble proportionOfNitrogenDeposited)
        {
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // This is an assignment, not an addition, so the farm-wide monthly value ends up
                // as the annual exported liquid nitrogen times this month's proportion; for
                // example, 50 times 0.1 gives 5.
                _farmManager.EffluentSystem.ExportedNitrogenInLiquids[month] =
                    _farmManager.EffluentSystem.ExportedLiquids[NutrientEnum.N].Value *
                    proportionOfNitrogenDeposited[month];
                // Adds to the running monthly totals; for example, annual sprayed nitrogen of 120
                // with a June proportion of 0.1 adds 12 to June.
                Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value +=
                    Effluent.Liquids[NutrientEnum.N].Value * proportionOfNitrogenDeposited[month];
                Effluent.SprayedNitrogenOverMonth[month] +=
                    Effluent.SprayedOnBlocks[NutrientEnum.N].Value * proportionOfNitrogenDeposited[month];
            }
        }

        /// <summary>
        /// Builds one "Construction" section whose items and subsections follow the same
        /// configuration branches that the effluent calculation uses.
        /// </summary>
        public override ParametersSectionItemReportType CreateParameterReport()
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType item = builder.NewSection("Construction");
            builder.CreateItem("Pad type", PadConstruction);
                                                     
            // A covered pad reports its bunker settings; the mats, concrete or polyethylene lining
            // shows cleaning, separation and stack options, and any other lining shows only the
            // bunker time.
            if(PadConstruction == WinPadConstructionEnum.Coveredwinteringpadoranimalshelter)
            {
                builder.CreateItem("Material used to line the bunker", BunkerLining);
                if (BunkerLining == WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene)
                {
                    builder.CreateItem("Concrete surface cleaning method", UnLinedCleaning);
                    builder.CreateItem("Solids separated", SolidSeparation);
                    builder.CreateItem("Scraped material strore in stack", ScrapedStack);
                } else
                {            
                    builder.CreateItem("Time material is in bunkers", TimeBunker);
                }
                // The apron subsection appears only when some hours are spent on concrete, because
                // with TimeApron at 0 the concrete share is zero.
                if (TimeApron > 0)
                {
                    AddApronSubSection(builder);
                }
                if (BunkerLining == WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene)
                {
                    AddLiquidEffluentManagement(builder);
                }
                // A solid subsection is shown when the bunker keeps its solids (any other lining)
                // or when the mats lining sends material to solids through separation or a stack.
                if (BunkerLining != WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene || SolidSeparation || ScrapedStack)
                {
                    AddSolidEffluentManagement(builder);
                }
            }
            else
            {
                builder.CreateItem("Pad surface", Surface);
                builder.CreateItem("Lined or subsurface drainage capture", Lined);
                builder.CreateItem("Surface craped regularly", Scraped);
                if (TimeApron > 0)
                {
                    AddApronSubSection(builder);
                }
                // An uncovered pad has liquid to manage only when the bed's liquid is captured or
                // the apron produces runoff.
                if (Lined || TimeApron > 0)
                {
                    AddLiquidEffluentManagement(builder);
                }
                AddSolidEffluentManagement(builder);
            }
            // Only the section returned by NewSection is placed in the returned report.
            ParametersSectionItemReportType report = new ParametersSectionItemReportType();
            report.Add(item);      
            return report;
        }

        /// <summary>
        /// For each nutrient this method works in a fixed order. It first splits the nutrient into
        /// bed and concrete shares. It then removes nitrogen losses and, for an unscraped pad,
        /// leaching and stack losses. The surface split follows, then routing of liquid on unlined
        /// pads to bed leaching and of the leftover to immobilisation. Last come scraping of the
        /// concrete share and routing of the solid and liquid results.
        /// </summary>
        private void CalculatedUnCoveredEffluentDistribution(EnterpriseOnStructure onStructure,
            CompositeNutrient nutrientsFromStructure)
        {
            // The leaching helper is built once for the enterprise and reused for every nutrient
            // in the loop.
            EffluentStorageLeaching loss = new EffluentStorageLeaching(onStructure.Enterprise);
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                double beddingRate = GetBeddingRate(onStructure, nutrientsFromStructure, nutrient);
                double concreteRate = GetConcreteRate(nutrientsFromStructure, nutrient);
                if (nutrient == NutrientEnum.N)
                {
                    // For bed nitrogen of 100 this records 2, 0.02 and 0.01 as the three loss
                    // values.
                    double nitrogen = beddingRate * 2.0 / 100;
                    double nitrate = beddingRate * 0.02 / 100;
                    double nitrogenLostDenitrification = beddingRate * 0.01 / 100;
                    EffluentAtmosphericLoss values = onStructure.Enterprise.GetEffluentNitrogenAtmosphericLosses();
                    // AccomodateConcreteNitrogenLossFactors later adds to this same LwinPad entry
                    // in the same iteration, after this call.
                    values.SetValue(NitrogenLossAtmosphericStructureEnum.LwinPad,new double[]{nitrogen,nitrate,nitrogenLostDenitrification});
                    // The 2.02% removed here equals the 2% plus 0.02% recorded above, so bed
                    // nitrogen of 100 becomes 97.98.
                    beddingRate = beddingRate * (1 - 2.02 / 100);
                }

                double leached = 0;
                if (!Scraped)
                {
                    // Leaching is worked out on the bed rate before the nitrogen stack losses; for
                    // example, 97.98 with 5% leaching gives 4.899.
                    leached = beddingRate * loss.GetStorageLeaching(nutrient) / 100;
                    if (nutrient == NutrientEnum.N)
                    {
                        // For the same example, the stack losses leave 97.98 × 0.59 = 57.8082, and
                        // subtracting the leached 4.899 leaves 52.9092.
                        beddingRate = GetNitrogenStackLossNotScraped(onStructure.Enterprise, beddingRate);
                    }
                    beddingRate -= leached;
                }
                
                // The leftover returned by the surface split is added to the bed immobilisation
                // pool below.
                double nutrientLeftOver = CalculateSolidLiquidFromSurfaceAndGetLeftOver(Surface, nutrient, beddingRate, leached);
                //If there is grass then leached does not apply
                if (Surface != StandOffSurfaceEnum.StrawAndGrass)
                {
                    // On a straw and grass surface the surface split has already added the leached
                    // amount to the liquid stream.
                    Liquid += leached;
                    
                }
                
                // On an unlined pad all bed liquid is booked as bed leaching and Liquid is
                // cleared. After this point Liquid can only grow through the concrete scraping
                // below.
                if (!Lined)
                {
                    CompositeNutrient winterPondBedLeaching = onStructure.Enterprise.NutrientLossesBySource
                        .GetNutrients(SourceLossEnum.Winpadbed, ProcessLossEnum.Leaching);
                    winterPondBedLeaching[nutrient].Value = winterPondBedLeaching[nutrient].Value + Liquid;
                    Liquid = 0;
                }
                
                CompositeNutrient immobilisation = onStructure.Enterprise.NutrientLossesBySource
                    .GetNutrients(SourceLossEnum.Winpadbed, ProcessLossEnum.Immobilisation);
                immobilisation[nutrient].Value += nutrientLeftOver;
                
                // Unused feed is still present here only when TimeApron is above 0, because
                // GetBeddingRate folds it into the bed otherwise.
                if (concreteRate > 0 || onStructure.UnUtilised[nutrient].Value > 0)
                {
                    if (nutrient == NutrientEnum.N)
                    {
                        concreteRate = AccomodateConcreteNitrogenLossFactors(onStructure, concreteRate);
                    }

                    
                    ScrapingNoWater(onStructure, nutrient, concreteRate, SolidSepApron, StackApron);
                }
                // The test is an exact comparison with zero, so a negative Solid is still routed.
                if (!Solid.Equals(0))
                {
                    SetEffluentSolids(onStructure, nutrient);
                }
                if (!Liquid.Equals(0))
                {
                    SetEffluentLiquids(onStructure, nutrient, nutrientsFromStructure[NutrientEnum.N].Value);
                }
                if (nutrient == NutrientEnum.P)
                {
                    // The phosphorus dung pass runs after phosphorus has been routed. It works
                    // from DungDeposited, not from the bed and concrete split used above.
                    EffluentPhosphorusDistributionUnCovered(onStructure, leached, nutrientsFromStructure[nutrient].Value);
                }
            }
        }

        /// <summary>
        /// Follows the same per-nutrient order as the uncovered path. The difference is that
        /// NoLiningMaterial assigns Solid and Liquid outright, so values left from the previous
        /// nutrient are replaced before the apron scraping adds to them.
        /// </summary>
        private void CalculateCoveredEffluentDistribution(EnterpriseOnStructure onStructure,
            CompositeNutrient nutrientsFromStructure)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                double beddingRate = GetBeddingRate(onStructure, nutrientsFromStructure, nutrient);
                double concreteRate = GetConcreteRate(nutrientsFromStructure, nutrient);
                if (nutrient == NutrientEnum.N)
                {
                    // The helper records the bunker losses and returns their total, which is then
                    // taken off the bed rate.
                    beddingRate -= GetCoveredNitrogenLossAndAddLossFactors(onStructure.Enterprise, beddingRate);
                }

                NoLiningMaterial(beddingRate, nutrient);
                if (concreteRate > 0 || onStructure.UnUtilised[nutrient].Value > 0)
                {
                    if (nutrient == NutrientEnum.N)
                    {
                        concreteRate = AccomodateConcreteNitrogenLossFactors(onStructure, concreteRate);
                    }
                    ScrapingNoWater(onStructure, nutrient, concreteRate, SolidSepApron, StackApron);
                }
                if (Solid != 0)
                {
                    SetEffluentSolids(onStructure, nutrient);
                }
                if (Liquid != 0)
                {
                    SetEffluentLiquids(onStructure, nutrient, nutrientsFromStructure[NutrientEnum.N].Value);
                }
                if (nutrient == NutrientEnum.P)
                {
                    EffluentPhosphorusDistribution(onStructure, nutrientsFromStructure[nutrient].Value);
                }
            }
        }

        /// <summary>
        /// Adds 30%, 10% and 1% of the bed rate to the stack loss entry and returns the remaining
        /// 59%. The second array element combines the nitrate and denitrification parts.
        /// </summary>
        private double GetNitrogenStackLossNotScraped(LivestockEnterprise enterprise, double beddingRate)
        {
            double nitrogen = 0.3 * beddingRate;
            double nitrate = 0.1 * beddingRate;
            double nitrogenLostDenitrification = 0.01 * beddingRate;
            EffluentAtmosphericLoss values = enterprise.GetEffluentNitrogenAtmosphericLosses();
            values.AddValue(NitrogenLossAtmosphericStructureEnum.Lstack,new []{nitrogen,(nitrate + nitrogenLostDenitrification), nitrogenLostDenitrification});
            return beddingRate - (nitrogen + nitrate + nitrogenLostDenitrification);
        }

        /// <summary>
        /// Assigns (not adds to) Solid and Liquid from the bed rate. The ratio from
        /// GetSeperatedSolidRatio is the solid fraction; for example, a ratio of 0.4 on 50 gives
        /// Solid 20 and Liquid 30.
        /// </summary>
        private void NoLiningMaterial(double beddingRate, NutrientEnum nutrient)
        {
            double liquidRatio = Effluent.GetSeperatedSolidRatio(nutrient);
            // With a mats, concrete or polyethylene lining, dry scraping splits the material,
            // stacks it or sends it all to liquid. Any other cleaning splits it when solids are
            // separated and otherwise sends it all to liquid.
            if (BunkerLining == WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene)
            {
                if (UnLinedCleaning == ManureRemovalMethodEnum.Scrapingnowater)
                {
                    if (SolidSeparation)
                    {
                        Solid = beddingRate * liquidRatio;
                        Liquid = beddingRate * (1 - liquidRatio);
                    }
                    else if (ScrapedStack)
                    {
                        Solid = beddingRate;
                        Liquid = 0;
                    }
                    else
                    {
                        Solid = 0;
                        Liquid = beddingRate;
                    }
                }
                else
                {
                    if (SolidSeparation)
                    {
                        Solid = beddingRate * liquidRatio;
                        Liquid = beddingRate * (1 - liquidRatio);
                    }
                    else
                    {
                        Liquid = beddingRate;
                        Solid = 0;
                    }
                }
            }
            else
            {
                // Any other lining keeps everything as solid unless the liquid is drained off, in
                // which case the separated-solid split applies.
                if (LiquidDrained)
                {
                    Solid = beddingRate * liquidRatio;
                    Liquid = beddingRate * (1 - liquidRatio);
                }
                else
                {
                    Solid = beddingRate;
                    Liquid = 0;
                }
            }
        }
        
        private void EffluentPhosphorusDistributionUnCovered(EnterpriseOnStructure onStructure, double leached,
            double nutrientFromPad)
        {
            // The split uses the dung deposited on the pad for the phosphorus dung figures.
            // TimeApron 6 puts 75% on the apron deposit and 25% on the concrete.
            double totalNitrogen = onStructure.DungDeposited;
            //Attaches to Dung Deposited at the beginning of the LivestockEnterprise Model. 
            double apronDeposit = totalNitrogen*(1-(TimeApron/24.0));
            //Attaches to Dung Deposited at the beginning of the LivestockEnterprise Model. 
            double concreteRate = totalNitrogen*TimeApron/24.0;
            // The surface split is run again for phosphorus, on the dung-based bed share, using
            // the leached amount passed in from the phosphorus pass.
            double nutrientLeftOver =
                CalculateSolidLiquidFromSurfaceAndGetLeftOver(Surface, NutrientEnum.P, apronDeposit, leached);
            if (concreteRate > 0)
            {
                ScrapingNoWater(onStructure, NutrientEnum.P, concreteRate, SolidSepApron, StackApron);
            }

            // Half the bunker time is used for this storage; for example, a TimeBunker of 6 gives
            // 3.
            onStructure.Enterprise.GHGDung.StorageTime += GetDungStorageTime(((double) TimeBunker / 2.0).Round(), Solid + nutrientLeftOver);
            onStructure.Enterprise.GHGDung.Paddock += nutrientLeftOver;
            // Exported solids are kept out of paddock dung, but the surface leftover is always
            // counted as paddock dung.
            if (SolidDisposal != SolidDisposalMethodEnum.Exported)
            {
                onStructure.Enterprise.GHGDung.Paddock += Solid;
            }
            SetEffluentLiquidsPhosphorus(onStructure);
        }
        
        /// <summary>
        /// Clears Solid and Liquid, then rebuilds them from DungDeposited, but only when Lined is
        /// false; otherwise nothing is recorded.
        /// </summary>
        private void EffluentPhosphorusDistribution(EnterpriseOnStructure onStructure, double nutrientFromPad)
        {
            Solid = 0;
            Liquid = 0;
            if (!Lined)
            {
                double totalNitrogen = onStructure.DungDeposited;
              
                double apronDeposit = totalNitrogen*(1-(TimeApron/24.0));
                
                double concreteRate = totalNitrogen*TimeApron/24.0;
                NoLiningMaterial(apronDeposit, NutrientEnum.P);
                double dungForStockYard = 0;
                // Bed solids count as stockyard dung only when the bed is not cleaned by dry
                // scraping.
                if (UnLinedCleaning != ManureRemovalMethodEnum.Scrapingnowater)
                {
                    dungForStockYard = Solid;
                }
                if (concreteRate > 0)
                {
                    ScrapingNoWater(onStructure, NutrientEnum.P, concreteRate, SolidSepApron, StackApron);
                }

                // With any lining other than mats, bed dung is stored for half the bunker time and
                // any extra solid from apron scraping for the full time. For example, with
                // TimeBunker 4, bed dung of 10 and Solid of 16, 10 is stored for 2 and 6 for 4.
                if (BunkerLining != WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene)
                {
                    double dungInBunker = dungForStockYard;
                    dungForStockYard = GetDungStorageTime(((double)TimeBunker / 2.0).Round(), dungInBunker);
                    if(Solid > dungInBunker)
                    {
                        dungForStockYard += GetDungStorageTime(TimeBunker, (Solid - dungInBunker));
                    }
                } else
                {
                    // With a mats lining, the solid not already counted as bed dung is stored for
                    // TimeStorage; under dry scraping that is all of Solid.
                    dungForStockYard = GetDungStorageTime(TimeStorage, Solid-dungForStockYard);
                }
                onStructure.Enterprise.GHGDung.StorageTime += dungForStockYard;
                if (SolidDisposal != SolidDisposalMethodEnum.Exported)
                {
                    onStructure.Enterprise.GHGDung.Paddock += Solid;
                }
                SetEffluentLiquidsPhosphorus(onStructure);
            }
        }

        /// <summary>
        /// Sends positive liquid to exactly one destination. Added farm dairy effluent takes
        /// precedence over the treatment setting, and treatments not listed here, such as all
        /// exported, add to no bucket.
        /// </summary>
        private void SetEffluentLiquidsPhosphorus(EnterpriseOnStructure onStructure)
        {
            if (Liquid > 0)
            {
                if (AddedFDE)
                {
                    onStructure.LiquidStreamEffluent += Liquid;
                }
                else if (LiquidTreatment == WinPadEffTreatEnum.Sprayfromsump)
                {
                    onStructure.Enterprise.GHGDung.Paddock += Liquid;
                }
                else if (LiquidTreatment == WinPadEffTreatEnum.Item2ponddischarge ||
                         LiquidTreatment == WinPadEffTreatEnum.Item2ponddischarge)
                {
                    onStructure.Enterprise.GHGDung.Anaerobic += Liquid;
                }
                else if (LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayinginfrequently ||
                         LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayregularly ||
                         LiquidTreatment == WinPadEffTreatEnum.HoldingpondStirsprayregularly)
                {
                    onStructure.Enterprise.GHGDung.HoldingPondShort += Liquid;
                }
            }
        }

        /// <summary>
        /// Routes the liquid for one nutrient by treatment. Apart from the added-dairy-effluent
        /// branch, each branch also absorbs any unused feed still on the structure and then zeroes
        /// it.
        /// </summary>
        private void SetEffluentLiquids(EnterpriseOnStructure onStructure, NutrientEnum nutrient,
            double totalNitrogenDeposited)
        {
            LivestockEnterprise enterprise = onStructure.Enterprise;
            _sludge = 0;
            if (AddedFDE)
            {
                // In this branch onStructure.UnUtilised is left unchanged.
                onStructure.Enterprise.Effluent.FromWinteringPad.Liquids[nutrient].Value += Liquid;
            }
            else if (LiquidTreatment == WinPadEffTreatEnum.Sprayfromsump)
            {
                if (nutrient == NutrientEnum.N)
                {
                    // Only nitrogen loses to the atmosphere before spraying; the other nutrients
                    // are sprayed as they are.
                    Liquid = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise,
                        NitrogenLossAtmosphericStructureEnum.Lspray, Liquid);
                }

                Effluent.SprayedOnBlocks[nutrient].Value += Liquid + onStructure.UnUtilised[nutrient].Value;
                onStructure.UnUtilised[nutrient].Value = 0;
            }
            else if (LiquidTreatment == WinPadEffTreatEnum.Item2ponddischarge)
            {
                if (nutrient == NutrientEnum.N)
                {
                    Liquid = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise,
                        NitrogenLossAtmosphericStructureEnum.Lpond, Liquid);
                }

                _sludge = _sludge + onStructure.UnUtilised[nutrient].Value;
                // Sludge is a fixed share of the liquid and the rest flows to the stream; for
                // example, liquid 10 with a ratio of 0.2 gives sludge 2 and stream 8.
                _sludge = Liquid*HoldingPondEffluent.GetSludgeLongRatio(nutrient);
                onStructure.UnUtilised[nutrient].Value = 0;
                _farmManager.EffluentSystem.PondToStream[nutrient].Value += Liquid - _sludge;
                if (nutrient == NutrientEnum.N)
                {
                    // Sludge nitrogen losses are taken after the stream share has been booked, so
                    // only the sludge is reduced.
                    _sludge = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise,
                        NitrogenLossAtmosphericStructureEnum.Lsludge, _sludge);
                }

                if (Pondslurry == SolidDisposalMethodEnum.Exported)
                {
                    _farmManager.EffluentSystem.ExportedSolids[nutrient].Value += _sludge;
                }
                else
                {
                    Effluent.PondSludge[nutrient].Value += _sludge;
                }

                onStructure.UnUtilised[nutrient].Value = 0;
            }
            else if (LiquidTreatment == WinPadEffTreatEnum.Allexported)
            {
                // Exported liquid includes the unused feed, which is then cleared.
                Liquid += onStructure.UnUtilised[nutrient].Value;
                _farmManager.EffluentSystem.ExportedLiquids[nutrient].Value += Liquid;
                onStructure.UnUtilised[nutrient].Value = 0;
            }
            else
            {
                double sprayedOnBlock = 0;
                double pondSludge = 0;
                // Holding-pond treatments hand the liquid and the unused feed to the pond model,
                // which returns the sprayed and sludge amounts through the ref arguments.
                CalculateHoldingPond(nutrient, Liquid, ref sprayedOnBlock, ref pondSludge, enterprise,
                    onStructure.UnUtilised[nutrient].Value);
                Effluent.SprayedOnBlocks[nutrient].Value += sprayedOnBlock;

                if (Pondslurry == SolidDisposalMethodEnum.Exported)
                {
                    _farmManager.EffluentSystem.ExportedSolids[nutrient].Value += pondSludge;
                }
                else
                {
                    Effluent.PondSludge[nutrient].Value += pondSludge;
                }

                onStructure.UnUtilised[nutrient].Value = 0;
            }
        }

        /// <summary>
        /// Total bed nitrogen loss is volatilisation by lining plus a bunker loss scaled by
        /// TimeBunker / 12, halved. For example, a mats lining with TimeBunker 6 on 100 gives 7 +
        /// 15 = 22, nitrate 0.1 and nitrous 2, so 24.1 is removed.
        /// </summary>
        private double GetCoveredNitrogenLossAndAddLossFactors(LivestockEnterprise enterprise, double beddingRate)
        {
            double nitrate = 0;
            double nitrous = 0;
            double nitrogen = 0;
            nitrogen = beddingRate * GetCoveredVolatisation();
            if (BunkerLining == WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene)
            {
                nitrogen += beddingRate * 60 / 100 * (((TimeBunker / 12.0)) / 2);
                nitrate = beddingRate * 0.10 / 100;
                nitrous = beddingRate * 2.0 / 100;
            }
            else
            {
                // For example, a straw cow bunker with TimeBunker 6 on 100 gives 8 + 7.5 = 15.5,
                // nitrate 1 and nitrous 10, so 26.5 is removed.
                nitrogen += beddingRate * 30 / 100 * ((TimeBunker / 12.0) / 2);
                nitrate = beddingRate * 1 / 100;
                nitrous = beddingRate * 10 / 100;
            }
            EffluentAtmosphericLoss values = enterprise.GetEffluentNitrogenAtmosphericLosses();
            values.AddValue(NitrogenLossAtmosphericStructureEnum.Lbunker,new []{nitrogen,(nitrate + nitrous), nitrous});
            return nitrogen + nitrate + nitrous;
        }
        
        /// <summary>
        /// Volatilisation fraction by bunker lining; any lining not listed contributes no
        /// volatilisation.
        /// </summary>
        private double GetCoveredVolatisation()
        {
            switch (BunkerLining)
            {
                case (WinPadBunkerLiningEnum.MatsConcreteOrLowDensityPolyethylene):
                    return 0.07;
                case (WinPadBunkerLiningEnum.StrawSolidCow):
                    return 0.08;
                case (WinPadBunkerLiningEnum.StrawSolidDeer):
                    return 0.09;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Both the spray-infrequently and spray-regularly treatments map to the Regularly method.
        /// Any other treatment leaves Sprayed at the pond model's own value.
        /// </summary>
        private void CalculateHoldingPond(NutrientEnum nutrient, double nutrientInPutIn, ref double liquid, ref double pondSludge, LivestockEnterprise enterprise, double unutilisedFeed)
        {
            HoldingPondEffluent effluent = new HoldingPondEffluent(enterprise, Effluent);
            if (LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayinginfrequently ||
                LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayregularly)
            {
                effluent.Sprayed = HoldingPondEffluent.SprayMethod.Regularly;
            }
            else if (LiquidTreatment == WinPadEffTreatEnum.HoldingpondStirsprayregularly)
            {
                effluent.Sprayed = HoldingPondEffluent.SprayMethod.StirredAndSprayedRegularly;
            }

            effluent.CalculateEffluentMovement(nutrient, nutrientInPutIn, unutilisedFeed);
            liquid = effluent.Liquid;
            pondSludge = effluent.PondSludge;
        }

        /// <summary>
        /// Stack losses for the storage time and method are applied before the remaining solid is
        /// exported or added to farm solids.
        /// </summary>
        private void SetEffluentSolids(EnterpriseOnStructure onStructure, NutrientEnum nutrient)
        {
            EffluentStorageLeaching loss = new EffluentStorageLeaching(onStructure.Enterprise);
            Solid = loss.GetStackLossAndAddNitrogenLossFactors(nutrient, TimeStorage, SolidStorage, Solid);
            if (SolidDisposal == SolidDisposalMethodEnum.Exported)
            {
                _farmManager.EffluentSystem.ExportedSolids[nutrient].Value += Solid;
            }
            else
            {
                Effluent.Solids[nutrient].Value += Solid;
            }
        }
        
        /// <summary>
        /// For example, a nutrient value of 40 with TimeApron 6 gives a concrete share of 10.
        /// </summary>
        private double GetConcreteRate(CompositeNutrient nutrientFromPad, NutrientEnum nutrient)
        {
            return nutrientFromPad[nutrient].Value * (TimeApron / 24.0);
        }
        
        private double GetBeddingRate(EnterpriseOnStructure onStructure, CompositeNutrient nutrientFromPad, NutrientEnum nutrient)
        {
            
            // For the same example the bed share is 30, and with TimeApron 24 it is 0.
            var beddingRate = nutrientFromPad[nutrient].Value * (1 - (TimeApron / 24.0));
            // Unused feed joins the bed only when no time is spent on the apron; otherwise it
            // stays for ScrapingNoWater to absorb.
            if (TimeApron == 0)
            {
                beddingRate += onStructure.UnUtilised[nutrient].Value;
                onStructure.UnUtilised[nutrient].Value = 0;
            }
            return beddingRate;
        }
        
        /// <summary>
        /// Loss values scale with cow-hours on concrete. For example, 1000 cow-hours gives 0.065,
        /// 0.065 and 2. With a concreteRate of 3, 3 − 2 − 0.065 = 0.935 is below 1.8, so the third
        /// value becomes 1.8 and 3 − 1.93 = 1.07 is returned.
        /// </summary>
        private double AccomodateConcreteNitrogenLossFactors(EnterpriseOnStructure onStructure, double concreteRate)
        {
            
            var enterprise = onStructure.Enterprise;
            var nitrogen = 0.000065 * GetTimeSpentOnStructureInCowHours(enterprise.Id);
            var nitrate = (0.000065 * GetTimeSpentOnStructureInCowHours(enterprise.Id));
            var nitrousOxide = (0.002 * GetTimeSpentOnStructureInCowHours(enterprise.Id));
            if(concreteRate - nitrousOxide - nitrogen < (0.6 * concreteRate))
            {
                nitrousOxide = concreteRate * 0.6;
            }
           
            EffluentAtmosphericLoss values = enterprise.GetEffluentNitrogenAtmosphericLosses();
            values.AddValue(NitrogenLossAtmosphericStructureEnum.LwinPad,new []{nitrousOxide,(nitrogen + nitrate), nitrate});
            return concreteRate - (nitrousOxide + nitrogen + nitrate);
        }

        /// <summary>
        /// Sums over every wintering pad the enterprise is on, using each pad's own TimeApron and
        /// skipping pads with none. For example, an RSU equivalent of 200, percentages summing to
        /// 50 and 4 hours give 400.
        /// </summary>
        private double GetTimeSpentOnStructureInCowHours(int enterpriseId)
        {
            var value = 0.0;
            IEnumerable<EnterpriseOnStructure> enterpriseOnStructures =
                _farmManager.AnimalsOnStructure.GetByStructure<WinteringPad>(enterpriseId);
            foreach (var animalsOnStructure in enterpriseOnStructures)
            {
                var pad = animalsOnStructure.Structure as WinteringPad;
                if (pad.TimeApron > 0)
                {
                    value += animalsOnStructure.Enterprise.GetDairyMilkerRSUEquivalent() *
                             animalsOnStructure.PercentageOfEnterprise.Sum(p => p.Value) / 100.0 * pad.TimeApron;
                }
            }
            return value;
        }

        /// <summary>
        /// Adds to Solid and Liquid rather than assigning them, so these values pile up on top of
        /// the bed split. Unused feed follows the concrete material, to solid in the first two
        /// branches and to liquid otherwise, and is always cleared.
        /// </summary>
        private void ScrapingNoWater(EnterpriseOnStructure onStructure, NutrientEnum nutrient, double concreteRate, bool solidSeperation, bool scrapedStack)
        {
            
            if (solidSeperation)
            {
                 var liquidRatio = Effluent.GetSeperatedSolidRatio(nutrient);
                 Solid += (concreteRate * liquidRatio);
                 Solid += onStructure.UnUtilised[nutrient].Value;
                 Liquid += (concreteRate * (1 - liquidRatio));
            }
            else if (ManureApron == ManureRemovalMethodEnum.Scrapingnowater && scrapedStack)
            {
                Solid += concreteRate;
                Solid += onStructure.UnUtilised[nutrient].Value;
            }
            else
            {
                Liquid += (concreteRate + onStructure.UnUtilised[nutrient].Value);
            }
            onStructure.UnUtilised[nutrient].Value = 0;
        }

        /// <summary>
        /// Only one of the added dairy effluent, scraped or treatment items is shown. Pond solid
        /// disposal applies only to treatments that keep a pond, so spraying from the sump and full
        /// export omit it.
        /// </summary>
        private void AddLiquidEffluentManagement(ParameterReportBuilder builder)
        {
            ParameterReportBuilder liquidBuilder = builder.NewSubSection("Liquid effluent management");
            
            if (AddedFDE)
            {
                liquidBuilder.CreateItem("Added to farm dairy effluent", AddedFDE);
            }
            else if (Scraped)
            {
                liquidBuilder.CreateItem("Added scraped material to stack", Scraped);
            }
            else
            {
                liquidBuilder.CreateItem("Treatment method", LiquidTreatment);
                if (LiquidTreatment != WinPadEffTreatEnum.Sprayfromsump &&
                    LiquidTreatment != WinPadEffTreatEnum.Allexported)
                {
                    liquidBuilder.CreateItem("Pond solid disposal method", Pondslurry);
                }
            }
        }

        private void AddSolidEffluentManagement(ParameterReportBuilder builder)
        {
            ParameterReportBuilder solidBuilder = builder.NewSubSection("Solid effluent management");
            solidBuilder.CreateItem("Solid disposal method", SolidDisposal);
            solidBuilder.CreateItem("Storage method", SolidStorage);
            // Storage time is listed only when material is actually held in storage.
            if (TimeStorage > 0)
            {
                solidBuilder.CreateItem("Time in storage", TimeStorage);
            }
        }

        private void AddApronSubSection(ParameterReportBuilder builder)
        {
            var subSection = builder.NewSubSection("Concrete apron management");
            subSection.CreateItem("Time spent on concrete feed pad", "hours", TimeApron);
            subSection.CreateItem("Manure removal method", ManureApron);
            subSection.CreateItem("Solids separated", SolidSepApron);
            subSection.CreateItem("Scraped material store in stack", StackApron);
        }

        /// <summary>
        /// Covered stack storage sets the straw-at-start flag passed to the shared dung
        /// storage-time calculation.
        /// </summary>
        protected double GetDungStorageTime(int timeStorage, double dungStored)
        {
            var shouldUseStrawAtStart = SolidStorage == StackStorageMethodEnum.Covered;
            return EffluentDistributionModel.GetDungStorageTime(timeStorage, dungStored, shouldUseStrawAtStart);
        }
    }
}
