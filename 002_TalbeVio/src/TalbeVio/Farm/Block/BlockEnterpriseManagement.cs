/*
 * Keeps one BlockEnterprise per block and enterprise pair, matched by block ID and enterprise Id
 * and appended when missing. The EnterpriseOnBlock overload also attaches the grazing record.
 * Building from a management list therefore gives one entry per distinct pair, and a later
 * duplicate replaces the earlier Grazing.
 */
namespace TalbeVio.Farm.Block
{
    using TalbeVio.Enterprise;
    using System.Collections.Generic;
    using System.Linq;

    internal class BlockEnterpriseManagement : List<BlockEnterprise>
    {
        public BlockEnterpriseManagement()
            : base()
        {

        }

        public BlockEnterpriseManagement(EnterpriseOnBlockManagement management)
            : this()
        {
            foreach (var block in management)
            {
                GetAndAddIfEmpty(block);
            }
        }

        public BlockEnterprise GetAndAddIfEmpty(EnterpriseOnBlock onBlock)
        {
            var retVal = GetAndAddIfEmpty(onBlock.Block, onBlock.Enterprise);
            retVal.Grazing = onBlock;

            return retVal;
        }

        public BlockEnterprise GetAndAddIfEmpty(BaseBlock block, LivestockEnterprise enterprise)
        {
            // SingleOrDefault throws if two entries match, so the list must not hold the same pair
            // twice.
            var instance = this.SingleOrDefault(p => p.Block.ID == block.ID && p.Enterprise.Id == enterprise.Id);

            if (instance == null)
            {
                instance = new BlockEnterprise(block, enterprise);
                this.Add(instance);
            }

            return instance;
        }
    }
}
