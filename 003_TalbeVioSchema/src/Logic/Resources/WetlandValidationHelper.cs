using System;
using System.Linq;

namespace TalbeVio.Schema.Logic.Resources
{
	/// <summary>
	/// A helper class for wetland validation
	/// </summary>
	public static class WetlandValidationHelper
	{
		/// <summary>
		/// Calculates the total area allocated to this wetland from the associated catchment blocks
		/// </summary>
		public static double GetTotalAllocatedArea(WetlandType wetland, OverseerAnalysisTypeScenario scenario)
		{
			// Adds up each block's percentage share of the catchment. For example, a 50 ha
			// catchment with blocks at 30% and 20% gives 15 + 10 = 25.0, rounded to 1 decimal.
			double list = 0;
			for (var i = 0; i < scenario.Resources.ListOfBlocks.Count(); i++)
			{
				var block = scenario.Resources.ListOfBlocks[i];
				// Blocks that do not allow a wetland catchment are left out even if the wetland
				// lists them.
				if (block.IsWetlandCatchmentAllowed())
				{
					var catchmentBlock = wetland.ListOfBlocks.FirstOrDefault(p => p.BlockID == block.ID);
					if (catchmentBlock != null)
					{
						list += (wetland.CatchmentArea * catchmentBlock.Value / 100);
					}
				}
			}
			return DoubleHelper.Round(list, 1);
		}
	}
}
