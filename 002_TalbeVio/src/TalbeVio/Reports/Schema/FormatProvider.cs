/*
 * Applies an optional per-type transform to report values, and rounds nutrient budget lines.
 * GenericFormatProvider reports through CanFormat whether a value has its type. Format casts the
 * value and passes it to OnFormat, or returns it unchanged if none is set.
 * NutrientLineFormatProvider sets OnFormat to round each nutrient value in place.
 */
using System;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Schema
{
    public class GenericFormatProvider<T> : IReportFormatProvider
    {
        protected Func<T, T> OnFormat { get; set; }

        public GenericFormatProvider() { }

        public GenericFormatProvider(Func<T, T> format)
        {
            OnFormat = format;
        }

        public virtual object Format(object obj)
        {
            if (OnFormat == null) return obj;
            // The cast throws for a value of another type, so check CanFormat first.
            return OnFormat((T)obj);
        }

        public virtual bool CanFormat(object obj)
        {
            // Returns false for null as well as for other types.
            return obj is T;
        }
    }

    internal class NutrientLineFormatProvider : GenericFormatProvider<NutrientBudgetLineType>
    {
        readonly int _nutrientRounding;
        readonly int _acidityRounding;

        public NutrientLineFormatProvider()
            : this(0, 1)
        {
        }

        public NutrientLineFormatProvider(int nutrientRounding, int acidityRounding)
        {
            _nutrientRounding = nutrientRounding;
            _acidityRounding = acidityRounding;
            OnFormat = FormatLine;
        }

        private NutrientBudgetLineType FormatLine(NutrientBudgetLineType obj)
        {
            int round = 0;
            foreach (var n in obj.ListOfNutrients)
            {
                // H uses the acidity digit count (default 1) and other nutrients use the nutrient
                // count (default 0). The same line object is changed and returned.
                round = n.Nutrient == NutrientEnum.H ? _acidityRounding : _nutrientRounding;
                n.Value = n.Value.Round(round);
            }
            return obj;
        }
    }
}
