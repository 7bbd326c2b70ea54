using System;
using System.Linq;
using System.Reflection;

namespace Lorrora.Lib.Primitive.Attributes
{
  /// <summary>
  /// Describes the decorations applied to an enumeration
  /// </summary>
  public class AttributeEnumDescriptor : AttributeDescriptor
  {
    /// <summary>
    /// Uses <see cref="ToString()"/> when attributes are absent from the enum
    /// </summary>
    public bool UseToStringOnNull { get; set; }

    /// <summary>
    /// Gets the description for the enum annotated by <i>attributes</i>
    /// </summary>
    public override string GetDescription(object record)
    {
      var display = base.GetDescription(record);
      // With UseToStringOnNull, an enum value without a matching attribute falls back to its name.
      return (display == null && UseToStringOnNull) ? record.ToString() : display;
    }

    /// <summary>
    /// Gets the enum name from the provided <i>enumName</i> value. This value can be either the attribute description
    /// or the enum name
    /// </summary>
    /// <param name="enumName">Enum name or description to match</param>
    public T ResolveEnum<T>(string enumName)
    {
      // ResolveEnum accepts either the member name, case-insensitively, or an exact case-sensitive
      // match on an attribute value.
      var objectType = typeof(T);
      if (!objectType.IsEnum)
      {
        throw new NotSupportedException("Only enumerations are supported");
      }
      if (enumName == null)
      {
        return default(T);
      }
      foreach (var enumValue in Enum.GetValues(typeof(T)))
      {
        if (enumValue.ToString().Equals(enumName, StringComparison.InvariantCultureIgnoreCase)
          || HasAttributeMatch(GetAttributes(enumValue), enumName))
        {
          return (T)enumValue;
        }
      }
      // An unmatched name throws rather than returning a default; only a null name returns
      // default(T).
      throw new NotSupportedException(string.Format("The value {0} could not be resolved in enumeration {1}", enumName, typeof(T)));
    }

    /// <summary>
    /// Gets the attribute instance for the given <i>record</i>
    /// </summary>
    protected override object[] GetAttributes(object record)
    {
      var attributeType = record.GetType();
      // Looks up the enum member by name; a value that is no defined member, such as a combination
      // of flags, gives an empty array and so has no attributes.
      var mi = attributeType.GetMember(record.ToString());
      return mi.Length == 0 ? new object[0] : mi[0].GetCustomAttributes(false);
    }

    /// <summary>
    /// Matches the value <i>findStr</i> to the information in the list of <i>attributes</i>
    /// </summary>
    protected virtual bool HasAttributeMatch(object[] attributes, string findStr)
    {
      var inspector = new ObjectHelper();
      object attribute = null;
      foreach (var attr in GetPriorities())
      { 
        attribute = attributes.FirstOrDefault(p => inspector.IsOfType(p, attr.GetContainingClassType()));
        // Unlike name matching, attribute values are compared with exact, case-sensitive equality.
        if(attribute != null && attr.GetStringValue(attribute) == findStr)
        { 
          return true;
        }
      }
      return false;
    }
  }  
}
