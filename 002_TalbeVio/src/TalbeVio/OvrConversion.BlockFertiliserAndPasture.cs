/*
 * Converts the V6 input records for one block into schema objects: pastoral and house blocks with
 * their soil, pasture, monthly irrigation, grazing and snow data, plus the block's fertiliser
 * applications. Block loaders add each new block to _resources.ListOfBlocks and then fill it
 * through helper calls. Each per-month fertiliser loader builds one nutrient product and adds it
 * to _resources.ListOfNutrientProducts. It then points the caller's rule at that product through
 * ResourceID and adds the rule to _management.ListOfFertiliserApplicationManagementRules, so a
 * product and the rule that uses it are created together. Month-ordered source lists are walked in
 * sequence, and an entry's position decides its month.
 */
using System;
using System.Linq;
using TalbeVio.Schema;
namespace TalbeVio
{
    internal partial class OvrConversion
    {
        /// <summary>
        /// Builds a solid fertiliser from the month's FertForm record. N, P, S and Mg go into their
        /// own sub-analyses, split by chemical form, while K, Ca and Na are stored as plain entries
        /// in ListOfNutrients. The caller supplies the rule and the month item. This method sets
        /// the item's month, links the rule to the new product's ID and registers both.
        /// </summary>
        void LoadBlockFertiliserFertForm(OvrMonthFertInputV6 monthFert, FertiliserApplicationRuleType rule, FertiliserApplicationMonthType item)
        {
            var ft = new SolidFertiliserType();
            var nutAnal = ft.NutrientAnalysis;
            item.Month = GetEnum<MonthEnum>(monthFert.Month);
            nutAnal.NAnalysis.N_Urea_Conc = monthFert.FertForm.Nurea;
            nutAnal.NAnalysis.N_DAP_Conc = monthFert.FertForm.NDAP;
            nutAnal.NAnalysis.N_OtherNH4_Conc = monthFert.FertForm.NotherNH4;
            nutAnal.NAnalysis.N_NO3_Conc = monthFert.FertForm.NNO3;

            nutAnal.PAnalysis.P_Super_Conc = monthFert.FertForm.PSuper;
            nutAnal.PAnalysis.P_DAP_Conc = monthFert.FertForm.PDAP;
            nutAnal.PAnalysis.P_Rock_Conc = monthFert.FertForm.Prock;
            nutAnal.PAnalysis.P_Other_Conc = monthFert.FertForm.Pother;

            nutAnal.SAnalysis.S_Sulphate_Conc = monthFert.FertForm.Ssulphate;
            nutAnal.SAnalysis.S_Elemental_Conc = monthFert.FertForm.Selemental;

            nutAnal.MgAnalysis.Serpentine = monthFert.FertForm.MgSerp;
            nutAnal.MgAnalysis.Other = monthFert.FertForm.MgOther;
            nutAnal.MgAnalysis.Oxide = monthFert.FertForm.MgOxide;

            // Only these three nutrients go into the flat list; the others are held by the
            // form-specific analyses above.
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = monthFert.FertForm.K });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = monthFert.FertForm.Ca });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = monthFert.FertForm.Na });

            _resources.ListOfNutrientProducts.Add(ft);
            rule.ListOfFertAppMonths.Add(item);
            // The rule refers to the product by the ID of the object created at the top of the
            // method, not by a copy of its data.
            rule.ResourceID = ft.ID;
            _management.ListOfFertiliserApplicationManagementRules.Add(rule);

        }

        /// <summary>
        /// Builds a lime product for one month's application and links the caller's rule to it.
        /// ForPreviousYear is set to false here, unlike the lime loaded by LoadLimeForPreviousYear.
        /// </summary>
        void LoadBlockFertiliserLime(OvrMonthFertInputV6 monthFert, FertiliserApplicationRuleType rule, FertiliserApplicationMonthType item)
        {
            // limematerial is used directly as an index into limeArray, so it must be within the
            // array's bounds or the lookup throws.
            string limeStr = limeArray[monthFert.Lime.limematerial];
            Int32 resID = 0;
            FindProduct(string.Empty, limeStr, true, ref resID);

            var lime = new LimeType();
            item.Month = GetEnum<MonthEnum>(monthFert.Month);
            lime.Material = limeStr;
            lime.IsDissolvedWithinYear = monthFert.Lime.DissolvesYear;
            lime.Rate_ha = monthFert.Lime.limerate;
            lime.Units = GetEnum<FertiliserUnitsEnum>(monthFert.Lime.Units);
            lime.IsDissolvedWithinYear = monthFert.Lime.DissolvesYear;
            lime.LimeCapitalYears = monthFert.Lime.LimeCapitalYears;
            lime.ForPreviousYear = false;

            _resources.ListOfNutrientProducts.Add(lime);
            var nutAnalysis = lime.NutrientAnalysis;

            OvrLimeV6 lime55 = monthFert.Lime;
            // Lime carries all seven nutrients (N, P, K, S, Ca, Mg and Na) as flat list entries
            // taken from the lime record.
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = lime55.limeN });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = lime55.limeP });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = lime55.limeK });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = lime55.limeS });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = lime55.limeCa });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = lime55.limeMg });
            nutAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = lime55.limeNa });

            // The rule is linked to the ID of the lime created in this method.
            resID = lime.ID;
            rule.ListOfFertAppMonths.Add(item);
            rule.ResourceID = resID;
            _management.ListOfFertiliserApplicationManagementRules.Add(rule);
        }

        /// <summary>
        /// Turns every entry of a fertiliser list into its own product and its own single-month
        /// rule, so a list of n items yields n products and n rules. Unlike the per-month loaders,
        /// this method creates the rule and the month item itself and sets the rule's BlockID to
        /// the destination block.
        /// </summary>
        void LoadBlockFertiliserList(OvrFertListV6 fertList, BlockType destBlock)
        {
            Int32 nutResource = 0;

            foreach (OvrFertListItemV6 item55 in fertList.FertListItems)
            {
                FertiliserApplicationRuleType rule = new FertiliserApplicationRuleType();
                FertiliserApplicationMonthType monthApp = new FertiliserApplicationMonthType();
                var prdt = new FertiliserProductType();
                monthApp.Month = GetEnum<MonthEnum>(item55.Month);

                // High risk P and winter N
                if (monthApp.Month == MonthEnum.Undefined)
                {
                    // Only entries whose month converts to Undefined take the list-wide
                    // ImportData, HighRiskP and WinterN flags; entries with a real month do not
                    // have these set here.
                    prdt.Imported = fertList.ImportData;
                    prdt.HighRiskP = fertList.HighRiskP;
                    prdt.WinterN = fertList.WinterN;
                }

                prdt.Manufacturer = item55.Category;
                prdt.ProductName = item55.FertName;
                prdt.Amount = item55.Amount;
                prdt.Units = GetEnum<FertiliserUnitsEnum>(item55.Units);


                // All seven nutrients are written to the flat list, and the Mg check below reads
                // the Mg value back from it.
                var nutrient = prdt.NutrientAnalysis;
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = item55.FertN });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = item55.FertP });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = item55.FertK });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = item55.FertS });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = item55.FertCa });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = item55.FertMg });
                nutrient.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = item55.FertNa });
                prdt.NType = GetEnum<NutrientNTypeEnum>(item55.FertNtype);
                prdt.PType = GetEnum<NutrientPTypeEnum>(item55.FertPtype);
                prdt.MgType = GetEnum<NutrientMgTypeEnum>(item55.FertMgtype);

                // Makes the Mg form agree with the Mg amount. If Mg is above zero but the form is
                // None, the form becomes Other; if a form is set but Mg is zero or below, the form
                // is reset to None. For example, FertMg 2 with a form that maps to None gives
                // Other, and FertMg 0 with any mapped form gives None.
                if (prdt.MgType == NutrientMgTypeEnum.None
                    && nutrient.ListOfNutrients.Get(NutrientEnum.Mg).Value > 0)
                    prdt.MgType = NutrientMgTypeEnum.Other;
                else if (prdt.MgType != NutrientMgTypeEnum.None
                    && nutrient.ListOfNutrients.Get(NutrientEnum.Mg).Value <= 0)
                    prdt.MgType = NutrientMgTypeEnum.None;
                prdt.PercentElementalS = item55.FertElemS;

                // The product's ID is captured so the rule built below can refer to this product.
                nutResource = (prdt.ID);

                _resources.ListOfNutrientProducts.Add(prdt);

                rule.ListOfFertAppMonths.Add(monthApp);
                rule.BlockID = destBlock.ID;
                rule.ResourceID = nutResource;
                _management.ListOfFertiliserApplicationManagementRules.Add(rule);

            }
        }

        /// <summary>
        /// Builds an organic fertiliser for one month from the OtherFert record. The stored
        /// othertype is shifted down by one before conversion, so a stored 1 becomes enum value 0.
        /// Source decides which nutrient fields are read: a user-defined source uses the plain N to
        /// Na values, and any other source uses the effluent values.
        /// </summary>
        void LoadBlockFertiliserOther(OvrMonthFertInputV6 monthFert, FertiliserApplicationRuleType rule, FertiliserApplicationMonthType item)
        {
            var orgFert = new OrganicFertiliserType();
            OvrOtherFertV6 orgFert55 = monthFert.OtherFert;
            item.Month = GetEnum<MonthEnum>(monthFert.Month);
            orgFert.Description = orgFert55.Description;
            orgFert.OtherType = GetEnum<OtherFertEnum>(orgFert55.othertype - 1);
            orgFert.Rate = orgFert55.rate;
            orgFert.Source = GetEnum<FactoryEffluentEnum>(orgFert55.source);
            orgFert.DMContent = orgFert55.DMcontent;
            // EffForm is converted only when it is above zero; otherwise the new object's EffForm
            // is left untouched. For Dairyfactory the stored value is shifted down by one, so a
            // stored 2 becomes 1. Every other type, including Importeddairyeffluent, uses the
            // stored value as it is.
            if (orgFert55.EffForm > 0)
            {
                int offset = orgFert55.EffForm;
                if (orgFert.OtherType == OtherFertEnum.Importeddairyeffluent)
                    offset = orgFert55.EffForm;
                else if (orgFert.OtherType == OtherFertEnum.Dairyfactory)
                    offset = orgFert55.EffForm - 1;
                orgFert.EffForm = GetEnum<EffluentFormEnum>(offset);

            }
            orgFert.InorganicN = orgFert55.InorganicN;
            orgFert.PigSolidpond = orgFert55.PigSolidpond;
            orgFert.PigSolidseparation = orgFert55.PigSolidseparation;
            orgFert.DairyImpSolid = orgFert55.DairyImpSolid;

            // Both branches add the same seven nutrients in the same order; only the source fields
            // differ.
            if (orgFert.Source == FactoryEffluentEnum.Userdefined)
            {
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = orgFert55.N });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = orgFert55.P });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = orgFert55.K });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = orgFert55.S });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = orgFert55.Ca });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = orgFert55.Mg });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = orgFert55.Na });
            }
            else
            {
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = orgFert55.Neffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = orgFert55.Peffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = orgFert55.Keffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = orgFert55.Seffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = orgFert55.Caeffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = orgFert55.Mgeffluent });
                orgFert.NutrientAnalysis.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = orgFert55.Naeffluent });
            }

            _resources.ListOfNutrientProducts.Add(orgFert);
            rule.ListOfFertAppMonths.Add(item);
            rule.ResourceID = (orgFert.ID);
            _management.ListOfFertiliserApplicationManagementRules.Add(rule);
        }

        /// <summary>
        /// Builds a soluble fertiliser whose seven nutrient values come straight from the month's
        /// SolubleFert record. It then links and registers the product in the same way as the other
        /// per-month loaders.
        /// </summary>
        void LoadBlockFertiliserSolubleFert(OvrMonthFertInputV6 monthFert, FertiliserApplicationRuleType rule, FertiliserApplicationMonthType item)
        {
            var solFert = new SolubleFertiliserType();
            var nutAnal = solFert.NutrientAnalysis;
            item.Month = GetEnum<MonthEnum>(monthFert.Month);
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = monthFert.SolubleFert.N });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = monthFert.SolubleFert.P });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = monthFert.SolubleFert.K });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = monthFert.SolubleFert.S });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = monthFert.SolubleFert.Ca });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = monthFert.SolubleFert.Mg });
            nutAnal.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = monthFert.SolubleFert.Na });

            _resources.ListOfNutrientProducts.Add(solFert);
            rule.ListOfFertAppMonths.Add(item);
            rule.ResourceID = (solFert.ID);
            _management.ListOfFertiliserApplicationManagementRules.Add(rule);
        }

        /// <summary>
        /// Copies the fields that any block type shares, then loads climate, soil description, soil
        /// tests and soil settings in that order. It takes a BlockType so that any block subtype
        /// can be passed in.
        /// </summary>
        void LoadBlockGeneral(OvrBlockV6 block55, BlockType destBlock)
        {
            destBlock.RelativeProductivity = block55.RelProduct;
            destBlock.Area_ha = block55.Area;
            destBlock.Name = block55.Name;
            destBlock.DistanceFromCoast_km = block55.Coast;
            LoadBlockClimate(block55, destBlock);
            LoadBlockSoil(block55, destBlock);
            LoadBlockSoilTests(block55, destBlock);
            LoadBlockSoilSettings(block55, destBlock);
        }

        /// <summary>
        /// Creates a house block and fills it directly instead of through LoadBlockGeneral. Only
        /// name, area, coast distance, rainfall, resident count, cultivated share and sewage method
        /// are set.
        /// </summary>
        void LoadBlockHouse(OvrBlockV6 block55)
        {
            var house = new HouseBlockType();
            _resources.ListOfBlocks.Add(house);
            house.Name = block55.Name;
            house.Area_ha = block55.Area;
            house.DistanceFromCoast_km = block55.Coast;
            house.Climate.MeanAnnualRainfall_mm = block55.Rain;
            house.CountOfResidents = block55.People;
            house.CultivatedAreaPercent = block55.AreaCultivated;
            // SewageDisposal is one-based in the source. A stored 0 or below leaves the method
            // unset, and a stored 3 becomes enum value 2.
            if (block55.SewageDisposal - 1 >= 0)
            {
                house.SewageDisposalMethod = GetEnum<SewageDisposalEnum>(block55.SewageDisposal - 1);
            }
        }

        /// <summary>
        /// Sets the irrigation source and units, then adds a nutrient entry only for concentrations
        /// above zero. For example, irrigation N of 5 with every other value at 0 yields a single N
        /// entry, and zero or negative values leave no entry at all.
        /// </summary>
        void LoadBlockIrrNutConcs(OvrBlockV6 block55, IrrNutConcsType irrNut)
        {
            irrNut.IrrSource = GetEnum<IrrSourceEnum>(block55.irrsource);
            irrNut.IrrUnits = GetEnum<IrrUnitsEnum>(block55.irrunits);

            if (block55.irrconcN > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.N, Value = block55.irrconcN });
            if (block55.irrconcP > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.P, Value = block55.irrconcP });
            if (block55.irrconcK > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.K, Value = block55.irrconcK });
            if (block55.irrconcS > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.S, Value = block55.irrconcS });
            if (block55.irrconcCa > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Ca, Value = block55.irrconcCa });
            if (block55.irrconcMg > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Mg, Value = block55.irrconcMg });
            if (block55.irrconcNa > 0)
                irrNut.ListOfNutrients.Add(new NutrientItemType() { Nutrient = NutrientEnum.Na, Value = block55.irrconcNa });
        }

        /// <summary>
        /// Walks the block's monthly records in order, assigning months by position starting from
        /// January, and derives irrigation, grazing and snow data from each record. The month
        /// advances on every record, whether or not that record produced anything, so the nth
        /// record belongs to the nth month.
        /// </summary>
        void LoadBlockMonths(OvrBlockV6 block, BlockType destBlock)
        {

            BlockIrrigationManagementRuleType irrRule = null;
            var month = MonthEnum.January;
            // The type test is done once before the loop; only pastoral blocks get grazing months,
            // so other block types skip that part in every month.
            bool isPastoral = destBlock is PastoralBlockType;

            foreach (OvrBlockMonthV6 item55 in block.BlockMonths)
            {
                if (item55.IrrMethod > 0)
                {
                    // All irrigated months of a block share one irrigation rule. The rule is
                    // created and registered on the first month whose method is above zero, so a
                    // block with no irrigated months gets no rule at all.
                    if (irrRule == null)
                    {
                        irrRule = new BlockIrrigationManagementRuleType { BlockID = destBlock.ID };
                        _management.ListOfOtherManagementRules.Add(irrRule);
                    }

                    var irrMonth = new BlockIrrigationMonthType();
                    irrMonth.Month = month;
                    irrMonth.Amount_mm = item55.IrrigationRate;
                    irrMonth.IrrigationMethod = GetEnum<IrrigationMethodEnum>(item55.IrrMethod);
                    irrRule.ListOfBlockIrrigationMonths.Add(irrMonth);
                }

                if (isPastoral)
                {
                    var monthly = destBlock as PastoralBlockType;

                    // If the general Monthgrazed flag is set, the month counts as grazed for all
                    // seven animal systems; otherwise each system is added only when its own flag
                    // is set.
                    bool grz = item55.Monthgrazed;
                    if (item55.MonthgrazedDairy || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Dairy, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedSheep || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Sheep, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedBeef || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Beef, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedDeer || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Deer, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedDairyRep || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Dairyreplacements, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedDairyGoats || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.DairyGoats, monthly.ListOfMonthsAnimalsGraze, month);

                    if (item55.MonthgrazedOther || grz)
                        AddAnimalGrazing(AnimalSystemsEnum.Othernondairy, monthly.ListOfMonthsAnimalsGraze, month);
                }

                // Snow is recorded only for months whose amount is above zero.
                if (item55.Snow > 0)
                {
                    // A SnowType of zero or below falls back to Light coverage. Otherwise the
                    // stored value is shifted down by one, so a stored 1 maps to enum value 0.
                    var snowType = item55.SnowType > 0 ? GetEnum<SnowFallConditionEnum>(item55.SnowType - 1) : SnowFallConditionEnum.Light;
                    destBlock.Climate.ListOfSnowFall.Add(new SnowFallType { Month = month, Amount = item55.Snow, Coverage = snowType });
                }

                month = month.Next();
            }
        }

        /// <summary>
        /// Creates a pastoral block and loads its parts in a fixed sequence: general data,
        /// effluent, advanced soil, filter strip, drainage, pasture, months, irrigation
        /// concentrations, fertiliser, optional previous-year lime, animals and DCD. The block is
        /// added to ListOfBlocks before any of these run. LoadBlockMonths copies destBlock.ID into
        /// the irrigation rule it creates.
        /// </summary>
        void LoadBlockPastoral(OvrBlockV6 block55)
        {
            var pastoral = new PastoralBlockType();
            pastoral.Name = block55.Name;
            _resources.ListOfBlocks.Add(pastoral);
            // Topography is one-based: a stored 0 leaves it unset and a stored 2 becomes enum
            // value 1. PastureBlockType on the next step is shifted down by one with no such
            // check.
            if (block55.topography - 1 >= 0)
            {
                pastoral.Topography = GetEnum<SlopeEnum>(block55.topography - 1);
            }
            pastoral.PastureBlockType = GetEnum<PastureBlockTypeEnum>(block55.PastureBlockType - 1);
            pastoral.PastureCultivated = block55.PastureCultivated;

            LoadBlockGeneral(block55, pastoral);
            LoadBlockEffluent(block55, pastoral);
            LoadAdvSoil(block55, pastoral);
            LoadGrassFilterStrip(block55, pastoral);
            LoadBlockSoilDrainage(block55, pastoral);
            LoadBlockPastureSettings(block55, pastoral);
            LoadBlockMonths(block55, pastoral);
            LoadBlockIrrNutConcs(block55, pastoral.IrrNutConcs);
            LoadBlockFertiliser(block55, pastoral);
            // Previous-year lime is loaded only when the LimeV6 record reports that it holds
            // values.
            if (block55.LimeV6.HasValues())
                LoadLimeForPreviousYear(block55, pastoral);
            LoadBlockAnimals(block55, pastoral.ListOfAnimalTypes);
            LoadBlockDCD(block55, pastoral);
        }

        /// <summary>
        /// Maps pasture category, clover level, utilisation and N concentration, then adds a
        /// quality entry for each month whose digestibility is above zero. Cloverlevel is one-based
        /// in the source, so a stored 1 becomes enum value 0, while pasturetype is converted as
        /// stored.
        /// </summary>
        void LoadBlockPastureSettings(OvrBlockV6 block55, PastoralBlockType destBlock)
        {
            destBlock.Pasture.PastureCategory = GetEnum<PastureTypeEnum>(block55.pasturetype);
            destBlock.Pasture.CloverLevels = GetEnum<CloverLevelsEnum>(block55.Cloverlevel - 1);
            destBlock.Pasture.PastureUtilisationPercentage = block55.utilisation;
            destBlock.Pasture.NitrogenConcentrationPercentage = block55.pastureN;
            // monthIndex starts at 1 and is mapped directly, unlike LoadBlockMonths, which starts
            // from MonthEnum.January. It still advances for skipped months, so positions stay aligned.
            int monthIndex = 1;

            foreach (OvrBlockMonthV6 item55 in block55.BlockMonths)
            {
                if (item55.PastureDigest > 0)
                {
                    destBlock.Pasture.AdvPastureQuality.ListOfMonths.Add(new PastureQualMonthType()
                    {
                        Month = GetEnum<MonthEnum>(monthIndex),
                        Digestibility = item55.PastureDigest,
                        ME = item55.PastureME
                    });
                }
                monthIndex++;
            }
        }

        /// <summary>
        /// Fills the soil description, then a named soil type if one is present. TextureGroup is
        /// converted only when it is above zero, and it is shifted down by one; the other
        /// description fields are converted as stored.
        /// </summary>
        void LoadBlockSoil(OvrBlockV6 block55, BlockType destBlock)
        {
            destBlock.Soil.SoilDescription.SoilOrder = GetEnum<SoilOrderEnum>(block55.Soilorder);
            destBlock.Soil.SoilDescription.SoilGroup = GetEnum<SoilGroupEnum>(block55.Soilgroup);
            destBlock.Soil.SoilDescription.TopSoilTexture = GetEnum<SoilTextureEnum>(block55.Topsoiltexture);
            destBlock.Soil.SoilDescription.IsStony = block55.TopStony;
            destBlock.Soil.SoilDescription.IsCompacted = block55.TopCompacted;
            if (block55.TextureGroup > 0)
                destBlock.Soil.SoilDescription.TextureGroup = GetEnum<SoilTextureGroupEnum>(block55.TextureGroup - 1);
            destBlock.Soil.SoilDescription.ParentMaterial = GetEnum<ParentMaterialEnum>(block55.ParentMaterial);
            destBlock.Soil.SoilDescription.DepthToStones = GetEnum<DepthLayersEnum>(block55.DepthToStones);

            // The soil type is filled only when typIndex is zero or more and typName is not null,
            // empty or whitespace; otherwise SoilType is not touched.
            if (block55.typIndex >= 0 && !String.IsNullOrWhiteSpace(block55.typName))
            {
                var type = destBlock.Soil.SoilType;
                type.Name = block55.typName;
                // Negative order and group codes are clamped to zero before conversion, so a
                // stored -1 converts as 0.
                type.SoilOrder = GetEnum<SoilOrderEnum>(Math.Max(block55.typorder, 0));
                type.SoilGroup = GetEnum<SoilGroupEnum>(Math.Max(block55.typgroup, 0));
                type.ASC = block55.typASC;
                type.ClayPercent = block55.typclay;
                type.BulkDensity = block55.typBD;
                type.CarbonPercent = block55.typcarbon;
                type.StructInteg = block55.typStruct;
                type.KC = block55.typkc;
                type.HydroClass = block55.typhydroclass;
            }
        }
    }
}
