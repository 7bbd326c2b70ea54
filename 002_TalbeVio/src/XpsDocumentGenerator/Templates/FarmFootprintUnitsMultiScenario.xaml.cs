/*
 * Builds the template's visual tree and sets the given report as its data context, so the XAML
 * bindings read from it.
 */
using System.Windows.Controls;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    internal partial class FarmFootprintUnitsMultiScenario : UserControl
    {
        public FarmFootprintUnitsMultiScenario(AnalysisGHGSourceReportType reportType)
        {
            InitializeComponent();
            this.DataContext = reportType;
        }
    }
}
