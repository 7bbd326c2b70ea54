/*
 * Builds PDF reports: the public GetReport reads the report node and the analysis, scenario and
 * block entity flags into ReportOptions, then dispatches on the lower-cased report name.
 * Exceptions are appended to the caller's message, and null is returned.
 */
using System;

namespace TalbeVio.Reports.PDF
{
    internal class PDFReportProvider : DocumentReportProvider
    {
        public override string Extension
        {
            get { return "pdf"; }
        }

        public PDFReportProvider(IDocumentEntityReader reader)
        {
            EntityReader = reader;
        }

        public override byte[] GetReport(Analysis.OverseerConsultant consultant, ref string message)
        {
            try
            {
                // A missing report node falls back to an empty DocumentEntityNode, so Name is read
                // from a default node.
                var reportNode = GetReportRequired() ?? new DocumentEntityNode();

                var options = new ReportOptions
                {
                    AnalysisID = EntityReader.IsEntitySpecified("analysis"),
                    ScenarioID = EntityReader.IsEntitySpecified("scenario"),
                    BlockID = EntityReader.IsEntitySpecified("block"),
                    ReportName = reportNode.Name,
                    Extension = "pdf"
                };

                return GetReport(consultant, options);
            }
            catch (Exception ex)
            {
                // Appends to the message rather than replacing it, so earlier text is kept.
                message += ex.Message;
            }

            return null;
        }

        private byte[] GetReport(Analysis.OverseerConsultant consultant, ReportOptions options)
        {
            var reportName = options.ReportName.ToLower();

            byte[] pdfData = null;

            // The "NutrientBudget" label shares the default body, so every name reaches the throw.
            // The public overload therefore returns null with the exception text appended.
            switch (reportName)
            {
                case "NutrientBudget":
                default:
                    throw new NotSupportedException("The following report is not supported [" + options.ReportName + "]");
            }

            return pdfData;
        }
    }
}
