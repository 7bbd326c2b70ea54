/*
 * Builds parameter reports for supplements and runs the two supplement passes of a farm analysis.
 * The dry-matter pass first zeroes block, enterprise and farm figures. It then has separate models
 * for imports, storage and block removal fill those figures in, and collects from them a flag
 * saying whether supplements need redistributing. The nutrient pass takes every import rule and
 * then every stored rule, turns each supplement's weight into nutrient amounts, and takes storage
 * losses out of the imported amounts. It sends what remains either to feeding structures or to
 * blocks and the animals on them, then runs the drench model. Most totals are summed with +=, so
 * the zeroing steps must run before the sums they clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Structures;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Supplements.Imported;
using TalbeVio.Supplements.Removed;
using TalbeVio.Supplements.Storage;


namespace TalbeVio.Supplements
{
    /// <summary>
    /// Extends the Supplements base class and reads and writes its shared fields (_analysis,
    /// FarmManager, _areaCovered, _isForDairyGoats, _unUtilBin, _supplementDatabase).
    /// CalculateDryMatter and CalculateNutrients are the two calculation entry points. Each one
    /// zeroes the enterprise figures it owns before adding to them. The farm and block budget
    /// totals that the nutrient pass adds to are not cleared by these methods.
    /// </summary>
    internal class SupplementsModel : Supplements
    {
        #region properties

        /// <summary>
        /// Divisors used only by CalculateEC. It divides each element's concentration by the entry
        /// under that element's nutrient key, and the chloride term reads the entry stored under
        /// NutrientEnum.H. The field is static and readonly, so every instance shares one set.
        /// </summary>
        private static readonly CompositeNutrient _mW = CompositeNutrient.Create(14, 30.9738, 39.102, 32.064, 40.08, 24.305, 22.9898, 35.453);
        /// <summary>
        /// Drench nutrient model. Its CalculateNutrients runs last in the nutrient pass, after all
        /// import and stored rules have been handled.
        /// </summary>
        private Drenches _drenches;
        /// <summary>
        /// Pastoral blocks of the farm, fetched from _analysis once in the constructor.
        /// </summary>
        private IEnumerable<BaseBlock> _pastoralBlocks;
        /// <summary>
        /// Set when any dry-matter model reports that supplements must be redistributed. It is only
        /// ever combined with |= and is not reset in this class, so once it is true, later
        /// CalculateDryMatter calls on the same instance also return true.
        /// </summary>
        private bool _needToRedistributeSupplements = false;
        #endregion

        /// <summary>
        /// Copied from the import dry-matter model during CalculateDryMatter, so it holds a
        /// meaningful value only after that call.
        /// </summary>
        public double FodderMetabolicEnergyRatio { get; private set; }
        /// <summary>
        /// Dry matter made into storage. ZeroDryMatterFarmValues clears it through
        /// FarmManager.Supplements at the start of each dry-matter pass.
        /// </summary>
        public double DryMatterMadeStorage { get; set; }

        /// <summary>
        /// Passes the analysis to the base class first, so _analysis is already set when the
        /// pastoral blocks are looked up on the next lines.
        /// </summary>
        public SupplementsModel(TalbeVio.Farm.FarmManagement analysis)
            : base(analysis)
        {
            _drenches = new Drenches();
            _pastoralBlocks = _analysis.GetBlocksOnFarm(BlockTypeEnum.Pastoral);
        }
        /// <summary>
        /// Writes one report group per amount rule: the supplement's category and name, a details
        /// subsection, and a Destination subsection. The destination comes from whichever
        /// management rule type applies to the supplement. An empty rule list gives a section that
        /// holds only the title.
        /// </summary>
        public ParametersSectionReportType CreateParameterReport(IEnumerable<SupplementAmountRuleType> supplements, string sectionTitle)
        {
            ParameterReportBuilder builderReport = new ParameterReportBuilder();
            builderReport.NewSection(sectionTitle);
            foreach (var rule in supplements)
            {
                SupplementType supplement = rule.Supplement;
                builderReport.CreateItem("Category", supplement.Category);
                builderReport.CreateItem("Name", supplement.Name);
                ParametersSectionReportType reportSection = CreateSupplementDetailsParameterReport(supplement, "Supplement information");
                builderReport.AddSection(reportSection);
                // Destination entries go into this subsection. The helpers below receive it and
                // write directly into it.
                ParameterReportBuilder destinationSection = builderReport.NewSubSection("Destination"); ;
                // The rule types are tested in a fixed order: blocks, structure, export, storage.
                // Only the first one that applies is reported, and a supplement with none of them
                // gets an empty Destination subsection.
                if (supplement.IsRuleApplied<FeedSupplementOnBlocksRuleType>(_analysis.Scenario))
                {
                    CreateFedOnBlockParameterReport(destinationSection, supplement.ID);
                }
                else if (supplement.IsRuleApplied<FeedSupplementOnStructureRuleType>(_analysis.Scenario))
                {
                    CreateFedOnStructureParameterReport(destinationSection, supplement.ID);
                }
                else if (supplement.IsRuleApplied<RemoveSupplementFromFarmRuleType>(_analysis.Scenario))
                {
                    builderReport.CreateNamedItem("Supplement is exported from the farm");
                }
                else if (supplement.IsRuleApplied<MoveSupplementToStorageRuleType>(_analysis.Scenario))
                {
                    CreateFedToStorageParameterReport(destinationSection, supplement);
                }
            }
            return builderReport.CurrentSection;
        }

        /// <summary>
        /// Writes the Storage destination together with the supplement's storage condition.
        /// </summary>
        private void CreateFedToStorageParameterReport(ParameterReportBuilder section, SupplementType supplement)
        {
            // Every storage rule for this supplement writes the same two items, so two matching
            // rules produce the pair twice. No matching rule produces nothing.
            var records = _analysis.Scenario.Management.ListOfSupplementManagementRules.OfType<MoveSupplementToStorageRuleType>().Where(record => record.SupplementID == supplement.ID);
            foreach (var record in records)
            {
                section.CreateItem("Destination", "Storage");
                section.CreateItem("Storage conditions",supplement.StorageCondition);
            }
        }

        /// <summary>
        /// Writes utilisation, the structure and the animal for each structure-feeding rule of the
        /// supplement.
        /// </summary>
        private void CreateFedOnStructureParameterReport(ParameterReportBuilder section, int supplementID)
        {
            var rules = _analysis.Scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(record => record.SupplementID == supplementID);
            foreach (var record in rules)
            {
                section.CreateItem("Utilisation", record.Utilisation);
                // Single throws unless exactly one structure stock rule has this StructureID. A
                // structure with no stock rule, or with several, stops the report.
                var rule = _analysis.Scenario.Management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().Where(structure => structure.StructureID == record.StructureID).Single();
                section.CreateItem("Destination", rule.Structure.ToString());
                section.CreateItem("Animal", rule.Enterprise.ToString());
            }
        }

        /// <summary>
        /// Only the first block-feeding rule for the supplement is reported. When there is none, a
        /// single note is written and the method returns.
        /// </summary>
        private void CreateFedOnBlockParameterReport(ParameterReportBuilder section, int supplementID)
        {
            // FirstOrDefault returns null rather than throwing when no rule matches, and the check
            // below depends on that.
            FeedSupplementOnBlocksRuleType rule = _analysis.Scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().Where(record => record.SupplementID == supplementID).FirstOrDefault();
            if (rule == null)
            {
                section.CreateNamedItem("No feeding desinations found");
                return;
            }

            // The rule's BlockCategory chooses the wording. Animals names the enterprise,
            // AllPastoral gives a fixed sentence, and any other category lists the blocks named in
            // FedOnBlock.
            if (rule.BlockCategory == SuppBlockCategoryEnum.Animals)
            {
                // Single throws if the enterprise ID is missing from the analysis or appears more
                // than once.
                LivestockEnterprise fedOnEnterprise = _analysis.Enterprises.Single(p => p.Id == rule.EnterpriseID);
                section.CreateNamedItem(string.Format("Fed to animal: {0}", fedOnEnterprise.ToString()));
            }
            else if (rule.BlockCategory == SuppBlockCategoryEnum.AllPastoral)
            {
                section.CreateNamedItem("Supplements are distributed evenly across all pastoral blocks");
            }
            else
            {
                // Block names are built by joining each name with a comma and a space. Single at
                // the lookup below throws if a BlockID does not match exactly one block.
                string blockNames = string.Empty;
                foreach (var fedOnBlock in rule.FedOnBlock)
                {
                    BaseBlock block = _analysis.Blocks.Single(p => p.ID == fedOnBlock.BlockID);
                    blockNames += block.Name + ", ";
                }
                blockNames = blockNames.TrimEnd(",".ToCharArray());
                section.CreateNamedItem(string.Format("Fed on blocks: {0}", blockNames));
            }
        }

        #region public calculations
        /// <summary>
        /// Runs the dry-matter pass and returns whether any model asked for supplements to be
        /// redistributed. The three zeroing steps must come before the three calculation steps,
        /// because the models add to block and enterprise fields that would otherwise keep values
        /// from an earlier run.
        /// </summary>
        public bool CalculateDryMatter(OverseerAnalysisTypeScenario scenario)
        {
            ZeroDryMatterBlockValues();
            ZeroDryMatterEnterpriseValues();
            ZeroDryMatterFarmValues();
            // Imports come first, then storage, then block removal. Each model ORs its
            // redistribution request into the shared flag.
            CalculateDryMatterFromImports();
            CalculateDryMatterFromStorage();
            CalculateDryMatterFromBlocks();
            return _needToRedistributeSupplements;
        }

        /// <summary>
        /// Runs the nutrient pass. Imported rules are processed before stored rules, and drenches
        /// last. Both rule loops read from the same management rule list and add into the same
        /// budgets, so their order changes only the sequence of additions, not the totals.
        /// </summary>
        public void CalculateNutrients(OverseerAnalysisTypeScenario scenario)
        {
            // Clears the monthly nutrient figures for leftovers, imports and storage on every
            // enterprise so a second run does not add on top of the first.
            ZeroDryMatterEnterpriseNutrientValues();
            // imported supplements
            foreach (ImportSupplementRuleType record in FindImportSupplementRuleType(scenario.Management.ListOfSupplementManagementRules))
            {
                CalculateNutrientsImported(this, record, scenario.Management);
            }

            // stored supplements
            foreach (StoredSupplementRuleType record in FindStoredSupplementRuleType(scenario.Management.ListOfSupplementManagementRules))
            {
                CalculateNutrientsStored(this, record, scenario.Management);
            }
            // Drench nutrients are computed by their own model against the whole analysis after
            // all supplement rules are done.
            _drenches.CalculateNutrients(_analysis);
        }

        /// <summary>
        /// Turns one import rule into nutrient amounts and sends them out. The supplement's weight
        /// in tonnes becomes kilograms, dry-weight supplements are left as they are, and wet ones
        /// are scaled by SupDM percent. Then, for each nutrient, the amount is added to the farm
        /// import budget, the storage loss is split off, and the rest goes to structures when a
        /// structure-feeding rule exists, otherwise to blocks when a block-feeding rule exists. A
        /// supplement with neither rule adds only to the import and loss budgets. The model
        /// parameter is not read.
        /// </summary>
        public void CalculateNutrientsImported(SupplementsModel model, ImportSupplementRuleType rule, OverseerAnalysisTypeScenarioManagement management)
        {
            double nutrientConcentration = 0;

            SupplementType supplement = rule.Supplement;
            double weightSupType = rule.Supplement.Weight_t;

            bool isDryWeight = supplement.IsDryWeight;
            // When the amount is estimated from area cut, the estimate replaces Weight_t and is
            // always treated as dry weight, so the SupDM scaling below is skipped for it.
            if (supplement.EstimationMethod != EstimationMethodEnum.None && supplement.EstimationMethod != EstimationMethodEnum.Usedryweight)
            {
                weightSupType = CalculateSupplementAmount(supplement, supplement.AreaCut);
                isDryWeight = true;
            }
            // Reset for each rule before GetSupplementFeedingDetails runs. The block shares below
            // divide by _areaCovered, so it must be nonzero by the time they run.
            _areaCovered = 0;
            _isForDairyGoats = false;
            // Tonnes to kilograms. For example, a Weight_t of 10 gives 10000.
            double supplementMade = weightSupType * 1000;
            // For a wet-weight supplement with SupDM 35, 10000 kg becomes 10000 × 35 / 100 = 3500
            // kg of dry matter.
            if (!isDryWeight)
            {
                supplementMade = supplementMade * supplement.SupDM / 100.0;
            }

            GetSupplementFeedingDetails(management, rule);

            // calculate Storage loss
            SuppStorageConditionsEnum storageCondition = rule.Supplement.StorageCondition;
            // The lookup returns a percentage, which is divided by 100 to give a fraction between
            // 0 and 1. A value of 0 skips all loss bookkeeping in the loop.
            double storageLoss = SupplementDB.GetStorageLoss(storageCondition, supplement.CategoryGeneralType) / 100.0;

            supplementMade -= (1 - storageLoss);

            // This is declared outside the loop, so with a storage loss of 0 it stays 0 and
            // nothing is taken off below.
            double storageLossNutrients = 0;

            // Every value of NutrientEnum is visited. Nutrients without a case below get a
            // concentration of 0 and add nothing.
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                switch (nutrient)
                {
                    // Most nutrients are stored as a percentage of dry matter, so dividing by 100
                    // gives kilograms of nutrient per kilogram. For example, SupN 2.5 gives 0.025.
                    case NutrientEnum.N:
                        nutrientConcentration = supplement.SupN / 100.0;
                        break;
                    case NutrientEnum.P:
                        nutrientConcentration = supplement.SupP / 100.0;
                        break;
                    case NutrientEnum.K:
                        nutrientConcentration = supplement.SupK / 100.0;
                        break;
                    case NutrientEnum.S:
                        nutrientConcentration = supplement.SupS / 100.0;
                        break;
                    case NutrientEnum.Ca:
                        nutrientConcentration = supplement.SupCa / 100.0;
                        break;
                    case NutrientEnum.Mg:
                        nutrientConcentration = supplement.SupMg / 100.0;
                        break;
                    case NutrientEnum.Na:
                        nutrientConcentration = supplement.SupNa / 100.0;
                        break;
                    // The H entry is not a percentage: it is the CalculateEC charge balance
                    // divided by 1000, scaled by the same amount as the others.
                    case NutrientEnum.H:
                        nutrientConcentration = CalculateEC(supplement.SupP, supplement.SupK, supplement.SupS, supplement.SupCa, supplement.SupMg, supplement.SupNa, supplement.SupCl) / 1000.0;
                        break;
                    default:
                        nutrientConcentration = 0;
                        break;
                }

                nutrientConcentration = (nutrientConcentration) * supplementMade;
                // The farm import budget receives the full amount before storage loss is taken
                // off. The loss is recorded separately just below.
                _analysis.Budget.SupplementImported.Nutrients[nutrient].Value += nutrientConcentration;
                if (storageLoss > 0)
                {
                    storageLossNutrients = nutrientConcentration * storageLoss;
                    // Silage stacks split their loss: a contained stack sends it all to
                    // StorageLoss, while an uncontained one sends 10% to SilageStackLeachOut and
                    // 90% to StorageLoss. For example, a loss of 20 becomes 2 leached and 18 lost.
                    if (supplement.SilageStack)
                    {
                        if (supplement.StackContained)
                        {
                            _analysis.Budget.StorageLoss[nutrient].Value += storageLossNutrients;
                        }
                        else
                        {
                            _analysis.Budget.SilageStackLeachOut[nutrient].Value += (storageLossNutrients * 0.1);
                            _analysis.Budget.StorageLoss[nutrient].Value += (storageLossNutrients * 0.9);
                        }
                    }
                    else
                    {
                        _analysis.Budget.StorageLoss[nutrient].Value += storageLossNutrients;
                    }
                }
                // From here on, the amount routed to animals is the amount after storage loss.
                nutrientConcentration -= storageLossNutrients;

                // Structure feeding takes precedence. When any structure rule exists for the
                // supplement, the block-feeding branch is never reached for it.
                if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {

                    var structureRules = management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == supplement.ID);

                    // Each structure rule is matched to every structure stock rule with the same
                    // StructureID. Each match receives the full amount, scaled by its own bin
                    // utilisation.
                    foreach (var feedSupplementOnStructureRule in structureRules)
                    {
                        SupplementUtilisation supplementUtilisation = new SupplementUtilisation(management, supplement.CategoryGeneralType);
                        var supplementRule = management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().Where(p => p.StructureID == feedSupplementOnStructureRule.StructureID);

                        foreach (StructureStockManagementRuleType structure in supplementRule)
                        {
                            // Bin utilisation is a fraction that depends on the animal, the rule's
                            // utilisation setting and the structure type. AddNutrientToStructure
                            // credits that fraction as eaten and the rest as unutilised.
                            double binUtilisation = supplementUtilisation.GetBin(structure.Enterprise, feedSupplementOnStructureRule.Utilisation, structure.Structure);
                            if (structure is InShedFeedingRuleType)
                            {
                                AddNutrientToStructure<InShedFeed>(structure.EnterpriseID, nutrient, nutrientConcentration, binUtilisation, source => source.InShed.Imported);
                            }
                            else if (structure is FeedPadRuleType)
                            {
                                AddNutrientToStructure<Feedpad>(structure.EnterpriseID, nutrient, nutrientConcentration, binUtilisation, source => source.OnFeedPad.Imported);
                            }
                            else if (structure is WinteringPadRuleType)
                            {
                                // SingleOrDefault throws when more than one wintering-pad leftover
                                // rule exists. When none exists, a new rule is used so that Rate
                                // can be read without a null check.
                                LeftOverFeedingWinteringPadRuleType leftOverWintering = management.ListOfStockManagementRules.OfType<LeftOverFeedingWinteringPadRuleType>().SingleOrDefault() ?? new LeftOverFeedingWinteringPadRuleType();
                                // Dairy goats on a wintering pad with a leftover rate above 0 have
                                // their unutilised share handled as leftovers instead of being
                                // written as unutilised nutrients, so the call below is told not
                                // to add it.
                                var dryGoatLeftOverWinteringPadRules = leftOverWintering.Rate > 0 && structure.Enterprise is DairyGoatEnterpriseType;
                                AddNutrientToStructure<WinteringPad>(structure.EnterpriseID, nutrient, nutrientConcentration, binUtilisation, source => source.OnWinteringPad.Imported, !dryGoatLeftOverWinteringPadRules);

                                if (dryGoatLeftOverWinteringPadRules)
                                {
                                    _analysis.GetEnterprise<DairyGoatEnterprise>();
                                    // The unutilised share, amount × GetUnUtilisation(bin), is
                                    // handed to the leftover calculation, which credits enterprise
                                    // leftover figures, compost and block leftover nutrients
                                    // through the selectors passed in.
                                    DairyGoatLeftOversNutrients(management, storageLoss, nutrientConcentration * supplementUtilisation.GetUnUtilisation(binUtilisation), nutrient, feedSupplementOnStructureRule, feedSupplementOnStructureRule.Utilisation, supplement.CategoryGeneralType, enterprise => enterprise.SupplementConsumed.OnBlocks.FromLeftOvers, enterprise => enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers, FarmManager.Budget.Composted, block => block.SupplementLeftOverNutrients);
                                }
                            }
                        }
                    }
                }
                else if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {
                
                    // First is safe here because the IsNotEmpty test above has just confirmed that
                    // at least one block-feeding rule exists. Only that first rule is used.
                    FeedSupplementOnBlocksRuleType feedSupplementOnBlocksRule = management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().Where(p => p.SupplementID == supplement.ID).First();
                    SupplementUtilisation supplementUtilisation = new SupplementUtilisation(management, supplement.CategoryGeneralType);
                
                    var supplementTimingRule = management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>().Where(p => p.SupplementID == supplement.ID);
                
                    // A timing rule for the supplement sends the whole amount through the monthly
                    // calculation, which then takes the place of the animals and block branches
                    // below.
                    if (supplementTimingRule.IsNotEmpty())
                    {
                        management.ListOfSupplementManagementRules.OfType<SupplementAmountRuleType>().Where(p => p.SupplementID == supplement.ID).First();
                        DairyGoatEnterprise dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();
                        // The dairy goat leftover collection is passed only when a dairy goat
                        // enterprise exists; otherwise null is passed.
                        CalculateSupplementNutrientMonth(rule, nutrientConcentration, nutrient, feedSupplementOnBlocksRule.Utilisation, supplementUtilisation, dairyGoat != null ? dairyGoat.SupplementConsumed.OnBlocks.FromLeftOvers : null, pastoral => pastoral.SupplementLeftOverNutrients);
                    }
                    else if (feedSupplementOnBlocksRule.BlockCategory == SuppBlockCategoryEnum.Animals && feedSupplementOnBlocksRule.EnterpriseIDSpecified)
                    {
                        // When the supplement is fed to one enterprise, that enterprise gets
                        // amount × paddock utilisation, and each pastoral block it grazes gets an
                        // area share. Single throws if the ID does not match exactly one
                        // enterprise.
                        LivestockEnterprise fedOnEnterprise = _analysis.Enterprises.Single(p => p.Id == feedSupplementOnBlocksRule.EnterpriseID);
                        double paddock = supplementUtilisation.GetPaddock(fedOnEnterprise.UnderlyingType, feedSupplementOnBlocksRule.Utilisation);
                        FarmManager.GetEnterprise(feedSupplementOnBlocksRule.EnterpriseID).SupplementConsumed.OnBlocks.Imported.Nutrients[nutrient].Value += nutrientConcentration * paddock;

                        foreach (var block in FarmManager.Blocks)
                        {
                            foreach (var enterpriseOnBlock in block.EnterpriseManager.Where(p => p.Enterprise.Id == feedSupplementOnBlocksRule.EnterpriseID))
                            {
                                if (enterpriseOnBlock.Block.TypeOfBlock == BlockTypeEnum.Pastoral)
                                {
                                    // The share per hectare is amount × (area × percent consumed /
                                    // 100 / _areaCovered) / area. For example, 100 kg on a 20 ha
                                    // block at 50% with 40 ha covered gives 100 × 0.25 / 20 = 1.25
                                    // per hectare.
                                    block.Budget.SupplementImported[nutrient].Value += (nutrientConcentration) * ((block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0) / _areaCovered) / block.Area;
                                }
                            }
                        }
                        if (fedOnEnterprise is DairyGoatEnterprise)
                        {
                            // For goats, the part the paddock does not use is collected in
                            // _unUtilBin, which the leftover step below can draw on.
                            _unUtilBin += nutrientConcentration * supplementUtilisation.GetUnUtilisation(paddock);
                        }
                    }
                    else
                    {
                        // Specific blocks are fed only when the block accepts supplements and the
                        // rule names it. Any other category feeds every pastoral block on the
                        // farm.
                        if (feedSupplementOnBlocksRule.BlockCategory == SuppBlockCategoryEnum.SpecificBlocks)
                        {
                            foreach (BaseBlock block in FarmManager.Blocks)
                            {
                                if (block.IsSupplementApplicable())
                                {
                                    if (IsFedOnBlock(block, feedSupplementOnBlocksRule))
                                    {
                                        FeedNutrientsToBlocks(nutrient, block, nutrientConcentration, supplementUtilisation, feedSupplementOnBlocksRule.Utilisation);
                                    }
                                }
                            }
                        }
                        else
                        {
                            foreach (var block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                            {
                                FeedNutrientsToBlocks(nutrient, block, nutrientConcentration, supplementUtilisation, feedSupplementOnBlocksRule.Utilisation);
                            }
                        }
                    }

                    // The pasture leftover step needs three things: the _isForDairyGoats flag, a
                    // dairy goat enterprise, and a pastoral leftover rule with a rate above 0.
                    if (_isForDairyGoats)
                    {
                        if (_analysis.Enterprises.Exists(p => p.UnderlyingType.Species == SpeciesEnum.DairyGoat))
                        {
                            var leftOverPastoralRule = management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().Where(p=>p.Rate > 0);
                            if (leftOverPastoralRule.IsNotEmpty())
                            {
                                DairyGoatLeftOversNutrientsPasture(management, supplement.CategoryGeneralType, storageLoss, nutrientConcentration, nutrient , feedSupplementOnBlocksRule.Utilisation, true, false);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles one stored-supplement rule. The rule's own nutrient figures are not used;
        /// nutrient concentrations come from database defaults for its category. The storage loss
        /// lookup and the utilisation both use the Baleage general type whatever the supplement is.
        /// Weight_t is converted to kilograms with no dry-matter scaling. Each nutrient amount is
        /// added to StoredNutrients and then sent to structures or blocks in the same precedence as
        /// the import path. The model parameter is not read.
        /// </summary>
        public void CalculateNutrientsStored(SupplementsModel model, StoredSupplementRuleType rule, OverseerAnalysisTypeScenarioManagement management)
        {
            double nutrientConcentration = 0;

            // Per-rule fields are cleared here before GetSupplementFeedingDetails runs. That
            // includes _unUtilBin, which the structure branch overwrites for each matched stock
            // rule.
            _areaCovered = 0;
            _isForDairyGoats = false;
            _unUtilBin = 0;

            SupplementType supplement = rule.Supplement;
            double weightSupType = rule.Supplement.Weight_t;
            double supplementMade = weightSupType * 1000;
            GetSupplementFeedingDetails(management, rule);
            
            // calculate Storage loss
            SuppStorageConditionsEnum storageCondition = rule.Supplement.StorageCondition;
            // The fraction is used only by the wintering-pad leftover call below; the stored
            // amounts themselves are not reduced by it.
            double storageLoss = SupplementDB.GetStorageLoss(storageCondition, SupplementGeneralTypeEnum.Baleage) / 100.0;
            SupplementCategoryEnum category = supplement.Category;
            // The category may be changed by reference: Baleage is looked up under Silage. The
            // returned name selects a default nutrient profile. Categories other than hay, baleage
            // and silage keep their value and get an empty name.
            string ruleName = GetStoredSupplementDefaults(ref category);
            
            CompositeNutrient nutrients = _supplementDatabase.GetSupplementNutrients(category, ruleName);

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // H again gets the CalculateEC charge balance divided by 1000. Passing 0 for
                // chloride makes CalculateEC use its 1.1 default. Every other nutrient is a
                // percentage divided by 100.
                if (nutrient == NutrientEnum.H)
                {
                    nutrientConcentration = CalculateEC(nutrients[NutrientEnum.P].Value, nutrients[NutrientEnum.K].Value, nutrients[NutrientEnum.S].Value, nutrients[NutrientEnum.Ca].Value, nutrients[NutrientEnum.Mg].Value, nutrients[NutrientEnum.Na].Value, 0) / 1000.0;

                }
                else
                {
                    nutrientConcentration = nutrients[nutrient].Value / 100.0;

                }
                // For example, 5000 kg at a 2% default gives 100 kg for that nutrient.
                double storedNutrients = supplementMade * nutrientConcentration;
                _analysis.Budget.StoredNutrients[nutrient].Value += storedNutrients;
                // Despite its name, this collects the unutilised nutrients from paddock feeding.
                // They become the amount passed to the pasture leftover step at the end.
                double storageLossNutrients = 0;

                // Structure rules take precedence, as in the import path. Their presence is
                // checked by the rule's SupplementID, and they are then listed by the supplement's
                // ID.
                if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == rule.SupplementID).IsNotEmpty())
                {

                    var structureRules = management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == supplement.ID);

                    foreach (var feedSupplementOnStructureRule in structureRules)
                    {
                        var structureStockRules = management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().Where(p => p.StructureID == feedSupplementOnStructureRule.StructureID);

                        foreach (StructureStockManagementRuleType s in structureStockRules)
                        {
                            // Each stock rule gets its own bin utilisation, and _unUtilBin is
                            // replaced by the unutilised fraction of that bin rather than added to
                            // it.
                            double binUtilisation = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage).GetBin(s.Enterprise, feedSupplementOnStructureRule.Utilisation, s.Structure);
                            _unUtilBin = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage).GetUnUtilisation(binUtilisation);
                            if (s is InShedFeedingRuleType)
                            {
                                AddNutrientToStructure<InShedFeed>(s.EnterpriseID, nutrient, storedNutrients, binUtilisation, source => source.InShed.FromStorage);
                            }
                            else if (s is FeedPadRuleType)
                            {
                                AddNutrientToStructure<Feedpad>(s.EnterpriseID, nutrient, storedNutrients, binUtilisation, source => source.OnFeedPad.FromStorage);
                            }
                            else if (s is WinteringPadRuleType)
                            {
                                AddNutrientToStructure<WinteringPad>(s.EnterpriseID, nutrient, storedNutrients, binUtilisation, source => source.OnWinteringPad.FromStorage);
                            }
                            else if (s is LeftOverFeedingWinteringPadRuleType && _isForDairyGoats == true)
                            {
                                LeftOverFeedingWinteringPadRuleType leftOverWintering = s as LeftOverFeedingWinteringPadRuleType;
                                if (leftOverWintering.Rate > 0)
                                {
                                    _analysis.GetEnterprise<DairyGoatEnterprise>();
                                    DairyGoatLeftOversNutrients(management, storageLoss, storedNutrients * _unUtilBin, nutrient, feedSupplementOnStructureRule, feedSupplementOnStructureRule.Utilisation, supplement.CategoryGeneralType, enterprise => enterprise.SupplementConsumed.OnBlocks.FromLeftOvers, enterprise => enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers, FarmManager.Budget.Composted, block => block.SupplementLeftOverNutrients);
                                }
                            }
                        }
                    }
                }
                else if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {
                    
                    // As in the import path, only the first block-feeding rule is used, and
                    // IsNotEmpty has already shown that one exists.
                    FeedSupplementOnBlocksRuleType feedSupplementOnBlocksRule = management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().Where(p => p.SupplementID == supplement.ID).First();
                    SupplementUtilisation supplementUtilisation = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage);
                    var supplementTimingRule = management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>().Where(p => p.SupplementID == supplement.ID);

                    if (supplementTimingRule.IsNotEmpty())
                    {
                        DairyGoatEnterprise dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();
                        CalculateSupplementNutrientMonth(rule, storedNutrients, nutrient, feedSupplementOnBlocksRule.Utilisation, supplementUtilisation, dairyGoat != null ? dairyGoat.SupplementConsumed.OnBlocks.FromLeftOvers : null, pastoralRec => pastoralRec.SupplementLeftOverNutrients);
                    }
                    else
                    {
                        // A positive EnterpriseID selects single-enterprise feeding. First throws
                        // if no enterprise has that ID.
                        if (feedSupplementOnBlocksRule.BlockCategory == SuppBlockCategoryEnum.Animals && feedSupplementOnBlocksRule.EnterpriseID > 0)
                        {
                            LivestockEnterprise fedOnEnterprise = FarmManager.Enterprises.Where(p => p.Id == feedSupplementOnBlocksRule.EnterpriseID).First();
                            var supplementUtil = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage);

                            double paddock = supplementUtil.GetPaddock(fedOnEnterprise, feedSupplementOnBlocksRule.Utilisation);
                            fedOnEnterprise.SupplementConsumed.OnBlocks.FromStorage.Nutrients[nutrient].Value += storedNutrients * paddock;

                            foreach (var enterprise in FarmManager.AnimalsOnBlock.Where(p => p.Enterprise.Id == feedSupplementOnBlocksRule.EnterpriseID))
                            {
                                if (enterprise.Block.TypeOfBlock == BlockTypeEnum.Pastoral)
                                {
                                    double farmUti = (enterprise.PercentageOfPastureConsumed);
                                    // This is the same per-hectare share as the import path:
                                    // amount × percent consumed / 100 / _areaCovered. It is
                                    // written to the block's stored-supplement budget.
                                    enterprise.Block.Budget.SupplementStored[nutrient].Value += storedNutrients * ((enterprise.Block.Area * farmUti / 100.0) / _areaCovered) / enterprise.Block.Area;

                                }
                            }
                            // The unutilised part for this enterprise is added to the running
                            // total passed to the leftover step.
                            storageLossNutrients += GetUnUtilisedNutrients(fedOnEnterprise, storedNutrients, paddock);
                        }
                        else
                        {
                            if (feedSupplementOnBlocksRule.BlockCategory == SuppBlockCategoryEnum.SpecificBlocks)
                            {
                                foreach (BaseBlock block in FarmManager.Blocks)
                                {
                                    if (block.IsSupplementApplicable() && IsFedOnBlock(block, feedSupplementOnBlocksRule))
                                    {
                                        // Each selected block's budget gets the amount spread over
                                        // the covered area, and every enterprise on the block gets
                                        // its consumed share scaled by paddock utilisation.
                                        block.Budget.SupplementStored[nutrient].Value += storedNutrients / _areaCovered;

                                        foreach (EnterpriseOnBlock animalOnBlock in block.EnterpriseManager)
                                        {
                                            var supplementUtil = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage);

                                            double paddock = supplementUtil.GetPaddock(animalOnBlock.Enterprise, feedSupplementOnBlocksRule.Utilisation);
                                            animalOnBlock.Enterprise.SupplementConsumed.OnBlocks.FromStorage.Nutrients[nutrient].Value += storedNutrients * block.Area / _areaCovered * animalOnBlock.PercentageOfPastureConsumed / 100.0 * paddock;

                                            storageLossNutrients += GetUnUtilisedNutrients(animalOnBlock.Enterprise, storedNutrients, paddock);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                foreach (BaseBlock block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                                {
                                    block.Budget.SupplementStored[nutrient].Value += storedNutrients / _areaCovered;

                                    foreach (EnterpriseOnBlock animalOnBlock in block.EnterpriseManager)
                                    {
                                        var supplementUtil = new SupplementUtilisation(management, SupplementGeneralTypeEnum.Baleage);

                                        double paddock = supplementUtil.GetPaddock(animalOnBlock.Enterprise, feedSupplementOnBlocksRule.Utilisation);
                                        animalOnBlock.Enterprise.SupplementConsumed.OnBlocks.FromStorage.Nutrients[nutrient].Value += storedNutrients * block.Area / _areaCovered * animalOnBlock.PercentageOfPastureConsumed / 100.0 * paddock;

                                        storageLossNutrients += GetUnUtilisedNutrients(animalOnBlock.Enterprise, storedNutrients, paddock);
                                    }
                                }
                            }
                        }
                        // SingleOrDefault throws if more than one pastoral leftover rule exists.
                        // With none, a new rule is used instead of null.
                        LeftOverFeedingPastoralRuleType leftOverPastoral = management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().SingleOrDefault() ?? new LeftOverFeedingPastoralRuleType();
                        if (leftOverPastoral != null && leftOverPastoral.Rate > 0)
                        {
                            // The summed unutilised nutrients are passed with a storage loss of 0,
                            // because stored amounts were never reduced by storage loss.
                            DairyGoatLeftOversNutrientsPasture(management, supplement.CategoryGeneralType, 0, storageLossNutrients, nutrient, feedSupplementOnBlocksRule.Utilisation, false, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns a charge balance for a supplement: twice Mg and Ca, plus Na and K, minus P,
        /// twice S and Cl. Each input is a percentage, and each term is percentage × 10 / divisor.
        /// Callers divide the result by 1000 and store it as the H nutrient.
        /// </summary>
        public static double CalculateEC(double p, double k, double s, double ca, double mg, double na, double clin)
        {
            double cl = clin;
            // A chloride of exactly 0 is treated as 1.1, so the chloride term is never dropped.
            // The stored path always passes 0 and so always uses 1.1.
            if (cl == 0)
            {
                cl = 1.1;
            }
            // For example, Mg 0.2 contributes 2 × (0.2 × 10 / 24.305) ≈ 0.165. The anion terms
            // reduce the result, so it can be negative.
            return
            2 * (mg * 10 / _mW[NutrientEnum.Mg].Value) +
            2 * (ca * 10 / _mW[NutrientEnum.Ca].Value) +
            1 * (na * 10 / _mW[NutrientEnum.Na].Value) +
            1 * (k * 10 / _mW[NutrientEnum.K].Value) -
            1 * (p * 10 / _mW[NutrientEnum.P].Value) -
            2 * (s * 10 / _mW[NutrientEnum.S].Value) -
            1 * (cl * 10 / _mW[NutrientEnum.H].Value);
        }
        #endregion

        #region utilities
        /// <summary>
        /// Keeps only the import rules, in list order, and returns them in a new list. An input
        /// with none gives an empty list.
        /// </summary>
        public static List<ImportSupplementRuleType> FindImportSupplementRuleType(List<SupplementManagementRuleType> listOfSupplementRules)
        {
            IEnumerable<ImportSupplementRuleType> records = listOfSupplementRules.Where(record => record is ImportSupplementRuleType).Select(record => record as ImportSupplementRuleType);
            return records.ToList();

        }

        /// <summary>
        /// Keeps only the stored-supplement rules, in list order, and returns them in a new list.
        /// An input with none gives an empty list.
        /// </summary>
        public static List<StoredSupplementRuleType> FindStoredSupplementRuleType(List<SupplementManagementRuleType> listOfSupplementRules)
        {
            IEnumerable<StoredSupplementRuleType> records = listOfSupplementRules.Where(record => record is StoredSupplementRuleType).Select(record => record as StoredSupplementRuleType);
            return records.ToList();

        }
        #endregion

        #region local functions - DM

        /// <summary>
        /// Clears the farm-level storage dry matter before the storage model adds to it again.
        /// </summary>
        private void ZeroDryMatterFarmValues()
        {
            FarmManager.Supplements.DryMatterMadeStorage = 0;
        }

        /// <summary>
        /// Resets every block's supplement dry-matter totals, its crop supplement budget and the
        /// crop dry matter each enterprise consumed on it. The block models then sum into these
        /// with +=.
        /// </summary>
        private void ZeroDryMatterBlockValues()
        {
            foreach (BaseBlock block in FarmManager.Blocks)
            {
                block.DryMatterImported = 0;
                block.DryMatterFromBlocks = 0;
                block.DryMatterFromStorage = 0;
                block.DryMatterExported = 0;
                block.DryMatterToStorage = 0;
                block.SupplementRemoval.DryMatterRemoved = 0;
                block.SupplementRemoval.TotalSupplementDryMatterWrapped = 0;
                block.Budget.SupplementAddedFromCrop.Zero();
                foreach (BlockEnterprise blockEnterprise in block.EnterpriseMovement)
                {
                    blockEnterprise.CropDryMatterConsumed.Zero();
                }
                // Only entries already in the greenhouse gas table are set to 0. Blocks or
                // enterprises without an entry are skipped and no new entries are created.
                if (FarmManager.GreenhouseGas.SupplementMadeDryMatterConsumed.ContainsKey(block))
                {
                    foreach (LivestockEnterprise enterprise in FarmManager.Enterprises)
                    {
                        if (FarmManager.GreenhouseGas.SupplementMadeDryMatterConsumed[block].ContainsKey(enterprise))
                            FarmManager.GreenhouseGas.SupplementMadeDryMatterConsumed[block][enterprise] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Zeroes the monthly nutrient values for every month and nutrient in the four sources the
        /// nutrient pass fills month by month: wintering pad and block leftovers, block imports and
        /// block storage.
        /// </summary>
        private void ZeroDryMatterEnterpriseNutrientValues()
        {
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value = 0;
                        enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value = 0;
                        enterprise.SupplementConsumed.OnBlocks.Imported.Monthly[month].Nutrients[nutrient].Value = 0;
                        enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].Nutrients[nutrient].Value = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Resets every enterprise's supplement consumption figures, both monthly and annual, for
        /// all feeding places and sources. This must happen before the dry-matter models run, since
        /// they sum into these fields.
        /// </summary>
        private void ZeroDryMatterEnterpriseValues()
        {
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.UnUtilisedNutrients.Zero();
                enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.UnUtilisedNutrients.Zero();
                enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.UnUtilisedNutrients.Zero();
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].Nutrients.Zero();
                    enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].Nutrients.Zero();
                    enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].Nutrients.Zero();
                    enterprise.SupplementConsumed.CropGrazedInSitu[month].DryMatter = 0;
                    enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.CropGrazedInSitu[month].Nutrients.Zero();
                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnBlocks.Imported.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnBlocks.Imported.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromBlocks.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromBlocks.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].DryMatter = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].MetabolizableEnergy = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].Nutrients.Zero();

                }
                enterprise.SupplementConsumed.OnBlocks.Imported.DryMatter = 0;
                enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnWinteringPad.Imported.DryMatter = 0;
                enterprise.SupplementConsumed.OnWinteringPad.Imported.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.InShed.Imported.DryMatter = 0;
                enterprise.SupplementConsumed.InShed.Imported.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnFeedPad.Imported.DryMatter = 0;
                enterprise.SupplementConsumed.OnFeedPad.Imported.MetabolizableEnergy = 0;
                enterprise.SupplementsAddedWeightDigested = 0;
                enterprise.SupplementConsumed.InShed.Imported.WetWeight = 0;
                enterprise.SupplementConsumed.OnFeedPad.Imported.WetWeight = 0;
                enterprise.SupplementConsumed.OnWinteringPad.Imported.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.Imported.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.FromStorage.DryMatter = 0;
                enterprise.SupplementConsumed.OnBlocks.FromStorage.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromStorage.DryMatter = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromStorage.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.InShed.FromStorage.DryMatter = 0;
                enterprise.SupplementConsumed.InShed.FromStorage.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromStorage.DryMatter = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromStorage.MetabolizableEnergy = 0;
                enterprise.SupplementStoredWeightDigested = 0;
                enterprise.SupplementConsumed.InShed.FromStorage.WetWeight = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromStorage.WetWeight = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromStorage.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.FromStorage.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.FromBlocks.DryMatterMade = 0;
                enterprise.SupplementConsumed.InShed.FromBlocks.DryMatterMade = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatterMade = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatterMade = 0;
                enterprise.SupplementConsumed.OnBlocks.FromBlocks.DryMatter = 0;
                enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatter = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.InShed.FromBlocks.DryMatter = 0;
                enterprise.SupplementConsumed.InShed.FromBlocks.MetabolizableEnergy = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatter = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromBlocks.MetabolizableEnergy = 0;
                enterprise.SupplementsRemovedWeightDigested = 0;
                // Both crop fields are cleared because CalculateDryMatterFromBlocks later divides
                // one by the other.
                enterprise.CropWeightDigested = 0;
                enterprise.CropWeightDigestedDryMatter = 0;
                enterprise.SupplementConsumed.InShed.FromBlocks.WetWeight = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromBlocks.WetWeight = 0;
                enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.FromBlocks.WetWeight = 0;
                enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.WetWeight = 0;
                enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.WetWeight = 0;
            }
        }

        /// <summary>
        /// The import model must Calculate before ProportionWeightDigested, and the fodder ratio is
        /// read only after both have run.
        /// </summary>
        private void CalculateDryMatterFromImports()
        {
            DryMatterImportedModel importedSuppModel = new DryMatterImportedModel(_analysis);
            importedSuppModel.Calculate();
            importedSuppModel.ProportionWeightDigested();
            FodderMetabolicEnergyRatio = importedSuppModel.GetFodderMetabolicRatio();
            _needToRedistributeSupplements |= importedSuppModel.IsSupplementRedistributionRequired();
        }
        /// <summary>
        /// Same sequence for stored supplements. This model contributes no metabolic energy ratio.
        /// </summary>
        private void CalculateDryMatterFromStorage()
        {
            DryMatterStorageModel supplementMadeStorageModel = new DryMatterStorageModel(_analysis);
            supplementMadeStorageModel.Calculate();
            supplementMadeStorageModel.ProportionWeightDigested();
            _needToRedistributeSupplements |= supplementMadeStorageModel.IsSupplementRedistributionRequired();
        }
        /// <summary>
        /// One removal model is reused for all pastoral and cut-and-carry blocks. SetBlockFactors
        /// must come before each Calculate so that the model works on the current block. Fodder,
        /// cropping and fruit blocks compute their own figures, and other block types are skipped.
        /// </summary>
        private void CalculateDryMatterFromBlocks()
        {
            DryMatterRemovedModel drymatterRemovedModel = new DryMatterRemovedModel(_analysis);

            foreach (var block in _analysis.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                {
                    // The as cast returns null if the block's object is not a PastoralBlockType,
                    // and reading Pasture would then throw. Pastoral blocks are expected to hold
                    // that type.
                    PastoralBlockType pastoral = block.Block as PastoralBlockType;
                    drymatterRemovedModel.SetBlockFactors(block, pastoral.Pasture.PastureCategory);
                    drymatterRemovedModel.Calculate();
                    // Wrapped dry matter is added to the total zeroed in ZeroDryMatterBlockValues.
                    block.SupplementRemoval.TotalSupplementDryMatterWrapped += drymatterRemovedModel.GetTotalWrapped();
                    _needToRedistributeSupplements |= drymatterRemovedModel.IsSupplementRedistributionRequired();
                }
                else if (block.TypeOfBlock == BlockTypeEnum.CutAndCarry)
                {
                    CutAndCarryBlockType cutAndCarry = block.Block as CutAndCarryBlockType;
                    drymatterRemovedModel.SetBlockFactors(block, cutAndCarry.PerennialCrop);
                    drymatterRemovedModel.Calculate();
                    block.SupplementRemoval.TotalSupplementDryMatterWrapped += drymatterRemovedModel.GetTotalWrapped();
                    _needToRedistributeSupplements |= drymatterRemovedModel.IsSupplementRedistributionRequired();
                }
                else if (block.TypeOfBlock == BlockTypeEnum.Fodder)
                {
                    ((FodderCropBlock)block).CalculateDryMatterFromSupplementsProduced();
                }
                else if (block.TypeOfBlock == BlockTypeEnum.Cropping)
                {
                    ((CropBlock)block).CalculateDryMatterFromSupplementsProduced();
                }
                else if (block.TypeOfBlock == BlockTypeEnum.FruitCrop)
                {
                    ((FruitBlock)block).CalculateDryMatterFromSupplementsProduced();
                }
            }
            // The digested weight is apportioned once, after every block has been calculated, so
            // it sees the totals from all blocks.
            drymatterRemovedModel.ProportionWeightDigested();

            // Turns each enterprise's summed crop weight into a ratio per unit of dry matter. For
            // example, 300 over 1200 gives 0.25. A dry matter of 0 or less gives 0 instead of
            // dividing.
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                if (enterprise.CropWeightDigestedDryMatter > 0)
                {
                    enterprise.CropWeightDigested /= enterprise.CropWeightDigestedDryMatter;
                }
                else
                {
                    enterprise.CropWeightDigested = 0;
                }
            }
        }
        /// <summary>
        /// Maps a stored supplement category to the category and profile name used for the database
        /// nutrient lookup. The category is passed by reference because Baleage is changed to
        /// Silage.
        /// </summary>
        private string GetStoredSupplementDefaults( ref  SupplementCategoryEnum category)
        {
            string ruleName = string.Empty;
            switch (category)
            {
                case SupplementCategoryEnum.Hay:
                    category = SupplementCategoryEnum.Hay;
                    ruleName = "Pasture average quality hay";
                    break;
                case SupplementCategoryEnum.Baleage:
                    category = SupplementCategoryEnum.Silage;
                    ruleName = "Baleage";
                    break;
                case SupplementCategoryEnum.Silage:
                    category = SupplementCategoryEnum.Silage;
                    ruleName = "Pasture average quality silage";
                    break;
            }
            return ruleName;
        }
        /// <summary>
        /// Credits the nutrient to every entry of structure type T for the enterprise. Each entry
        /// gets amount × bin as eaten and, unless addUnUtilised is false, amount × (1 − bin) as
        /// unutilised. For example, 50 at a bin of 0.9 gives 45 and 5. The getSource selector picks
        /// the source (imported, from storage) under the chosen feeding place.
        /// </summary>
        private void AddNutrientToStructure<T>(int enterpriseId, NutrientEnum nutrient, double supplementNutrient, double binUtilisation, Func<SupplementDistribution, SupplementComponentNonUtilised> getSource, bool addUnUtilised = true) where T : StockPad
        {
            // ToList takes a snapshot of the matching structures before any values are changed. An
            // enterprise with no structure of type T gets nothing.
            var structures = FarmManager.AnimalsOnStructure.GetByStructure<T>().Where(p => p.Enterprise.Id == enterpriseId).ToList();
            foreach (var structure in structures)
            {
                var components = getSource(structure.Enterprise.SupplementConsumed);
                components.Nutrients[nutrient].Value += supplementNutrient * binUtilisation;
                if (addUnUtilised)
                {
                    components.UnUtilisedNutrients[nutrient].Value += supplementNutrient * (1 - binUtilisation);
                }
            }
        }
        /// <summary>
        /// Spreads a block-fed amount over _areaCovered and credits the animals on one block. The
        /// block budget gets amount / _areaCovered. Each enterprise gets amount × area /
        /// _areaCovered × percent consumed / 100 × paddock. For example, 100 kg, 10 ha, 40 ha
        /// covered, 60% and paddock 0.8 give 12 kg. _areaCovered must be nonzero.
        /// </summary>
        private void FeedNutrientsToBlocks(NutrientEnum nutrient, BaseBlock block, double supplementNutrient, SupplementUtilisation supplementUtilisation, SuppUtilPaddockEnum paddockUtilisation)
        {
            block.Budget.SupplementImported[nutrient].Value += supplementNutrient / _areaCovered;

            foreach (EnterpriseOnBlock animalOnBlock in block.EnterpriseManager)
            {
                double paddock = supplementUtilisation.GetPaddock(animalOnBlock.Enterprise, paddockUtilisation);
                animalOnBlock.Enterprise.SupplementConsumed.OnBlocks.Imported.Nutrients[nutrient].Value += supplementNutrient * block.Area / _areaCovered * animalOnBlock.PercentageOfPastureConsumed / 100.0 * paddock;


                // For dairy goats the unused paddock share, 3 kg in the example above, is added to
                // _unUtilBin for the leftover step.
                if (animalOnBlock.Enterprise.UnderlyingType.Species == SpeciesEnum.DairyGoat)
                {
                    _unUtilBin += supplementNutrient * block.Area / _areaCovered * animalOnBlock.PercentageOfPastureConsumed / 100.0 * (1 - paddock);
                }
            }
        }

        /// <summary>
        /// Returns the harvest rules for one block as a new list, or an empty list when the block
        /// has none.
        /// </summary>
        List<HarvestSupplementRuleType> GetHarvestSupplementRules(FarmManagement farmManager, int blockId)
        {
            return farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<HarvestSupplementRuleType>().Where(p => p.BlockID == blockId).ToList();
        }

        #endregion
    }
}
