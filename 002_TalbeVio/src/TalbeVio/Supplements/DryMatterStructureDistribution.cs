/*
 * Feeds a supplement rule's dry matter to livestock held on structures. OnDistribution picks every
 * feed-on-structure rule for the same supplement. DistributeOnStructure then dispatches on the
 * structure kind to a generic pass that finds the enterprises on that structure, sets the shared
 * Attributes utilisation for each one and hands it to OnDistributionOnStructure, which derived
 * classes can extend. Wintering pads get a second pass for dairy goat leftovers, where the uneaten
 * share is split between enterprises by percentage and spread across months by the goats' feed
 * timing. Attributes is changed for each enterprise, so each step reads the values set just before
 * it.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm;
using TalbeVio.Farm.Structures;
using TalbeVio.Schema;

namespace TalbeVio.Supplements
{
    // The supplement dry matter model only requires Dry matter supplement on Structure.
    // and pretty much no defaults cases to handle. We only need to handle what it supplied
    internal class DryMatterStructureDistribution:DryMatterDistribution
    {
        public DryMatterStructureDistribution(FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter) 
            : base(farmManager, rule, enterpriseDryMatter)
        {
        }

        protected override void OnDistribution()
        {
            // Only rules whose SupplementID equals this distribution's Rule are used; a supplement
            // fed on several structures gives several rules, and each is distributed in turn.
            var structureSupplementRules = FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>();
            var filteredRules = structureSupplementRules.Where(p => p.SupplementID == Rule.SupplementID);

            foreach (var item in filteredRules)
            {
                DistributeOnStructure(item);
            }
        }

        protected override SupplementConsumedSource GetSupplementTarget(LivestockEnterprise enterprise)
        {
            // Structure distributions pick their destination per enterprise through the selector
            // passed to DistributeOnStructure, so this hook throws if reached.
            throw new NotImplementedException("Implemented in DistributeOnStructure()");
        }

        /// <summary>
        /// Digested weight is dry matter times digestibility times utilisation, e.g. 1000 kg DM at
        /// 0.7 digestibility and 0.9 utilisation gives 630 kg; it relies on DistributeOnStructure
        /// having set the utilisation on Attributes first.
        /// </summary>
        protected virtual void OnDistributionOnStructure(EnterpriseOnStructure enterpriseOnStructure, SupplementComponentNonUtilised component)
        {      
            AllocateSupplementAttributes(component, Attributes);  
            AddWeightDigested(enterpriseOnStructure.Enterprise, Attributes.DryMatter * Attributes.Digestibility * Attributes.Utilisation);
            AddEnterpriseDryMatter(enterpriseOnStructure.Enterprise, Attributes);
        }

        private void DistributeOnStructure(FeedSupplementOnStructureRuleType rule)
        {
            // Each structure kind maps to its own consumed-supplement bucket; any structure other
            // than in-shed, feed pad or wintering pad throws.
            if (rule.Structure is InShedFeedingSystemType)
            {
                DistributeOnStructure<InShedFeed>(rule, onStructure => onStructure.Enterprise.SupplementConsumed.InShed);
            }
            else if (rule.Structure is FeedPadStructureType )
            {
                DistributeOnStructure<Feedpad>(rule, onStructure => onStructure.Enterprise.SupplementConsumed.OnFeedPad);
            }
            else if (rule.Structure is WinteringPadStructureType)
            {
                DistributeOnStructure<WinteringPad>(rule, onStructure => onStructure.Enterprise.SupplementConsumed.OnWinteringPad);
                // Runs after the main wintering pad pass, reading the shared Attributes as that
                // pass left them.
                DistributeAnyDairyGoatLeftOvers<WinteringPad>(rule);
            }
            else
            {
                throw new NotImplementedException(string.Format("The rule {0} is not implemented for the Supplement Dry matter model", rule));
            }
        }

        private void DistributeAnyDairyGoatLeftOvers<T>(FeedSupplementOnStructureRuleType rule)
        {
            // Only dairy goat enterprises on this exact wintering pad are considered; every
            // wintering pad leftover stock rule with a positive Rate is applied once for each such
            // enterprise.
            var enterprisesOnStructure = FarmManager.AnimalsOnStructure.GetByStructure<T>().Where(p => p.Structure.ID == rule.StructureID && p.Enterprise is DairyGoatEnterprise);
            foreach (var enterpriseOnStructure in enterprisesOnStructure)
            {
                double binUtilisation = Utilisation.GetBin(enterpriseOnStructure.Enterprise.UnderlyingType, rule.Utilisation, rule.Structure);

                foreach (var item in FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingWinteringPadRuleType>())
                {
                    if (item.Rate > 0)
                    {
                        // Passes the distribution's own Rule and the structure rule's utilisation
                        // bin, which replaces the per-enterprise figure inside the call.
                        DairyGoatLeftOversDryMatter(binUtilisation, item, Rule, rule.Utilisation);
                    }
                }
            }
        }

        protected void DairyGoatLeftOversDryMatter(double binUtilisation, LeftOverFeedingWinteringPadRuleType leftOverFeedingWinteringPad, SupplementAmountRuleType rule,
            SuppUtilBinEnum bin)
        {
            double percentageShare;              
            double utilizedDryMatter = 0;
            double utilizedMetabolicEnergy = 0;
            // The possible leftover is the uneaten part of the feed, taken from the enterprise bin
            // utilisation before binUtilisation is overwritten below.
            double dryMatterPossibility = Attributes.DryMatter * Utilisation.GetUnUtilisation(binUtilisation);
            double metabolicEnergyPossibility = Attributes.MetabolicEnergy * Utilisation.GetUnUtilisation(binUtilisation);

            // From here binUtilisation is the plain bin figure, used for leftovers eaten on the
            // wintering pad or barn, while blocks is the wire feeder figure used for leftovers
            // eaten elsewhere.
            binUtilisation = Utilisation.GetBin(bin);
            double blocks = Utilisation.GetPaddock(SuppUtilPaddockEnum.WireFeeder);
            SupplementGeneralTypeEnum category = Rule.Supplement.CategoryGeneralType;            
            if (leftOverFeedingWinteringPad.Fate == LeftOverFateEnum.FedToEnterprises)
            {
                foreach (LivestockEnterprise enterprise in FarmManager.Enterprises)
                {
                    // SingleOrDefault throws if an enterprise appears more than once; an
                    // enterprise with no entry gets a fresh PercentageByEnterpriseType.
                    var percentageByEnterpriseType = leftOverFeedingWinteringPad.ListOfPercentageByEnterprise
                        .Where(p => p.EnterpriseID == enterprise.Id).SingleOrDefault() ?? new PercentageByEnterpriseType();

                    // Percentages are stored out of 100, so 25 becomes a 0.25 share; enterprises
                    // without a positive share are skipped.
                    percentageShare = percentageByEnterpriseType.Percentage / 100;

                    if (percentageShare > 0)
                    {
                        if (leftOverFeedingWinteringPad.Place == LeftOverPlaceEnum.WinteringPadOrBarn)
                        {
                            // Example: 200 kg possible leftover dry matter, a 0.8 bin figure and a
                            // 0.25 share give 40 kg.
                            utilizedDryMatter = dryMatterPossibility * binUtilisation * percentageShare;
                            utilizedMetabolicEnergy = metabolicEnergyPossibility * binUtilisation *  percentageShare;

                            SetFeedingDairyGoatLeftOvers(enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers, utilizedDryMatter, utilizedMetabolicEnergy);
                        }
                        else 
                        {
                            utilizedDryMatter = dryMatterPossibility * blocks * percentageShare;
                            utilizedMetabolicEnergy = metabolicEnergyPossibility * blocks *  percentageShare;

                            SetFeedingDairyGoatLeftOvers(enterprise.SupplementConsumed.OnBlocks.FromLeftOvers, utilizedDryMatter, utilizedMetabolicEnergy);
                        }

                        // Digestibility is applied without utilisation here because the
                        // utilisation factor is already in utilizedDryMatter.
                        AddWeightDigested(enterprise, utilizedDryMatter * Attributes.Digestibility);
                        AddEnterpriseDryMatter(enterprise, utilizedDryMatter);
                    }
                }
            }
        }

        private void SetFeedingDairyGoatLeftOvers(SupplementComponentNonUtilised component, double dryMatter, double metabolicEnergy)
        {
            // The monthly spread always uses the dairy goat enterprise's wintering pad FeedTiming,
            // whichever enterprise receives the leftovers.
            var goatEnterprise = FarmManager.GetEnterprise<DairyGoatEnterprise>();
            double percentage = 0;
            foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
            {
                percentage = goatEnterprise.SupplementConsumed.OnWinteringPad.FeedTiming[item];
                // Amounts are added rather than replaced, so repeated leftover rules accumulate;
                // 40 kg with a month timing of 0.1 adds 4 kg to that month.
                component.Monthly[item].DryMatter += dryMatter * percentage;
                component.Monthly[item].MetabolizableEnergy += metabolicEnergy * percentage;
            }
        }

        private void DistributeOnStructure<T>(FeedSupplementOnStructureRuleType rule, Func<EnterpriseOnStructure, SupplementConsumedStructureSource> getComponentDestination) where T : StockPad
        {
            // Enterprises are matched both by structure type T and by the rule's StructureID.
            var enterprisesOnStructure = FarmManager.AnimalsOnStructure.GetByStructure<T>().Where(p => p.Structure.ID == rule.StructureID);
            foreach (var enterpriseOnStructure in enterprisesOnStructure)
            {
                double binUtilisation = Utilisation.GetBin(enterpriseOnStructure.Enterprise.UnderlyingType, rule.Utilisation, rule.Structure);

                // Must come before OnDistributionOnStructure, which reads Attributes.Utilisation;
                // the value is overwritten for each enterprise.
                Attributes.SetUtilisation(binUtilisation);

                var component = getComponentDestination(enterpriseOnStructure);
                // The selector picks the structure bucket, and GetSupplementSource resolves the
                // component within it that receives the amounts.
                var componentSource = GetSupplementSource(component);

                OnDistributionOnStructure(enterpriseOnStructure, componentSource);
            }
        }
    }
}
