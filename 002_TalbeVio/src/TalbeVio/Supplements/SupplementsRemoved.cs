/*
 * Works out the nutrients that harvested supplements carry off a block, and routes them to
 * wherever the supplement ends up. Each public entry point walks the block's harvest rules. For
 * each harvest it finds a removal concentration per nutrient, turns it into kilograms using dry
 * matter, and records a per-hectare total on the block budget. Lucerne blocks take that
 * concentration from a fixed lucerne record; other blocks use pasture concentration times a
 * database out factor. The full DistributeNutrients path also takes off storage loss and credits
 * the rest to structures, enterprises, other blocks, storage or off-farm removal, following the
 * scenario's supplement management rules and the inherited _areaCovered and _isForDairyGoats
 * fields, which are cleared for each harvest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Supplements;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;

namespace TalbeVio.Supplements
{
    class SupplementsRemoved : Supplements
    {
        public double DryMatterRemoved { get; set; }
        public double TotalSupplementDryMatterWrapped { get; set; }

        private List<HarvestSupplementRuleType> _harvests = new List<HarvestSupplementRuleType>();

        public SupplementsRemoved(FarmManagement analysis,
                                  List<HarvestSupplementRuleType> harvests)
            : base(analysis)
        {
            // The caller's list reference replaces the empty initial list, so any later change the
            // caller makes to that list is seen by every method here.
            _harvests = harvests;
        }

        /// <summary>
        /// Builds the "Supplements removed" parameter section. With no harvests it returns a
        /// section holding one note line instead of delegating to SupplementsModel, so the report
        /// always carries this section.
        /// </summary>
        public ParametersSectionReportType CreateParameterReport()
        {
            var paramDoc = new ParameterReportBuilder();
            var manager = new SupplementsModel(FarmManager);
            var harvests = _harvests;

            if (harvests.IsEmpty())
            {
                paramDoc.NewSection("Supplements removed");
                paramDoc.CreateNamedItem("No supplements removed from this block");

                return paramDoc.CurrentSection;
            }

            return manager.CreateParameterReport(harvests, "Supplements removed");
        }

        /// <summary>
        /// For one nutrient, rebuilds the block's supplement-removed value from zero as kg per
        /// hectare. Each harvest adds DryMatterRemoved × concentration / 100, and the sum is
        /// divided by block area once at the end. Example: 8000 kg DM at 0.3% gives 24 kg, and over
        /// 12 ha that is 2 kg/ha. It applies no storage loss and routes nothing to other budgets.
        /// </summary>
        public void DistributeNutrientsForMaintenance(BaseBlock block, 
                            double pastureNutrientConcentation,
                            double potassiumInFertiliser, 
                            NutrientEnum nutrient)
        {
            double removalConcentration = 0;
            block.Budget.SupplementRemoved[nutrient].Value = 0;
            foreach (var harvest in _harvests)
            {
                // For lucerne
                if (block.TypeOfPastureApplied == PastureTypeEnum.Lucerne)
                {
                    // Lucerne blocks ignore the pasture concentration and use the fixed lucerne
                    // hay or silage record. The whole composite, H included, is built, and only
                    // the requested nutrient is read from it.
                    removalConcentration = GetRemovalConcentrationsLucerne(harvest.Supplement.Category, potassiumInFertiliser)[nutrient].Value;
                }                
                else
                {
                    // Other pastures scale the supplied pasture concentration by the database out
                    // factor for the harvest's category and nutrient.
                    removalConcentration = GetRemovalConcentrations(
                        pastureNutrientConcentation,
                        harvest.Supplement.Category, nutrient);
                }
                
                block.Budget.SupplementRemoved[nutrient].Value +=
                        harvest.DryMatterRemoved * removalConcentration / 100;
            }
            // Division happens only after all harvests are summed. A zero area gives an infinite
            // or NaN double rather than an exception.
            block.Budget.SupplementRemoved[nutrient].Value /= block.Area;
        }

        /// <summary>
        /// Each harvest's totals in kg come back from the private DistributeNutrients, which also
        /// pushes every nutrient to its destinations as it goes. The summed totals are divided by
        /// block area and added on top of the existing SupplementRemoved value instead of replacing
        /// it, so a second call for the same block adds the harvests again.
        /// </summary>
        public void DistributeNutrients(BaseBlock block,
                            CompositeNutrient pastureNutrientConcentation,
                            double potassiumInFertiliser,
                            OverseerAnalysisTypeScenarioManagement management)
        {
            CompositeNutrient removalNutrients = null;
            var totalRemovalNutrients = new CompositeNutrient();

            foreach (var harvest in _harvests)
            {
                // For lucerne
                if (block.TypeOfPastureApplied == PastureTypeEnum.Lucerne)
                {
                    removalNutrients = GetRemovalConcentrationsLucerne(harvest.Supplement.Category, potassiumInFertiliser);
                }
                else
                {
                    // For non-lucerne blocks potassiumInFertiliser only picks the factor used for
                    // H; every other nutrient comes from pasture concentration times out factors.
                    removalNutrients = GetRemovalConcentrations(
                        harvest.Supplement.Category,
                        pastureNutrientConcentation,
                        potassiumInFertiliser);
                }

                totalRemovalNutrients.PlusEquals(DistributeNutrients(
                    block,
                    removalNutrients,
                    harvest,
                    management));
            }

            // Dividing after summing turns every nutrient's kg total into kg per hectare of this
            // block in one step.
            totalRemovalNutrients.DivideEquals(block.Area);
            block.Budget.SupplementRemoved.PlusEquals(totalRemovalNutrients);
        }

        /// <summary>
        /// The removed supplement's concentration of one nutrient is the pasture concentration
        /// times the out factor the supplement database holds for that category and nutrient, so
        /// the result has the same units as the pasture concentration.
        /// </summary>
        private double GetRemovalConcentrations(double pastureNutrientConcentration, 
                SupplementCategoryEnum typeOfSupplement, NutrientEnum nutrient)
        {
            return pastureNutrientConcentration * 
                                _supplementDatabase.
                                GetSupplementOutFactors(typeOfSupplement, nutrient);            
        }

        /// <summary>
        /// Builds a full composite of removal concentrations. Every nutrient except H is scaled
        /// from pasture through the single-nutrient overload, then H is derived from six of those
        /// results.
        /// </summary>
        private CompositeNutrient GetRemovalConcentrations(SupplementCategoryEnum typeOfSupplement,
                                CompositeNutrient pastureNutrientConcentration,
                                double potassiumInFertiliser)
        {
            // The factor passed to CalculateEC is 0.5 by default and 1.1 only when
            // potassiumInFertiliser is strictly above 10, so a value of exactly 10 still gives
            // 0.5.
            double pastureOut = 0.5;

            if (potassiumInFertiliser > 10)
            {
                pastureOut = 1.1;
            }

            var remNutrients = new CompositeNutrient();
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // H is left out here because it is not scaled from pasture; it is computed after
                // the loop.
                if (nutrient != NutrientEnum.H)
                {
                    remNutrients[nutrient].Value = GetRemovalConcentrations(
                        pastureNutrientConcentration[nutrient].Value,
                        typeOfSupplement, nutrient);
                }                
            }

            // This must come after the loop because it reads the P, K, S, Ca, Mg and Na values
            // just written. Dividing by 1000 then multiplying by 100 scales the CalculateEC result
            // by 0.1, so 40 becomes 4.
            remNutrients[NutrientEnum.H].Value = SupplementsModel.
                CalculateEC(
#region Arguments
                    remNutrients[NutrientEnum.P].Value,
                    remNutrients[NutrientEnum.K].Value,
                    remNutrients[NutrientEnum.S].Value,
                    remNutrients[NutrientEnum.Ca].Value,
                    remNutrients[NutrientEnum.Mg].Value,
                    remNutrients[NutrientEnum.Na].Value,
                    pastureOut) / 1000 * 100;
#endregion

            return remNutrients;
        }

        /// <summary>
        /// Ignores pasture concentrations and takes nutrient content from a named lucerne record in
        /// the supplement database. Hay maps to the average-quality hay record, and every other
        /// category, including None, maps to the silage record. The H entry of the result is then
        /// overwritten the same way as for pasture.
        /// </summary>
        private CompositeNutrient GetRemovalConcentrationsLucerne(SupplementCategoryEnum supplementCategory, double potassiumInFertiliser)
        {            
            string supplementName;
            SupplementCategoryEnum supplementCategoryType = SupplementCategoryEnum.None;
            if (supplementCategory == SupplementCategoryEnum.Hay)
            {
                supplementCategoryType = SupplementCategoryEnum.Hay;
                supplementName = "Lucerne average quality hay";
            }
            else                
            {
                supplementCategoryType = SupplementCategoryEnum.Silage;
                supplementName = "Lucerne silage";
            }

            // Same threshold as for pasture: above 10 selects 1.1, otherwise 0.5.
            double pastureOut = 0.5;
            if (potassiumInFertiliser > 10)
            {
                pastureOut = 1.1;
            }
                        
            var remNutrients = _supplementDatabase.GetSupplementNutrients(supplementCategoryType, supplementName);
            remNutrients[NutrientEnum.H].Value = SupplementsModel.
                CalculateEC(
#region Arguments
                    remNutrients[NutrientEnum.P].Value,
                    remNutrients[NutrientEnum.K].Value,
                    remNutrients[NutrientEnum.S].Value,
                    remNutrients[NutrientEnum.Ca].Value,
                    remNutrients[NutrientEnum.Mg].Value,
                    remNutrients[NutrientEnum.Na].Value,
                    pastureOut) / 1000 * 100;
#endregion
            return remNutrients;
        }

        /// <summary>
        /// Turns one harvest's concentrations into kg of each nutrient (DryMatterRemoved ×
        /// concentration / 100) and passes each amount to DistributeNutrientsToBlocksStructures. A
        /// harvest with zero or negative dry matter skips all routing and returns the new composite
        /// untouched.
        /// </summary>
        private CompositeNutrient DistributeNutrients(BaseBlock block,
                                CompositeNutrient nutrientConcentration,
                                HarvestSupplementRuleType harvested,
                                OverseerAnalysisTypeScenarioManagement management)
        {
            var totalNutrientsDistributed = new CompositeNutrient();           

            // These inherited fields are cleared for every harvest so values from the previous
            // harvest cannot carry over. GetSupplementFeedingDetails runs after the reset, and the
            // routing code later reads _areaCovered and _isForDairyGoats.
            _areaCovered = 0;
            _isForDairyGoats = false;
            _unUtilBin = 0;

            if (harvested.DryMatterRemoved > 0)
            {
                var atShedDestinations = this.FindSupplementManagementRuleType<RemoveSupplementFromFarmRuleType>(
                    management.ListOfSupplementManagementRules, harvested.SupplementID);

                // The || is evaluated before ?:, so the value is zero when the supplement has a
                // remove-from-farm rule or the block is a cropping block. Otherwise it is the
                // database storage loss for the storage condition, as a fraction. Downstream it is
                // only tested for being above zero, and the actual loss is looked up again there.
                double placeWhereNoLoss = atShedDestinations.IsNotEmpty() || 
                                          block.TypeOfBlock == BlockTypeEnum.Cropping ? 
                                          0 
                                          :  SupplementDB.GetStorageLoss(harvested.Supplement.StorageCondition, SupplementGeneralTypeEnum.HaySilage) / 100;                
                
                // Runs once before any nutrient is routed, so whatever per-harvest state it
                // prepares is in place for every nutrient.
                GetSupplementFeedingDetails(management, harvested);    

                // Every enum value is visited, H included. Each slot of the fresh composite is
                // written once, so the += acts as a plain assignment. Example: 5000 kg DM at 0.35%
                // passes 17.5 kg on for routing.
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    totalNutrientsDistributed[nutrient].Value +=
                        harvested.DryMatterRemoved * nutrientConcentration[nutrient].Value / 100;

                    DistributeNutrientsToBlocksStructures(harvested.Supplement, 
                        block, nutrient,
                        totalNutrientsDistributed[nutrient].Value,
                        placeWhereNoLoss, management);
                }
            }

            return totalNutrientsDistributed;
        }
        
        /// <summary>
        /// Takes one harvest's amount of one nutrient in kg, removes storage loss, then credits the
        /// rest to one destination chosen by rule type for this supplement. Feeding on a structure
        /// is checked first, then removal from the farm, then storage, then feeding on blocks. If
        /// none of these rules exists, this method credits the net amount to no budget.
        /// </summary>
        private void DistributeNutrientsToBlocksStructures(SupplementType supplement,
                                    BaseBlock sourceBlock, NutrientEnum nutrient,
                                    double amountOfNutrient, double storageLossDefault,
                                    OverseerAnalysisTypeScenarioManagement management)
        {
            double storageLoss = 0;
            // storageLossDefault acts only as a switch; the loss is recomputed from the
            // supplement's own storage condition. Example: 100 kg at an 8% loss gives 8 kg of
            // loss.
            if (storageLossDefault > 0)
            {
                storageLoss = amountOfNutrient * 
                    SupplementDB.GetStorageLoss(supplement.StorageCondition, SupplementGeneralTypeEnum.HaySilage) / 100;

                // An uncontained silage stack splits the loss 90/10 between storage loss and stack
                // leach-out, so 8 kg becomes 7.2 kg and 0.8 kg. Contained stacks and other
                // supplements book the whole loss as storage loss.
                if (supplement.SilageStack)
                {
                    if (supplement.StackContained)
                    {
                        FarmManager.Budget.StorageSupplementRemovalLoss[nutrient].Value += storageLoss;
                    }
                    else
                    {
                        FarmManager.Budget.StorageSupplementRemovalLoss[nutrient].Value += storageLoss * 0.9;
                        FarmManager.Budget.SilageStackLeachOut[nutrient].Value += storageLoss * 0.1;
                    }
                }
                else
                {
                    FarmManager.Budget.StorageSupplementRemovalLoss[nutrient].Value += storageLoss;
                }
            }

            // Every destination below receives this net amount. storageLoss is still zero when the
            // switch was off.
            amountOfNutrient -= storageLoss;

            var suppUtilisationManage = new SupplementUtilisation(management, SupplementGeneralTypeEnum.HaySilage);

            // Only the first structure-feeding rule for this supplement is used, even if several
            // exist.
            if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().
                Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
            {  
                var feedSupplementOnStructureRule =
                    management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>()
                              .Where(p => p.SupplementID == supplement.ID).First();

                // The three structure branches share one shape. For every enterprise on the
                // structure with the rule's structure ID, GetBin gives the fraction of the net
                // amount that is consumed, and GetUnUtilisation of that bin gives the fraction
                // recorded as unutilised. A structure of any other type gets nothing.
                if (feedSupplementOnStructureRule.Structure is InShedFeedingSystemType)
                {
                    var enterprises =
                        FarmManager.AnimalsOnStructure.GetByStructure<Farm.Structures.InShedFeed>()
                            .Where(p => p.Structure.ID == feedSupplementOnStructureRule.StructureID);

                    foreach (var enterprise in enterprises)
                    {
                        var distributionType = 
                            suppUtilisationManage.GetBin(
                                enterprise.Enterprise.UnderlyingType,
                                feedSupplementOnStructureRule.Utilisation,
                                feedSupplementOnStructureRule.Structure);
                        enterprise.Enterprise.SupplementConsumed.InShed.FromBlocks.UnUtilisedNutrients[nutrient].Value +=
                            amountOfNutrient * suppUtilisationManage.GetUnUtilisation(distributionType);

                        enterprise.Enterprise.SupplementConsumed.InShed.FromBlocks.Nutrients[nutrient].Value +=
                            amountOfNutrient * distributionType;
                    }
                }
                else if (feedSupplementOnStructureRule.Structure is FeedPadStructureType)
                {
                    var enterprises =
                        FarmManager.AnimalsOnStructure.GetByStructure<Farm.Structures.Feedpad>()
                            .Where(p => p.Structure.ID == feedSupplementOnStructureRule.StructureID);

                    foreach (var enterprise in enterprises)
                    {
                        var distributionType = 
                            suppUtilisationManage.GetBin(
                                enterprise.Enterprise.UnderlyingType,
                                feedSupplementOnStructureRule.Utilisation,
                                feedSupplementOnStructureRule.Structure);
                        enterprise.Enterprise.SupplementConsumed.OnFeedPad.FromBlocks.UnUtilisedNutrients[nutrient].Value +=
                            amountOfNutrient * suppUtilisationManage.GetUnUtilisation(distributionType);

                        enterprise.Enterprise.SupplementConsumed.OnFeedPad.FromBlocks.Nutrients[nutrient].Value +=
                            amountOfNutrient * distributionType;
                    }
                }
                else if (feedSupplementOnStructureRule.Structure is WinteringPadStructureType)
                {
                    var enterprises =
                        FarmManager.AnimalsOnStructure.GetByStructure<Farm.Structures.WinteringPad>()
                            .Where(p => p.Structure.ID == feedSupplementOnStructureRule.StructureID);

                    foreach (var enterprise in enterprises)
                    {
                        var distributionType = 
                            suppUtilisationManage.GetBin(
                                enterprise.Enterprise.UnderlyingType,
                                feedSupplementOnStructureRule.Utilisation,
                                feedSupplementOnStructureRule.Structure);
                        // On wintering pads the consumed share is booked first. The unutilised
                        // share then goes either to dairy goat leftover handling or to the
                        // enterprise's FromBlockLeftOvers accumulator.
                        enterprise.Enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.Nutrients[nutrient].Value +=
                            amountOfNutrient * distributionType;

                        // When there is no wintering-pad leftover rule, a default-constructed rule
                        // stands in, and its Rate decides the branch below.
                        var leftOverFeedingWinteringPadRuleType = management.ListOfStockManagementRules.
                                OfType<LeftOverFeedingWinteringPadRuleType>().FirstOrDefault() ??
                                    new LeftOverFeedingWinteringPadRuleType();

                        // Leftover handling needs both the shared _isForDairyGoats flag and a
                        // positive rate. It receives the unutilised share, amount ×
                        // GetUnUtilisation(bin), and selectors that tell
                        // DairyGoatLeftOversNutrients which consumption, compost and block
                        // accumulators to use.
                        if (_isForDairyGoats && leftOverFeedingWinteringPadRuleType.Rate > 0)
                        {
                            _analysis.GetEnterprise<DairyGoatEnterprise>();

                            DairyGoatLeftOversNutrients(management,
                                                    storageLossDefault,
                                                    amountOfNutrient * suppUtilisationManage.GetUnUtilisation(distributionType),
                                                    nutrient, feedSupplementOnStructureRule, feedSupplementOnStructureRule.Utilisation,
                                                    SupplementGeneralTypeEnum.HaySilage,
                                                    livestock => livestock.SupplementConsumed.OnBlocks.FromBlockLeftOvers,
                                                    livestock => livestock.SupplementConsumed.OnWinteringPad.FromBlockLeftOvers,
                                                    FarmManager.Budget.CompostedFromBlocks,
                                                    block => block.SupplementFromBlockLeftOverNutrients);
                        }
                        else
                        {
                            enterprise.Enterprise.SupplementConsumed.OnWinteringPad.FromBlockLeftOvers.UnUtilisedNutrients[nutrient].Value += 
                                amountOfNutrient * suppUtilisationManage.GetUnUtilisation(distributionType);
                        }
                    }
                }
            }
            else
            {
                // Rule types are checked in order, so a supplement that has several of them is
                // routed only by the first that matches.
                if (management.ListOfSupplementManagementRules.OfType<RemoveSupplementFromFarmRuleType>().
                    Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {
                    // storageLoss is added back so the gross amount is recorded as removed. When
                    // called from DistributeNutrients it is zero anyway, because a removal rule
                    // switches storage loss off.
                    FarmManager.Budget.SupplementRemoved.Nutrients[nutrient].Value += amountOfNutrient + storageLoss;
                }
                else if (management.ListOfSupplementManagementRules.OfType<MoveSupplementToStorageRuleType>().
                            Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {
                    FarmManager.Budget.SupplementStored.Nutrients[nutrient].Value += amountOfNutrient;
                }
                else if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>().
                            Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                {
                    // Collects unutilised nutrients from the chosen feeding branch for the
                    // pastoral leftover step at the end. It stays zero in the timing branch and,
                    // in the animal branch, for enterprises that are not dairy goats.
                    var totalUnutilisation = 0.0;

                    var feedSupplementOnBlocksRuleType =
                        management.ListOfSupplementManagementRules.OfType<FeedSupplementOnBlocksRuleType>()
                                    .Where(p => p.SupplementID == supplement.ID).First();

                    // A timing rule takes precedence over the block category. It needs an amount
                    // rule for the same supplement, because First throws when none exists. The
                    // dairy goat leftover accumulator is passed, or null when GetEnterprise finds
                    // no dairy goat enterprise.
                    if (management.ListOfSupplementManagementRules.
                            OfType<SupplementTimingRuleType>().
                            Where(p => p.SupplementID == supplement.ID).IsNotEmpty())
                    {
                        var supplementManagerRuleType =
                            management.ListOfSupplementManagementRules.OfType<SupplementAmountRuleType>()
                                        .Where(p => p.SupplementID == supplement.ID).First();

                        var targetDairyGoats = FarmManager.GetEnterprise<DairyGoatEnterprise>();
                        CalculateSupplementNutrientMonth(supplementManagerRuleType,
                           amountOfNutrient, nutrient, feedSupplementOnBlocksRuleType.Utilisation,
                                                        suppUtilisationManage,
                                                        targetDairyGoats != null ? targetDairyGoats.SupplementConsumed.OnBlocks.FromLeftOvers : null,
                                                        pastoral => pastoral.SupplementLeftOverNutrients);
                    }

                    else if (feedSupplementOnBlocksRuleType.BlockCategory == SuppBlockCategoryEnum.Animals &&
                        feedSupplementOnBlocksRuleType.EnterpriseIDSpecified)
                    {
                        // SingleOrDefault throws if more than one enterprise has the rule's ID.
                        // paddock is the consumed fraction of the amount for that enterprise and
                        // utilisation.
                        var targetEnterprise = FarmManager.Enterprises.SingleOrDefault(p => p.Id == feedSupplementOnBlocksRuleType.EnterpriseID);
                        var paddock = suppUtilisationManage.GetPaddock(targetEnterprise, feedSupplementOnBlocksRuleType.Utilisation);

                        targetEnterprise.SupplementConsumed.OnBlocks.FromBlocks.Nutrients[nutrient].Value +=
                                   amountOfNutrient * paddock;

                        foreach (var enterpriseOnBlock in
                                FarmManager.AnimalsOnBlock.Where(p => p.Enterprise.Id == feedSupplementOnBlocksRuleType.EnterpriseID))
                        {
                            if (enterpriseOnBlock.Block.TypeOfBlock == BlockTypeEnum.Pastoral)
                            {
                                // Spreads the amount per hectare over the enterprise's pastoral
                                // blocks. amount × (area × percentage / 100) / _areaCovered / area
                                // reduces to amount × percentage / 100 / _areaCovered. Example: 90
                                // kg, a 10 ha block, 50% and _areaCovered of 30 give 90 × 5 / 30 /
                                // 10 = 1.5 kg/ha.
                                enterpriseOnBlock.Block.Budget.SupplementAdded[nutrient].Value +=
                                    amountOfNutrient * (enterpriseOnBlock.Block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100) / _areaCovered / enterpriseOnBlock.Block.Area;
                            }
                        }

                        if (targetEnterprise is TalbeVio.Enterprise.DairyGoat.DairyGoatEnterprise)
                        {
                            totalUnutilisation += GetUnUtilisedNutrients(targetEnterprise, amountOfNutrient, paddock);
                        }
                    }
                    else if (feedSupplementOnBlocksRuleType.BlockCategory == SuppBlockCategoryEnum.SpecificBlocks)
                    {
                        // Only blocks that accept supplements and are named by the rule receive a
                        // share. amount / _areaCovered is the per-hectare addition, and amount ×
                        // area / _areaCovered is the block's share to split among its enterprises.
                        foreach (var block in FarmManager.Blocks)
                        {
                            if (block.IsSupplementApplicable() && IsFedOnBlock(block, feedSupplementOnBlocksRuleType))
                            {
                                totalUnutilisation +=
                                    SetSupplementAddedAndGetUnUtilised(block, nutrient, amountOfNutrient / _areaCovered, amountOfNutrient * block.Area / _areaCovered, 
                                    suppUtilisationManage, feedSupplementOnBlocksRuleType.Utilisation);
                            }
                        }
                    }
                    else                                        
                    {
                        // With no animal or specific-block target, every pastoral block on the
                        // farm gets its area share.
                        foreach (var block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                        {
                            totalUnutilisation +=
                                SetSupplementAddedAndGetUnUtilised(block, nutrient, amountOfNutrient / _areaCovered, amountOfNutrient * block.Area / _areaCovered,
                                suppUtilisationManage, feedSupplementOnBlocksRuleType.Utilisation);
                        }
                    }

                    // SingleOrDefault throws if more than one pastoral leftover rule exists. When
                    // there is none, a default-constructed rule stands in and its Rate decides.
                    var leftOverFeedingPastoralRuleType = management.ListOfStockManagementRules.
                                OfType<LeftOverFeedingPastoralRuleType>().SingleOrDefault() ??
                                    new LeftOverFeedingPastoralRuleType();

                    if (leftOverFeedingPastoralRuleType.Rate > 0)
                    {
                        // Runs after all branches, so leftovers are worked out from the summed
                        // unutilised amount of this nutrient.
                        DairyGoatLeftOversNutrientsPasture(management,
                                               supplement.CategoryGeneralType,
                                               storageLossDefault,
                                               totalUnutilisation,
                                               nutrient,
                                               feedSupplementOnBlocksRuleType.Utilisation,
                                               false,
                                               false);
                    }
                }
            }
        }

        /// <summary>
        /// Adds the per-hectare amount to the block budget, then divides the block's share among
        /// the enterprises on it by their percentage of pasture consumed. Each enterprise's
        /// consumed nutrients grow by amount × paddock fraction, and the unutilised nutrients from
        /// GetUnUtilisedNutrients are summed and returned. Example: 90 kg, _areaCovered 30 and a 10
        /// ha block give 3 kg/ha and a 30 kg share. An enterprise eating 60% gets 18 kg, and with a
        /// paddock fraction of 0.8, 14.4 kg is booked as consumed.
        /// </summary>
        private double SetSupplementAddedAndGetUnUtilised(BaseBlock targetBlock, NutrientEnum nutrient,
            double targetBlockAmount, double targetEnterpriseAmount, SupplementUtilisation supplementUtilisation,
            SuppUtilPaddockEnum utilisation)
        {
            var totalUnutilisation = 0.0;

            targetBlock.Budget.SupplementAdded[nutrient].Value += targetBlockAmount;

            foreach (var enterpriseOnBlock in targetBlock.EnterpriseManager)
            {
                var paddock = supplementUtilisation.GetPaddock(enterpriseOnBlock.Enterprise, utilisation);                
                var amount = targetEnterpriseAmount * enterpriseOnBlock.PercentageOfPastureConsumed / 100;
                
                enterpriseOnBlock.Enterprise.SupplementConsumed.OnBlocks.FromBlocks.Nutrients[nutrient].Value +=
                    amount * paddock;

                totalUnutilisation += 
                    GetUnUtilisedNutrients(enterpriseOnBlock.Enterprise, amount, paddock);
            }

            return totalUnutilisation;
        }
    }
}
