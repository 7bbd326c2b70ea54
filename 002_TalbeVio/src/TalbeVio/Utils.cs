/*
 * Provides shared helpers: a cached enum display-name lookup, a near-zero test, and parsers for
 * comma-separated bool, double, int and month lists. It also converts day-of-year numbers, which
 * may run into later years, to a month or a day in that month. It adds checked int or name to enum
 * conversion and six-place rounding. The four CSV parsers strip surrounding single quotes and
 * split through SpecialSplit30.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorrora.Lib.Primitive;
using Lorrora.Lib.Primitive.Attributes;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Generic;

namespace TalbeVio
{
    internal static class Utils
    {
        /// <summary>
        /// This is built on the first call and then reused for every later lookup.
        /// </summary>
        static ObjectDescription _attributeDecorator = null;

        public static string GetEnumAttributeDescription(object record)
        {
            if (_attributeDecorator == null)
            {
                var enumDecorator = new AttributeEnumDescriptor { UseToStringOnNull = true };
                // The Description attribute is registered before the XmlEnum name.
                enumDecorator.AddAttributePriority<System.ComponentModel.DescriptionAttribute>("Description", typeof(string));
                enumDecorator.AddAttributePriority<System.Xml.Serialization.XmlEnumAttribute>("Name", typeof(string));
                _attributeDecorator = new ObjectDescription(enumDecorator);
            }

            return _attributeDecorator.GetDisplayName(record);
        }

        public static string GetEnumAttributeDescription(this Enum record)
        {
            return GetEnumAttributeDescription((object)record);
        }

        /// <summary>
        /// Values within 1e-07 of zero count as zero, so 5e-08 is zero and 2e-07 is not.
        /// </summary>
        public static bool IsZero(this double tempReal)
        {
            return tempReal.AlmostEquals(0, 1e-07);
        }

        public static bool IsNotZero(double tempReal)
        {
            return IsZero(tempReal) == false;
        }

        /// <summary>
        /// Only an entry of exactly "-1" is true, so "'-1,0,-1'" gives true, false, true. Empty
        /// input gives an empty list.
        /// </summary>
        public static List<bool> CSVToBoolList(string s)
        {
            List<bool> returnValue = new List<bool>();

            if (!string.IsNullOrEmpty(s))
            {
                s = s.Trim('\'');
                List<string> bits = SpecialSplit30(s);
                foreach (string bit in bits)
                {
                    bool k = bit.Equals("-1");
                    returnValue.Add(k);
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Unlike the other parsers, empty input gives null. An entry TryParse rejects still adds
        /// 0, so "1.5,x" gives 1.5, 0.
        /// </summary>
        public static List<double> CSVToDoubleList(string s)
        {
            List<double> returnValue = new List<double>();

            if (!string.IsNullOrEmpty(s))
            {
                s = s.Trim('\'');
                List<string> bits = SpecialSplit30(s);
                foreach (string bit in bits)
                {
                    double k;
                    double.TryParse(bit, out k);
                    returnValue.Add(k);
                }
            }
            else
            {
                returnValue = null;
            }

            return returnValue;
        }

        /// <summary>
        /// Entries that fail to parse become 0, including blanks from ",,", so "3,,4" gives 3, 0,
        /// 4.
        /// </summary>
        public static List<int> CSVToIntList(string s)
        {
            List<int> returnValue = new List<int>();

            if (!string.IsNullOrEmpty(s))
            {
                s = s.Trim('\'');
                List<string> bits = SpecialSplit30(s);
                foreach (string bit in bits)
                {
                    int k;
                    int.TryParse(bit, out k);
                    returnValue.Add(k);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Each entry's 1-based position becomes the month value when the entry is "-1". For
        /// example, "0,-1,0,-1" gives the MonthEnum values 2 and 4. An all-"0" string gives an
        /// empty list.
        /// </summary>
        public static List<MonthEnum> CSVToMonthEnumList(string s)
        {
            List<MonthEnum> returnValue = new List<MonthEnum>();

            if (!string.IsNullOrEmpty(s))
            {
                s = s.Trim('\'');
                List<string> bits = SpecialSplit30(s);
                // Month enums should be sequential unlike the other CSV arguments
                int i = 1;
                // check that at least one of the elements is not '0'
                if (bits.Where(p => p != "0").Count() > 0)
                {
                    foreach (string bit in bits)
                    {
                        if (bit == "-1")
                        {
                            MonthEnum k = (MonthEnum)i;
                            returnValue.Add(k);
                        }
                        i++;
                    }
                }
            }

            return returnValue;
        }

        /// <summary>
        /// The MetabolicDemand and FeedingSystem files use a weird shorthand
        /// of represent a "JDATE" so this is to convert the shorthand to the
        /// actual day in month
        /// </summary>
        /// <param name="jdate"></param>
        /// <returns></returns>
        public static int GetDayInMonth(int jdate)
        {
            // Days past 366 are folded back by 365, so 400 becomes 35.
            var jdateConv = 0;
            // Handle 2 year jdates here
            if (jdate > 366)
                jdateConv = jdate - 365;
            else
                jdateConv = jdate;

            var dayInMonth = 0;
            bool isDone = false;
            // Find out what month number this x'th day of the year is in e.g. jdate = 40, then month = 2
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                // December doesn't have an end month (and we need to handle the end of year too)
                if (month == MonthEnum.December)
                {
                    // December counts back from day 366: jdateConv 366 gives the last day of
                    // December.
                    dayInMonth = month.DaysInMonth() - (366 - jdateConv);
                    isDone = true;
                }
                else if( DataConstants.MonthStartDays[month + 1] > jdateConv)
                {
                    // The day is the month length minus the days left before the next month
                    // starts. The result is then clamped to 1 through the month length.
                    dayInMonth = month.DaysInMonth() - (DataConstants.MonthStartDays[month + 1] - jdateConv);
                    isDone = true;
                }

                if (isDone)
                {
                    if (dayInMonth < 1)
                        dayInMonth = 1;
                    else if (dayInMonth > month.DaysInMonth())
                        dayInMonth = month.DaysInMonth();

                    break;
                }
            }

            return dayInMonth;
        }

        public static T GetEnum<T>(int number)
        {
            // Only defined numeric values pass; any other number throws ArgumentException.
            if (Enum.IsDefined(typeof(T), number))
                return (T)Enum.ToObject(typeof(T), number);

            throw new ArgumentException(typeof(T).ToString() + "does not contain a value member = " + number);
        }

        public static T GetEnum<T>(string name)
        {
            // The name must match a defined member exactly, since IsDefined on a string is
            // case-sensitive.
            if (Enum.IsDefined(typeof(T), name))
                return (T)Enum.Parse(typeof(T), name);

            throw new ArgumentException(typeof(T).ToString() + "does not contain a value member = " + name);
        }

        /// <summary>
        /// The MetabolicDemand and FeedingSystem files use a weird shorthand
        /// of represent a "JDATE" so this is to convert the shorthand to the
        /// actual month
        /// </summary>
        /// <param name="jdate"></param>
        /// <returns></returns>
        public static MonthEnum GetMonth(int jdate)
        {
            // Above 730 the offset is 730, but from 367 to 730 it is 365. Example: 731 becomes 1,
            // and 400 becomes 35.
            var jdateConv = 0;
            // Handle 2 year jdates here
            if (jdate > 730)
                jdateConv = jdate - 730;

            else if (jdate > 366)
                jdateConv = jdate - 365;
            else
                jdateConv = jdate;

            // This default is returned when jdateConv fits no month range, such as a value before
            // the first month's start day.
            var month = default(MonthEnum);
            foreach (var curMonth in MonthEnumEnumerator.GetValues())
            {
                // December doesn't have an end month
                if (curMonth == MonthEnum.December)
                {
                    if (jdateConv >= DataConstants.MonthStartDays[curMonth] && jdateConv < 367)
                    {
                        month = MonthEnum.December;
                        break;
                    }
                }
                else
                {
                    if (jdateConv >= DataConstants.MonthStartDays[curMonth] &&
                        jdateConv < DataConstants.MonthStartDays[curMonth + 1])
                    {
                        month = curMonth;
                        break;
                    }
                }
            }

            return month;
        }

        public static List<string> SpecialSplit30(String s)
        {
            if (!string.IsNullOrEmpty(s))
            {
                // Empty entries are kept, so "1,,2" gives "1", "", "2". Spaces around each entry
                // are removed.
                string[] parts = s.Split(',');
                return new List<string>(parts.Select(part => part.Trim()));
            }

            return new List<string>();
        }

        public static double SpecialDelphiRound(double value)
        {
            // using the rounding method of delphi
            return value.Round(6);
        }
    }
}
