using System;
using System.Collections.Generic;
using System.Linq;

using TalbeVio.Nutrients;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Schema;
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Farm.Geographic;

namespace TalbeVio.Enterprise.Beef
{
    internal partial class BeefEnterprise
    {
        internal class BeefMetabolicRequirementsReconciliation : BeefMetabolicRequirements
        {
            #region Fields

            private MetabolicRequirementsReconciliation<BeefEnterpriseType> _reconciliation;
            #endregion

            public BeefMetabolicRequirementsReconciliation(
                FarmManagement farmManager,
                BeefEnterprise enterprise)
                : base(farmManager, enterprise)
            {
                _reconciliation= new MetabolicRequirementsReconciliation<BeefEnterpriseType>(_beefData);
            }

            /// <summary>
            /// Builds monthly ME intake per stock class, then sets sex share, replacements, product
            /// and RSU from the totals.
            /// </summary>
            public override void Calculate()
            {
                double maxWeight = 0;
                int number = 0;
                MonthDataDouble dailyDiet = CalculateMetabolicEnergyDiet(_enterprise);

                double totalMaxWeight = 0;
                double totalWeaningWeight = 0;
                int totalNumber = 0;
                int numberOfMobs = 0;

                // Both monthly totals are reset first because the loop below only adds to them.
                _enterprise.MEIntake.Requirements = new MonthDataDouble();
                _enterprise.MERequirementsWinterOff = new MonthDataDouble();

                int birthDayOfYear = GetBirthDayOfYear();
                int weaningDayOfYear = GetWeaningDayOfYear(birthDayOfYear);
                int lactationLength = GetLatactionLength(birthDayOfYear, weaningDayOfYear);
                double replacementRatePercent = GetReplacementRate();

                MonthDataDouble properationOfEnterpriseOnWinteringPad = CalculateProportionOfEnterpriseOnWinteringPad(
                    _enterprise.Id, WinPadFeedingRegimeEnum.Fodder);

                LiveStockEnterpriseDistanceTravelled distance = LiveStockEnterpriseDistanceTravelled.Create(
                    FarmManager.Region,
                    FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

                double totalMalePercentage = 0;

                foreach (BeefMonthlyStockClassType item in _beefData.ListOfMonthlyStockRecs)
                {
                    if (HasNumber(item.ListOfMonthNumbers))
                    {
                        BeefBreedEnum breed = item.Breed;
                        bool lactatingFemale = item.ReproStatus == ReproStatusEnum.SingleOrPlural && item.Sex == SexEnum.Female;
                        bool mixedAge = item.MixedAge;
                        bool isBreding = item.Breeding;
                        bool isBreedingMob = IsBreeding(item);

                        double maxRelativeWeight = _beefData.GetMaxRelativeWeight(item);

                        LiveStockWeight liveWeight = new LiveStockWeight(item, maxRelativeWeight, GetWeightProportionAtAge);

                        maxWeight = liveWeight.MaxWeight;

                        double weaningWeight = GetWeaningWeight(
                            liveWeight,
                            item.Sex,
                            lactationLength,
                            _beefData.WeaningWeight_kg);

                        int liveWeightStartAge = liveWeight.GetLiveWeightStartAge(lactationLength);
                        int useLiveWeightStartAge = liveWeightStartAge;

                        bool gestatingFemale = IsGestating(item, lactatingFemale, liveWeightStartAge);

                        MonthData<int> animalNumbers = new MonthData<int>();

                        // Reset per class; the call below fills it by ref, and it later serves as
                        // the start month.
                        number = 0;

                        CalculateJulyToJuneParameters(item.ListOfMonthNumbers, ref animalNumbers, ref number, ref useLiveWeightStartAge);

                        MonthEnum birthMonth = Utils.GetMonth(birthDayOfYear);
                        MonthEnum weaningMonth = Utils.GetMonth(weaningDayOfYear);

                        MonthData<int> femaleBreedingNumbers = new MonthData<int>();

                        int monthlyFemaleBreedingNumbers = 0;

                        // Only breeding mobs add to the weight totals; other classes contribute
                        // zero mobs.
                        numberOfMobs = 0;

                        if (isBreedingMob)
                        {
                            numberOfMobs = animalNumbers.Max(p => p.Value);

                            monthlyFemaleBreedingNumbers = item.ListOfMonthNumbers.Max(p => p.Number);

                            femaleBreedingNumbers = GetBreedingNumbers(
                                    item,
                                    monthlyFemaleBreedingNumbers,
                                    birthMonth,
                                    replacementRatePercent);
                        }

                        MonthData<int> grazedOffNumber = GetGrazingOffNumbers(animalNumbers, femaleBreedingNumbers);

                        double averageWeight = 0;

                        // The returned value is discarded.
                        GetEndMonth(item);

                        MonthDataDouble weightChanges = new MonthDataDouble();

                        // Mixed-age mobs are treated as fully grown at start age zero, with no
                        // monthly weight change.
                        if (mixedAge)
                        {
                            averageWeight = maxWeight;
                            liveWeightStartAge = 0;
                        }
                        else
                        {
                            if (IsWeanedFromFarm(item))
                            {
                                averageWeight = weaningWeight;
                                // Weaned-on-farm stock start at weaning weight in the weaning
                                // month.
                                number = (int)weaningMonth;
                            }
                            else
                            {
                                averageWeight = liveWeight.GetLiveStartWeight(liveWeightStartAge);
                            }

                            double endWeight = liveWeight.GetLiveEndWeight(
                                liveWeightStartAge,
                            useLiveWeightStartAge,
                            36,
                            (StockClassType sc) => { return sc.CarcassWeight_kg / 0.55; });

                            // The end weight is floored at the start weight so growth is never
                            // negative.
                            endWeight = Math.Max(endWeight, averageWeight);

                            weightChanges = liveWeight.GetChangeInMonthlyWeights(
                                    liveWeightStartAge,
                                    useLiveWeightStartAge,
                                    number.ToMonthEnum(),
                                    animalNumbers,
                                    endWeight,
                                    averageWeight);
                        }

                        MetabolicInputParameters parameters = new MetabolicInputParameters(_enterprise);

                            double birthPercentage = GetPercentageBorn(item);
                            parameters.AnnualMilkYield = 0;
                            parameters.Breed = (int)breed;
                            parameters.Cmilkfat = 5.0;
                            parameters.Cmilkprotein = 3.7;
                            parameters.CurrentWeight = averageWeight;
                            parameters.DietME = dailyDiet;
                            parameters.GestatingFemale = gestatingFemale;
                            parameters.HerdWeight = averageWeight;
                            parameters.Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope);
                            parameters.IncludeLWG = true;
                            parameters.LiveWeightChange.Copy(weightChanges);
                            parameters.LactatingFemale = lactatingFemale;
                            parameters.LactationLength = lactationLength;
                            parameters.Meanbirthday = birthDayOfYear;
                            parameters.MeanWeaningDay = weaningDayOfYear;
                            parameters.MatureWeight = maxWeight;
                            parameters.MixedAge = mixedAge;
                            parameters.Male = item.Sex == SexEnum.Male;
                            parameters.MixedSex = item.Sex == SexEnum.MixedSex;
                            parameters.OnceADayMilking = OnceADayMilkingEnum.No;
                            parameters.PercentageBorn = birthPercentage;
                            parameters.ProportionOnPads = properationOfEnterpriseOnWinteringPad;
                            parameters.SRW = maxRelativeWeight;
                            parameters.Slope = _enterprise.AverageSlope;
                            // Capped at 12 so that a start month from the by-ref count stays
                            // within the month enum.
                            parameters.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(number, 12));
                            parameters.StartAgeMonthIn = liveWeightStartAge;
                            parameters.Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope);
                            parameters.WeaningWeight = weaningWeight;
                            parameters.YearlyWoolGrowth = 0;

                        Metabolic bfm = new BeefMetabolic(parameters);

                        bfm.Calculate();

                        double totalMEInFeed = 0;

                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            // Own ME plus calf pre-weaning ME not covered by milk, scaled by birth
                            // rate; it is assigned, not accumulated, each month.
                            totalMEInFeed = bfm.MEmonth[month] * animalNumbers[month] +
                                (bfm.MEprewean[month] - bfm.MEmilk[month]) * animalNumbers[month] * birthPercentage / 100;

                            _enterprise.MEIntake.Requirements[month] += totalMEInFeed;

                            if (isBreding)
                            {
                                _enterprise.MEIntake.BreedingRequirements += totalMEInFeed;
                            }

                            if (grazedOffNumber[month] > 0)
                            {
                                _enterprise.MERequirementsWinterOff[month] += bfm.MEmonth[month] * grazedOffNumber[month];
                            }

                            // Calf ME is counted half male, on the assumption of equal calf sexes.
                            totalMalePercentage += (bfm.MEprewean[month] - bfm.MEmilk[month]) * animalNumbers[month] * birthPercentage / 100 / 2; // assume calves are equal number of sexes
                            totalMalePercentage += GetPercentageMale(item.Sex, bfm.MEmonth[month], animalNumbers[month]);
                        }

