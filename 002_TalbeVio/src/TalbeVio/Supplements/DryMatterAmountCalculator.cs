/*
 * Estimates the dry matter in a supplement from whichever measurement the args carry. It works
 * from fixed fractions, densities and harvest yields per supplement type and packaging.
 * Measurements in kilograms are divided by 1000 to give tonnes. The dry matter fractions sit in
 * one static table shared by every instance and are also exposed for category lookup.
 */
using TalbeVio.Schema;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using System.Collections.Generic;
using System;

namespace TalbeVio.Supplements
{
    /// <summary>
    /// This class is used to provide the amount of dry matter of a supplement
    /// </summary>
    internal class DryMatterAmountCalculator
    {
        /// <summary>
        /// These are dry matter fractions of wet supplement. Wilted silage borrows the Baleage
        /// value.
        /// </summary>
        static Dictionary<SupplementTypeDryMatterCalculationEnum, double> _suppOutDMContent = new Dictionary<SupplementTypeDryMatterCalculationEnum, double>() {
            { SupplementTypeDryMatterCalculationEnum.Hay, 0.85 },
            { SupplementTypeDryMatterCalculationEnum.Baleage, 0.35 },
            { SupplementTypeDryMatterCalculationEnum.Silage, 0.25 },
            { SupplementTypeDryMatterCalculationEnum.DirectFeeding, 0.25 }
        };

        /// <summary>
        /// This returns the shared static dictionary itself, so a change made through it affects
        /// every instance.
        /// </summary>
        public Dictionary<SupplementTypeDryMatterCalculationEnum, double> SuppOutDMContent { get { return _suppOutDMContent; } }

        /// <summary>
        /// Categories outside these four give 0.
        /// </summary>
        public double SuppDMContent(SupplementCategoryEnum category)
        {
            double suppInDmContnt = 0;
            switch (category)
            {
                case SupplementCategoryEnum.Hay:
                    suppInDmContnt = _suppOutDMContent[SupplementTypeDryMatterCalculationEnum.Hay];
                    break;
                case SupplementCategoryEnum.Silage:
                    suppInDmContnt = _suppOutDMContent[SupplementTypeDryMatterCalculationEnum.Silage];
                    break;
                case SupplementCategoryEnum.Baleage:
                    suppInDmContnt = _suppOutDMContent[SupplementTypeDryMatterCalculationEnum.Baleage];
                    break;
                case SupplementCategoryEnum.DirectFeeding:
                    suppInDmContnt = _suppOutDMContent[SupplementTypeDryMatterCalculationEnum.DirectFeeding];
                    break;
                default: break;
            }
            return suppInDmContnt;
        }

        /// <summary>
        /// The area cut comes from the args themselves; cuts with no positive area make the
        /// calculation throw.
        /// </summary>
        public double Calculate(DryMatterAmountArgs args)
        {
            return CalcSupplementAmount(args, args.AreaCut);
        }

        /// <summary>
        /// Densities are in kg per cubic metre. Square bales are denser than round bales, and
        /// supplement types not listed give 0.
        /// </summary>
        private double GetSupplementDensity(SupplementTypeDryMatterCalculationEnum suppType, PackagingMethodEnum packaging)
        {
            double kgpm3 = 0;

            switch (suppType)
            {
                case SupplementTypeDryMatterCalculationEnum.Silage:
                case SupplementTypeDryMatterCalculationEnum.DirectFeeding:
                    // homogeneous material in silo or stack (Routh pg 45) 0.85 - paper number used for both storage types
                    kgpm3 = 210;
                    break;
                case SupplementTypeDryMatterCalculationEnum.Baleage:
                    // Baled hay or haylage Routh (pg 45)
                    kgpm3 = packaging == PackagingMethodEnum.Squarebales ? 155 : 133;
                    break;
                case SupplementTypeDryMatterCalculationEnum.Hay:
                    // Baled hay or haylage(Routh pg 45)
                    kgpm3 = packaging == PackagingMethodEnum.Squarebales ? 186 : 156;
                    break;
            }
            return kgpm3;
        }

