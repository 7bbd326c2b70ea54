using TalbeVio.Defaults.Model;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Defaults
{
    /// <summary>
    /// Hands each model request to the default model that takes its type and runs it; a request
    /// type with no default model is invalid data.
    /// </summary>
    internal static class DefaultFactory
    {
        /// <summary>
        /// Nothing is returned, so any result comes from what Calculate does with the request it
        /// was built from.
        /// </summary>
        public static void ObtainDefaultFor(TalbeVioModelRequestItem request)
        {
            Create(request).Calculate();
        }

        private static IComputational Create(TalbeVioModelRequestItem request)
        {
            // Type patterns are tried from the top. A request type that derives from another
            // listed type must sit above it, or the base case takes it.
            switch (request)
            {
                case ModelClimateRequest climate: return new ClimateDefaultModel(climate);
                case ModelDefaultCalvingDayRequest calving: return new CalvingDayDefaultModel(calving);
                case ModelDairyProductionRequest dairy: return new DairyProductionDefaultModel(dairy);
                case ModelGreenHouseGasConstantsRequest greenHouseGas: return new GreenHouseGasDefaultModel(greenHouseGas);
                case ModelIrrigationConcentrationRequest irrigation: return new IrrigationConcentrationDefaultModel(irrigation);
                case ModelFruitCropSoilTestRequest fruitSoilTest: return new FruitBlockSoilTestDefaultModel(fruitSoilTest);
                // The three soil-test requests share SoilTestDefaultModel, and only the block type
                // passed in tells them apart.
                case ModelPastoralSoilTestRequest pastoralSoilTest: return new SoilTestDefaultModel(pastoralSoilTest, BlockTypeEnum.Pastoral);
                case ModelCutAndCarrySoilTestRequest cutAndCarrySoilTest: return new SoilTestDefaultModel(cutAndCarrySoilTest, BlockTypeEnum.CutAndCarry);
                case ModelArableCropSoilTestRequest arableSoilTest: return new SoilTestDefaultModel(arableSoilTest, BlockTypeEnum.Cropping);
                case ModelSoilTestAdvancedRequest soilTestAdvanced: return new SoilAdvancedTestDefaultModel(soilTestAdvanced);
                case ModelSupplementAmountRequest supplementAmount: return new SupplementDryMatterAmountConversionModel(supplementAmount);
                case ModelCropTypicalYieldRequest cropYield: return new CropBlockTypicalYieldDefaultModel(cropYield);
                case ModelFruitCropTypicalYieldRequest fruitYield: return new FruitBlockTypicalYieldDefaultModel(fruitYield);
                default:
                    // A null request matches no case and reaches here, where request.GetType()
                    // throws NullReferenceException instead of the invalid-data exception.
                    throw new TalbeVioInvalidDataException(string.Format("No default model for request [{0}]", request.GetType().Name));
            }
        }
    }
}
