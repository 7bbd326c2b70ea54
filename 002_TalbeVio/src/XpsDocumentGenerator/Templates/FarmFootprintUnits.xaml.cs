/*
 * Shows footprint unit figures by making the report object the control's data context, so the XAML
 * bindings read from it.
 */
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Schema;
using TalbeVio.Reports.Document.Xps;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for FarmFootprintUnits.xaml
    /// </summary>
    partial class FarmFootprintUnits : UserControl
    {
        public FarmFootprintUnits(AnalysisFootprintUnitsReportType reportType)
        {
            InitializeComponent();
            DataContext = reportType;
        }
    }
}
