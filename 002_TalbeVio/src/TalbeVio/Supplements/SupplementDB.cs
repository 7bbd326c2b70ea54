/*
 * Looks up supplement data for the feed calculations. Nutrient content by name comes from a
 * per-instance database provider. Out factors, storage losses, feeder utilisation and average
 * metabolic energy factors come from static tables fixed at type initialisation, so the static
 * getters need no instance. Every table getter indexes its dictionaries directly, so a key with no
 * entry throws KeyNotFoundException rather than returning a default. Only the None category and
 * the metabolic energy category check are handled before the lookup.
 */
using System.Collections.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Schema.Database;

namespace TalbeVio.Supplements
{
    internal class SupplementDB
    {
        /// <summary>
        /// Created with each SupplementDB; the nutrient lookup is the only member that uses it.
        /// </summary>
        private SupplementDatabaseProvider _supplementDatabaseProvider = new SupplementDatabaseProvider();

        /// <summary>
        /// Finds the entry for the category and name through the provider and wraps its Nutrients
        /// in a new CompositeNutrient for the caller.
        /// </summary>
        public CompositeNutrient GetSupplementNutrients(SupplementCategoryEnum typeOfSupplement, string name) =>
            new CompositeNutrient(_supplementDatabaseProvider.SingleOrDefault(typeOfSupplement, name).Nutrients);

        /// <summary>
        /// None short-circuits to 0 before the table lookup. Only Hay, Baleage, Silage and
        /// DirectFeeding have rows, so any other category throws KeyNotFoundException; the chosen
        /// row is then indexed by nutrient.
        /// </summary>
        public double GetSupplementOutFactors(SupplementCategoryEnum typeOfSupplement, NutrientEnum nutrient)
        {
            if (typeOfSupplement == SupplementCategoryEnum.None) return 0d;
            return _supplementOutFactors[typeOfSupplement][nutrient].Value;
        }

        /// <summary>
        /// Both keys are required, and each of the four storage conditions lists the same five
        /// general types, e.g. OpenPitDry with Wholegrain gives 20.
        /// </summary>
        public static double GetStorageLoss(SuppStorageConditionsEnum conditions, SupplementGeneralTypeEnum general) =>
            _storageLoss[conditions][general];

        /// <summary>
        /// Only RoughManger and WireFeeder have rows. For WireFeeder every general type gives 25,
        /// so the type matters only for RoughManger, e.g. Wholegrain gives 10 against 7 for
        /// HaySilage.
        /// </summary>
        public static double GetUtilBin(SuppUtilBinEnum util, SupplementGeneralTypeEnum general) =>
            _utilbin[util][general];

        /// <summary>
        /// Three paddock feeding methods are tabled, one more than for bins, each over the same
        /// five general types, e.g. WireHopper with Other gives 50.
        /// </summary>
        public static double GetUtilPaddock(SuppUtilPaddockEnum util, SupplementGeneralTypeEnum general) =>
            _utilPaddock[util][general];

        public static double GetSupplementOutAverageMetabolicEnergyFactors(
            SupplementCategoryEnum typeOfSupplement)
        {
            // The explicit check turns an unsupported category into a TalbeVioInvalidDataException
            // with a readable message instead of a bare KeyNotFoundException from the dictionary
            // below.
            if (typeOfSupplement != SupplementCategoryEnum.Hay
                && typeOfSupplement != SupplementCategoryEnum.Baleage
                && typeOfSupplement != SupplementCategoryEnum.Silage
                && typeOfSupplement != SupplementCategoryEnum.DirectFeeding)
                throw new TalbeVioInvalidDataException(
                    "Invalid supplement type: Only Hay, Baleage, Silage or Direct Feeding have average metabolic energy factors");
            return _supplementOutAverageMetabolicEnergyFactors[typeOfSupplement];
        }

        /// <summary>
        /// One row per category that has out factors; the Silage and DirectFeeding rows are
        /// identical, and every row ends in 1.0.
        /// </summary>
        private static Dictionary<SupplementCategoryEnum, CompositeNutrient> _supplementOutFactors =
            new Dictionary<SupplementCategoryEnum, CompositeNutrient>()
            {
                {
                    SupplementCategoryEnum.Hay,
                    CompositeNutrient.Create(new double[]
                        {0.46, 0.78, 0.6, 1.25, 0.77, 0.66, 0.83, 1.0})
                },
                {
                    SupplementCategoryEnum.Baleage,
                    CompositeNutrient.Create(new double[]
                        {0.46, 0.65, 0.67, 0.85, 0.73, 0.56, 0.77, 1.0})
                },
                {
                    SupplementCategoryEnum.Silage,
                    CompositeNutrient.Create(new double[]
                        {0.68, 0.65, 0.67, 0.85, 0.76, 0.6, 0.77, 1.0})
                },
                {
                    SupplementCategoryEnum.DirectFeeding,
                    CompositeNutrient.Create(new double[]
                        {0.68, 0.65, 0.67, 0.85, 0.76, 0.6, 0.77, 1.0})
                }
            };

