using TalbeVio.Farm.Block.ObjectModel;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps.Helpers
{
    public static class BudgetHelper
    {
        public static bool HasTransfers(NutrientBudgetReportType reportType)
        {
            return HasTransfers(reportType, NutrientEnum.NitrogenFixation__);
        }

        /// <summary>
        /// With no nutrient given this checks NitrogenFixation__, the enum default of 0, which the
        /// existing comment says stands for the total.
        /// </summary>
        public static bool HasTransfers(NutrientBudgetReportType reportType, NutrientEnum nutrient)
        {
            //NutrientEnum.NitrogenFixation__ is 0, which is the default.  So if we request not specifically, it checks the total
            return
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.FromPaddock.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.ToPaddock.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.ToWinteringPad.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.FromWinteringPad.ListOfNutrients.Get(nutrient).Value);
        }
    }

}
