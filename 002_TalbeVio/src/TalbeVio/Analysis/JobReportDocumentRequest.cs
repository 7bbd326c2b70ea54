/*
 * Produces a report document from a signed XML request and reports the outcome through a numeric
 * code and a messages string instead of exceptions. Generate checks the signature and the
 * requested report name before anything is deserialized, so an unsigned or disallowed request
 * never reaches the analysis. The stored XML is then deserialized into a request and wrapped with
 * a fresh result in an OverseerConsultant. DocumentReportProvider picks the report builder for the
 * entity name. The XML string given to the constructor is the only state, and each Generate call
 * parses it anew.
 */
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Reports;
using System.Xml;
using System;

namespace TalbeVio.Analysis
{
    public class JobReportDocumentRequest
    {
        #region Constructor

        /// <summary>
        /// Gets an instance of the class that is tasked with returning data
        /// </summary>        
        /// <param name="signedXML">Signed XML file.</param>
        public JobReportDocumentRequest(string signedXML)
        {
            _signedXML = signedXML;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Returns 0 when reportDocument ends up non-null and 1 otherwise. Any exception from the
        /// checks, parsing or report building is caught and its message is appended to whatever
        /// text messages already holds, so text written by GetReport before a failure is kept.
        /// </summary>
        public int Generate(string reportEntity, ref byte[] reportDocument, ref string messages)
        {
            try
            {
                // The signature check runs first so the XML is known to parse and to be signed
                // before the report name is even considered.
                CheckSignatureAndThrowExceptionIfInvalid();
                CheckReportAndThrowExceptionIfNotAllowed(reportEntity);

                var request = Deserialize();
                var result = new ComputationalResult();

                var consultant = new OverseerConsultant(request.Analysis, result);
                // A null provider means the entity name has no known builder. That case is
                // reported in messages rather than thrown.
                var requestedReport = DocumentReportProvider.Create(reportEntity);

                if (requestedReport != null)
                {
                    reportDocument = requestedReport.GetReport(consultant, ref messages);
                }
                else
                {
                    messages = string.Format("Unhandled document provider for report {0}", reportEntity);
                }

                // The code reflects only whether reportDocument is null, not whether messages
                // holds any text.
                return reportDocument == null ? 1 : 0;
            }
            catch (Exception ex)
            {
                messages = messages + ex.Message;
                return 1;
            }
        }

        #endregion

        #region Private methods
        private bool IsStandaloneReportAllowed(string reportEntity)
        {
            // Rejects any name with the "FarmParameters" prefix, so "FarmParametersSummary" is
            // refused as well. A null reportEntity throws NullReferenceException here, which
            // Generate turns into a return of 1.
            return !reportEntity.StartsWith("FarmParameters");
        }

        private void CheckReportAndThrowExceptionIfNotAllowed(string reportEntity)
        {
            if (!IsStandaloneReportAllowed(reportEntity))
            {
                throw new TalbeVioValidationException(string.Format("The supplied reportEntity {0} is not supported by this API", reportEntity));
            }
        }

        private void CheckSignatureAndThrowExceptionIfInvalid()
        {
            var doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // document.
            doc.XmlResolver = null;
            // Malformed XML throws here, before the signature is checked.
            doc.LoadXml(_signedXML);

            if (!ApplicationSecurity.IsSignatureValid(doc))
            {
                throw new TalbeVioValidationException("The supplied xml is not a valid signed overseer document");
            }
        }

        #endregion

        #region Private fields
        private readonly string _signedXML;
        #endregion

        private TalbeVioRequest Deserialize()
        {
            var request = new TalbeVioRequest();
            // The XML is parsed a second time here, by the schema serializer, separately from the
            // XmlDocument used for the signature check.
            OverseerSchemaIO.DeSerialise(_signedXML, ref request);
            return request;
        }
    }
}
