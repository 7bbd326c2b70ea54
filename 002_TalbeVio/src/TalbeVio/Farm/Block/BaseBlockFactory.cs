/*
 * Builds the engine's block objects from a scenario's block definitions and adds them to
 * FarmManagement.Blocks, with every pastoral block before any other kind. For each block the right
 * concrete type is chosen, fertiliser management is created where the type has one, and harvest
 * supplement rules are attached where they apply. Grazing animals are linked by looking up their
 * enterprise in farmManager.Enterprises, so enterprises must be loaded before blocks are created.
 * Each link is registered both on the block's EnterpriseManager and in the farm-wide
 * AnimalsOnBlock list.
 */
using System.Linq;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using System.Collections.Generic;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Block.ObjectModel.Horticultural.Data;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Block.ObjectModel.CutAndCarry;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Farm.Block.ObjectModel.Other;
using TalbeVio.Supplements;

namespace TalbeVio.Farm.Block
{
    internal static class BaseBlockFactory
    {

        public static void Create(FarmManagement farmManager)
        {
            Create(farmManager.Scenario, farmManager);
        }

        /// <summary>
        /// First create the pastoral blocks in the order they appear on the scenario, then the other blocks in the order they appear.
        /// This is so all the pastoral blocks are loaded first.
        /// </summary>
        public static void Create(OverseerAnalysisTypeScenario scenario, FarmManagement farmManager)
        {
            //Add the pastoral blocks first
            foreach (var pastBlock in scenario.Resources.ListOfBlocks.OfType<PastoralBlockType>())
            {
                // The first pass selects by runtime type and the second skips by the TypeOfBlock
                // value, so together they keep pastoral blocks ahead of all others.
                farmManager.Blocks.Add(Create(farmManager, pastBlock));
            }
            
            //Add the crop blocks
            foreach (var block in scenario.Resources.ListOfBlocks)
            {
                if (block.TypeOfBlock != BlockTypeEnum.Pastoral)
                {
                    farmManager.Blocks.Add(Create(farmManager, block));
                }
            }

        }

