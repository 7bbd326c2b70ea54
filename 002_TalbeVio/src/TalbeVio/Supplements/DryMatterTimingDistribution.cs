/*
 * Spreads one supplement's dry matter over livestock enterprises and pastoral blocks, following
 * the scenario's timing rules for that supplement. OnDistribution reads the supplement's single
 * on-blocks feeding rule to get its utilisation method. It then routes each timing rule by kind:
 * evenly over every pastoral block, to one named block, or to one enterprise whose blocks share
 * the removal by grazed area. Each path credits dry matter, energy, wet weight and digested weight
 * to the enterprise's on-blocks supply and reports removal per unit of block area to the block
 * source. Dairy goat feeding also builds monthly unutilised totals, which are handed out as
 * leftovers after all timing rules are done.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using DairyGoatEnterprise = TalbeVio.Enterprise.DairyGoat.DairyGoatEnterprise;

namespace TalbeVio.Supplements
{
    internal class DryMatterTimingDistribution : DryMatterDistribution
    {
        /// <summary>
        /// Receives the supplement dry matter taken off each block, divided by that block's area.
        /// </summary>
        private readonly IBlockSupplementSource _blockSource;

        /// <summary>
        /// Monthly dry matter left unused by dairy goats. It is rebuilt empty at the start of each
        /// OnDistribution, added to by AllocateDairyGoatUnUtilised and read by the leftover pass.
        /// </summary>
        public MonthDataDouble UnutilisedDryMatter { get; private set; }

        /// <summary>
        /// Metabolisable energy counterpart of UnutilisedDryMatter, filled and read at the same
        /// points.
        /// </summary>
        public MonthDataDouble UnutilisedMetabolicEnergy { get; private set; }

        public DryMatterTimingDistribution(FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter, IBlockSupplementSource blockSource)
            : base(farmManager, rule, enterpriseDryMatter)
        {
            _blockSource = blockSource;
        }

        protected override void OnDistribution()
        {
            // Fresh containers for each run, so totals from an earlier distribution are not
            // carried into this run's leftovers.
            UnutilisedDryMatter = new MonthDataDouble();
            UnutilisedMetabolicEnergy = new MonthDataDouble();

            // Single throws unless exactly one on-blocks feeding rule exists for this supplement;
            // its Utilisation chooses the paddock utilisation for every timing rule below.
            var suppWhenOnBlocksRule = FarmManager.Scenario.Management.ListOfSupplementManagementRules
                .OfType<FeedSupplementOnBlocksRuleType>()
                .Where(p => p.SupplementID == Rule.SupplementID)
                .Single();

            var timings = FarmManager.Scenario.Management.ListOfSupplementManagementRules
                .OfType<SupplementTimingRuleType>()
                .Where(p => p.SupplementID == Rule.Supplement.ID);

            // Timing rules of any other kind match none of the three branches and feed nothing.
            foreach (var supplementTimingRule in timings)
            {
                if (supplementTimingRule is SupplementFedEvenlyOnBlocksTimingRuleType)
                {
                    var pastoralBlocks = FarmManager.Blocks.OfType<PastoralBlock>().ToList();
                    // The month amounts proportioned by the number of pastoral blocks are set on a
                    // clone, not on the rule taken from the scenario, and every block is then fed
                    // from that clone.
                    var evenSupplementTimingRule = (supplementTimingRule as SupplementFedEvenlyOnBlocksTimingRuleType).Clone();
                    evenSupplementTimingRule.PastureSupplementMonth = evenSupplementTimingRule.ProportionEvenlyPastoral(pastoralBlocks.Count());

                    foreach (var block in pastoralBlocks)
                    {
                        CalculateSupplementDryMatterMonthBlock(evenSupplementTimingRule, block, suppWhenOnBlocksRule.Utilisation);
                    }
                }
                else if (supplementTimingRule is SupplementFedOnBlockTimingRuleType)
                {
                    // Single throws unless exactly one block has the rule's ResourceID.
                    var block = FarmManager.Blocks.Single(p => p.ID == supplementTimingRule.ResourceID);

                    CalculateSupplementDryMatterMonthBlock(supplementTimingRule, block, suppWhenOnBlocksRule.Utilisation);
                }
                else if (supplementTimingRule is SupplementFedToEnterpriseTimingRuleType)
                {
                    CalculateSupplementDryMatterMonthEnterprise(supplementTimingRule, suppWhenOnBlocksRule.Utilisation);
                }
            }

            // Leftovers gathered over all the timing rules are reallocated once, after all of them.
            var dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();

            if (dairyGoat != null) AllocateDairyGoatLeftOvers(dairyGoat);
        }

        /// <summary>
        /// Directs every amount credited through GetSupplementSource in this class to the
        /// enterprise's on-blocks consumption.
        /// </summary>
        protected override SupplementConsumedSource GetSupplementTarget(LivestockEnterprise enterprise)
        {
            return enterprise.SupplementConsumed.OnBlocks;
        }

        /// <summary>
        /// Feeds one block's supplement to each enterprise grazing it, month by month. Nothing
        /// happens if the block reports supplement as not applicable, and months with no entry in
        /// the timing rule are skipped.
        /// </summary>
        protected void CalculateSupplementDryMatterMonthBlock(SupplementTimingRuleType supplementTimingRule, BaseBlock block, SuppUtilPaddockEnum utilisation)
        {
            var percentageOfPastureConsumed = 0.0;
            var percentageOfPastureCoverConsumed = 0.0;

            var weight = Attributes.DryMatter;
            var weightME = Attributes.MetabolicEnergy;
            var weightWW = Attributes.WetWeight;
            var weightDigested = Attributes.Digestibility;

            if (block.IsSupplementApplicable())
            {
                Action<double> supplementRemoved = (dm) =>
                {
                    _blockSource.AllocateSupplementRemoved(block, dm);
                };

                foreach (var enterpriseOnBlock in block.EnterpriseManager)
                {
                    // The enterprise's share of the block's pasture, as a fraction.
                    percentageOfPastureConsumed =
                    enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;

                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        // SingleOrDefault throws if the rule lists the same month twice.
                        var pastureSupplementMonth = supplementTimingRule.PastureSupplementMonth.SingleOrDefault(p => p.Month == month);

                        if (pastureSupplementMonth != null)
                        {
                            var paddockUtilisation = Utilisation.GetPaddock(enterpriseOnBlock.Enterprise.UnderlyingType, utilisation);

                            // Example: an enterprise eating 50% of the pasture, paddock
                            // utilisation 0.8 and a month amount of 20 give 0.5 × 0.8 × 20 / 100 =
                            // 0.08 of the supplement weight eaten this month.
                            percentageOfPastureCoverConsumed =
                            percentageOfPastureConsumed * paddockUtilisation * pastureSupplementMonth.Amount / 100.0;

                            // If the pasture cover consumed is zero, no one is here to eat the supplement. so do not allocation supplement
                            if (percentageOfPastureCoverConsumed > 0)
                            {
                                // The block is told the eaten dry matter per unit of its area.
                                supplementRemoved(weight * percentageOfPastureCoverConsumed / block.Area);

                                var suppCons = GetSupplementSource(GetSupplementTarget(enterpriseOnBlock.Enterprise));
                                suppCons.Monthly[month].DryMatter += weight * percentageOfPastureCoverConsumed;
                                suppCons.Monthly[month].MetabolizableEnergy += weightME * percentageOfPastureCoverConsumed;
                                AddWeightDigested(enterpriseOnBlock.Enterprise, weight * percentageOfPastureCoverConsumed * weightDigested);
                                AddEnterpriseDryMatter(enterpriseOnBlock.Enterprise, weight * percentageOfPastureCoverConsumed, 1.0);

                                // Wet weight is reckoned without paddock utilisation: with the
                                // numbers above it takes 0.5 × 20 / 100 = 0.1 of the wet weight,
                                // not 0.08.
                                percentageOfPastureCoverConsumed = percentageOfPastureConsumed * supplementTimingRule.PastureSupplementMonth.Where(p => p.Month == month).First().Amount / 100.0;
                                suppCons.WetWeight += weightWW * percentageOfPastureCoverConsumed;

                                // Passes dry matter and energy scaled only by the grazing share;
                                // the month amount and the unused fraction are applied inside
                                // AllocateDairyGoatUnUtilised.
                                if (enterpriseOnBlock.Enterprise is DairyGoatEnterprise)
                                    AllocateDairyGoatUnUtilised(supplementTimingRule, month, weight * percentageOfPastureConsumed, weightME * percentageOfPastureConsumed, paddockUtilisation);
                            }
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs the leftover pass once for each pastoral leftover-feeding stock rule whose Rate is
        /// positive, so two such rules each add their own share.
        /// </summary>
        private void AllocateDairyGoatLeftOvers(LivestockEnterprise dairyGoat)
        {
            foreach (LeftOverFeedingPastoralRuleType pastoralLeftOverFeeding in FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>())
            {
                if (pastoralLeftOverFeeding.Rate > 0)
                {
                    DairyGoatLeftOversDryMatterPastureMonth(pastoralLeftOverFeeding);
                }
            }
        }

        /// <summary>
        /// Adds dryMatter and metabolicEnergy, times the unused part of paddockUtilisation, times
        /// the month's amount / 100, to the monthly unutilised totals. A month missing from the
        /// rule falls back to a new month entry.
        /// </summary>
        private void AllocateDairyGoatUnUtilised(SupplementTimingRuleType supplementTimingRule, MonthEnum month, double dryMatter, double metabolicEnergy, double paddockUtilisation)
        {
            var pastureSupplementMonth = supplementTimingRule.PastureSupplementMonth.Where(p => p.Month == month).SingleOrDefault() ?? new SupplementTimingRuleTypePastureSupplementMonth();

            var percentageOfPastureCoverUnUtilised = Utilisation.GetUnUtilisation(paddockUtilisation) * pastureSupplementMonth.Amount / 100.0;

            UnutilisedDryMatter[month] += dryMatter * percentageOfPastureCoverUnUtilised;
            UnutilisedMetabolicEnergy[month] += metabolicEnergy * percentageOfPastureCoverUnUtilised;
        }

        /// <summary>
        /// Feeds the supplement to the enterprise named by the rule's ResourceID, then spreads the
        /// removal over the blocks that enterprise grazes.
        /// </summary>
        private void CalculateSupplementDryMatterMonthEnterprise(SupplementTimingRuleType supplementTimingRule, SuppUtilPaddockEnum utilisation)
        {
            var percentageOfPastureConsumed = 0.0;
            var percentageOfPastureCoverConsumed = 0.0;
            var weight = Attributes.DryMatter;
            var weightME = Attributes.MetabolicEnergy;
            var weightWW = Attributes.WetWeight;
            var weightDigested = Attributes.Digestibility;

            var enterprise = FarmManager.GetEnterprise(supplementTimingRule.ResourceID);
            var paddockUtilisation = Utilisation.GetPaddock(enterprise, utilisation);

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                var pastureSupplementMonth = supplementTimingRule.PastureSupplementMonth.SingleOrDefault(p => p.Month == month) ?? new SupplementTimingRuleTypePastureSupplementMonth();

                percentageOfPastureCoverConsumed = paddockUtilisation * pastureSupplementMonth.Amount / 100.0;

                // Only months that are listed in the rule and have a positive cover fraction are
                // fed.
                if (supplementTimingRule.PastureSupplementMonth.Where(p => p.Month == month).IsNotEmpty() && percentageOfPastureCoverConsumed > 0)
                {
                    // Sums the month fractions over the year, so amounts of 10 and 20 give 0.3 for
                    // the block removal below.
                    percentageOfPastureConsumed += pastureSupplementMonth.Amount / 100.0;

                    var suppCons = GetSupplementSource(GetSupplementTarget(enterprise));
                    suppCons.Monthly[month].DryMatter += weight * percentageOfPastureCoverConsumed;
                    suppCons.Monthly[month].MetabolizableEnergy += weightME * percentageOfPastureCoverConsumed;
                    // Unlike the block path, wet weight here uses the utilised cover fraction.
                    suppCons.WetWeight += weightWW * percentageOfPastureCoverConsumed;
                    AddWeightDigested(enterprise, weight * weightDigested * percentageOfPastureCoverConsumed);
                    AddEnterpriseDryMatter(enterprise, weight * percentageOfPastureCoverConsumed, 1.0);

                    // Full weight and energy are passed, because this path has no grazing share to
                    // scale by.
                    if (enterprise is DairyGoatEnterprise)
                        AllocateDairyGoatUnUtilised(supplementTimingRule, month, weight, weightME, paddockUtilisation);
                }
            }

            // Block removal happens only when at least one month was fed.
            if (percentageOfPastureConsumed > 0)
            {
                var distributionArea = GetEnterpriseSpecificDistributionArea(enterprise.Id);

                var blockSuppRemoved = 0.0;
                var percentageOfPastureConsumedBlock = 0.0;

                foreach (var enterpriseOnBlock in FarmManager.AnimalsOnBlock.Where(p => p.Enterprise.Id == enterprise.Id))
                {
                    // The block's share of the enterprise's grazed area. Example: blocks of area
                    // 10 at 100% and 30 at 50% give a distribution area of 25 and shares of 0.4
                    // and 0.6.
                    percentageOfPastureConsumedBlock = (enterpriseOnBlock.Block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0 / distributionArea);
                    // With weight 1000, yearly fraction 0.3 and utilisation 0.8, the blocks get
                    // 1000 × 0.3 × 0.4 × 0.8 / 10 = 9.6 and 1000 × 0.3 × 0.6 × 0.8 / 30 = 4.8 per
                    // unit area. Over their areas these total 240, which is the 1000 × 0.3 × 0.8
                    // eaten.
                    blockSuppRemoved = weight * percentageOfPastureConsumed * percentageOfPastureConsumedBlock * paddockUtilisation / enterpriseOnBlock.Block.Area;
                    _blockSource.AllocateSupplementRemoved(enterpriseOnBlock.Block, blockSuppRemoved);
                }
            }
        }

        /// <summary>
        /// Hands the monthly unutilised totals to each enterprise in proportion to its percentage
        /// in the leftover rule, scaled by wire hopper paddock utilisation. The foreach casts every
        /// entry of FarmManager.Enterprises to LivestockEnterprise, so an entry of any other kind
        /// throws.
        /// </summary>
        private void DairyGoatLeftOversDryMatterPastureMonth(LeftOverFeedingPastoralRuleType pastoralLeftOverFeeding)
        {
            var percentage = 0.0;
            var dryMatterSum = 0.0;
            var paddockUtilisation = Utilisation.GetPaddock(SuppUtilPaddockEnum.WireHopper);

            foreach (LivestockEnterprise enterprise in FarmManager.Enterprises)
            {
                // An enterprise with no percentage entry in the rule gets no share.
                percentage = (pastoralLeftOverFeeding.ListOfPercentageByEnterprise.SingleOrDefault(p => p.EnterpriseID == enterprise.Id) ?? new PercentageByEnterpriseType()).Percentage / 100.0;
                if (percentage > 0)
                {
                    dryMatterSum = 0.0;
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        // Example: 100 unused in a month, utilisation 0.9 and a 25% share add 100
                        // × 0.9 × 0.25 = 22.5.
                        enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].DryMatter += (UnutilisedDryMatter[month] * paddockUtilisation * percentage);
                        enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].MetabolizableEnergy += (UnutilisedMetabolicEnergy[month] * paddockUtilisation * percentage);
                        // The digested total uses the share without the wire hopper utilisation.
                        dryMatterSum += UnutilisedDryMatter[month] * percentage;
                    }

                    AddWeightDigested(enterprise, dryMatterSum * Attributes.Digestibility);
                    AddEnterpriseDryMatter(enterprise, Attributes);
                }
            }
        }

        /// <summary>
        /// Total grazed area of one enterprise: each of its block entries adds block area times its
        /// pasture percentage / 100, giving 0 when it has no entries.
        /// </summary>
        private double GetEnterpriseSpecificDistributionArea(int enterpriseId)
        {
            var distributionArea = 0.0;

            foreach (var enterpriseOnBlock in FarmManager.AnimalsOnBlock)
            {
                if (enterpriseOnBlock.Enterprise.Id == enterpriseId)
                {
                    distributionArea += enterpriseOnBlock.Block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;
                }
            }

            return distributionArea;
        }
    }
}
