using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using TalbeVio.Reports;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;

namespace TalbeVio.Generic.Log
{
    /// <summary>
    /// The "txt" report: writes the request as object text, the form that
    /// Parsers.DfmParser reads. Each object is "object Name: Class" ... "end", each value
    /// "Name = value", two spaces a level. The request is written as it is: nothing is rounded
    /// and nothing is signed.
    /// </summary>
    internal class Overseer5TextReportProvider : SchemaReportProvider
    {
        public override string Extension => "txt";

        public Overseer5TextReportProvider(IDocumentEntityReader reader)
        {
            EntityReader = reader;
        }

        public override string Serialise(TalbeVioRequest request)
        {
            var text = new StringBuilder();
            WriteObject(text, request.GetType().Name, request, string.Empty);
            return text.ToString();
        }

        /// <summary>
        /// Writes the members the XmlSerializer writes: public properties that can be set, and
        /// lists, less [XmlIgnore] ones, nulls and those whose XSpecified is false. List entries are
        /// named Item1, Item2 and so on.
        /// </summary>
        private static void WriteObject(StringBuilder text, string name, object obj, string indent)
        {
            text.AppendLine(indent + "object " + name + ": " + ClassName(obj.GetType()));
            var list = obj as IList;
            if (list != null)
            {
                for (var i = 0; i < list.Count; i++)
                {
                    WriteValue(text, "Item" + (i + 1), list[i], indent + "  ");
                }
            }
            else
            {
                foreach (var property in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    if (property.GetIndexParameters().Length > 0 || property.IsDefined(typeof(XmlIgnoreAttribute), true)
                        || (property.GetSetMethod() == null && !typeof(IList).IsAssignableFrom(property.PropertyType)))
                    {
                        continue;
                    }
                    var specified = obj.GetType().GetProperty(property.Name + "Specified", typeof(bool));
                    if (specified == null || (bool)specified.GetValue(obj, null))
                    {
                        WriteValue(text, property.Name, property.GetValue(obj, null), indent + "  ");
                    }
                }
            }
            text.AppendLine(indent + "end");
        }

        private static void WriteValue(StringBuilder text, string name, object value, string indent)
        {
            if (value == null)
            {
                return;
            }
            var valueText = ValueText(value);
            if (valueText == null)
            {
                WriteObject(text, name, value, indent);
            }
            else
            {
                text.AppendLine(indent + name + " = " + valueText);
            }
        }

        /// <summary>
        /// The text of a simple value, or null for an object. Strings and dates are quoted, with
        /// quotes doubled and control characters written as #nn, so each value keeps to one line.
        /// </summary>
        private static string ValueText(object value)
        {
            if (value is string)
            {
                return Quote((string)value);
            }
            if (value is DateTime)
            {
                return Quote(((DateTime)value).ToString("o", CultureInfo.InvariantCulture));
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            if (value is Enum || value is bool)
            {
                return value.ToString();
            }
            return Type.GetTypeCode(value.GetType()) == TypeCode.Object ? null : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        private static string Quote(string value)
        {
            var quoted = new StringBuilder("'");
            foreach (var c in value)
            {
                if (c < ' ')
                {
                    quoted.Append("'#").Append((int)c).Append('\'');
                }
                else
                {
                    quoted.Append(c == '\'' ? "''" : c.ToString());
                }
            }
            return quoted.Append('\'').ToString();
        }

        private static string ClassName(Type type)
        {
            if (!type.IsGenericType)
            {
                return type.Name;
            }
            return type.Name.Substring(0, type.Name.IndexOf('`')) + "<" + string.Join(", ", type.GetGenericArguments().Select(ClassName)) + ">";
        }
    }
}
