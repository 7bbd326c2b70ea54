/*
 * Holds one supplement's record: name, classification enums, a nutrient list, and dry matter,
 * digestibility, energy and emission figures.
 */
using System.Collections.Generic;

namespace TalbeVio.Schema.Database
{
	public class SupplementData
	{
		public string Name { get; set; }
		public SupplementCategoryEnum Category { get; set; }
		public PastureTypeEnum TypeOfPasture { get; set; }
		public SupplementGeneralTypeEnum GeneralType { get; set; }
		private List<NutrientItemType> _nutrients;
		public List<NutrientItemType> Nutrients {
			get
			{
				// The list is created on first read, so callers can add to Nutrients without a
				// null check, even after null was assigned.
				if (_nutrients == null)
				{
					_nutrients = new List<NutrientItemType>();
				}
				return _nutrients;
			}
			set
			{
				_nutrients = value;
			}
		}
		public double DryMatter { get; set; }
		public double Digestability { get; set; }
		public double MetabolicEnergy { get; set; }
		public double EmissionFactorCO2 { get; set; }
		public double EmissionFactorEnergy { get; set; }
	}
}
