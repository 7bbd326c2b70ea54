/*
 * Copies block soil, drainage and soil-test values, block supplements, tree and wetland blocks,
 * monthly stock-number changes, wintering-pad settings and crop fertiliser inputs from the
 * `_farmV6` source model into the schema objects held by `_resources` and `_management`. Most
 * values are assigned straight across or turned into enums through `GetEnum`, and some source
 * codes are shifted first because they are one-based or offset. `LoadBlockSupplements()` finds
 * each destination block in `_resources.ListOfBlocks` by the source block's position, so that list
 * must already hold blocks in the same order as `_farmV6.Blocks`.
 * `LoadChangeInMonthlyStockNumbers` writes into enterprises and monthly stock records that must
 * already exist in `_resources`.
 */
using System;
using System.Linq;
using TalbeVio.Schema;
using Lorrora;

namespace TalbeVio
{
    internal partial class OvrConversion
    {
        /// <summary>
        /// Writes into `destBlock.SoilDrainage`, which must already exist. Pug occurrence and drain
        /// depth are copied only when the source value is present, so otherwise their existing
        /// values are kept.
        /// </summary>
        void LoadBlockSoilDrainage(OvrBlockV6 block55, PastoralBlockType destBlock)
        {
            destBlock.SoilDrainage.ProfileDrainageClass = GetEnum<DrainageClassEnum>(block55.ProfileDrainageClass);
            destBlock.SoilDrainage.WaterTablePresent = block55.WaterTablePresent;
            destBlock.SoilDrainage.HydrophobicCondition = GetEnum<HydrophobicityEnum>(block55.Hydrophobicity);
            destBlock.SoilDrainage.DrainageMethod = GetEnum<DrainageMethodEnum>(block55.DrainageMethod);
            destBlock.SoilDrainage.PropDrained = block55.PropDrained;
            // `PugOccurrence` counts from 1, and 0 or below means none. `PugOccurrence` 1 passes 0
            // to `GetEnum`, and 3 passes 2.
            if (block55.PugOccurrence > 0)
                destBlock.SoilDrainage.PugOccurence = GetEnum<PugOccurenceEnum>(block55.PugOccurrence - 1);
            // A negative depth means no drain depth, and DepthToDrain is left unset.
            if (block55.DepthToDrain >= 0)
                destBlock.SoilDrainage.DepthToDrain = GetEnum<DepthLayersEnum>(block55.DepthToDrain);
            destBlock.SoilDrainage.DrainSpace = block55.DrainSpace;
            destBlock.SoilDrainage.ArtificialWetlandArea = block55.DrEffectiveArea;
            // `Math.Max` makes a negative `DrCondition` convert the same way as 0, so `GetEnum`
            // never receives a negative value here.
            destBlock.SoilDrainage.ArtificialWetlandCondition =
                GetEnum<ArtificialWetlandConditionEnum>(Math.Max(0, block55.DrCondition));
        }

        /// <summary>
        /// Writes into `destBlock.Soil.SoilSettings`, which must already exist.
        /// </summary>
        void LoadBlockSoilSettings(OvrBlockV6 block55, BlockType destBlock)
        {
            destBlock.Soil.SoilSettings.KLeachingPotential = block55.KleachingPot;
            destBlock.Soil.SoilSettings.NImmobilisationPotential =
                GetEnum<NImmobPotentialEnum>(block55.NImmobPotential);
        }

        /// <summary>
        /// Each soil-test field is paired with its source field only by these assignments, and
        /// several names differ between the two sides (for example `PESo` goes to `OrganicS`), so
        /// check both sides when adding or renaming a test.
        /// </summary>
        void LoadBlockSoilTests(OvrBlockV6 block55, BlockType destBlock)
        {
            destBlock.Soil.SoilTests.OlsenP = block55.Olsenp;
            destBlock.Soil.SoilTests.QTK = block55.QtK;
            destBlock.Soil.SoilTests.QTCa = block55.QTCa;
            destBlock.Soil.SoilTests.QTMg = block55.QTMg;
            destBlock.Soil.SoilTests.QTNa = block55.QTna;
            destBlock.Soil.SoilTests.OrganicS = block55.PESo;
            destBlock.Soil.SoilTests.TotalS = block55.TotalStest;
            destBlock.Soil.SoilTests.QTSO4 = block55.QTSO4;
            destBlock.Soil.SoilTests.ASC = block55.AEC;
            destBlock.Soil.SoilTests.TBKReserveK = block55.KreserveTest;
            destBlock.Soil.SoilTests.KReserveStatusOption = GetEnum<KReserveStatusEnum>(block55.Kres);
        }

