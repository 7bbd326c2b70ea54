using System;
using System.Reflection;

namespace Lorrora.Lib.Primitive
{
  /// <summary>
  /// Resolves a property definition
  /// </summary>
  public class PropertyLookup
  {
    private readonly string _propertyName;
    private readonly Type _propertyType;

    /// <summary>
    /// Creates an attribute priority with an unspecified return type
    /// </summary>
    /// <param name="propertyName">Name of property to lookup</param>
    public PropertyLookup(string propertyName) : this(propertyName, typeof(object))
    {}

    /// <summary>
    /// Default constructor;
    /// </summary>
    /// <param name="propertyName">Property of the attribute class to be resolved</param>
    /// <param name="typeOfProperty">Property type to be returned by this class</param>
    public PropertyLookup(string propertyName, Type typeOfProperty)
    {
      _propertyName = propertyName;
      _propertyType = typeOfProperty;
    }

    /// <summary>
    /// Gets the property value for the current object
    /// </summary>
    /// <param name="record">Parent object for the property</param>
    public object GetValue(object record)
    {
      // A null record yields null rather than an exception.
      if (record == null)
      {
        return null;
      }
      
      var attributeType = record.GetType();
      var inspector = new ObjectHelper();
      var prop = attributeType.GetProperty(_propertyName);
      // A record without the named property yields null.
      if (prop == null)
      {
        return null;
      } 
      var value = prop.GetValue(record, null);
      // A null value yields null when the expected type is object or string.
      if (value == null && (_propertyType == typeof(object) || _propertyType == typeof(string)))
      {
        return null;
      }
      // Otherwise, when the value is null or not of the expected type, a new default instance of that type is
      // returned, so that type needs a public parameterless constructor.
      return (inspector.IsOfType(value, _propertyType)) ? value : Activator.CreateInstance(_propertyType);
    }

    /// <summary>
    /// Gets the string value for the current object
    /// </summary>
    /// <param name="record">Parent object for the property</param>
    public string GetStringValue(object record)
    {
      var value = GetValue(record);
      // Null becomes an empty string, unlike GetValue.
      return (value == null) ? string.Empty : value.ToString();
    }

    /// <summary>
    /// Gets the type of property to be returned
    /// </summary>
    public Type GetPropertyType() 
    {
      return _propertyType;
    }    
  }
}
