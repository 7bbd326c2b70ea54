/*
 * Converts parts of a v6 farm record (_farmV6) into schema objects collected in _resources: dairy
 * goat animal-health products, a beef enterprise built from monthly stock reconciliation, and
 * blocks of each type. LoadBlock sends each block to a type-specific loader. The helpers here fill
 * the shared pieces of a block: animals on the block, climate, crop details, nitrate inhibitor,
 * effluent and fertiliser. Order matters: LoadDairyGoatAnimalHealth and LoadBlockAnimals only look
 * up enterprises already in _resources.ListOfEnterprises, so those enterprises must be loaded
 * first. LoadBeefStockRec adds its own beef enterprise.
 */
using System;
using System.Collections.Generic;


using System.Xml.Serialization;
using System.Windows.Forms;
using TalbeVio.Schema;
using System.Linq;



namespace TalbeVio
{
    // A class to convert a farm in version v6.X format into XML
    internal partial class OvrConversion
    {

        #region Stock reconciliation
        /// <summary>
        /// Adds up to two salt-block products and one bulk-product entry to the animal-health list,
        /// all tied to the farm's dairy goat enterprise. SingleOrDefault returns null when there is
        /// no dairy goat enterprise, and throws if there is more than one.
        /// </summary>
        void LoadDairyGoatAnimalHealth()
        {
            // Find the dairy goat enterprise
            var enterprise = _resources.ListOfEnterprises.OfType<DairyGoatEnterpriseType>().SingleOrDefault();

            // With no dairy goat enterprise there is nothing to attach products to, so none of the
            // v6 goat salt or bulk values are carried over.
            if (enterprise == null)
                return;
            // A salt-block type code of zero or less means slot 1 is empty. Slot 2 below is
            // checked on its own, so either slot, both or neither can produce a product.
            if (_farmV6.saltblocktype_dairygoat1 > 0)
            {
                var salt = new SaltBlockProductType { EnterpriseID = enterprise.ID };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(salt);
                salt.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairygoat1);
                salt.NumberPerYear = _farmV6.saltblockrate_dairygoat1;
                // All seven nutrients (N, P, K, S, Ca, Mg, Na) are added in this fixed order, and
                // each gets an entry even when its v6 value is zero.
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairygoat1N });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairygoat1P });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairygoat1K });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairygoat1S });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairygoat1Ca });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairygoat1Mg });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairygoat1Na });
                salt.SaltWeight = _farmV6.salt_dairygoat1Wt;
            }

            // Second salt-block slot. It is handled the same way as slot 1 but reads the fields
            // ending in 2.
            if (_farmV6.saltblocktype_dairygoat2 > 0)
            {
                var salt = new SaltBlockProductType { EnterpriseID = enterprise.ID };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(salt);
                salt.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairygoat2);
                salt.NumberPerYear = _farmV6.saltblockrate_dairygoat2;
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairygoat2N });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairygoat2P });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairygoat2K });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairygoat2S });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairygoat2Ca });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairygoat2Mg });
                salt.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairygoat2Na });
                salt.SaltWeight = _farmV6.salt_dairygoat2Wt;
            }
            // One bulk-product entry is made if any of the six yearly totals is positive. All six
            // totals are then copied, so the zero ones come through as zero. For example, only 5
            // kg of salt gives one entry with Salt_kgYr 5 and the other five fields at 0.
            if (_farmV6.TotalMgOdairygoat > 0 || _farmV6.TotalMgCldairygoat > 0 || _farmV6.TotalMgSO4dairygoat > 0 || _farmV6.TotalSaltdairygoat > 0 || _farmV6.TotalLimeFlourdairygoat > 0 || _farmV6.TotalPdairygoat > 0)
            {
                var ot = new BulkProductApplicationProductType() { EnterpriseID = enterprise.ID };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(ot);

                // This sets the same ID the object initializer above has already set.
                ot.EnterpriseID = enterprise.ID;
                ot.MgOxide_kgYr = _farmV6.TotalMgOdairygoat;
                ot.MgSulphate_kgYr = _farmV6.TotalMgSO4dairygoat;
                ot.MgChloride_kgYr = _farmV6.TotalMgCldairygoat;
                ot.Salt_kgYr = _farmV6.TotalSaltdairygoat;
                ot.LimeFlour_kgYr = _farmV6.TotalLimeFlourdairygoat;
                ot.Phosphate_kgYr = _farmV6.TotalPdairygoat;
            }
        }

        /// <summary>
        /// Always creates and adds a beef enterprise that uses the monthly stock-reconciliation
        /// method, even when no mob has animals. It then adds one monthly stock class per mob with
        /// a positive count. GetBeefNumbers(row, mob) is read with row 0 as the head count, row 1
        /// as the breed code, and rows 3 to 14 as monthly numbers.
        /// </summary>
        void LoadBeefStockRec()
        {
            var enterprise = new BeefEnterpriseType()
            {
                Species = SpeciesEnum.Beef,
                 SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec ,
                ParturitionPercentage = _farmV6.StockRecon.calvingpercent,
                WeaningWeight_kg = _farmV6.StockRecon.Beefweanwt ,
                ParturitionDay = _farmV6.StockRecon.calvingday ,
                ParturitionMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.calvingmonth),
                WeaningDay = _farmV6.StockRecon.Beefweaningday,
                WeaningMonth =  GetEnum<MonthEnum>(_farmV6.StockRecon.Beefweaningmonth),
                ReplacementRate = _farmV6.StockRecon.BeefReplacements,
            
            };
            _resources.ListOfEnterprises.Add(enterprise);

            // These working variables are declared outside the loops and overwritten on each pass.
            // Their values are only used inside the iteration that sets them.
            int count=0;
            int c = 0, n=0;
            for (int mob = 0; mob < MaxAnimalNumbers; mob++)
            {
                // Mobs with a count of zero or less are skipped entirely: they get no class, no
                // breed lookup and no monthly numbers.
                count = _farmV6.StockRecon.GetBeefNumbers(0, mob);
                if (count > 0)
                {
                    var mob1 = new BeefMonthlyStockClassType();
                    // The class is added to the enterprise before its values are filled in by the
                    // two calls below.
                    enterprise.ListOfMonthlyStockRecs.Add(mob1);
                    int br=_farmV6.StockRecon.GetBeefNumbers(1, mob);
                    // A breed code of 0 or less means crossbreed (Beef Type). Any other code is stored one
                    // higher than the enum value, so br = 3 becomes enum value 2.
                    var breed = BeefBreedEnum.BeefType;
                    if (br > 0)
                        breed = GetEnum<BeefBreedEnum>(br - 1);

                    // Passes the GetBeefNumbers method itself, so GetMobAttributes can read
                    // further rows for this mob from the same table.
                    var attributes = GetMobAttributes(mob1, mob, _farmV6.StockRecon.GetBeefNumbers);
                    GetBeefValuesFromAnClass(mob1, count, breed, attributes);
                    // Rows 3 to 14 hold twelve monthly numbers. Each row maps to month value m +
                    // 4, wrapped past 12. For example, row 3 gives 7, row 8 gives 12, row 9 gives
                    // 13 - 12 = 1, and row 14 gives 18 - 12 = 6. The twelve rows therefore run
                    // from month value 7 round to month value 6.
                    for (int m = 3; m < 15; m++)
                    {
                        n = _farmV6.StockRecon.GetBeefNumbers(m, mob);
                        // Only months with a positive number are recorded, so a mob can end up
                        // with fewer than twelve month entries.
                        if (n > 0)
                        {
                            c = m + 4;
                            if (c > 12)
                                c = c - 12;
                            var no=new MonthNumbersType(){Month = GetEnum<MonthEnum>(c), Number = n};
                            
                            mob1.ListOfMonthNumbers.Add(no);
                        }
                    }
                }                
            }
        }
