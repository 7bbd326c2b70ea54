/*
 * Builds the parameter report for a riparian block. The base block details come first, then a
 * riparian strip section is appended when the block's strip data has values, and CreateReport
 * wraps the resulting sections in one item report.
 */
namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    using TalbeVio.Model;
    using TalbeVio.Reports;
    using TalbeVio.Schema;

    internal class RiparianParameterReport : BlockParameterReport
    {
        public RiparianParameterReport(RiparianBlock block) : base(block)
        {

        }

        public override ParametersSectionItemReportType CreateReport(string title)
        {
            var report = new ParametersSectionItemReportType();
            AddSectionBlockDetails();
            report.Sections = Sections;

            return report;
        }

        protected override ParametersSectionReportType AddSectionBlockDetails()
        {
            base.AddSectionBlockDetails();
            // Expects the wrapped block to be a RiparianBlockType; any other type gives null here,
            // and reading RiparianStrip then throws NullReferenceException.
            var riparianBlock = Block.Block as RiparianBlockType;

            if (riparianBlock.RiparianStrip.HasValues())
            {
                var section = new RiparianModel(riparianBlock.RiparianStrip).CreateParameterReport(@"Riparian strips"); //Not localised for PDF.  See Removals Report

                CurrentSection.Add(section);
            }

            return CurrentSection;
        }
    }
}
