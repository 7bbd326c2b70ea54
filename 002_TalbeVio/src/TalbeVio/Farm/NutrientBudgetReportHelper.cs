/*
 * Copies or adds per-nutrient values from a CompositeNutrient or another budget line into a report
 * line, finding each target entry with ListOfNutrients.Get by nutrient key. DivideEquals,
 * MultiplyEquals and Copy overwrite the target values, while PlusEquals adds to them.
 */
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm {
    internal class NutrientBudgetReportHelper {
        /// <summary>
        /// A zero divisor gives infinity or NaN under double division rather than an exception.
        /// </summary>
        public static void DivideEquals(NutrientBudgetLineType target, CompositeNutrient source, double divisor) {
            foreach (var item in source) {
                target.ListOfNutrients.Get(item.Key).Value = Round(item.Key, item.Value.Value / divisor);
            }
        }

        public static void MultiplyEquals(NutrientBudgetLineType target, CompositeNutrient source, double factor) {
            foreach (var item in source) {
                target.ListOfNutrients.Get(item.Key).Value = Round(item.Key, item.Value.Value * factor);
            }
        }

        public static void PlusEquals(NutrientBudgetLineType target, NutrientBudgetLineType source) {
            foreach (var item in source.ListOfNutrients) {
                target.ListOfNutrients.Get(item.Nutrient).Value += Round(item.Nutrient, item.Value);
            }
        }

        public static void PlusEquals(NutrientBudgetLineType target, CompositeNutrient source) {
            foreach (var item in source) {
                target.ListOfNutrients.Get(item.Key).Value += Round(item.Key, item.Value.Value);
            }
        }

        public static void Copy(NutrientBudgetLineType target, CompositeNutrient source) {
            Copy(target, source, 1d);
        }

        public static void Copy(NutrientBudgetLineType target, CompositeNutrient source, double factor) {
            foreach (var item in source) {
                target.ListOfNutrients.Get(item.Key).Value = Round(item.Key, item.Value.Value * factor);
            }
        }

        /// <summary>
        /// Adds source into target first, then adds the whole updated target into total, so total
        /// also receives any value target already held before the call.
        /// </summary>
        public static void PlusEquals(NutrientBudgetLineType target, CompositeNutrient source, NutrientBudgetLineType total) {
            NutrientBudgetReportHelper.PlusEquals(target, source);
            NutrientBudgetReportHelper.PlusEquals(total, target);
        }

        /// <summary>
        /// Returns the value unchanged for every nutrient, so all methods pass full precision
        /// through.
        /// </summary>
        static double Round(NutrientEnum nutrient, double value) {
            return value;
        }
    }
}