        /// <summary>
        /// This gives harvest in kg per hectare per cut. Cropping-managed pasture ignores the
        /// supplement type and yields 3000 in autumn and 1500 otherwise.
        /// </summary>
        private int GetSupplementPastureHarvestWeight(SupplementTypeDryMatterCalculationEnum suppType, PackagingMethodEnum packaging, PastureTypeEnum pastureType, bool autumn)
        {
            int kgpha = 0;
            if (pastureType == PastureTypeEnum.CroppingManaged)
                kgpha = autumn ? 3000 : 1500;
            else
            {
                switch (suppType)
                {
                    case SupplementTypeDryMatterCalculationEnum.Silage:
                    case SupplementTypeDryMatterCalculationEnum.DirectFeeding:
                        kgpha = 3300;
                        break;
                    case SupplementTypeDryMatterCalculationEnum.Baleage:
                        kgpha = packaging == PackagingMethodEnum.Squarebales ? 2300 : 3600;
                        break;
                    case SupplementTypeDryMatterCalculationEnum.Hay:
                        // No value (use silage)
                        kgpha = packaging == PackagingMethodEnum.Squarebales ? 3300 : 5100;
                        break;
                }
            }
            return kgpha;
        }

        /// <summary>
        /// Branches are checked in order, and only the first match counts. If no measurement is
        /// positive, the result is 0. Autumn cuts are counted only when NumberCuts is positive.
        /// </summary>
        private double CalcSupplementAmount(DryMatterAmountArgs supplement, double areaCut)
        {
            double v_area, v_base_radius;
            double supplementAmount = 0;

            // divide by 100.0 to get meters from cm
            var s = supplement;
            if (supplement.Weight > 0)
            {
                // Dry
                supplementAmount = supplement.Weight;

                // Wet
                if (!s.IsDryWeight)
                {
                    // Example: 10 wet units of wilted silage become 3.5, not 2.5.
                    if (s.TypeOfDryMatter == SupplementTypeDryMatterCalculationEnum.Silage && s.Wilted == SilageCuttingMethodEnum.Wilted)
                        supplementAmount *= _suppOutDMContent[SupplementTypeDryMatterCalculationEnum.Baleage];
                    else
                        supplementAmount *= _suppOutDMContent[s.TypeOfDryMatter];
                }
            }
            else if (s.NumberOfBales > 0 && s.BaleEquivalents > 0)
                supplementAmount = s.NumberOfBales * s.BaleEquivalents * 20 / 1000.0;
            else if (s.Volume_cubicmetres > 0)
                supplementAmount = s.Volume_cubicmetres * GetSupplementDensity(s.TypeOfDryMatter, s.PackagingMethod) / 1000.0;
            else if (s.NumberOfBales > 0)
            {
                // Get bale volume

                if (s.PackagingMethod == PackagingMethodEnum.Squarebales)
                    v_area = s.BaleHeight_cm / 100.0 * s.BaleWidth_cm / 100.0 * s.BaleDepth_cm / 100.0;
                else
                {
                    // Round bales are treated as cylinders, with width as the diameter and height
                    // as the length. A 120 × 120 cm bale gives r = 0.6 and about 1.357 m³.
                    v_base_radius = s.BaleWidth_cm / 100.0 / 2.0;
                    v_area = s.BaleHeight_cm / 100.0 * Math.PI * v_base_radius * v_base_radius;
                }

                // Example: 10 round hay bales of 1.357 m³ at 156 kg/m³ give about 2.12.
                supplementAmount = s.NumberOfBales * v_area * GetSupplementDensity(s.TypeOfDryMatter, s.PackagingMethod) / 1000.0;
            }
            else if (s.NumberCuts > 0)
            {
                // Example: 2 spring cuts on 10 ha of silage on non-cropping pasture give 2 × 10 ×
                // 3300 / 1000 = 66, before autumn cuts are added.
                if (areaCut > 0)
                {
                    supplementAmount
                        = s.NumberCuts * areaCut * GetSupplementPastureHarvestWeight(s.TypeOfDryMatter, s.PackagingMethod, s.PastureType, false) / 1000.0
                        + s.NumberCutsAutumn * areaCut * GetSupplementPastureHarvestWeight(s.TypeOfDryMatter, s.PackagingMethod, s.PastureType, true) / 1000.0;
                }
                else
                    throw new TalbeVioComputationalException("Area needed to display estimated weight");
            }

            return supplementAmount;
        }
    }
}
