/*
 * Picks a document report provider from a request string and finds the one report the request
 * names. Create parses the string, takes its extension from the supported list with "xps" as the
 * default, and returns an Xps provider that keeps the same parsed reader. GetReportRequired looks
 * only at nodes that are not the analysis, scenario or block keywords.
 */
namespace TalbeVio.Reports
{
    using System.Linq;
    using TalbeVio.Schema;
    using TalbeVio.Analysis;
    using System;
    using TalbeVio.Reports.Xps;

    internal abstract class DocumentReportProvider : ReportProvider
    {
        public abstract byte[] GetReport(OverseerConsultant consultant, ref String message);

        public static DocumentReportProvider Create(String typeOfProvider)
        {
            // A null or empty request gives no provider rather than an exception.
            if (String.IsNullOrEmpty(typeOfProvider))
            {
                return null;
            }

            DocumentEntityReader reader = new DocumentEntityReader();
            reader.Parse(typeOfProvider);

            String[] supportedDocumentTypes = new string[] { "xps" };

            switch (reader.GetExtension(supportedDocumentTypes, "xps"))
            {
                case "xps":
                    return new XpsReportProvider(reader);
            }

            // Reached only when the extension falls outside the cases above.
            throw new NotImplementedException(String.Format("The document report of type [{0}] is not supported", typeOfProvider));
        }

        /// <summary>
        /// Returns null when the request names no report and throws when it names more than one, so
        /// providers see at most one report node.
        /// </summary>
        protected DocumentEntityNode GetReportRequired()
        {
            var reports = GetNonKeyWordEntity();

            // Get out early
            if (reports.IsEmpty())
            {
                return null;
            }

            if (reports.Count() > 1)
            {
                throw new InvalidOperationException("To many reports specified");
            }

            return reports.First();
        }
    }
}
