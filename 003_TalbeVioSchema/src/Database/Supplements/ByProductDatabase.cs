/*
 * Registers thirteen process by-product supplements with a provider. The private overload fixes
 * each entry's category to Processbyproducts, its general type to Other and its pasture type to
 * Undefined. The eight-value nutrient array and the remaining figures are forwarded unchanged to
 * SupplementDatabase.LoadInto. Several rows share the same nutrient array, for example Bran and
 * Pollard, and differ only in the later figures.
 */
namespace TalbeVio.Schema.Database.Supplements
{
   internal class ByProductDatabase : SupplementDatabase
   {
      #region Static Methods

      /// <summary>
      /// Each call adds the full list in the order shown. Rows are distinguished only by the name
      /// string.
      /// </summary>
      public static void LoadInto(SupplementDatabaseProvider provider)
      {
         LoadInto(provider, "Brewers grain", new double[] { 4.0, 0.55, 0.09, 0.32, 0.33, 0.16, 0.23, 0.2 }, 25.0, 11.5, 79.0, 0.450, 1.123);
         LoadInto(provider, "Bran", new double[] { 2.72, 1.38, 1.56, 0.25, 0.13, 0.6, 0.04, 0.1 }, 88.0, 10.8, 74.0, 0.197, 1.475);
         LoadInto(provider, "Pollard", new double[] { 2.72, 1.38, 1.56, 0.25, 0.13, 0.6, 0.04, 0.1 }, 88.0, 11.0, 75.0, 0.1646, 2.743);
         LoadInto(provider, "Avonfeed", new double[] { 3.52, 0.28, 0.21, 0.39, 0.06, 0.05, 0.06, 0.1 }, 88.0, 12.9, 88.0, 0.197, 1.475);
         LoadInto(provider, "Lucerne meal", new double[] { 3.2, 0.3, 2.4, 0.3, 1.4, 0.3, 0.15, 0.4 }, 85.0, 10.0, 68.0, 0.505, 14.69);
         LoadInto(provider, "Molasses", new double[] { 0.72, 0.11, 3.84, 0.47, 1.0, 0.43, 0.22, 3.0 }, 75.0, 11.8, 81.0, 0.099, 6.012);
         LoadInto(provider, "Palm kernel meal", new double[] { 2.72, 0.62, 1.36, 0.5, 0.06, 0.3, 0.1, 0.03 }, 88.0, 11.6, 79.0, 0.3378, 2.2513);
         LoadInto(provider, "Canola", new double[] { 2.72, 1.04, 1.36, 1.25, 0.67, 0.6, 0.1, 0.03 }, 88.0, 11, 75.0, 0.505, 14.69);
         LoadInto(provider, "Copra", new double[] { 3.2, 0.54, 1.36, 0.5, 0.06, 0.3, 0.1, 0.03 }, 88.0, 12.9, 88, 0.197, 1.475);
         LoadInto(provider, "Cottonseed meal", new double[] { 3.68, 0.89, 1.39, 0.34, 0.21, 0.58, 0.04, 0.04 }, 88.0, 13.5, 92, 0.505, 14.690);
         LoadInto(provider, "Fishmeal", new double[] { 11.09, 4.17, 0.91, 0.53, 8.02, 0.2, 0.85, 0.55 }, 88.0, 11, 75, 6.681, 50.011);
         LoadInto(provider, "Proliq", new double[] { 1.2, 1.4, 5.9, 4.0, 1.3, 0.26, 2.4, 3.2 }, 38.0, 11.3, 77.0, 0.505, 14.690);
         LoadInto(provider, "Corn grits (Hominy)", new double[] { 1.84, 0.57, 0.65, 0.03, 0.05, 0.26, 0.09, 0.1 }, 88.0, 11.5, 92, 0.197, 1.475);
      }

      /// <summary>
      /// Keeps each row down to the values that vary between supplements. The order of the trailing
      /// arguments must match the base call: dryMatter, metabolicEnergy, digestability,
      /// emissionFactorCO2, emissionFactorEnergy.
      /// </summary>
      private static void LoadInto(SupplementDatabaseProvider provider, string name, double[] nutrients,
         double dryMatter, double metabolicEnergy, double digestability, double emissionFactorCO2, double emissionFactorEnergy)
      {
         SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Processbyproducts, SupplementGeneralTypeEnum.Other, PastureTypeEnum.Undefined,
            nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
      }

      #endregion
   }
}
