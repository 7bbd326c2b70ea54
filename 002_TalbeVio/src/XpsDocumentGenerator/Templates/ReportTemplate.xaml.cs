/*
 * Code-behind for a report header control that copies the fields of a header model into named text
 * elements when it is constructed.
 */
using System.Windows.Controls;
using TalbeVio.Reports.Document.Xps;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
  /// <summary>
  /// Interaction logic for ReportTemplate.xaml
  /// </summary>
  internal partial class ReportTemplate : UserControl
  {
    /// <summary>
    /// The parameterless form builds a header model from a new analysis and two empty strings.
    /// </summary>
    public ReportTemplate() : this(new XpsHeaderReportModel(new OverseerAnalysisType(), string.Empty, string.Empty))
    {
    }

    public ReportTemplate(XpsHeaderReportModel header)
    {
      // InitializeComponent creates the named elements from the XAML, so it must run before any of
      // them is assigned.
      InitializeComponent();
      HeaderTitle.Text = header.Title;
      PersonName.Text = header.PersonName;
      PropertyName.Text = header.PropertyName;
      ClientReference.Text = header.ClientReference;

      ConsultantName.Text = header.ConsultantName;
      Company1.Text = header.Company1;
      Company2.Text = header.Company2;
      FarmName.Text = "Farm name: " + header.FarmName;
    }
  }
}
