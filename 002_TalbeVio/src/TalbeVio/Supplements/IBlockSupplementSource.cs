/*
 * Contract for assigning an amount of removed supplement to a block.
 */
using TalbeVio.Farm.Block;

namespace TalbeVio.Supplements
{
    internal interface IBlockSupplementSource
    {
        void AllocateSupplementRemoved(BaseBlock block, double amount);
    }
}
