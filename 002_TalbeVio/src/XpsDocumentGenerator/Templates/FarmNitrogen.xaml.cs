/*
 * Code-behind for the nitrogen report page. It fills named text blocks straight from an
 * AnalysisNitrogenReportType instead of using bindings. Each row shows its unit as the description
 * attribute of the unit enum value and its value as plain ToString text. The water loss, pastoral
 * surplus and conversion efficiency rows also show an ExtraValue string. InitializeComponent runs
 * first because it creates the named controls.
 */
namespace XpsDocumentGenerator.Templates
{
    using TalbeVio.Schema;
    using TalbeVio;

    
    internal partial class FarmNitrogen 
    {
        public FarmNitrogen(AnalysisNitrogenReportType reportType)
        {
            this.InitializeComponent();

            // No format is passed to ToString, so values appear unrounded in the current culture.
            InputCloverUnit.Text = reportType.InputClover.Unit.GetEnumAttributeDescription();
            InputClover.Text = reportType.InputClover.Value.ToString();

            InputFertiliserUnit.Text = reportType.InputFertiliser.Unit.GetEnumAttributeDescription();
            InputFertiliser.Text = reportType.InputFertiliser.Value.ToString();

            InputOtherUnit.Text = reportType.InputOther.Unit.GetEnumAttributeDescription();
            InputOther.Text = reportType.InputOther.Value.ToString();

            LossToWaterUnit.Text = reportType.LossToWater.Unit.GetEnumAttributeDescription();
            // ExtraValue is already a string and is shown as it is.
            LossToWaterExtraValue.Text = reportType.LossToWater.ExtraValue;
            LossToWater.Text = reportType.LossToWater.Value.ToString();

            LossFromEffluentPondUnit.Text = reportType.LossFromEffluentPond.Unit.GetEnumAttributeDescription();
            LossFromEffluentPond.Text = reportType.LossFromEffluentPond.Value.ToString();

            N2OEmissionsUnit.Text = reportType.N2OEmissions.Unit.GetEnumAttributeDescription();
            N2OEmissions.Text = reportType.N2OEmissions.Value.ToString();

            PastoralFromSurplusUnit.Text = reportType.PastoralFromSurplus.Unit.GetEnumAttributeDescription();
            PastoralFromSurplusExtraValue.Text = reportType.PastoralFromSurplus.ExtraValue;
            PastoralFromSurplus.Text = reportType.PastoralFromSurplus.Value.ToString();

            PastoralConversionEfficencyUnit.Text = reportType.PastoralConversionEfficency.Unit.GetEnumAttributeDescription();
            PastoralConversionEfficencyExtraValue.Text = reportType.PastoralConversionEfficency.ExtraValue;
            PastoralConversionEfficency.Text = reportType.PastoralConversionEfficency.Value.ToString();
        }
    }
}