        public static BaseBlock Create(FarmManagement farmManager, BlockType b)
        {
            List<HarvestSupplementRuleType> harvestSupplementRules = null;

            string t = b.GetType().Name;
            // The switch matches the exact runtime class name, so a subclass of one of these types
            // falls through to the default case and throws.
            switch (t)
            {
                case "PastoralBlockType":
                    var pastoralBlock = b as PastoralBlockType;
                    var pastural = new PastoralBlock(pastoralBlock, farmManager);
                    // Animals are attached before fertiliser management is created here; the fruit
                    // case does these two steps in the opposite order.
                    LoadAnimalsOnBlock(farmManager, pastoralBlock.ListOfAnimalTypes, pastural);
                    pastural.CreateFertiliserManagement();

                    harvestSupplementRules = GetHarvestSupplementRules(farmManager, pastoralBlock);
                    pastural.SupplementRemoval = new SupplementsRemoved(farmManager, harvestSupplementRules);
                    return pastural;

                case "FodderCropBlockType":
                    var fodderblock = b as FodderCropBlockType;
                    var fodderCropBlock = new FodderCropBlock(fodderblock, farmManager);
                    fodderCropBlock.CreateFertiliserManagement();
                    return fodderCropBlock;

                case "CutAndCarryBlockType":
                    var cutAndCarryBlock = b as CutAndCarryBlockType;
                    var cutAndCarry = new CutCarryBlock(cutAndCarryBlock, farmManager);
                    cutAndCarry.CreateFertiliserManagement();

                    harvestSupplementRules = GetHarvestSupplementRules(farmManager, cutAndCarryBlock);
                    cutAndCarry.SupplementRemoval = new SupplementsRemoved(farmManager, harvestSupplementRules);
                    return cutAndCarry;

                case "FruitCropBlockType":
                    var fruitBlock = b as FruitCropBlockType;

                    FruitCropManagementRuleType rule = null;

                    // The first FruitCropManagementRuleType whose BlockID matches is used, and any
                    // later matches are ignored.
                    foreach (var item in farmManager.Scenario.Management.ListOfOtherManagementRules)
                    {
                        var candidate = item as FruitCropManagementRuleType;
                        if (candidate != null && candidate.BlockID == fruitBlock.ID)
                        {
                            rule = candidate;
                            break;
                        }
                    }

                    if (rule == null)
                    {
                        // A fruit block without a matching rule stops the whole build, because its
                        // produce type comes from the rule.
                        throw new System.NotImplementedException("The Fruit block [" + fruitBlock.ID + "] does not have an associated management option!");
                    }
                    else
                    {
                        var fruitGrowingBlock = new FruitBlock(fruitBlock, ProduceFactory.Create(rule.CropType),
                                                                 rule, farmManager);
                        fruitGrowingBlock.CreateFertiliserManagement();
                        LoadAnimalsOnBlock(farmManager, fruitBlock.ListOfAnimalTypes, fruitGrowingBlock);
                        return fruitGrowingBlock;
                    }    

                case "ArableCropBlockType":
                    var vegCropBlock = b as ArableCropBlockType;
                    var vegCrop = new CropBlock(vegCropBlock, farmManager);
                    vegCrop.CreateFertiliserManagement();
                    return vegCrop;

                case "TreeBlockType":
                    // Tree, riparian, wetland and house blocks get no fertiliser management,
                    // animals or supplement rules.
                    return new TreeBlock(b as TreeBlockType, farmManager);

                case "RiparianBlockType":
                    return new RiparianBlock(b as RiparianBlockType, farmManager);

                case "WetlandsBlockType":
                    return new WetLandBlock(b as WetlandsBlockType, farmManager);

                case "HouseBlockType":
                    return new HouseBlock(b as HouseBlockType, farmManager);

                default:
                    throw new System.NotImplementedException("The block [" + b.ToString() + "] is not supported by this engine");
            }
        }

        /// <summary>
        /// Returns every harvest supplement rule whose BlockID equals the block's ID, or an empty
        /// list when none match.
        /// </summary>
        private static List<HarvestSupplementRuleType> GetHarvestSupplementRules(FarmManagement farmManager, BlockType block)
        {
            var q = from p in farmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<HarvestSupplementRuleType>()
                    where p.BlockID == block.ID
                    select p;

            return q.ToList();
        }

        
        /// <summary>
        /// Throws on the first animal entry whose EnterpriseID has no enterprise. Entries handled
        /// before it stay registered on the block and the farm.
        /// </summary>
        private static void LoadAnimalsOnBlock(FarmManagement farmManager, List<AnimalOnBlockType> onBlock, BaseBlock targetBlock)
        {
            EnterpriseOnBlock block = null;
            LivestockEnterprise livestock = null;
            foreach (var animal in onBlock)
            {
                livestock = farmManager.Enterprises.Find(item => item.Id == animal.EnterpriseID);
                if (livestock != null)
                {
                    block = EnterpriseOnBlockFactory.Create(targetBlock, livestock, animal);
                    AddEnterpriseOnBlock(block, farmManager, targetBlock);
                }
                else
                {
                    throw new
                            TalbeVioInvalidDataException("An enterprise is grazing on a block but no enterprise with ID="
                                                              + animal.EnterpriseID + " can be found on the Farm!");
                }
            }
        }

        /// <summary>
        /// Both lists receive the same object, so the block and the farm-wide list share one
        /// instance.
        /// </summary>
        private static void AddEnterpriseOnBlock(EnterpriseOnBlock onBlock, FarmManagement nutBudAnal, BaseBlock block)
        {
            block.EnterpriseManager.Add(onBlock);
            nutBudAnal.AnimalsOnBlock.Add(onBlock);
        }

    }
}
