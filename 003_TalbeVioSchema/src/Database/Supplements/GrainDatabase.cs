/*
 * Registers six grain and pulse supplements with a provider, each under category GrainsPulses and
 * pasture type Undefined. Unlike the other supplement tables, each row supplies its own general
 * type: five are Wholegrain and the soya bean meal row is Other. The nutrient array and the
 * figures that follow are forwarded unchanged to SupplementDatabase.LoadInto.
 */
namespace TalbeVio.Schema.Database.Supplements
{
   internal class GrainDatabase : SupplementDatabase
   {
      #region Static Methods

      public static void LoadInto(SupplementDatabaseProvider provider)
      {
         LoadInto(provider, "Barley grain", SupplementGeneralTypeEnum.Wholegrain, new double[] { 2.0, 0.4, 0.47, 0.17, 0.09, 0.12, 0.06, 0.2 }, 88.0, 13.0, 89.0, 0.47, 3.905);
         LoadInto(provider, "Wheat grain", SupplementGeneralTypeEnum.Wholegrain, new double[] { 1.92, 0.48, 0.52, 0.11, 0.05, 0.13, 0.02, 0.1 }, 88.0, 13.5, 92.0, 0.47, 3.905);
         LoadInto(provider, "Oats grain", SupplementGeneralTypeEnum.Wholegrain, new double[] { 1.87, 0.48, 0.39, 0.21, 0.08, 0.13, 0.06, 0.2 }, 88.0, 12, 82, 0.47, 3.905);
         LoadInto(provider, "Maize grain", SupplementGeneralTypeEnum.Wholegrain, new double[] { 1.3, 0.3, 0.37, 0.12, 0.03, 0.13, 0.03, 0.1 }, 88.0, 13.5, 92.0, 0.47, 3.905);
         LoadInto(provider, "Peas", SupplementGeneralTypeEnum.Wholegrain, new double[] { 4.1, 0.4, 1.0, 0.15, 0.1, 0.16, 0.05, 0.2 }, 88.0, 13.2, 90.0, 0.55, 4.117);
         LoadInto(provider, "Soya bean meal (extracted)", SupplementGeneralTypeEnum.Other, new double[] { 8.8, 0.79, 2.3, 0.48, 0.3, 0.31, 0.03, 0.1 }, 88.0, 13.3, 90.0, 0.55, 4.117);
      }

      /// <summary>
      /// Takes generalType as a parameter because the rows do not share a single value for it.
      /// </summary>
      private static void LoadInto(SupplementDatabaseProvider provider, string name, SupplementGeneralTypeEnum generalType, double[] nutrients,
         double dryMatter, double metabolicEnergy, double digestability, double emissionFactorCO2, double emissionFactorEnergy)
      {
         SupplementDatabase.LoadInto(provider, name, SupplementCategoryEnum.GrainsPulses, generalType, PastureTypeEnum.Undefined,
            nutrients, dryMatter, metabolicEnergy, digestability, emissionFactorCO2, emissionFactorEnergy);
      }

      #endregion
   }
}
