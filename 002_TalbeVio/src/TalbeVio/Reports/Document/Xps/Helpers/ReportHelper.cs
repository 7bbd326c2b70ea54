/*
 * Each read creates a fresh ReportTemplate and returns its body's top margin plus its bottom
 * margin.
 */
using System.Windows;
using XpsDocumentGenerator.Templates;

namespace TalbeVio.Reports.Document.Xps.Helpers
{
    public class ReportHelper
    {
        public static double BodyVerticalMargin
        {
            get
            {
                var template = new ReportTemplate();
                return template.Body.Margin.Top + template.Body.Margin.Bottom;
            }
        }
    }
}
