/*
 * Works out the embodied CO2 and energy of imported supplements and of lime, and books them to
 * enterprises or to per-source totals. For each import supplement rule it finds the kilograms of
 * dry matter fed. It prices that dry matter from fixed factors, the supplement database or
 * farm-wide defaults. It then shares the result out by feed structure, by timing rules, or by
 * block area and pasture share. Enterprise emissions are only ever added to here and never reset,
 * while EmbodiedLime clears and refills the _limeCO2 and _limeEnergy dictionaries on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Farm.Block;
using TalbeVio.Enterprise;
using TalbeVio.Schema.Database;
using TalbeVio.Supplements;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// Each imported supplement is priced once, and the whole amount is then given to exactly
        /// one path: the first matching structure rule, the timing rules, or the first matching
        /// block rule. If the supplement is on none of these, it is priced but nothing is charged.
        /// </summary>
        private void EmbodiedSupplementInput()
        {
            double supDryKgs = 0;
            double co2 = 0;
            double energy = 0;
            SupplementType supplement;
            double weight;
            bool isDryWeight;

            // Only import rules are priced here. The structure, block and timing rules are looked
            // up inside the loop to decide who pays for the supplement.
            foreach (ImportSupplementRuleType rule in _farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<ImportSupplementRuleType>())
            {
                //Use the Actual amounts fed
                supplement = rule.Supplement;
                // Weight_t is in tonnes, as the conversion to kilograms below shows.
                weight = ((rule.Supplement.Weight_t));
                isDryWeight = supplement.IsDryWeight;
                // When an estimation method other than None or Usedryweight is set, the entered
                // weight is replaced by an amount calculated from the cut area.
                if ((supplement.EstimationMethod != EstimationMethodEnum.None) && (supplement.EstimationMethod != EstimationMethodEnum.Usedryweight))
                {
                    //Automatically estimate the supplements fed
                    weight = Supplements.Supplements.CalculateSupplementAmount(supplement, supplement.AreaCut);
                    isDryWeight = true; //Dry weight is always entered
                }
                // Example: 2 t entered as fed, with SupDM 35, gives 2000 kg here and then 2000 *
                // 0.35 = 700 kg of dry matter below.
                supDryKgs = weight * 1000; // convert to kgs of DM fed
                if (!isDryWeight)
                {
                    supDryKgs *= (rule.Supplement.SupDM / 100.0);
                }

                // User-defined supplements have no database row, so fixed per-kg factors chosen by
                // their general type are used instead.
                if (rule.Supplement.Category == SupplementCategoryEnum.Userdefined)
                {
                    GetSupplementCO2Energy(rule.Supplement.CategoryGeneralType, supDryKgs, out co2, out energy);
                }
                else
                {
                    // The row is looked up by category and name. Its per-kg-DM emission and energy
                    // factors are multiplied by the dry matter fed.
                    SupplementDatabaseProvider supDatabase = new SupplementDatabaseProvider();
                    co2 = supDryKgs * supDatabase.SingleOrDefault(rule.Supplement.Category, rule.Supplement.Name).EmissionFactorCO2;
                    energy = supDryKgs * supDatabase.SingleOrDefault(rule.Supplement.Category, rule.Supplement.Name).EmissionFactorEnergy;
                }

                //if co2 equals 0 then set it to the default kgCO2 / kgDM of all imported supplements
                if (co2 == 0)
                {
                    // The fallback is checked separately for CO2 and for energy, so a supplement
                    // can take a database CO2 value and a default energy value.
                    co2 = _farmManager.GreenHouseGasEmissionFactors.SupplementImportedDefaultCO2 * supDryKgs;
                }
                if (energy == 0)
                {
                    energy = _farmManager.GreenHouseGasEmissionFactors.SupplementImportedDefaultEnergy * supDryKgs;
                }

                //Gets a list of supplements on structure rules which uses the current supplement
                if (_farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == rule.Supplement.ID).IsNotEmpty())
                {
                    //fed on a structure
                    var suppStructure = _farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == rule.Supplement.ID).First();
                    int enterpriseId = 0;
                    // enterpriseId stays 0 when there are no structure stock rules, or when none
                    // matches the structure. No enterprise is then charged for this supplement.
                    if (_farmManager.Scenario.Management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().IsNotEmpty())
                    {
                        var structure = _farmManager.Scenario.Management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().Where(p => p.StructureID == suppStructure.StructureID).FirstOrDefault();
                        enterpriseId = structure != null ? structure.EnterpriseID : 0;
                    }
                    // Only in-shed, feed pad and wintering pad structures charge an enterprise.
                    // Any other structure type leaves this supplement uncharged.
                    if ((suppStructure.Structure is InShedFeedingSystemType) || (suppStructure.Structure is FeedPadStructureType) || (suppStructure.Structure is WinteringPadStructureType)) //assuming that only the in shed systems are applicable
                    {
                        //associated to an enterprise
                        var enterprise = _farmManager.Enterprises.FirstOrDefault(p => p.Id == enterpriseId);
                        // This is null when enterpriseId is still 0 or matches no enterprise, and
                        // then nothing is added.
                        if (enterprise != null)
                        {
                            enterprise.GreenhouseGasEmissions.SupplementsImported.CO2 += co2;
                            enterprise.GreenhouseGasEmissions.SupplementsImported.Energy += energy;
                        }
                    }
                }
                else  //fed on blocks
                {
                    // Block rules are read from the supplement management rules, because the stock
                    // rule for supplements fed on blocks does not say whether the feed is
                    // apportioned.
                    var suppBlocks = _farmManager.Supplements.FindFeedSupplementsOnBlocksRules(_farmManager.Scenario.Management.ListOfSupplementManagementRules);
                    if (suppBlocks.Where(p => p.SupplementID == rule.Supplement.ID).IsNotEmpty())
                    {
                        //note: the SupplementFedOnBlocksStockRule under ListOfStockRule doesnt have information about IsApportioned so must loop thru ListOfSupplementManagementRules
                        {
                            double area = 0.0;
                            double percent = 0;
                            // Only the first block rule for this supplement is used, even if there
                            // are more.
                            var suppBlock = suppBlocks.Where(p => p.SupplementID == rule.Supplement.ID).First();

                            {
                                int enterpriseId = suppBlock.EnterpriseID;
                                //associated to an enterprise
                                var timingRule = _farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>().Where(p => p.SupplementID == rule.Supplement.ID);

                                // Timing rules take priority. When any exist, the block category
                                // and enterprise on the block rule are ignored.
                                if (timingRule.Count() > 0)
                                {
                                    EmbodiedSupplementInputMonth(timingRule, co2, energy);
                                }
                                else
                                {
                                    // An Animals block rule with a real enterprise gives that
                                    // enterprise the whole CO2 and energy, with no area split.
                                    if (suppBlock.BlockCategory == SuppBlockCategoryEnum.Animals && enterpriseId > 0)
                                    {
                                        _farmManager.Enterprises.First(p => p.Id == enterpriseId).GreenhouseGasEmissions.SupplementsImported.CO2 += co2;
                                        _farmManager.Enterprises.First(p => p.Id == enterpriseId).GreenhouseGasEmissions.SupplementsImported.Energy += energy;
                                    }
                                    else
                                    {
                                        if (suppBlock.BlockCategory == SuppBlockCategoryEnum.AllPastoral) //note: we treat the scenario when no timing rules are set for SupplementFedPastoralAllTimingRuleType and SupplementFedPastoralApportionRuleType the same
                                        {
                                            // The first pass totals the area of blocks that are
                                            // both able to take supplements and fed this one. This
                                            // total is the denominator for each block's share in
                                            // the second pass.
                                            foreach (var block in _farmManager.Blocks)
                                            {
                                                if (block.IsSupplementApplicable())
                                                {
                                                    if (_farmManager.Supplements.IsFedOnBlock(block, suppBlock))
                                                    {
                                                        area += block.Area;
                                                    }
                                                }
                                            }
                                            foreach (var block in _farmManager.Blocks)
                                            {
                                                if (block.IsSupplementApplicable() && _farmManager.Supplements.IsFedOnBlock(block, suppBlock))
                                                {
                                                    foreach (var ent in block.EnterpriseManager)
                                                    {
                                                        // Each block gets its share of area times the share
                                                        // of its pasture each enterprise eats. Example: a 20
                                                        // ha block of 100 ha total, with an enterprise
                                                        // eating 50%, gives 0.2 * 0.5 = 10% of the
                                                        // supplement's CO2 and energy. Only the blocks
                                                        // counted in area take a share.
                                                        percent = (block.Area / area) * ent.PercentageOfPastureConsumed / 100.0;
                                                        ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.CO2 += co2 * percent;
                                                        ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.Energy += energy * percent;
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // The other category spreads the supplement over every
                                            // pastoral block, whether or not the block takes
                                            // supplements or IsFedOnBlock matches. Example: blocks
                                            // of 30 and 70 ha with one enterprise eating 100% on
                                            // each give 30% and 70%.
                                            area = _farmManager.Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral).Sum(p => p.Area);

                                            foreach (var block in _farmManager.Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral))
                                            {
                                                foreach (var ent in block.EnterpriseManager)
                                                {
                                                    percent = (block.Area / area) * ent.PercentageOfPastureConsumed / 100.0;
                                                    ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.CO2 += co2 * percent;
                                                    ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.Energy += energy * percent;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns per-kg-DM factors times the dry matter for user-defined supplements. Example:
        /// 700 kg of HaySilage gives 700 * 0.47 = 329 CO2 and 700 * 3.905 = 2733.5 energy. Other
        /// and any unlisted type use the same factors.
        /// </summary>
        private void GetSupplementCO2Energy(SupplementGeneralTypeEnum generalType, double dryMatter, out double cO2, out double energy)
        {
            switch (generalType)
            {
                case SupplementGeneralTypeEnum.Other:
                    cO2 = dryMatter * 0.15;
                    energy = dryMatter * 1.781;
                    break;
                case SupplementGeneralTypeEnum.Baleage:
                    energy = dryMatter * 1.564;
                    cO2 = dryMatter * 0.171;
                    break;
                case SupplementGeneralTypeEnum.Wholegrain:
                    energy = dryMatter * 1.8;
                    cO2 = dryMatter * 0.15;
                    break;
                case SupplementGeneralTypeEnum.HaySilage:
                    cO2 = dryMatter * 0.47;
                    energy = dryMatter * 3.905;
                    break;
                case SupplementGeneralTypeEnum.Maizecerealsilage:
                    cO2 = dryMatter * 0.3378;
                    energy = dryMatter * 2.513;
                    break;
                default:
                    cO2 = dryMatter * 0.15;
                    energy = dryMatter * 1.781;
                    break;
            }
        }

        /// <summary>
        /// Sends each timing rule to the block or enterprise allocator by its runtime type. Every
        /// branch ends in continue, so a rule is handled at most once, and a rule of any other type
        /// adds nothing.
        /// </summary>
        private void EmbodiedSupplementInputMonth(IEnumerable<SupplementTimingRuleType> timingRules, double co2, double energy)
        {
            IEnumerable<BaseBlock> blockPastures;
            foreach (var supplementTimingRule in timingRules)
            {
                if (supplementTimingRule is SupplementFedEvenlyOnBlocksTimingRuleType)
                {
                    blockPastures = _farmManager.Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral);
                    // PastureSupplementMonth is reassigned on the result of Clone, not on the rule
                    // held in the management list.
                    var rule = ((supplementTimingRule as SupplementFedEvenlyOnBlocksTimingRuleType)).Clone();
                    // The monthly amounts are spread evenly by the number of pastoral blocks
                    // before each block's share is charged.
                    rule.PastureSupplementMonth = rule.ProportionEvenlyPastoral(blockPastures.Count());
                    // All blocks are passed in, but CalculateSupplementDryMatterMonthBlock skips
                    // those that cannot take supplements.
                    foreach (var block in _farmManager.Blocks)
                    {
                        CalculateSupplementDryMatterMonthBlock(rule, block, co2, energy);
                    }
                    continue;
                }

                if (supplementTimingRule is SupplementFedOnBlockTimingRuleType)
                {
                    // Single throws unless exactly one block has the rule's ResourceID.
                    var block = _farmManager.Blocks.Single(p => p.ID == supplementTimingRule.ResourceID);
                    CalculateSupplementDryMatterMonthBlock(supplementTimingRule, block, co2, energy);
                    continue;
                }

                if (supplementTimingRule is SupplementFedToEnterpriseTimingRuleType)
                {
                    // Per-enterprise rules are charged straight to the enterprise's
                    // SupplementsImported totals, without any block or pasture share.
                    var enterprise = _farmManager.GetEnterprise(supplementTimingRule.ResourceID);
                    CalculateSupplementDryMatterMonthEnterprise(supplementTimingRule, co2, energy, enterprise.GreenhouseGasEmissions.SupplementsImported);
                    continue;
                }
            }
        }

        /// <summary>
        /// Calculates and assigns the imported supplement CO2 and energy of a block to all enterprises grazing pasture on that block
        /// </summary>
        /// if the block is not applicable for supplements then do nothing
        /// <param name="supplementTimingRule">supplement timing rule</param>
        /// <param name="block">block the supplement is applied on</param>
        /// <param name="co2">CO2 of the supplement</param>
        /// <param name="energy">energy of the supplement</param>
        protected void CalculateSupplementDryMatterMonthBlock(SupplementTimingRuleType supplementTimingRule, BaseBlock block, double co2, double energy)
        {
            // Each enterprise grazing the block takes its pasture share times every month's
            // amount, and the shares are summed over the months. Example: an enterprise eating 60%
            // of the pasture, with months of 10% and 20%, gets 0.6 * 0.1 + 0.6 * 0.2 = 18% of the
            // CO2 and energy.
            double percent;

            if (block.IsSupplementApplicable())
            {
                foreach (var ent in block.EnterpriseManager.GetEnterprisesGrazingPasture())
                {
                    foreach (var suppType in supplementTimingRule.PastureSupplementMonth)
                    {
                        // Both values are percentages, so dividing each by 100 turns them into
                        // fractions before they are multiplied.
                        percent = (ent.PercentageOfPastureConsumed / 100.0) * (suppType.Amount / 100.0);

                        ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.CO2 += co2 * percent;
                        ent.Enterprise.GreenhouseGasEmissions.SupplementsImported.Energy += energy * percent;
                    }
                }
            }
        }

        /// <summary>
        /// Adds each month's Amount percent of the supplement's CO2 and energy to the given totals.
        /// Months with no entry add nothing. Example: two months at 50% each charge the full
        /// amount.
        /// </summary>
        private void CalculateSupplementDryMatterMonthEnterprise(SupplementTimingRuleType supplementTimingRule, double co2, double energy, CO2EnergyData enterpriseSupplementCO2Energy)
        {
            double percent = 0;

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // SingleOrDefault throws if one month appears twice. The default object built when
                // a month is missing is never used, because the check below skips that month.
                var suppType = supplementTimingRule.PastureSupplementMonth.Where(p => p.Month == month).SingleOrDefault() ?? new SupplementTimingRuleTypePastureSupplementMonth();
                if (supplementTimingRule.PastureSupplementMonth.Where(p => p.Month == month).IsNotEmpty())
                {
                    percent = (suppType.Amount / 100.0);
                    enterpriseSupplementCO2Energy.CO2 += co2 * percent;
                    enterpriseSupplementCO2Energy.Energy += energy * percent;
                }
            }
        }

        /// <summary>
        /// Fills the lime CO2 and energy per greenhouse-gas source from the lime applied on every
        /// block.
        /// </summary>
        private void EmbodiedLime()
        {
            // Both dictionaries are cleared first, so that running this again does not add onto
            // the earlier totals.
            foreach (GhGSourceEnum ghgType in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _limeCO2[ghgType] = 0;
                _limeEnergy[ghgType] = 0;
            }

            foreach (BaseBlock block in _farmManager.Blocks)
            {
                // Blocks with no lime applied are skipped, so they add nothing to any source.
                if (block.FertiliserManager.LimeApplication.TotalWeight > 0.0)
                {
                    foreach (GhGSourceEnum ghgType in Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        // Each source gets total weight times block area times the farm's lime
                        // factor, times that block's share for the source. Example: weight 2 on a
                        // 10 ha block with a source share of 0.5 adds 2 * 10 * 0.5 = 10 times the
                        // factor.
                        _limeCO2[ghgType] += (block.FertiliserManager.LimeApplication.TotalWeight
                            * block.Area
                            * _farmManager.GreenHouseGasEmissionFactors.LimeCO2
                            * block.GreenhouseGasEmissions.Source[ghgType]);
                        _limeEnergy[ghgType] += (block.FertiliserManager.LimeApplication.TotalWeight
                            * block.Area
                            * _farmManager.GreenHouseGasEmissionFactors.LimeEnergy
                            * block.GreenhouseGasEmissions.Source[ghgType]);
                      }
                }
            }
        }

    }
}
