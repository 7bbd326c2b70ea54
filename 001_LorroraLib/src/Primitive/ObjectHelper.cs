using System;
using System.Reflection;

namespace Lorrora.Lib.Primitive
{
  /// <summary>
  /// Utility class for inspecting objects
  /// </summary>
  public class ObjectHelper
  {
    /// <summary>
    /// Is the current object of type <i>T</i>
    /// </summary>
    public bool IsOfType<T>(object record)
    {
      var objectType = typeof(T);
      return IsOfType(record, objectType);
    }

    /// <summary>
    /// Is the current object of type <i>T</i>
    /// </summary>
    public bool IsOfType(object record, Type typeOf)
    {
      // Null is never of any type, so callers treat it as a mismatch.
      if (record == null)
      {
        return false;
      }
      var objectType = record.GetType();
      // True for the same type, subclasses and implemented interfaces.
      return typeOf.IsAssignableFrom(objectType);
    }
  }
}
