/*
 * Joins a sequence into one delimited string: each value is projected by a caller function, null
 * projections are dropped, and each remaining item passes through delimiter removal, optional
 * trimming and an overridable Append before the delimiter follows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorrora.Lib.Primitive.Strings
{
  public class StringDelimitor<T>
  {
    private readonly List<char> _trimEnd;
    private readonly IEnumerable<T> _values;
    private readonly Func<T, object> _getItem;

    public StringDelimitor(IEnumerable<T> values, Func<T, object> getItem, char deliminator)
    {
      _values = values;
      _getItem = getItem;
      Deliminator = deliminator;
      _trimEnd = new List<char>();
      // Trailing spaces and delimiters are stripped from the finished string, which removes the
      // delimiter after the last item.
      AddTrimEnd(' ');
      AddTrimEnd(deliminator);
    }

    public bool RemoveInternalDelimators { get; set; }
    
    public bool TrimWhiteSpace { get; set; }

    protected char Deliminator { get; private set; }
    
    public override string ToString()
    {
      var builder = new StringBuilder();

      var details = _values
        .Select(_getItem)
        .Where(element => element != null)
        .Select(element => element.ToString());

      foreach (var item in details)
      {
        Build(builder, item).Append(Deliminator);
      }
      // TrimEnd strips every trailing character in the set, so a trailing empty item or spaces
      // ending the last item also go; items a and empty give "a,," and then "a".
      return builder.ToString().TrimEnd(_trimEnd.ToArray());
    }

    protected void AddTrimEnd(char trim)
    {
      if (!_trimEnd.Any(p => p.Equals(trim)))
      {
        _trimEnd.Add(trim);
      }
    }
    protected void RemoveTrimEnd(char trim)
    {
      if (_trimEnd.Any(p => p.Equals(trim)))
      {
        _trimEnd.Remove(trim);
      }
    }

    protected StringBuilder Build(StringBuilder builder, string item)
    {
      // Delimiters become spaces before trimming, so with both flags set "x," becomes "x " and
      // then "x".
      item = TrimInternalDeliminators(item);
      return OnBuild(builder, item);
    }
    
    protected virtual string TrimInternalDeliminators(string item)
    {
      return RemoveInternalDelimators ? item.Replace(Deliminator, ' ') : item;
    }

    protected StringBuilder OnBuild(StringBuilder builder, string item)
    {
      if (TrimWhiteSpace)
      {
        item = item.Trim();
      }
      return Append(builder, item);
    }
    
    protected virtual StringBuilder Append(StringBuilder builder, string item)
    {
      return builder.Append(item);
    }
  }
}
