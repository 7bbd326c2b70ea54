/*
 * Sheep parameter report that adds a Production subsection showing annual wool yield. The rest of
 * the report comes from the metabolic-requirements base class.
 */
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Enterprise.Sheep
{
    internal class SheepMetabolicBasicRSUParameterReport : MetabolicRequirementsBasicRSUParameterReport
    {
        public SheepMetabolicBasicRSUParameterReport(FarmManagement farmManager, SheepEnterprise enterprise)
            : base(farmManager, enterprise)
        {
        }

        protected override void CreateProductionReport()
        {
            var builder = NewSubSection("Production");
            // The enterprise's underlying type is read as SheepEnterpriseType to reach the wool
            // yield.
            var sheepEnterprise = Enterprise.UnderlyingType as SheepEnterpriseType;
            builder.CreateItem("Wool production", ReportUnitEnum.KgYr, sheepEnterprise.AnnualWoolYield_kg, ZeroOrMore);
        }
    }
}
