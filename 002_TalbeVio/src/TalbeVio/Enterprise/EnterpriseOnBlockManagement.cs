using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Supplements;
using Lorrora.Lib;

namespace TalbeVio.Enterprise
{
	/// <summary>
	/// Used by the engine to organize the relationship between livestock enterprises and Blocks.
	/// The creation of EnterpriseOnBlock objects are created in the PageTwoxOne all ending with an Edit.PageTwoxOneEdit for the Edit UI.
	/// </summary>
	internal class EnterpriseOnBlockManagement : List<EnterpriseOnBlock>
	{
		/// <summary>
		/// Created on first access, so ProductOut never returns null.
		/// </summary>
		private CompositeNutrient _enterpriseProductOut;
		public CompositeNutrient ProductOut
		{
			get
			{
				if (_enterpriseProductOut == null)
				{
					_enterpriseProductOut = new CompositeNutrient();
				}
				return _enterpriseProductOut;
			}
		}

		/// <summary>
		/// The block's ReGrasp enterprise, if any; it then sets the block's run-off propensity.
		/// </summary>
		public Farm.Block.Soil.ReGraspEnterpriseManager ReGraspEnterprise { get; set; }
		
		/// <summary>
		/// Returns those records where the destination is the pasture.
		/// </summary>
		/// <returns></returns>
		public IEnumerable<EnterpriseOnBlock> GetEnterprisesGrazingPasture()
		{
			return this.Where(p => { return IsEnterpriseOnBlock(p.Enterprise.Id); });
		}

		/// <summary>
		/// Makes sure that 100% of the pasture is eaten be animals.
		/// </summary>
		public void PastureConsumedValidation()
		{
			double result = this.Sum(p => p.PercentageOfPastureConsumed);
			// Compared with tolerance rather than exact equality, since summed doubles such as
			// 33.3 + 33.3 + 33.4 may not be exactly 100. An empty list sums to 0 and throws.
			if (result.AlmostEquals(100.0) == false)
			{
				throw new TalbeVioValidationException(string.Empty, string.Format("  The total percentage of pasture eaten by animals must equal 100%.  Currently only {0} % is consumed.", result));
			}
		}

		/// <summary>
		/// Returns the area of the pasture that was consumed by a livestock
		/// enterprise.
		/// </summary>
		/// <param name="enterpriseId"></param>
		/// <returns></returns>
		public double GetAreaOfPastureConsumed(int enterpriseId)
		{
			// Each record adds block area times its share. For example, a 10 ha block at 40% adds
			// 4 ha.
			return this.Where(p => { return p.Enterprise.Id == enterpriseId; }).Sum(p => { return p.Block.Area * p.PercentageOfPastureConsumed / 100.00; });
		}

		/// <summary>
		/// Returns true if a LivestockEnterprise is on a Block.  This is used by the UI and the PageTwoxOne.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <returns></returns>
		public bool IsEnterpriseOnBlock<T>() where T : LivestockEnterprise
		{
			// SingleOrDefault throws InvalidOperationException if more than one record holds an
			// enterprise of type T.
			EnterpriseOnBlock result = this.Where(p => { return p.Enterprise is T; }).SingleOrDefault();

			if (result == null)
				return false;

			return IsEnterpriseOnBlock(result.Enterprise.Id);
		}

		/// <summary>
		/// Returns true if a LivestockEnterprise is on a Block.  This is used by the UI and the PageTwoxOne.
		/// </summary>
		/// <param name="enterpriseId"></param>
		/// <returns></returns>
		public bool IsEnterpriseOnBlock(int enterpriseId)
		{
			// A record with a 0% share does not count as being on the block.
			return Exists(p => p.Enterprise.Id == enterpriseId && p.PercentageOfPastureConsumed > 0);
		}

		/// <summary>
		/// Returns the sum of the pasture utilisation by all the EnterpriseOnBlock records in the list.
		/// </summary>
		/// <returns></returns>
		public double GetPastureUtilisation()
		{
			return GetPastureUtilisation(0.0);
		}

		/// <summary>
		/// Returns the sum of the pasture utilisation by all the EnterpriseOnBlock records in the list.
		/// </summary>
		/// <returns></returns>
		public double GetPastureUtilisation(double utilisationPercentage)
		{
			double result = 0.0;

			// result = area consumed.
			if (utilisationPercentage > 0.0)
			{
				result = utilisationPercentage / 100.0;
			}
			else
			{
				result = this.Sum(p => p.GetPastureUtilisation());
			}

			return result;
		}

		/// <summary>
		/// Updates the figures for crop consumed by a livestock enterprise.
		/// </summary>
		/// <param name="month"></param>
		/// <param name="enterprise"></param>
		/// <param name="destination"></param>
		/// <param name="supplement"></param>
		/// <param name="cropArea"></param>
		public void AddCropDefoliation(MonthEnum month, LivestockEnterprise enterprise, DefoliationFateEnum destination, SupplementComponent supplement, double cropArea)
		{
			const double CUT_AND_CARRY_EFFICIENCY = 0.75;

			// The paramter, supplement, already takes percentage into account.
			double areaConsumed = CUT_AND_CARRY_EFFICIENCY * cropArea;

			// Weighted accordingly.
			enterprise.CropWeightDigested += supplement.DryMatter * supplement.Digestibility * areaConsumed; // dz/dt
			enterprise.CropWeightDigestedDryMatter += supplement.DryMatter * areaConsumed;

			// Turning the ConsumedSupplement intu a monthly value, and adding on this invocation.
			enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].PlusEquals(supplement, areaConsumed);
		}

		/// <summary>
		/// The total percentage of clover garzed by all livestock enterprises.
		/// </summary>
		/// <param name="clover"></param>
		/// <returns></returns>
		public double GetCloverContent(CloverLevelsEnum clover)
		{
			// Weighted by each record's share of pasture. For example, 0.3 at 50% and 0.1 at 50%
			// give 0.2.
			return this.Sum(p => p.Enterprise.GetCloverProportion(clover) * p.PercentageOfPastureConsumed / 100.0);
		}

		/// <summary>
		/// Sum of the per-record ratios; an empty list gives 0.
		/// </summary>
		public double CalculateTransferToCampRatio(bool hasBorderDyke)
		{
			double result = 0.0;

			foreach (EnterpriseOnBlock item in this)
			{
				result += item.CalculateTransferToCampRatio(hasBorderDyke);
			}

			return result;
		}
	}
}
