using System.Xml.Serialization;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Sheep
{
    internal class SheepEnterpriseOnBlock : EnterpriseOnBlock
    {

        private SheepOnBlockType _underlyingType;

        /// <summary>
        /// Hides the base property so callers get the sheep type; the setter writes both copies so
        /// base and derived views never disagree.
        /// </summary>
        public new SheepOnBlockType UnderlyingType
        {
            get { return _underlyingType; }
            private set
            {
                base.UnderlyingType = value;
                _underlyingType = value;
            }
        }


        public SheepEnterpriseOnBlock(SheepOnBlockType underlyingType)
        {
            UnderlyingType = underlyingType;
        }

        public SheepEnterpriseOnBlock()
            : this(new SheepOnBlockType())
        {
        }


        public override double GetDrenchInterAssessDistributionFactor()
        {
            // Merino weighting: 66% fixed plus 34% scaled by pasture not eaten, e.g. 40% consumed
            // gives 0.66 + 0.34 * 0.6 = 0.864.
            if (_underlyingType.IsMerino)
                return 1 * 0.66 + 1 * (1 - 0.66) * (1 - PercentageOfPastureConsumed / 100);

            // Steep non-Merino blocks: 88% fixed plus 12% scaled by pasture not eaten, e.g. 40%
            // consumed gives 0.88 + 0.072 = 0.952.
            if (Block.Topography == SlopeEnum.Steep)
                return 0.88 + 0.12d * (1 - PercentageOfPastureConsumed / 100);

            return 1;
        }


        protected override void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
        {
            var podsReportBuilder = parent.NewSubSection("Block intensity");
            podsReportBuilder.CreateItem("Merino", string.Empty, _underlyingType.IsMerino);
        }

        protected override double GetPastureUtilisationDefault()
        {
            // Merino takes the 0.7 default cut by 5%, giving 0.665.
            if (_underlyingType.IsMerino)
                return 0.7 * .95D;
            return 0.7;
        }

        protected override double GetAnimalStreamTransfer(bool hasBorderDyke)
        {
            // With a border dyke the transfer is 15% of the consumed share, e.g. 60% consumed
            // gives 0.09.
            if (hasBorderDyke)
                return (0.15 * PercentageOfPastureConsumed) / 100;
            return base.GetAnimalStreamTransfer(hasBorderDyke);
        }





    }
}
