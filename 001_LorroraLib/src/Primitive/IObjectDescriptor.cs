namespace Lorrora.Lib.Primitive
{
  /// <summary>
  /// Determines a representation of an object as a string
  /// </summary>
  public interface IObjectDescriptor
  {
    /// <summary>
    /// May return null when no description can be resolved.
    /// </summary>
    string GetDescription(object record);
  }
}
