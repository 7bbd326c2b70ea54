/*
 * Fills a report panel with one scenario's effluent figures, writing each value's default string
 * form into the matching named text element from the XAML.
 */
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for FarmEffluent.xaml
    /// </summary>
    partial class FarmEffluent : UserControl
	{
		public FarmEffluent(ScenarioEffluentReportType scenarioEffluentReportType)
		{
			// Must run first, so the named text elements exist before they are assigned.
			InitializeComponent();

			AreaReceivingLiquid.Text = scenarioEffluentReportType.AreaReceivingLiquid.ToString();
			PastoralBlockPercentage.Text = scenarioEffluentReportType.PastoralBlockPercentage.ToString();
			Achievement150kgN.Text = scenarioEffluentReportType.Achievement150kgN.ToString();
			AchievementMaintenanceK.Text = scenarioEffluentReportType.AchievementMaintenanceK.ToString();
			Achievement100kgK.Text = scenarioEffluentReportType.Achievement100kgK.ToString();
			AverageEffluentApplied.Text = scenarioEffluentReportType.AverageEffluentApplied.ToString();
			AverageEffluentDairy.Text = scenarioEffluentReportType.AverageEffluentDairy.ToString();
			AverageEffluentWinteringPad.Text = scenarioEffluentReportType.AverageEffluentWinteringPad.ToString();
			AverageEffluentFeedpad.Text = scenarioEffluentReportType.AverageEffluentFeedpad.ToString();
			// The two average N figures show "N/A" when the scenario has no liquid effluent area;
			// every other figure is shown either way.
			AverageFertiliserN.Text = scenarioEffluentReportType.HasLiquidEffluentArea ?
				scenarioEffluentReportType.AverageFertiliserN.ToString() : "N/A";
			AverageOtherN.Text = scenarioEffluentReportType.HasLiquidEffluentArea ?
				scenarioEffluentReportType.AverageOtherN.ToString() : "N/A";
		}
	}
}
