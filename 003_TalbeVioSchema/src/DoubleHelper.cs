/*
 * Rounds midpoints to even, so 2.5 gives 2 and 3.5 gives 4. The int overload throws outside the
 * Int32 range.
 */
using System;

namespace TalbeVio.Schema
{
  public static class DoubleHelper
  {
    public static int Round(double value)
    {
      return Convert.ToInt32(Math.Round(value, MidpointRounding.ToEven));
    }

    public static double Round(double value, int decimalPlaces)
    {
      return Math.Round(value, decimalPlaces, MidpointRounding.ToEven);
    }
  }
}
