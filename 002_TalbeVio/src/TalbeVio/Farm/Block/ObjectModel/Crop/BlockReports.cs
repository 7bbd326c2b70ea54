/*
 * For crop blocks, overrides the atmospheric removal step of the block nutrient budget. Five loss
 * amounts are passed to NutrientBudgetReportHelper.PlusEquals, each together with its own report
 * entry and the shared atmospheric Total. AmmoniaVolatilisation is the amount that goes into the
 * FertiliserVolatisation entry.
 */
using TalbeVio.Generic;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    internal class CropNutrientBudget : BlockNutrientBudget
    {
        public CropNutrientBudget(BaseBlock block) : base(block)
        {
        }

        protected override void ApplyAtmosphericRemoved()
        {
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.Denitrification, Denitrification, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.DenitrificationUrine, UrineDenitrification, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.FertiliserVolatisation, AmmoniaVolatilisation, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.VolatisationOther, VolatisationOther, _budget.Report.NutrientsRemoved.Atmospheric.Total);
            NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Atmospheric.VolatisationUrine, UrineVolatisation, _budget.Report.NutrientsRemoved.Atmospheric.Total);
        }
    }

}
