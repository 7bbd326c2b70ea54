using System;
using System.Collections.Generic;

namespace Lorrora.Lib.Primitive.Strings.Csv
{
  /// <summary>
  /// Comma Separated Values (CSV) as defined by RFC 4180
  /// https://www.loc.gov/preservation/digital/formats/fdd/fdd000323.shtml#markup
  /// </summary>
  public class CsvRfc4180<T> : StringDelimitorQuoted<T>
  {
    /// <summary>
    /// Comma as the field delimiter, also registered as a quote-forcing character.
    /// </summary>
    private static char _comma = ',';

    public CsvRfc4180(IEnumerable<T> values, Func<T, object> getItem) : base(values, getItem, _comma)
    {
      // Fields containing a comma, double quote, space, line feed or carriage return are quoted;
      // other fields are written as they are.
      AddQuotedCharacter(_comma);
      AddQuotedCharacter('\"'); // double quote char
      AddQuotedCharacter((char)0x20); // space char
      AddQuotedCharacter((char)0x0A); // line feed char
      AddQuotedCharacter((char)0x0D); // carriage return char
    }
  }
}
