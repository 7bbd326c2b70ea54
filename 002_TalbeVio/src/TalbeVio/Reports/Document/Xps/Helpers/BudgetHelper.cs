using TalbeVio.Farm.Block.ObjectModel;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps.Helpers
{
    public static class BudgetHelper
    {
        public static bool HasTransfers(NutrientBudgetReportType reportType)
        {
            return HasTransfers(reportType, NutrientEnum.N);
        }

        /// <summary>
        /// With no nutrient given this checks N, the enum default of 0, which the
        /// existing comment says stands for the total.
        /// </summary>
        public static bool HasTransfers(NutrientBudgetReportType reportType, NutrientEnum nutrient)
        {
            //NutrientEnum.N is 0, which is the default.  So if we request not specifically, it checks the total
            return
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.FromPaddock.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.ToPaddock.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.ToWinteringPad.ListOfNutrients.Get(nutrient).Value) ||
                !Utils.IsZero(reportType.NutrientsRemoved.Transfer.FromWinteringPad.ListOfNutrients.Get(nutrient).Value);
        }
    }

}
