/*
 * Builds the parameter report for a tree block. The base class adds its block details, then
 * rainfall, distance from coast and bush type are added to the current section. The collected
 * sections become the report.
 */
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Schema;
using TalbeVio.Reports;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    internal class TreeParameterReport : BlockParameterReport
    {
        public TreeParameterReport(TreeBlock block): base(block)
        {

        }

        public override ParametersSectionItemReportType CreateReport(string title)
        {
            ParametersSectionItemReportType report = new ParametersSectionItemReportType();
            AddSectionBlockDetails();

            report.Sections = this.Sections;

            return report;

        }

        protected override ParametersSectionReportType AddSectionBlockDetails()
        {
            base.AddSectionBlockDetails();

            // Expects Block to be a TreeBlock whose own Block is a TreeBlockType; otherwise the
            // as-casts give null.
            TreeBlock treeBlock = this.Block as TreeBlock;
            TreeBlockType block = treeBlock.Block as TreeBlockType;

            CreateItem("Rainfall", "mm/yr", block.Climate.MeanAnnualRainfall_mm);
            CreateItem("Distance from coast", DistanceUnitEnum.Kilometres, treeBlock.DistanceFromCoast);
            CreateItem("Bush type", block.BushType);

            return this.CurrentSection;
        }
    }
}