        /// <summary>
        /// `blockCount` goes up for every source block, including skipped ones, so it stays equal
        /// to the block's position and picks the matching entry in `_resources.ListOfBlocks`. Only
        /// block types 1 and 3 have their supplements loaded.
        /// </summary>
        void LoadBlockSupplements()
        {
            var blockCount = 0;
            foreach (var ovrBlock in _farmV6.Blocks)
            {
                if (ovrBlock.BlockType == 1 || ovrBlock.BlockType == 3)
                    LoadBlockSupplements(ovrBlock, _resources.ListOfBlocks[blockCount]);
                ++blockCount;
            }

        }

        /// <summary>
        /// For each block supplement this builds a `SupplementType`, registers it in `_resources`,
        /// adds a harvest rule tying it to this block, and then records where the supplement goes
        /// according to `Destination`.
        /// </summary>
        void LoadBlockSupplements(OvrBlockV6 ovrBlock, BlockType block)
        {
            foreach (var s in ovrBlock.BlockSupplements)
            {
                var suppV6 = s.SuppCalcItem;

                // The category worked out here is only a starting value: the switch below sets
                // `Category` again for every `SuppType`, so the final category always comes from
                // that switch.
                var category = ConvertRemovedSupplementCateory(suppV6.SuppType);

                // `SuppType` 0 means no supplement, so no supplement, harvest rule or destination
                // is created for that entry.
                if (suppV6.SuppType == 0)
                    continue;

                // Every supplement gets the storage loss for code 1, whatever the source data
                // says.
                var storageConditions = GetSupplementStorageLoss(1);

                var supplement = new SupplementType { Category = category, StorageCondition = storageConditions };
                LoadCalcItemIntoSupplement(supplement, suppV6);

                // Codes 1 to 4 map to grains and pulses, silage, hay and process by-products. Any
                // other non-zero code gives `None`.
                switch (suppV6.SuppType)
                {
                    case 1:
                        supplement.Category = SupplementCategoryEnum.GrainsPulses;
                        break;
                    case 2:
                        supplement.Category = SupplementCategoryEnum.Silage;
                        break;
                    case 3:
                        supplement.Category = SupplementCategoryEnum.Hay;
                        break;
                    case 4:
                        supplement.Category = SupplementCategoryEnum.Processbyproducts;
                        break;
                    default:
                        supplement.Category = SupplementCategoryEnum.None;
                        break;
                }
                
                // The supplement is registered before the rule is built, and the rule copies
                // `supplement.ID` as it stands at this point.
                _resources.ListOfSupplements.Add(supplement);

                // rule
                var rule = new HarvestSupplementRuleType
                {
                    Supplement = supplement,
                    SupplementID = supplement.ID,
                    BlockID = block.ID
                };


                _management.ListOfSupplementManagementRules.Add(rule);

                // The applied-block flags are parsed for every supplement but are only used by the
                // block destination below.
                var blockAppliedList = Utils.CSVToBoolList(s.BlockApplied.BlockAppliedst);

                // Codes outside 0 to 6 match no case, so the supplement and its harvest rule are
                // kept but no destination is recorded.
                switch (s.Destination)
                {
                    // not fed at all
                    case 0:
                        break;

                        // only used on blocks
                    case 1:
                        {
                            // The stored integer is cast straight to the enum with no range check.
                            var destBlockCat = (SuppOutBlockCategoryEnum) s.BlockCategory;
                            // The availability rule returned here is then adjusted with this
                            // block's ID and the parsed applied-block flags.
                            var availabilityRule = LoadSupplementDestinationPaddocks(destBlockCat, supplement,s.AnimalType, s.SupplementMonths, 1, s.MonSupForBlock);

                            FixUpSupplementsOnBlockAllocation(availabilityRule, destBlockCat, block.ID, blockAppliedList);
                        }
                        break;

                        // wintering pad
                    case 2:
                        // Destinations 2 to 6 differ only in the destination enum passed. Note
                        // that code 4, labelled tank, maps to `MilkingShed`.
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.WinteringPad,
                            supplement, s.AnimalType, 1);
                        break;

                        // feed pad
                    case 3:
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.FeedPad,
                            supplement, s.AnimalType, 1);
                        break;

                        // tank
                    case 4:
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.MilkingShed,
                            supplement, s.AnimalType, 1);
                        break;

