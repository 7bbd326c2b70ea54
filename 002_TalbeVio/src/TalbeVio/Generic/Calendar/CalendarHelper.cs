/*
 * Converts a span of days starting in a given month into a count of months, consuming each month's
 * day length in turn.
 */
using TalbeVio.Schema;

namespace TalbeVio.Generic.Calendar
{
	internal static class CalendarHelper
	{
		public const int MONTHS_IN_YEAR = 12;

		public static int DaysInMonth(MonthEnum month)
		{
			return MonthEnumEnumerator.DaysInMonth(month);
		}

		public static int GetNumberOfMonths(MonthEnum startMonth, int days)
		{
			int result = 0;
			foreach (var item in MonthEnumEnumerator.GetInRange(startMonth))
			{
				result++;
				days -= DaysInMonth(item);

				// A month is counted before the check, so zero days gives 1, and 45 days from a
				// 31-day month followed by a 30-day month gives 2.
				if (days <= 0)
					break;
			}

			return result;
		}
	}
}