                        if (isBreding)
                        {
                            new LiveWeightChangesBreeding(this._enterprise, item).AddStockClassWeightChange(
                                monthlyFemaleBreedingNumbers,
                                replacementRatePercent,
                                liveWeightStartAge,
                                averageWeight,
                                animalNumbers,
                                grazedOffNumber,
                                weightChanges,
                                distance);
                        }
                        else
                        {
                            new LiveWeightChangesTrading(this._enterprise, item).AddStockClassWeightChange(
                                animalNumbers,
                                liveWeightStartAge,
                                averageWeight,
                                weightChanges,
                                distance);
                        }

                        // numberOfMobs is zero unless this is a breeding mob, so only breeding
                        // mobs add to these weighted totals.
                        totalMaxWeight += maxWeight * numberOfMobs;
                        totalWeaningWeight += weaningWeight * numberOfMobs;
                        totalNumber += numberOfMobs;
                    }
                }

                double intakeTotal = _enterprise.MEIntake.Requirements.Sum();

                if (intakeTotal > 0)
                {
                    // Male share is ME-weighted, e.g. 3,000 male-weighted ME out of 10,000 total
                    // gives 30 percent. With zero intake the earlier value is kept.
                    _enterprise.PercentageOfMale = totalMalePercentage / intakeTotal * 100;
                }