                        // Off farm
                    case 5:
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.OffFarm,
                            supplement, s.AnimalType, 1);
                        break;

                        // storage
                    case 6:
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.ToStorage,
                            supplement, s.AnimalType, 1);
                        break;
                }
            }
        }

        /// <summary>
        /// The tree block is added to `ListOfBlocks` before its fields are filled. Because the list
        /// holds the same object, the values set afterwards still appear in the list. `Area_ha` is
        /// set in the initialiser and again below to the same value.
        /// </summary>
        void LoadBlockTree(OvrBlockV6 block55)
        {
            var blockTree = new TreeBlockType { Name = block55.Name, Area_ha = block55.Area };
            _resources.ListOfBlocks.Add(blockTree);

            blockTree.Area_ha = block55.Area;
            blockTree.DistanceFromCoast_km = block55.Coast;
            blockTree.Climate.MeanAnnualRainfall_mm = block55.Rain;
            blockTree.BushType = GetEnum<BushTypeEnum>(block55.BushType);
        }

        /// <summary>
        /// Builds a wetland block from the source block's wetland fields and adds it to
        /// `_resources.ListOfBlocks` before reading its catchment ratios.
        /// </summary>
        void LoadBlockWetland(OvrBlockV6 block)
        {

            var wetlands = new WetlandsBlockType() { Name = block.Name, Area_ha = block.Area };

            wetlands.Wetland.EffectiveArea = block.WetEffArea;
            wetlands.Wetland.CatchmentArea = block.WetCatchArea;
            // `WetConvergence` counts from 1, and 0 or below leaves `CatchmentConvergence` unset.
            // A value of 2 passes 1 to `GetEnum`.
            if (block.WetConvergence > 0)
                wetlands.Wetland.CatchmentConvergence = GetEnum<WetlandConvergenceEnum>(block.WetConvergence - 1);
            wetlands.Wetland.Type = GetEnum<WetlandTypeEnum>(block.WetType);
            wetlands.Wetland.CatchmentAquitardDepth = GetEnum<WetlandAquitardEnum>(block.WetAquitard);
            wetlands.Wetland.WetlandOffFarmType = GetEnum<WetlandOffFarmTypeEnum>(block.WetOffFarmType);
            // Condition codes are shifted by +4 before conversion, and 0 or below leaves
            // `Condition` unset. `WetCondition` 1 passes 5, and 3 passes 7.
            if (block.WetCondition > 0)
                wetlands.Wetland.Condition = GetEnum<WetlandConditionTypeEnum>(block.WetCondition + 5 - 1);

            _resources.ListOfBlocks.Add(wetlands);

            // wetland block ratios

            var csvList = Utils.CSVToIntList(block.WetBlockRatiost);
            // Position 0 of the ratio list is the off-farm catchment area, and position i from 1
            // upward belongs to the block with ID i-1. The loop stops at `_blockNumbers`+1 entries
            // or at the end of the list, whichever comes first. For "0,30,0,70", nothing is
            // recorded off farm, block 0 gets 30 and block 2 gets 70.
            for (var i = 0; i < _blockNumbers + 1 && i < csvList.Count; ++i)
            {
                var value = csvList[i];
                // Zero or negative ratios are skipped, so no block entry is created for them.
                if (value <= 0) continue;
                if (i == 0)
                {
                    wetlands.Wetland.OffFarmCatchmentArea = value;
                }
                else
                {
                    wetlands.Wetland.ListOfBlocks.Add(new PercentCatchmentAreaByBlockTypeItem
                    {
                        BlockID = i - 1,
                        Value = value
                    });
                }
            }
        }


        /// <summary>
        /// Passes each source block's zero-based position to `LoadBlock`, in source order.
        /// </summary>
        void LoadBlocks()
        {
            var blockCount = 0;
            foreach (var ovrBlock in _farmV6.Blocks)
            {
                LoadBlock(ovrBlock, blockCount);
                ++blockCount;
            }

        }

        /// <summary>
        /// Copies the source calculation item onto the supplement. `Dimension1` to `Dimension3`
        /// become bale height, width and depth in that order, and `Weight` is cast to `double`.
        /// </summary>
        void LoadCalcItemIntoSupplement(SupplementType supplement, OvrSuppCalcItemV6 s)
        {
            supplement.AreaCut = s.AreaCut;
            supplement.BaleEquivalents = s.BaleEquivalents;
            supplement.BaleHeight_cm = s.Dimension1;
            supplement.BaleWidth_cm = s.Dimension2;
            supplement.BaleDepth_cm = s.Dimension3;

            supplement.IsDryWeight = s.DryWeightBasis;
            supplement.NumberCuts = s.NumberCuts;
            supplement.NumberCutsAutumn = s.NumberCutsAut;

            supplement.NumberOfBales = s.Bales;
            supplement.SilageStack = s.SilageStack;
            supplement.StackContained = s.StackContained;
            supplement.Wrapped = s.PlasticWrapped;
            supplement.Volume_cubicmetres = s.Volume;
            supplement.Weight_t = (double)s.Weight;
            supplement.Wilted = GetEnum<SilageCuttingMethodEnum>(s.Wilted);
            supplement.PastureType = GetEnum<PastureTypeEnum>(s.PastureType);
            supplement.PackagingMethod = GetEnum<PackagingMethodEnum>(s.Packaging);
            supplement.EstimationMethod = GetEnum<EstimationMethodEnum>(s.EstimationMethod);
        }

        /// <summary>
        /// Each reconciliation row with a positive `Ansys` code becomes a change record. It is
        /// attached to the matching month of the first enterprise of the species chosen by that
        /// code: 1 dairy, 3 sheep, 4 beef, 5 deer, 6 dairy goat. Rows with other codes, or with no
        /// enterprise of that species, are built and then dropped.
        /// </summary>
        void LoadChangeInMonthlyStockNumbers()
        {
            # region ent
            foreach (var monthlyChange in _farmV6.MonthStockReconcil)
            {
                if (monthlyChange.Ansys <= 0) continue;

                var change = new ChangeInStockNumbersDuringMonthType
                {
                    Month = GetEnum<MonthEnum>(monthlyChange.Month),
                    StartNumber = monthlyChange.StartNumber,
                    FromAnotherMob = monthlyChange.FromAnotherMob,
                    ToAnotherMob = monthlyChange.ToAnotherMob,
                    Deaths = monthlyChange.Deaths,
                    GrazedOff = monthlyChange.GrazeOff,
                    GrazedOffDistanceTravelled = monthlyChange.GrazeOffDist,
                    GrazedOffReturn = monthlyChange.GrazeReturn,
                    GrazedOffReturnDistanceTravelled = monthlyChange.GrazeReturnDist,
                    BroughtOn = monthlyChange.broughtOn,
                    BroughtOnDistanceTravelled = monthlyChange.broughtOnDist,
                    SoldStore = monthlyChange.SoldStore,
                    SoldStoreDistanceTravelled = monthlyChange.SoldStoreDist,
                    SoldWorks = monthlyChange.SoldWorks,
                    SoldWorksDistanceTravelled = monthlyChange.SoldWorksDist
                };

                // `GetEnum` is run again each time this predicate is checked. The beef, deer and
                // goat branches below repeat the same test inline instead of using it.
                Func<MonthNumbersType, bool> isMonth = p => p.Month == GetEnum<MonthEnum>(monthlyChange.Month);

                // dairy
                if (monthlyChange.Ansys == 1)
                {
                    if (_resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.Dairy).Count() > 0)
                    {
                        var dairy = new DairyEnterpriseType();
                        // The object created just above is replaced at once. The cast throws if
                        // the first dairy enterprise is not a `DairyEnterpriseType`.
                        dairy = (DairyEnterpriseType)
                                _resources.ListOfEnterprises
                                    .Where(p => p.Species == SpeciesEnum.Dairy).First();

                        // `ColumnNumber` counts from 1, so column 1 reads stock record 0.
                        // `First()` throws if that record has no month equal to the row's month.
                        var month = dairy.ListOfMonthlyStockRecs[monthlyChange.ColumnNumber - 1].ListOfMonthNumbers
                            .Where(p => isMonth(p)).First();
                        month.ChangeInStockNumbers = change;
                    }
                }
                // sheep
                if (monthlyChange.Ansys == 3)
                {
                    if (_resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.Sheep).Any())
                    {
                        var sheep = new SheepEnterpriseType();
                        sheep = (SheepEnterpriseType)
                                _resources.ListOfEnterprises
                                    .Where(p => p.Species == SpeciesEnum.Sheep).First();

                        // Same lookup as the dairy branch: column 1 reads record 0, and a missing
                        // month makes `First()` throw.
                        var month = sheep.ListOfMonthlyStockRecs[monthlyChange.ColumnNumber - 1].ListOfMonthNumbers
                            .Where(p => isMonth(p)).First();
                        month.ChangeInStockNumbers = change;
                    }
                }
                // beef
                if (monthlyChange.Ansys == 4)
                {
                    if (_resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.Beef).Count() > 0)
                    {
                        var beef = new BeefEnterpriseType();
                        beef = (BeefEnterpriseType)
                                _resources.ListOfEnterprises
                                    .Where(p => p.Species == SpeciesEnum.Beef).First();

                        // Same lookup pattern as dairy and sheep, with the month test written
                        // inline.
                        var month = beef.ListOfMonthlyStockRecs[monthlyChange.ColumnNumber - 1].ListOfMonthNumbers
                            .Where(p => p.Month == GetEnum<MonthEnum>(monthlyChange.Month)).First();

                        month.ChangeInStockNumbers = change;
                    }
                }
                // deer
                if (monthlyChange.Ansys == 5)
                {
                    if (_resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.Deer).Count() > 0)
                    {
                        var deer = new DeerEnterpriseType();
                        deer = (DeerEnterpriseType)
                                _resources.ListOfEnterprises
                                    .Where(p => p.Species == SpeciesEnum.Deer).First();

                        var month = deer.ListOfMonthlyStockRecs[monthlyChange.ColumnNumber - 1].ListOfMonthNumbers
                            .Where(p => p.Month == GetEnum<MonthEnum>(monthlyChange.Month)).First();

                        month.ChangeInStockNumbers = change;
                    }
                }
                // goats
                if (monthlyChange.Ansys == 6)
                {
                    if (_resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.DairyGoat).Any())
                    {
                        var goat = new DairyGoatEnterpriseType();
                        goat = (DairyGoatEnterpriseType)
                                _resources.ListOfEnterprises
                                    .Where(p => p.Species == SpeciesEnum.DairyGoat).First();

                        var month = goat.ListOfMonthlyStockRecs[monthlyChange.ColumnNumber - 1].ListOfMonthNumbers
                            .Where(p => p.Month == GetEnum<MonthEnum>(monthlyChange.Month)).First();

                        month.ChangeInStockNumbers = change;
                    }
                }
            }

