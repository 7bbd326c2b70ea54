using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Stock reconciliation helpers shared by the per-species reconciliation models: birth,
    /// weaning and lactation days, replacement rate, monthly mob numbers and the numbers grazed
    /// off farm. Days are days of the year (1 to 365).
    /// </summary>
    internal class MetabolicRequirementsReconciliation<T> where T : LivestockEnterpriseType
    {
        private T _data;

        public MetabolicRequirementsReconciliation(T data)
        {
            _data = data;
        }

        /// <summary>
        /// Sums, over the mobs the predicate accepts, the largest monthly number of each mob.
        /// </summary>
        public int SumMaximumNumbersOverMobs(List<StockClassType> mobs, Predicate<StockClassType> canGetMaxFromMob)
        {
            return mobs
                .Where(p => canGetMaxFromMob(p) && p.ListOfMonthNumbers.Count > 0)
                .Sum(p => p.ListOfMonthNumbers.Max(n => n.Number));
        }

        /// <summary>
        /// Replacement rate as a fraction, e.g. 22 percent gives 0.22; the enterprise default is
        /// used when no rate is entered.
        /// </summary>
        public double GetReplacementRate()
        {
            return _data.GetPercentageOfReplacements() / 100.0;
        }

        /// <summary>
        /// Breeding females expected on farm but missing from the stock numbers are grazed off
        /// farm for that month.
        /// </summary>
        public MonthData<int> GetGrazingOffNumbers(MonthData<int> stockNumbers, MonthData<int> expectedFemaleMatureNumbers)
        {
            MonthData<int> result = new MonthData<int>();

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                result[month] = Math.Max(0, expectedFemaleMatureNumbers[month] - stockNumbers[month]);
            }

            return result;
        }

        /// <summary>
        /// Month of year (1 to 12) of the last month, from July to June, that has animals; 0
        /// when the mob has none.
        /// </summary>
        public int GetEndMonth(StockClassType stockClass)
        {
            int endMonth = 0;

            foreach (MonthEnum month in MonthEnumEnumerator.GetInRange(MonthEnum.July, MonthEnum.June))
            {
                if (stockClass.ListOfMonthNumbers.Any(p => p.Month == month && p.Number > 0))
                {
                    endMonth = (int)month;
                }
            }

            return endMonth;
        }

        public MonthData<int> GetMonthlyNumbers(StockClassType stockClass)
        {
            MonthData<int> result = new MonthData<int>();

            foreach (MonthNumbersType item in stockClass.ListOfMonthNumbers)
            {
                result[item.Month] += item.Number;
            }

            return result;
        }

        /// <summary>
        /// Day of year of the mean birth date; without a month the enterprise default is used.
        /// </summary>
        public int GetBirthDayOfYear(MonthEnum month, int day)
        {
            if (month == MonthEnum.Undefined)
            {
                return _data.DefaultBirthDayOfYear;
            }

            return DataConstants.MonthStartDays[month] + day;
        }

        /// <summary>
        /// Day of year of the mean weaning date; without a month weaning follows birth by the
        /// enterprise's default lactation length, wrapping into the next year.
        /// </summary>
        public int GetWeaningDayOfYear(int birthDay, int day, MonthEnum month)
        {
            if (month != MonthEnum.Undefined)
            {
                return DataConstants.MonthStartDays[month] + day;
            }

            int weaningDay = birthDay + _data.DefaultLatactionLength;
            if (weaningDay > DataConstants.DaysInYear)
            {
                weaningDay -= DataConstants.DaysInYear;
            }

            return weaningDay;
        }

        /// <summary>
        /// Days from birth to weaning; a weaning day before the birth day falls in the next year.
        /// </summary>
        public int GetLatactionLength(int birthDayOfYear, int weaningDayOfYear)
        {
            if (weaningDayOfYear >= birthDayOfYear)
            {
                return weaningDayOfYear - birthDayOfYear;
            }

            return DataConstants.DaysInYear - birthDayOfYear + weaningDayOfYear;
        }
    }
}
