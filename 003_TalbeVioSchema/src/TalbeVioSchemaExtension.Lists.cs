using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
    /// <summary>
    /// Extension methods on collections of schema objects, used by the schema and the engine.
    /// </summary>
    public static class TalbeVioSchemaExtension
    {
        public static bool IsEmpty<T>(this IEnumerable<T> source)
        {
            return !source.Any();
        }

        public static bool IsNotEmpty<T>(this IEnumerable<T> source)
        {
            return source.Any();
        }

        /// <summary>
        /// The item for the nutrient; a missing nutrient is added to the list with a value of 0, so
        /// the result can be written to.
        /// </summary>
        public static NutrientItemType Get(this List<NutrientItemType> list, NutrientEnum nutrient)
        {
            var item = list.FirstOrDefault(p => p.Nutrient == nutrient);
            if (item == null)
            {
                item = new NutrientItemType { Nutrient = nutrient, Value = 0 };
                list.Add(item);
            }
            return item;
        }

        public static bool HasNegativeValues(this List<NutrientItemType> list)
        {
            return list.Any(p => p.Value < 0);
        }

        /// <summary>
        /// Adds each source value, times the factor, to the same nutrient of the list.
        /// </summary>
        public static void PlusEquals(this List<NutrientItemType> list, List<NutrientItemType> source, double multiplicationFactor)
        {
            foreach (var item in source)
            {
                list.Get(item.Nutrient).Value += item.Value * multiplicationFactor;
            }
        }

        /// <summary>
        /// Sets each nutrient of the list to the source value.
        /// </summary>
        public static void Copy(this List<NutrientItemType> list, List<NutrientItemType> source)
        {
            foreach (var item in source)
            {
                list.Get(item.Nutrient).Value = item.Value;
            }
        }
    }
}
