using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps.Template
{
    /// <summary>
    /// A budget pool held in one line, as against a NutrientBudgetMultiplePool with its Total and
    /// part lines. A NutrientBudgetLineType is read as one by casting it; the pool shares the
    /// line's nutrients.
    /// </summary>
    internal class NutrientBudgetSinglePool
    {
        public List<NutrientItemType> ListOfNutrients { get; private set; }

        public static explicit operator NutrientBudgetSinglePool(NutrientBudgetLineType line)
        {
            return new NutrientBudgetSinglePool { ListOfNutrients = line.ListOfNutrients };
        }
    }
}
