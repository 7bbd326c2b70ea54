using System;

namespace Lorrora.Lib
{
  /// <summary>
  /// Marks an assembly whose version is managed by its build.
  /// </summary>
  [AttributeUsage(AttributeTargets.Assembly)]
  public sealed class UseVersioningAttribute : Attribute
  {
  }
}
