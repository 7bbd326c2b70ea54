/*
 * Produces an XPS report as bytes. It turns the parsed request into ReportOptions and hands them,
 * with the consultant, to XpsDocumentGenerator. Any exception is added to the caller's message
 * text and null is returned in place of bytes.
 */
namespace TalbeVio.Reports.Xps
{
    using System;
    using TalbeVio.Analysis;
    using TalbeVio.Reports.Document.Xps;

    internal class XpsReportProvider : DocumentReportProvider
    {
        public override string Extension
        {
            get { return "xps"; }
        }

        public XpsReportProvider(IDocumentEntityReader reader)
        {
            EntityReader = reader;
        }

        public override byte[] GetReport(OverseerConsultant consultant, ref string message)
        {
            try
            {
                // With no report node, a default node stands in, so ReportName takes that node's
                // Name.
                DocumentEntityNode reportRequired = GetReportRequired() ?? new DocumentEntityNode();

                // The three ID options come from the reader's IsEntitySpecified for each keyword.
                ReportOptions options = new ReportOptions()
                {
                    AnalysisID = EntityReader.IsEntitySpecified("analysis"),
                    ScenarioID = EntityReader.IsEntitySpecified("scenario"),
                    BlockID = EntityReader.IsEntitySpecified("block"),
                    ReportName = reportRequired.Name,
                    Extension = "xps"
                };

                return GetReport(consultant, options);
            }
            catch (Exception ex)
            {
                // The text is appended, so anything already in the caller's message is kept.
                message += ex.Message;
            }

            return null;
        }

        private byte[] GetReport(OverseerConsultant consultant, ReportOptions options)
        {
            String reportLocation = options.ReportName.ToLower();

            XpsDocumentGenerator document = new XpsDocumentGenerator(consultant, options);

            return document.GetXpsDocument();
        }
    }
}
