/*
 * Runs a model request job. The XML input is validated and deserialised into a request set, and
 * each request is passed to the subclass's ProcessRequest with one shared ComputationalResult. The
 * whole set is serialised back as output only when no messages were collected. Any exception
 * becomes a failure code, with its message appended to messages.
 */
using System;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;

namespace TalbeVio.Analysis
{
    internal abstract class JobModelRequest
    {
        protected abstract void ProcessRequest(TalbeVioModelRequestItem request, ComputationalResult result);

        public int Evaluate(string inputModel, ref string outputModel, ref string messages)
        {
            try
            {
                var engineModelRequests = new TalbeVioModelRequest();
                DeSerialize(inputModel, ref engineModelRequests);

                var result = new ComputationalResult();
                foreach (var request in engineModelRequests.Requests)
                {
                    ProcessRequest(request, result);
                }

                // Any collected message marks the run as failed and leaves outputModel untouched.
                // Messages are joined with a period and two spaces.
                if (result.Messages.IsNotEmpty())
                {
                    foreach (var message in result.Messages)
                    {
                        messages += message + ".  ";
                    }

                    result.Success = false;
                }
                else
                {
                    outputModel = OverseerModelRequestIO.Serialise(engineModelRequests).ToString();
                }
                return (result.Success) ? Job.Success : Job.Failure;
            }
            catch (Exception ex)
            {
                // Exceptions land here, including the invalid-data exception DeSerialize throws
                // when validation fails.
                messages = messages + ex.Message;
                return Job.Failure;
            }
        }


        private void DeSerialize(string inputModel, ref TalbeVioModelRequest inputEngine)
        {
            // Validation runs before deserialisation, so malformed input is rejected with the
            // validator's message and never reaches the reader.
            if (OverseerXmlValidation.Validate(inputModel) == false)
            {
                throw new TalbeVioInvalidDataException("Failed validating XML [" + OverseerXmlValidation.Message +
                                                             "]");
            }


            OverseerModelRequestIO.DeSerialise(inputModel, ref inputEngine);
        }

       


    }
}
