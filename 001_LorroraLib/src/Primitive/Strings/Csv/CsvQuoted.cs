/*
 * Comma-joins items, wrapping every one in quotes since no characters are registered.
 */
using System;
using System.Collections.Generic;

namespace Lorrora.Lib.Primitive.Strings.Csv
{
  public class CsvQuoted<T> : StringDelimitorQuoted<T>
  {
    public CsvQuoted(IEnumerable<T> values, Func<T, object> getItem) : base(values, getItem, ',')
    {}
  }
}
