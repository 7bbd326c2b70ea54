/*
 * Builds the stock reconciliation report for a dairy enterprise described by monthly stock
 * records. CreateParameterReport opens a titled section and then adds three parts in order. First
 * comes the production section, with one calving-times section for each lactating stock class.
 * Next is a stock numbers subsection with one mob entry per record. Last, if the farm has a dairy
 * replacement enterprise with records, a matching subsection is added for it. The section returned
 * is the one opened first; the helpers add their parts through the base builder.
 */
using System.Linq;

namespace TalbeVio.Enterprise.Dairy
{
    using Schema;
    using Reports;
    using Farm;

    internal class DairyMetabolicReconciliationParameterReport : MetabolicRequirementsReconciliationParameterReport<DairyEnterprise>
    {
        public DairyMetabolicReconciliationParameterReport(FarmManagement farmManager, DairyEnterprise enterprise)
            : base(farmManager, enterprise)
        {
        }

        public override ParametersSectionReportType CreateParameterReport()
        {
            ParametersSectionReportType container = NewSection(string.Format("Stock reconciliation - {0}", Enterprise));
            // The order of these three calls sets the order of the parts in the report.
            CreateStockProduction();
            CreateStockNumbers();
            CreateDairyReplacementsReport();

            return container;
        }

        override protected void CreateStockNumbers()
        {
            ParameterReportBuilder container = NewSubSection("Stock numbers");
            DairyEnterpriseType ent = Enterprise.UnderlyingType as DairyEnterpriseType;
            ParametersSectionItemStockReconciliationReportType piece = new ParametersSectionItemStockReconciliationReportType();
            container.CurrentSection.Add(piece);

            StockReconciliationMobReportType report;

            // Each monthly stock record becomes one mob entry built with its breed; an empty list
            // leaves the reconciliation item with no mobs.
            foreach (var stock in ent.ListOfMonthlyStockRecs)
            {
                report = NewInstanceOfMobReport(stock, stock.Breed);
                piece.Mobs.Add(report);
            }
        }


        override protected void CreateStockProduction()
        {
            DairyParameterReportSection builder = new DairyParameterReportSection();
            ParametersSectionReportType container = builder.CreateProductionReportSection(Enterprise);
            AddSection(container);

            DairyEnterpriseType ent = Enterprise.UnderlyingType as DairyEnterpriseType;

            foreach (var stock in ent.ListOfMonthlyStockRecs)
            {
                // Only lactating classes get a calving-times section. Each is wrapped in a
                // one-item list and built with true as the second argument, unlike the basic RSU
                // report, which passes false.
                if (stock.ReproStatus == ReproStatusEnum.Lactating)
                {
                    var list = new System.Collections.Generic.List<CalvingTimesType> { stock.CalvingTimes };
                    ParametersSectionReportType section = new DairyParameterReportSection().CreateCalvingTimesSection(list, true);
                    container.Add(section);
                }
            }
        }

        private void CreateDairyReplacementsReport()
        {
            // SingleOrDefault gives null when the farm has no replacement enterprise and throws
            // when it has more than one.
            var repEnt = FarmManager.Enterprises.OfType<DairyReplacementEnterprise>().SingleOrDefault();

            if (repEnt == null)
            {
                return;
            }

            DairyReplacementEnterpriseType ent = repEnt.UnderlyingType as DairyReplacementEnterpriseType;

            // The replacement subsection is added only when the replacement enterprise has at
            // least one monthly stock record.
            if (ent.ListOfMonthlyStockRecs.Any())
            {

                ParameterReportBuilder container = NewSubSection(string.Format("Stock numbers - {0}", repEnt));
                ParametersSectionItemStockReconciliationReportType piece = new ParametersSectionItemStockReconciliationReportType();
                container.CurrentSection.Add(piece);

                StockReconciliationMobReportType report;

                foreach (var stock in ent.ListOfMonthlyStockRecs)
                {
                    report = NewInstanceOfMobReport(stock, stock.Breed);
                    piece.Mobs.Add(report);
                }
            }

        }

    }
}
