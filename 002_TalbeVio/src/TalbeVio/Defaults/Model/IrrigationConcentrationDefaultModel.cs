/*
 * Fills a model request's result with the default irrigation nutrient concentrations for the
 * request's irrigation source, with units set to per hectare. The request given to the constructor
 * is both input and output: Calculate reads its IrrigationSource and writes into its Result. On
 * any exception the Result is marked failed with the message, and the error is rethrown wrapped.
 */
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Defaults.Model
{
    internal class IrrigationConcentrationDefaultModel : IComputational
    {
        private ModelIrrigationConcentrationRequest _request;

        public IrrigationConcentrationDefaultModel(ModelIrrigationConcentrationRequest request)
        {
            _request = request;
        }
        public void Calculate()
        {
            try
            {
                var defaultConcentration = IrrigationData.GetDefaultConcentration(_request.IrrigationSource);
                _request.Result.Concentrations = defaultConcentration.Values.ToList<NutrientItemType>();
                _request.Result.Units = IrrUnitsEnum.PerHa;
            }
            catch (Exception e)
            {
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = e.Message;
                // The original exception is kept as the inner exception, so callers get both the
                // failed Result and the cause.
                throw new TalbeVioComputationalException(nameof(IrrigationConcentrationDefaultModel), e.Message, e);
            }
        }
    }
}
