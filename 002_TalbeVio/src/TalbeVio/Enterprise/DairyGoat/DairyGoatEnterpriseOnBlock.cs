/*
 * Represents a dairy goat enterprise on a block. It keeps a typed copy of its schema record and
 * fixes some block behaviour: no transfer to streams, no stream access, and a default pasture
 * utilisation of 0.7.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.DairyGoat
{
    internal class DairyGoatEnterpriseOnBlock : EnterpriseOnBlock
    {

        private TalbeVio.Schema.DairyGoatOnBlockType _underlyingType;
        
        public TalbeVio.Schema.DairyGoatOnBlockType UnderlyingType
        {
	        get
	        {
		        return _underlyingType;
	        }

	        private set
	        {
                // The value is stored in the base property as well, so base-class code and this
                // typed view hold the same record.
                base.UnderlyingType = value;
                _underlyingType = value;
	        }
        }

        public DairyGoatEnterpriseOnBlock(TalbeVio.Schema.DairyGoatOnBlockType underlyingType)
            : base(underlyingType)
        {
            UnderlyingType = underlyingType;
        }
        public DairyGoatEnterpriseOnBlock()
            : this(new TalbeVio.Schema.DairyGoatOnBlockType())
        {
            
        }

        public override bool IsTransferToStreamAllowed()
        {
            return false;
        }

        protected override bool HasStreamAccess()
        {
            return false;
        }

        protected override double GetPastureUtilisationDefault()
        {
            return 0.7;
        }
    }
}
