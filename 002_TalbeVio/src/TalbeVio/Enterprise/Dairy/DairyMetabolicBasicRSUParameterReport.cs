/*
 * Dairy version of the basic RSU metabolic parameter report. It fills the RSU section with herd
 * size, dominant breed and replacement grazing details, then builds a production section that has
 * a calving-times section nested inside it.
 */
namespace TalbeVio.Enterprise.Dairy
{
    using Farm;
    using Reports;
    using Schema;

    internal class DairyMetabolicBasicRSUParameterReport : MetabolicRequirementsBasicRSUParameterReport
    {
        public DairyMetabolicBasicRSUParameterReport(FarmManagement farmManager, DairyEnterprise enterprise)
            : base(farmManager, enterprise)
        {
        }

        override protected void CreateRSUReport()
        {
            // Assumes the underlying type is a DairyEnterpriseType; the lines below dereference
            // the cast result.
            DairyEnterpriseType ent = Enterprise.UnderlyingType as DairyEnterpriseType;

            CreateItem("Peak number of cows milked", ent.PeakCowNumbers.Amount);
            CreateItem("Breed", ent.GetDominantBreed());
            CreateItem("Replacements grazed off farm from", ent.PeakCowNumbers.ReplacementGrazingOption);
            CreateItem("Replacement grazing", "%", ent.ReplacementRate, ZeroOrMore);
        }

        override protected void CreateProductionReport()
        {
            DairyEnterprise dairyent = Enterprise as DairyEnterprise;

            DairyParameterReportSection builder = new DairyParameterReportSection();
            ParametersSectionReportType container = builder.CreateProductionReportSection(dairyent);
            // The production section is added to the report first, and the calving-times section
            // built from the peak cow numbers' calving times, with false as its second argument,
            // is then nested inside it.
            AddSection(container);

            ParametersSectionReportType section = new DairyParameterReportSection().CreateCalvingTimesSection((dairyent.UnderlyingType as DairyEnterpriseType).PeakCowNumbers.ListOfCalvingTimes, false);
            container.Add(section);

        }
    }
}
