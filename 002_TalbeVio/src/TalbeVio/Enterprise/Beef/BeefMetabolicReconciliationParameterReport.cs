using System;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Farm;

namespace TalbeVio.Enterprise.Beef
{
    /// <summary>
    /// Builds the stock-numbers and stock-production subsections of the beef parameter report.
    /// </summary>
    internal class BeefMetabolicReconciliationParameterReport : MetabolicRequirementsReconciliationParameterReport<BeefEnterprise>
    {
        public BeefMetabolicReconciliationParameterReport(FarmManagement farmManager, BeefEnterprise enterprise)
            : base(farmManager, enterprise)
        {

        }

        protected override void CreateStockNumbers()
        {
            var reconciliation = NewSubSection("Stock numbers");
            var entType = Enterprise.UnderlyingType as BeefEnterpriseType;
            var stockRec = new ParametersSectionItemStockReconciliationReportType();
            reconciliation.CurrentSection.Add(stockRec);
            // Each monthly stock record becomes one mob row, so the report lists mobs in the same
            // order as the enterprise input.
            foreach (var monthStock in entType.ListOfMonthlyStockRecs)
            {
                var mob = NewInstanceOfMobReport(monthStock, monthStock.Breed);
                stockRec.Mobs.Add(mob);
            }
        }

        protected override void CreateStockProduction()
        {
            var section = NewSubSection("Stock production");
            var entType = Enterprise.UnderlyingType as BeefEnterpriseType;
            section.CreateItem(@"Calving percentage", @"%", entType.ParturitionPercentage, ZeroOrMore);
            section.CreateItem(@"Percent replacements", @"%", entType.ReplacementRate, ZeroOrMore);

            // An unset month marks the date as not entered, so the day is not shown on its own.
            if (entType.ParturitionMonth != MonthEnum.NotDefined)
                section.CreateItem(@"Mean calving date", string.Format("{0} {1}", entType.ParturitionDay, entType.ParturitionMonth));
            else
                section.CreateItem(@"Mean calving date", @"Not entered");

            if (entType.WeaningMonth != MonthEnum.NotDefined)
                section.CreateItem(@"Mean weaning date", string.Format("{0} {1}", entType.WeaningDay, entType.WeaningMonth));
            else
                section.CreateItem(@"Mean weaning date", @"Not entered");

            section.CreateItem(@"Weaning weight", @"kg", entType.WeaningWeight_kg, ZeroOrMore);
        }

        /// <summary>
        /// Adds the mated flag to the base mob row, only for breeding females; other classes leave
        /// Mated unset.
        /// </summary>
        protected override StockReconciliationMobReportType NewInstanceOfMobReport(StockClassType stock, Enum breed)
        {
            // This cast is dereferenced only inside the breeding-female branch, so only those
            // records must be BeefMonthlyStockClassType.
            var stockBeef = stock as BeefMonthlyStockClassType;
            var mobReport = base.NewInstanceOfMobReport(stock, breed);
            if (stock.Sex == SexEnum.Female && stock.Breeding)
                mobReport.Mated = GetXmlEnumAttributeValue(stockBeef.Mated ? MatedEnum.Yes : MatedEnum.No);

            return mobReport;
        }
    }
}
