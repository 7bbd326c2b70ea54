/*
 * Converts a legacy farm record held in _farmV6 into schema objects: enterprises, blocks,
 * structures and management rules. New objects are appended to the shared _resources and
 * _management collections, and _scenario receives farm-level settings. Most legacy codes are
 * 1-based, with 0 meaning "not set", so they are shifted down by one before GetEnum and skipped
 * when unset. Methods that add rules need _management assigned first, and LoadFarm does that
 * before it calls LoadBlocks. Several child objects are attached to their parent list before they
 * are filled in, which works because the lists hold references.
 */
using System;
using TalbeVio.Schema;

namespace TalbeVio
{
    internal partial class OvrConversion
    {
        private void LoadDeerStockRec()
        {
            // Builds a deer enterprise in monthly stock-reconciliation form. The herd-level
            // settings come first, then one monthly stock class for each mob column that has
            // animals.
            var deerEnt = new DeerEnterpriseType();
            deerEnt.Species = SpeciesEnum.Deer;
            deerEnt.SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec;
            deerEnt.ParturitionPercentage = _farmV6.StockRecon.fawningpercent;
            deerEnt.WeaningWeight_kg = _farmV6.StockRecon.Deerweanwt;

            deerEnt.ParturitionDay = _farmV6.StockRecon.fawningday;
            deerEnt.ParturitionMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.fawningmonth);

            deerEnt.WeaningDay = _farmV6.StockRecon.Deerweaningday;
            deerEnt.WeaningMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.Deerweaningmonth);

            deerEnt.AnnualVelvetYield_kg = _farmV6.VelvetIn;
            deerEnt.AnnualAntlerYield_kg = _farmV6.AntlerIn;

            deerEnt.ReplacementRate = _farmV6.StockRecon.DeerReplacements;
            // The enterprise is added to the list before its stock classes exist. Classes added to
            // ListOfMonthlyStockRecs later are still visible through this same reference.
            _resources.ListOfEnterprises.Add(deerEnt);

            int number;
            int brd;
            DeerBreedEnum deerBreed;
            int mtype;
            int type2;
            int month;

