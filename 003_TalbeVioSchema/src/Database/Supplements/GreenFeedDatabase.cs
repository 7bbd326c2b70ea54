/*
 * Registers ten green feed supplements with a provider. Each gets category Greenfeeds, general
 * type Other and pasture type Undefined, fixed by the private overload. The eight-value nutrient
 * array and the remaining figures pass through unchanged to SupplementDatabase.LoadInto. The
 * Sorghum and Japanese millet rows hold identical values and differ only in name.
 */
namespace TalbeVio.Schema.Database.Supplements
{
    internal class GreenFeedDatabase : SupplementDatabase
    {
        #region Static Methods

        /// <summary>
        /// Adds the rows in the listed order, one base LoadInto call per supplement.
        /// </summary>
        public static void LoadInto(SupplementDatabaseProvider provider)
        {
            LoadInto(provider, "Annual ryegrass", new double[] { 4.16, 0.3, 3.0, 0.22, 0.5, 0.18, 0.14, 0.2 }, 14.0, 12.5, 86.0, 0.844, 6.942);
            LoadInto(provider, "Turnips", new double[] { 3.2, 0.26, 2.0, 0.11, 0.35, 0.11, 0.09, 0.6 }, 10.0, 13.0, 89.0, 0.531, 2.124);
            LoadInto(provider, "Kale", new double[] { 2.72, 0.26, 2.0, 0.11, 0.35, 0.11, 0.09, 0.6 }, 15, 12.5, 86.0, 0.292, 1.655);
            LoadInto(provider, "Rape", new double[] { 2.6, 0.26, 2.0, 0.11, 0.35, 0.11, 0.09, 0.6 }, 12.0, 12.5, 86.0, 0.396, 2.750);
            LoadInto(provider, "Oats leafy", new double[] { 2.08, 0.3, 2.0, 0.17, 0.3, 0.18, 0.14, 0.2 }, 18.0, 12.5, 86.0, 0.196, 0.701);
            LoadInto(provider, "Oats milky dough", new double[] { 1.28, 0.25, 1.9, 0.17, 0.3, 0.18, 0.14, 0.2 }, 25.0, 8.5, 58.0, 0.196, 0.701);
            LoadInto(provider, "Sorghum", new double[] { 1.92, 0.1, 1.8, 0.17, 0.3, 0.18, 0.03, 0.2 }, 14.0, 9.0, 62.0, 0.196, 0.701);
            LoadInto(provider, "Japanese millet", new double[] { 1.92, 0.1, 1.8, 0.17, 0.3, 0.18, 0.03, 0.2 }, 14.0, 9.0, 62.0, 0.196, 0.701);
            LoadInto(provider, "Maize greenfeed", new double[] { 1.1, 0.18, 0.92, 0.09, 0.16, 0.14, 0.01, 0.1 }, 22.0, 9.5, 65.0, 0.196, 0.701);
            LoadInto(provider, "Sulla", new double[] { 3.8, 0.3, 2.4, 0.3, 1.4, 0.3, 0.15, 0.4 }, 15, 10, 68.0, 0.55, 4.117);
        }

        /// <summary>
        /// The trailing arguments go to the base call in this exact positional order, so reordering
        /// parameters here would silently swap the stored figures.
        /// </summary>
        private static void LoadInto(SupplementDatabaseProvider provider, string name, double[] nutrients,
           double dryMatter, double metabolicEnergy, double digestability, double emissionFactorCO2, double emissionFactorEnergy)
        {
            SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Greenfeeds, SupplementGeneralTypeEnum.Other, PastureTypeEnum.Undefined,
               nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
        }

        #endregion
    }
}
