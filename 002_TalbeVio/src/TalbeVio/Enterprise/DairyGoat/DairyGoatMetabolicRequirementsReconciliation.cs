/*
 * Works out the monthly metabolic energy (ME) that a dairy goat enterprise needs. Calculate walks
 * each monthly stock record, derives its live weights, lactation length and breeding numbers, runs
 * a DairyGoatMetabolic for it and adds the monthly ME into the enterprise's intake, winter-off and
 * effluent lactation totals. Helpers such as birthday, weaning day, replacement rate and
 * grazing-off numbers are handed to a shared MetabolicRequirementsReconciliation built from
 * _goatData. Replacements, product allocation and breeding validation run only when some weaned
 * numbers were found. Milk allocation, normalising the lactation ratios by monthly ME, and the RSU
 * recalculation then run on every call.
 */
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Reports;
using TalbeVio.Schema;
using System;
using System.Linq;

namespace TalbeVio.Enterprise.DairyGoat
{
    /// <summary>
    /// Reconciliation approach uses an extended portion of the Goat farm method was copied from Sheep farm method
    /// and it contain an extended approach called 'reconcilitaion approach' of Sheep Meat and Wool enterprises 
    /// for both break-to-mature and non-break-to-mature
    /// </summary>
    internal class DairyGoatMetabolicRequirementsReconciliation : DairyGoatMetabolicRequirements
    {
        private const int MaxLambAge = 9;


        /// <summary>
        /// Encapsulates common methods between sheep and goat enterprises.
        /// </summary>
        private MetabolicRequirementsReconciliation<DairyGoatEnterpriseType> _reconciliation;
        /// <summary>
        /// The base constructor runs before this body, so the reconciliation helper receives the
        /// _goatData that the base set up.
        /// </summary>
        public DairyGoatMetabolicRequirementsReconciliation(TalbeVio.Farm.FarmManagement farmManager, DairyGoatEnterprise enterprise)
            : base(farmManager, enterprise)
        {
            _reconciliation = new MetabolicRequirementsReconciliation<DairyGoatEnterpriseType>(_goatData);
        }

        /// <summary>
        /// The loop only adds into the enterprise and effluent totals, so the resets made before it
        /// are what keep one call from stacking onto the results of an earlier call.
        /// </summary>
        public override void Calculate()
        {
            int startMonthIn = 0;
            // Diet ME is worked out once and shared by the parameters of every stock record.
            MonthDataDouble dietME = CalculateMetabolicEnergyDiet(_enterprise);
            double totalMatureWeight = 0;
            double totalWeanedWeight = 0;
            int totalNumberWeaned = 0;

            _enterprise.MEIntake.Requirements = new MonthDataDouble();
            _enterprise.MERequirementsWinterOff = new MonthDataDouble();

            // The goat lactation ratios are zeroed because the record loop adds into them with +=
            // and the end of the method divides them by monthly ME.
            foreach (var key in MonthEnumEnumerator.GetValues())
            {
                FarmManager.EffluentSystem.RatioLactationGoats[key] = 0;
            }
            var bdate = GetBirthDayOfYear();
            var weaningDay = GetWeaningDayOfYear(bdate);

            // GetLatactionLength ignores its arguments and returns LactationLength_days, or 270
            // when that is zero or below.
            var lactationLength = GetLatactionLength(bdate, weaningDay);

            var wppReplacementRate = GetReplacementRate();
            var wppProportion = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.Winteringpadgrazing);

            var totalLiveStockEnterpriseDistanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region,
                FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

           // With a shed proportion of 1 this is the sum of head-months over the lactating and
           // pregnant mobs, not an average head count.
           var herdNumbers = GetTotalHerdCountAcrossAllMobs(lactationLength, bdate,1);            
            if (herdNumbers>0)
            {
                // For example, 8300 kg/yr over 100 head-months gives 8300 / 100 * 8.3 = 688.9.
                // When the count is zero the division is skipped and the property keeps whatever
                // value it already had.
                _enterprise.GoatMilkSolidsPerAnimalPerMonth = _goatData.AnnualMilkSolidsYield_kgyr / herdNumbers*8.3;
            }
            
