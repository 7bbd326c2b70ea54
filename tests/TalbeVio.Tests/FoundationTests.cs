using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using Xunit;

namespace TalbeVio.Tests
{
    /// <summary>
    /// The calendar the monthly budgets are walked with.
    /// </summary>
    public class FoundationTests
    {
        [Fact]
        public void MonthWalkRunsJanuaryToDecemberOverA365DayYear()
        {
            MonthEnum[] months = MonthEnumEnumerator.GetValues();

            Assert.Equal(Enumerable.Range(1, 12).Select(i => (MonthEnum)i).ToList(), months.ToList());
            // February is held at 28 days, so the walk always covers 365 days.
            Assert.Equal(365, months.Sum(month => CalendarHelper.DaysInMonth(month)));
            Assert.Equal(0, CalendarHelper.DaysInMonth(MonthEnum.Undefined));
            foreach (MonthEnum month in months.Take(11))
            {
                Assert.Equal(DataConstants.MonthStartDays[month.Next()], DataConstants.MonthStartDays[month] + month.DaysInMonth());
            }
        }

        [Fact]
        public void MonthOrderFromAStartMonthWrapsPastDecember()
        {
            Assert.Equal(new[] { MonthEnum.July, MonthEnum.August, MonthEnum.September, MonthEnum.October, MonthEnum.November, MonthEnum.December,
                                 MonthEnum.January, MonthEnum.February, MonthEnum.March, MonthEnum.April, MonthEnum.May, MonthEnum.June }.ToList(),
                         MonthEnumEnumerator.GetInRange(MonthEnum.July).ToList());
            Assert.Equal(new[] { MonthEnum.November, MonthEnum.December, MonthEnum.January, MonthEnum.February }.ToList(),
                         MonthEnum.November.GetInRange(MonthEnum.February).ToList());
            Assert.Equal(MonthEnum.February, MonthEnum.November.Add(3));
            // 40 days from January run into February; 62 days from July end with August.
            Assert.Equal(2, CalendarHelper.GetNumberOfMonths(MonthEnum.January, 40));
            Assert.Equal(2, CalendarHelper.GetNumberOfMonths(MonthEnum.July, 62));
        }
    }
}
