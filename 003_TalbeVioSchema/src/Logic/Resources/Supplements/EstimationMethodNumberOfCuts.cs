/*
 * Estimates a supplement's amount from its number of cuts and validates the cut counts and the
 * packaging. The area cut is checked through a separate call.
 */
using TalbeVio.Schema;

namespace TalbeVio.Schema.Logic.Resources.Supplements
{
	internal class EstimationMethodNumberOfCuts : EstimationMethod
	{		
		public EstimationMethodNumberOfCuts(SupplementType supplement)
			: base(supplement)
		{

		}

		public override double GetAmountUsed()
		{
			return Supplement.NumberCuts;
		}

		public override void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// The main cuts must be positive and, added to the autumn cuts, total at most 8: 5 and
			// 3 pass, while 5 and 4 fail.
			if (Supplement.NumberCuts <= 0 || Supplement.NumberCuts + Supplement.NumberCutsAutumn > 8)
			{
				SchemaValidationHelper.AddError(errorHandler, errorKeys, "NumberOfCuts.Amount", string.Format("Total number of cuts must be greater than 0 and less than 8 for Supplement {0}", Supplement.ID));
			}

			// Packaging may be None only for direct feeding or a silage stack.
			if (Supplement.PackagingMethod == PackagingMethodEnum.None && Supplement.Category != SupplementCategoryEnum.DirectFeeding && !Supplement.SilageStack)
			{
				SchemaValidationHelper.AddError(errorHandler, errorKeys, "NumberOfCuts.Packaging", string.Format("A packaging method is required for Supplement {0}", Supplement.ID));
			}
		}

		/// <summary>
		/// Validate the area cut
		/// </summary>
		public void ValidateAreaCut(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Validate does not call this check; callers run it themselves.
			if (Supplement.AreaCut <= 0)
			{
				SchemaValidationHelper.AddError(errorHandler, errorKeys, "NumberOfCuts.AreaCut", string.Format("The Area cut is required for Supplement {0}", Supplement.ID));
			}
		}
	}
}
