/*
 * Adds a Production subsection to the basic RSU parameter report for deer, listing annual velvet
 * and antler yields in kg/yr. Each value is passed with ZeroOrMore as its check. The code assumes
 * the enterprise's UnderlyingType is a DeerEnterpriseType.
 */
using System.Linq.Expressions;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Farm;

namespace TalbeVio.Enterprise.Deer
{
    class DeerMetabolicBasicRSUParameterReport : MetabolicRequirementsBasicRSUParameterReport
    {
        public DeerMetabolicBasicRSUParameterReport(FarmManagement farmManager, DeerEnterprise enterprise)
            : base(farmManager, enterprise)
        {
        }

        protected override void CreateProductionReport()
        {
            var paramSection = NewSubSection("Production");
            var deerEnterprise = this.Enterprise.UnderlyingType as DeerEnterpriseType;
            paramSection.CreateItem("Velvet production", ReportUnitEnum.KgYr, 
                deerEnterprise.AnnualVelvetYield_kg, x => ZeroOrMore(x));
            paramSection.CreateItem("Antler production", ReportUnitEnum.KgYr, 
                deerEnterprise.AnnualAntlerYield_kg, x => ZeroOrMore(x));
        }
    }
}
