/*
 * Adds validation errors for a single block. One check confirms that every animal entry on the
 * block refers to an enterprise defined in the scenario's resources. The other checks that the
 * block's total irrigation stays under 2000 mm. Both checks report through
 * SchemaValidationHelper.AddError, using a fixed key and the block's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
   internal static class BlockValidationHelper
   {
      public static void ValidateEnterprises(List<AnimalOnBlockType> animals, BlockType block, OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
      {
         foreach (AnimalOnBlockType onBlock in animals)
         {
            List<LivestockEnterpriseType> enterprises = scenario.Resources.ListOfEnterprises;

            if (!enterprises.Exists(p => p.ID == onBlock.EnterpriseID))
            {
               SchemaValidationHelper.AddError(errorHandler, errorkeys, "Enterprise.NotExistsOnFarm", String.Format("The block {0} has an enterprise associated with it that is not defined on the farm", block.Name));
               // Stops at the first unknown enterprise, so a block reports this error at most once
               // even when several animals fail.
               break;
            }
         }
      }

      public static void ValidateTotalIrrigationAmountApplied(OverseerAnalysisTypeScenario scenario, BlockType block, IErrorContainer errorHandler, ErrorValueDictionary errorkeys)
      {
         var rules = scenario.Management.ListOfOtherManagementRules.OfType<BlockIrrigationManagementRuleType>().Where(record => record.BlockID == block.ID);

         // Sums every month of every irrigation rule for this block. For example, two rules of
         // 1000 mm each give 2000, which fails because the test is >=.
         int mmApplied = rules.Sum(p => p.ListOfBlockIrrigationMonths.Sum(irr => irr.Amount_mm));
         if (mmApplied >= 2000)
         {
            SchemaValidationHelper.AddError(errorHandler, errorkeys, "Irrigation.AmountApplied", String.Format("Total amount of irrigation that is applied must be less than 2000 mm/yr for Block {0}", block.Name));
         }
      }
   }
}
