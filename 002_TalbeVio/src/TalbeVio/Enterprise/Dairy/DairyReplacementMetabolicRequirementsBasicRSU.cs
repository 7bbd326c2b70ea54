/*
 * Estimates the monthly metabolisable energy that dairy replacement heifers need from birth to two
 * years of age, and records where that energy is eaten. The constructor clears the enterprise's
 * on-farm accumulator and its two-year off-farm accumulator. SetHerd picks the herd, and Calculate
 * then adds into both accumulators. Calculate builds one parameter set, runs a metabolic model for
 * ages 1–12 and 13–24 months, and splits each month's energy between on-farm intake and off-farm
 * requirements by replacement grazing option. It then sets transferred and travelled live weights
 * and calls the enterprise's ReCalculateRSU.
 */
using System;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;


namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyReplacementMetabolicRequirementsBasicRSU : DairyMetabolicRequirements
    {

        private DairyReplacementEnterprise _enterprise;
        private DairyStandardWeight _standardWeight;
        private SlopeEnum _averageFarmSlope;
        /// <summary>
        /// Filled by GetCalvingParameters in Calculate and used by GetNumbersPerMonth as a
        /// multiplier on head counts.
        /// </summary>
        private double _proportionOfHerd;
        /// <summary>
        /// Herd index passed to GetCalvingParameters; it stays 0 unless SetHerd is called before
        /// Calculate.
        /// </summary>
        private int _herd;
        /// <summary>
        /// Computed once at construction and reused by every Calculate call.
        /// </summary>
        private MonthDataDouble _dietMetabolicEnergy;
        private LiveStockEnterpriseDistanceTravelled _travelled;

        public DairyReplacementMetabolicRequirementsBasicRSU(FarmManagement farmManager, DairyReplacementEnterprise enterprise, DairyEnterpriseType owner, SlopeEnum averageFarmSlope)
            : base(farmManager, owner)
        {
            _enterprise = enterprise;
            _standardWeight = new DairyStandardWeight(_dairyData);
            _averageFarmSlope = averageFarmSlope;

            _travelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);
            _dietMetabolicEnergy = CalculateMetabolicEnergyDiet(_enterprise);

            // These accumulators are reset only here, and the year methods add into them with +=.
            // Slot BASE_YEAR holds ages 1–12 and BASE_YEAR + 1 holds ages 13–24.
            _enterprise.MEIntake.Requirements = new MonthDataDouble();
            _enterprise.NonGrazingMetabolicRequirements = new YearData(2, 0);

        }


        public void SetHerd(int herd)
        {
            _herd = herd;
        }

        public override void Calculate()
        {
            // Converts a percentage to a fraction, e.g. 22 becomes 0.22.
            double replacementRate = _dairyData.GetPercentageOfReplacements() / 100.0;
            int meanCalvingDay = 0;
            int ageCalving1s = 0;

            //Get the correct calving day for the herd if required
            GetCalvingParameters(_herd, ref _proportionOfHerd, ref meanCalvingDay, ref ageCalving1s);

            //use region's if not set
            if (meanCalvingDay == 0) meanCalvingDay = FarmManager.Region.MedianCalvingDay;

            MonthEnum birthMonth = Utils.GetMonth(meanCalvingDay);

            MetabolicInputParameters metabInputParam = GetInputParams(replacementRate, birthMonth);
            // Both years share one parameter object, and year two overwrites its start age and
            // weights and refills LiveWeightChange. Each model is therefore calculated before the
            // next step changes those values.
            CalculateYearOneReplacements(metabInputParam, replacementRate, meanCalvingDay, birthMonth);
            CalculateYearTwoReplacements(metabInputParam, replacementRate, meanCalvingDay, birthMonth);

            // Runs after the energy split, then ReCalculateRSU uses the updated enterprise values.
            CalculateStandardWeights(metabInputParam.MatureWeight, replacementRate);
            _enterprise.ReCalculateRSU();
        }


        public override ParametersSectionReportType CreateParameterReport()
        {
            // No parameter report is produced here; callers receive null.
            return null;
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _dairyData.GetWeightProportionAtAge(ageInMonths);
        }

        private void CalculateStandardWeights(double matureFemaleWeight, double replacementRate)
        {
            int numberOfCows = _dairyData.PeakCowNumbers.Amount;
            double weightAtStartOfFirstGrazingRotation = _standardWeight.GetLiveWeightStart();
            double weightAtEndOfFirstGrazingRotation = _standardWeight.GetLiveWeightEnd(numberOfCows, _dairyData.PeakCowNumbers.ReplacementGrazingOption);
            double weightAtBirth = _standardWeight.GetWeightAtBirth();

            LiveStockWeightTransfer weightTransfers = _enterprise.LiveWeightTransfered;
            weightTransfers.Brought = 0;
            // Calves not kept as replacements go to store, e.g. 40 kg at birth × 300 cows × (1 −
            // 0.22) = 9360 kg.
            weightTransfers.SoldStore = weightAtBirth * numberOfCows * (1 - replacementRate);
            _enterprise.LiveWeightDistance.SoldStore = weightAtBirth * numberOfCows * (1 - replacementRate) * _travelled.ToStore;
            _enterprise.LiveWeightDistance.SoldWorks = 0;
            _enterprise.LiveWeightOnFarm = weightAtEndOfFirstGrazingRotation;
            _enterprise.LiveWeightOnFarmBreeding = weightAtEndOfFirstGrazingRotation;

            //if replacements are not grazed on the farm, add in distance
            if (_dairyData.PeakCowNumbers.ReplacementGrazingOption != DairyReplacementGrazingEnum.OnFarmPermanently)
            {
                // The outgoing trip uses the end-of-rotation weight and the return trip uses the
                // start weight, each times the replacements distance. Herds kept permanently on
                // farm leave these two fields untouched.
                _enterprise.LiveWeightDistanceOut = weightAtEndOfFirstGrazingRotation * _travelled.Replacements;
                _enterprise.LiveWeightDistanceReturn = weightAtStartOfFirstGrazingRotation * _travelled.Replacements;
            }
        }


        private MetabolicInputParameters GetInputParams(
            double replacementRate,
            MonthEnum startMonth)
        {
            DairyBreedEnum breedType = _dairyData.PeakCowNumbers.Breed;
            SlopeEnum averagefarmSlope = _averageFarmSlope;

            DairyMilkProduct milkProduct = _dairyData.GetDefaultMilkProducts(breedType);

            MetabolicInputParameters metabInputParam = new MetabolicInputParameters(_enterprise);
            // Per-cow yield is the default product yield divided by peak cow numbers.
            metabInputParam.AnnualMilkYield = (double)milkProduct.Yield / (double)_dairyData.PeakCowNumbers.Amount;
            metabInputParam.Breed = (int)breedType;
            metabInputParam.Cmilkfat = DairyEnterpriseType.CowFat[breedType];
            metabInputParam.Cmilkprotein = DairyEnterpriseType.CowProtein[breedType];
            metabInputParam.DietME = _dietMetabolicEnergy;
            // Replacements are modelled as non-lactating, non-pregnant females gaining weight, so
            // the milk and pregnancy terms are switched off.
            metabInputParam.GestatingFemale = false;
            metabInputParam.Hkm = SlopeData.GetDefaultHorizontalK(averagefarmSlope);
            metabInputParam.IncludeLWG = true;
            metabInputParam.LactatingFemale = false;
            metabInputParam.LactationLength = 0;
            metabInputParam.Meanbirthday = FarmManager.Region.MedianCalvingDay;
            // Both days come from the region's median calving day, not from the herd-specific day
            // worked out in Calculate; weaning is placed four days later.
            metabInputParam.MeanWeaningDay = metabInputParam.Meanbirthday + 4;
            metabInputParam.MixedAge = false;
            metabInputParam.MatureWeight = _dairyData.GetDefaultMatureWeight(breedType);
            metabInputParam.Male = false;
            metabInputParam.MixedSex = false;
            metabInputParam.MixedAge = false;
            metabInputParam.OnceADayMilking = _dairyData.OnceADayMilking;
            metabInputParam.PercentageBorn = 100;
            metabInputParam.ProportionOnPads = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.Winteringpadgrazing);
            metabInputParam.Slope = averagefarmSlope;
            // Limits the month's integer value to at most 12 before converting it back to the
            // enum.
            metabInputParam.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min((int)startMonth, 12));
            metabInputParam.SRW = _dairyData.GetMatureFemaleWeight(breedType);
            metabInputParam.WeaningWeight = 0;
            metabInputParam.YearlyWoolGrowth = 0;
            metabInputParam.Vkm = SlopeData.GetDefaultVerticalK(averagefarmSlope);

            return metabInputParam;
        }


        #region Year one
        private void CalculateYearOneReplacements(MetabolicInputParameters metParam, double replacementRate, int meanBirthDay, MonthEnum birthMonth)
        {
            int yearOneStartAge = 1;
            int yearOneEndAge = 12;

            // Starting weight is the growth-curve proportion at two months times mature weight,
            // e.g. 0.15 × 450 kg = 67.5 kg.
            double weanedWeight = GetWeightProportionAtAge(2) * metParam.MatureWeight;

            MonthData<int> yearOneNumbersPerMonth = new MonthData<int>();
            // Gain for age m is mature weight times the curve step from m to m + 1.
            GetNumbersPerMonth(yearOneNumbersPerMonth, metParam.LiveWeightChange, yearOneStartAge, yearOneEndAge, meanBirthDay, replacementRate,
                (month) => (metParam.MatureWeight * (GetWeightProportionAtAge(month + 1) - GetWeightProportionAtAge(month))));

            metParam.StartAgeMonthIn = yearOneStartAge;
            metParam.HerdWeight = weanedWeight;
            metParam.CurrentWeight = weanedWeight;

            DairyReplacementMetabolic met = new DairyReplacementMetabolic(metParam);
            met.Calculate();

            if (_dairyData.PeakCowNumbers.ReplacementGrazingOption == DairyReplacementGrazingEnum.OffFarmFromNineMonths)
            {
                double daysOfMonth = Utils.GetDayInMonth(meanBirthDay);
                // Fraction of the birth month left after calving. If the day-in-month is 10 in a
                // 30-day month, this is 1 − 10/30 ≈ 0.67.
                daysOfMonth = 1.0 - daysOfMonth/ CalendarHelper.DaysInMonth(birthMonth);

                //Check replacements are grazed at this location
                foreach (MonthEnum monthStartingIn in MonthEnumEnumerator.GetValues())
                {
                    // Position of this calendar month in the animal's first year, where 1 is the
                    // birth month. For example, birth month value 8 and calendar month 10 give 1 +
                    // 12 − 8 + 10 = 15, which wraps to 3.
                    int shiftedYearOne = 1 + CalendarHelper.MONTHS_IN_YEAR - (int)birthMonth + (int)monthStartingIn;
                    if (shiftedYearOne > CalendarHelper.MONTHS_IN_YEAR)
                    {
                        shiftedYearOne = shiftedYearOne - CalendarHelper.MONTHS_IN_YEAR;
                    }

                    double mePerMonth = met.MEmonth[monthStartingIn] * yearOneNumbersPerMonth[monthStartingIn];

                    if (shiftedYearOne == 1)
                    {
                        // In the birth month, the part after calving goes on farm. The part before
                        // it is charged off farm, using the previous month's energy per head times
                        // this month's head count.
                        _enterprise.MEIntake.Requirements[monthStartingIn] += mePerMonth * daysOfMonth;
                        _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR][monthStartingIn] += met.MEmonth[MonthEnumEnumerator.Previous(monthStartingIn)] * yearOneNumbersPerMonth[monthStartingIn] * (1-daysOfMonth);

                    }
                    else if (shiftedYearOne == 10)
                    {
                        // Month 10 is split: the share before the calving day-in-month stays on
                        // farm, and the share after it moves off farm.
                        _enterprise.MEIntake.Requirements[monthStartingIn] += mePerMonth * (1 - daysOfMonth);
                        _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR][monthStartingIn] += mePerMonth * (daysOfMonth);
                    }
                    else if (shiftedYearOne < 10)
                    {
                        // Months 2 to 9 of life are eaten on farm.
                        _enterprise.MEIntake.Requirements[monthStartingIn] += mePerMonth;
                    }
                    else
                    {
                        // Months 11 and 12 of life are eaten off farm.
                        _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR][monthStartingIn] += mePerMonth;
                    }
                }
            }
            else if (_dairyData.PeakCowNumbers.ReplacementGrazingOption == DairyReplacementGrazingEnum.OnFarmPermanently)
            {
                //Check replacements are grazed at this location
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Grazed on farm all year, so every month goes to on-farm intake.
                    _enterprise.MEIntake.Requirements[month] += met.MEmonth[month] * yearOneNumbersPerMonth[month];
                }
            }
            else
            {
                //calculate ME for replacements
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Any other grazing option puts all of year one into the first off-farm year.
                    _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR][month] += met.MEmonth[month] * yearOneNumbersPerMonth[month];
                }
            }
        }
        #endregion

        
        #region Year two
        private void CalculateYearTwoReplacements(MetabolicInputParameters metParam, double replacementRate, int meanBirthDay, MonthEnum birthMonth)
        {
            int liveWeightStartAge = 13;
            int liveWeightEndAge = 24;

            double liveStartWeight = GetWeightProportionAtAge(liveWeightStartAge) * metParam.MatureWeight;
            double liveEndWeight = GetWeightProportionAtAge(liveWeightEndAge) * metParam.MatureWeight;

            MonthData<int> yearTwoNumbersPerMonth = new MonthData<int>();
            // The year's gain is spread over 12 months in proportion to the growth-curve steps.
            // These steps telescope to the denominator, so the monthly gains sum to liveEndWeight
            // − liveStartWeight. The 36-month cap never applies to ages 13–24.
            GetNumbersPerMonth(yearTwoNumbersPerMonth, metParam.LiveWeightChange, liveWeightStartAge, liveWeightEndAge, meanBirthDay, replacementRate,
                (month) => ((liveEndWeight - liveStartWeight) * (GetWeightProportionAtAge(Math.Min(3 * CalendarHelper.MONTHS_IN_YEAR, month + 1)) - GetWeightProportionAtAge(Math.Min(3 * CalendarHelper.MONTHS_IN_YEAR, month))) 
                / (GetWeightProportionAtAge(liveWeightEndAge + 1) - GetWeightProportionAtAge(liveWeightStartAge))));

            metParam.StartAgeMonthIn = liveWeightStartAge;
            metParam.HerdWeight = liveStartWeight;
            metParam.CurrentWeight = liveStartWeight;

            DairyReplacementMetabolic met = new DairyReplacementMetabolic(metParam);
            met.Calculate();

            //Check replacements are grazed at this location
            if (_dairyData.PeakCowNumbers.ReplacementGrazingOption == DairyReplacementGrazingEnum.OnFarmPermanently)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    _enterprise.MEIntake.Requirements[month] += met.MEmonth[month] * yearTwoNumbersPerMonth[month];
                    // Keeps one annual total of year-two on-farm energy alongside the monthly
                    // values.
                    _enterprise.MEIntake.BreedingRequirements += met.MEmonth[month] * yearTwoNumbersPerMonth[month];
                }
            }
            else
            {
                //calculate ME for replacements
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Every option except permanent on-farm grazing, including off-farm from nine
                    // months, sends all of year two to the second off-farm year.
                    _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR + 1][month] += met.MEmonth[month] * yearTwoNumbersPerMonth[month];
                }
            }
        }
        #endregion

        /// <summary>
        /// gets the numbers per month, weight adjusted where necessary
        /// </summary>
        private void GetNumbersPerMonth(MonthData<int> countOfAnimals, MonthDataDouble liveWeightChange, int liveWeightStartAge, int liveWeightEndAge, int meanBirthDay, double replacementRate, Func<int, double> changeInLiveWeight)
        {

            // Ages are laid onto calendar months starting at the birth month. Ages 13–24 therefore
            // land on the same months as ages 1–12, and each month is written once.
            MonthEnum currentMonth = Utils.GetMonth(meanBirthDay);

            for (int month = liveWeightStartAge; month <= liveWeightEndAge; month++)
            {
                liveWeightChange[currentMonth] = changeInLiveWeight.Invoke(month);
                // Every month gets the same rounded head count, e.g. 300 × 0.22 × 1 = 66. Filling
                // the passed-in liveWeightChange is how the growth curve reaches the metabolic
                // model.
                countOfAnimals[currentMonth] = (_dairyData.PeakCowNumbers.Amount * replacementRate * _proportionOfHerd).Round();
                currentMonth = MonthEnumEnumerator.Next(currentMonth);
            }
        }

    }
}
