/*
 * Builds the parameter report for a house block: the base block details followed by rainfall,
 * distance from coast, residents, sewage method and cultivated-area percentage, all returned as
 * one report item.
 */
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
  internal class HouseParameterReport : BlockParameterReport
  {
    public HouseParameterReport(HouseBlock block) : base(block)
    {

    }

    public override ParametersSectionItemReportType CreateReport(string title)
    {
      ParametersSectionItemReportType result = new ParametersSectionItemReportType();

      // This call fills the sections as a side effect, which is why Sections is read only
      // afterwards.
      AddSectionBlockDetails();

      result.Sections = Sections;

      return result;
    }

    protected override ParametersSectionReportType AddSectionBlockDetails()
    {
      base.AddSectionBlockDetails();
      var block = Block as HouseBlock;
      var houseBlock = block.Block as HouseBlockType;

      CreateItem("Annual average rainfall", "mm/yr", houseBlock.Climate.MeanAnnualRainfall_mm);
      CreateItem("Distance from coast", DistanceUnitEnum.Kilometres, Block.DistanceFromCoast);
      CreateItem("Number of people living on property", houseBlock.CountOfResidents);
      CreateItem("Sewage disposal method", houseBlock.SewageDisposalMethod);
      // The cultivated-area percentage is passed as text, with a % unit.
      CreateItem("Percentage of area under cultivation", "%", houseBlock.CultivatedAreaPercent.ToString());

      return CurrentSection;
    }
  }
}
