/*
 * Ties an AnimalOnBlockType to a block for other stock, using 0.7 as the default pasture
 * utilisation when none is given.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Other
{
    internal class OtherEnterpriseOnBlock : EnterpriseOnBlock
    {
        public OtherEnterpriseOnBlock(AnimalOnBlockType underlyingType)
        {
            UnderlyingType = underlyingType;
        }

        public OtherEnterpriseOnBlock()
            : this(new AnimalOnBlockType())
        {
            
        }

        protected override double GetPastureUtilisationDefault()
        {
            return 0.7;
        }
    }
}
