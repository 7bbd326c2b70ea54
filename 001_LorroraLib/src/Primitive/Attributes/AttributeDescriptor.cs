using System;
using System.Collections.Generic;
using System.Linq;

namespace Lorrora.Lib.Primitive.Attributes
{
  /// <summary>
  /// Uses an ordered priority collection of <i>attributes</i> to resolve a properties description
  /// </summary>
  public abstract class AttributeDescriptor : IObjectDescriptor
  {
    private readonly List<AttributePriority> _attributes;

    /// <summary>
    /// Default constructor
    /// </summary>
    public AttributeDescriptor()
    {
      _attributes = new List<AttributePriority>();
    }

    #region IObjectDescriptor

    /// <summary>
    /// Returns null for a null record, when no attributes can be read, or when no priority matches.
    /// </summary>
    public virtual string GetDescription(object record)
    {
      var priorities = GetPriorities();
      // GetPriorities returns the internal list, so it is null only when an override makes it so.
      if (priorities == null || record == null)
      {
        return null;
      }
      var attributes = GetAttributes(record);
      return (attributes == null) ? null : GetAttributeDescription(attributes);
    }
    #endregion

    /// <summary>
    /// Gets the attribute instances for the given record
    /// </summary>
    protected abstract object[] GetAttributes(object record);

    /// <summary>
    /// Adds the analyser for resolving <i>attribute</i> property
    /// </summary>
    public virtual void AddAttributePriority(AttributePriority attr)
    {
      // Only the first priority per attribute type is kept; later ones for the same type are
      // ignored silently.
      if (!_attributes.Exists(p => p.GetContainingClassType().Equals(attr.GetContainingClassType())))
      {
        _attributes.Add(attr);
      }
    }

    /// <summary>
    /// Adds an <i>attribute priority</i> for resolving the <i>description property</i> of class T
    /// </summary>
    public virtual void AddAttributePriority<T>(string propertyName, Type typeOfProperty)
    {
      var attr = new AttributePriority(typeof(T), propertyName, typeOfProperty);
      AddAttributePriority(attr);
    }
    
    /// <summary>
    /// Order of addition is the order of precedence.
    /// </summary>
    public virtual IEnumerable<AttributePriority> GetPriorities()
    {
      return _attributes;
    }

    /// <summary>
    /// Returns the <i>attribute description</i> or null if no match is found
    /// </summary>
    protected virtual string GetAttributeDescription(object[] attributes)
    {
      var inspector = new ObjectHelper();
      object attribute = null;
      // The first priority whose attribute type is present wins, even if its property value turns
      // out empty.
      foreach (var attr in GetPriorities())
      { 
        // IsOfType accepts subclasses, so a derived attribute matches a base-type priority.
        attribute = attributes.FirstOrDefault(p => inspector.IsOfType(p, attr.GetContainingClassType()));
        if(attribute != null)
        { 
          return attr.GetStringValue(attribute);
        }
      }
      return null;
    }
  }
}
