/*
 * Fills the result of a crop typical-yield request in place. For the listed crop categories it
 * looks up a default yield and its unit from crop data; any other category only gets a dry-matter
 * unit label. Any failure is recorded on the result and then rethrown, wrapped.
 */
namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    using System;
    using System.Linq;

    using TalbeVio.Generic;
    using TalbeVio.Generic.ErrorHandling.Exceptions;
    using TalbeVio.Schema;

    /// <summary>
    /// Crop block typical yield default model.
    /// </summary>
    internal class CropBlockTypicalYieldDefaultModel : IComputational
    {
        private ModelCropTypicalYieldRequest _request;

        public CropBlockTypicalYieldDefaultModel(ModelCropTypicalYieldRequest request)
        {
            _request = request;
        }

        public void Calculate()
        {
            try
            {
                // An Undefined crop type is rejected before any lookup, and the catch below turns
                // it into a recorded, wrapped error.
                if (_request.TypeOfCrop == CropSeqNumEnum.Undefined)
                {
                    throw new NotSupportedException(string.Format("Unsupported crop type [{0}]", _request.TypeOfCrop));
                }

                if (new[] { CropCategoriesEnum.Grain, CropCategoriesEnum.VegGreen, CropCategoriesEnum.VegLegumes, CropCategoriesEnum.Seed, CropCategoriesEnum.VegRoot, CropCategoriesEnum.VegOther, CropCategoriesEnum.VegOther }.Contains(_request.Category))
                {
                    var seqNum = _request.TypeOfCrop;
                    _request.Result.TypicalYield = CropData.GetCropDefaultYield(seqNum, _request.ChineseCut);

                    // The stored unit is numeric, so it is rounded and converted to the unit enum,
                    // and its description follows "T/ha ".
                    var u = Utils.GetEnum<CropTypicalYieldUnitsEnum>(CropData.GetCropData(seqNum, CropDataEnum.Crop_TypicalYieldUnits).Round());
                    _request.Result.TypicalYieldUnits = "T/ha " + Utils.GetEnumAttributeDescription(u);
                }
                else
                {
                    // No TypicalYield is set for these categories, only the unit label.
                    _request.Result.TypicalYieldUnits = "T/ha " + Utils.GetEnumAttributeDescription(CropTypicalYieldUnitsEnum.DryMatter);
                }
            }
            catch (Exception ex)
            {
                // The error is written onto the request's result before rethrowing, so callers
                // holding the request can still read the message.
                _request.Result.Success = 1;
                _request.Result.ErrorMessage = ex.Message;
                throw new TalbeVioComputationalException("CropBlockTypicalYieldDefaultModel", ex.Message, ex);
            }
        }
    }
}
