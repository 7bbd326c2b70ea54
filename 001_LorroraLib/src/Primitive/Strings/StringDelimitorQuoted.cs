/*
 * Adds quoting to the delimited join: each item has its double quotes doubled and is wrapped in
 * quotes when it contains a registered character, or always when none are registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Lorrora.Lib.Primitive.Strings
{
  public class StringDelimitorQuoted<T> : StringDelimitor<T>
  {
    private List<char> _quoteable;

    public StringDelimitorQuoted(IEnumerable<T> values, Func<T, object> getItem, char deliminator) : base(values, getItem, deliminator)
    {
      _quoteable = new List<char>();
    }

    public virtual void AddQuotedCharacter(char quoted)
    { 
      if (!_quoteable.Any(p => p.Equals(quoted)))
      {
        _quoteable.Add(quoted);
      }
    }

    public virtual void RemoveQuotedCharacter(char quoted)
    {
      if (_quoteable.Any(p => p.Equals(quoted)))
      {
        _quoteable.Remove(quoted);
      }
    }

    public string QuoteIfRequired(string item)
    {
      // Doubling happens before the check and whether or not the item is then wrapped.
      item = item.Replace("\"", "\"\"");
      if (IsQuoteRequired(item))
      {
        return new StringBuilder().Append('\"').Append(item).Append('\"').ToString();
      }
      return item;
    }

    protected virtual bool IsQuoteRequired(string item)
    {
      // With comma, quote and space registered, say "hi" becomes "say ""hi""" after doubling and
      // wrapping.
      return (_quoteable.Any()) ? _quoteable.Any(p => item.Contains(p)) : true;
    }

    /// <summary>
    /// Appends an item to the provided <i>string builder</i>, checks if quote is required
    /// </summary>
    protected override StringBuilder Append(StringBuilder builder, string item)
    {
      return base.Append(builder, QuoteIfRequired(item));
    }
  }
}
