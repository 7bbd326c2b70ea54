/*
 * Seeds the supplement database with silage entries by calling the shared
 * SupplementDatabase.LoadInto once per product. The public LoadInto lists one product per row, and
 * the private overload fixes the category to Silage. That leaves each row to vary only in general
 * type, pasture type, an eight-value nutrient array and five figures. Rows are added in the order
 * listed.
 */
namespace TalbeVio.Schema.Database.Supplements
{
	/// <summary>
	/// Initialises the silage type supplement types data
	/// </summary>
	internal class SilageDatabase : SupplementDatabase
	{
		/// <summary>
		/// Initialises the silage type supplement data in the database
		/// </summary>
		/// <param name="provider">The database provider to use</param>
		public static void LoadInto(SupplementDatabaseProvider provider)
		{
			// After the array, the arguments are, in order, dry matter, metabolic energy,
			// digestibility and the CO2 and energy emission factors; here that is dry matter 22.5,
			// energy 11.0 and digestibility 75. All are doubles, so swapping two still compiles
			// and silently stores wrong values.
			LoadInto(provider, "Pasture good quality silage",		SupplementGeneralTypeEnum.HaySilage,	PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 2.9, 0.25, 2.5, 0.22, 0.5, 0.18, 0.14, 0.6 },	22.5, 11.0, 75, 0.15, 1.781);
			LoadInto(provider, "Pasture average quality silage",	SupplementGeneralTypeEnum.HaySilage,	PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 2.4, 0.3, 2.0, 0.23, 0.52, 0.18, 0.14, 0.5 },	25.0, 10.0, 68, 0.15, 1.781);
			LoadInto(provider, "Pasture poor quality silage",		SupplementGeneralTypeEnum.HaySilage,	PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.6, 0.3, 1.5, 0.23, 0.50, 0.18, 0.14, 0.5 },	35.0, 09.0, 62, 0.15, 1.781);
			LoadInto(provider, "Baleage",							SupplementGeneralTypeEnum.HaySilage,	PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.6, 0.3, 2.0, 0.23, 0.50, 0.17, 0.14, 0.4 },	35.0, 10.0, 68, 0.15, 1.781);
			LoadInto(provider, "Maize silage",						SupplementGeneralTypeEnum.Maizecerealsilage, PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.14, 0.2, 0.92, 0.1, 0.18, 0.12, 0.14, 0.1 },	33.0, 10.5, 72, 0.171, 1.564);
			LoadInto(provider, "Cereal silage",						SupplementGeneralTypeEnum.Maizecerealsilage, PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.6, 0.3, 2.0, 0.17, 0.3, 0.18, 0.14, 0.2 },		33.0, 10.0, 68, 0.150, 1.781);
			LoadInto(provider, "Triticale silage",					SupplementGeneralTypeEnum.Maizecerealsilage, PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.6, 0.3, 2.0, 0.17, 0.3, 0.18, 0.14, 0.2 },		33.0, 10.0, 68, 0.211, 1.168);
			// This is the only row tagged with Lucerne pasture; every other row uses
			// Ryegrasswhiteclover.
			LoadInto(provider, "Lucerne silage",					SupplementGeneralTypeEnum.HaySilage,	PastureTypeEnum.Lucerne,				new double[] { 3.68, 0.3, 2.4, 0.3, 1.4, 0.3, 0.15, 0.5},		28.0, 10.0, 68, 0.15, 1.781);
			LoadInto(provider, "Barley milky dough silage",			SupplementGeneralTypeEnum.Maizecerealsilage, PastureTypeEnum.Ryegrasswhiteclover,	new double[] { 1.6, 0.3, 2.0, 0.17, 0.3, 0.18, 0.14, 0.2 },		33.0, 10.0, 68, 0.15, 1.781);
		}

		/// <summary>
		/// Adds only the fixed Silage category before forwarding; every row-level argument passes
		/// through unchanged.
		/// </summary>
		private static void LoadInto(SupplementDatabaseProvider provider, string name, 
										SupplementGeneralTypeEnum generalType, PastureTypeEnum pasture, double[] nutrients, 
										double dryMatter, double metabolicEnergy, double digestability,
										double emissionFactorCO2, double emissionFactorEnergy)
		{
			SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Silage, generalType, pasture, nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);		
		}
	}
}
