/*
 * Fixed calendar values for a 365-day year: each month's starting and middle day of the year, plus
 * one sheep methane intake constant.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Generic
{
    internal class DataConstants
    {
        public static int DaysInYear
        {
            get
            {
                return 365;
            }
        }

        public DataConstants()
        {
        }

        /// <summary>
        /// Day-of-year values that assume February has 28 days.
        /// </summary>
        public static MonthData<int> MonthStartDays = new MonthData<int>(new[] { 1, 32, 60, 91, 121, 152, 182, 213, 244, 274, 305, 335 });

        public static MonthData<int> MonthMiddays = new MonthData<int>(new[] { 15, 46, 74, 105, 135, 166, 196, 227, 258, 288, 319, 349 });

        public static double YoungSheepMethaneDMI = 16.8;
    }
}
