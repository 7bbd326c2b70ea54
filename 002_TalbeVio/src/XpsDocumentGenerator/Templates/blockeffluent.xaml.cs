/*
 * Fills the effluent report page for one block. It shows the block name, then looks for the
 * block's effluent report. If that report exists, it becomes the page's data context, and a
 * warning is shown when maintenance K is low. It then writes 21 rounded figures: three rows
 * (effluent rate, maintenance rate, non-effluent block average), each with seven nutrients (N, P,
 * K, S, Ca, Mg, Na). With no report, every figure keeps the value the XAML markup gives it.
 */
using System.Linq;
using System.Windows;
using TalbeVio;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for BlockEffluent.xaml
    /// </summary>
    internal partial class BlockEffluent
    {
        /// <summary>
        /// Builds the page from the block's name and its one effluent report, if it has one.
        /// </summary>
        public BlockEffluent(BlockType block)
        {
            InitializeComponent();

            var report = new BlockEffluentReportType();

            // The name is written to two separate text elements, so both places on the page show
            // the same block.
            BlockName.Text = block.Name;
            ThisBlock.Text = block.Name;

            // Guard so a block without an effluent report leaves the page's figures and data
            // context unset, not failing on a null report.
            if (block.ListOfReports.OfType<BlockEffluentReportType>().IsNotEmpty())
            {
                // SingleOrDefault throws if the block carries more than one effluent report, so
                // each block must hold at most one.
                report = block.ListOfReports.Where(p => p is BlockEffluentReportType).SingleOrDefault() as BlockEffluentReportType;
                // Setting DataContext gives any XAML bindings this report as their source; the
                // named fields below are set in code.
                DataContext = report;


                // The warning applies only when the maintenance K rate is under 10. For example, a
                // rate of 8 shows "…was 8 kg K/ha/yr. Use maintenance K analysis with caution…"; a
                // rate of exactly 10 shows no warning.
                if (report.Nitrogen150kg.MaintenanceRate.Potassium < 10)
                {
                    Warning.Visibility = Visibility.Visible;
                    Warning.Text =
                        "Maintenance K rate (excluding the addition of effluent) was " + report.Nitrogen150kg.MaintenanceRate.Potassium +
                        " kg K/ha/yr. " +
                        "Use maintenance K analysis with caution as maintenance K levels were less than 10 kg K/ha.";
                }

                // Effluent-rate row: each nutrient is read from the list by its enum key, then
                // rounded and shown as text.
                EffluentRateN.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.N).Value.Round().ToString();
                EffluentRateP.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.P).Value.Round().ToString();
                EffluentRateK.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.K).Value.Round().ToString();
                EffluentRateS.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.S).Value.Round().ToString();
                EffluentRateCa.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.Ca).Value.Round().ToString();
                EffluentRateMg.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.Mg).Value.Round().ToString();
                EffluentRateNa.Text = report.NutrientComparison.EffluentRate.ListOfNutrients.Get(NutrientEnum.Na).Value.Round().ToString();

                // Maintenance-rate row, in the same nutrient order as the effluent row so the
                // columns line up.
                MaintenanceRateN.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.N).Value.Round().ToString();
                MaintenanceRateP.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.P).Value.Round().ToString();
                MaintenanceRateK.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.K).Value.Round().ToString();
                MaintenanceRateS.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.S).Value.Round().ToString();
                MaintenanceRateCa.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.Ca).Value.Round().ToString();
                MaintenanceRateMg.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.Mg).Value.Round().ToString();
                MaintenanceRateNa.Text = report.NutrientComparison.MaintenanceRate.ListOfNutrients.Get(NutrientEnum.Na).Value.Round().ToString();

                // Non-effluent block average row, again in the order N, P, K, S, Ca, Mg, Na.
                NonEffluentBlockAvgN.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.N).Value.Round().ToString();
                NonEffluentBlockAvgP.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.P).Value.Round().ToString();
                NonEffluentBlockAvgK.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.K).Value.Round().ToString();
                NonEffluentBlockAvgS.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.S).Value.Round().ToString();
                NonEffluentBlockAvgCa.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.Ca).Value.Round().ToString();
                NonEffluentBlockAvgMg.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.Mg).Value.Round().ToString();
                NonEffluentBlockAvgNa.Text = report.NutrientComparison.NonEffluentBlockAvg.ListOfNutrients.Get(NutrientEnum.Na).Value.Round().ToString();
            }
        }
    }
}
