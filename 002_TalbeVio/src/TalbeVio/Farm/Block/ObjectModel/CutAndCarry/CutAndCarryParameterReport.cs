/*
 * Builds the parameter report for a cut-and-carry block from the shared block report steps. It
 * also adds the pasture type and distance from coast to the block details section.
 */
using TalbeVio.Reports;
using TalbeVio.Schema;
using System.Linq;

namespace TalbeVio.Farm.Block.ObjectModel.CutAndCarry
{
  internal class CutAndCarryParameterReport : BlockParameterReport
  {
    public CutAndCarryParameterReport(CutCarryBlock block)
      : base(block)
    {
    }

    #region IReportWithParameters Members

    /// <summary>
    /// Each step appends to the inherited Sections, so the call order sets the order of sections in
    /// the report.
    /// </summary>
    public override ParametersSectionItemReportType CreateReport(string title)
    {
      var report = new ParametersSectionItemReportType();

      AddSectionBlockDetails();
      AddClimate();
      AddSoilDescription();
      AddSoilSettings();
      AddSoilTests();
      AddSupplementRemoved();
      AddFertiliser();
      AddIrrigation();
      AddAnimalsOnBlock();
      AddEffluentApplication(Block.EffluentApplied, Block.EffluentApplied.AreaEffluent);

      report.Sections = Sections;

      return report;
    }

    protected override ParametersSectionReportType AddSectionBlockDetails()
    {
      base.AddSectionBlockDetails();

      // Assumes the block wraps a CutAndCarryBlockType, which supplies the pasture type.
      var block = this.Block as CutCarryBlock;
      var blockType = block.Block as CutAndCarryBlockType;

      CreateItem("Pasture block type", GetXmlEnumAttributeValue(((BlockType)blockType).GetPastureType()));

      CreateItem("Distance from coast",
                           GetXmlEnumAttributeValue(DistanceUnitEnum.Kilometres),
                           Block.DistanceFromCoast);

      return CurrentSection;
    }

    #endregion
  }
}
