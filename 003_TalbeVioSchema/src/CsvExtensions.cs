/*
 * Joins a sequence into a single comma-separated line. CsvBase passes each element through
 * getItem, drops nulls, formats each string with the subclass's Build, and follows each one with
 * ", ". The subclasses differ only in how one item is trimmed or quoted. ToCsv picks the subclass
 * at run time by reflection, passing the source and selector to its constructor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace TalbeVio.Schema
{
   public abstract class CsvBase<T>
   {
      readonly IEnumerable<T> values;
      readonly Func<T, object> getItem;

      private static readonly char[] trimEnd = new[] { ' ', ',' };

      protected abstract StringBuilder Build(StringBuilder builder, String item);

      protected CsvBase(IEnumerable<T> values, Func<T, object> getItem)
      {
         this.values = values;
         this.getItem = getItem;
      }

      public override string ToString()
      {
         var builder = new StringBuilder();

         foreach (String item in values.Select(getItem).Where(element => element != null).Select(element => element.ToString()))
         {
            Build(builder, item).Append(", ");
         }

         // Removes the final ", " separator. It also strips any trailing spaces or commas that
         // belong to the last item. An empty sequence gives an empty string.
         return builder.ToString().TrimEnd(trimEnd);
      }
   }

   public class CsvBare<T> : CsvBase<T>
   {
      public CsvBare(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         return builder.Append(item);
      }
   }

   /// <summary>
   /// Trims each item before appending it unquoted.
   /// </summary>
   public sealed class CsvTrimBare<T> : CsvBare<T>
   {
      public CsvTrimBare(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         return base.Build(builder, item.Trim());
      }
   }

   public class CsvRfc4180<T> : CsvBase<T>
   {
      private static readonly char[] csvChars = new[] { ',', '\"', ' ', '\n', '\r' };

      public CsvRfc4180(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         // Quotes are doubled before the check. Since '"' is in csvChars, any item that held a
         // quote is also wrapped: say "hi" becomes "say ""hi""".
         item = item.Replace("\"", "\"\"");

         // An item with no comma, quote, space or line break is appended as it is. Otherwise it is
         // wrapped, so a b becomes "a b".
         if (item.IndexOfAny(csvChars) < 0)
         {
            return builder.Append(item);
         }

         return builder.Append("\"").Append(item).Append("\"");
      }
   }

   public sealed class CsvTrimRfc4180<T> : CsvRfc4180<T>
   {
      public CsvTrimRfc4180(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         return base.Build(builder, item.Trim());
      }
   }

   /// <summary>
   /// Overrides Build completely, so the inherited bare append is never used. Every item is quoted,
   /// and a"b becomes "a""b".
   /// </summary>
   public class CsvAlwaysQuote<T> : CsvBare<T>
   {
      public CsvAlwaysQuote(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         return builder.Append("\"").Append(item.Replace("\"", "\"\"")).Append("\"");
      }
   }

   public sealed class CsvTrimAlwaysQuote<T> : CsvAlwaysQuote<T>
   {
      public CsvTrimAlwaysQuote(IEnumerable<T> values, Func<T, object> getItem)
         : base(values, getItem)
      {
      }

      protected override StringBuilder Build(StringBuilder builder, String item)
      {
         return base.Build(builder, item.Trim());
      }
   }

   public static class CsvExtensions
   {
      public static string ToCsv<T>(this IEnumerable<T> source, Func<T, object> getItem, Type csvProcessorType)
      {
         // Any null argument, or a type that is not a subclass of CsvBase<T> for this same T,
         // yields an empty string rather than an exception.
         if (source == null || getItem == null || csvProcessorType == null || !csvProcessorType.IsSubclassOf(typeof(CsvBase<T>)))
            return String.Empty;

         // Looks up the constructor using the runtime types of the source and the delegate, then
         // uses the processed string of the new instance.
         var constructor = csvProcessorType.GetConstructor(new[] { source.GetType(), getItem.GetType() });
         return constructor.Invoke(new Object[] { source, getItem }).ToString();
      }
   }
}