        /// <summary>
        /// Outer key is the storage condition and inner key the general supplement type.
        /// GoodShelteredCover is all zeros, so GetStorageLoss returns 0 for it whatever the type.
        /// </summary>
        private static Dictionary<SuppStorageConditionsEnum, Dictionary<SupplementGeneralTypeEnum, double>>
            _storageLoss = new Dictionary<SuppStorageConditionsEnum, Dictionary<SupplementGeneralTypeEnum, double>>()
            {
                {
                    SuppStorageConditionsEnum.GoodShelteredCover,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 0},
                        {SupplementGeneralTypeEnum.Baleage, 0},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 0d},
                        {SupplementGeneralTypeEnum.Other, 0d},
                        {SupplementGeneralTypeEnum.Wholegrain, 0}
                    }
                },

                {
                    SuppStorageConditionsEnum.StackedInTheOpen,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 5},
                        {SupplementGeneralTypeEnum.Baleage, 6},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 0d},
                        {SupplementGeneralTypeEnum.Other, 0d},
                        {SupplementGeneralTypeEnum.Wholegrain, 0}
                    }
                },

                {
                    SuppStorageConditionsEnum.OpenPit,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 12},
                        {SupplementGeneralTypeEnum.Baleage, 12},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 5d},
                        {SupplementGeneralTypeEnum.Other, 5d},
                        {SupplementGeneralTypeEnum.Wholegrain, 12}
                    }
                },

                {
                    SuppStorageConditionsEnum.OpenPitDry,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 30},
                        {SupplementGeneralTypeEnum.Baleage, 30},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 15d},
                        {SupplementGeneralTypeEnum.Other, 15d},
                        {SupplementGeneralTypeEnum.Wholegrain, 20}
                    }
                }
            };

        /// <summary>
        /// Outer key is the bin feeding method and inner key the general type, as read by
        /// GetUtilBin.
        /// </summary>
        private static Dictionary<SuppUtilBinEnum, Dictionary<SupplementGeneralTypeEnum, double>>
            _utilbin = new Dictionary<SuppUtilBinEnum, Dictionary<SupplementGeneralTypeEnum, double>>()
            {
                {
                    SuppUtilBinEnum.RoughManger,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 7},
                        {SupplementGeneralTypeEnum.Baleage, 7},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 5d},
                        {SupplementGeneralTypeEnum.Other, 5d},
                        {SupplementGeneralTypeEnum.Wholegrain, 10}
                    }
                },

                {
                    SuppUtilBinEnum.WireFeeder,
                    new Dictionary<SupplementGeneralTypeEnum, double>()
                    {
                        {SupplementGeneralTypeEnum.HaySilage, 25},
                        {SupplementGeneralTypeEnum.Baleage, 25},
                        {SupplementGeneralTypeEnum.Maizecerealsilage, 25d},
                        {SupplementGeneralTypeEnum.Other, 25d},
                        {SupplementGeneralTypeEnum.Wholegrain, 25}
                    }
                }
            };

        /// <summary>
        /// Same shape as the bin table but keyed by paddock feeding method and read by
        /// GetUtilPaddock; Maizecerealsilage gives 40 under all three methods.
        /// </summary>
        private static Dictionary<SuppUtilPaddockEnum, Dictionary<SupplementGeneralTypeEnum, double>>
            _utilPaddock =
                new Dictionary<SuppUtilPaddockEnum, Dictionary<SupplementGeneralTypeEnum, double>>()
                {
                    {
                        SuppUtilPaddockEnum.RoughManger,
                        new Dictionary<SupplementGeneralTypeEnum, double>()
                        {
                            {SupplementGeneralTypeEnum.HaySilage, 10},
                            {SupplementGeneralTypeEnum.Baleage, 15},
                            {SupplementGeneralTypeEnum.Maizecerealsilage, 40d},
                            {SupplementGeneralTypeEnum.Other, 25d},
                            {SupplementGeneralTypeEnum.Wholegrain, 25}
                        }
                    },

                    {
                        SuppUtilPaddockEnum.WireFeeder,
                        new Dictionary<SupplementGeneralTypeEnum, double>()
                        {
                            {SupplementGeneralTypeEnum.HaySilage, 20},
                            {SupplementGeneralTypeEnum.Baleage, 22},
                            {SupplementGeneralTypeEnum.Maizecerealsilage, 40d},
                            {SupplementGeneralTypeEnum.Other, 30d},
                            {SupplementGeneralTypeEnum.Wholegrain, 30}
                        }
                    },

                    {
                        SuppUtilPaddockEnum.WireHopper,
                        new Dictionary<SupplementGeneralTypeEnum, double>()
                        {
                            {SupplementGeneralTypeEnum.HaySilage, 40},
                            {SupplementGeneralTypeEnum.Baleage, 40},
                            {SupplementGeneralTypeEnum.Maizecerealsilage, 40d},
                            {SupplementGeneralTypeEnum.Other, 50d},
                            {SupplementGeneralTypeEnum.Wholegrain, 50}
                        }
                    }
                };

        /// <summary>
        /// Hay gives 8.5 and the other three categories give 10. The keys match the categories
        /// allowed by the check in GetSupplementOutAverageMetabolicEnergyFactors, so that lookup
        /// cannot miss.
        /// </summary>
        private static Dictionary<SupplementCategoryEnum, double>
            _supplementOutAverageMetabolicEnergyFactors =
                new Dictionary<SupplementCategoryEnum, double>()
                {
                    {SupplementCategoryEnum.Hay, 8.5},
                    {SupplementCategoryEnum.Baleage, 10},
                    {SupplementCategoryEnum.Silage, 10},
                    {SupplementCategoryEnum.DirectFeeding, 10},
                };
    }
}
