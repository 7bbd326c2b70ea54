/*
 * Fills the summary page's text fields from a scenario summary report. For each measure, the unit
 * label comes from the description attribute of its unit enum through Utils. The value, and where
 * shown the benchmark from ExtraValue, are plain ToString output. The report and every nested
 * section read here are dereferenced directly, so none of them may be null.
 */
using TalbeVio;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    internal partial class FarmSummary
    {
        public FarmSummary(ScenarioSummaryReportType report)
        {
            // This must run first, because the named text fields are created by
            // InitializeComponent and are null before it.
            InitializeComponent();

            LossToWaterNUnit.Text = Utils.GetEnumAttributeDescription(report.NutrientLoss.LossToWaterN.Unit);
            // ToString with no format uses the current culture, so decimal separators follow the
            // machine's locale.
            LossToWaterN.Text = report.NutrientLoss.LossToWaterN.Value.ToString();
            LossToWaterNBenchmark.Text = report.NutrientLoss.LossToWaterN.ExtraValue.ToString();
            LossToWaterPUnit.Text = Utils.GetEnumAttributeDescription(report.NutrientLoss.LossToWaterP.Unit);
            LossToWaterP.Text = report.NutrientLoss.LossToWaterP.Value.ToString();
            LossToEffluentNUnit.Text = Utils.GetEnumAttributeDescription(report.NutrientLoss.LossToEffluentN.Unit);
            LossToEffluentN.Text = report.NutrientLoss.LossToEffluentN.Value.ToString();
            LossToEffluentPUnit.Text = Utils.GetEnumAttributeDescription(report.NutrientLoss.LossToEffluentP.Unit);
            LossToEffluentP.Text = report.NutrientLoss.LossToEffluentP.Value.ToString();
            FarmSurplusNUnit.Text = Utils.GetEnumAttributeDescription(report.ProductionEfficiency.FarmSurplusN.Unit);
            FarmSurplusN.Text = report.ProductionEfficiency.FarmSurplusN.Value.ToString();
            FarmSurplusNBenchmark.Text = report.ProductionEfficiency.FarmSurplusN.ExtraValue.ToString();
            ConversionEfficiencyNUnit.Text = Utils.GetEnumAttributeDescription(report.ProductionEfficiency.ConversionEfficencyN.Unit);
            ConversionEfficiencyN.Text = report.ProductionEfficiency.ConversionEfficencyN.Value.ToString();
            ConversionEfficiencyNBenchmark.Text = report.ProductionEfficiency.ConversionEfficencyN.ExtraValue.ToString();
            // Only the value is shown for this measure; no unit label is set.
            CurrentlyReceiving.Text = report.PastoralEffluent.CurrentlyReceiving.Value.ToString();
            AchieveRequirement150kgUnit.Text = Utils.GetEnumAttributeDescription(report.PastoralEffluent.AchieveRequirement150kg.Unit);
            AchieveRequirement150kg.Text = report.PastoralEffluent.AchieveRequirement150kg.Value.ToString();
            // The emissions total is written as a bare ToString of the report property, with no
            // unit field filled in by this constructor.
            TotalGreenhouseGasEmissions.Text = report.InventoryBasedEmissions.ToString();
        }
    }
}
