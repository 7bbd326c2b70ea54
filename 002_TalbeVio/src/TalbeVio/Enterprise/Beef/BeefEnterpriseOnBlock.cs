/*
 * Describes a beef block from its BeefOnBlockType. The clover base factor is fixed at 3.6, and
 * stream transfer is always allowed. Whether the block is finishing changes the drench
 * distribution factor and the pasture utilisation default. The stream-access flag is read straight
 * from the underlying type.
 */
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Beef
{
    internal class BeefEnterpriseOnBlock : EnterpriseOnBlock
    {
        private BeefOnBlockType _underlyingType;
        /// <summary>
        /// Hides the base property with the beef type. The private setter writes both the base
        /// property and the local field, so base-class code and this class see the same object.
        /// </summary>
        public new BeefOnBlockType UnderlyingType
        {
            get { return _underlyingType; }
            private set { base.UnderlyingType = value; _underlyingType = value; }
        }

        public override double CloverBaseFactor
        {
            get { return 3.6; }
        }

        public BeefEnterpriseOnBlock(BeefOnBlockType underlyingType)
            : base(underlyingType)
        {
            UnderlyingType = underlyingType;
        }

        /// <summary>
        /// Builds a block from a default BeefOnBlockType.
        /// </summary>
        public BeefEnterpriseOnBlock()
            : this(new BeefOnBlockType())
        {
        }

        public override double GetDrenchInterAssessDistributionFactor()
        {
            if (_underlyingType.IsFinishing)
            {
                // For example, 40% pasture consumed on a finishing block gives 1 + 40/100 = 1.4.
                // The 100d keeps the division in floating point.
                return 1 + (1 * this.PercentageOfPastureConsumed / 100d);
            }

            return 1;
        }

        public override bool IsTransferToStreamAllowed()
        {
            return true;
        }
        
        protected override void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
        {
            var intensityGroup = parent.NewSubSection("Block intensity");
            intensityGroup.CreateItem("Finishing beef", string.Empty, _underlyingType.IsFinishing);

            var waterGroup = intensityGroup.NewSubSection("Water connectivity");
            waterGroup.CreateItem("Direct access to streams", string.Empty, _underlyingType.HasStreamAccess);
        }

        protected override bool HasStreamAccess()
        {
            return _underlyingType.HasStreamAccess;
        }

        protected override double GetPastureUtilisationDefault()
        {
            // Non-finishing blocks default to 0.7.
            if (_underlyingType.IsFinishing)
                return 0.805;

            return 0.7;
        }
    }
}
