/*
 * Builds the dairy goat parts of a metabolic reconciliation parameter report. Stock numbers gets
 * one mob entry per monthly stock record. Stock production lists milk solids yield, replacement
 * rate and the mean fawning date. Both sections assume the enterprise's UnderlyingType is a
 * DairyGoatEnterpriseType.
 */
using System;
using System.Linq.Expressions;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Farm;

namespace TalbeVio.Enterprise.DairyGoat
{
    class DairyGoatMetabolicReconciliationParameterReport : MetabolicRequirementsReconciliationParameterReport<DairyGoatEnterprise>
    {
        public DairyGoatMetabolicReconciliationParameterReport(FarmManagement farmManager, DairyGoatEnterprise enterprise)
            : base(farmManager, enterprise)
        {
        }

        protected override void CreateStockNumbers()
        {
            var paramSection = NewSubSection("Stock numbers");
            var dairyGoatEnterprise = this.Enterprise.UnderlyingType as DairyGoatEnterpriseType;
            var sectionStockReconciliation = new ParametersSectionItemStockReconciliationReportType();
            paramSection.CurrentSection.Add(sectionStockReconciliation);
            // The typed foreach casts each record to DairyGoatMonthlyStockClassType, so any other
            // element type throws InvalidCastException.
            foreach (DairyGoatMonthlyStockClassType monthlyStock in dairyGoatEnterprise.ListOfMonthlyStockRecs)
            {
                var mobItemReport = NewInstanceOfMobReport(monthlyStock, monthlyStock.Breed);
                sectionStockReconciliation.Mobs.Add(mobItemReport);
            }
        }

        protected override void CreateStockProduction()
        {
            var paramSection = NewSubSection("Stock production");
            var e = this.Enterprise.UnderlyingType as DairyGoatEnterpriseType;
            paramSection.CreateItem("Milk solids yield", "kg/yr", e.AnnualMilkSolidsYield_kgyr, x => ZeroOrMore(x));
			paramSection.CreateItem("Percent replacements", "%", e.ReplacementRate, x => ZeroOrMore(x));
			// An undefined parturition month prints "Not entered" instead of a day and month such
			// as "15 August".
			if (e.ParturitionMonth != MonthEnum.Undefined)
			{
				paramSection.CreateItem("Mean fawning date", String.Format("{0} {1}", e.ParturitionDay, e.ParturitionMonth));
			}
			else
			{
				paramSection.CreateItem("Mean fawning date", "Not entered"); ;
			}
        }
    }
}
