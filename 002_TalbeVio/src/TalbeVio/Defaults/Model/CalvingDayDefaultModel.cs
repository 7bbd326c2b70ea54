/*
 * Fills a request's result with the median calving day of the region found from its region and
 * nearest town. On any exception, Calculate marks the result Failed, stores the message, and then
 * throws a TalbeVioComputationalException wrapping the original. Callers therefore see both the
 * failed result and the exception.
 */
using System;
using TalbeVio.Farm.Geographic.NZ;
using TalbeVio.Generic;
using TalbeVio.Schema;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Defaults.Model
{
    class CalvingDayDefaultModel : IComputational
    {
        ModelDefaultCalvingDayRequest _request;

        public CalvingDayDefaultModel(Schema.ModelDefaultCalvingDayRequest request)
        {
            _request = request;
        }

        public void Calculate()
        {
            try
            {
                Farm.Geographic.GeographicRegion r = GeographicFactory.Create(_request.Region, _request.NearestTown);
                _request.Result.Success = (int)ErrorLevel.Success;
                _request.Result.Value = r.MedianCalvingDay;
            }
            catch (Exception ex)
            {
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = ex.Message;
                throw new TalbeVioComputationalException("CalvingDefaultModel", ex.Message, ex);
            }
        }
    }
}
