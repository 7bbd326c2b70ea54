using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
    /// <summary>
    /// Wording helpers for validation and report messages.
    /// </summary>
    public static class StringHelper
    {
        /// <summary>
        /// The word as is for a count of one, otherwise with an "s" added: ("month", 2) gives "months".
        /// </summary>
        public static string Pluralize(string word, int count)
        {
            return count == 1 ? word : word + "s";
        }

        /// <summary>
        /// Lists the names as "a, b and c".
        /// </summary>
        public static string GetNameListString(this IEnumerable<string> names)
        {
            var list = names.ToList();
            if (list.Count < 2)
            {
                return string.Join(string.Empty, list);
            }
            return string.Join(", ", list.Take(list.Count - 1)) + " and " + list[list.Count - 1];
        }
    }
}