            foreach (var record in _goatData.ListOfMonthlyStockRecs)
            {
                // Records for which HasNumber reports false are skipped, so they add nothing to
                // any ME, weight or weaned total.
                if (HasNumber(record.ListOfMonthNumbers) == false)
                {
                    continue;
                }

                var breed = record.Breed;
                // Lactating and pregnant records both count as lactating females here, while
                // hasLactation below is true only for pregnant ones and feeds GestatingFemale.
                var lactatingFemale = record.ReproStatus == ReproStatusEnum.Lactating
                                  || record.ReproStatus == ReproStatusEnum.Pregnant;
                var isMixedAge = record.MixedAge;
                var isBreeding = record.Breeding;
                var breedingStatus = IsBreeding(record);

                double reffrenceMatureWeight = _goatData.GetMaxRelativeWeight(record);

                LiveStockWeight liveWeight = new DairyGoatLiveStockWeight(record, reffrenceMatureWeight, GetWeightProportionAtAge) { MaxAge = _goatData.MatureWeightAge };

                var matureWeight = liveWeight.MaxWeight;
                lactationLength = GetLatactionLength(bdate, weaningDay);
                var weaningWeight = GetWeaningWeight(liveWeight, record.Sex, lactationLength, _goatData.WeaningWeight_kg);

                #region Get Utilization Method Weight

                int startAge = liveWeight.GetLiveWeightStartAge(lactationLength);

                int age = startAge;

                bool hasLactation = record.ReproStatus == ReproStatusEnum.Pregnant;

                // Lactating records are fed for the whole year, and every other record uses the
                // configured or default lactation length.
                if (record.ReproStatus == ReproStatusEnum.Lactating)
                {
                    lactationLength = DataConstants.DaysInYear;
                }
                else
                {
                    lactationLength = GetLatactionLength(bdate, weaningDay);
                }

                var julyToJunRangeOnly = new MonthData<int>();
                startMonthIn = 0;
                // The month range, start month and age are passed by ref so the call can update
                // all three for this record.
                CalculateJulyToJuneParameters(record.ListOfMonthNumbers, ref julyToJunRangeOnly, ref startMonthIn, ref age);

                var startMonth = Utils.GetMonth(bdate);
                var endMonth = Utils.GetMonth(weaningDay);

                var breedingNumbers = new MonthData<int>();
                var totalNumber = 0;
                var maxNumber = 0;
                // Only mature, breeding, lactating or pregnant records get breeding numbers. For
                // the others maxNumber stays 0, so they add nothing to the mature, weaned or
                // weaned-count totals after the loop.
                if (breedingStatus)
                {
                    maxNumber = julyToJunRangeOnly.Max(p => p.Value);
                    totalNumber = record.ListOfMonthNumbers.Max(p => p.Number);

                    breedingNumbers = GetBreedingNumbers(record, totalNumber, startMonth, wppReplacementRate);
                }
                MonthData<int> grazingOffNumbers = GetGrazingOffNumbers(julyToJunRangeOnly, breedingNumbers);

                var weightAtStartBirthing = 0d;
                var finalMonth = GetEndMonth(record);

                var perMonthWeightDifference = new MonthDataDouble();
                // Mixed-age mobs start at mature weight and age 0 and leave
                // perMonthWeightDifference empty, so no monthly live-weight change is applied to
                // them.
                if (isMixedAge)
                {
                    weightAtStartBirthing = matureWeight;
                    startAge = 0;
                }
                else
                {
                    // Animals weaned on the farm start at the weaning weight, and their start
                    // month moves to the weaning month.
                    if (IsWeanedFromFarm(record))
                    {
                        weightAtStartBirthing = weaningWeight;
                        startMonthIn = (int)endMonth;
                    }
                    else
                    {
                        weightAtStartBirthing = liveWeight.GetLiveStartWeight(startAge);
                    }

                    // Math.Max keeps the final weight from falling below the starting weight.
                    var weightAtEndFinalisation = Math.Max(liveWeight.GetLiveEndWeight(startAge, age, 48, sc => sc.CarcassWeight_kg / 0.5), weightAtStartBirthing);

                    perMonthWeightDifference = liveWeight.GetChangeInMonthlyWeights(startAge, age, startMonthIn.ToMonthEnum(),
                                     julyToJunRangeOnly, weightAtEndFinalisation, weightAtStartBirthing);
                }

                #endregion

                var parameters = new MetabolicInputParameters(_enterprise);

                var percentageBorn = GetPercentageBorn(record);


                // Per-month milk solids are scaled by lactation length in 30-day months: 10 kg per
                // month over 270 days gives 10 * 270 / 30 = 90.
                parameters.AnnualMilkYield = _enterprise.GoatMilkSolidsPerAnimalPerMonth * lactationLength / 30;

                parameters.Breed = (int)breed;
                parameters.Cmilkfat = 3.6;
                parameters.Cmilkprotein = 2.9;
                parameters.CurrentWeight = weightAtStartBirthing;
                parameters.DietME = dietME;
                parameters.GestatingFemale = hasLactation;
                parameters.HerdWeight = weightAtStartBirthing;
                parameters.Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope);
                parameters.IncludeLWG = true;
                parameters.LiveWeightChange.Copy(perMonthWeightDifference);
                parameters.LactatingFemale = lactatingFemale;
                parameters.LactationLength = lactationLength;
                parameters.Meanbirthday = bdate;
                parameters.MeanWeaningDay = weaningDay;
                parameters.MatureWeight = matureWeight;
                parameters.MixedAge = isMixedAge;
                parameters.Male = record.Sex == SexEnum.Male;
                parameters.MixedSex = record.Sex == SexEnum.MixedSex;
                parameters.OnceADayMilking = OnceADayMilkingEnum.Never;
                parameters.PercentageBorn = percentageBorn;
                parameters.ProportionOnPads = wppProportion;
                parameters.SRW = reffrenceMatureWeight;
                parameters.Slope = _enterprise.AverageSlope;
                // Math.Min caps the start month at 12 before it is turned into a MonthEnum.
                parameters.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(startMonthIn, 12));
                parameters.StartAgeMonthIn = startAge;
                parameters.Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope);
                parameters.WeaningWeight = weaningWeight;
                parameters.YearlyWoolGrowth = 0;
                var metabolic = new DairyGoatMetabolic(parameters);

                metabolic.Calculate();

                double totalme = 0;
                foreach (var key in MonthEnumEnumerator.GetValues())
                {
                    // For each month: ME per head times head count, plus pre-weaning ME net of
                    // milk ME for the young born. For example, MEmonth 300, 10 head, prewean 50,
                    // milk 20 and 150% born gives 3000 + 30 * 10 * 1.5 = 3450.
                    totalme = metabolic.MEmonth[key] * julyToJunRangeOnly[key] + ((metabolic.MEprewean[key] - metabolic.MEmilk[key]) * (julyToJunRangeOnly[key]) * percentageBorn / 100);
                    _enterprise.MEIntake.Requirements[key] += totalme;

                    // The breeding requirement is one annual total summed across all months, not a
                    // monthly series.
                    if (isBreeding)
                    {
                        _enterprise.MEIntake.BreedingRequirements += totalme;
                    }
                    // Winter-off requirements count only the plain monthly ME of the grazing-off
                    // head, with no pre-weaning term.
                    if (grazingOffNumbers[key] > 0)
                    {
                        _enterprise.MERequirementsWinterOff[key] += metabolic.MEmonth[key] * grazingOffNumbers[key];
                    }

                    // This adds the ME eaten while lactating. The division by the month's total
                    // requirement after the loop turns the sum into a proportion.
                    if ((lactatingFemale))
                    {
                        FarmManager.EffluentSystem.RatioLactationGoats[key] += metabolic.MEmonth[key] * metabolic.PropIntakeWhileLactating[key] * julyToJunRangeOnly[key];
                    }
                }

                // Breeding records and trading records record their weight changes through
                // different helpers. Breeding needs the mob total, replacement rate and
                // grazing-off numbers as well.
                if (isBreeding)
                {
                    new LiveWeightChangesBreeding(_enterprise, record).AddStockClassWeightChange(totalNumber, wppReplacementRate, startAge, weightAtStartBirthing,
                        julyToJunRangeOnly, grazingOffNumbers, perMonthWeightDifference, totalLiveStockEnterpriseDistanceTravelled);
                }
                else
                {
                    new LiveWeightChangesTrading(_enterprise, record).AddStockClassWeightChange(julyToJunRangeOnly, startAge, weightAtStartBirthing, perMonthWeightDifference, totalLiveStockEnterpriseDistanceTravelled);
                }

                // Weights are weighted by each record's peak July–June head count, so the means
                // used later are head-weighted averages.
                totalMatureWeight = totalMatureWeight + (matureWeight * maxNumber);
                totalWeanedWeight = totalWeanedWeight + (weaningWeight * maxNumber);
                totalNumberWeaned = totalNumberWeaned + maxNumber;
            }

            // This guard keeps the weight means from dividing by zero. With no weaned head,
            // replacements, product allocation and breeding validation are skipped.
            if (totalNumberWeaned > 0)
            {
                _enterprise.NumberReared = GetNumberReared(totalNumberWeaned, wppReplacementRate);

                var weaningWeightMean = totalWeanedWeight / totalNumberWeaned;

                Predicate<StockClassType> mobIsBreeding = p => IsBreeding(p);
                // These are the peak head counts summed over the mature, breeding, lactating or
                // pregnant mobs, the same test used for breeding status in the loop.
                var matureFemaleNumbers = SumMaximumNumbersOverMobs(mobIsBreeding);

                Predicate<StockClassType> mobCanSupplyWeaner = p => IsWeanedFromFarm(p);
                var weanedNumbers = SumMaximumNumbersOverMobs(mobCanSupplyWeaner);

                var percentMortality = 0.25;

                new LiveWeightChangesReplacements(_enterprise, percentMortality).AddStockClassWeightChange(weaningWeightMean, _enterprise.NumberReared,
                    weanedNumbers, totalLiveStockEnterpriseDistanceTravelled);

                _enterprise.Product = GetProductAllocation(matureFemaleNumbers, wppReplacementRate, totalMatureWeight / totalNumberWeaned, totalWeanedWeight / totalNumberWeaned);
                // This throws when weaned animals or breeding males exist but there are no
                // breeding females.
                BreedingValidation(matureFemaleNumbers, weanedNumbers);
            }

            #region Milk net energy
            var emissionFactor = _enterprise.GreenhouseGasEmissionFactors as DairyGoatGreenHouseGasEmissionFactors;
            LiveStockWeightTransfer allLiveWeightTransfer = _enterprise.LiveWeightTransfered;
            // The milk fat and protein passed here, 3.6 and 2.9, are the same values given to the
            // metabolic parameters. Live weight sold to store and to works is passed as a single
            // combined amount.
            _enterprise.ProductMilk = DairyMetabolic.GetMilkProductAllocation(emissionFactor.ProductAllocation, allLiveWeightTransfer.SoldStore + allLiveWeightTransfer.SoldWorks,
             0, _goatData.AnnualMilkSolidsYield_kgyr*1.03, 3.6, 2.9);
            // Only months with a positive requirement are divided, which avoids a division by
            // zero. Other months keep their accumulated value.
            foreach (var list in _enterprise.MEIntake.Requirements.Where(p => p.Value > 0))
            {
                FarmManager.EffluentSystem.RatioLactationGoats[list.Key] = FarmManager.EffluentSystem.RatioLactationGoats[list.Key] / list.Value;
            }
            _enterprise.ReCalculateRSU();
            #endregion
        }

        public override ParametersSectionReportType CreateParameterReport()
        {
            return new DairyGoatMetabolicReconciliationParameterReport(FarmManager, _enterprise).CreateParameterReport();
        }

        /// <summary>
        /// Adds up head-months for lactating and pregnant mobs, walking the months from the birth
        /// month. Lactating mobs count in every month, and pregnant mobs count only until lactation
        /// length is reached.
        /// </summary>
        private double GetTotalHerdCountAcrossAllMobs(int lactactionLength, int meanBirthDay, double proportionInShed)
        {
            var result = new MonthDataDouble();

            var lambingsRecords = _goatData.ListOfMonthlyStockRecs.Where(o => o.ReproStatus == ReproStatusEnum.Lactating || o.ReproStatus == ReproStatusEnum.Pregnant);

            var startMonth = Utils.GetMonth(meanBirthDay);
            foreach (var record in lambingsRecords)
            {
                var days = lactactionLength;
                var currentDays = Utils.GetDayInMonth(meanBirthDay);
                var daysInMonth = 0;

                foreach (var month in MonthEnumEnumerator.GetInRange(startMonth))
                {
                    var nums = record.ListOfMonthNumbers;
                    // A month with no entry in the record counts as zero head.
                    var monthNumber = nums.SingleOrDefault(p => p.Month == month) ?? new MonthNumbersType { Month = month, Number = 0 };

                    if (record.ReproStatus == ReproStatusEnum.Lactating)
                    {
                        result[month] += monthNumber.Number * proportionInShed;
                    }
                    else
                    {
                        daysInMonth = CalendarHelper.DaysInMonth(month);
                        if (month != startMonth)
                        {
                            currentDays += daysInMonth;
                        }

                        var actualNumber = monthNumber.Number * proportionInShed;
                        // For example, with 60 lactation days and a birthday on the 10th of a
                        // 31-day month: the first month gives 10 days and a full count, a 30-day
                        // month gives 40 and a full count, and a 31-day month gives 71. That last
                        // month adds 20/31 of its head and the walk stops.
                        if (currentDays <= days)
                        {
                            result[month] += actualNumber;
                        }
                        else
                        {
                            // The month in which lactation ends adds the lactating share of its head
                            // count, (days in that month - (currentDays - days)) / days in that month,
                            // and after it no later month is counted for this record.
                            result[month] += actualNumber * (daysInMonth - (currentDays - days)) / daysInMonth;
                            break;
                        }
                    }

                }
            }

            // The monthly counts are summed into one total rather than averaged.
            return result.Sum(p => p.Value);
        }

        /// <summary>
        /// The first check takes precedence. Weaned animals without breeding females throw before
        /// breeding males are looked at.
        /// </summary>
        private void BreedingValidation(int breedingNumber, int numberWeaned)
        {
            if (numberWeaned > 0 && breedingNumber == 0)
            {
                throw new TalbeVioInvalidDataException("There are weaned animals but no breeding female animals for dairy goat enterprise");
            }
            var hasBreedingMale = HasBreedingMale();
            if (hasBreedingMale && breedingNumber == 0)
            {
                throw new TalbeVioInvalidDataException("There are breeding bulls but no breeding female animals for dairy goat enterprise");
            }
        }
        private bool HasBreedingMale()
        {
            return _goatData.ListOfMonthlyStockRecs.Exists(p => p.Breeding && p.Mature && (p.Sex == SexEnum.Male));
        }
        private bool IsReplacementsMob(StockClassType stockClass)
        {
            return stockClass.Fate == EnterpriseMobFateEnum.RemainOnFarm && stockClass.Sex == SexEnum.Female && !stockClass.MixedAge;
        }
        private bool IsWeanedFromFarm(StockClassType stockClass)
        {
            return stockClass.IsWeaned();
        }
        /// <summary>
        /// A record breeds only when it is lactating or pregnant, mature and flagged as breeding.
        /// Any other combination returns false.
        /// </summary>
        private bool IsBreeding(StockClassType stockClass)
        {
            if (stockClass.ReproStatus == ReproStatusEnum.Lactating || stockClass.ReproStatus == ReproStatusEnum.Pregnant)
            {
                if (stockClass.Mature)
                {
                    return stockClass.Breeding;
                }
            }
            return false;
        }

        private MonthData<int> GetBreedingNumbers(StockClassType stockClass, int femaleBreedingNumbers, MonthEnum birthMonth, double replacementRate)
        {
            var breedingNumbers = new DairyGoatBreedingNumbers(birthMonth, femaleBreedingNumbers, replacementRate);
            var result = breedingNumbers.GetBreedingNumbersAllYear();
            return new MonthData<int>(result);
        }

        /// <summary>
        /// Every record gets the enterprise's default birth percentage; the record argument is not
        /// used.
        /// </summary>
        private double GetPercentageBorn(DairyGoatMonthlyStockClassType item)
        {
            return _goatData.DefaultBirthPercentage;
        }


        private int GetEndMonth(StockClassType stockClass)
        {
            return _reconciliation.GetEndMonth(stockClass);
        }

        private MonthData<int> GetGrazingOffNumbers(MonthData<int> stockNumbers, MonthData<int> expectedFemaleMatureNumbers)
        {
            return _reconciliation.GetGrazingOffNumbers(stockNumbers, expectedFemaleMatureNumbers);
        }

        private MonthData<int> GetMonthlyNumbers(StockClassType stockClass)
        {
            return _reconciliation.GetMonthlyNumbers(stockClass);
        }

        private double GetWeaningWeight(LiveStockWeight weight, SexEnum sex, int lactactionLength, double defaultWeaningWeight)
        {
            // For males the weaning weight is based on the maximum weight divided by 1.3, and for
            // other sexes on the full maximum weight.
            var matureWeight = sex == SexEnum.Male ? weight.MaxWeight / 1.3 : weight.MaxWeight;
            return weight.GetWeaningWeight(lactactionLength, matureWeight, defaultWeaningWeight);
        }
        private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
        {
            // Each goat record is cast to its StockClassType base so the shared reconciliation
            // helper can test it with the given predicate.
            var stocks = _goatData.ListOfMonthlyStockRecs.ConvertAll(intput => (StockClassType)intput);
            return _reconciliation.SumMaximumNumbersOverMobs(stocks, canGetMaxFromMob);
        }
        private int GetBirthDayOfYear()
        {
            return _reconciliation.GetBirthDayOfYear(_goatData.ParturitionMonth, _goatData.ParturitionDay);
        }

        private double GetReplacementRate()
        {
            return _reconciliation.GetReplacementRate();
        }

        private int GetWeaningDayOfYear(int birthDay)
        {
            return _reconciliation.GetWeaningDayOfYear(birthDay, _goatData.WeaningDay, _goatData.WeaningMonth);
        }

        /// <summary>
        /// Both day-of-year arguments are ignored, so every caller gets the same length: the
        /// configured days when positive, else 270.
        /// </summary>
        private int GetLatactionLength(int birthDayOfYear, int weaningDayOfYear)
        {
            return _goatData.LactationLength_days > 0 ? _goatData.LactationLength_days : 270;
        }
    }
}
