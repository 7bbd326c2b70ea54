/*
 * Looks up the typical yield and its units for a fruit crop block type through ProduceFactory and
 * copies them into the request's Result. If an exception occurs, Success is set to 1 and the
 * message is stored. The exception is then rethrown wrapped, so the caller gets both the Result
 * fields and the exception.
 */
using System;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using TalbeVio.Farm.Block.ObjectModel.Horticultural.Data;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    class FruitBlockTypicalYieldDefaultModel :
        IComputational
    {
        private ModelFruitCropTypicalYieldRequest _request;
        
        public FruitBlockTypicalYieldDefaultModel(ModelFruitCropTypicalYieldRequest request)
        {
            _request = request;
        }

        #region IComputational Members
        public void Calculate() 
        {
            try
            {
                Produce crop = ProduceFactory.Create(_request.TypeOfFruitCropBlock);
                _request.Result.TypicalYield = crop.TypicalYield;
                _request.Result.TypicalYieldUnits = crop.ProductUnits;
            }
            catch (Exception ex)
            {
                _request.Result.Success = 1;
                _request.Result.ErrorMessage = ex.Message;
                throw new TalbeVioComputationalException("FruitBlockTypicalYieldDefaultModel", ex.Message, ex);
            }
        }
        #endregion

    }
}
