using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;


namespace TalbeVio.Nutrients
{
    /// <summary>
    /// Phosphorus analyses kept per year index and per month; years are keyed 0 to Years - 1.
    /// </summary>
    class NutrientPAnalysisMonth
    {
		private int _years = 1;

		public int Years
		{
			get { return _years; }
		}

		private Dictionary<int, Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisPAnalysis>> _data = new Dictionary<int, Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisPAnalysis>>();
		/// <summary>
		/// The single-argument Get reads year BASE_YEAR, which must be one of the keys from 0 to
		/// Years - 1 or the lookup throws.
		/// </summary>
		private int _baseYear = YearData.BASE_YEAR;

		public NutrientPAnalysisMonth()
			: this(1)
		{
		}

		public NutrientPAnalysisMonth(int numberOfYears)
		{
			_years = numberOfYears;
			for (int oneYear = 0; oneYear < numberOfYears; oneYear++)
			{
				_data.Add(oneYear, new Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisPAnalysis>());
				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					_data[oneYear].Add(month, new NutrientProductTypeNutrientAnalysisPAnalysis());
				}
			}
		}

		public double Sum()
		{
			// Adds every month of every year using each analysis's own Sum.
			return _data.Sum(p => p.Value.Sum(ps => ps.Value.Sum()));
		}

		public NutrientPAnalysisMonth Clone()
		{
			return Clone(1);
		}

		public NutrientProductTypeNutrientAnalysisPAnalysis Get(MonthEnum month)
		{
			return Get(_baseYear, month);
		}

		public NutrientProductTypeNutrientAnalysisPAnalysis Get(int year, MonthEnum month)
		{
			return _data[year][month];
		}

		/// <summary>
		/// Only the four P concentrations are copied, each scaled; any other field of the analysis
		/// stays at its default.
		/// </summary>
		public NutrientPAnalysisMonth Clone(double multiplicationFactor)
		{
			NutrientPAnalysisMonth retData = new NutrientPAnalysisMonth(this.Years);
			foreach (var years in _data)
			{
				foreach (var months in years.Value)
				{
					var com = retData.Get(years.Key, months.Key);
					com.P_DAP_Conc = months.Value.P_DAP_Conc * multiplicationFactor;
					com.P_Other_Conc = months.Value.P_Other_Conc * multiplicationFactor;
					com.P_Rock_Conc = months.Value.P_Rock_Conc * multiplicationFactor;
					com.P_Super_Conc = months.Value.P_Super_Conc * multiplicationFactor;
				}
			}
			return retData;
		}

		public double Get(MonthEnum month, NutrientPTypeEnum pType)
		{
			// Types not listed in the switch return 0.
			double returnValue = 0;
			switch (pType)
			{
				case NutrientPTypeEnum.Super:
					returnValue = Get(month).P_Super_Conc;
					break;
				case NutrientPTypeEnum.DAP:
					returnValue = Get(month).P_DAP_Conc;
					break;
				case NutrientPTypeEnum.Rock:
					returnValue = Get(month).P_Rock_Conc;
					break;
				case NutrientPTypeEnum.OtherP:
					returnValue = Get(month).P_Other_Conc;
					break;
			}
			return returnValue;
		}
	}
}
