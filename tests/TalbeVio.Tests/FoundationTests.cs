/*
 * Checks the month calendar and the nutrient arithmetic that monthly budgets rest on: which months
 * come out and in what order, how many days each has, how ranges wrap past December, and how
 * CompositeNutrient values are built, added, scaled and divided in place. Each test builds its own
 * values, so no state carries from one test to another.
 */
using System;
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using Xunit;

namespace TalbeVio.Tests
{
    /// <summary>
    /// The calendar the monthly budgets are walked with, and the nutrient arithmetic they add up.
    /// </summary>
    public class FoundationTests
    {
        [Fact]
        public void MonthWalkRunsJanuaryToDecemberOverA365DayYear()
        {
            MonthEnum[] months = MonthEnumEnumerator.GetValues();

            // GetValues must give exactly the twelve months, numbered 1 to 12, with Undefined left
            // out.
            Assert.Equal(Enumerable.Range(1, 12).Select(i => (MonthEnum)i).ToList(), months.ToList());
            // February is held at 28 days, so the walk always covers 365 days.
            Assert.Equal(365, months.Sum(month => CalendarHelper.DaysInMonth(month)));
            // Undefined counts as zero days, so it could never add to the 365-day total.
            Assert.Equal(0, CalendarHelper.DaysInMonth(MonthEnum.Undefined));
            // Take(11) stops before December, where the chain of month start days ends.
            foreach (MonthEnum month in months.Take(11))
            {
                // A month's start day plus its length must give the next month's start day; for
                // example, January's start plus 31 is February's start.
                Assert.Equal(DataConstants.MonthStartDays[month.Next()], DataConstants.MonthStartDays[month] + month.DaysInMonth());
            }
        }

        [Fact]
        public void MonthOrderFromAStartMonthWrapsPastDecember()
        {
            // From July the range runs a full twelve months and wraps after December back round to
            // June.
            Assert.Equal(new[] { MonthEnum.July, MonthEnum.August, MonthEnum.September, MonthEnum.October, MonthEnum.November, MonthEnum.December,
                                 MonthEnum.January, MonthEnum.February, MonthEnum.March, MonthEnum.April, MonthEnum.May, MonthEnum.June }.ToList(),
                         MonthEnumEnumerator.GetInRange(MonthEnum.July).ToList());
            // Both ends are included, so November to February gives four months.
            Assert.Equal(new[] { MonthEnum.November, MonthEnum.December, MonthEnum.January, MonthEnum.February }.ToList(),
                         MonthEnum.November.GetInRange(MonthEnum.February).ToList());
            // Counting three from November gives December, then January, then February.
            Assert.Equal(MonthEnum.February, MonthEnum.November.Add(3));
            // 40 days from January run into February; 62 days from July end with August.
            Assert.Equal(2, CalendarHelper.GetNumberOfMonths(MonthEnum.January, 40));
            Assert.Equal(2, CalendarHelper.GetNumberOfMonths(MonthEnum.July, 62));
        }
        [Fact]
        public void CompositeNutrientIsCreatedInTheDeclaredNutrientOrder()
        {
            // Animal body content as the enterprises give it: N, P, K, S, Ca, Mg, Na, H.
            CompositeNutrient animal = CompositeNutrient.Create(3.26, 0.8, 0.22, 0.39, 1.64, 0.04, 0.09, 0.5);

            // Values come back in NutrientEnum declaration order, so each argument of Create maps
            // by position to one nutrient.
            Assert.Equal(new[] { 3.26, 0.8, 0.22, 0.39, 1.64, 0.04, 0.09, 0.5 }.ToList(),
                         Enum.GetValues(typeof(NutrientEnum)).Cast<NutrientEnum>().Select(n => animal[n].Value).ToList());
            // With only seven values, H is the eighth nutrient and stays at zero.
            Assert.Equal(0, CompositeNutrient.Create(new double[] { 1, 1, 1, 1, 1, 1, 1 })[NutrientEnum.H].Value);
            // A call with three values throws rather than padding the missing nutrients with
            // zeros.
            Assert.Throws<NotImplementedException>(() => CompositeNutrient.Create(1, 2, 3));
        }

        [Fact]
        public void CompositeNutrientArithmeticAddsScalesAndDividesEveryNutrient()
        {
            var budget = new CompositeNutrient();
            // Worked through: adding at half weight gives N 5, P 1, K 2, S 0.5 and the rest 0.
            // Subtracting 1 from every nutrient then gives N 4, P 0, K 1, S -0.5 and Ca, Mg, Na, H
            // -1 each, which sums to 0.5.
            budget.PlusEquals(CompositeNutrient.Create(10, 2, 4, 1, 0, 0, 0, 0), 0.5);
            budget.MinusEquals(new CompositeNutrient(1.0));
            // The operator returns a new value, so budget keeps N at 4 after it.
            CompositeNutrient doubled = budget * 2;

            Assert.Equal(4, budget[NutrientEnum.N].Value);
            Assert.Equal(-1, budget[NutrientEnum.Na].Value);
            Assert.Equal(0.5, budget.Sum(), 10);
            Assert.Equal(8, doubled[NutrientEnum.N].Value);

            // Dividing by zero leaves the values as they are.
            Assert.Equal(4, budget.DivideEquals(0)[NutrientEnum.N].Value);
            // Halving takes the sum from 0.5 to 0.25 and N from 4 to 2.
            Assert.Equal(0.25, budget.DivideEquals(2).Sum(), 10);
            // Zeroing a clone leaves budget itself as it was.
            budget.Clone().Zero();
            Assert.Equal(2, budget[NutrientEnum.N].Value);
        }

        [Fact]
        public void MonthlyValuesMultipliedByZeroBecomeZero()
        {
            var monthly = new MonthDataDouble(2.0);
            // Every month holds 2.0 here, so times zero any month reads 0.
            Assert.Equal(0, monthly.Multiply(0)[MonthEnum.March]);
        }
    }
}