# endregion
        }

        /// <summary>
        /// Fills the pad from the source's AS-prefixed fields. `TimeApron` is only overwritten when
        /// the source value is positive, otherwise the pad's existing value stays.
        /// </summary>
        void LoadCoveredWinterPad(OvrWinterPadV6 source, WinteringPadStructureType winterPad)
        {
            winterPad.BunkerLining = GetEnum<WinPadBunkerLiningEnum>(source.ASBunkerLining);
            winterPad.UnLinedCleaning = GetEnum<ManureRemovalMethodEnum>(source.ASUnlineCleaning);
            winterPad.ScrapedStack = source.ASScrapedStack;
            winterPad.SolidSeparation = source.ASSolidSeparation;
            winterPad.TimeBunker = source.ASTimeBunker;
            winterPad.LiquidDrained = source.ASLiquidDrained;
            if (source.ASTimeApron > 0)
                winterPad.TimeApron = source.ASTimeApron;
            winterPad.ManureApron = GetEnum<ManureRemovalMethodEnum>(source.ASManureApron);
            winterPad.SolidSepApron = source.ASSolidSepApron;
            winterPad.StackApron = source.ASStackApron;
            winterPad.SolidDisposal = GetEnum<SolidDisposalMethodEnum>(source.ASsoliddisposal);
            winterPad.SolidStorage = GetEnum<StackStorageMethodEnum>(source.ASsolidstorage);
            winterPad.TimeStorage = source.ASTimeStorage;
            winterPad.LiquidTreatment = GetEnum<WinPadEffTreatEnum>(source.ASLiquidTreatment);
            winterPad.Pondslurry = GetEnum<SolidDisposalMethodEnum>(source.ASPondslurry);
            winterPad.AddedFDE = source.ASAddedFDE;

        }

        /// <summary>
        /// Writes several of the same pad fields as the covered version (apron time, manure,
        /// separation, stacking, disposal, storage, treatment, slurry, added FDE) but from the
        /// source's plain-named fields.
        /// </summary>
        void LoadUnCoveredWinterPad(OvrWinterPadV6 source, WinteringPadStructureType winterPad)
        {
            winterPad.Surface = GetEnum<StandOffSurfaceEnum>(source.surface);
            winterPad.Lined = source.Lined;
            winterPad.Scraped = source.Scraped;
            // The `Concrete` value is used as the apron time, and only when it is positive.
            if (source.Concrete > 0)
                winterPad.TimeApron = source.Concrete;
            winterPad.ManureApron = GetEnum<ManureRemovalMethodEnum>(source.manure);
            winterPad.SolidSepApron = source.SolidSeparation;
            winterPad.StackApron = source.ScrapedStack;
            winterPad.SolidDisposal = GetEnum<SolidDisposalMethodEnum>(source.soliddisposal);
            winterPad.SolidStorage = GetEnum<StackStorageMethodEnum>(source.solidstorage);
            winterPad.TimeStorage = source.TimeStorage;
            winterPad.LiquidTreatment = GetEnum<WinPadEffTreatEnum>(source.LiquidTreatment);
            winterPad.Pondslurry = GetEnum<SolidDisposalMethodEnum>(source.pondslurry);
            winterPad.AddedFDE = source.AddedFDE;
        }
        /// <summary>
        /// Goes through each fertiliser input month of a crop month. Empty months are skipped, and
        /// each kind of fertiliser present in a month is handed to its own loader.
        /// </summary>
        void LoadCropFertiliser(OvrCropBlockMonthV6 cropMonth, CropDetailMonthType cropDetailMonth, int sourceBlockID)
        {
            FertiliserCropApplicationRuleType fertRule;
            // go through the months..
            foreach (var month in cropMonth.FertInputMonths)
            {
                if (!month.HasValues()) continue;
                // `fertRule` is cleared every month and replaced by a new rule for each fertiliser
                // kind present. Each rule gets the crop detail ID and source block ID only after
                // its loader has run.
                fertRule = null;
                var cropFert = new FertiliserCropApplicationMonthType();
                cropFert.NFertAppMethod = GetEnum<NitrogenFertAppMethodEnum>(month.Incorporated);
                // A month of 0 means "same as the crop detail month". The source object is changed
                // in place so the loaders below see the real month.
                if (month.Month == 0) month.Month = (int)cropDetailMonth.Month;
                if (month.FertForm.HasValues())
                {
                    fertRule = new FertiliserCropApplicationRuleType();
                    LoadBlockFertiliserFertForm(month, fertRule, cropFert);

                    fertRule.CropID = cropDetailMonth.ID;
                    fertRule.BlockID = sourceBlockID;
                }

                if (month.FertiliserObject.HasValues())
                {
                    // Fertiliser objects go through a list loader that takes the crop detail,
                    // block ID and incorporation setting, instead of a rule and `cropFert`.
                    LoadCropFertiliserList(month.FertiliserObject, cropDetailMonth, sourceBlockID, month.Incorporated);
                }

                if (month.Lime.HasValues())
                {
                    fertRule = new FertiliserCropApplicationRuleType();
                    LoadBlockFertiliserLime(month, fertRule, cropFert);

                    fertRule.CropID = cropDetailMonth.ID;
                    fertRule.BlockID = sourceBlockID;
                }
                if (month.OtherFert.HasValues())
                {
                    fertRule = new FertiliserCropApplicationRuleType();
                    LoadBlockFertiliserOther(month, fertRule, cropFert);

                    fertRule.CropID = cropDetailMonth.ID;
                    fertRule.BlockID = sourceBlockID;
                }
                if (month.SolubleFert.HasValues())
                {
                    fertRule = new FertiliserCropApplicationRuleType();
                    LoadBlockFertiliserSolubleFert(month, fertRule, cropFert);

                    fertRule.CropID = cropDetailMonth.ID;
                    fertRule.BlockID = sourceBlockID;
                }

            }
        }

    }
}
