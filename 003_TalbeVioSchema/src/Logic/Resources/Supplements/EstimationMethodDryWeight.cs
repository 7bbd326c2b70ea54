/*
 * Estimates a supplement's amount from its dry weight in tonnes and requires that weight to be
 * positive.
 */
using TalbeVio.Schema;

namespace TalbeVio.Schema.Logic.Resources.Supplements
{
	internal class EstimationMethodDryWeight : EstimationMethod
	{		
		public EstimationMethodDryWeight(SupplementType supplement)
			: base(supplement)
		{

		}

		public override double GetAmountUsed()
		{
			return Supplement.Weight_t;
		}

		public override void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Zero counts as missing, so both 0 and negative weights add the DryWeight.Amount
			// error.
			if (Supplement.Weight_t <= 0)
			{
				SchemaValidationHelper.AddError(errorHandler, errorKeys, "DryWeight.Amount", string.Format("Dry Weight is required for Supplement {0}", Supplement.ID));
			}
		}
	}
}
