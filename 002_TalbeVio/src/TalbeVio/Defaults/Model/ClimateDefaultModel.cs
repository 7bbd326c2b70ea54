using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.Geographic.NZ;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using System;

namespace TalbeVio.Defaults.Model
{
    /// <summary> <para>
    /// The climate part of the model encapsulates the methods to calculate seasonal and annual climatic conditions using site information (eg latitude, longitude). </para>
    /// </summary>
    internal class ClimateDefaultModel : IComputational
    {
        /// <summary> container for request
        /// </summary>
        private ModelClimateRequest _request;

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="request"></param>
        public ClimateDefaultModel(ModelClimateRequest request)
        {
            _request = request;

        }

        /// <summary>
        /// Method to compute using the parameters
        /// </summary>
        public void Calculate()
        {
            // Fills the request result with climate defaults worked out from region, nearest town,
            // altitude, latitude and distance from the coast.
            try
            {
                GeographicRegion region = GeographicFactory.Create(_request.Region, _request.NearestTown);

                var locationInfo = new BlockClimateType()
                {
                    Altitude_m = _request.Altitude_m,
                    Latitude_deg = _request.Latitude_deg
                };

                // Slope is always set to flat, so these defaults do not depend on slope.
                var climate = new ClimateData(locationInfo, region, _request.DistanceFromCoast_km, SlopeEnum.Flat);

                // Success is 0 on the normal path and 1 after a failure.
                _request.Result.Success = (int)ErrorLevel.Success;
                _request.Result.Temperature = climate.MeanAnnualTemperature.Round(1);

                _request.Result.RainfallSeasonalVariation = climate.RainfallSeasonalVariation;

                _request.Result.AnnualPET = climate.AnnualPET;
                _request.Result.AnnualPET_mm = climate.AnnualPET_mm;

                _request.Result.SeasonalPET = climate.PETSeasonalVariation;

            }
            catch (Exception ex)
            {

                // The failure is written into the result before the exception is thrown again, so
                // a caller holding the request can still read the error message.
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = ex.Message;
                // The original exception is passed on as the inner exception, so its stack trace
                // is kept.
                throw new TalbeVioComputationalException("ClimateDefaultModel", ex.Message, ex);

            }
        }

    }
}
