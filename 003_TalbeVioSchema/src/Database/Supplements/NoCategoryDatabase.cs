namespace TalbeVio.Schema.Database.Supplements
{
	/// <summary>
	/// Initialises the base supplement types data
	/// </summary>
	internal class NoCategoryDatabase : SupplementDatabase
	{
		/// <summary>
		/// Initialises the base supplement data in the database
		/// </summary>
		/// <param name="provider">The database provider to use</param>
		public static void LoadInto(SupplementDatabaseProvider provider)
		{
			// Single entry with an empty name, all-zero values and the None category, standing as
			// the entry for supplements with no category.
			LoadInto(provider, "", PastureTypeEnum.Lucerne, new double[] { 0d, 0d, 0d, 0d, 0d, 0d, 0d, 0d }, 0d, 0d, 0d, 0d, 0d);
		}

		private static void LoadInto(SupplementDatabaseProvider provider, string name, 
										PastureTypeEnum pasture, double[] nutrients, 
										double dryMatter, double metabolicEnergy, double digestability,
										double emissionFactorCO2, double emissionFactorEnergy)
		{
			SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.None, SupplementGeneralTypeEnum.HaySilage, pasture, nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
		}
	}
}
