using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Schema;
using TalbeVio.Farm.Block;

namespace TalbeVio.Enterprise.Sheep
{
    /// <summary>
    /// Abstract Dry Stock Metabolic requirements except for the reconciliation.
    /// </summary>
    abstract class SheepMetabolicRequirements : MetabolicRequirements
    {
        /// <summary>
        /// For convenient referencing of sheep data.
        /// </summary>
        protected SheepEnterpriseType _sheepData;

        /// <summary>
        /// Reference to SheepEnterprise.
        /// </summary>
        protected SheepEnterprise _enterprise;

        /// <summary>
        /// Abstract constructor.
        /// </summary>
        /// <param name="farmManager">Manager for farm.</param>
        /// <param name="enterprise">The sheep enterprise this applies to.</param>
        protected SheepMetabolicRequirements(FarmManagement farmManager, SheepEnterprise enterprise)
            : base(farmManager)
        {
            this._enterprise = enterprise;
            this._sheepData = enterprise.UnderlyingType as SheepEnterpriseType;
        }

        /// <summary>
        /// See <see cref="MetabolicRequirements.GetWeightProportionAtAge"/>.
        /// </summary>
        /// <param name="ageInMonths"></param>
        /// <returns>ProportionWeightAtAge</returns>
        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _sheepData.GetWeightProportionAtAge(ageInMonths);
        }
    }

    /// <summary>
    /// Extends the SheepMetabolicRequirements for Sheep Reconciliation.
    /// </summary>
    class SheepMetabolicRequirementsReconciliation : SheepMetabolicRequirements
    {
        /// <summary>
        /// The max lamb a year.
        /// </summary>
        private const int MaxLambAge = 9;  // do not allocate any bigger lambs

        /// <summary>
        /// Reconciliation calibration.
        /// </summary>
        private MetabolicRequirementsReconciliation<SheepEnterpriseType> _reconciliation;

        /// <summary>
        /// Default constructor.
        /// </summary>
        /// <param name="farmManager">Manager for farm.</param>
        /// <param name="enterprise">The sheep enterprise this applies to.</param>
        public SheepMetabolicRequirementsReconciliation(FarmManagement farmManager, SheepEnterprise enterprise)
            : base(farmManager, enterprise)
        {
            this._reconciliation = new MetabolicRequirementsReconciliation<SheepEnterpriseType>(this._sheepData);
        }

        /// <summary>
        /// Reconciles ME for a sheep enterprise.
        /// </summary>
        public override void Calculate()
        {
            // msob is reset for each mob and then filled by CalculateJulyToJuneParameters; it
            // later sets the start month and the percentage born.
            int msob = 0;
            MonthDataDouble mERequirementsDiet = this.CalculateMetabolicEnergyDiet(this._enterprise);
            double totalMESRWMature = 0;
            double totalMTW = 0;
            
            int totalNumbers = 0;
            double meanMatureWeight = 0;
            
            // The totals are replaced at the start, so each run adds up from zero rather than onto
            // an earlier result.
            this._enterprise.MEIntake.Requirements = new MonthDataDouble();
            this._enterprise.MERequirementsWinterOff = new MonthDataDouble();
            this._enterprise.MEYoung = new MonthDataDouble();

            // Birth, weaning and lactation length are worked out once for the whole enterprise and
            // shared by every mob.
            int birthDayOfYear = this.GetBirthDayOfYear();
            int weaningDayOfYear = this.GetWeaningDayOfYear(birthDayOfYear);
            int lactationLength = this.GetLatactionLength(birthDayOfYear, weaningDayOfYear);
            
            double replacementRate = this.GetReplacementRate();
            MonthDataDouble daysOnWinterPad = CalculateProportionOfEnterpriseOnWinteringPad(this._enterprise.Id,
                                                                                              WinPadFeedingRegimeEnum.
                                                                                                  Normal);
            LiveStockEnterpriseDistanceTravelled distanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);
            foreach (SheepMonthlyStockClassType item in this._sheepData.ListOfMonthlyStockRecs)
            {
                // Mobs with no stock numbers are skipped and add nothing to any total.
                if (this.HasNumber(item.ListOfMonthNumbers))
                {
                    SheepBreedEnum breed = item.Breed;
                    // Mated females are treated as lactating; held, non-mixed-age female
                    // replacements that are mated count as gestating but not lactating.
                    bool lactatingFemale = (item.ReproStatus == ReproStatusEnum.Mated && item.Sex == SexEnum.Female);
                    bool gestatingFemale = lactatingFemale || (this.IsReplacementsMob(item) && item.Mated);
                    bool mixedAge = item.MixedAge;
                    bool isBreeding = item.Breeding;
                    bool isBreedingMob = this.IsBreeding(item);

                    double matureWeight = this._sheepData.GetWeightAtAge(item, this._sheepData.MatureWeightAge);
                    // note mature weight must be specified exectly these_sheepData ages so that the correct proportions are applied
                    LiveStockWeight liveWeight = new LiveStockWeight(item, matureWeight, this.GetWeightProportionAtAge)
                    {
                        // note the mature age must be the same as in these_sheepData for all animals in the mature weight adjustment
                        MaxAge = this._sheepData.MatureWeightAge
                    };
                    double matureAnimalWeight = liveWeight.MaxWeight;
                    // Weaning weight is derived from the mature weight, adjusted by sex and
                    // lactation length.
                    double weanedWeight = this.GetWeaningWeight(liveWeight, item.Sex, lactationLength, this._sheepData.WeaningWeight_kg);
     
                    int livestockStartAge = liveWeight.GetLiveWeightStartAge(lactationLength);
                    double averageWeight = 0;
                    int conditionalStartAge = livestockStartAge;

                    MonthData<int> itemMonthlyStockNumbers = new MonthData<int>();
                    // conditionalStartAge and msob are filled in by the July to June pass over
                    // this mob's monthly numbers.
                    msob = 0;
                    this.CalculateJulyToJuneParameters(item.ListOfMonthNumbers, ref itemMonthlyStockNumbers,
                                                       ref msob, ref conditionalStartAge);

                    MonthEnum birthMonth = Utils.GetMonth(birthDayOfYear);
                    MonthEnum weanedMonth = Utils.GetMonth(weaningDayOfYear);

                    MonthData<int> monthlyBreedingNumbers = new MonthData<int>();
                    int femaleBreedingNumbers = 0;
                    int maxNumberBred = 0;
                    // Only mated, mature, breeding mobs give breeding numbers and maxNumberBred;
                    // for every other mob these stay 0 and the mob adds nothing to the weighted
                    // averages after the loop.
                    if (isBreedingMob)
                    {
                        // assume that stock is sole born
                        int ageWhenWeanedInMonths = liveWeight.GetWeanedAge(lactationLength);
                        MonthEnum monthWhenWeaned = MonthEnumEnumerator.Add(birthMonth, ageWhenWeanedInMonths);
                        maxNumberBred = itemMonthlyStockNumbers.Max(p => p.Value);
                        // The peak monthly head count of the mob is used as the ewe number.
                        femaleBreedingNumbers = item.ListOfMonthNumbers.Max(p => p.Number);
                        monthlyBreedingNumbers = this.GetBreedingNumbers(item, femaleBreedingNumbers, birthMonth,
                                                                         monthWhenWeaned, replacementRate);
                    }
                    MonthData<int> grazedOffNumbers = this.GetGrazingOffNumbers( itemMonthlyStockNumbers, monthlyBreedingNumbers);

                    // take into sheep which are transfer to the dairy
                    double grazingOffTransferWeight = 0;

                    int endMonth = this.GetEndMonth(item);

                    MonthDataDouble changeInWeight = new MonthDataDouble();
                    // Mixed-age mobs are held at mature weight from age 0 with no modelled weight
                    // change, so changeInWeight stays all zero.
                    if (mixedAge)
                    {
                        grazingOffTransferWeight = matureAnimalWeight;
                        livestockStartAge = 0;
                    }
                    else
                    {
                        if (this.IsWeanedFromFarm(item))
                        {
                            grazingOffTransferWeight = weanedWeight;
                            // Farm-weaned stock start at the weaning month and the weaning weight,
                            // which replaces the msob worked out above.
                            msob = (int) weanedMonth;
                        }
                        else
                        {
                            grazingOffTransferWeight = liveWeight.GetLiveStartWeight(livestockStartAge);
                        }

                        // Live end weight is carcass weight divided by a dressing fraction of 0.5
                        // when the end month is 12 or later, otherwise 0.45; for a 20 kg carcass
                        // that gives 40 kg or about 44.4 kg. It is never allowed below the start
                        // weight.
                        averageWeight = Math.Max(liveWeight.GetLiveEndWeight(livestockStartAge, conditionalStartAge, 24,
                                c => endMonth >= 12
                                    ? c.CarcassWeight_kg / 0.5
                                    : c.CarcassWeight_kg / 0.45), grazingOffTransferWeight);

                        changeInWeight = liveWeight.GetChangeInMonthlyWeights(livestockStartAge, conditionalStartAge,
                                                                              TalbeVioExtensions.ToMonthEnum(msob),
                                                                              itemMonthlyStockNumbers, averageWeight,
                                                                              grazingOffTransferWeight);
                    }
                    MetabolicInputParameters input = new MetabolicInputParameters(this._enterprise);
                    double percentageBorn = this.GetPercentageBorn(item, msob);
                    input.AnnualMilkYield = 0;
                    input.Breed = (int) breed;
                    // Fixed milk fat and protein, and zero yearly milk yield, are used for every
                    // sheep mob.
                    input.Cmilkfat = 7.50;
                    input.Cmilkprotein = 6.50;
                    input.CurrentWeight = grazingOffTransferWeight;
                    input.DietME = mERequirementsDiet;
                    input.GestatingFemale = gestatingFemale;
                    input.Hkm = SlopeData.GetDefaultHorizontalK(this._enterprise.AverageSlope);
                    input.HerdWeight = grazingOffTransferWeight;
                    input.IncludeLWG = true;
                    input.LactationLength = lactationLength;
                    input.LactatingFemale = lactatingFemale;
                    input.MatureWeight = matureAnimalWeight;
                    input.Male = item.Sex == SexEnum.Male;
                    input.MixedSex = item.Sex == SexEnum.Mixed;
                    input.Meanbirthday = birthDayOfYear;
                    input.MeanWeaningDay = weaningDayOfYear;
                    input.MixedAge = mixedAge;
                    input.OnceADayMilking = OnceADayMilkingEnum.False;
                    input.PercentageBorn = percentageBorn;
                    input.ProportionOnPads = daysOnWinterPad;
                    input.Slope = this._enterprise.AverageSlope;
                    input.StartAgeMonthIn = livestockStartAge;
                    // msob can go past 12 (GetPercentageBorn compares it with 15), so it is capped
                    // to a calendar month here.
                    input.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(msob, 12));
                    input.SRW = matureWeight;
                    input.Vkm = SlopeData.GetDefaultVerticalK(this._enterprise.AverageSlope);
                    input.WeaningWeight = weanedWeight;
                    input.YearlyWoolGrowth = 4.5;
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        input.LiveWeightChange[month] = changeInWeight[month];
                    }
                    
                    SheepMetabolic metabolic = new SheepMetabolic(input);
                    metabolic.Calculate();
                    double ME = 0;
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        
                        // Per-head ME plus pre-weaning ME net of milk, scaled by percentage born;
                        // for example 100 head at 120% born count the pre-weaning part as 120
                        // lambs.
                        ME = metabolic.MEmonth[month]*itemMonthlyStockNumbers[month] +
                               (metabolic.MEprewean[month] - metabolic.MEmilk[month])*itemMonthlyStockNumbers[month]*
                               percentageBorn/100;
                        double youngME = metabolic.MEyoung[month]*itemMonthlyStockNumbers[month];
                        this._enterprise.MEIntake.Requirements[month] += ME;
                        // Breeding mobs add to the breeding total; all other mobs add their young
                        // ME to the trading total.
                        if (isBreeding)
                        {
                            this._enterprise.MEIntake.BreedingRequirements += ME;
                        }
                        else
                        {
                            this._enterprise.MEYoungTrade += youngME;
                        }
                        this._enterprise.MEYoung[month] += youngME;
                        if (grazedOffNumbers[month] > 0)
                        {
                            this._enterprise.MERequirementsWinterOff[month] +=
                                metabolic.MEmonth[month]*grazedOffNumbers[month];
                        }
                        totalMESRWMature += ME;
                        // The breed shares add up raw ME here and are turned into fractions of
                        // totalMESRWMature after the loop.
                        if (item.Breed == SheepBreedEnum.Merino)
                        {
                            this._enterprise.ProductMerino += ME;
                        }
                        else if (breed == SheepBreedEnum.Corriedale || breed == SheepBreedEnum.CorridaleCorriedale)
                        {
                            this._enterprise.ProductCorrieDale += ME;
                        }
                        else
                        {
                            this._enterprise.ProductCrossBreed += ME;
                        }
                    }
                    if (isBreeding)
                    {
                        new SheepLiveWeightChangesBreeding(this._enterprise, item).AddStockClassWeightChange(femaleBreedingNumbers, replacementRate, livestockStartAge, grazingOffTransferWeight,
                               itemMonthlyStockNumbers, grazedOffNumbers, changeInWeight, distanceTravelled);
                    }
                    else
                    {
                        new SheepLiveWeightChangesTrading(this._enterprise, item).AddStockClassWeightChange(itemMonthlyStockNumbers,
                                livestockStartAge, grazingOffTransferWeight, changeInWeight, distanceTravelled);
                    }
                    
                    // Weighted by maxNumberBred, so only breeding mobs count in the mature and
                    // weaning weight averages below.
                    totalMTW += matureAnimalWeight * maxNumberBred;
                    // Despite its name this adds up weaning weight, so the value below is the
                    // average weaning weight.
                    meanMatureWeight += weanedWeight * maxNumberBred;
                    totalNumbers += maxNumberBred;
                }
            }
            // Rearing, replacement and product figures, and the breeding checks, are only worked
            // out when there is breeding stock, which also avoids dividing by zero.
            if (totalNumbers > 0)
            {
                this._enterprise.NumberReared = this.GetNumberReared(totalNumbers, replacementRate);
                double averageWeaningWeight = meanMatureWeight/totalNumbers;
                int numberBred = this.SumMaximumNumbersOverMobs(p => this.IsBreeding(p));
                int numberWeaned = this.SumMaximumNumbersOverMobs(p => IsWeanedFromFarm(p));

                

                // to be sent off
                new LiveWeightChangesReplacements(this._enterprise).AddStockClassWeightChange(averageWeaningWeight,
                                                                                              this._enterprise.NumberReared, numberWeaned, distanceTravelled);
                double averageMatureWeight = totalMTW/totalNumbers;
                this._enterprise.Product = this.GetProductAllocation(numberBred, replacementRate,
                                                                     averageMatureWeight, averageWeaningWeight);
                
                this.BreedingValidation(numberBred, numberWeaned);
            }

            // If every mob was skipped this divides by zero and the shares become NaN.
            this._enterprise.ProductMerino /= totalMESRWMature;
            this._enterprise.ProductCorrieDale /= totalMESRWMature;
            this._enterprise.ProductCrossBreed /= totalMESRWMature;
            this._enterprise.ReCalculateRSU();
        }

        /// <summary>
        /// Creates calibration parameter report.
        /// </summary>
        /// <returns>The instance of <see cref="TalbeVio.Reports.ParametersSectionReportType"/>.</returns>
        public override TalbeVio.Reports.ParametersSectionReportType CreateParameterReport()
        {
            return (new SheepMetabolicReconciliationParameterReport(this.FarmManager, this._enterprise)).CreateParameterReport();
        }

        /// <summary>
        /// Verfies that the sheep enterprise has a sensible breeding/weaning ratio.
        /// </summary>
        /// <param name="breedingNumber">Number of breeding ewes.</param>
        /// <param name="numberWeaned">Number of ewes weaned.</param>
        private void BreedingValidation(int breedingNumber, int numberWeaned)
        {
            // check that there are breeding numbers if they are required and that they exist
            if ((numberWeaned > 0) && (breedingNumber == 0))
            {
                throw new TalbeVio.Generic.ErrorHandling.Exceptions.TalbeVioInvalidDataException("There are weaned animals but no breeding female animals for sheep enterprise");
            }

            bool hasBreedingRams = HasBreedingRams();
            // check that there are breeding rams if they are required and that they exist 
            if (hasBreedingRams && (breedingNumber == 0))
            {
                throw new TalbeVio.Generic.ErrorHandling.Exceptions.TalbeVioInvalidDataException("There are breeding bulls but no breeding female animals for sheep");
            }
        }

        /// <summary>
        /// Checks if any of the stock classes are mature and a breeding ram.
        /// </summary>
        /// <returns>true if equals or else false.</returns>
        private bool HasBreedingRams()
        {
            return this._sheepData.ListOfMonthlyStockRecs.Exists(p => p.Breeding && p.Mature && p.Sex == SexEnum.Male);
        }

        /// <summary>
        /// Determine whether or not the stock class is a replacment mob.
        /// </summary>
        /// <param name="stockClass">Stock class.</param>
        /// <returns>
        /// <para>true - if the conditions meet.</para>
        /// <para>false - if the conditions do not meet.</para>
        /// </returns>
        private bool IsReplacementsMob(StockClassType stockClass)
        {
            return stockClass.Fate == EnterpriseMobFateEnum.Holding && stockClass.Sex == SexEnum.Female &&
                   !stockClass.MixedAge;
        }

        /// <summary>
        /// Checks of the stock class is weaned from the farm.
        /// </summary>
        /// <param name="stockClass">The class of stock.</param>
        /// <returns>true if it has weaned from farm.</returns>
        private bool IsWeanedFromFarm(StockClassType stockClass)
        {
            return stockClass.Source == EnterpriseMobSourceEnum.Farmed;
        }

        /// <summary>
        /// Determine whether the stock class is breeding stock class.
        /// </summary>
        /// <param name="stockClass">Stock class.</param>
        /// <returns>
        /// <para>true - if all conditions are met.</para>
        /// <para>false - if any of the conditions are not met.</para>
        /// </returns>
        private bool IsBreeding(StockClassType stockClass)
        {
            return stockClass.ReproStatus == ReproStatusEnum.Mated && stockClass.Mature && stockClass.Breeding;
        }



        /// <summary>
        /// Percentage of stock class born in a year.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="lwtStartMonth"></param>
        /// <returns></returns>
        private double GetPercentageBorn(SheepMonthlyStockClassType item, int lwtStartMonth)
        {
            double percentageBorn = 0;
            if (this.IsBreeding(item))
            {
                percentageBorn = this._sheepData.ParturitionPercentage;
                // A zero parturition percentage falls back to the default birth percentage.
                if (Utils.IsZero(percentageBorn))
                {
                    percentageBorn = this._sheepData.DefaultBirthPercentage;
                }
            }
            else if (lwtStartMonth < 15 && IsWeanedFromFarm(item) && item.Fate == EnterpriseMobFateEnum.Holding )
            {
                percentageBorn = this._sheepData.DefaultBirthPercentage;
                // Above 160 a linear scale is used, so 200 becomes about 128.3; otherwise an
                // exponential is used, so 100 becomes about 25.0.
                if (percentageBorn > 160)
                {
                    // convert lambs howick ratio to birth rate.
                    percentageBorn = 0.641649 * percentageBorn;
                }
                else
                {
                    // convert ratio to birth rate using Synthetic Animal Product Proposal
                    percentageBorn = 2.3904 * Math.Exp(0.0235*percentageBorn);
                }
            }
            return percentageBorn;
        }

        /// <summary>
        /// Get the birthing numbers for a one year.
        /// </summary>
        /// <param name="stockClass">Stock class.</param>
        /// <param name="femaleBreedingNumbers">Number of breeding ewes in one year.</param>
        /// <param name="birthMonth">Month a lamb is born.</param>
        /// <param name="weanedMonth">Month a lamb is weaned.</param>
        /// <param name="replacementRate">The percentage of female sheep bred to replace lost females.</param>
        /// <returns>Ewe numbers by month.</returns>
        private MonthData<int> GetBreedingNumbers(StockClassType stockClass, int femaleBreedingNumbers, MonthEnum birthMonth, MonthEnum weanedMonth, double replacementRate)
        {
            SheepBreedingNumbers numbers = new SheepBreedingNumbers(birthMonth, weanedMonth, femaleBreedingNumbers, replacementRate);
            int[] numbersAllYear = numbers.GetBreedingNumbersAllYear();
            return new MonthData<int>(numbersAllYear);
        }


        /// <summary>
        /// Gets weaning weight for a one year.
        /// </summary>
        /// <param name="weight">Live Weight.</param>
        /// <param name="sex">One of male/female.</param>
        /// <param name="lactactionLength"></param>
        /// <returns></returns>
        private double GetWeaningWeight(LiveStockWeight weight, SexEnum sex, int lactactionLength, double defaultWeaningWeight)
        {
            double actualWeanedWeight = 0;
            double mature = weight.MaxWeight;
            // Unknown sex uses a linear conversion, males are divided by 1.3 (65 kg becomes 50
            // kg), and females use mature weight as it is.
            if (sex == SexEnum.Unknown)
            {
                actualWeanedWeight = (mature - 0.2115) / 1.1464;
            }
            else if (sex == SexEnum.Male)
            {
                actualWeanedWeight = mature / 1.3;
            }
            else
            {
                actualWeanedWeight = mature;
            }

            return weight.GetWeaningWeight(lactactionLength, actualWeanedWeight, defaultWeaningWeight);
        }

        /// <summary>
        /// Determine the end month, this may not be needed for breeding stocks.
        /// </summary>
        /// <param name="stockClass">Class of sheep.</param>
        /// <returns>end month / month of year.</returns>
        private int GetEndMonth(StockClassType stockClass)
        {
            return this._reconciliation.GetEndMonth(stockClass);
        }

        /// <summary>
        /// Calculates the grazing off numbers given the stock numbers and expect ewe numbers.
        /// </summary>
        /// <param name="stockNumbers">Number of stock for each month.</param>
        /// <param name="expectedFemaleMatureNumbers">Number of expected mature ewes for each month.</param>
        /// <returns>Expected number of gazings.</returns>
        private MonthData<int> GetGrazingOffNumbers(MonthData<int> stockNumbers, MonthData<int> expectedFemaleMatureNumbers)
        {
            return this._reconciliation.GetGrazingOffNumbers(stockNumbers, expectedFemaleMatureNumbers);
        }

        /// <summary>
        /// The number of stocks that are raised by month.
        /// </summary>
        /// <param name="stockClass">Stock class.</param>
        /// <returns>Montly numbers.</returns>
        private MonthData<int> GetMonthlyNumbers(StockClassType stockClass)
        {
            return this._reconciliation.GetMonthlyNumbers(stockClass);
        }

        /// <summary>
        /// Helper method to sum up the total maximum number of sheep based on predicate.
        /// </summary>
        /// <param name="canGetMaxFromMob">Can the stock class be included in the maximum value.</param>
        /// <returns>Sum of all stock which can contribute to the maximum.</returns>
        private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
        {
            // The mob list is cast to the base stock class type because the reconciliation works
            // on that type.
            List<StockClassType> data = this._sheepData.ListOfMonthlyStockRecs.ConvertAll(intput => (StockClassType)intput);
            return this._reconciliation.SumMaximumNumbersOverMobs(data, canGetMaxFromMob);
        }

        /// <summary>
        /// Get's replacement rate for the current cycle.
        /// </summary>
        /// <returns>Percentage rate.</returns>
        private double GetReplacementRate()
        {
            return this._reconciliation.GetReplacementRate();
        }

        /// <summary>
        /// Calculates birth day of year.
        /// </summary>
        /// <returns>Day of year.</returns>
        private int GetBirthDayOfYear()
        {
            return this._reconciliation.GetBirthDayOfYear(this._sheepData.ParturitionMonth, this._sheepData.ParturitionDay);
        }

        /// <summary>
        /// Calculates weaning day of year.
        /// </summary>
        /// <param name="birthDay">Birth day of year.</param>
        /// <returns>Day of year.</returns>
        private int GetWeaningDayOfYear(int birthDay)
        {
            return this._reconciliation.GetWeaningDayOfYear(birthDay, this._sheepData.WeaningDay, this._sheepData.WeaningMonth);
        }

        /// <summary>
        /// calculate the lactation period for the enterprise.
        /// </summary>
        /// <param name="birthDayOfYear">Birthday.</param>
        /// <param name="weaningDayOfYear">Weaning day.</param>
        /// <returns>How long ewes milk for.</returns>
        private int GetLatactionLength(int birthDayOfYear, int weaningDayOfYear)
        {
            return this._reconciliation.GetLatactionLength(birthDayOfYear, weaningDayOfYear);
        }

    }
}
