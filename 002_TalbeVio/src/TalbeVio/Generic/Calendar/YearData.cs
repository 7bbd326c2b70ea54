using System;
using System.Collections.Generic;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Generic.Calendar
{
	/// <summary>
	/// Dictionary of multi year MonthData.
	/// </summary>
	class YearData : Dictionary<int, MonthDataDouble>
	{
		/// <summary>
		/// The first year located in the persisted data.
		/// </summary>
		public static int BASE_YEAR = 0;

		/// <summary>
		/// Stores the number of years stored in this datastore.
		/// </summary>
		int _years;
		
		/// <summary>
		/// Get the number of years in this collection.
		/// </summary>
		public int Years
		{
			get { return _years; }
		}

        /// <summary>
        /// Only way is to create an extra dimension of year in this data store.
        /// </summary>
        /// <param name="numberOfYears"></param>
        /// <param name="value"></param>
		public YearData(int numberOfYears, double value)
		{
			// Years are keyed from 0 to numberOfYears - 1 and every month starts at the given
			// value; zero or a negative count leaves the store empty.
			for(int year = 0; year < numberOfYears; year++)
				base.Add(year, new MonthDataDouble(value));

			// Years is fixed here; adding or removing entries through the Dictionary methods does
			// not change it, so Get, Last and Zero still use this count.
			this._years = numberOfYears;
		}

        /// <summary>
        /// Sets all vlaues in the list to a 0.
        /// </summary>
		public void Zero()
		{
			// This relies on the keys running from 0 to Years - 1, as the constructor sets them.
			for(int year = 0; year < Years; year++)
			{
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    this[year][month] = 0;
                }
			}
		}

        /// <summary>
        /// Access to a cell in the matrix based on year and month.
        /// </summary>
        /// <param name="year">Year to retrieve the cell for.</param>
        /// <param name="month">Month to retrieve the cell for.</param>
        /// <returns>Value of the cell at year:month.</returns>
		public double Get(int year, MonthEnum month)
		{
			// Only Get checks the year range; the indexer-based setters throw KeyNotFoundException
			// instead when the key is missing.
			if (year < 0 || year >= this.Years)
				throw new ArgumentOutOfRangeException("Invalid year month range specified");

			// NoEntry has no cell, so it reads as 0 and never reaches the month data.
			if (month == MonthEnum.Undefined)
				return 0;
			
			return this[year][month];
		}

        /// <summary>
        /// Return the value of the first record in the collection.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
		public virtual double First(MonthEnum month)
		{
            return this.Get(0, month);
		}

        /// <summary>
        /// Helper method - get the for a cell in a given month.
        /// </summary>
        /// <param name="year">Row.</param>
        /// <returns>Column.</returns>
		public MonthDataDouble Get(int year)
		{
            // No range check here, so an unknown year throws KeyNotFoundException from the
            // dictionary.
            return base[year];
		}

        /// <summary>
        /// Helper method - get the for a cell in a given month.
        /// </summary>
        /// <returns>Column</returns>
		public MonthDataDouble Get()
		{
			// BASE_YEAR is a public static field that can be changed, and this reads whatever
			// value it holds at the time of the call.
			return Get(BASE_YEAR);
 		}

        /// <summary>
        /// Return the value of the last record in the collection.
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
		public virtual double Last(MonthEnum month)
		{
            // With Years = 2 this reads year 1; with Years = 0 it asks for year -1 and throws.
            return this.Get(this.Years - 1, month);
        }


		/// <summary>
		/// Set the new first value for the selected month.
		/// </summary>
		/// <param name="month">month to update.</param>
		/// <param name="value">New value.</param>
		public virtual void SetFirst( MonthEnum month, double value)
		{
			this[0][month] = value;
		}

		/// <summary>
		/// Set the new last value for the selected month.
		/// </summary>
		/// <param name="month">month to update.</param>
		/// <param name="value">New value.</param>
		public virtual void SetLast(MonthEnum month, double value)
		{
			// Years = 1 makes SetFirst and SetLast write to the same cell.
			this[this.Years - 1][month] = value;
		}


		/// <summary>
		/// Not supported.
		/// </summary>
		/// <param name="month"></param>
		/// <param name="value"></param>
		public virtual void Add(MonthEnum month, double value)
		{
		}
	}


	/// <summary>
	/// Extends the YearData to specificaly handle a crop year.
	/// </summary>
	class CropYearData : YearData
	{
		/// <summary>
		/// Duration in days between the first month of the crop year and the last month of the crop year.
		/// </summary>
        public static int CROP_YEAR_DAYS = 730;

		/// <summary>
		/// Number of years in this crop data cycle.
		/// </summary>
        public static int CROP_YEARS = 2;

        /// <summary>
        /// Retrieves the base year.
        /// </summary>
        public MonthDataDouble Base
		{
			// Same as Get(): the year indexed by BASE_YEAR.
			get { return this[YearData.BASE_YEAR]; }
		}

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public CropYearData() : base(CROP_YEARS, 0.0)
		{
		}
	}

}
