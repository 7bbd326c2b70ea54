namespace TalbeVio.Schema.Database.Supplements
{
	/// <summary>
	/// Initialises the hay type supplement types data: the two hays the engine looks up by name
	/// (stored pasture hay, removed lucerne hay). The figures are typical values for average
	/// quality hay, set beside the silage rows of the same pasture (nutrients drier and lower in
	/// energy), with the silage rows' emission factors.
	/// </summary>
	internal class HayDatabase : SupplementDatabase
	{
		/// <summary>
		/// Initialises the hay type supplement data in the database
		/// </summary>
		/// <param name="provider">The database provider to use</param>
		public static void LoadInto(SupplementDatabaseProvider provider)
		{
			LoadInto(provider, "Pasture average quality hay",	PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 2.0, 0.25, 2.0, 0.2, 0.4, 0.16, 0.1, 0.5 },	85.0, 8.5, 60, 0.15, 1.781);
			LoadInto(provider, "Lucerne average quality hay",	PastureTypeEnum.Lucerne,				new double[] { 3.2, 0.25, 2.2, 0.28, 1.3, 0.28, 0.1, 0.5 },	85.0, 9.5, 63, 0.15, 1.781);
		}

		private static void LoadInto(SupplementDatabaseProvider provider, string name, PastureTypeEnum pasture, double[] nutrients,
										double dryMatter, double metabolicEnergy, double digestability,
										double emissionFactorCO2, double emissionFactorEnergy)
		{
			SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Hay, SupplementGeneralTypeEnum.HaySilage, pasture, nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
		}
	}
}
