namespace TalbeVio.Farm.Block.Irrigation
{
    using TalbeVio.Generic.Calendar;
    using TalbeVio.Schema;

    /// <summary>
    /// Represents the inputs into an irrigation system used for a block
    /// in TalbeVio
    /// </summary>
    internal class BlockIrrigationManagement : IrrigationManagement
    {
        /// <summary>
        /// The nutrient concentrations of the irrigation water go to the base class.
        /// </summary>
        public BlockIrrigationManagement(IrrNutConcsType irrigationNutrients)
            : base(irrigationNutrients)
        {
        }

        /// <summary>
        /// Adds the a new irrigation application at the rate that this block uses
        /// </summary>
        /// <param name="month">Calendar month that this applies at</param>
        /// <param name="rate">Application rate</param>
        public void AddIrrigation(MonthEnum month, BlockIrrigationMonthType rate)
        {
            // A scheduled application starts with an organic rate of zero; organic irrigation is
            // added to it later.
            base.AddIrrigation(month, new BlockIrrigationData(rate, 0D));
        }

        /// <summary>
        /// Months with a value of zero or less are skipped. A month that has no scheduled
        /// irrigation gets a 0 mm entry, so the organic rate still has somewhere to go.
        /// </summary>
        public void AddOrganicIrrigation(MonthDataDouble organicIrrigation)
        {
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                if (organicIrrigation[month] > 0D)
                {
                    BlockIrrigationData data = null;

                    if (IsIrrigationAppliedOnMonth(month))
                    {
                        // The cast assumes every stored entry is a BlockIrrigationData, which
                        // holds while entries come only through this class.
                        data = (BlockIrrigationData)GetIrrigation(month);
                    }
                    else
                    {
                        var blockIrrigation = new BlockIrrigationMonthType();
                        blockIrrigation.Month = month;
                        blockIrrigation.Amount_mm = 0;
                        data = new BlockIrrigationData(blockIrrigation);
                        AddIrrigation(month, data);
                    }

                    // The organic rate is added to any rate already on the month, so calling this
                    // twice doubles it.
                    data.AddOrganicRate(TalbeVioExtensions.Round(organicIrrigation[month]));
                }
            }
        }
    }
}
