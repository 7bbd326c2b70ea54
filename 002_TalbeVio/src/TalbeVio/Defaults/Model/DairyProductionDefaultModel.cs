/*
 * Fills the result block of a dairy-defaults request with a lactation length and default milk
 * yield and composition. The lactation length comes from a regional lookup on region and nearest
 * town, and the milk figures come from the dairy enterprise for the breed and milk solids. Results
 * are written straight into the request passed to the constructor.
 */
using System;
using TalbeVio.Schema;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic;
using TalbeVio.Enterprise;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Defaults.Model
{
    internal class DairyProductionDefaultModel : IComputational
    {
        private ModelDairyProductionRequest _request;

        public DairyProductionDefaultModel(ModelDairyProductionRequest request)
        {
            _request = request;
        }

        public void Calculate()
        {
            try
            {
                var enterprise = new DairyEnterpriseType();
                var region = Farm.Geographic.NZ.GeographicFactory.Create(_request.Region, _request.NearestTown);


                // Written before the milk products are computed, so it stays set even if the later
                // steps throw.
                _request.Result.LactactionLength = region.LactationLength;

                var products = enterprise.GetDefaultMilkProducts(_request.Breed, _request.MilkSolids);

                _request.Result.FatYield = products.FatContent;
                _request.Result.MilkVolumeYield = products.Yield;
                _request.Result.MilkProtein = products.ProteinContent;

                _request.Result.MilkFatContent = products.FatContentProportion;
                _request.Result.MilkProteinContent = products.ProteinContentProportion;
            }
            catch (Exception ex)
            {
                // The failure is recorded on the result and also rethrown wrapped, so callers see
                // it either way.
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = ex.Message;
                throw new TalbeVioComputationalException("DairyProductionDefaultModel", ex.Message, ex);
            }

        }
    }
}
