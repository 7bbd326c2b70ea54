/*
 * Measures a supplement by volume: the amount used is its cubic-metre volume. Validation checks
 * the volume and the packaging method separately, so one call can report both errors.
 */
using System;

namespace TalbeVio.Schema.Logic.Resources.Supplements
{
   internal class EstimationMethodMaterialVolume : EstimationMethod
   {
      public EstimationMethodMaterialVolume(SupplementType supplement)
         : base(supplement)
      {
      }

      public override double GetAmountUsed()
      {
         return Supplement.Volume_cubicmetres;
      }

      public override void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
      {
         if (Supplement.Volume_cubicmetres <= 0)
         {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "MaterialVolume.Amount", String.Format("Volume is required for Supplement {0}", Supplement.ID));
         }

         // Packaging is required only when the supplement is not fed directly, is not a silage
         // stack, and has no packaging method set.
         if (Supplement.Category != SupplementCategoryEnum.DirectFeeding && !Supplement.SilageStack && Supplement.PackagingMethod == PackagingMethodEnum.None)
         {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "MaterialVolume.Packaging", String.Format("A packaging method is required for Supplement {0}", Supplement.ID));
         }
      }
   }
}
