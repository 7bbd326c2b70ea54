/*
 * Produces soil test defaults for a fruit crop block by adding the request's fruit crop type as a
 * management rule before the base block is built.
 */
using TalbeVio.Defaults.Model;
using TalbeVio.Farm;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural{
    internal class FruitBlockSoilTestDefaultModel : SoilTestDefaultModel{
        public FruitBlockSoilTestDefaultModel(ModelSoilTestRequest request) : base(request, BlockTypeEnum.FruitCrop){
        }

        protected override BaseBlock CreateBlock(FarmManagement manager, BlockTypeEnum typeOfBlock) {
            var fruitCropRequest = Request as ModelFruitCropSoilTestRequest;

            var rule = new FruitCropManagementRuleType { CropType = fruitCropRequest.TypeOfFruitCropBlock };
            // The rule is added before base.CreateBlock, so it is already among the manager's
            // rules when BaseBlockFactory.Create receives the manager.
            manager.Scenario.Management.ListOfOtherManagementRules.Add(rule);
            return base.CreateBlock(manager, typeOfBlock);
        }
    }
}
