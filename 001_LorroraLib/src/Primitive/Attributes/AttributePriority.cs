using System;

namespace Lorrora.Lib.Primitive.Attributes
{
  /// <summary>
  /// Responsible for resolving value as defined by generic attribute
  /// </summary>
  public class AttributePriority : PropertyLookup
  {
    /// <summary>
    /// Attribute type to locate on the record; the inherited property name is then read from that
    /// attribute.
    /// </summary>
    private readonly Type _containingClassType;

    /// <summary>
    /// Default constructor;
    /// </summary>
    /// <param name="attributeClass">Object attribute name to be resolved</param>
    /// <param name="propertyName">Property of the attribute class to be resolved</param>
    /// <param name="propertyType">Property type to be returned by this class</param>
    public AttributePriority(Type attributeClass, string propertyName, Type propertyType) : base(propertyName, propertyType)
    {
      _containingClassType = attributeClass;
    }
    
    /// <summary>
    /// Type of class containing the properties e.g. typeof(DescriptionAttribute)
    /// </summary>
    public Type GetContainingClassType()
    {
      // Used as the key for duplicate detection in AttributeDescriptor.
      return _containingClassType;
    }
  }
}
