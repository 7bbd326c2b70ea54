/*
 * Redistributes supplement removed from a block using the paddock logic, with overrides for
 * removal, digestibility and component totals. Removal is dry matter over the area consumed, times
 * share and utilisation. Digestibility comes straight from the attributes. Each enterprise's
 * component also gains dry matter made, and the per-enterprise hook records greenhouse gas against
 * the source block.
 */
using TalbeVio.Farm.Block;
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;

namespace TalbeVio.Supplements.Removed
{
    class DryMatterRemovedPaddockDistribution : DryMatterPaddockDistribution
    {
        readonly BaseBlock _blockRemovedFrom;

        public DryMatterRemovedPaddockDistribution( FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter, IBlockSupplementSource blockSource, BaseBlock blockRemovedFrom )
            : base( farmManager, rule, enterpriseDryMatter, blockSource )
        {
            _blockRemovedFrom = blockRemovedFrom;
        }
        
        protected override double GetPastureConsumedOnBlocks( EnterpriseOnBlock enterpriseOnBlock )
        {
            return ( enterpriseOnBlock.PastureConsumed / 100.0 );
        }

        protected override double GetDryMatterRemoved( EnterpriseOnBlock enterpriseOnBlock, double areaConsumed, double paddockUtilisation )
        {
            // Dry matter 1000, area 40, 50% and utilisation 0.6 give 1000 / 40 × 0.5 × 0.6 = 7.5.
            return ( ( Attributes.DryMatter / areaConsumed ) * ( enterpriseOnBlock.PercentageOfPastureConsumed / 100.0 ) * paddockUtilisation );
        }

        protected override double GetSupplementDigestibility( DairyGoatEnterprise dairyGoat )
        {
            // Digestibility comes from the attributes, not from recorded allocations.
            return Attributes.Digestibility;
        }
        
        protected override void AllocateSupplementAttributes( LivestockEnterprise enterprise, SupplementAttributes attributes, double pastureConsumed, double paddockUtilisation )
        {
            base.AllocateSupplementAttributes( enterprise, attributes, pastureConsumed, paddockUtilisation );
            GetSupplementSource( GetSupplementTarget( enterprise ));
            var component = GetSupplementSource( GetSupplementTarget( enterprise ) );
            // Expects SupplementRemovedAttributes; any other type makes the cast null and this
            // line throws.
            component.DryMatterMade += ( attributes as SupplementRemovedAttributes ).DryMatterMade;
        }

        protected override void OnStoreAgainstBlock( EnterpriseOnBlock enterpriseOnBlock, SupplementAttributes supplementsProportioned )
        {
            // Charges the proportioned dry matter to the block it was removed from, for this
            // enterprise.
            new DryMatterRemovedGreenHouseGas( FarmManager ).AddSupplementMadeEnterpriseOnBlock( _blockRemovedFrom, enterpriseOnBlock.Enterprise, supplementsProportioned.DryMatter );
        }
    }
}
