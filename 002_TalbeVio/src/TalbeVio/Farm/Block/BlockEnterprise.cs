namespace TalbeVio.Farm.Block
{
    using TalbeVio.Enterprise;
    using TalbeVio.Generic.Calendar;
    using TalbeVio.Nutrients;
    using System;

    /// <summary>
    /// Represents an enterprise running on a block
    /// </summary>
    internal class BlockEnterprise
    {
        /// <summary>
        /// These are created once and read through getters, so callers add to the same instances
        /// rather than replace them.
        /// </summary>
        private MonthDataNutrient _urine = new MonthDataNutrient();
        private MonthDataNutrient _animalDungApplied = new MonthDataNutrient();
        /// <summary>
        /// Created only on first read of CropDryMatterConsumed.
        /// </summary>
        private Lazy<MonthDataDouble> _cropDryMatterConsumed = new Lazy<MonthDataDouble>();

        /// <summary>
        /// Gets the block that the enterprise is utilising
        /// </summary>
        public BaseBlock Block
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the enterprise that is on the block
        /// </summary>
        public LivestockEnterprise Enterprise
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the livestock grazing data for this block and enterprise combination
        /// </summary>
        public EnterpriseOnBlock Grazing
        {
            get;
            // Has a public setter; when it is null the enterprise is treated as not grazing this
            // block.
            set;
        }

        /// <summary>
        /// Gets the total amount of urine deposited as the result of the livestock grazing
        /// </summary>
        public MonthDataNutrient UrineDeposited
        {
            get
            {
                return _urine;
            }
        }

        /// <summary>
        /// Gets the total amount of dung deposited as the result of the livestock grazing
        /// </summary>
        public MonthDataNutrient DungDeposited
        {
            get
            {
                return _animalDungApplied;
            }
        }

        /// <summary>
        /// Gets the total amount of DM grazed
        /// </summary>
        public MonthDataDouble CropDryMatterConsumed
        {
            get
            {
                return _cropDryMatterConsumed.Value;
            }
        }

        /// <summary>
        /// Ties the pair to its grazing record, so IsGrazing returns true.
        /// </summary>
        public BlockEnterprise(EnterpriseOnBlock onBlock)
            : this(onBlock.Block, onBlock.Enterprise)
        {
            Grazing = onBlock;
        }

        /// <summary>
        /// Without a grazing record IsGrazing stays false until Grazing is set.
        /// </summary>
        public BlockEnterprise(BaseBlock block, LivestockEnterprise enterprise)
        {
            this.Block = block;
            this.Enterprise = enterprise;
        }

        /// <summary>
        /// Identifies whether the livestock is grazing on this block
        /// </summary>
        public bool IsGrazing()
        {
            return Grazing != null;
        }
    }
}
