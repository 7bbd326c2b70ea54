/*
 * Base for the stock-reconciliation parameter reports of one livestock enterprise type.
 * CreateParameterReport opens a titled section and calls the subclass's production step before its
 * stock-numbers step, so production items come first. NewInstanceOfMobReport turns one stock class
 * into a mob report: it copies weights, start age and name, turns enum values into their XML
 * attribute text and copies each month's stock number.
 */
namespace TalbeVio.Enterprise
{
	using System;
	using TalbeVio.Farm;
	using TalbeVio.Reports;
	using TalbeVio.Schema;

	internal abstract class MetabolicRequirementsReconciliationParameterReport<T> : MetabolicRequirementsParameterReport<T>
		where T : LivestockEnterprise
	{
		protected abstract void CreateStockNumbers();

		protected abstract void CreateStockProduction();

		protected MetabolicRequirementsReconciliationParameterReport(FarmManagement farmManager, T enterprise) : base(farmManager, enterprise) { }

		public override ParametersSectionReportType CreateParameterReport()
		{
			ParametersSectionReportType result = this.NewSection(string.Format("Stock reconciliation - {0}", this.Enterprise.ToString()));
			this.CreateStockProduction();
			this.CreateStockNumbers();
			return result;
		}

		protected virtual StockReconciliationMobReportType NewInstanceOfMobReport(StockClassType stock, Enum breed)
		{
			StockReconciliationMobReportType result = new StockReconciliationMobReportType();
			result.Breed = GetXmlEnumAttributeValue(breed);
			result.AgeStart = stock.StartAge_months;
			result.CarcassWeight = stock.CarcassWeight_kg;

			// Class name and mob name both take the stock class name.
			result.ClassName = stock.Name;

			// DataInput is always the grid label and Mated is always empty, whatever the stock
			// class holds.
			result.DataInput = "Using grid";
			result.LiveWeightEnd = stock.EndWeight_kg;
			result.LiveWeightStart = stock.StartWeight_kg;
			result.MaximumWeight = stock.MaxWeight_kg;
			result.MobName = stock.Name;
			result.Source = GetXmlEnumAttributeValue(stock.Source);

			result.Fate = GetXmlEnumAttributeValue(stock.Fate);
			result.Sex = GetXmlEnumAttributeValue(stock.Sex);
			result.Mated = string.Empty;

			// Months are copied in list order, one month entry for each month record.
			foreach (var month in stock.ListOfMonthNumbers)
			{
				result.Months.Add(new MonthValueType() { Month = month.Month, Number = month.Number });
			}
			return result;
		}
	}
}
