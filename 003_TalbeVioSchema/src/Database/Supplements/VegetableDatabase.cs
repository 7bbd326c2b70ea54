/*
 * Registers ten vegetable and fruit supplements with a provider. Each gets category
 * Vegeshortproducts, general type Other and pasture type Undefined through the private overload.
 * Every row in this table passes the same two trailing emission figures. The rows vary only in
 * name, nutrient array, dry matter, metabolic energy and digestability, and all values go
 * unchanged to SupplementDatabase.LoadInto.
 */
namespace TalbeVio.Schema.Database.Supplements
{
   internal class VegetableDatabase : SupplementDatabase
   {
      #region Static Methods

      /// <summary>
      /// Adds each listed supplement in order by calling the private overload once per row.
      /// </summary>
      public static void LoadInto(SupplementDatabaseProvider provider)
      {
         LoadInto(provider, "Potatoes", new double[] { 1.7, 0.3, 2.17, 0.09, 0.2, 0.1, 0.09, 0.28 }, 20, 12.5, 86, 0.025, 0.187);
         LoadInto(provider, "Onions", new double[] { 1.6, 0.3, 2.17, 0.09, 0.2, 0.1, 0.09, 0.6 }, 10.0, 12, 82.0, 0.025, 0.187);
         LoadInto(provider, "Cabbage", new double[] { 3.2, 0.26, 2.0, 0.11, 0.35, 0.11, 0.09, 0.6 }, 9.0, 13, 89.0, 0.025, 0.187);
         LoadInto(provider, "Carrots", new double[] { 1.52, 0.35, 2.8, 0.17, 0.4, 0.2, 0.104, 0.5 }, 13, 13.3, 91, 0.025, 0.187);
         LoadInto(provider, "Kiwifruit", new double[] { 0.8, 0.09, 0.46, 0.02, 0.05, 0.03, 0.12, 0.1 }, 15, 12.0, 82.0, 0.025, 0.187);
         LoadInto(provider, "Squash", new double[] { 1.6, 0.30, 2.17, 0.09, 0.20, 0.10, 0.09, 0.5 }, 25.0, 13.0, 89.0, 0.025, 0.187);
         LoadInto(provider, "Apples", new double[] { 0.6, 0.09, 0.46, 0.02, 0.05, 0.03, 0.12, 0.1 }, 18.0, 11.9, 82.0, 0.025, 0.187);
         LoadInto(provider, "Apple pomace", new double[] { 1.1, 0.14, 0.46, 0.02, 0.16, 0.06, 0.12, 0.1 }, 65.0, 13.0, 89.0, 0.025, 0.187);
         LoadInto(provider, "Grape pomace", new double[] { 1.12, 0.06, 0.62, 0.02, 0.61, 0.03, 0.09, 0.1 }, 38, 13, 89, 0.025, 0.187);
         LoadInto(provider, "Citrus pulp", new double[] { 1.12, 0.120, 0.79, 0.08, 1.84, 0.17, 0.09, 0.1 }, 20, 12.6, 86, 0.025, 0.187);
      }

      private static void LoadInto(SupplementDatabaseProvider provider, string name, double[] nutrients,
        double dryMatter, double metabolicEnergy, double digestability, double emissionFactorCO2, double emissionFactorEnergy)
      {
         SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.Vegeshortproducts, SupplementGeneralTypeEnum.Other, PastureTypeEnum.Undefined,
            nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
      }

      #endregion
   }
}
