/*
 * Converts parts of a loaded farm description (`_farmV6`) into the target model. It turns imported
 * supplements, in-shed feeding, previous-year lime, natural wetlands, the nitrification inhibitor,
 * other stock, livestock enterprises, region and reporting options into the shared `_resources`,
 * `_management`, `_scenario` and `_analysis` objects. Most methods append new objects to shared
 * lists. Where a management rule must point at a resource, the resource is added first and the
 * rule stores that resource's ID. Results depend on what earlier steps left in those lists:
 * inhibitor flags touch only enterprises already in `_resources.ListOfEnterprises`, and wetland
 * block shares are matched to blocks by their position in `_resources.ListOfBlocks`. Several
 * source fields hold 1-based codes, and the code subtracts one before casting them to enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio
{
    internal partial class OvrConversion
    {
        #region Import Supplements
        /// <summary>
        /// Walks every farm supplement item and builds one `SupplementType` for each usable item.
        /// It adds that supplement to the resources and an `ImportSupplementRuleType` pointing at
        /// it to the management rules. It then routes the supplement to a destination according to
        /// `suppindestin`. Items whose category converts to None are dropped before anything is
        /// created, so they leave no supplement, rule or destination behind.
        /// </summary>
        private void LoadImportedSupplements()
        {
            foreach (OvrFarmSuppItemV6 farmSuppItem in _farmV6.FarmSupp.FarmSuppItems)
            {
                // A None category means the item can't be placed in the target model, so the whole
                // item is skipped.
                SupplementCategoryEnum suppCat = ConvertImportedSupplementCateory(farmSuppItem.SuppCat);
                if (suppCat == SupplementCategoryEnum.None)
                {
                    continue;
                }

                // Only one exact name is rewritten; every other name, including case variants of
                // it, passes through unchanged.
                string suppName = ValidateName(farmSuppItem.SuppTypeName);
                SupplementGeneralTypeEnum generalType = ConvertSupplementGeneralType(farmSuppItem.GeneralType);

                SupplementType newSupplement = new SupplementType();
                // Storage condition comes from farm-wide storage loss settings chosen by the
                // item's general type, not from the item itself.
                SuppStorageConditionsEnum storageCondition = GetSupplementStorageLoss(farmSuppItem.GeneralType);
                newSupplement = new SupplementType{Category = suppCat, 
                        Name = suppName,
                        SupDM = farmSuppItem.SupDM, 
                        SupME = farmSuppItem.SupME, 
                        SupDigest =farmSuppItem.SupDigest,
                        SupN = farmSuppItem.SupN, 
                        SupP = farmSuppItem.SupP, 
                        SupK = farmSuppItem.SupK, 
                        SupS = farmSuppItem.SupS, 
                        SupCa = farmSuppItem.SupCa,
                        SupMg = farmSuppItem.SupMg,
                        SupNa = farmSuppItem.SupNa,
                        SupCl = farmSuppItem.SupCl,
                        StorageCondition = storageCondition,
                        CategoryGeneralType = generalType
                    };

                // When the estimation method is 0 and an amount is given, the amount is taken
                // directly as the weight in tonnes. Example: EstimationMethod 0 with Amount 12
                // gives `Weight_t` 12 and method Usedryweight, with `IsDryWeight` copied from the
                // item. EstimationMethod 0 with Amount 0 falls through to the calculation item
                // instead.
                if (farmSuppItem.SuppCalcItem.EstimationMethod == 0 && farmSuppItem.Amount != 0)
                {
                    newSupplement.IsDryWeight = farmSuppItem.DryWeight;
                    newSupplement.EstimationMethod = EstimationMethodEnum.Usedryweight;
                    newSupplement.Weight_t = farmSuppItem.Amount;
                }
                else 
                { 
                    // Every other combination lets the supplement's quantity and method be filled
                    // from the item's calculation record.
                    LoadCalcItemIntoSupplement(newSupplement, farmSuppItem.SuppCalcItem);
                }
                // The supplement is added before the rule below so that the rule's `SupplementID`
                // refers to a supplement already in the resource list.
                _resources.ListOfSupplements.Add(newSupplement);

                // We need to create a management rule to get this supplement added to the system 
                ImportSupplementRuleType rule = new ImportSupplementRuleType { SupplementID = newSupplement.ID };
                _management.ListOfSupplementManagementRules.Add(rule);

                // The block category and the CSV list of applied flags are parsed for every item,
                // but only the paddock destination (case 1) uses them.
                SuppBlockCategoryEnum blockCategory = this.GetEnum<SuppBlockCategoryEnum>(farmSuppItem.BlockCategory);
                List<bool> applied = Utils.CSVToBoolList(farmSuppItem.BlockApplied.BlockAppliedst);
                // Destination codes: 1 is paddocks or blocks, 2 is wintering pad, 3 is feed pad
                // and 4 is milking shed. Any other value leaves the supplement imported with its
                // import rule but with no destination rule.
                switch (farmSuppItem.suppindestin)
                {
                    case 1:
                        {
                            SuppOutBlockCategoryEnum newCategory = SuppOutBlockCategoryEnum.Notused;
                            // All-pastoral maps to evenly applied and specific blocks stays
                            // specific blocks. Any other block category ends up as Notused.
                            if(blockCategory == SuppBlockCategoryEnum.AllPastoral)
                            {
                                newCategory = SuppOutBlockCategoryEnum.EvenlyApplied;
                            }
                            else if(blockCategory == SuppBlockCategoryEnum.SpecificBlocks)
                            {
                                newCategory = SuppOutBlockCategoryEnum.SpecificBlocks;
                            }
                            FeedSupplementOnBlocksRuleType newRule = LoadSupplementDestinationPaddocks(newCategory,
                                newSupplement, farmSuppItem.AnimalType, farmSuppItem.SupplementMonths, 
                                farmSuppItem.GeneralType,
                                farmSuppItem.MonSupForBlock);

                            // The rule built from the monthly block amounts is adjusted using the
                            // chosen category and the parsed applied flags; 0 is passed as the
                            // fixed third argument.
                            FixUpSupplementsOnBlockAllocation(newRule, newCategory, 0, applied);
                            break;
                        }
                    case 2:                        
                        // WINTERING PAD SUPPLEMENTS
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.WinteringPad, newSupplement, farmSuppItem.AnimalType, 
                            farmSuppItem.GeneralType);
                        break;
                    case 3: // FEED PAD SUPPLEMENTS
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.FeedPad, newSupplement, farmSuppItem.AnimalType,
                            farmSuppItem.GeneralType);
                        break;
                    case 4:// MILKING SHED
                        LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.MilkingShed, newSupplement, farmSuppItem.AnimalType,
                            farmSuppItem.GeneralType);    
                        break;
                    // Unrecognised destination codes are ignored without any logging.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Returns the input unchanged except for one exact string, which is replaced by a fixed
        /// alternative spelling.
        /// </summary>
        private string ValidateName(string supplementName)
        {
            string newSuppName = supplementName;
            if(supplementName == "Corn grits/hominy")
            {
                newSuppName = "Corn grits (Hominy)";
            }
            return newSuppName;
        }

        /// <summary>
        /// Picks one of the farm-wide storage loss settings by supplement general type and converts
        /// that 1-based setting to the enum. Example: general type 2 with `StorageLoss2` = 3 gives
        /// enum value 2. Types outside 1–5 keep the GoodShelteredCover default. The cast is
        /// unchecked, so a stored value with no matching member still produces an enum value.
        /// </summary>
        private SuppStorageConditionsEnum GetSupplementStorageLoss(int generalType)
        {
            SuppStorageConditionsEnum condition = SuppStorageConditionsEnum.GoodShelteredCover;
            switch (generalType)
            {
                case 1:
                    condition = (SuppStorageConditionsEnum)(_farmV6.StorageLoss1 - 1);
                    break;
                case 2:
                    condition = (SuppStorageConditionsEnum)(_farmV6.StorageLoss2 - 1);
                    break;
                // General types 3 and 4 share the fourth setting.
                case 4:
                case 3:
                    condition = (SuppStorageConditionsEnum)(_farmV6.StorageLoss4 - 1);
                    break;
                // General type 5 reads the third setting, not a fifth one, so settings and type
                // numbers don't line up one to one.
                case 5:
                    condition = (SuppStorageConditionsEnum)(_farmV6.StorageLoss3 - 1);
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Follows the same type-to-setting mapping as the storage loss lookup (3 and 4 share
        /// setting 4, and 5 uses setting 3), reading the in-bin utilisation settings. Types outside
        /// 1–5 give WireFeeder.
        /// </summary>
        private SuppUtilBinEnum GetSupplementUtilisationInBin(int generalType)
        {
            SuppUtilBinEnum condition = SuppUtilBinEnum.WireFeeder;
            switch (generalType)
            {
                case 1:
                    condition = (SuppUtilBinEnum)(_farmV6.UtilInBin1 - 1);
                    break;
                case 2:
                    condition = (SuppUtilBinEnum)(_farmV6.UtilInBin2 - 1);
                    break;
                case 4:
                case 3:
                    condition = (SuppUtilBinEnum)(_farmV6.UtilInBin4 - 1);
                    break;
                case 5:
                    condition = (SuppUtilBinEnum)(_farmV6.UtilInBin3 - 1);
                    break;
            }
            return condition;
        }

        /// <summary>
        /// Follows the same type-to-setting mapping again for in-paddock utilisation. Unmatched
        /// types give WireHopper.
        /// </summary>
        private SuppUtilPaddockEnum GetSupplementUtilisationInPaddock(int generalType)
        {
            SuppUtilPaddockEnum condition = SuppUtilPaddockEnum.WireHopper;
            switch (generalType)
            {
                case 1:
                    condition = (SuppUtilPaddockEnum)(_farmV6.UtilInPaddock1 - 1);
                    break;
                case 2:
                    condition = (SuppUtilPaddockEnum)(_farmV6.UtilInPaddock2 - 1);
                    break;
                case 4:
                case 3:
                    condition = (SuppUtilPaddockEnum)(_farmV6.UtilInPaddock4 - 1);
                    break;
                case 5:
                    condition = (SuppUtilPaddockEnum)(_farmV6.UtilInPaddock3 - 1);
                    break;
            }
            return condition;
        }
        #endregion Import Supplements

        #region In shed feeding
        /// <summary>
        /// For dairy and then dairy goats, expands the stored monthly string into a 2×12 array.
        /// In-shed feeding is created for that enterprise only when `Usepadmon` accepts the array.
        /// The creation call is given the original string, not the array.
        /// </summary>
        private void LoadInShedFeeding()
        {
            double[,] monthvec = new double[2, 12];
            _farmV6.Getpadmonvec(_farmV6.spadmonInShedDairy, ref monthvec);
            if (_farmV6.Usepadmon(monthvec))
            {
                CreateInShedFeedingForEnteprise(_farmV6.spadmonInShedDairy, AnimalSystemsEnum.Dairy);
            }
            // A newly allocated, zero-filled array is used for the goats check rather than the one
            // already filled for dairy.
            monthvec = new double[2, 12];
            _farmV6.Getpadmonvec(_farmV6.spadmonInShedDairygoats, ref monthvec );
            if (_farmV6.Usepadmon(monthvec))
            {
                CreateInShedFeedingForEnteprise(_farmV6.spadmonInShedDairygoats, AnimalSystemsEnum.DairyGoats);
            }
        }
        #endregion In shed feeding

        #region Lime
        /// <summary>
        /// Creates a previous-year lime product from the block's lime data and adds it to the
        /// nutrient products. It then adds a fertiliser application rule linking the destination
        /// block to that product by ID. Each call adds one product and one rule, so calling it
        /// twice for a block gives two separate products.
        /// </summary>
        private void LoadLimeForPreviousYear(OvrBlockV6 block55, BlockType destBlock)
        {
            FertiliserApplicationRuleType rule = new FertiliserApplicationRuleType();
            OvrLimeV6 limeData = block55.LimeV6;
            // The material name is looked up by index in `limeArray`; an index outside that array
            // throws before anything is added.
            string limeMaterial = limeArray[limeData.limematerial];
            int limeID = 0;
            // Add this lime to the farm lime resources
            LimeType newLime = new LimeType{ Material = limeMaterial,
                IsDissolvedWithinYear = limeData.DissolvesYear,
                Rate_ha = limeData.limerate,
                Units = this.GetEnum<FertiliserUnitsEnum>(limeData.Units),
                LimeCapitalYears = limeData.LimeCapitalYears,
                ForPreviousYear = true
            };
            _resources.ListOfNutrientProducts.Add(newLime);

            // Add this to the fertiliser management rules
            NutrientProductTypeNutrientAnalysis analysis = newLime.NutrientAnalysis;
            // Seven nutrient values (N, P, K, S, Ca, Mg, Na) are appended to the analysis object
            // already held by the new lime, so they are stored on the product just added to
            // resources.
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = limeData.limeN });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = limeData.limeP });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = limeData.limeK });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = limeData.limeS });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = limeData.limeCa });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = limeData.limeMg });
            analysis.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = limeData.limeNa });

            // Both IDs are read only after the lime has been added, and the rule stores IDs, not
            // object references.
            limeID = newLime.ID;
            rule.BlockID = destBlock.ID;
            rule.ResourceID = limeID;
            _management.ListOfFertiliserApplicationManagementRules.Add(rule);
        }
        #endregion Lime

        #region Management rules
        /// <summary>
        /// Runs the management loaders in a fixed order: stock, supplements, imported nutrients,
        /// then the two greenhouse gas loaders.
        /// </summary>
        private void LoadManagement()
        {
            LoadStockManagement();
            LoadSupplementManagement();
            LoadImportedNutrients();
            LoadGreenHouseGasEmissionFactors();
            LoadGreenHouseGasEnergyFootprint();
        }
        #endregion Management Rules

        #region Natural Wetlands handle
        /// <summary>
        /// Builds one natural wetland for each of the first `n_wetlands` entries that has a
        /// non-zero effective area. Each attribute is read from its own CSV string in the farm
        /// data, and the same index i is used across all of those lists. The per-attribute lists
        /// that are used unconditionally (condition, catchment area, convergence) must each hold at
        /// least `n_wetlands` entries, or indexing throws.
        /// </summary>
        private void LoadNaturalWetlands()
        {

            List<double> nkEffectiveArea = Utils.CSVToDoubleList(_farmV6.WetEffAreast);
            // A null effective-area list ends the method before any wetland is added.
            if (nkEffectiveArea == null)
            {
                return;
            }

            List<int> catchmentArea = Utils.CSVToIntList(_farmV6.WetCatchAreast);
            List<int> catchmentConvergence = Utils.CSVToIntList(_farmV6.WetConvergencest);
            List<int> type = Utils.CSVToIntList(_farmV6.WetTypest);
            List<int> condition = Utils.CSVToIntList(_farmV6.WetConditionst);
            List<int> aquitard = Utils.CSVToIntList(_farmV6.WetAquitardst);
            List<int> offFarmType = Utils.CSVToIntList(_farmV6.WetoffFarmTypest);
            // The ratio table is indexed [row, wetland]. Row 0 holds the off-farm catchment share
            // and rows 1 onward hold one entry per block.
            int[,] blockRatio = GetWetBlockRatio(_farmV6.WetBlockRatiost);
            // Block IDs are collected in list order so that ratio row b can be mapped to the block
            // at position b − 1.
            List<int> listOfBlockIDS = new List<int>();
            foreach (BlockType block in _resources.ListOfBlocks)
		    {
			    listOfBlockIDS.Add(block.ID);
		    }
            
            for (int i = 0; i < n_wetlands; i++)
            {
                double effectiveArea = nkEffectiveArea[i];
                // Wetlands with an effective area approximately equal to zero are skipped, so the
                // output list can be shorter than `n_wetlands`.
                if (effectiveArea.AlmostEquals(0.0))
                {
                    continue;
                }

                // Condition codes up to 5 are treated as 1-based and shifted down by one, while
                // larger codes are used as stored. Example: code 3 gives enum value 2, and code 7
                // gives enum value 7.
                WetlandConditionTypeEnum c = WetlandConditionTypeEnum.Excellent;
                if(condition[i] > 5)
                {
                    c = this.GetEnum<WetlandConditionTypeEnum>(condition[i]);
                }
                else
                {
                    c = this.GetEnum<WetlandConditionTypeEnum>(condition[i] - 1);
                }
                int t = 0;
                // An empty type list leaves the type at 0; otherwise the list is indexed at i.
                if (type.Any()) t = type[i];
                WetlandType wetland = new WetlandType
                {
                    EffectiveArea = effectiveArea,
                    Condition = c,
                    Type = this.GetEnum<WetlandTypeEnum>(t),
                    CatchmentArea = catchmentArea[i],
                };

                // Convergence is set only for positive codes and is shifted from 1-based. A code
                // of 0 leaves the property at its default.
                if (catchmentConvergence[i] > 0)
                    wetland.CatchmentConvergence = this.GetEnum<WetlandConvergenceEnum>(catchmentConvergence[i] - 1);
                // The off-farm type and aquitard lists are optional. Each is applied only when it
                // parsed to a non-empty list, and its stored code is used without shifting.
                if(offFarmType != null && offFarmType.Any() )
                    wetland.WetlandOffFarmType = this.GetEnum<WetlandOffFarmTypeEnum>(offFarmType[i]);
                if (aquitard != null && aquitard.Any())
                    wetland.CatchmentAquitardDepth = this.GetEnum<WetlandAquitardEnum>(aquitard[i]);
                if (blockRatio != null)
                {
                    // Scans rows 0 to `_blockNumbers` inclusive, which is one off-farm row plus
                    // one row per block, and keeps only positive ratios.
                    for (int b = 0; b < _blockNumbers + 1; b++)
                    {
                        int ratio = blockRatio[b, i];
                        if (ratio > 0)
                        {
                            // The off-farm share is stored directly on the wetland rather than as
                            // a block entry.
                            if (b == 0)
                            {
                                wetland.OffFarmCatchmentArea = ratio;
                            }
                            else
                            {
                                // Row b corresponds to the b-th block in `ListOfBlocks`
                                // (one-based), so blocks and ratio rows must be in the same order.
                                int id = listOfBlockIDS[b - 1];
                                wetland.ListOfBlocks.Add(new PercentCatchmentAreaByBlockTypeItem { BlockID = id, Value = ratio });
                            }
                        }

                    }
                }
                _resources.ListOfNaturalWetlands.Add(wetland);
            }
        }
        #endregion Natural Wetlands

        #region Nitrification Inhibitors
        /// <summary>
        /// Does nothing unless the inhibitor is marked as applied. Otherwise it sets the farm-level
        /// inhibitor settings and adds up to three application windows. It then flags the livestock
        /// enterprises that receive it. Only enterprises already in `ListOfEnterprises` at this
        /// point can be flagged.
        /// </summary>
        private void LoadNitrificationInhibitors()
        {
            if (_farmV6.DCD.DCDApplied == true)
            {
                _resources.NitrateInhibitor.IsUsed = true;
                List<bool> dcdstocks = Utils.CSVToBoolList(_farmV6.DCD.DCDstockst);
                _resources.NitrateInhibitor.LongTermFactor = _farmV6.DCD.DCDLongterm;
                _resources.NitrateInhibitor.NFertiliserAppliedWithinSevenDays = _farmV6.DCD.DCDNfertTime;

                // Each of the three application slots passes its start month and rotation length
                // to `SetApplicationRotation`, which adds to the same application list.
                SetApplicationRotation(_resources.NitrateInhibitor.ListOfApplications, this.GetEnum<MonthEnum>(_farmV6.DCD.DCDApp1), _farmV6.DCD.DCDRotlength1);
                SetApplicationRotation(_resources.NitrateInhibitor.ListOfApplications, this.GetEnum<MonthEnum>(_farmV6.DCD.DCDApp2), _farmV6.DCD.DCDRotlength2);
                SetApplicationRotation(_resources.NitrateInhibitor.ListOfApplications, this.GetEnum<MonthEnum>(_farmV6.DCD.DCDApp3), _farmV6.DCD.DCDRotlength3);

                // The first element of the dcd.DCDstockst array is the "All stock type" flag see OvrDCD.cs in the v6 code
                if (dcdstocks[0] == true)
                {
                    // With the all-stock flag set, every enterprise gets `DCDInhibitorApplied`,
                    // which is true here because this branch is only reached when the inhibitor is
                    // applied.
                    foreach (LivestockEnterpriseType enterprise in _resources.ListOfEnterprises)
                    {
                        enterprise.DCDInhibitorApplied = _farmV6.DCD.DCDApplied;
                    }
                }
                else
                {
                    // Only the specific ones where the dcdstocks boolean has been set 
                    foreach (LivestockEnterpriseType enterprise in _resources.ListOfEnterprises)
                    {
                        // Flag positions 1 to 7 map to dairy, dairy replacement, sheep, beef,
                        // deer, dairy goat and other stock, tested in that order. An enterprise
                        // matching none of these types is left unchanged. The flag list must hold
                        // eight entries or indexing throws.
                        if (enterprise is DairyEnterpriseType)
                        {
                            if (dcdstocks[1] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is DairyReplacementEnterpriseType)
                        {
                            if (dcdstocks[2] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is SheepEnterpriseType)
                        {
                            if (dcdstocks[3] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is BeefEnterpriseType)
                        {
                            if (dcdstocks[4] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is DeerEnterpriseType)
                        {
                            if (dcdstocks[5] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is DairyGoatEnterpriseType)
                        {
                            if (dcdstocks[6] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                        else if (enterprise is OtherStockEnterpriseType)
                        {
                            if (dcdstocks[7] == true)
                            {
                                enterprise.DCDInhibitorApplied = true;
                            }
                        }
                    }
                }
            }
        }
        #endregion Nitrification Inhibitors

        #region Load Object properties
        /// <summary>
        /// Sets a property on any object by name using reflection, converting the string value with
        /// `Convert.ChangeType` to the property's type. A missing property or an empty value is
        /// only logged, not treated as an error. A value that can't be converted to the property
        /// type makes `ChangeType` throw, and a null value throws at the trim below.
        /// </summary>
        private void LoadObjectProperty(object item, string name, string value)
        {
            string message = string.Empty;
            bool isValid = true;

            // Get the class
            Type c = item.GetType();
            
            // Get the member
            System.Reflection.PropertyInfo m = c.GetProperty(name);

            char[] temp = new char[]{'\''};

            // Single quotes are stripped from both ends, so a quoted value like 'abc' is stored as
            // abc. A value made only of quotes becomes empty and is then logged as not found.
            value = value.Trim(temp);

            // An extremely basic property setter, as we already have some of the attributes from the dfm these shouldnt need parsing out, unless you are looking for something specific, e.g a resource id
            if (m != null && string.IsNullOrEmpty(value) == false)
            {
                // Convert 'value' from string into the property type
                m.SetValue(item, Convert.ChangeType(value, m.PropertyType), null);
                if (isValid == true)
                {
                    message = string.Format("Added Member {0} Value {1} class {2}", name, value, this._propertyClass);
                    LogMessageToFile(message);
                }
                else
                {
                    message = string.Format("!!! Type not found for Member {0} Value {1} class {2}", name, value, this._propertyClass);
                    LogMessageToFile(message);
                }
            }
            else
            {
                // There are lots of these... It would be quite nice to know what class and property is failing
                message = string.Format("@@@ Member {0} Value {1} not found for class {2}", name, value, this._propertyClass);
                // This branch covers both an unknown property name and an empty value after
                // trimming.
                LogMessageToFile(message);
            }
        }
        #endregion Load Object properties

        #region Other stock
        /// <summary>
        /// Creates one other-stock enterprise, measured in RSU, and fills its goat, horse, camelid
        /// and user-defined lists from four stock types. For the fixed types, each row index
        /// selects both a built-in name and the matching entry in that type's RSU table.
        /// </summary>
        private void LoadOtherStock()
        {            
            string[] goatsNames = { "Bucks and does to 1 yr", "Angora does", "Feral does", "Feral wethers and bucks"};
            string[] horsesNames = { "Pony in light work or turned out", "Pony broodmare and foal", "Small hack (up to 15.2 hands) in light work", "Small hack broodmare and foal", 
                                   "Large (500-600 kg) hack in light work", "Yearling thoroughbred", "Large hack broodmare and foal" };
            string[] camelidsNames = { "Alpacas", "Llamas" };

            OtherStockEnterpriseType stock = new OtherStockEnterpriseType
            {
                Species = SpeciesEnum.Other,
                SpecificationMethod = SpecificationMethodEnum.RSU
            };
            // The enterprise is added before any data is checked, so it exists even when all four
            // stock types are empty.
            _resources.ListOfEnterprises.Add(stock);
            OvrOtherStockV6 otherStock = _farmV6.OtherStock;
            int numbers = 0;
            double rsu = 0.0;
            
            // There are four "Types" of stock
            for (int type = 0; type < 4; ++type)
            {
                // Types with no data are skipped as a whole.
                if (otherStock.HasData(type) == true)
                {
                    switch (type)
                    {
                        case 0: //Goat
                            // Goats have four rows, so `_stockunits_goats` must hold at least four
                            // values. A row is kept only with a positive number.
                            for (int i = 0; i < 4; ++i)
                            {
                                numbers = otherStock.GetNumbers(type, i);
                                if (numbers > 0)
                                {
                                    stock.ListOfGoats.Add(new OtherStockNumberTypeOtherNumber
                                    {
                                        Name = goatsNames[i],
                                        Number = numbers,
                                        RSU = _stockunits_goats[i]
                                    });
                                }
                            }
                            break;
                        case 1: //Horse
                            // Horses have seven rows, which matches the seven built-in names and
                            // indexes `_stockunits_horses` the same way.
                            for (int i = 0; i < 7; ++i)
                            {
                                numbers = otherStock.GetNumbers(type, i);
                                if (numbers > 0)
                                {
                                    stock.ListOfHorses.Add( new OtherStockNumberTypeOtherNumber
                                                {
                                                    Name = horsesNames[i],
                                                    Number = numbers,
                                                    RSU =  _stockunits_horses[i]});
                                }
                            }
                            break;
                        case 2: // Camelids
                            // Camelids have two rows, which matches the two built-in names.
                            for (int i = 0; i < 2; ++i)
                            {
                                numbers = otherStock.GetNumbers(type, i);
                                if (numbers > 0)
                                    stock.ListOfCamelids.Add( new OtherStockNumberTypeOtherNumber
                                                {
                                                    Name = camelidsNames[i],
                                                    Number = numbers,
                                                    RSU = _stockunits_camelids[i]});
                            }
                            break;
                        case 3: // User defined
                            for (int i = 0; i < 10; ++i)
                            {
                                numbers = otherStock.GetNumbers(type, i);
                                string stockName = otherStock.GetNameOthers(i);
                                rsu = otherStock.GetSUOthers(i);
                                // User-defined rows (up to ten) take name and RSU from the data
                                // rather than from tables. A row is kept if any one of number,
                                // name or RSU is set, so a named row with zero animals is still
                                // added.
                                if (numbers > 0 || !string.IsNullOrEmpty(stockName) || rsu > 0.0)
                                    stock.ListOfUserDefinedStock.Add(
                                        new OtherStockNumberTypeOtherNumber
                                        {
                                            Name = stockName,
                                            Number = numbers,
                                            RSU = rsu
                                        });
                            }
                            break;
                    }
                }
            }
        }
        #endregion Other Stock

        #region RSU
        /// <summary>
        /// Adds one enterprise per species that has a positive stocking figure: dairy (plus
        /// possibly a dairy replacement enterprise), sheep, beef and deer. The enterprises are
        /// added in that order. A zero or negative figure adds nothing for that species.
        /// </summary>
        private void LoadRSU()
        {
            #region Dairy / Dairy Replacements
            //This enterprise type has more properties - load those
            if(_farmV6.SRDairy > 0)
            {
                // Once-a-day milking is stored 1-based and shifted down by one. Example: stored 1
                // gives enum value 0.
                DairyEnterpriseType dairy = new DairyEnterpriseType{
                    Species = SpeciesEnum.Dairy,
                    AnnualMilkSolidsYield_kgyr = _farmV6.MilkSolids,
                    AnnualMilkVolumeYield_ltyr = _farmV6.MilkYield,
                    AnnualMilkFatYield_kgyr = _farmV6.Fat,
                    LactationLength_days =  _farmV6.LactLen,
                    OnceADayMilking = this.GetEnum<OnceADayMilkingEnum>(_farmV6.OADmilk - 1),
                    SpecificationMethod = SpecificationMethodEnum.DairyPeakCowNumbers,
                };
                // Mature weight is set only when positive, so 0 leaves the property at its
                // default.
                if(_farmV6.DairyWeight > 0)
                    dairy.MatureCowWeight_kg = _farmV6.DairyWeight;
                //This value seems to always be set in the v6 code
                dairy.ReplacementRate = _farmV6.DairyReplacement;
                dairy.PeakCowNumbers.Amount = _farmV6.SRDairy;
                dairy.PeakCowNumbers.ConstantNumbers = _farmV6.ConstantPeak;

                // Breed 0 means not set. Positive codes are shifted from 1-based.
                if (_farmV6.CowBreed > 0)
                {
                    dairy.PeakCowNumbers.Breed = this.GetEnum<DairyBreedEnum>(_farmV6.CowBreed - 1);
                }
                // The replacement grazing option is shifted without a guard, so a stored 0 casts
                // to −1.
                dairy.PeakCowNumbers.ReplacementGrazingOption = this.GetEnum<DairyReplacementGrazingEnum>(_farmV6.DairyReplaceFate - 1);

                // Reads up to three calving times and keeps only those with a positive herd
                // percentage, so the list holds between zero and three entries.
                for (int i = 0; i < 3; i++)
                {
                    CalvingTimesType calving = GetCalvingTime(i);
                    if (calving.CalvingHerdPercentage > 0)
                    {
                        dairy.PeakCowNumbers.ListOfCalvingTimes.Add(calving);
                    }
                }

                _resources.ListOfEnterprises.Add(dairy);

                //The replacement enterprise only has the header of id and stock type
                if (dairy.PeakCowNumbers.ReplacementGrazingOption != DairyReplacementGrazingEnum.OnFarmPermanently)
                {
                    // A separate replacement enterprise, holding only species and method, is added
                    // whenever replacements are not kept on the farm permanently.
                    DairyReplacementEnterpriseType replacementEnterprise = new DairyReplacementEnterpriseType
                                                                        {
                                                                            Species = SpeciesEnum.Dairy,
                                                                            SpecificationMethod = SpecificationMethodEnum.DairyPeakCowNumbers,
                                                                        };
                    _resources.ListOfEnterprises.Add(replacementEnterprise);
                }
            }               
                #endregion
            #region Sheep
                // Sheep are given by RSU, with annual wool yield.
                if(_farmV6.SRSheep > 0)
                {
                    SheepEnterpriseType enterprise = new SheepEnterpriseType
                    {
                        Species = SpeciesEnum.Sheep,
                        NumberOfRSU = _farmV6.SRSheep,
                        AnnualWoolYield_kg = _farmV6.WoolIn,
                        SpecificationMethod = SpecificationMethodEnum.RSU
                    };
                    _resources.ListOfEnterprises.Add(enterprise);
                }
                #endregion
            #region Beef
                // Beef is given by RSU, with the male percentage copied from `propmale`.
                if (_farmV6.SRBeef > 0)
                {
                    BeefEnterpriseType enterprise = new BeefEnterpriseType
                    {
                        Species = SpeciesEnum.Beef,
                        NumberOfRSU = _farmV6.SRBeef,
                        MalePercentage = _farmV6.propmale,
                        SpecificationMethod = SpecificationMethodEnum.RSU
                    };
                    _resources.ListOfEnterprises.Add(enterprise);
                }
                #endregion
            #region Deer
                // Deer are given by RSU, with velvet and antler yields.
                if (_farmV6.SRDeer > 0)
                {
                    DeerEnterpriseType enterprise = new DeerEnterpriseType
                    {
                        Species = SpeciesEnum.Deer,
                        NumberOfRSU = _farmV6.SRDeer,
                        AnnualVelvetYield_kg = _farmV6.VelvetIn,
                        AnnualAntlerYield_kg = _farmV6.AntlerIn,
                        SpecificationMethod = SpecificationMethodEnum.RSU
                    };
                    _resources.ListOfEnterprises.Add(enterprise);
                }                
            #endregion
        }
        #endregion RSU

        /// <summary>
        /// Registers a fixed list of 37 class names in `_classes`. Each name is added once by this
        /// method, so calling it twice adds each name again.
        /// </summary>
        private void LoadRecognisedClasses()
        {
            _classes.Add("FarmDataV6");
            _classes.Add("BlockV6");
            _classes.Add("ReportSettingsV6");
            _classes.Add("FarmSuppV6");
            _classes.Add("FarmSuppItemV6");
            _classes.Add("BlockMonthV6");
            _classes.Add("LimeV6");
            _classes.Add("MonthFertInputV6");
            _classes.Add("SolubleFertV6");
            _classes.Add("FertFormV6");
            _classes.Add("FertV6");
            _classes.Add("OtherFertV6");
            _classes.Add("FertListV6");
            _classes.Add("FertListItemV6");
            _classes.Add("BlockSuppRemovedV6");
            _classes.Add("SuppCalcItemV6");
            _classes.Add("BlockAppliedV6");
            _classes.Add("BlockNamesV6");
            _classes.Add("SupplementMonthV6");
            _classes.Add("StockReconV6");
            _classes.Add("SUCalcV6");
            _classes.Add("OtherStockV6");
            _classes.Add("ScenarioSettingsV6");
            _classes.Add("SupStoredV6");
            _classes.Add("WinterPadV6");
            _classes.Add("CropBlockMonthV6");
            _classes.Add("HortBlockMonthV6");
            _classes.Add("SolidEffAppV6");
            _classes.Add("SoilTestDB");
            _classes.Add("BlockItem");
            _classes.Add("YearItem");
            _classes.Add("FertItemV6");
            _classes.Add("DCDV6");
            _classes.Add("MonthStockReconcilV6");
            _classes.Add("GHGEmissionFactorsV6");
	        _classes.Add("leftOverV6");
	        _classes.Add("PastleftOverV6");
        }

        #region Region
        /// <summary>
        /// Maps a stored region code from 0 to 17 onto the region enum and stores it on the
        /// scenario. Several codes share a region: 0 and 1 both give EastCoastNorthIsland, 9, 10
        /// and 13 give Canterbury, and 14 and 15 give Otago.
        /// </summary>
        private void LoadRegion(int value)
        {
            Dictionary<int, RegionEnum> regions = new Dictionary<int,RegionEnum>
                {
                    {0,RegionEnum.EastCoastNorthIsland},
                    {1,RegionEnum.EastCoastNorthIsland},
                    {2,RegionEnum.ManawatuWanganui},
                    {3,RegionEnum.Northland},                        
                    {4,RegionEnum.Auckland},
                    {5,RegionEnum.Taranaki},
                    {6,RegionEnum.WaikatoCoromandel},
                    {7,RegionEnum.BayofPlenty},
                    {8,RegionEnum.Wellington},
                    {9,RegionEnum.Canterbury},
                    {10,RegionEnum.Canterbury},
                    {11,RegionEnum.WestCoastSouthIsland},
                    {12,RegionEnum.Nelson},
                    {13,RegionEnum.Canterbury},
                    {14,RegionEnum.Otago},
                    {15,RegionEnum.Otago},
                    {16,RegionEnum.Marlborough},
                    {17,RegionEnum.Southland}
                };
            // The dictionary indexer throws `KeyNotFoundException` for any code outside 0–17, and
            // the scenario region is left unchanged.
            RegionEnum region = regions[value];
            _scenario.Region = region;
        }
        #endregion Region

        #region Reporting Options page Options
        /// <summary>
        /// Builds a new reporting options object from the report settings and assigns it to the
        /// analysis, replacing any options already set there.
        /// </summary>
        private void LoadReportingOptions()
        {
            OverseerAnalysisTypeReportingOptions ro = new OverseerAnalysisTypeReportingOptions();
            // Unlike the 1-based codes elsewhere in the conversion, the benchmark and greenhouse
            // unit codes are passed to `Utils.GetEnum` without shifting.
            ro.BenchmarkFarmType = Utils.GetEnum<FarmTypeForBenchmarkingEnum>(_farmV6.ReportSettings.BenchMarkFarm);
            ro.GreenhouseUnits = Utils.GetEnum<GHGEmissionReportUnitEnum>(_farmV6.ReportSettings.GreenHouseUnits);
            // The target effluent N rate and the per-nutrient fertiliser costs are copied as
            // stored, with no unit conversion.
            ro.TargetNRateEffluent_kghaYr = _farmV6.ReportSettings.TargetEffluent;
            ro.FertCostCa = _farmV6.ReportSettings.FertCostCa;
            ro.FertCostN = _farmV6.ReportSettings.FertCostN;
            ro.FertCostP = _farmV6.ReportSettings.FertCostP;
            ro.FertCostK = _farmV6.ReportSettings.FertCostK;
            ro.FertCostS = _farmV6.ReportSettings.FertCostS;
            ro.FertCostMg = _farmV6.ReportSettings.FertCostMg;
            ro.FertCostNa = _farmV6.ReportSettings.FertCostNa;
            _analysis.ReportingOptions = ro;

        }
        #endregion Reporting Options page Options
    }
}
