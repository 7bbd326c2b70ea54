/*
 * Builds the parameter report for a wetland block. The standard block details section is extended
 * with a wetland section built by WetLandModel from the schema's wetland record. The block must be
 * a WetLandBlock whose schema block is a WetlandsBlockType; otherwise the as-casts yield null and
 * the member access throws.
 */
using TalbeVio.Model;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    class WetLandParameterReport : BlockParameterReport
    {
        FarmManagement _farmManager;

        public WetLandParameterReport(WetLandBlock block, FarmManagement farmManager)
            : base(block)
        {
            _farmManager = farmManager;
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
            var wetland = this.Block as WetLandBlock;

            var wetlandBlockType = wetland.Block as WetlandsBlockType;
            var wetlandType = wetlandBlockType.Wetland;

            // The wetland section is appended to the details section that the base call just made
            // current.
            ParametersSectionReportType wetlandSection = new WetLandModel().CreateParameterReport(_farmManager, wetlandType, null);
            CurrentSection.Add(wetlandSection);
            return CurrentSection;
        }
    }
}
