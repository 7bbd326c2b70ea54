/*
 * Turns a supplement amount request into DryMatterAmountArgs, runs a DryMatterAmountCalculator on
 * them, and writes the value and a status back into the request's Result. Calculate depends on
 * Convert. Convert copies the two fields that every parameter kind shares, then copies further
 * fields depending on the runtime class of the parameters object. Any exception marks the Result
 * as failed with the message and is then rethrown, wrapped in a TalbeVioComputationalException.
 */
using System;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Supplements;
using TalbeVio.Schema;

namespace TalbeVio.Defaults.Model
{
    class SupplementDryMatterAmountConversionModel:
        IComputational
    {
        private ModelSupplementAmountRequest _request;

        public SupplementDryMatterAmountConversionModel(ModelSupplementAmountRequest request)
        {
            _request = request;
        }

        public static DryMatterAmountArgs Convert(ModelSupplementAmountRequest request)
        {
            DryMatterAmountArgs args = new DryMatterAmountArgs()
            {
                TypeOfDryMatter = request.Parameters.TypeOfDryMatter,
                PastureType = request.Parameters.PastureType
            };

            // The match is on the bare runtime class name, so a subclass or any unlisted parameter
            // type falls to default. In that case only TypeOfDryMatter and PastureType reach the
            // calculator.
            switch (request.Parameters.GetType().Name)
            {
                case "ModelSupplementDryWeightParameters":
                    var paramsDryWeight = request.Parameters as ModelSupplementDryWeightParameters;
                    // Dry weight input carries Weight_t and the Wilted flag; the other cases carry
                    // volume, bale or cut data together with a packaging method.
                    args.IsDryWeight = paramsDryWeight.IsDryWeight;
                    args.Weight = paramsDryWeight.Weight_t;
                    args.Wilted = paramsDryWeight.Wilted;
                    break;
                case "ModelSupplementMaterialParameters":
                    var paramsMaterial = request.Parameters as ModelSupplementMaterialParameters;
                    args.Volume_cubicmetres = paramsMaterial.Volume_cubicmetres;
                    args.PackagingMethod = paramsMaterial.PackagingMethod;
                    break;
                case "ModelSupplementBaleParameters":
                    var paramsBales = request.Parameters as ModelSupplementBaleParameters;
                    args.BaleDepth_cm = paramsBales.BaleDepth_cm;
                    args.BaleEquivalents = paramsBales.BaleEquivalents;
                    args.BaleHeight_cm = paramsBales.BaleHeight_cm;
                    args.BaleWidth_cm = paramsBales.BaleWidth_cm;
                    args.NumberOfBales = paramsBales.NumberOfBales;
                    args.PackagingMethod = paramsBales.PackagingMethod;
                    break;
                case "ModelSupplementCutParameters":
                    var paramsCut = request.Parameters as ModelSupplementCutParameters;
                    args.AreaCut = paramsCut.AreaCut;
                    args.NumberCuts = paramsCut.NumberCuts;
                    args.NumberCutsAutumn = paramsCut.NumberCutsAutumn;
                    args.PackagingMethod = paramsCut.PackagingMethod;
                    break;
                default:
                    break;
            }
            return args;
        }

        #region IComputational Members

        public void Calculate()
        {
            try
            {
                DryMatterAmountArgs args = Convert(_request);
                Supplements.DryMatterAmountCalculator model = new DryMatterAmountCalculator();
                // The calculator's output passes through Round(1) before it is stored, so
                // Result.Value never holds the raw figure.
                _request.Result.Value = model.Calculate(args).Round(1);
                _request.Result.Success = (int)ErrorLevel.Success;
            }
            catch (Exception ex)
            {
                // The Result is filled in before the rethrow, so a caller that catches the
                // exception can still read the failure status and message from the request.
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = ex.Message;
                throw new TalbeVioComputationalException("SupplementDryMatterAmountConversionModel", ex.Message, ex);
            }
        }
        #endregion
    }
}
