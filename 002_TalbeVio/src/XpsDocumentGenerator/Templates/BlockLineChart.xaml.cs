/*
 * Shows a block line chart, with the image produced by LineChartHelper from the report data when
 * the control is constructed.
 */
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates {
    internal partial class BlockLineChart : System.Windows.Controls.UserControl {

        public BlockLineChart(BlockLineChartReportType report)
        {
            InitializeComponent();
            this.LineChartImage.Source = LineChartHelper.GetLineChartImage(report);
        }
    }
}