                // With no breeding mobs, replacements, product and breeding checks are all
                // skipped.
                if (totalNumber > 0)
                {
                    _enterprise.NumberReared = GetNumberReared(totalNumber, replacementRatePercent);

                    // Mean weaning weight weighted by breeding mob size.
                    double averageWeaningWeight = totalWeaningWeight / totalNumber;

                    int breedingNumber = SumMaximumNumbersOverMobs(p => IsBreeding(p));
                    int numberWeaned = SumMaximumNumbersOverMobs(p => IsWeanedFromFarm(p));

                    new LiveWeightChangesReplacements(_enterprise).AddStockClassWeightChange(
                        averageWeaningWeight,
                        _enterprise.NumberReared, 
                        numberWeaned,
                        distance);

                    _enterprise.Product = GetProductAllocation(
                        breedingNumber,
                        replacementRatePercent,
                        totalMaxWeight / totalNumber, // maxWeight
                        totalWeaningWeight / totalNumber); // weaningWeight

                    BreedingValidation(breedingNumber, numberWeaned);
                }

                // RSU is recomputed last because it depends on the intake totals set above.
                _enterprise.ReCalculateRSU();
            }

            private void BreedingValidation(int breedingNumber, int numberWeaned)
            {
                // Weaned stock need breeding females to come from.
                if (numberWeaned > 0 && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are weaned animals but no breeding female animals for beef enterprise");
                }

                bool hasBreedingBulls = HasBreedingMale();

                if (hasBreedingBulls && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are breeding bulls but no breeding female animals for beef enterprise");

                }
            }

            private bool HasBreedingMale()
            {
                return _beefData.ListOfMonthlyStockRecs.Exists(p => p.Breeding && p.Mature && p.Sex == SexEnum.Male);
            }

            public override ParametersSectionReportType CreateParameterReport()
            {
                return new BeefMetabolicReconciliationParameterReport(FarmManager, _enterprise).CreateParameterReport();
            }

            /// <summary>
            /// Determines whether a stock class is gestating.
            /// </summary>
            /// <param name="stockClass">The stock class.</param>
            /// <returns>
            ///   <c>true</c> if the specified stock class is gestating; otherwise, <c>false</c>.
            /// </returns>
            private bool IsGestating(BeefMonthlyStockClassType stockClass, bool lactatingFemale, int lwtStartAge)
            {
                // Lactating, mated breeding female, home-born hogget, or bought-in hogget older
                // than 14 months at start.
                if (lactatingFemale ||
                    (stockClass.Breeding && stockClass.Sex == SexEnum.Female && stockClass.Mated) ||
                    (stockClass.ReproStatus == ReproStatusEnum.Hogget && stockClass.Source == EnterpriseMobSourceEnum.Born) ||
                    (stockClass.ReproStatus == ReproStatusEnum.Hogget && stockClass.Source != EnterpriseMobSourceEnum.Born && lwtStartAge > 14))
                {
                    return true;
                }
                return false;
            }

            /// <summary>
            /// Determines whether [is replacements mob] [the specified stock class].
            /// </summary>
            /// <param name="stockClass">The stock class.</param>
            /// <returns>
            ///   <c>true</c> if [is replacements mob] [the specified stock class]; otherwise, <c>false</c>.
            /// </returns>
            private bool IsReplacementsMob(StockClassType stockClass)
            {
                return stockClass.Fate == EnterpriseMobFateEnum.ReplacementInUse && stockClass.Sex == SexEnum.Female && !stockClass.MixedAge;
            }

            private bool IsWeanedFromFarm(StockClassType stockClass)
            {
                return stockClass.IsWeaned();
            }

            private bool IsBreeding(StockClassType stockClass)
            {
                return stockClass.ReproStatus == ReproStatusEnum.SingleOrPlural &&
                    stockClass.Mature &&
                    stockClass.Breeding;
            }

            private MonthData<int> GetBreedingNumbers(StockClassType stockClass, int femaleBreedingNumbers, MonthEnum birthMonth, double replacementRate)
            {
                BeefBreedingNumbers breedingNumbers = new BeefBreedingNumbers(
                    birthMonth,
                    femaleBreedingNumbers,
                    replacementRate);

                int[] breedingNumber = breedingNumbers.GetBreedingNumbersAllYear();

                return new MonthData<int>(breedingNumber);
            }

            private double GetPercentageBorn(BeefMonthlyStockClassType item)
            {
                double result = 0;

                // Mature hoggets are given a full 100 percent birth rate.
                if (item.ReproStatus == ReproStatusEnum.Hogget && item.Mature)
                {
                    result = 100;
                }
                else if (item.ReproStatus == ReproStatusEnum.SingleOrPlural)
                {
                    result = _beefData.ParturitionPercentage;
                    // A zero parturition input falls back to the default birth percentage.
                    if (result.IsZero())
                    {
                        result = _beefData.DefaultBirthPercentage;
                    }
                }
                else if (IsWeanedFromFarm(item))
                {
                    if (item.Mated)
                    {
                        result = _beefData.ParturitionPercentage;
                        if (result.IsZero())
                        {
                            result = _beefData.DefaultBirthPercentage;
                        }
                        // Only 70 percent of mated replacements give offspring, e.g. 90 becomes
                        // 63.
                        result = result * 0.7; //The percentage of replacements that will be mated and hence result in offspring.
                    }
                }
                return result;
            }

            private double GetPercentageMale(SexEnum sex, double monthlyME, double monthlyNumberAnimals)
            {
                double result = 0;
                if (sex == SexEnum.MixedSex)
                {
                    // Mixed-sex mobs count half their ME as male.
                    result = monthlyME * monthlyNumberAnimals * 0.5;
                }
                else if (sex == SexEnum.Male || sex == SexEnum.Neutered)
                {
                    // Neutered stock count as male here.
                    result = monthlyME * monthlyNumberAnimals;
                }

                return result;
            }

            /// <summary>
            /// Gets the end month.
            /// </summary>
            /// <param name="stockClass">The stock class.</param>
            /// <returns></returns>
            private int GetEndMonth(StockClassType stockClass)
            {
               return _reconciliation.GetEndMonth(stockClass);
            }

            /// <summary>
            /// Gets the grazing off numbers.
            /// </summary>
            /// <param name="stockNumbers">The stock numbers.</param>
            /// <param name="expectedFemaleMatureNumbers">The expected female mature numbers.</param>
            /// <returns></returns>
            private MonthData<int> GetGrazingOffNumbers(MonthData<int> stockNumbers, MonthData<int> expectedFemaleMatureNumbers)
            {
                return _reconciliation.GetGrazingOffNumbers(stockNumbers, expectedFemaleMatureNumbers);
            }

            /// <summary>
            /// Gets the monthly numbers.
            /// </summary>
            /// <param name="stockClass">The stock class.</param>
            /// <returns></returns>
            private MonthData<int> GetMonthlyNumbers(StockClassType stockClass)
            {
                return _reconciliation.GetMonthlyNumbers(stockClass);
            }

            /// <summary>
            /// Gets the weaning weight.
            /// </summary>
            /// <param name="weight">The live stock weight.</param>
            /// <param name="sex">The sex.</param>
            /// <param name="lactactionLength">Length of the lactaction.</param>
            /// <param name="defaultWeaningWeight">The default weaning weight.</param>
            /// <returns></returns>
            private double GetWeaningWeight(
                LiveStockWeight weight,
                SexEnum sex,
                int lactactionLength,
                double defaultWeaningWeight)
            {
                double result = 0;

                double maxWeight = weight.MaxWeight;

                if (sex == SexEnum.Neutered)
                {
                    // Inverts a linear fit of mature weight from weaning weight, e.g. 400 kg gives
                    // (400 - 7.8505) / 1.1121 ≈ 352.6.
                    result = (maxWeight - 7.8505) / 1.1121; // alpha = 7.8505, beta = 1.1121
                }
                else if (sex == SexEnum.Male)
                {
                    result = (maxWeight - 9.8131) / 1.3902; // alpha = 9.8131, beta = 1.3902
                }
                else
                {
                    // Other sexes pass mature weight straight on to the weight model.
                    result = maxWeight;
                }

                result = weight.GetWeaningWeight(lactactionLength, result, defaultWeaningWeight);

                return result;
            }

            private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
            {
                // Cast to the base type so the generic reconciliation helper can accept the list.
                List<StockClassType> source = _beefData.ListOfMonthlyStockRecs.ConvertAll(
                    intput => (StockClassType) intput);

                return _reconciliation.SumMaximumNumbersOverMobs(source, canGetMaxFromMob);
            }

            /// <summary>
            /// Gets the replacement rate.
            /// </summary>
            /// <returns></returns>
            private double GetReplacementRate()
            {
                return _reconciliation.GetReplacementRate();
            }

            /// <summary>
            /// Gets the month of birth representation as day in year.
            /// </summary>
            /// <returns></returns>
            private int GetBirthDayOfYear()
            {
                return _reconciliation.GetBirthDayOfYear(_beefData.ParturitionMonth, _beefData.ParturitionDay);
            }

            /// <summary>
            /// Gets the day of weaning in year (this is not the month, it is day in range of (1,365)).
            /// </summary>
            /// <param name="birthDay"></param>
            /// <returns></returns>
            private int GetWeaningDayOfYear(int birthDay)
            {
                return _reconciliation.GetWeaningDayOfYear(birthDay, _beefData.WeaningDay, _beefData.WeaningMonth);
            }

            /// <summary>
            /// Gets the actual latction period in a year.
            /// </summary>
            /// <param name="birthDayOfYear">The birth day of year.</param>
            /// <param name="weaningDayOfYear">The weaning day of year.</param>
            /// <returns></returns>
            private int GetLatactionLength(int birthDayOfYear, int weaningDayOfYear)
            {
                return _reconciliation.GetLatactionLength(birthDayOfYear, weaningDayOfYear);
            }
        }
    }
}
