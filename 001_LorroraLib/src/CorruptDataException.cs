using System;

namespace Lorrora.Lib
{  
  /// <summary>
  /// Sepecifies that data has been interupted either deliberate or otherwise
  /// </summary>
  public class CorruptDataException : Exception
  {
    /// <summary>
    /// Uses an empty message so only the inner exception carries the detail.
    /// </summary>
    public CorruptDataException(Exception innerException) : this(string.Empty, innerException)
    { }

    /// <summary>
    /// Default constructor
    /// </summary>
    /// <param name="innerException">data access exception</param>
    public CorruptDataException(string message, Exception innerException) : base(message, innerException)
    {}
  }
}
