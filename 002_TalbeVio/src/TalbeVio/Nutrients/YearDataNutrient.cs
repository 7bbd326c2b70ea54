/*
 * Maps year indices to monthly nutrient data, filling one empty entry per year and exposing the
 * count and base-year entry.
 */
using System.Collections.Generic;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Nutrients
{
    internal class YearDataNutrient : Dictionary<int, MonthDataNutrient> 
    {
        private int _years;
        public int Years
        {
            get { return _years; }
        }

        public MonthDataNutrient Base
        {
            // Throws KeyNotFoundException unless BASE_YEAR lies within keys 0 to numberOfYears-1.
            get { return this[YearData.BASE_YEAR]; }
        }

        public YearDataNutrient(int numberOfYears)
        {
            for (int i = 0; i < numberOfYears; i++)
            {
                base.Add(i, new MonthDataNutrient());
            }

            _years = numberOfYears;
        }



    }
}
