/*
 * Extends structure distribution for removed supplement. After the base accounting for each
 * enterprise on a structure, it records the dry matter against the source block for greenhouse gas
 * and adds the dry matter made to the receiving component.
 */
using TalbeVio.Farm;
using TalbeVio.Schema;
using TalbeVio.Farm.Block;

namespace TalbeVio.Supplements.Removed
{
    internal class DryMatterRemovedStructureDistribution:DryMatterStructureDistribution
    {
        /// <summary>
        /// Created once per instance from the farm manager and fed each enterprise's dry matter
        /// against the same block.
        /// </summary>
        private readonly DryMatterRemovedGreenHouseGas _greenHouseGasDistribution;
        private readonly BaseBlock _blockSource;

        public DryMatterRemovedStructureDistribution(FarmManagement farmManager, SupplementAmountRuleType rule, EnterpriseDryMatter enterpriseDryMatter, BaseBlock blockSource)
            : base(farmManager, rule, enterpriseDryMatter)
        {
            _greenHouseGasDistribution = new DryMatterRemovedGreenHouseGas(farmManager);
            _blockSource = blockSource;
        }
    
        /// <summary>
        /// The base call runs first so its allocation precedes the added made figure; DryMatterMade
        /// is read from Attributes as SupplementRemovedAttributes.
        /// </summary>
        protected override void OnDistributionOnStructure(Enterprise.EnterpriseOnStructure enterpriseOnStructure, SupplementComponentNonUtilised component)
        {
            base.OnDistributionOnStructure(enterpriseOnStructure, component);

            _greenHouseGasDistribution.AddSupplementMadeEnterpriseOnBlock(_blockSource, enterpriseOnStructure.Enterprise, Attributes.DryMatter);
            component.DryMatterMade += (Attributes as SupplementRemovedAttributes).DryMatterMade;
        }
    }
}
