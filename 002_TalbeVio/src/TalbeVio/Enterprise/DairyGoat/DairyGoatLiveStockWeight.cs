/*
 * Dairy-goat overrides of the livestock weight rules: weaning weight can fall back to a share of
 * the female weight, the mature start age is fixed at 60, and weaned age is always zero.
 */
namespace TalbeVio.Enterprise.DairyGoat
{
	using System;
	using TalbeVio.Schema;

	internal class DairyGoatLiveStockWeight : LiveStockWeight
	{
		public DairyGoatLiveStockWeight(StockClassType stockClass, double srw, WeightProportion getWeightProportion) : base(stockClass, srw, getWeightProportion) { }

		public override double GetWeaningWeight(int lactactionLength, double femaleWeight, double defaultWeaningWeight = 0)
		{
			double result = defaultWeaningWeight;
			// A zero default means none was given, so the result is the female weight times the
			// proportion at age 1, or at MaxAge if that is smaller; lactation length is not used.
			if (Utils.IsZero(result))
			{
				result = femaleWeight * this.GetWeightProportionAtAge(Math.Min(this.MaxAge, 1));
			}
			return result;
		}

		protected override int GetMatureStartAge()
		{
			return 60;
		}

		public override int GetWeanedAge(int lactationLength)
		{
			return 0;
		}
	}
}
