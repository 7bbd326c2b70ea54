/*
 * Adds up supplement-made dry matter consumed, per block and per livestock enterprise, into the
 * greenhouse gas data of the farm manager. The nested dictionary lives on the farm manager, so
 * every instance built from the same manager writes to the same totals.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using System.Collections.Generic;

namespace TalbeVio.Supplements.Removed
{
    internal class DryMatterRemovedGreenHouseGas
    {
        private readonly FarmManagement _farmManager;

        public DryMatterRemovedGreenHouseGas(FarmManagement farmManager)
        {
            _farmManager = farmManager;
        }

        public void AddSupplementMadeEnterpriseOnBlock(BaseBlock block, LivestockEnterprise enterprise, double dryMatter)
        {
            // A new block gets an inner dictionary holding this entry, and a known block with a
            // new enterprise gets the entry added. A known block and enterprise pair has the
            // amount summed; for example, 100 then 50 gives 150.
            if (_farmManager.GreenhouseGas.SupplementMadeDryMatterConsumed.ContainsKey(block))
            {
                if (_farmManager.GreenhouseGas.SupplementMadeDryMatterConsumed[block].ContainsKey(enterprise))
                {
                    _farmManager.GreenhouseGas.SupplementMadeDryMatterConsumed[block][enterprise] +=
                        dryMatter;
                }
                else
                {
                    _farmManager.GreenhouseGas.SupplementMadeDryMatterConsumed[block].Add(enterprise, dryMatter);
                }
            }
            else
            {
                _farmManager.GreenhouseGas.SupplementMadeDryMatterConsumed.Add(block,
                                                                        new Dictionary<LivestockEnterprise, double>
                                                                            { { enterprise, dryMatter } });
            }
        }
    }
}
