/*
 * Seeds the supplement database with straw and stover entries through SupplementDatabase.LoadInto.
 * Category Straws, general type HaySilage and an Undefined pasture type are fixed in the private
 * overload, so each row supplies only a name, an eight-value nutrient array and five figures.
 */
namespace TalbeVio.Schema.Database.Supplements
{
	/// <summary>
	/// Initialises the straw type supplement types data
	/// </summary>
	internal class StrawDatabase : SupplementDatabase
	{
		/// <summary>
		/// Initialises th straw type supplement data in the database
		/// </summary>
		/// <param name="provider">The database provider values</param>
		public static void LoadInto(SupplementDatabaseProvider provider)
		{
			// Every row shares dry matter 85, metabolic energy 7.5, digestibility 51 and emission
			// factors 0.025 and 0.187; only the name and the nutrient array differ.
			LoadInto(provider, "Barley straw",	new double[] { 0.64, 0.07, 1.8, 0.17, 0.3, 0.23, 0.14, 0.4 },	85, 7.5, 51, 0.025, 0.187);
			LoadInto(provider, "Wheat straw",	new double[] { 0.64, 0.07, 0.18, 0.17, 0.3, 0.23, 0.14, 0.4 },	85, 7.5, 51, 0.025, 0.187);
			LoadInto(provider, "Oat straw",		new double[] { 0.54, 0.10, 1.7, 0.17, 0.3, 0.23, 0.14, 0.4 },	85, 7.5, 51, 0.025, 0.187);
			LoadInto(provider, "Ryegrass straw", new double[] { 0.96, 0.18, 1.2, 0.17, 0.3, 0.23, 0.14, 0.4 },	85, 7.5, 51, 0.025, 0.187);
			LoadInto(provider, "Pea straw",		new double[] { 1.28, 0.2, 1.4, 0.17, 0.3, 0.23, 0.14, 0.4 },	85, 7.5, 51, 0.025, 0.187);
			LoadInto(provider, "Corn stover",	new double[] { 0.8, 1.8, 1.2, 0.15, 0.3, 0.16, 0.03, 0.1 },		85, 7.5, 51, 0.025, 0.187);
		}

		/// <summary>
		/// This overload is chosen by its parameter list, which has no pasture or general type
		/// argument.
		/// </summary>
		private static void LoadInto(SupplementDatabaseProvider provider, string name, double[] nutrients,
										double dryMatter, double metabolicEnergy, double digestability,
										double emissionFactorCO2, double emissionFactorEnergy)
		{
			SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Straws, SupplementGeneralTypeEnum.HaySilage, PastureTypeEnum.Undefined, nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
		}
	}
}