            // GetDeerNumbers(row, column) reads a table with one column per mob. Row 0 holds the
            // head count, row 1 holds the breed code, and rows 3 to 14 hold the twelve monthly
            // counts.
            for (var i = 0; i < MaxAnimalNumbers; i++)
            {
                number = _farmV6.StockRecon.GetDeerNumbers(0, i);
                // A column with a zero or negative head count is an empty mob slot, so no stock
                // class is created for it.
                if (number <= 0) continue;

                var sc = new DeerMonthlyStockClassType();
                deerEnt.ListOfMonthlyStockRecs.Add(sc);

                brd = _farmV6.StockRecon.GetDeerNumbers(1, i);
                // Breed code 0 or less falls back to Red. Codes from 1 upward are 1-based, so code
                // 2 maps to enum index 1.
                deerBreed = DeerBreedEnum.Red;
                if (brd > 0)
                {
                    deerBreed = GetEnum<DeerBreedEnum>(brd - 1);
                }

                // The row reader is passed in as a delegate, so GetMobAttributes reads the same
                // deer table for this column i.
                var args = GetMobAttributes(sc, i, _farmV6.StockRecon.GetDeerNumbers);
                GetDeerValuesFromAnClass(sc, number, deerBreed, args);

                // Rows 3 to 14 are twelve months, and a month with a count of 0 or less is left
                // out of ListOfMonthNumbers.
                for (var j = 3; j < 15; j++)
                {
                    mtype = _farmV6.StockRecon.GetDeerNumbers(j, i);
                    if (mtype <= 0) continue;

                    // Row j maps to month j + 4, wrapping past 12. Row 3 becomes month 7, row 8
                    // becomes month 12, row 9 becomes 13 − 12 = 1, and row 14 becomes month 6. The
                    // table therefore starts at month 7 and runs into the following year.
                    type2 = j + 4;
                    if (type2 > 12) type2 -= 12;

                    month = type2;

                    sc.ListOfMonthNumbers.Add
                        (new MonthNumbersType()
                        {
                            Month = GetEnum<MonthEnum>(month),
                            Number = mtype
                        });
                }
            }
        }
        private void LoadEnterprises()
        {
            // Stock reconciliation data and RSU data are alternatives: RSU is loaded only when
            // there is no reconciliation data. Other stock is added on top in either case.
            if (_farmV6.StockRecon.HasData)
                LoadStockReconciliation();
            else
                LoadRSU();

            if (_farmV6.OtherStock.HasData())
                LoadOtherStock();
        }

        private void LoadFarm()
        {
            // _management must be set here before LoadBlocks runs. The block loaders in this class
            // add rules to _management, for example LoadFruitCropBlock and LoadHortBlockMonths.
            _management = _scenario.Management;
            LoadAdvisor();
            LoadCustomer();

            _scenario.NearestTown = GetEnum<NearestTownEnum>(_farmV6.NearestTown);
            _scenario.Region = GetEnum<RegionEnum>(_farmV6.Region);

            _scenario.TotalFarmArea = _farmV6.TotalFarmArea;
            // A blank case name, or the literal "Current farm", is not copied, so the scenario
            // keeps whatever Name it already had.
            if (!string.IsNullOrWhiteSpace(_farmV6.CaseName) && !_farmV6.CaseName.Equals("Current farm"))
            {
                _scenario.Name = _farmV6.CaseName;
            }

            LoadBlocks();

        }

        private void LoadFeedPad()
        {
            // When the farm does not use a feed pad, neither the rule nor the structure is
            // created.
            if (!_farmV6.UseFeedPad())
            {
                return;
            }

            var feedPad = new FeedPadRuleType();
            var id = 0;
            // The rule is linked to the dairy enterprise when one is found. Otherwise EnterpriseID
            // keeps its default value.
            if (FindEnterprise(AnimalSystemsEnum.Dairy, out id))
            {
                feedPad.EnterpriseID = id;
            }

            _management.ListOfStockManagementRules.Add(feedPad);

            var feedPadStructure = new FeedPadStructureType();
            // The structure is added to the resource list before its ID is copied into the rule's
            // StructureID.
            _resources.ListOfStructures.Add(feedPadStructure);
            feedPad.StructureID = feedPadStructure.ID;
            feedPadStructure.Area_ha = 0;

            // All structure settings are taken from the dairy-specific feed pad fields.
            feedPadStructure.ManureMethod = GetEnum<ManureRemovalMethodEnum>(_farmV6.FeedPadManureMethod_dairy);
            feedPadStructure.FeedPadSolidSeparation = _farmV6.FeedPadSolidSeparation_dairy;
            feedPadStructure.FeedPadScrapToFDE = _farmV6.FeedPadScrapToFDE_dairy;
            feedPadStructure.FeedPadSolidDisposalMethod = GetEnum<SolidDisposalMethodEnum>(_farmV6.FeedPadSolidDisposalMethod_dairy);
            feedPadStructure.FeedPadSolidStorageMethod = GetEnum<StackStorageMethodEnum>(_farmV6.FeedPadSolidStorageMethod_dairy);
            feedPadStructure.FeedPadTimeStorage = _farmV6.FeedPadTimeStorage_dairy;

            // vec is a 2×12 array in which row 0 is the percentage of milking cows and row 1 is
            // the hours per day on the pad, with one column per month.
            var vec = new double[2, 12];
            _farmV6.Getpadmonvec(_farmV6.spadmonFeedPadDairy, ref vec);

            // If the monthly data is not used, the rule and the structure stay in place with no
            // month entries.
            if (!_farmV6.Usepadmon(vec))
            {
                return;
            }

            FeedPadMonthType feedPadMonth;

            for (var i = 0; i < 12; i++)
            {
                // A month is skipped only when both values are zero or negative. A month with 0%
                // of cows but 4 hours on the pad is still recorded.
                if (!(vec[0, i] > 0) && !(vec[1, i] > 0))
                    continue;

                feedPadMonth = new FeedPadMonthType();
                feedPad.ListOfFeedPadMonths.Add(feedPadMonth);
                // Column i is month i + 1, so column 0 is month 1 and column 11 is month 12.
                feedPadMonth.Month = GetEnum<MonthEnum>(i + 1);
                feedPadMonth.MilkingCowsPercentage = Convert.ToDouble(vec[0, i]);
                feedPadMonth.TimeOnPad_hrsDay = vec[1, i];
            }
        }

        private void LoadFodderBlock(OvrBlockV6 block)
        {
            // The block area is the fodder rotation area, not the block's general Area.
            var dest = new FodderCropBlockType
                           {
                               Name = block.Name,
                               FinalMonth = GetEnum<MonthEnum>(block.FinalMonth),
                               LowNMinPasture = block.LowNMinPasture,
                               Area_ha = block.FodderRotationArea,
                           };

            // The irrigation nutrient concentrations are filled into the block's own IrrNutConcs
            // object before the block is listed. Effluent and crops are loaded after it is listed.
            LoadBlockIrrNutConcs(block, dest.IrrNutConcs);
            _resources.ListOfBlocks.Add(dest);

            LoadBlockEffluent(block, dest);
            LoadCrops(block, dest);
        }

        private void LoadFruitCropBlock(OvrBlockV6 block)
        {
            var dest = new FruitCropBlockType
                           {
                               Name = block.Name,
                               DistanceFromCoast_km = block.Coast,
                               Area_ha = block.Area,
                               HortAnimals = block.HortAnimals,
                               HortAnimalSource = GetEnum<AnimalSourceEnum>(Math.Max(0,block.HortAnimalSource)),
                               HortAnimalType = GetEnum<AnimalTypesEnum>(Math.Max(0,block.HortAnimalType)),
                               BandedNfert = block.BandedNfert
                           };

            // This value is used only to choose the yield unit, with 0 passed to GetEnum as the
            // fallback. Nuts are measured in kg DS and every other crop in tonnes picked.
            var hortSystem = GetEnum<HortSystemEnum>(block.HortSystem - 1, 0);

            var hortMan = new FruitCropManagementRuleType
                              {
                                  ProductYield = block.ProductYield,
                                  ProductYieldUnit = (hortSystem == HortSystemEnum.Nuts
                                                          ? HortProductYieldEnum.YieldKgDS
                                                          : HortProductYieldEnum.tonnespicked),
                                  RejectPercentage = block.Reject,
                                  AgeOfTrees_yrs = block.FruitAge,
                                  IsCultivatedAtEstablishment = block.Cult_Est,
                                  NumberOfSpraysCAN = block.HortSpray1,
                                  NumberOfSpraysCN = block.HortSpray2,
                                  NumberOfSpraysUrea = block.HortSpray3,
                                  BlockID = dest.ID
                              };
            // Crop type, understorey and pruning disposal use 1-based codes. A code of 0 leaves
            // the property at its default value.
            if (block.HortSystem >= 1)
            {
                hortMan.CropType = GetEnum<HortSystemEnum>(block.HortSystem - 1);
            }
            if (block.Understorey >= 1)
            {
                hortMan.Understorey = GetEnum<UnderStoreyEnum>(block.Understorey - 1);
            }
            if (block.Prunings >= 1)
            {
                hortMan.PruningDisposalMethod = GetEnum<PruningDisposalMethodEnum>(block.Prunings - 1);
            }
            // The management rule is registered before the block itself. Each loader below then
            // attaches data to dest.
            _management.ListOfOtherManagementRules.Add(hortMan);

            _resources.ListOfBlocks.Add(dest);

            LoadHortBlockMonths(block, dest);
            LoadBlockClimate(block, dest);
            LoadBlockSoil(block, dest);
            LoadBlockSoilTests(block, dest);

            LoadBlockEffluent(block, dest);
            LoadBlockFertiliser(block, dest);
            LoadBlockIrrNutConcs(block, dest.IrrNutConcs);

            if (block.LimeV6.HasValues())
            {
                LoadLimeForPreviousYear(block, dest);
            }

            // Soil.SoilSettings is dereferenced here, so dest.Soil must be non-null once the soil
            // loaders have run.
            dest.Soil.SoilSettings.KLeachingPotential = block.KleachingPot;

            // Block animals are loaded only when hort animals are enabled and their source is
            // integrated with pastoral blocks.
            if (dest.HortAnimals && dest.HortAnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks)
            {
                LoadBlockAnimals(block, dest.ListOfAnimalTypes);
            }
        }

        private void LoadGrassFilterStrip(OvrBlockV6 block55, PastoralBlockType pastoralBlock)
        {

            // Assigns a new filter strip, which replaces any strip the pastoral block already had.
            pastoralBlock.GrassFilterStrip = new GrassFilterStripType
                                                 {
                                                     Area_ha = block55.ripCatchArea,
                                                     StripLength = block55.ripStripLength,
                                                     PathLength = block55.ripPathLength,
                                                     SurfaceDrainagePercentage = block55.ripSurfaceDrain,
                                                     RunoffPassPercentage = block55.ripRunoffPass,
                                                     PondWaterUpslopePercentage = block55.ripLengthPond,
                                                     StripAge = block55.ripStripAge,
                                                     ValleyWidth = block55.ripValleyWidth,
                                                     RunoffChannels = GetEnum<RiparianRunoffEnum>(block55.ripRunoffChannels),
                                                     DryChannels = GetEnum<RiparianDryChannelsEnum>(Math.Max(block55.ripDryChannels, 0)),
                                                     ConditionByPass = block55.Ripconditionbypass
                                                 };


            var ripEntry = block55.RipEntry;

            // The entry condition is 1-based. A value of 0 or less leaves EntryCondition unset,
            // and 1 maps to enum index 0.
            if (ripEntry > 0)
            {
                pastoralBlock.GrassFilterStrip.EntryCondition = GetEnum<EntryConditionEnum>(ripEntry - 1);
            }
        }

        private void LoadGreenHouseGasEnergyFootprint()
        {

        }

        private void LoadGreenHouseGasEmissionFactors()
        {
            // Without legacy emission factors, _management.GreenHouseGasEmissionFactors is not
            // created at all.
            if (_farmV6.GHGEmissionFactors == null)
                return;

            // A new factors object replaces any existing one, and each factor below is copied
            // across one to one.
            _management.GreenHouseGasEmissionFactors = new GreenHouseGasEmissionFactorsType();
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OUrine = _farmV6.GHGEmissionFactors.EFN2OUrine;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2ODung = _farmV6.GHGEmissionFactors.EFN2ODung;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OFert = _farmV6.GHGEmissionFactors.EFN2OFert;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OEffluentSpray = _farmV6.GHGEmissionFactors.EFN2OEffSpary;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OEffluent2pond = _farmV6.GHGEmissionFactors.EFN2OEff2pond;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OEffluentOther = _farmV6.GHGEmissionFactors.EFN2OEffOther;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OIndirectExcretionVolatisation = _farmV6.GHGEmissionFactors.EFN2OIndirectExcrVolat;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OIndirectExcretionLeach = _farmV6.GHGEmissionFactors.EFN2OIndirectExcrLeach;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OIndirectBackgroundVolatisation = _farmV6.GHGEmissionFactors.EFN2OIndirectBkgdVolat;
            _management.GreenHouseGasEmissionFactors.EmissionFactorN2OIndirectBackgroundLeach = _farmV6.GHGEmissionFactors.EFN2OIndirectBkgdLeach;

            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeDairy = _farmV6.GHGEmissionFactors.methaneDMIDairy;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeDairyrep = _farmV6.GHGEmissionFactors.methaneDMIDairyrep;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeSheep = _farmV6.GHGEmissionFactors.methaneDMISheep;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeBeef = _farmV6.GHGEmissionFactors.methaneDMIBeef;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeDeer = _farmV6.GHGEmissionFactors.methaneDMIDeer;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeGoats = _farmV6.GHGEmissionFactors.methaneDMIGoats;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeCamelids = _farmV6.GHGEmissionFactors.methaneDMICamelids;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeHorses = _farmV6.GHGEmissionFactors.methaneDMIHorses;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeUserDefined = _farmV6.GHGEmissionFactors.methaneDMIUserDefined;
            _management.GreenHouseGasEmissionFactors.MethaneDryMatterIntakeyoungsheep = _farmV6.GHGEmissionFactors.methaneDMIyoungsheep;
            _management.GreenHouseGasEmissionFactors.MethaneDungDairy = _farmV6.GHGEmissionFactors.methaneDungDairy;
            _management.GreenHouseGasEmissionFactors.MethaneDungDairyrep = _farmV6.GHGEmissionFactors.methaneDungDairyrep;
            _management.GreenHouseGasEmissionFactors.MethaneDungSheep = _farmV6.GHGEmissionFactors.methaneDungSheep;
            _management.GreenHouseGasEmissionFactors.MethaneDungBeef = _farmV6.GHGEmissionFactors.methaneDungBeef;
            _management.GreenHouseGasEmissionFactors.MethaneDungDeer = _farmV6.GHGEmissionFactors.methaneDungDeer;
            _management.GreenHouseGasEmissionFactors.MethaneDungDairyGoats = _farmV6.GHGEmissionFactors.methaneDungDairyGoats;
            _management.GreenHouseGasEmissionFactors.MethaneDungOther = _farmV6.GHGEmissionFactors.methaneDungOther;
            _management.GreenHouseGasEmissionFactors.EmissionFactorCO2Diesel = _farmV6.GHGEmissionFactors.EFCO2Diesel;
            _management.GreenHouseGasEmissionFactors.EmissionFactorCO2Petrol = _farmV6.GHGEmissionFactors.EFCO2Petrol;
            _management.GreenHouseGasEmissionFactors.EmissionFactorCO2Electricity = _farmV6.GHGEmissionFactors.EFCO2Electricity;
            _management.GreenHouseGasEmissionFactors.EmissionFactorEnergyDiesel = _farmV6.GHGEmissionFactors.EFEnergyDiesel;
            _management.GreenHouseGasEmissionFactors.EmissionFactorEnergyPetrol = _farmV6.GHGEmissionFactors.EFEnergyPetrol;
            _management.GreenHouseGasEmissionFactors.EmissionFactorEnergyElectricity = _farmV6.GHGEmissionFactors.EFEnergyElectricity;
            // Two pairs of warming potentials are kept. The IPCC pair goes to the *IPCC*
            // properties, and the pair ending in NZ goes to the plain GlobalWarmingPotential
            // properties.
            _management.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane = _farmV6.GHGEmissionFactors.GWPmethane;
            _management.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20 = _farmV6.GHGEmissionFactors.GWPN2O;
            _management.GreenHouseGasEmissionFactors.GlobalWarmingPotentialMethane = _farmV6.GHGEmissionFactors.GWPmethaneNZ;
            _management.GreenHouseGasEmissionFactors.GlobalWarmingPotentialN2O = _farmV6.GHGEmissionFactors.GWPN2ONZ;
            _management.GreenHouseGasEmissionFactors.UseFarmN2O = _farmV6.GHGEmissionFactors.UseFarmN2O;
            // The option is 1-based, so option 1 becomes enum index 0. Option 0 leaves the
            // selection at its default.
            if (_farmV6.GHGEmissionFactors.GWPoption > 0)
            {
                _management.GreenHouseGasEmissionFactors.GlobalWarmingPotentialSelection = Utils.GetEnum<GlobalWarmingPotentialOptionEnum>(_farmV6.GHGEmissionFactors.GWPoption - 1);
            }
            _management.GreenHouseGasEmissionFactors.AllocationDairy = _farmV6.GHGEmissionFactors.AllocationDairy;
            _management.GreenHouseGasEmissionFactors.AllocationSheep = _farmV6.GHGEmissionFactors.AllocationSheep;
            _management.GreenHouseGasEmissionFactors.AllocationDeer = _farmV6.GHGEmissionFactors.AllocationDeer;
            _management.GreenHouseGasEmissionFactors.AllocationGoats = _farmV6.GHGEmissionFactors.AllocationGoats;
            _management.GreenHouseGasEmissionFactors.PriceUse = _farmV6.GHGEmissionFactors.PriceUse;
        }

        private void LoadGreenhouseGasElectricity()
        {
            // Both the usage and the coverage code must be positive, otherwise no energy footprint
            // is created.
            if (_farmV6.electricity <= 0 || _farmV6.unitelectricity <= 0)
                return;

            // Replaces GreenHouseGasEnergyFootprint with a new object whose only content is
            // electricity.
            _resources.GreenHouseGasEnergyFootprint = new GreenHouseGasEnergyFootprintType();
            _resources.GreenHouseGasEnergyFootprint.Electricity = new GHGFootprintElectricityType();
            _resources.GreenHouseGasEnergyFootprint.Electricity.Usage_kWhayr = _farmV6.electricity;
            // The coverage code is 1-based, so unitelectricity = 2 selects enum index 1.
            _resources.GreenHouseGasEnergyFootprint.Electricity.UsageCoverage = GetEnum<GHGElectricityUsageCoverageEnum>(_farmV6.unitelectricity - 1);
        }

        private void LoadHortBlockMonths(OvrBlockV6 block, FruitCropBlockType destBlock)
        {
            // The irrigation rule is created lazily, so a block with no irrigated months gets no
            // irrigation rule.
            HortBlockIrrigationManagementRuleType irrMan = null;
            // irrMonth counts the entries in HortBlockMonths, starting at 1. The first entry is
            // treated as month 1 and the counter advances on every pass.
            var irrMonth = 1;
            foreach (var hbm in block.HortBlockMonths)
            {
                // Only entries with a positive irrigation method produce an irrigation month. The
                // method code is passed to GetEnum without a −1 shift.
                if (hbm.IrrMethod > 0)
                {
                    if (irrMan == null)
                    {
                        irrMan = new HortBlockIrrigationManagementRuleType();
                        irrMan.BlockID = destBlock.ID;
                        _management.ListOfOtherManagementRules.Add(irrMan);
                    }

                    var monthIrrigation = new HortBlockIrrigationMonthType();
                    monthIrrigation.Month = GetEnum<MonthEnum>(irrMonth);
                    monthIrrigation.Amount_mm = hbm.IrrigationRate;
                    monthIrrigation.IrrigationMethod = GetEnum<HortIrrigationMethodEnum>(hbm.IrrMethod);
                    monthIrrigation.AverageFrost_degC = hbm.FrostDegree;
                    monthIrrigation.AverageFrostDuration_hrs = hbm.FrostHours;
                    monthIrrigation.NumberOfDaysOfFrost = hbm.FrostDays;

                    irrMan.ListOfBlockIrrigationMonths.Add(monthIrrigation);
                }

                // Grazing is recorded only for the first twelve entries.
                if (irrMonth < 13)
                {
                    var month = GetEnum<MonthEnum>(irrMonth);
                    // When the long-term grazed flag is set, all seven animal systems are added
                    // for this month, whatever their individual flags say.
                    var longTerm = hbm.Monthgrazed;

                    if (hbm.MonthgrazedDairy || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Dairy, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedSheep || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Sheep, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedBeef || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Beef, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedDeer || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Deer, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedDairyRep || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Dairyreplacements, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedDairyGoats || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.DairyGoats, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                    if (hbm.MonthgrazedOther || longTerm)
                    {
                        AddAnimalGrazing(AnimalSystemsEnum.Othernondairy, destBlock.ListOfMonthsAnimalsGraze, month);
                    }
                }
                irrMonth++;
            }
        }

        private void LoadImportedNutrients()
        {
            // Each CSV string becomes a list of doubles. The position of a value in the list
            // carries its meaning: a nutrient index for the liquid and solid lists, and a month
            // for the N list.
            var dairyLiquids = Utils.CSVToDoubleList(_farmV6.ImportDairyLiqst);
            var dairyLiquids_N = Utils.CSVToDoubleList(_farmV6.ImportDairyLiqNst);
            var dairySolids = Utils.CSVToDoubleList(_farmV6.ImportDairySolidst);

            // The dairy liquid rule needs both non-zero values and the DairyImportLiquid flag. The
            // monthly N rule below checks only for values.
            if (ListHasValues(dairyLiquids) && _farmV6.DairyImportLiquid)
            {
                var importRuleDairyLiq = new ImportedNutrientRuleType()
                                             {
                                                 Name = "ImportDairyLiq"
                                             };
                _management.ListOfOtherManagementRules.Add(importRuleDairyLiq);

                var nIndex = 0;
                foreach (double value in dairyLiquids)
                {
                    // Zero values are skipped, but nIndex still advances so each value keeps its
                    // position. For example, "0,5,2" gives nutrient index 1 = 5 and index 2 = 2.
                    if (!Utils.IsZero(value))
                    {
                        importRuleDairyLiq.ListOfNutrients.Add(
                            new NutrientItemType
                                {
                                    Nutrient = GetEnum<NutrientEnum>(nIndex),
                                    Value = value
                                });
                    }
                    nIndex++;
                }
            }

            if (ListHasValues(dairyLiquids_N))
            {
                {
                    var importDairyLiqN = new ImportedNutrientByMonthRuleType()
                                              {
                                                  Name = "importDairyLiqN"
                                              };


                    _management.ListOfOtherManagementRules.Add(importDairyLiqN);

                    // The month index starts at 1, so the first CSV value is month 1. With "0,3"
                    // only month 2 is recorded, with the value 3.
                    var nIndex = 1;
                    foreach (double value in dairyLiquids_N)
                    {
                        if (!Utils.IsZero(value))
                        {
                            importDairyLiqN.ListOfMonths.Add(
                                new MonthValueType
                                    {
                                        Month = GetEnum<MonthEnum>(nIndex),
                                        Number = value
                                    });
                        }
                        nIndex++;
                    }
                }
            }

            // Solids follow the same position-to-nutrient rule as liquids and are gated by the
            // DairyImportSolid flag.
            if (ListHasValues(dairySolids) && _farmV6.DairyImportSolid)
            {
                var importRuleDairySolid = new ImportedNutrientRuleType()
                                               {
                                                   Name = "ImportDairySolid"
                                               };
                _management.ListOfOtherManagementRules.Add(importRuleDairySolid);

                var iIndex = 0;
                foreach (double value in dairySolids)
                {
                    if (!Utils.IsZero(value))
                    {
                        importRuleDairySolid.ListOfNutrients.Add(
                            new NutrientItemType
                                {
                                    Nutrient = GetEnum<NutrientEnum>(iIndex),
                                    Value = value
                                });
                    }
                    iIndex++;
                }
            }

            // The piggery rule is created only when the seven pig class counts add up to more than
            // zero.
            var total = (_farmV6.PigNumber1 + _farmV6.PigNumber2 + _farmV6.PigNumber3 +
                         _farmV6.PigNumber4 + _farmV6.PigNumber5 + _farmV6.PigNumber6 +
                         _farmV6.PigNumber7);
            if (total > 0)
            {
                var importPiggery = new EffluentFromPiggeryRuleType
                                        {
                                            Name = "EffluentFromPiggery",
                                            Baconers = _farmV6.PigNumber1,
                                            Boars = _farmV6.PigNumber2,
                                            DrySows = _farmV6.PigNumber3,
                                            Gilts = _farmV6.PigNumber4,
                                            LactatingSows = _farmV6.PigNumber5,
                                            Porkers = _farmV6.PigNumber6,
                                            Weaners = _farmV6.PigNumber7,
                                            PigSeparation = _farmV6.PigSeparation,
                                            PigTreatmentMethod = GetEnum<PigTreatmentMethodEnum>(_farmV6.PigTreatMethod),
                                            PigImportedLiquid = _farmV6.PigImportLiquid,
                                            PigPond = _farmV6.PigPond
                                        };
                _management.ListOfOtherManagementRules.Add(importPiggery);
            }
        }
    }
}
