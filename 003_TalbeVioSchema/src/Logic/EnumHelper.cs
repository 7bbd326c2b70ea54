/*
 * Converts enum member names with an exact, case-sensitive match. GetEnum throws ArgumentException
 * for unknown names, while IsValidEnumFor returns false instead.
 */
using System;

namespace TalbeVio.Schema.Logic
{
  internal static class EnumHelper
  {
    public static T GetEnum<T>(string name)
    {
      if (Enum.IsDefined(typeof(T), name))
      {
        return (T)Enum.Parse(typeof(T), name);
      }

      throw new ArgumentException(typeof(T).ToString() + "does not contain a value member = " + name);
    }

    public static bool IsValidEnumFor<T>(string name)
    {
      return Enum.IsDefined(typeof(T), name);
    }
  }
}
