/*
 * Fills the deer stock-reconciliation report. The base class opens the section and calls
 * production before stock numbers, and both steps read the enterprise's underlying deer schema
 * record. Production lists fawning and replacement percentages, mean fawning and weaning dates,
 * weaning weight and yearly velvet and antler yields. Stock numbers holds one mob report per
 * monthly stock record, each labelled with that record's own breed.
 */
namespace TalbeVio.Enterprise.Deer
{
	using TalbeVio.Farm;
	using TalbeVio.Reports;
	using TalbeVio.Schema;

	internal class DeerMetabolicReconciliationParameterReport : MetabolicRequirementsReconciliationParameterReport<DeerEnterprise>
	{
		public DeerMetabolicReconciliationParameterReport(FarmManagement farmManager, DeerEnterprise enterprise) : base(farmManager, enterprise) { }

		protected override void CreateStockNumbers()
		{
			ParameterReportBuilder stockNumbers = this.NewSubSection("Stock numbers");
			DeerEnterpriseType deerEnterprise = this.Enterprise.UnderlyingType as DeerEnterpriseType;
			ParametersSectionItemStockReconciliationReportType numbers_monthly = new ParametersSectionItemStockReconciliationReportType();
			// The item is added to the section before it is filled, so an empty stock list still
			// leaves one reconciliation item with no mobs.
			stockNumbers.CurrentSection.Add(numbers_monthly);
			foreach (var monthlyStock in deerEnterprise.ListOfMonthlyStockRecs)
			{
				StockReconciliationMobReportType mob = this.NewInstanceOfMobReport(monthlyStock, monthlyStock.Breed);
				numbers_monthly.Mobs.Add(mob);
			}
		}

		protected override void CreateStockProduction()
		{
			ParameterReportBuilder stockProduction = this.NewSubSection("Stock production");
			DeerEnterpriseType deerEnterprise = this.Enterprise.UnderlyingType as DeerEnterpriseType;
			stockProduction.CreateItem("Fawning percentage", "%", deerEnterprise.ParturitionPercentage, ZeroOrMore);
			stockProduction.CreateItem("Percent replacements", "%", deerEnterprise.ReplacementRate, ZeroOrMore);
			// An undefined month means the date was not entered, so the text replaces the
			// day-month pair; for example, day 15 with month Undefined shows Not entered.
			if (deerEnterprise.ParturitionMonth != MonthEnum.Undefined)
				stockProduction.CreateItem("Mean fawning date", string.Format("{0} {1}", deerEnterprise.ParturitionDay, deerEnterprise.ParturitionMonth));
			else
				stockProduction.CreateItem("Mean fawning date", "Not entered");
			if (deerEnterprise.WeaningMonth != MonthEnum.Undefined)
				stockProduction.CreateItem("Mean weaning date", string.Format("{0} {1}", deerEnterprise.WeaningDay, deerEnterprise.WeaningMonth));
			else
				stockProduction.CreateItem("Mean weaning date", "Not entered");
			// ZeroOrMore is passed with each numeric item here, while the two dates go in as plain
			// text.
			stockProduction.CreateItem("Weaning weight", "kg", deerEnterprise.WeaningWeight_kg, ZeroOrMore);
			stockProduction.CreateItem("Velvet production", ReportUnitEnum.KgYr, deerEnterprise.AnnualVelvetYield_kg, ZeroOrMore);
			stockProduction.CreateItem("Antler production", ReportUnitEnum.KgYr, deerEnterprise.AnnualAntlerYield_kg, ZeroOrMore);
		}
	}
}
