/*
 * Fills a phosphorus report page from an AnalysisPhosphorusReportType. Each measure's value goes
 * into its Value text as ToString output, and its unit goes into the Unit text as the enum's
 * description attribute. The effluent pond loss also shows its ExtraValue string. When
 * FlagFertiliserWarning is set, the P-loss label gains an asterisk and a matching caution note is
 * written; otherwise both texts stay as InitializeComponent left them.
 */
#pragma warning disable 1591

namespace XpsDocumentGenerator.Templates
{
  using TalbeVio;
  using TalbeVio.Schema;

  internal partial class FarmPhosphorus
  {
    public FarmPhosphorus(AnalysisPhosphorusReportType analysisPhosphorusReportType)
    {
      // Must run first, because it creates the named text elements that the assignments below
      // write to.
      this.InitializeComponent();
      this.InputFertiliserValue.Text = analysisPhosphorusReportType.InputFertiliser.Value.ToString();
      this.InputFertiliserUnit.Text = analysisPhosphorusReportType.InputFertiliser.Unit.GetEnumAttributeDescription();
      this.InputSupplementsValue.Text = analysisPhosphorusReportType.InputSupplements.Value.ToString();
      this.InputSupplementsUnit.Text = analysisPhosphorusReportType.InputSupplements.Unit.GetEnumAttributeDescription();
      this.InputOtherValue.Text = analysisPhosphorusReportType.InputOther.Value.ToString();
      this.InputOtherUnit.Text = analysisPhosphorusReportType.InputOther.Unit.GetEnumAttributeDescription();
      if (analysisPhosphorusReportType.FlagFertiliserWarning)
      {
        this.AveragePLossToWater.Text = "*Average P loss to water";
      }

      this.LossToWaterValue.Text = analysisPhosphorusReportType.LossToWater.Value.ToString();
      this.LossToWaterUnit.Text = analysisPhosphorusReportType.LossToWater.Unit.GetEnumAttributeDescription();
      this.LossFromEffluentPondValue.Text = analysisPhosphorusReportType.LossFromEffluentPond.Value.ToString();
      // ExtraValue is already text and is assigned without conversion.
      this.LossFromEffluentPondExtraValue.Text = analysisPhosphorusReportType.LossFromEffluentPond.ExtraValue;
      this.LossFromEffluentPondUnit.Text = analysisPhosphorusReportType.LossFromEffluentPond.Unit.GetEnumAttributeDescription();
      this.PSurplusValue.Text = analysisPhosphorusReportType.PSurplus.Value.ToString();
      this.PSurplusUnit.Text = analysisPhosphorusReportType.PSurplus.Unit.GetEnumAttributeDescription();
      this.SoilLossRiskValue.Text = analysisPhosphorusReportType.SoilLossRisk.Value.ToString();
      this.SoilLossRiskUnit.Text = analysisPhosphorusReportType.SoilLossRisk.Unit.GetEnumAttributeDescription();
      this.FertiliserLossRiskValue.Text = analysisPhosphorusReportType.FertiliserLossRisk.Value.ToString();
      this.FertiliserLossRiskUnit.Text = analysisPhosphorusReportType.FertiliserLossRisk.Unit.GetEnumAttributeDescription();
      this.EffluentLossRiskValue.Text = analysisPhosphorusReportType.EffluentLossRisk.Value.ToString();
      this.EffluentLossRiskUnit.Text = analysisPhosphorusReportType.EffluentLossRisk.Unit.GetEnumAttributeDescription();
      if (analysisPhosphorusReportType.FlagFertiliserWarning)
      {
        this.PhosphorusWarning.Text = "* Data for a block is outside the range of New Zealand data - use caution";
      }
    }
  }
}
#pragma warning restore 1591
