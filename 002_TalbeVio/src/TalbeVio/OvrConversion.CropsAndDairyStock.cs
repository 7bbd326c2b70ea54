/*
 * Builds schema objects from the V6 farm data: crop rotation rules with their fertiliser products
 * and rules, customer details, cut-and-carry blocks, and dairy and dairy goat enterprises with
 * monthly stock reconciliations and leftover feeding rules. The methods read from _farmV6 or a
 * source block and append their results to the shared lists in _resources (blocks, enterprises,
 * nutrient products) and _management (other, fertiliser and stock management rules). The leftover
 * methods get enterprise IDs through FindEnterprise. The wintering pad check scans the
 * WinteringPadRuleType entries already in _management.ListOfStockManagementRules. So the matching
 * enterprises and wintering pad rules need to exist before those methods run. If they don't, the
 * IDs are left at their defaults, percentages are skipped, or an InvalidDataException is thrown.
 */
using System;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio
{
    /// <summary>
    /// Provides for converting an Overseer V6 (Nutrients) .OVR file (and its associated .DRS file) to an Overseer V6 (Resources) .ovr file.
    /// </summary>
    internal partial class OvrConversion
    {
        /// <summary>
        /// Turns each item of a fertiliser list into its own nutrient product and its own
        /// application rule. Each rule has exactly one application month, taken from
        /// cropDetailMonth. It ties together the block, the crop month's ID and the new product's
        /// ID. incorporated is passed straight to GetEnum to choose the nitrogen application method
        /// for every item. An empty FertItems list adds nothing.
        /// </summary>
        private void LoadCropFertiliserList(OvrFertV6 fertList, CropDetailMonthType cropDetailMonth, int blockId,
            int incorporated)
        {
            // Reused by FindProduct as a ref value on each pass. It is then overwritten with the
            // new product's ID before the rule uses it, so the rule always points at the product
            // created in the same iteration.
            var fertiliserResourceId = 0;
            foreach (var fertListItem in fertList.FertItems)
            {
                var fertrule = new FertiliserCropApplicationRuleType {BlockID = blockId};
                var appM = new FertiliserCropApplicationMonthType
                {
                    NFertAppMethod = GetEnum<NitrogenFertAppMethodEnum>(incorporated),
                    Month = cropDetailMonth.Month
                };

                // The value FindProduct writes into fertiliserResourceId does not reach the rule,
                // because it is replaced by fertilizerProduct.ID further down.
                FindProduct(fertListItem.Category, fertListItem.FertName, false, ref fertiliserResourceId);

                var fertilizerProduct = new FertiliserProductType
                {
                    Manufacturer = fertListItem.Category,
                    ProductName = fertListItem.FertName,
                    Amount = fertListItem.Amount,
                    Units = GetEnum<FertiliserUnitsEnum>(fertList.Units)
                };

                // nutrients refers to the product's own analysis object, so the adds below fill in
                // the product directly. The seven nutrients always go in the order N, P, K, S, Ca,
                // Mg, Na, and Mg is read back by enum in the check below.
                var nutrients = fertilizerProduct.NutrientAnalysis;
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.N, Value = fertListItem.FertN});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.P, Value = fertListItem.FertP});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.K, Value = fertListItem.FertK});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.S, Value = fertListItem.FertS});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.Ca, Value = fertListItem.FertCa});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.Mg, Value = fertListItem.FertMg});
                nutrients.ListOfNutrients.Add(new NutrientItemType {Nutrient = NutrientEnum.Na, Value = fertListItem.FertNa});

                fertilizerProduct.NType = GetEnum<NutrientNTypeEnum>(fertListItem.FertNtype);
                fertilizerProduct.PType = GetEnum<NutrientPTypeEnum>(fertListItem.FertPtype);
                fertilizerProduct.MgType = GetEnum<NutrientMgTypeEnum>(fertListItem.FertMgtype);

                // Due to the different ways the Mg is stored in the schema and previous database/nutrient model, we need to check if the type is there or not for product.
                // In NUT the radio button can only be non-chelated Mg if there is an Mg value entered (output in the FormMain) and vice versa.
                if (fertilizerProduct.MgType == NutrientMgTypeEnum.None && nutrients.ListOfNutrients.Get(NutrientEnum.Mg).Value > 0)
                {
                    // A product with an Mg value but no Mg type is given type Other. For example,
                    // MgType None with Mg 2.5 becomes Other.
                    fertilizerProduct.MgType = NutrientMgTypeEnum.Other;
                }
                else if (fertilizerProduct.MgType != NutrientMgTypeEnum.None && nutrients.ListOfNutrients.Get(NutrientEnum.Mg).Value <= 0)
                {
                    // The reverse case: a non-None Mg type with an Mg value of zero or less is
                    // reset to None, so the type and the amount always agree.
                    fertilizerProduct.MgType = NutrientMgTypeEnum.None;
                }

                // Process Elemental S, not all years that had elemental S.
                fertilizerProduct.PercentElementalS = fertListItem.FertElemS;

                // Move the reference to the fertiliser resource to the rule location.
                fertiliserResourceId = fertilizerProduct.ID;

                // The product is registered in the shared resource list in the same pass that
                // creates the rule referencing its ID.
                _resources.ListOfNutrientProducts.Add(fertilizerProduct);
                fertrule.ListOfFertAppMonths.Add(appM);
                // The crop link uses the ID of the CropDetailMonthType made in LoadCrops, so that
                // month object must already have its ID when this runs.
                fertrule.CropID = cropDetailMonth.ID;
                fertrule.ResourceID = fertiliserResourceId;
                _management.ListOfFertiliserApplicationManagementRules.Add(fertrule);
            }
        }

        /// <summary>
        /// Walks the block's crop months in list order and makes one CropRotationManagementRuleType
        /// per non-empty entry, each holding a single CropDetailMonthType. Months are numbered from
        /// the value MonthEnumEnumerator.Next returns for the block's final month, wrapping after
        /// 12. For example, a start of 7 maps entries 1 to 6 onto months 7 to 12, and entry 7 onto
        /// month 1. Fertiliser for each month is attached last, once the month's crop data is set.
        /// </summary>
        private void LoadCrops(OvrBlockV6 block, BlockType destBlock)
        {
            //Some blocks import vars into months that are not being saved. Crops are causing a problem with this. So count the valid crop months. 
            var monthIndex = 1;
            // The cast turns the enum into a 1 to 12 number so it can be incremented and wrapped
            // as a plain integer below.
            var firstCropMonthNumber = (int) MonthEnumEnumerator.Next(block.FinalMonth.ToMonthEnum());
            var monthEnumIndex = firstCropMonthNumber;
            foreach (var cropMonth in block.CropBlockMonths)
            {
                // The wrap is checked before the number is used. A counter that reached 13 on the
                // previous entry is reset to 1, so any length of list keeps cycling through 1 to
                // 12.
                if (monthEnumIndex > 12)
                {
                    monthEnumIndex = 1;
                }
                if (cropMonth.HasValues())
                {
                    var currentCropRule = new CropRotationManagementRuleType();
                    // The list position picks the year. Entries 1 to 12 get YearIndex 1 and entry
                    // 13 onward gets 0. Empty entries also advance monthIndex, so an entry's year
                    // depends only on where it sits in the list.
                    if (monthIndex <= 12)
                    {
                        currentCropRule.YearIndex = 1;
                    }
                    else
                    {
                        currentCropRule.YearIndex = 0;
                    }
                    _management.ListOfOtherManagementRules.Add(currentCropRule);
                    // Year is the calendar year at the moment of conversion, so the same input
                    // converted in different years gives different output.
                    currentCropRule.Year = DateTime.Now.Year;
                    currentCropRule.BlockID = destBlock.ID;
                    var cropMonthAlloc = new CropDetailMonthType();
                    currentCropRule.ListOfCropDetailMonths.Add(cropMonthAlloc);

                    cropMonthAlloc.Month = GetEnum<MonthEnum>(monthEnumIndex);
                    // The switch below only acts on Cropsown and Defoliation. Any other option,
                    // Undefined included, still gets the irrigation and fertiliser handling after
                    // the switch.
                    cropMonthAlloc.ManagementOption = GetEnum<CropManagementEnum>(cropMonth.Cropmanagement);

                    switch (cropMonthAlloc.ManagementOption)
                    {
                        case CropManagementEnum.Undefined:
                            break;
                        case CropManagementEnum.Cropsown:
                            {
                                // When the sequence number maps to Undefined, neither
                                // CropSeqNumber nor Category is assigned, so both keep whatever
                                // defaults the crop object had.
                                var crop = GetEnum<CropSeqNumEnum>(cropMonth.CropSeqNumber);
                                if (crop != CropSeqNumEnum.Undefined)
                                {
                                    cropMonthAlloc.Crop.CropSeqNumber = crop;
                                    // The category comes from the CropData table as a number, is
                                    // rounded to an int, and only then mapped through GetEnum.
                                    var intCropCategory = Farm.Block.ObjectModel.Crop.CropData.GetCropData(crop, Farm.Block.ObjectModel.Crop.CropDataEnum.Crop_Category).Round();
                                    // Remove the -1 from original calc in NUT because it's no longer required, only did for OVR = v5 issue.
                                    cropMonthAlloc.Crop.Category = GetEnum<CropCategoriesEnum>(intCropCategory);
                                }
                                // The yield copied here can still be replaced below by the crop's
                                // default yield. That happens when it is zero, the crop is
                                // defined, its category is not Pasture, and it is not grazed
                                // pasture.
                                cropMonthAlloc.Crop.ProductYield = cropMonth.ProductYld;
                                cropMonthAlloc.Crop.ChineseCut = cropMonth.ChineseCut;
                                cropMonthAlloc.Crop.CultivationPractice = GetEnum<TillagesEnum>(cropMonth.CultPractice);
                                cropMonthAlloc.Crop.ResidualDisposalMethod = GetEnum<CropResiduesEnum>(cropMonth.ResidTreatment);
                                cropMonthAlloc.Crop.OlsenP = cropMonth.OlsenP;
                                cropMonthAlloc.Crop.QTK = cropMonth.QTK;
                                cropMonthAlloc.Crop.QTCa = cropMonth.QTCa;
                                cropMonthAlloc.Crop.QTMg = cropMonth.QTMg;
                                cropMonthAlloc.Crop.QTNa = cropMonth.QTNa;

                                // Grazed pasture records the grazing animals only on blocks that
                                // are not cut-and-carry. Per-enterprise stock units are added only
                                // when the animal source is integrated with the pastoral blocks.
                                if (cropMonthAlloc.Crop.CropSeqNumber == CropSeqNumEnum.Grazedpasture)
                                {
                                    AnimalGrazingType animalGrazing = cropMonthAlloc.Crop.AnimalGrazingPasture;
                                    if (destBlock.TypeOfBlock != BlockTypeEnum.CutAndCarry)
                                    {
                                        animalGrazing.AnimalSource = GetEnum<AnimalSourceEnum>(cropMonth.FCAnimalSource);
                                        animalGrazing.AnimalType = GetEnum<AnimalTypesEnum>(cropMonth.FCAnimalType);
                                        if (animalGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks)
                                        {
                                            AddCropGrazing(cropMonth.FCSUdairy, AnimalSystemsEnum.Dairy, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUdairyrep, AnimalSystemsEnum.Dairyreplacements, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUsheep, AnimalSystemsEnum.Sheep, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUbeef, AnimalSystemsEnum.Beef, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUdeer, AnimalSystemsEnum.Deer, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUDairyGoats, AnimalSystemsEnum.DairyGoats, animalGrazing.ListOfCropGrazedByEnterprises);
                                            AddCropGrazing(cropMonth.FCSUother, AnimalSystemsEnum.Othernondairy, animalGrazing.ListOfCropGrazedByEnterprises);
                                        }
                                    }
                                }
                                else if (cropMonthAlloc.Crop.Category != CropCategoriesEnum.Pasture &&
                                    cropMonthAlloc.Crop.Category != CropCategoriesEnum.Pasture &&
                                    cropMonthAlloc.Crop.Category != CropCategoriesEnum.Pasture && cropMonth.ProductYld == 0 &&
                                         cropMonthAlloc.Crop.CropSeqNumber != CropSeqNumEnum.Undefined)
                                {
                                    // If no production yield given, load default.
                                    cropMonthAlloc.Crop.ProductYield = Farm.Block.ObjectModel.Crop.CropData.GetCropDefaultYield(cropMonthAlloc.Crop.CropSeqNumber, cropMonthAlloc.Crop.ChineseCut);
                                }
                            }
                            break;
                        case CropManagementEnum.Defoliation:
                            // The defoliation method and fate are mapped separately, and the fate
                            // may be filled in from the method just below.
                            cropMonthAlloc.CropDefoliationGrazing.DefoliationMethod = GetEnum<DefoliationMethodEnum>(cropMonth.Defolmethod);
                            cropMonthAlloc.CropDefoliationGrazing.DefoliationFate = GetEnum<DefoliationFateEnum>(cropMonth.DefolDestin);
                            // Cut-and-carry harvesting with no stated fate takes the fate
                            // CutandCarry. That in turn keeps it out of the grazing branch further
                            // down.
                            if (cropMonthAlloc.CropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.CutandCarry &&
                                cropMonthAlloc.CropDefoliationGrazing.DefoliationFate == DefoliationFateEnum.Undefined)
                            {
                                cropMonthAlloc.CropDefoliationGrazing.DefoliationFate = DefoliationFateEnum.CutandCarry;
                            }
                            cropMonthAlloc.CropDefoliationGrazing.FinalHarvest = cropMonth.FinalHarvest;
                            cropMonthAlloc.CropDefoliationGrazing.AnimalSource = GetEnum<AnimalSourceEnum>(cropMonth.FCAnimalSource);
                            cropMonthAlloc.CropDefoliationGrazing.AnimalType = GetEnum<AnimalTypesEnum>(cropMonth.FCAnimalType);
                            cropMonthAlloc.CropDefoliationGrazing.StoredPriorFeeding = cropMonth.CropStored;
                            // Using > Undefined relies on Undefined being the lowest method value.
                            // Grazing enterprises are added only when some method is set and the
                            // fate is not cut-and-carry, and grazing hours only when the crop is
                            // grazed in situ.
                            if (cropMonthAlloc.CropDefoliationGrazing.DefoliationMethod > DefoliationMethodEnum.Undefined &&
                                cropMonthAlloc.CropDefoliationGrazing.DefoliationFate != DefoliationFateEnum.CutandCarry)
                            {
                                AddCropGrazing(cropMonth.FCSUdairy, AnimalSystemsEnum.Dairy,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUdairyrep, AnimalSystemsEnum.Dairyreplacements,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUsheep, AnimalSystemsEnum.Sheep,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUbeef, AnimalSystemsEnum.Beef,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUdeer, AnimalSystemsEnum.Deer,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUDairyGoats, AnimalSystemsEnum.DairyGoats,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                AddCropGrazing(cropMonth.FCSUother, AnimalSystemsEnum.Othernondairy,
                                    cropMonthAlloc.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
                                if (cropMonthAlloc.CropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.Grazedinsitu)
                                {
                                    cropMonthAlloc.CropDefoliationGrazing.HoursCropGrazed = cropMonth.FCGrazingTime;
                                }
                            }
                            break;
                    }
                    // Either a positive rate or a positive method is enough to copy both. For
                    // example, rate 0 with method 2 still records the method, with 0 mm.
                    if (cropMonth.IrrigationRate > 0 || cropMonth.IrrMethod > 0)
                    {
                        cropMonthAlloc.Irrigation_mm = cropMonth.IrrigationRate;
                        cropMonthAlloc.IrrigationMethod = GetEnum<IrrigationMethodEnum>(cropMonth.IrrMethod);
                    }

                    // Fertiliser is handled last, after the crop month object has been fully
                    // built, and is passed the destination block's ID.
                    if (cropMonth.HasFert())
                    {
                        LoadCropFertiliser(cropMonth, cropMonthAlloc, destBlock.ID);
                    }
                }
                // Both counters advance for every entry, empty or not, so skipped months still
                // keep later entries on the right calendar month and year.
                monthIndex++;
                monthEnumIndex++;
            }
        }

        /// <summary>
        /// Replaces any existing customer with a new one. Name and address fields are copied only
        /// when the source string is non-empty, so blank source values leave the new objects'
        /// defaults in place.
        /// </summary>
        private void LoadCustomer()
        {
            //Add to people
            _analysis.Customer = new CustomerType {Person = new PersonNameType()};
            if (!String.IsNullOrEmpty(_farmV6.ClientName))
            {
                _analysis.Customer.Person.FullName = _farmV6.ClientName;
            }
            _analysis.Customer.Address = new AddressType();
            if (!String.IsNullOrEmpty(_farmV6.PropertyName))
            {
                _analysis.Customer.Address.PropertyName = _farmV6.PropertyName;
            }
            if (!String.IsNullOrEmpty(_farmV6.Address1))
            {
                _analysis.Customer.Address.StreetName = _farmV6.Address1;
            }
            if (!String.IsNullOrEmpty(_farmV6.Address2))
            {
                _analysis.Customer.Address.City = _farmV6.Address2;
            }
            if (!String.IsNullOrEmpty(_farmV6.Address3))
            {
                _analysis.Customer.Address.District = _farmV6.Address3;
            }
            // Reference and Description are copied without the empty-string check, so null or
            // empty source values pass straight through.
            _analysis.Customer.Reference = _farmV6.Ref_Number;
            _analysis.Customer.Address.Description = _farmV6.PropertyTitles;
        }

        /// <summary>
        /// Adds the cut-and-carry block to the resource list first and then fills it. The perennial
        /// crop type is set after the general details and before the months are loaded.
        /// </summary>
        private void LoadCutCarryBlock(OvrBlockV6 block)
        {
            var destBlock = new CutAndCarryBlockType {Name = block.Name};
            _resources.ListOfBlocks.Add(destBlock);
            LoadBlockGeneral(block, destBlock); // This needs to be before block months...
            destBlock.PerennialCrop = GetEnum<PastureTypeEnum>(block.pasturetype);
            LoadBlockMonths(block, destBlock);
            LoadBlockIrrNutConcs(block, destBlock.IrrNutConcs);
            LoadBlockEffluent(block, destBlock);
            LoadBlockFertiliser(block, destBlock);
            // Lime for the previous year is loaded only when the block's LimeV6 data reports
            // values.
            if (block.LimeV6.HasValues())
            {
                LoadLimeForPreviousYear(block, destBlock);
            }
        }

        /// <summary>
        /// Builds one pastoral leftover feeding rule owned by the dairy goat enterprise, but only
        /// when the leftover rate is positive. If no dairy goat enterprise is found, EnterpriseID
        /// keeps its default and the rule is still added.
        /// </summary>
        private void LoadDairyGoatPastoralLeftOvers()
        {
            if (_farmV6.PastLeftOver.LeftOverRate > 0)
            {
                var leftOverRule = new LeftOverFeedingPastoralRuleType();
                int enterpriseId = 0;
                if (FindEnterprise(AnimalSystemsEnum.DairyGoats, out enterpriseId))
                {
                    leftOverRule.EnterpriseID = enterpriseId;
                }

                leftOverRule.Rate = _farmV6.PastLeftOver.LeftOverRate;

                // Each share is added only when its percentage is positive and the target
                // enterprise exists, so missing enterprises are skipped silently. enterpriseId is
                // reused as the out target for each lookup.
                if (_farmV6.PastLeftOver.LeftOverDairy > 0 && FindEnterprise(AnimalSystemsEnum.Dairy, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType{EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverDairy});
                }

                if (_farmV6.PastLeftOver.LeftOverDairyRep > 0 && FindEnterprise(AnimalSystemsEnum.Dairyreplacements, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverDairyRep });
                }

                if (_farmV6.PastLeftOver.LeftOverSheep > 0 && FindEnterprise(AnimalSystemsEnum.Sheep, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverSheep });
                }

                if (_farmV6.PastLeftOver.LeftOverBeef > 0 && FindEnterprise(AnimalSystemsEnum.Beef, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverBeef });
                }

                if (_farmV6.PastLeftOver.LeftOverDeer > 0 && FindEnterprise(AnimalSystemsEnum.Deer, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverDeer });
                }

                if (_farmV6.PastLeftOver.LeftOverOther > 0 && FindEnterprise(AnimalSystemsEnum.Othernondairy, out enterpriseId))
                {
                    leftOverRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = _farmV6.PastLeftOver.LeftOverOther });
                }
                _management.ListOfStockManagementRules.Add(leftOverRule);
            }
        }

        /// <summary>
        /// Creates the dairy goat enterprise and one monthly stock class for each column of the
        /// goat reconciliation that has a stock class. Row 0 of a column holds the class number and
        /// row 1 the breed. Rows 3 to 14 hold the twelve monthly head counts.
        /// </summary>
        private void LoadDairyGoatStockRec()
        {
            var entrepriseObj = new DairyGoatEnterpriseType
            {
                Species = SpeciesEnum.DairyGoat,
                SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec,
                ParturitionPercentage = _farmV6.StockRecon.GoatReplacements,
                ParturitionDay = _farmV6.StockRecon.kiddingday,
                ParturitionMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.kiddingmonth),
                AnnualMilkSolidsYield_kgyr = _farmV6.GoatMilkYield,
                ReplacementRate = _farmV6.StockRecon.GoatReplacements,
                LactationLength_days = _farmV6.StockRecon.Goatlactlen
            };

            _resources.ListOfEnterprises.Add(entrepriseObj);

            int stockTypeNumber;
            int stockClassNumber;
            int monthNumber = 0;

            for (var i = 0; i < MaxAnimalNumbers; i++)
            {
                // A class number of zero or less marks an empty column, which is skipped entirely.
                stockClassNumber = _farmV6.StockRecon.GetDairyGoatNumbers(0, i);
                if (stockClassNumber > 0)
                {
                    var dairyMonthStockClass = new DairyGoatMonthlyStockClassType();
                    entrepriseObj.ListOfMonthlyStockRecs.Add(dairyMonthStockClass);
                    var breedEnum = DairyGoatBreedEnum.Other;
                    var breedNumber = _farmV6.StockRecon.GetDairyGoatNumbers(1, i);
                    // The breed is stored as a 1-based number, so it is shifted down by one to
                    // give the enum value. A value of zero or less leaves the breed Other.
                    if (breedNumber > 0)
                    {
                        breedEnum = GetEnum<DairyGoatBreedEnum>(breedNumber - 1);
                    }
                    // GetMobAttributes is given the reconciliation's row reader and the column,
                    // and its result feeds the class set-up together with the class number and
                    // breed.
                    var mobAttributes = GetMobAttributes(dairyMonthStockClass, i, _farmV6.StockRecon.GetDairyGoatNumbers);
                    GetDairyGoatValuesFromAnClass(dairyMonthStockClass, stockClassNumber, breedEnum, mobAttributes);
                    // Row j maps to month j + 4, wrapped past 12. Row 3 gives 7, row 8 gives 12,
                    // row 9 gives 13 − 12 = 1, and row 14 gives 6, so the twelve rows run from
                    // month 7 round to month 6.
                    for (var j = 3; j < 15; j++)
                    {
                        stockTypeNumber = _farmV6.StockRecon.GetDairyGoatNumbers(j, i);
                        // Only positive counts are recorded, so months with no animals have no
                        // entry at all.
                        if (stockTypeNumber > 0)
                        {
                            monthNumber = j + 4;
                            if (monthNumber > 12)
                            {
                                monthNumber -= 12;
                            }
                            dairyMonthStockClass.ListOfMonthNumbers.Add(
                                new MonthNumbersType
                            {
                                Month = GetEnum<MonthEnum>(monthNumber),
                                Number = stockTypeNumber
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Builds one wintering pad leftover rule for dairy goats when the leftover rate is
        /// positive. Enterprise and structure IDs are set only when both the goat enterprise and
        /// the structure lookup succeed; otherwise both keep their defaults.
        /// </summary>
        private void LoadDairyGoatWinteringPadLeftOvers()
        {
            if (_farmV6.LeftOver.LeftOverRate > 0)
            {
                int enterpriseId = 0;
                int structureId = 0;
                var leftOverRule = new LeftOverFeedingWinteringPadRuleType();
                if (FindEnterprise(AnimalSystemsEnum.DairyGoats, out enterpriseId) && FindStructure<WinteringPadStructureType, WinteringPadRuleType>(6, ref structureId))
                {
                    leftOverRule.EnterpriseID = enterpriseId;
                    leftOverRule.StructureID = structureId;
                }
                // Place must be set before the calls below, because
                // AddStructureAndPercentagesToLeftOvers reads it to decide whether to check for a
                // wintering pad rule.
                leftOverRule.Rate = _farmV6.LeftOver.LeftOverRate;
                leftOverRule.Fate = GetEnum<LeftOverFateEnum>(_farmV6.LeftOver.LeftOverFate);
                leftOverRule.Place = GetEnum<LeftOverPlaceEnum>(_farmV6.LeftOver.LeftOverPlace);

                if (_farmV6.LeftOver.LeftOverDairy > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Dairy, _farmV6.LeftOver.LeftOverDairy, leftOverRule);
                }

                if (_farmV6.LeftOver.LeftOverDairyRep > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Dairyreplacements, _farmV6.LeftOver.LeftOverDairyRep, leftOverRule);
                }

                if (_farmV6.LeftOver.LeftOverSheep > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Sheep, _farmV6.LeftOver.LeftOverSheep, leftOverRule);
                }

                if (_farmV6.LeftOver.LeftOverBeef > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Beef, _farmV6.LeftOver.LeftOverBeef, leftOverRule);
                }

                if (_farmV6.LeftOver.LeftOverDeer > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Deer, _farmV6.LeftOver.LeftOverDeer, leftOverRule);
                }

                if (_farmV6.LeftOver.LeftOverOther > 0)
                {
                    AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum.Othernondairy, _farmV6.LeftOver.LeftOverOther, leftOverRule);
                }
                _management.ListOfStockManagementRules.Add(leftOverRule);
            }
        }

        /// <summary>
        /// Adds one enterprise's percentage share to a wintering pad leftover rule. If the
        /// enterprise is not found, nothing is added and no error is raised.
        /// </summary>
        private void AddStructureAndPercentagesToLeftOvers(AnimalSystemsEnum animalType, int percentage, LeftOverFeedingWinteringPadRuleType leftOverFeedingWinteringPadRule)
        {
            int enterpriseId = 0;
            if (FindEnterprise(animalType, out enterpriseId))
            {
                // When feeding happens on the wintering pad or barn, the enterprise must already
                // have a WinteringPadRuleType among the stock management rules. Otherwise the
                // whole conversion stops with InvalidDataException.
                if (leftOverFeedingWinteringPadRule.Place == LeftOverPlaceEnum.WinteringPadOrBarn)
                {
                    // AnimalSystem is on the wintering pad...ensure enterprise is actually on the wintering pad.
                    if ((from structureRule in _management.ListOfStockManagementRules.OfType<WinteringPadRuleType>() where structureRule.EnterpriseID == enterpriseId select structureRule).IsEmpty())
                    {
                        throw new System.IO.InvalidDataException(string.Format("Cannot feed Dairy Goat wintering pad leftovers to enterprise with ID {0} when place of feeding set to wintering pad/barn because they are not on a wintering pad!", enterpriseId));
                    }
                }
                leftOverFeedingWinteringPadRule.ListOfPercentageByEnterprise.Add(new PercentageByEnterpriseType { EnterpriseID = enterpriseId, Percentage = percentage });
            }
        }

        /// <summary>
        /// Reads a dairy mob's attributes for one reconciliation column, using the given
        /// reconciliation's GetDairyNumbers as the row reader.
        /// </summary>
        private EnterpriseMobArgs LoadDairyStockClassAttributes(StockClassType stockClass, OvrStockReconV6 reconciliation, int column)
        {
            return GetMobAttributes(stockClass, column, reconciliation.GetDairyNumbers);
        }

        /// <summary>
        /// Creates the dairy enterprise and a monthly stock class for each non-empty column of the
        /// dairy reconciliation. Class numbers 4 and 6 are split off into a separate dairy
        /// replacement enterprise, and the remaining numbers are folded together before the mob is
        /// created.
        /// </summary>
        private void LoadDairyStockRec()
        {
            var entrepriseObj = new DairyEnterpriseType
            {
                Species = SpeciesEnum.Dairy,
                SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec,
                AnnualMilkSolidsYield_kgyr = _farmV6.MilkSolids,
                AnnualMilkVolumeYield_ltyr = _farmV6.MilkYield,
                AnnualMilkFatYield_kgyr = _farmV6.Fat,
                LactationLength_days = _farmV6.LactLen,
                IsCalvesFedPowder = _farmV6.StockRecon.CalvesMilkPowder,
                OnceADayMilking = GetEnum<OnceADayMilkingEnum>(_farmV6.OADmilk > 0 ? _farmV6.OADmilk - 1 : 0)
            };
            // Cow weight is assigned only when positive, so zero leaves the enterprise's own
            // default weight in place.
            if(_farmV6.DairyWeight > 0)
            {
                entrepriseObj.MatureCowWeight_kg = _farmV6.DairyWeight;
            }
            entrepriseObj.ReplacementRate = _farmV6.DairyReplacement;

            _resources.ListOfEnterprises.Add(entrepriseObj);

            int stockTypeNumber;
            int stockClassNumber;
            int monthNumber = 0;

            int stockClassId = 0;
            // Stays null until the first column with class 4 or 6. It is then created and added
            // once, and every later such column shares the same replacement enterprise.
            DairyReplacementEnterpriseType calvByReplacementEnterprise = null;

            for (var i = 0; i < MaxAnimalNumbers; i++)
            {
                stockClassNumber = _farmV6.StockRecon.GetDairyNumbers(0, i);
                if (stockClassNumber > 0)
                {
                    StockClassType stockClass;
                    if(stockClassNumber == 4 || stockClassNumber == 6)
                    {
                        if(calvByReplacementEnterprise == null)
                        {
                            calvByReplacementEnterprise = new DairyReplacementEnterpriseType
                            {
                                Species = SpeciesEnum.Dairy,
                                SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec
                            };
                            _resources.ListOfEnterprises.Add(calvByReplacementEnterprise);
                        }

                        // Class 4 becomes replacement class 1 and class 6 becomes class 2.
                        if(stockClassNumber == 4)
                        {
                            stockClassNumber = 1; //In Analysis, Calv by rep 1 = dry, 2 = milking - an type stock class... just in the enterprise, not the class...
                        }
                        else
                        {
                            stockClassNumber = 2;
                        }

                        stockClass = CreateDairyReplacementMob(calvByReplacementEnterprise, stockClassNumber, i);
                    }
                    else
                    {
                        // Classes 1, 2 and 3 all become 1, and 5 becomes 2. Any other number,
                        // which can't be 4 or 6 here, is passed to CreateDairyMob unchanged.
                        switch(stockClassNumber)
                        {
                            case 1: //Mixed-aged-cows
                            case 2: //Second-season-calver
                            case 3: //Dry-mxied-age-cows
                                stockClassNumber = 1;
                                break;
                            case 5: //In the OVR, 5 and 2 both mapped to 2, but in the front end both were separate, so display with 5 = 2
                                stockClassNumber = 2;
                                break;
                        }

                        // stockClassId is passed by ref, so its value carries from one
                        // CreateDairyMob call to the next. The cast requires CreateDairyMob to
                        // return a DairyMonthlyStockClassType; anything else raises
                        // InvalidCastException.
                        stockClass = CreateDairyMob(entrepriseObj, stockClassNumber, i, ref stockClassId);
                        var dairyStockClass = (DairyMonthlyStockClassType)stockClass;
                        // The calving percentage is reset to zero only when it is positive, so
                        // every dairy mob starts with no calving percentage.
                        if (dairyStockClass.CalvingTimes.CalvingHerdPercentage > 0) //This would have defaulted in the constructor, clear so we can put on the percentages later
                        {
                            dairyStockClass.CalvingTimes.CalvingHerdPercentage = 0;
                        }
                    }

                    // This uses the same row-to-month mapping as the goat reconciliation: rows 3
                    // to 14 cover month 7 round to month 6. It fills whichever class was chosen
                    // above, dairy or replacement.
                    for (var j = 3; j < 15; j++)
                    {
                        stockTypeNumber = _farmV6.StockRecon.GetDairyNumbers(j, i);
                        if (stockTypeNumber > 0)
                        {
                            monthNumber = j + 4;
                            if (monthNumber > 12)
                            {
                                monthNumber -= 12;
                            }
                            stockClass.ListOfMonthNumbers.Add(
                                new MonthNumbersType
                            {
                                Month = GetEnum<MonthEnum>(monthNumber),
                                Number = stockTypeNumber
                            });
                        }
                    }
                }
            }
        }
    }
}
