using System.Runtime.InteropServices.ComTypes;
using System.Xml.Serialization;
using TalbeVio.Farm.Block;
using TalbeVio.Reports;
using TalbeVio.Schema;


namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
  internal class FruitParameterReport : BlockParameterReport
  {

    #region Constructors
    public FruitParameterReport(FruitBlock block)
      : base(block)
    {
    }
    #endregion

    #region Methods
    /// <summary>
    /// The order of these calls sets the section order in the report; the sections collect in this
    /// builder, and the new report only takes the Sections list.
    /// </summary>
    public override ParametersSectionItemReportType CreateReport(string title)
    {
      var report = new ParametersSectionItemReportType();
      AddSectionBlockDetails();
      AddCropManagement();
      AddClimate();
      AddSoilDescription();
      AddSoilSettings();
      AddSoilTests();
      AddIrrigation();
      AddAnimalsOnBlock();
      AddFertiliser();
      AddPreviousYearLimeApplication();
      report.Sections = Sections;
      return report;
    }

    protected override ParametersSectionReportType AddSectionBlockDetails() 
    {
      var section = base.AddSectionBlockDetails();
      var builder = new ParameterReportBuilder();
      var block = (FruitBlock) Block;
      var fruit = (FruitCropBlockType)block.Block;
      section.Add(builder.CreateItem("Sward management", block.Management.UnderStorey));
      section.Add(builder.CreateItem("Animals graze sward", fruit.HortAnimals));
      // The animal source is reported only when animals graze the sward; on-farm animals get a
      // fixed text instead of a source and type.
      if(fruit.HortAnimals)
      {
        if(fruit.HortAnimalSource == AnimalSourceEnum.OnFarm)
        {
          section.Add(builder.CreateNamedItem( "Grazed using on-farm animals"));
        }
        else
        {
          section.Add(builder.CreateItem("Source of animals", fruit.HortAnimalSource, fruit.HortAnimalType));
        }
      }
      return section;
    }
    #endregion
    
    #region Methods
    #region Create Report Sections
    protected override ParametersSectionReportType AddIrrigation()
      {
        NewSection("Irrigation");
        bool missedIrrigation = false;
        // Goes through every month, so months are listed in enum order.
        foreach (var month in MonthEnumEnumerator.GetValues())
        {
          if (Block.IrrigationManager.IsIrrigationAppliedOnMonth(month))
          {
            // The cast assumes a fruit block always holds horticultural irrigation data; any other
            // type throws InvalidCastException.
            HorticulturalIrrigationData irr = (HorticulturalIrrigationData)Block.IrrigationManager.GetIrrigation(month);

            // A month is listed if it has either a rate or a method, so frost irrigation with a
            // zero rate is still shown.
            if (irr.Rate > 0.0 || irr.Method != HortIrrigationMethodEnum.None)
            {   
              CreateIrrigationDataSection(irr);
              missedIrrigation = true;
            }
          }
        }

        // The flag is true once any month has been reported; when none was, a placeholder line is
        // written instead.
        if(missedIrrigation == false)
        {
          CreateNamedItem("No irrigation entered");
        }
        Block.IrrigationManager.CreateConcentrationsParameterReport(this);
        return CurrentSection;
      }
    #endregion

    #region Crop Management
    private void AddCropManagement()
    {
      var block = (FruitBlock)Block;
      ParameterReportBuilder builder = new ParameterReportBuilder();
      ParametersSectionReportType section = builder.NewSection("Crop management");
      builder.CreateItem("Crop", block.HorticulturalSystem.TypeOfSystem);
      block.Management.AddParameterReport(builder);
      AddSection(section);
    }
    #endregion Crop Management

   

    #region Irrigation Methods
    private ParametersSectionReportType CreateIrrigationDataSection(HorticulturalIrrigationData data)
    {
      CreateItem(GetXmlEnumAttributeValue(data.Month),  string.Format("{0} mm/month", data.Rate), data.Method);

      // Only frost protection has the extra sub-section with temperature, duration and number of
      // days.
      if (data.Method == HortIrrigationMethodEnum.Frost)
      {
        ParameterReportBuilder builder = NewSubSection(GetXmlEnumAttributeValue(data.Method));
        builder.CreateItem("Average frost", "°C", data.FrostDegrees);
        builder.CreateItem("Average duration", "hours", data.FrostHours);
        builder.CreateItem("Number of days of frost", string.Empty, data.FrostDays);
      }
      return  CurrentSection;
    }
#endregion Irrigation Methods

    #endregion Methods

  }
}
