/*
 * Runs an analysis request end to end: the input XML is validated and deserialised into a
 * TalbeVioRequest, an OverseerConsultant writes its results into a shared ComputationalResult, and
 * the request is serialised back to outputModel. Evaluate also renders a report document, while
 * EvalulateStockUnits runs only the enterprise stock-unit calculation. Calculation messages and
 * exception text are appended to the caller's messages string, and outcomes come back as integer
 * status codes.
 */
using System;
using System.Linq;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Reports;
using TalbeVio.Reports.Document;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;

namespace TalbeVio.Analysis {
    internal class Job {
        public const int NotAuthorised = -1;
        public const int Success = 0;
        public const int Failure = 1;

        public Job() {
            this.Rundate = DateTime.Now;
            this.JobId = Guid.NewGuid().ToString();
        }

        public string JobId { get; set; }

        public DateTime Rundate { get; set; }

        /// <summary>
        /// outputModel, reportDocument and messages are in/out: messages keeps whatever text the
        /// caller passed and is appended to, and reportDocument stays as passed when no document
        /// provider is returned for reportEntity.
        /// </summary>
        public int Evaluate(string inputModel, string reportDocType, string reportEntity, string version, ref string outputModel, ref byte[] reportDocument, ref string messages) {
            try {
                var engineInput = new TalbeVioRequest();

                this.DeSerialize(inputModel, ref engineInput);

                var computationalResult = new ComputationalResult();
                var analysis = new OverseerConsultant(engineInput.Analysis, computationalResult);

                //Set the version of overseer that we have created this file for
                engineInput.Analysis.Version = version;

                analysis.PreCalculate();

                // Calculate runs only if PreCalculate left no messages, so a pre-check message
                // skips the main calculation, but the model is still serialised and returned.
                if(computationalResult.Messages.IsEmpty()) {
                    analysis.Calculate();
                }

                if(computationalResult.Messages.Any()) {
                    foreach(var message in computationalResult.Messages) {
                        // Each message is followed by a full stop and two spaces, so messages "A"
                        // and "B" appended to an empty string give "A.  B.  ".
                        messages = messages + message + ".  ";
                    }
                }

                var reportProvider = SchemaReportProvider.Create(reportDocType);
                outputModel = reportProvider.Serialise(engineInput);

                var reportXpsProvider = DocumentReportProvider.Create(reportEntity);


                if(reportXpsProvider != null) {
                    reportDocument = reportXpsProvider.GetReport(analysis, ref messages);
                }
                return computationalResult.Success ? Job.Success : Job.Failure; 

            } catch(Exception e) {
                // Any exception ends here, including the validation failure thrown by DeSerialize.
                // Its text is appended with no separator, and outputModel may be left as passed.
                messages = messages + e.Message;
                return Job.Failure;
            }
        }

        public int EvalulateStockUnits(string enterpriseReconciliation, string inputModel, ref string outputModel, ref string messages) {
            try {
                var engineInput = new TalbeVioRequest();

                this.DeSerialize(inputModel, ref engineInput);

                var computationalResult = new ComputationalResult();
                var analysis = new OverseerConsultant(engineInput.Analysis, computationalResult);

                analysis.CalculateEnterpriseMetabolicAndStockUnits(enterpriseReconciliation);

                if(computationalResult.Messages.Any()) {
                    foreach(var message in computationalResult.Messages) {
                        messages = messages + message + ".  ";
                    }
                }

                // Unlike Evaluate, the output is always serialised as XML and no report document
                // is produced.
                var reportProvider = SchemaReportProvider.Create("xml");
                outputModel = reportProvider.Serialise(engineInput);
                return computationalResult.Success ? Job.Success : Job.Failure;

            } catch(Exception e) {
                messages = messages + e.Message;
                return Job.Failure;
            }
        }

        public static bool IsSecurityKeyValid(string developerKey, ref string message) {
            try {
                return ApplicationSecurity.Validate(developerKey);
            } catch(Exception e) {
                message = message + e.Message;
                return false;
            }
        }

        /// <summary>
        /// Validation runs before deserialisation, so malformed input throws
        /// TalbeVioInvalidDataException carrying the validator's message and the request is never
        /// populated.
        /// </summary>
        private void DeSerialize(string inputModel, ref TalbeVioRequest inputEngine) {
            if(!OverseerXmlValidation.Validate(inputModel)) {
                throw new TalbeVioInvalidDataException("Failed validating XML [" + OverseerXmlValidation.Message + "]");
            }

            OverseerSchemaIO.DeSerialise(inputModel, ref inputEngine);
            inputEngine.RequestTime = DateTime.Now;
        }

    }
}