#endregion Stock reconciliation

        #region Block
        /// <summary>
        /// Casts the stored integer to BlockTypeEnum and passes the block to the matching loader. A
        /// value that matches none of the nine cases reaches default, and that block is dropped
        /// with no error.
        /// </summary>
        void LoadBlock(OvrBlockV6 block, int index)
        {
            var bt = (BlockTypeEnum) block.BlockType;
            switch (bt)
            {
                case BlockTypeEnum.Pastoral:
                    LoadBlockPastoral(block);
                    break;
                case BlockTypeEnum.Fodder:
                    LoadFodderBlock(block);
                    break;
                case BlockTypeEnum.CutAndCarry:
                    LoadCutCarryBlock(block);
                    break;
                case BlockTypeEnum.FruitCrop:
                    LoadFruitCropBlock(block);
                    break;
                case BlockTypeEnum.Cropping:
                    LoadBlockCrop(block);
                    break;
                case BlockTypeEnum.TreeAndScrub:
                    LoadBlockTree(block);
                    break;
                case BlockTypeEnum.Riparian:
                    LoadRiparianBlock(block);
                    break;
                case BlockTypeEnum.Wetland:
                    LoadBlockWetland(block);
                    break;
                case BlockTypeEnum.House:
                    LoadBlockHouse(block);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Counts how many of the seven stock-unit fields on the block are positive, giving a
        /// result from 0 to 7. LoadBlockAnimals uses a result of 0 to mean the block gives no
        /// per-species split.
        /// </summary>
        private int GetNumberOfBlockAnimalCounts(OvrBlockV6 block)
        {
            int t = 0;
            if (block.StockUnitDairy > 0) t++;
            if (block.StockUnitSheep > 0) t++;
            if (block.StockUnitBeef > 0) t++;
            if (block.StockUnitDeer > 0) t++;
            if (block.StockUnitDairyGoats > 0) t++;
            if (block.StockUnitOther > 0) t++;
            if (block.StockUnitDairyRep > 0) t++;
            return t;

        }
        /// <summary>
        /// Fills animalOnBlock in one of two ways. In the first, every enterprise already loaded
        /// gets an entry with a pasture share of 0. That path is used when there is exactly one
        /// predetermined enterprise, when stock ratios are to be updated and at least one exists,
        /// or when the block has no positive stock units. Otherwise, only the species flagged on
        /// the block get entries, and each block stock-unit value becomes that entry's share.
        /// </summary>
        private void LoadBlockAnimals(OvrBlockV6 block, List<AnimalOnBlockType> animalOnBlock)
        {
            int enterpriseId=0;
            int c = PreDeterminedEnterpriseCount();
            if (c == 1 || (_farmV6.UpdateStockRatios && c > 0) || GetNumberOfBlockAnimalCounts(block) == 0)
            {
                // Never changed in this branch, so every entry added here has a
                // PercenBlockPastureProd of 0.
                double percentage = 0d;
                foreach(var e in _resources.ListOfEnterprises)
                {
                    switch (e.Species)
                    {

                        // The Dairy species covers both milking and replacement enterprises, so
                        // the concrete type decides which on-block type is created.
                        case SpeciesEnum.Dairy:
                        {
                            if (e is DairyEnterpriseType)
                            {
                                if (HasDairy((DairyEnterpriseType) e))
                                {
                                    animalOnBlock.Add(new DairyOnBlockType()
                                    {
                                        EnterpriseID = e.ID, 
                                        PercenBlockPastureProd =  percentage
                                           , HasStreamAccess = block.StreamAccess
                                    });
                                }
                            }
                            else if (e is DairyReplacementEnterpriseType)
                            {
                                // The replacement check is made against the first
                                // DairyEnterpriseType in the list, not against e. The ID used is
                                // also the first replacement enterprise's ID found by Find, not
                                // e.ID.
                                if (HasDairyReplacements((DairyEnterpriseType) _resources.ListOfEnterprises.Find(p=>p is DairyEnterpriseType)))
                                {
                                    int id = _resources.ListOfEnterprises.Find(p => p is DairyReplacementEnterpriseType).ID;
                                    
                                    animalOnBlock.Add(new DairyReplacementOnBlockType()
                                    {
                                        EnterpriseID = id, 
                                        PercenBlockPastureProd =  percentage
                                        ,HasStreamAccess = block.StreamAccess
                                    });
                                }
                            }
                            break;
                        }
                        // Unlike dairy, the sheep, beef, deer, dairy goat and other entries below
                        // are added for every matching enterprise, with no extra check that the
                        // enterprise has animals.
                        case SpeciesEnum.Sheep:
                            animalOnBlock.Add(new SheepOnBlockType()
                            {
                                EnterpriseID = e.ID, 
                                PercenBlockPastureProd =  percentage
                                ,IsMerino = block.Merino
                            });
                            break;
                        case SpeciesEnum.Beef:
                            animalOnBlock.Add(new BeefOnBlockType()
                            {
                                EnterpriseID = e.ID, 
                                PercenBlockPastureProd =  percentage
                                , HasStreamAccess = block.StreamAccess
                                , IsFinishing = block.FinishingBeef
                            });
                            break;
                        case SpeciesEnum.Deer:
                            animalOnBlock.Add(new DeerOnBlockType()
                            {
                                EnterpriseID = e.ID, 
                                PercenBlockPastureProd =  percentage
                                ,IsFinishing = block.FinishingDeer
                                ,IsPaceFenceline = block.DeerPace
                                ,IsWallows = block.DeerWallow                            
                            });
                            break;
                        case SpeciesEnum.DairyGoat:
                            animalOnBlock.Add(new DairyGoatOnBlockType()
                            {
                                EnterpriseID = e.ID, 
                                PercenBlockPastureProd =  percentage
                            });
                            break;
                        // Other animals have no specific on-block type, so the base
                        // AnimalOnBlockType is used with only an ID and a share.
                        case SpeciesEnum.Other:
                            animalOnBlock.Add(new AnimalOnBlockType()
                            {
                                EnterpriseID = e.ID,
                                PercenBlockPastureProd = percentage
                            });
                            break;
                    }
                }
            }
            else
            {
                // Each species flag is checked on its own. The flag decides whether an entry is
                // made, and the matching stock-unit value becomes its share. For example,
                // StockTypeBeef true with StockUnitBeef 40 adds a beef entry with
                // PercenBlockPastureProd 40. A flag that is false skips that species even if its
                // stock units are positive.
                if (block.StockTypeDairy)
                {
                    // FindEnterprise writes through its out parameter into the shared
                    // enterpriseId. The ID is read right after each call, before the next species
                    // overwrites it.
                    FindEnterprise(AnimalSystemsEnum.Dairy, out enterpriseId);
                    animalOnBlock.Add(new DairyOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitDairy
                        , HasStreamAccess =block.StreamAccess});
                }

                if (block.StockTypeSheep)
                {
                    FindEnterprise(AnimalSystemsEnum.Sheep, out enterpriseId);
                    animalOnBlock.Add(new SheepOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitSheep
                        ,IsMerino = block.Merino
                    });
                }

                if (block.StockTypeBeef)
                {
                    FindEnterprise(AnimalSystemsEnum.Beef, out enterpriseId);
                    animalOnBlock.Add(new BeefOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitBeef
                        , HasStreamAccess = block.StreamAccess
                        , IsFinishing = block.FinishingBeef
                    });
                }

                if (block.StockTypeDeer)
                {
                    FindEnterprise(AnimalSystemsEnum.Deer, out enterpriseId);
                    animalOnBlock.Add(new DeerOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitDeer
                        ,IsFinishing = block.FinishingDeer
                        ,IsPaceFenceline = block.DeerPace
                        ,IsWallows = block.DeerWallow
                    });
                }


                if (block.StockTypeDairyRep)
                {
                    FindEnterprise(AnimalSystemsEnum.Dairyreplacements, out enterpriseId);
                    animalOnBlock.Add(new DairyReplacementOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitDairyRep
                        , HasStreamAccess = block.StreamAccess
                    });
                }



                if (block.StockTypeDairyGoats)
                {
                    FindEnterprise(AnimalSystemsEnum.DairyGoats, out enterpriseId);
                    animalOnBlock.Add(new DairyGoatOnBlockType()
                    {
                        EnterpriseID = enterpriseId, 
                        PercenBlockPastureProd =  (double)block.StockUnitDairyGoats
                    });
                }


                if (block.StockTypeOther)
                {
                    FindEnterprise(AnimalSystemsEnum.Othernondairy, out enterpriseId);
                    animalOnBlock.Add(new AnimalOnBlockType()
                    {
                        EnterpriseID =enterpriseId,
                        PercenBlockPastureProd =  (double)block.StockUnitOther
                    });
                }
            }
        }

        /// <summary>
        /// Copies the block's climate inputs into destBlock.Climate. PET is kept both as an
        /// enumerated class and as a millimetre value, and the three enum fields are converted
        /// through GetEnum.
        /// </summary>
        void LoadBlockClimate(OvrBlockV6 block, BlockType destBlock)
        {
            destBlock.Climate.MeanAnnualRainfall_mm = block.Rain;
            destBlock.Climate.MeanAnnualTemp_C = block.MeanTemp;
            destBlock.Climate.RainfallSeasonalVariation = GetEnum<RainSeasonalityEnum>(block.RainSeason);
            destBlock.Climate.AnnualPET = GetEnum<PETEnum>(block.AnnualPET);
            destBlock.Climate.AnnualPET_mm = block.PET;
            destBlock.Climate.SeasonalPETVariation = GetEnum<PETSeasonalityEnum>(block.PETseason);
            destBlock.Climate.Latitude_deg = block.Latitude;
            destBlock.Climate.Altitude_m = block.Altitude;
        }

        /// <summary>
        /// Builds an arable crop block from the v6 block. It records prior grazing only when an
        /// animal source is set, then adds the block to _resources and fills climate, soil, soil
        /// tests, effluent, irrigation nutrient concentrations, lime and crops on the object
        /// already in the list.
        /// </summary>
        void LoadBlockCrop(OvrBlockV6 block)
        {
            var crop = new ArableCropBlockType()
            {
                Name = block.Name,
                CultivatedAreaPercent = block.CultivatedArea,
                HeadlandAreaPercent = block.HeadlandArea,
                OtherAreaPercentage = block.OtherArea,
                FinalMonth = GetEnum<MonthEnum>(block.FinalMonth),
                YearsInPasture = block.YIP,

                PreCrop = GetEnum<PreCropManagementEnum>(block.PreCrop),
                DistanceFromCoast_km =  block.Coast,
                Area_ha = block.Area,
            };

            crop.CropPriorGrazing.AnimalSource = GetEnum<AnimalSourceEnum>(block.PriorAnimalSource);

            // When the prior animal source is Undefined, the animal type, farm ratio and all seven
            // grazing shares are left at their defaults.
            if (crop.CropPriorGrazing.AnimalSource != AnimalSourceEnum.Undefined)
            {
                crop.CropPriorGrazing.AnimalType = GetEnum<AnimalTypesEnum>(block.PriorAnimalType);
                crop.CropPriorGrazing.PriorFarmRatio = block.PriorFarmRatio;
                // One call for each of the seven stock classes, each paired with its v6 prior
                // stock-unit field. The order matches the AnimalSystemsEnum values passed.
                AddCropGrazing(block.PriorSUdairy, AnimalSystemsEnum.Dairy, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUdairyrep, AnimalSystemsEnum.Dairyreplacements, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUsheep, AnimalSystemsEnum.Sheep, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUbeef, AnimalSystemsEnum.Beef, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUdeer, AnimalSystemsEnum.Deer, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUother, AnimalSystemsEnum.Othernondairy, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
                AddCropGrazing(block.PriorSUDairyGoats, AnimalSystemsEnum.DairyGoats, crop.CropPriorGrazing.ListOfCropGrazedByEnterprises);
            }

            _resources.ListOfBlocks.Add(crop);

            LoadBlockClimate(block, crop);
            LoadBlockSoil(block, crop);
            LoadBlockSoilTests(block, crop);
            LoadBlockEffluent(block, crop);
            LoadBlockIrrNutConcs(block, crop.IrrNutConcs);
            // Set after the soil and soil-test loaders have run, so this block value is the one
            // left in place at the end.
            crop.Soil.SoilSettings.KLeachingPotential = block.KleachingPot;
            // Lime for the previous year is loaded only when the block's v6 lime record has
            // values.
            if (block.LimeV6.HasValues())
            {
                LoadLimeForPreviousYear(block, crop);
            }
            LoadCrops(block, crop);
        }

        /// <summary>
        /// Copies nitrate-inhibitor (DCD) use onto a pastoral block. If DCDApplied is false, the
        /// block's inhibitor settings are not touched at all.
        /// </summary>
        private void LoadBlockDCD(OvrBlockV6 block, PastoralBlockType pastoralBlock)
        {

            if (block.DCD.DCDApplied)
            {
                pastoralBlock.NitrateInhibitor.IsUsed = true;
                pastoralBlock.NitrateInhibitor.LongTermFactor = block.DCD.DCDLongterm;
                pastoralBlock.NitrateInhibitor.NFertiliserAppliedWithinSevenDays =  block.DCD.DCDNfertTime;
                // All three application slots, each a month and a rotation length, are passed on.
                // SetApplicationRotation decides what each one adds to ListOfApplications.
                SetApplicationRotation(pastoralBlock.NitrateInhibitor.ListOfApplications,  GetEnum<MonthEnum>(block.DCD.DCDApp1), block.DCD.DCDRotlength1);
                SetApplicationRotation(pastoralBlock.NitrateInhibitor.ListOfApplications, GetEnum<MonthEnum>(block.DCD.DCDApp2),block.DCD.DCDRotlength2 );
                SetApplicationRotation(pastoralBlock.NitrateInhibitor.ListOfApplications, GetEnum<MonthEnum>(block.DCD.DCDApp3), block.DCD.DCDRotlength3);

            }
        }

        /// <summary>
        /// Accepts any BlockType, despite the parameter name; crop blocks use it too. Copies
        /// effluent settings, one entry per solid effluent application, and the months in which
        /// effluent was applied.
        /// </summary>
        void LoadBlockEffluent(OvrBlockV6 block, BlockType pastoralBlock)
        {
            pastoralBlock.BlockEffluentApplication.LiquidEffluentFromDairy = block.LiquidEffluentBlock;
            pastoralBlock.BlockEffluentApplication.LiquidEffluentFromWP = block.BlockEffWPliquid;
            pastoralBlock.BlockEffluentApplication.ApplicationDepth = GetEnum<EffluentAppRatesEnum>(block.effapprate);
            pastoralBlock.BlockEffluentApplication.ActiveManagement = block.EffActiveManagement;
            pastoralBlock.BlockEffluentApplication.AreaEffluent = (double) block.AreaEffluent;
            pastoralBlock.BlockEffluentApplication.EffImportDairy = block.EffImportDairy;
            pastoralBlock.BlockEffluentApplication.EffImportPig = block.EffImportPig;

            foreach (var e in block.SolidEffApps)
                pastoralBlock.BlockEffluentApplication.ListOfSolidEffApps.Add(new SolidEffluentAppType() {Month= GetEnum<MonthEnum>(e.Month), SolidEffluentSource = GetEnum<SolidEffluentSourceEnum>(e.SolidEffType) }) ;

            // SMonEffApp is a comma-separated list of flags. The month with value m reads entry m
            // - 1.
            var sm=Utils.CSVToBoolList(block.SMonEffApp);
            foreach (var m in MonthEnumEnumerator.GetValues())
            {
                // The length check keeps a short list from being indexed past its end. For
                // example, with a three-entry list only months with values 1, 2 and 3 can be
                // added, and each only if its entry is true. Later months are treated as not
                // applied.
                if (sm.Count() >= (int)m && sm[(int) m - 1])
                    pastoralBlock.BlockEffluentApplication.ListOfMonthsEffluentApplied.Add(m);
            }

        }
       
        /// <summary>
        /// For each v6 month record with a positive month and some values, builds separate
        /// application rules for up to four kinds of input: fertiliser form, lime, other fertiliser
        /// and soluble fertiliser. The block's fertiliser list is loaded only after every month has
        /// been processed.
        /// </summary>
        void LoadBlockFertiliser(OvrBlockV6 block, BlockType destBlock)
        {
            foreach (var bm in block.BlockFertInputMonths)
            {
                // Records with a month of zero or less, or with no values, are skipped. None of
                // their four kinds is looked at.
                if (bm.Month > 0 && bm.HasValues())
                {
                    if (bm.FertForm.HasValues())
                    {
                        // Each kind gets its own new month object and rule, both tagged with
                        // destBlock.ID. One v6 month can therefore lead to as many as four
                        // separate rules, which are handed to the loader for that kind.
                        var fam = new FertiliserApplicationMonthType();
                        FertiliserApplicationRuleType far = new FertiliserApplicationRuleType { BlockID = destBlock.ID };
                        LoadBlockFertiliserFertForm(bm, far, fam);
                    }

                    if (bm.Lime.HasValues())
                    {
                        var fam = new FertiliserApplicationMonthType();
                        FertiliserApplicationRuleType far = new FertiliserApplicationRuleType { BlockID = destBlock.ID };
                        LoadBlockFertiliserLime(bm, far, fam);
                    }

                    if (bm.OtherFert.HasValues())
                    {
                        var fam = new FertiliserApplicationMonthType();
                        FertiliserApplicationRuleType far = new FertiliserApplicationRuleType { BlockID = destBlock.ID };
                        LoadBlockFertiliserOther(bm, far, fam);
                    }

                    if (bm.SolubleFert.HasValues())
                    {
                        var fam = new FertiliserApplicationMonthType();
                        FertiliserApplicationRuleType far = new FertiliserApplicationRuleType { BlockID = destBlock.ID };
                        LoadBlockFertiliserSolubleFert(bm, far, fam);
                    }
                }
            }

            // Block-level fertiliser entries are read from FertListV6, separately from the
            // per-month records handled above.
            LoadBlockFertiliserList(block.FertListV6, destBlock);

        }

        #endregion Block

    }
}
