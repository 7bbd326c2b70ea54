using System.Reflection;

namespace Lorrora.Lib.Primitive.Attributes
{
  /// <summary>
  /// Describes the decorations applied to a class property
  /// </summary>
  public class AttributePropertyDescriptor : AttributeDescriptor
  {
    /// <summary>
    /// Gets the attribute instance for the given record
    /// </summary>
    protected override object[] GetAttributes(object record)
    {
      // Reads only the first public property found; later properties are never examined.
      var propA = record.GetType().GetProperties();
      foreach (var prop in propA)
      {
        // prop.GetType() is the PropertyInfo type, never an enum, so the first property is always
        // returned.
        if (!prop.GetType().IsEnum)
        {
          return prop.GetCustomAttributes(false);
        }
      }
      // Reached only when the type has no public properties.
      return null;
    }
  }
}
