/*
 * Provides month helpers on MonthEnum, assuming January to December cast to and from 1 to 12 and
 * that Undefined falls outside that range. The value arrays are filled on first use and then
 * cached in static fields. Next, Previous, Add, Subtract and GetInRange wrap around the year end.
 * The day helpers rely on DaysInMonth, which uses the current year but always treats February as
 * having 28 days.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
   public static class MonthEnumEnumerator
   {
      static bool _created = false;

      static MonthEnum[] _result = new MonthEnum[12];

      /// <summary>
      /// Returns the same shared array on every call, so any caller that changes an element changes
      /// what later callers see.
      /// </summary>
      public static MonthEnum[] GetValues()
      {
         if (!_created)
         {
            for (int i = 1; i <= 12; i++)
            {
               // Stores month i at index i - 1, so January is at index 0 and December at index 11.
               _result.SetValue((MonthEnum)i, i - 1);
            }

            _created = true;
         }

         return _result;
      }

      static bool reversed_created = false;

      static MonthEnum[] _reversed = new MonthEnum[12];

      public static MonthEnum[] GetValuesReversed()
      {
         if (!reversed_created)
         {
            for (int i = 1; i <= 12; i++)
            {
               // Fills the array in reverse, putting December at index 0 and January at index 11.
               _reversed.SetValue((MonthEnum)i, 12 - i);
            }
         }

         return _reversed;
      }

      /// <summary>
      /// If start is after end, the range wraps: November to February gives November, December,
      /// January, February. Equal months give one month.
      /// </summary>
      public static IEnumerable<MonthEnum> GetInRange(this MonthEnum start, MonthEnum end)
      {
         List<MonthEnum> result = new List<MonthEnum>();

         if (start <= end)
         {
            for (MonthEnum i = start; i <= end; i++)
            {
               result.Add(i);
            }
         }
         else
         {
            for (MonthEnum i = start; i <= MonthEnum.December; i++)
            {
               result.Add(i);
            }
            for (MonthEnum i = MonthEnum.January; i <= end; i++)
            {
               result.Add(i);
            }
         }

         return result;
      }

      public static IEnumerable<MonthEnum> GetInRange(MonthEnum start)
      {
         // Ending at the month before start gives a full year, so March yields March through
         // February, twelve months.
         return GetInRange(start, start.Previous());
      }

      #region Methods

      /// <summary>
      /// Gets the days in month.
      /// </summary>
      /// <param name="month">The month.</param>
      public static int DaysInMonth(this MonthEnum month)
      {
         int days = 0;

         if (month != MonthEnum.Undefined)
         {
            DateTime dt = DateTime.Now;
            // Uses the current year for the month length, then the leap-year adjustment below
            // brings February back to 28, so February always gives 28. Undefined gives 0.
            days = DateTime.DaysInMonth(dt.Year, Convert.ToInt32(month));
            if (DateTime.IsLeapYear(DateTime.Now.Year) && month == MonthEnum.February)
            {
               days -= 1;
            }
         }

         return days;
      }

      public static bool DayIsValid(this MonthEnum month, int dayOfMonth)
      {
         if (dayOfMonth <= 0 || month == MonthEnum.Undefined)
         {
            return false;
         }

         int days = DaysInMonth(month);

         // As a result, February 29 is always invalid and any day in Undefined is rejected.
         return (dayOfMonth <= days) && dayOfMonth > 0;
      }

      public static bool DayIsNotValid(this MonthEnum month, int dayOfMonth)
      {
         return !DayIsValid(month, dayOfMonth);
      }

      public static MonthEnum Next(this MonthEnum month)
      {
         return month == MonthEnum.December ? MonthEnum.January : (month + 1);
      }

      public static MonthEnum Previous(this MonthEnum month)
      {
         return month == MonthEnum.January ? MonthEnum.December : (month - 1);
      }

      /// <summary>
      /// Months from.
      /// </summary>
      /// <param name="month">The month.</param>
      /// <param name="months">The months.</param>
      public static MonthEnum Subtract(this MonthEnum month, int months)
      {
         MonthEnum newMonth = month;

         // Steps back one month at a time with wrap-around, so March minus 3 is December. A zero
         // or negative count returns the month unchanged.
         while (months-- > 0)
         {
            newMonth = newMonth.Previous();
         }

         return newMonth;
      }

      /// <summary>
      /// Months from.
      /// </summary>
      /// <param name="month">The month.</param>
      /// <param name="months">The months.</param>
      public static MonthEnum Add(this MonthEnum month, int months)
      {
         MonthEnum newMonth = month;

         // Steps forward one month at a time with wrap-around, so January plus 14 is March.
         while (months-- > 0)
         {
            newMonth = newMonth.Next();
         }

         return newMonth;
      }

      #endregion
   }
}
