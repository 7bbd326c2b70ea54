using TalbeVio.Schema;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Farm.Effluent;
using TalbeVio.Enterprise;
using TalbeVio.Generic.Calendar;
using TalbeVio.Farm;
using TalbeVio.Reports;

namespace TalbeVio.Enterprise.Sheep
{
    class SheepMetabolicReconciliationParameterReport : MetabolicRequirementsReconciliationParameterReport<SheepEnterprise>
    {
        public SheepMetabolicReconciliationParameterReport(FarmManagement farmManager, SheepEnterprise enterprise)
            : base(farmManager, enterprise) { }

        /// <summary>
        /// Adds one mob entry per monthly stock record, in list order, under a single
        /// reconciliation item.
        /// </summary>
        protected override void CreateStockNumbers()
        {
            ParameterReportBuilder parentSection = NewSubSection("Stock numbers");

            // The underlying type must be a SheepEnterpriseType; for any other type the cast
            // yields null and the loop below throws.
            SheepEnterpriseType sheep = Enterprise.UnderlyingType as SheepEnterpriseType;

            ParametersSectionItemStockReconciliationReportType MobItem = new ParametersSectionItemStockReconciliationReportType();
            parentSection.CurrentSection.Add(MobItem);

            StockReconciliationMobReportType MobRec;

            foreach (SheepMonthlyStockClassType stockRec in sheep.ListOfMonthlyStockRecs)
            {
                MobRec = NewInstanceOfMobReport(stockRec, stockRec.Breed);
                MobItem.Mobs.Add(MobRec);
            }
        }

        protected override void CreateStockProduction()
        {
            ParameterReportBuilder parentSection = NewSubSection("Stock production");

            SheepEnterpriseType sheep = Enterprise.UnderlyingType as SheepEnterpriseType;

            parentSection.CreateItem("Fawning percentage", "%", sheep.ParturitionPercentage, ZeroOrMore);
            parentSection.CreateItem("Percent replacements", "%", sheep.ReplacementRate, ZeroOrMore);
            // An undefined month means no date was entered, so the day is ignored and "Not
            // entered" is shown. The weaning date follows the same rule.
            if (sheep.ParturitionMonth != MonthEnum.Undefined)
                parentSection.CreateItem("Mean fawning date", string.Format("{0} {1}",sheep.ParturitionDay,sheep.ParturitionMonth));
            else
                parentSection.CreateItem("Mean fawning date", "Not entered");
            if (sheep.WeaningMonth != MonthEnum.Undefined)
                parentSection.CreateItem("Mean weaning date", string.Format("{0} {1}",sheep.WeaningDay,sheep.WeaningMonth));
            else
                parentSection.CreateItem("Mean weaning date", "Not entered");
            parentSection.CreateItem("Weaning weight", "kg", sheep.WeaningWeight_kg, ZeroOrMore);
            parentSection.CreateItem("Wool production", ReportUnitEnum.kgyr, sheep.AnnualWoolYield_kg, ZeroOrMore);
        }
    }
}
