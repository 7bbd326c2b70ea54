/*
 * Budgets a house block by adding its septic input to the house and total supplement lines of the
 * report.
 */
using TalbeVio.Farm.Block.ObjectModel.Other;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    internal class HouseNutrientBudget : BlockNutrientBudget
    {
        public HouseNutrientBudget(HouseBlock block)
            : base(block)
        {
        }

        protected override void ApplySupplementsAdded()
        {
            // This runs before the base call, so septic input joins whatever the base step adds.
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsAdded.Supplements.House, this.SepticIn, _budget.Report.NutrientsAdded.Supplements.Total);
            base.ApplySupplementsAdded();
        }


    }
}
