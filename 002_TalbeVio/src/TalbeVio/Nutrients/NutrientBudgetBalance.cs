/*
 * Checks whether one nutrient's total inputs and total outputs in a budget report agree to within
 * 0.0001. For example, 100.00005 in against 100 out counts as balanced.
 */
using System;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Nutrients
{
    public class NutrientBudgetBalance
    {
        private readonly NutrientBudgetReportType _report;

        public NutrientBudgetBalance(NutrientBudgetReportType report)
        {
            _report = report;
        }

        public bool IsBalanced(NutrientEnum nutrient)
        {
            // Empty input or output lists sum to 0.
            double totalInput = _report.GetInputs().Sum(p => p.ListOfNutrients.Get(nutrient).Value);
            double totalOutput = _report.GetOutputs().Sum(p => p.ListOfNutrients.Get(nutrient).Value);
            double difference = totalInput - totalOutput;
          
            return Math.Abs(difference) <= 0.0001;
        }


    }

    
}
