/*
 * Allocates a supplement fed on paddocks using every block-feeding rule for the same supplement.
 * Each rule first sets the paddock utilisation on the shared Attributes. It then takes one of four
 * paths: hand off to a timing distribution, feed a named enterprise across the pastoral blocks it
 * grazes, spread over listed blocks, or spread over all pastoral blocks. Each path records
 * per-area removal against blocks through the block source and adds utilised dry matter to
 * enterprises. For dairy goats, the unutilised remainder is accumulated and later shared out to
 * other enterprises as left-overs.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Supplements
{
    class DryMatterPaddockDistribution : DryMatterDistribution
    {
        /// <summary>
        /// Receives per-block removal amounts and is passed on unchanged to any timing
        /// distribution.
        /// </summary>
        readonly IBlockSupplementSource _blockSourceAllocation;

        /// <summary>
        /// Set by the pastoral and specific-block paths before StoreAllocationAgainstBlock and
        /// GetPastureConsumedOnBlocks divide by it; it keeps its last value between rules.
        /// </summary>
        double _areaConsumed;

        public override bool IsDistributedOnPaddocks
        {
            get { return true; }
        }

        /// <summary>
        /// This and UnutilisedMetabolicEnergy only grow, through SetDairyGoatUnutilisedComponents,
        /// across every rule processed by this instance, and they feed the left-over allocation.
        /// </summary>
        public double UnutilisedDryMatter { get; private set; }

        public double UnutilisedMetabolicEnergy { get; private set; }

        public DryMatterPaddockDistribution( FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter, IBlockSupplementSource blockSource )
            : base( farmManager, rule, enterpriseDryMatter )
        {
            _blockSourceAllocation = blockSource;
        }

        protected override void OnDistribution()
        {
            // Rules are handled in list order, and each one overwrites the utilisation on the
            // shared Attributes before its own distribution.
            var rules = FarmManager.Scenario.Management.ListOfSupplementManagementRules
                .OfType<FeedSupplementOnBlocksRuleType>().Where( p => p.SupplementID == Rule.SupplementID );

            foreach( var rule in rules )
            {
                var utilisation = Utilisation.GetPaddock( rule.Utilisation );
                Attributes.SetUtilisation( utilisation );
                DistributeOnPaddock( rule );
            }
        }

        /// <summary>
        /// Records digested weight as dry matter times digestibility times utilisation, then adds
        /// the attributes to the enterprise's on-block component; dairy goats also add to the
        /// unutilised totals.
        /// </summary>
        protected virtual void AllocateSupplementAttributes( LivestockEnterprise enterprise, SupplementAttributes attributes, double proportionPastureConsumed, double paddockUtilisation )
        {
            var component = GetSupplementSource( GetSupplementTarget( enterprise ) );
            AddWeightDigested( enterprise, attributes.DryMatter * attributes.Digestibility * attributes.Utilisation );
            AllocateSupplementAttributes( component, attributes );
            if( enterprise is DairyGoatEnterprise )
            {
                // Uses the full Attributes, not the argument, scaled by the pasture share passed
                // in.
                SetDairyGoatUnutilisedComponents( Attributes, proportionPastureConsumed, paddockUtilisation );
            }
        }

        protected override SupplementConsumedSource GetSupplementTarget( LivestockEnterprise enterprise )
        {
            return enterprise.SupplementConsumed.OnBlocks;
        }

        /// <summary>
        /// Unutilised = dry matter × share × (1 − utilisation); 1000 at a share of 0.125 and
        /// utilisation 0.6 gives 1000 × 0.125 × 0.4 = 50.
        /// </summary>
        protected virtual void SetDairyGoatUnutilisedComponents( SupplementAttributes attributes, double pastureConsumed, double paddockUtilisation )
        {
            UnutilisedDryMatter += attributes.DryMatter * pastureConsumed * Utilisation.GetUnUtilisation( paddockUtilisation );
            UnutilisedMetabolicEnergy += attributes.MetabolicEnergy * pastureConsumed * Utilisation.GetUnUtilisation( paddockUtilisation );
        }

        /// <summary>
        /// Share of the distribution area for this enterprise on this block: block area over
        /// _areaConsumed, times the percentage consumed.
        /// </summary>
        protected virtual double GetPastureConsumedOnBlocks( EnterpriseOnBlock enterpriseOnBlock )
        {
            return ( enterpriseOnBlock.Block.Area / _areaConsumed ) * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;
        }

        /// <summary>
        /// Called once per enterprise after its block allocation; it does nothing here.
        /// </summary>
        protected virtual void OnStoreAgainstBlock( EnterpriseOnBlock enterpriseOnBlock, SupplementAttributes supplementsProportioned )
        {
        }

        /// <summary>
        /// Returns removal per unit of block area: dry matter 1000, block 10, area 40, 50% consumed
        /// and utilisation 0.6 give a share of 0.125 and 1000 × 0.125 × 0.6 / 10 = 7.5.
        /// </summary>
        protected virtual double GetDryMatterRemoved( EnterpriseOnBlock enterpriseOnBlock, double areaConsumed, double paddockUtilisation )
        {
            var proportionBlock = ( enterpriseOnBlock.Block.Area / areaConsumed ) * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;
            return ( Attributes.DryMatter * proportionBlock * paddockUtilisation ) / enterpriseOnBlock.Block.Area;
        }

        protected virtual double GetSupplementDigestibility( DairyGoatEnterprise dairyGoat )
        {
            var dryMatter = EnterpriseAllocation.GetDryMatter( dairyGoat.Id );
            // Average digestibility of what the goats were allocated; 0.7 is the fallback when no
            // dry matter is recorded, which also avoids dividing by zero.
            return ( dryMatter > 0 ) ? Source.GetWeightDigested( dairyGoat ) / dryMatter : 0.7;
        }

        void DistributeOnPaddock( FeedSupplementOnBlocksRuleType rule )
        {
            // Any timing rule for this supplement passes the whole distribution on, with the same
            // accumulator and block source. The enterprise path also returns early, so only the
            // specific-block and pastoral paths continue to the left-over step.
            if( IsFedByTiming( rule ) )
            {
                var dryMatterTiming = new DryMatterTimingDistribution( FarmManager, Rule, EnterpriseAllocation, _blockSourceAllocation );
                dryMatterTiming.Distribute( Source, Attributes );
                return;
            }
            else if( IsFedToEnterprise( rule ) )
            {
                AllocateAgainstEnterprisesOnBlocks( rule );
                return;
            }
            else if( IsFedOnSpecificBlock( rule ) )
            {
                AllocatedAgainstSpecificBlock( rule );
            }
            else //pastoralBlocks
            {
                // Every other case lands here, including an Animals rule with no positive
                // enterprise id.
                AllocatedAgainstPastoralBlocks( rule );
            }

            AllocateAnyDairyGoatLeftOvers( rule.Utilisation );
        }

        void AllocatedAgainstPastoralBlocks( FeedSupplementOnBlocksRuleType rule )
        {
            // The denominator is the total pastoral area; pastoral blocks of 10 and 30 give 40.
            _areaConsumed = GetDistributionAreaOverPastoral();
            foreach( var blockOfLand in FarmManager.Blocks )
            {
                if( blockOfLand.TypeOfBlock == BlockTypeEnum.Pastoral )
                {
                    StoreAllocationAgainstBlock( rule, blockOfLand );
                }
            }
        }

        void AllocatedAgainstSpecificBlock( FeedSupplementOnBlocksRuleType rule )
        {
            // Only blocks that are both listed and applicable count towards the area.
            _areaConsumed = GetDistributionAreaToBlock( rule );
            foreach( var blockOfLand in FarmManager.Blocks )
            {
                // Unlisted blocks are skipped before the applicability test, so only listed blocks
                // can raise the exception.
                if( !IsFedOnBlock( blockOfLand, rule ) )
                {
                    continue;
                }

                if( blockOfLand.IsSupplementApplicable() )
                {
                    StoreAllocationAgainstBlock( rule, blockOfLand );
                }
                else
                {
                    throw new TalbeVioInvalidDataException( string.Format( "Supplements is specified as going to block {0} but this block is not allowed supplements being fed on it as there are no enterprises currently grazing.  Please clarify", blockOfLand ) );
                }
            }
        }

        void AllocateAgainstEnterprisesOnBlocks( FeedSupplementOnBlocksRuleType rule )
        {
            // The denominator is pastoral grazed area weighted by percentage consumed.
            var areaConsumed = GetDistributionAreaToEnterprise( rule.EnterpriseID );
            var enterprise = FarmManager.GetEnterprise( rule.EnterpriseID );
            // The enterprise type decides utilisation, replacing the value that OnDistribution
            // set.
            var utilisation = Utilisation.GetPaddock( enterprise.UnderlyingType, rule.Utilisation );
            Attributes.SetUtilisation( utilisation );
            // The named enterprise receives the whole supplement, so its pasture share is 1.0.
            const double percentagePastureConsumed = 1.0;
            
            AllocateSupplementAttributes( enterprise, Attributes, percentagePastureConsumed, Attributes.Utilisation );
            AddEnterpriseDryMatter( enterprise, Attributes );

            var enterpriseOnBlocks = FarmManager.AnimalsOnBlock.Where( p => p.Enterprise.Id == rule.EnterpriseID ).ToList();

            // Emptiness is tested before pastoral filtering, against every block the enterprise
            // grazes.
            if( enterpriseOnBlocks.IsEmpty() )
            {
                throw new TalbeVioInvalidDataException( string.Format( "Supplements is specified as going to enterprise {0} while grazing on blocks but this enterprise is specified as grazing on any blocks.  Please clarify", enterprise ) );
            }

            foreach( var enterpriseOnBlock in FilterEnterprisesOnBlocks( enterpriseOnBlocks ) )
            {
                // Block area cancels, leaving dry matter / area × share × utilisation; 1000 / 20 ×
                // 0.5 × 0.6 = 15.
                var dryMatterRemoved = ( ( Attributes.DryMatter * enterpriseOnBlock.Block.Area ) / areaConsumed * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0 * Attributes.Utilisation / enterpriseOnBlock.Block.Area );
                _blockSourceAllocation.AllocateSupplementRemoved( enterpriseOnBlock.Block, dryMatterRemoved );
            }
        }

        /// <summary>
        /// For each enterprise grazing the block, records removal against the block and scales the
        /// attributes by its share and utilisation. It then adds the scaled attributes to the
        /// accumulator and the enterprise's component before calling the hook.
        /// </summary>
        void StoreAllocationAgainstBlock( FeedSupplementOnBlocksRuleType rule, BaseBlock allocatedOnBlock )
        {
            foreach( var enterpriseOnBlock in allocatedOnBlock.EnterpriseManager )
            {
                var percentagePastureConsumed = enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;

                var proportionBlock = ( ( enterpriseOnBlock.Block.Area / _areaConsumed ) * percentagePastureConsumed );
                // The negated comparison also skips NaN, such as 0/0 when both areas are zero.
                if( !( proportionBlock > 0 ) )
                {
                    continue;
                }

                // Dairy goats take their utilisation from the left-over pastoral rule; other
                // enterprises use the rule's paddock setting.
                var utilisation = Utilisation.GetPaddock( enterpriseOnBlock.Enterprise.UnderlyingType, rule.Utilisation );
                var dryMatterRemoved = GetDryMatterRemoved( enterpriseOnBlock, _areaConsumed, utilisation );

                _blockSourceAllocation.AllocateSupplementRemoved( enterpriseOnBlock.Block, dryMatterRemoved );

                var supplementsProportioned = Attributes.CreateAttributesFactored( proportionBlock, utilisation, enterpriseOnBlock );
                AddEnterpriseDryMatter( enterpriseOnBlock.Enterprise, supplementsProportioned );
                AllocateSupplementAttributes( enterpriseOnBlock.Enterprise, supplementsProportioned, proportionBlock, utilisation );
                OnStoreAgainstBlock( enterpriseOnBlock, supplementsProportioned );
            }
        }

        double GetDistributionAreaOverPastoral()
        {
            return FarmManager.GetBlocksOnFarm( BlockTypeEnum.Pastoral ).Sum( p => p.Area );
        }

        IEnumerable<EnterpriseOnBlock> FilterEnterprisesOnBlocks( IEnumerable<EnterpriseOnBlock> source )
        {
            return source.Where( p => p.Block.TypeOfBlock == BlockTypeEnum.Pastoral );
        }

        double GetDistributionAreaToEnterprise( int enterpriseId )
        {
            double areaGrazed = 0;
            var blocks = FilterEnterprisesOnBlocks( FarmManager.AnimalsOnBlock );
            foreach( var enterpriseOnBlock in blocks.Where( p => p.Enterprise.Id == enterpriseId ) )
            {
                // Blocks of 10 at 50% and 20 at 100% give 25.
                areaGrazed += enterpriseOnBlock.Block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100.0;
            }

            return areaGrazed;
        }

        double GetDistributionAreaToBlock( FeedSupplementOnBlocksRuleType rule )
        {
            double area = 0;
            foreach( var blockOfLand in FarmManager.Blocks )
            {
                if( blockOfLand.IsSupplementApplicable() && IsFedOnBlock( blockOfLand, rule ) )
                {
                    area += blockOfLand.Area;
                }
            }

            return area;
        }

        bool IsFedOnBlock( BaseBlock blockOfLand, FeedSupplementOnBlocksRuleType supplement )
        {
            foreach( var fedOnBlock in supplement.FedOnBlock )
            {
                if( fedOnBlock.BlockID == blockOfLand.Block.ID )
                {
                    return true;
                }
            }
            return false;
        }

        bool IsFedOnSpecificBlock( FeedSupplementOnBlocksRuleType rule )
        {
            return rule.BlockCategory == SuppBlockCategoryEnum.SpecificBlocks;
        }

        bool IsFedToEnterprise( FeedSupplementOnBlocksRuleType rule )
        {
            // An Animals rule needs a positive enterprise id to take the enterprise path.
            return rule.BlockCategory == SuppBlockCategoryEnum.Animals && rule.EnterpriseID > 0;
        }

        bool IsFedByTiming( FeedSupplementOnBlocksRuleType rule )
        {
            // True if any timing rule names this supplement, whatever the block category.
            return FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>()
                .Where( p => p.SupplementID == rule.SupplementID ).IsNotEmpty();
        }

        void AllocateAnyDairyGoatLeftOvers( SuppUtilPaddockEnum paddockUtilisation )
        {
            var dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();
            // SingleOrDefault throws if more than one such rule exists; with none, a default rule
            // is used and its Rate decides whether anything happens.
            var leftOverFeedingPastoralRule = FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().SingleOrDefault() ?? new LeftOverFeedingPastoralRuleType();
            if( ( dairyGoat != null ) && ( leftOverFeedingPastoralRule.Rate > 0 ) )
            {
                var digesitibility = GetSupplementDigestibility( dairyGoat );
                DairyGoatLeftOversDryMatterPasture( leftOverFeedingPastoralRule, digesitibility, paddockUtilisation );
            }
        }

        void DairyGoatLeftOversDryMatterPasture( LeftOverFeedingPastoralRuleType leftOverFeedingPastoralRule, double digesitibility, SuppUtilPaddockEnum utilisation )
        {
            // Holds GetPaddock's value for the rule's paddock setting, which is 1 minus the table
            // percentage over 100.
            var unUtilisation = Utilisation.GetPaddock( utilisation );
            var dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();
            // The monthly split comes from the dairy goat's on-block component and is applied to
            // every receiving enterprise.
            var leftOverSupplements = GetSupplementSource( dairyGoat.SupplementConsumed.OnBlocks );

            foreach( var enterprise in FarmManager.Enterprises )
            {
                // Enterprises missing from the list get a default entry, and a share that is not
                // positive skips the enterprise.
                var allocation = leftOverFeedingPastoralRule.ListOfPercentageByEnterprise.SingleOrDefault( p => p.EnterpriseID == enterprise.Id ) ?? new PercentageByEnterpriseType();
                var percentage = allocation.Percentage / 100.0;
                if( !( percentage > 0 ) )
                {
                    continue;
                }
                // Unutilised 200, a factor of 0.6 and a 25% share give 30.
                var dryMatter = UnutilisedDryMatter * unUtilisation * percentage;
                var metabolicEnergy = UnutilisedMetabolicEnergy * unUtilisation * percentage;

                foreach( var month in MonthEnumEnumerator.GetValues() )
                {
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[ month ].DryMatter += dryMatter * leftOverSupplements.FeedTiming[ month ];
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[ month ].MetabolizableEnergy += metabolicEnergy * leftOverSupplements.FeedTiming[ month ];
                }

                AddWeightDigested( enterprise, dryMatter * digesitibility );
                // Added unscaled through the overload that passes 1.0.
                AddEnterpriseDryMatter( enterprise, dryMatter );
            }
        }
    }
}
