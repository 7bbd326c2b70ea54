namespace Lorrora.Lib.Primitive
{
  /// <summary>
  /// Formalises the output string for a <i>record</i> object
  /// </summary>
  public class ObjectDescription
  {
    /// <summary>
    /// Descriptor may be null, in which case the record's own ToString is used.
    /// </summary>
    private readonly IObjectDescriptor _objectDescriptor;

    /// <summary>
    /// Default constructor; Assigns member attributes. 
    /// </summary>
    public ObjectDescription(IObjectDescriptor attributePriorities)
    {
      _objectDescriptor = attributePriorities;
    }

    /// <summary>
    /// Gets the display name for the given <i>record</i>
    /// </summary>
    public string GetDisplayName(object record)
    {
      return GetDescription(record);
    }
    
    /// <summary>
    /// Gets the description based on object attribute(s) or string value
    /// </summary>
    /// <param name="record">Object to describe</param>
    protected virtual string GetDescription(object record)
    {
      // Falls back to the record itself when there is no descriptor, so GetValueOrDefault calls
      // its ToString.
      var description = record;
      var descriptor = GetDescriptor();
      if(descriptor != null)
      {
        // A descriptor that returns null yields a null display name, not the record's ToString.
        description = descriptor.GetDescription(record);
      }
      return GetValueOrDefault(description);
    }

    /// <summary>
    /// Resolves null references by returning default value
    /// </summary>
    protected virtual string GetValueOrDefault(object description)
    {
      // Null stays null rather than becoming an empty string.
      return (description == null) ? null : description.ToString();
    }

    /// <summary>
    /// Name of attribute properties to resolve values from record
    /// </summary>
    protected IObjectDescriptor GetDescriptor()
    {
      return _objectDescriptor;
    }
  }
}
