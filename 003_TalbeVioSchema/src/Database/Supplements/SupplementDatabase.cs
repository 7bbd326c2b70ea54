/*
 * Turns one row of supplement constants into a SupplementData record and adds it to a provider;
 * subclasses call the static LoadInto once per entry they register.
 */
using System;
using System.Linq;

namespace TalbeVio.Schema.Database.Supplements
{
    abstract class SupplementDatabase
    {
        protected static void LoadInto(SupplementDatabaseProvider provider, string name, SupplementCategoryEnum category, SupplementGeneralTypeEnum generalType, PastureTypeEnum pasture,
            double[] nutrients,
            double dryMatter, double metabolicEnergy, double digestability, double emissionFactorCO2, double emissionFactorEnergy)
        {
            var supplementData = new SupplementData()
            {
                Name = name,
                Category = category,
                GeneralType = generalType,
                TypeOfPasture = pasture,

                DryMatter = dryMatter,
                Digestability = digestability,
                MetabolicEnergy = metabolicEnergy,
                EmissionFactorCO2 = emissionFactorCO2,

                EmissionFactorEnergy = emissionFactorEnergy
            };

            // Nutrient values are positional: element i becomes (NutrientEnum)i, so nutrients[0]
            // maps to the enum member with value 0. The array must follow the enum's order, and a
            // shorter array adds no item for the later members.
            for (int index = 0, len = nutrients.Count(); index < len; index++)
            {
                supplementData.Nutrients.Add(new NutrientItemType()
                    {
                        Nutrient = (NutrientEnum)index,
                        Value = nutrients[index]
                    });
            }

            provider.Add(supplementData);
        }
    }
}
