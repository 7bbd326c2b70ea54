/*
 * Fills a model request with default values through the default factory. An invalid-data failure
 * becomes a computational-error message on the result instead of propagating; other exceptions are
 * not caught.
 */
using TalbeVio.Defaults;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Analysis
{
    internal class JobModelRequestDefaults : JobModelRequest
    {
        protected override void ProcessRequest(TalbeVioModelRequestItem request, ComputationalResult result)
        {
            try
            {
                DefaultFactory.ObtainDefaultFor(request);
            }
            catch (TalbeVioInvalidDataException ex)
            {
                // The exception's ID and message are carried into the engine message.
                result.Messages.Add(new EngineInformation(ex.ID, ex.Message, EngineInformation.InformationType.emComputationalError));
            }
        }
    }
}
