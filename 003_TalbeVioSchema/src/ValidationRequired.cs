/*
 * Defines two marker attributes. The first flags classes, methods or properties for validation.
 * The second, which can be applied more than once, names properties to skip. Ignore matches every
 * property when the attribute was built without a name or with a blank one; otherwise it matches
 * only that exact, case-sensitive name.
 */
using System;

namespace TalbeVio.Schema
{
  /// <summary>
  /// Used to indicate that validation is required on this class or method
  /// </summary>
  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property, Inherited = true)]
  public class ValidationRequiredAttribute : Attribute
  {
  }

  [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property,
      AllowMultiple = true, Inherited = true)]
  public class IgnoreOnValidationAttribute : Attribute
  {
    private string _propertyName = string.Empty;

    public IgnoreOnValidationAttribute()
    {
    }

    public IgnoreOnValidationAttribute(string propertyName)
    {
      _propertyName = propertyName;
    }

    public bool Ignore(string propertyName)
    {
      return string.IsNullOrWhiteSpace(_propertyName) || _propertyName.Equals(propertyName);
    }
  }
}
