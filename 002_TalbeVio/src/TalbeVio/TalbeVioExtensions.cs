using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio
{
  internal static class TalbeVioExtensions
  {
    // Use T for a with clause in a functional style
    public static void Use<T>(this T item, Action<T> work)
    {
      work(item);
    }

    public static int Round(this double value)
    {
      return Schema.DoubleHelper.Round(value);
    }

    public static double Round(this double value, int decimalPlaces)
    {
      return Schema.DoubleHelper.Round(value, decimalPlaces);
    }

    public static Dictionary<int, double> ToKeyValuePair(this IEnumerable<LivestockEnterprise> enterprises)
    {
      var enterpriseIDs = new Dictionary<int, double>();
      foreach (var enterprise in enterprises)
      {
        // Dictionary.Add throws on a duplicate Id, so enterprise ids must be unique; the same
        // holds for the other builders here.
        enterpriseIDs.Add(enterprise.Id, 0.0);
      }

      return enterpriseIDs;
    }

    public static Dictionary<int, T> ToKeyValuePair<T>(this IEnumerable<LivestockEnterprise> enterprises)
    {
      var enterpriseIDs = new Dictionary<int, T>();
      foreach (var enterprise in enterprises)
      {
        // T needs a public parameterless constructor, or Activator throws at run time.
        enterpriseIDs.Add(enterprise.Id, Activator.CreateInstance<T>());
      }

      return enterpriseIDs;
    }

    public static Dictionary<LivestockEnterprise, double> ToKeyValuePairEnterprise(this IEnumerable<LivestockEnterprise> enterprises)
    {
      var enterpriseIDs = new Dictionary<LivestockEnterprise, double>();
      foreach (var enterprise in enterprises)
      {
        enterpriseIDs.Add(enterprise, 0.0);
      }

      return enterpriseIDs;
    }

    public static Dictionary<int, MonthDataNutrient> ToKeyValuePairMonthlyNutrient(this IEnumerable<LivestockEnterprise> enterprises)
    {
      var keyMonth = new Dictionary<int, MonthDataNutrient>();
      foreach (var enterprise in enterprises)
      {
        keyMonth.Add(enterprise.Id, new MonthDataNutrient());
      }

      return keyMonth;
    }

    public static Dictionary<int, double> ToKeyValuePair(this IEnumerable<BaseBlock> blocks)
    {
      var blockIDs = new Dictionary<int, double>();
      foreach (var block in blocks)
      {
        blockIDs.Add(block.ID, 0.0);
      }

      return blockIDs;
    }

    public static Dictionary<int, MonthDataDouble> ToKeyMonthPair(this IEnumerable<LivestockEnterprise> enterprises)
    {
      var blockIDs = new Dictionary<int, MonthDataDouble>();
      foreach (var enterprise in enterprises)
      {
        blockIDs.Add(enterprise.Id, new MonthDataDouble());
      }

      return blockIDs;
    }

    public static MonthEnum ToMonthEnum(this int month)
    {
      return Utils.GetEnum<MonthEnum>(month);
    }

    public static bool AlmostEquals(this double double1, double double2, double precision)
    {
      // The bound is inclusive, so a difference exactly equal to precision counts as equal.
      return (Math.Abs(double1 - double2)) <= precision;
    }

    public static bool AlmostEquals(this double double1, double double2)
    {
      return AlmostEquals(double1, double2, 0.000001);
    }

    public static void Navigate<T>(this IEnumerable<T> navigator, Action<T> work)
    {
      foreach (var o in navigator)
      {
        work(o);
      }
    }

    public static LivestockEnterprise Find(this List<LivestockEnterprise> enterprises, int enterpriseID)
    {
      var enterprise = from itemEnterprise in enterprises
                       where itemEnterprise.Id == enterpriseID
                       select itemEnterprise;

      // SingleOrDefault returns null when no enterprise matches and throws when more than one
      // shares the id.
      return enterprise.SingleOrDefault();
    }

    public static T Find<T>(this List<LivestockEnterprise> enterprises, int enterpriseID)
    {
      var enterprise = from itemEnterprise in enterprises
                       where itemEnterprise.Id == enterpriseID
                       select itemEnterprise;

      // Cast throws if the matching enterprise is not a T.
      return enterprise.Cast<T>().SingleOrDefault();
    }

    public static List<T> Find<T>(this List<LivestockEnterprise> listOfEnterprises)
    {
      // ToList never returns null, so an empty list comes back when nothing matches.
      return listOfEnterprises.OfType<T>().ToList() ?? new List<T>();
    }

    public static List<T> Find<T>(this List<LivestockEnterpriseType> listOfEnterprises)
    {
      return listOfEnterprises.OfType<T>().ToList() ?? new List<T>();
    }

    /// <summary>
    /// Eight values in CompositeNutrient.Create order (N, P, K, S, Ca, Mg, Na, H).
    /// </summary>
    public static CompositeNutrient Create(this double[] arrayOfNutrients)
    {
      return CompositeNutrient.Create(arrayOfNutrients);
    }

    /// <summary>
    /// Puts a new item with the source's value in place of each nutrient the source holds (added
    /// if missing), so the two lists share no items.
    /// </summary>
    public static void Copy(this List<NutrientItemType> target, List<NutrientItemType> source)
    {
      foreach (NutrientItemType item in source)
      {
        var copy = new NutrientItemType() { Nutrient = item.Nutrient, Value = item.Value };
        int index = target.FindIndex(p => p.Nutrient == item.Nutrient);
        if (index < 0)
          target.Add(copy);
        else
          target[index] = copy;
      }
    }
  }
}
