/*
 * Builds report trees of titled sections and items. NewSection appends a top-level section to
 * Sections and makes it current. The Create methods build an item and add it to the current
 * section if one exists. AddSection nests a prebuilt section under the current one, or appends it
 * at top level when none is current. Values pass through an optional minimum function and Format
 * before they are stored.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Reports
{
    class ParameterReportBuilder
    {
        public List<ParametersSectionReportType> Sections { get; private set; }

        /// <summary>
        /// Null until NewSection or an initializer sets it. While it is null, created items are
        /// returned but attached nowhere.
        /// </summary>
        public ParametersSectionReportType CurrentSection { get; set; }

        public ParameterReportBuilder()
            : this(new List<ParametersSectionReportType>())
        {
        }

        protected ParameterReportBuilder(List<ParametersSectionReportType> sections)
        {
            Sections = sections;
        }

        /// <summary>
        /// Parses the value's text as a double. For example, "12.5" returns 12.5, while 0,
        /// negatives, unparsable text or null return "Not entered".
        /// </summary>
        public object ZeroOrMore(object value)
        {
            if (value != null)
            {
                double d = 0.0;
                double.TryParse(value.ToString(), out d);
                if (d > 0)
                {
                    return d;
                }
            }

            return "Not entered";

        }

        public ParametersSectionReportType NewSection(string title)
        {
            var parameterSection = new ParametersSectionReportType() { Title = title };
            CurrentSection = parameterSection;
            Sections.Add(parameterSection);
            return CurrentSection;
        }

        public ParameterReportBuilder NewSubSection(string title)
        {
            // Returns a new builder whose current section is nested under this builder's current
            // section. It requires a current section, and this builder's own Sections list is left
            // unchanged.
            return new ParameterReportBuilder()
            {
                CurrentSection = CurrentSection
                    .CreateSubItem(string.Empty)
                    .CreateSection(title)
            };
        }

        public bool HasCurrentSection()
        {
            return !(CurrentSection == null);
        }

        public ParametersSectionReportType AddSection(ParametersSectionReportType section)
        {

            // Wraps the section in an empty-named item of the current section. CurrentSection
            // itself is not changed.
            if (HasCurrentSection())
            {
                CurrentSection.CreateSubItem(string.Empty).Add(section);
            }
            else
            {
                Sections.Add(section);
            }
            return section;
        }

        public virtual string GetXmlEnumAttributeValue(object record)
        {
            return Utils.GetEnumAttributeDescription(record);
        }

        public virtual ParametersSectionItemReportType CreateNamedItem(string name)
        {
            var item = new ParametersSectionItemReportType()
                           {
                               Name = name
                           };

            AddToCurrentSectionIfSet(item);
            return item;
        }

        public virtual ParametersSectionItemNameValueReportType CreateNamedItem(string name, object value)
        {
            var item = new ParametersSectionItemNameValueReportType()
                           {
                               Name = name,
                               Value = value
                           };

            AddToCurrentSectionIfSet(item);
            return item;
        }

        public virtual ParametersSectionItemNameUnitValueReportType CreateItem(string name, object value)
        {
            return CreateItem(name, string.Empty, value);
        }

        public virtual ParametersSectionItemNameUnitValueReportType CreateItem(string name, object units, object value)
        {
            return CreateItem(name, units, value, null);
        }

        public virtual ParametersSectionItemNameUnitValueReportType CreateItem(string name, object units, object value, Func<object, object> minimum)
        {
            if (minimum != null)
            {
                // The minimum function runs before formatting, so passing ZeroOrMore turns a 0
                // value into "Not entered".
                value = minimum(value);
            }

            var item = new ParametersSectionItemNameUnitValueReportType()
                           {
                               Name = name,
                               Units = Format(units),
                               Value = Format(value)
                           };

            AddToCurrentSectionIfSet(item);
            return item;
        }

        void AddToCurrentSectionIfSet(ParametersSectionItemReportType item)
        {
            if (CurrentSection != null)
            {
                CurrentSection.Add(item);
            }
        }

        object Format(object value)
        {
            // Null becomes an empty string. Enums become their attribute description through the
            // virtual GetXmlEnumAttributeValue, and every other value passes through unchanged.
            if (value == null)
            {
                return string.Empty;
            }

            if (value.GetType().IsEnum)
            {
                return GetXmlEnumAttributeValue(value);
            }

            return value;
        }
    }
}
