/*
 * Code-behind for a WPF user control that shows a multi-scenario farm greenhouse-gas product
 * report by binding to the report passed in.
 */
using System.Windows.Controls;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
  /// <summary>
  /// Interaction logic for FarmFootprintProductMultiScenario.xaml
  /// </summary>
  internal partial class FarmFootprintProductMultiScenario : UserControl
  {
    public FarmFootprintProductMultiScenario(AnalysisGHGProductReportType reportType)
    {
      InitializeComponent();

      // Set after InitializeComponent, so the XAML bindings resolve against the report.
      DataContext = reportType;
    }
  }
}
