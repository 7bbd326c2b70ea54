/*
 * Works out monthly metabolic energy needs and transported live weight for a dairy replacement
 * enterprise. Calculate goes through each monthly stock class that holds stock. For each one it
 * derives the start age and weight and the monthly live-weight gains. It runs a
 * DairyReplacementMetabolic model and adds ME times head into the enterprise's MEIntake
 * requirements. It also fills a 24-slot table of head on farm by age in months.
 * CalculateReplacementsOffFarmMetabolic and AreReplacementsGrazingOffFarm read that table, so
 * Calculate must run first. The off-farm pass charges non-grazing ME for expected head missing
 * from the farm, and records the weight sent away or returned as head counts change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;

namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyReplacementMetabolicRequirementsReconciliation : MetabolicRequirements
    {
        private DairyReplacementEnterprise _enterprise;
       
        /// <summary>
        /// The owning dairy enterprise, which supplies breed weights, milk products, growth
        /// proportions and, through _reconciliation, the replacement rate.
        /// </summary>
        private DairyEnterpriseType _dairyData;

        private MetabolicRequirementsReconciliation<DairyEnterpriseType> _reconciliation;

        /// <summary>
        /// Head on farm per age month: slot i holds the summed head aged i+1 months, so ages 1 to
        /// 24 cover two years.
        /// </summary>
        private double[] _numberReplacementsOnFarm;

        public DairyReplacementMetabolicRequirementsReconciliation(FarmManagement farmManager, DairyReplacementEnterprise enterprise)
            : base(farmManager)
        {
            _enterprise = enterprise;
            _dairyData = _enterprise.Owner;
            _reconciliation = new MetabolicRequirementsReconciliation<DairyEnterpriseType>(_dairyData);

            _numberReplacementsOnFarm = new double[24];
	    }

        public override TalbeVio.Reports.ParametersSectionReportType CreateParameterReport()
        {
            return null;
        }

        public override void Calculate()
        {
            // Diet ME per month, handed to every stock class's metabolic model below.
            MonthDataDouble meIntake = CalculateMetabolicEnergyDiet(_enterprise);
            // Requirement containers are replaced before the loop adds into them.
            // NonGrazingMetabolicRequirements is also written later by the off-farm pass.
            _enterprise.MEIntake.Requirements = new MonthDataDouble();
            _enterprise.MERequirementsWinterOff = new MonthDataDouble();

            _enterprise.NonGrazingMetabolicRequirements = new YearData(2, 0.0);

            // Scales pre-weaning ME in the monthly loop and is passed on to the weight-change
            // record.
            double replacementRate = _reconciliation.GetReplacementRate(); //Replacement rate from dairy

            MonthDataDouble winterPadProportion = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.Winteringpadgrazing);
            LiveStockEnterpriseDistanceTravelled distanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

            DairyReplacementEnterpriseType enterprise = _enterprise.UnderlyingType as DairyReplacementEnterpriseType;

            foreach (DairyReplacementMonthlyStockClassType stockClass in enterprise.ListOfMonthlyStockRecs)
            {
                if (HasNumber(stockClass.ListOfMonthNumbers))
                {
                    DairyBreedEnum breed = stockClass.Breed;
                    bool trackWeightOnEnterprise = true;

                    double proportionOfbodyweightStanding = _dairyData.GetMaxRelativeWeight(breed, stockClass.Sex);
                    double matureWeight = _dairyData.GetDefaultMatureWeight(stockClass.Breed);
                    // Birth is taken as the region's median calving day. Weaning is 4 days later,
                    // wrapped past the year end.
                    int meanBirthday = FarmManager.Region.MedianCalvingDay;
                    int meanWeaningDay = GetWeaningDayOfYear(meanBirthday);
                    MonthEnum weaningMonth = Utils.GetMonth(meanWeaningDay);

                    LiveStockWeight liveWeight = new LiveStockWeight(stockClass, proportionOfbodyweightStanding, GetWeightProportionAtAge)
                        {
                            MaxAge = _dairyData.MatureWeightAge
                        };

                    // The mature weight from LiveStockWeight drives the weaning weight and the
                    // model's MatureWeight. The breed default matureWeight is only used to infer
                    // the start age.
                    double round3MatureWeight = liveWeight.MaxWeight;

                    // For example, a MaxWeight of 500 with weaning 4 days after birth gives
                    // 0.1*500-10 = 40, plus 4*0.5 = 2, so 42 kg.
                    double weaningWeight = GetWeaningWeight(round3MatureWeight, meanBirthday, meanWeaningDay);

                    // This raw stock-class weight becomes HerdWeight. The derived startWeight_kg
                    // below becomes CurrentWeight.
                    double startWeightKg = stockClass.StartWeight_kg;

                    int lwtStartAge = liveWeight.GetLiveWeightStartAge(0);
                    // Only females that remain on the farm and are older than 14 months count as
                    // gestating.
                    bool isGestating = IsGestating(stockClass, lwtStartAge);

                    MonthData<int> numberOnFarmPerMonth = new MonthData<int>();
                    int numberChanges = 0;
                    int stockNumbers = lwtStartAge;
                    // Fills the per-month head counts and updates numberChanges and stockNumbers
                    // by ref. stockNumbers starts at the start age.
                    CalculateJulyToJuneParameters(stockClass.ListOfMonthNumbers, ref numberOnFarmPerMonth, ref numberChanges, ref stockNumbers);
                    if (IsWeanedFromFarm(stockClass))
                    {
                        // Classes weaned on the farm start at the weaning month. That value feeds
                        // the monthly gain split and StartMonthIn.
                        numberChanges = (int)weaningMonth;
                    }

                    // This may set lwtStartAge by ref, so it must run before the age is used to
                    // fill the on-farm table and the end weight.
                    double startWeight_kg = GetLiveStartWeight(stockClass, matureWeight, ref lwtStartAge, round3MatureWeight, meanWeaningDay, meanBirthday);

                    AddNumberOfReplacementsOnFarm(stockClass, lwtStartAge);

                    // The selector turns carcass weight into live weight by dividing by 0.55, so
                    // 220 kg carcass gives 400 kg live.
                    double endWeight_kg = liveWeight.GetLiveEndWeight(lwtStartAge, stockNumbers, 36, stock => (stock.CarcassWeight_kg / 0.55)); //Use stockNumbers instead of 36 if want constant wt. loss and auto live weight spread

                    MonthDataDouble monthlyLiveWeightGain = liveWeight.GetChangeInMonthlyWeights(lwtStartAge, stockNumbers, numberChanges.ToMonthEnum(), numberOnFarmPerMonth, endWeight_kg, startWeight_kg);

                    DairyMilkProduct milkProducts = _dairyData.GetDefaultMilkProducts(breed);
                    MetabolicInputParameters inputParams = new MetabolicInputParameters(_enterprise);
                    // Not sure if these has parime importance since dry matter is zero.
                    inputParams.AnnualMilkYield = 0;
                    inputParams.Breed = (int)breed;
                    inputParams.Cmilkfat = milkProducts.FatContentProportion;
                    inputParams.Cmilkprotein = milkProducts.ProteinContentProportion;
                    inputParams.CurrentWeight = startWeight_kg;
                    inputParams.DietME = meIntake;
                    inputParams.GestatingFemale = isGestating;
                    inputParams.HerdWeight = startWeightKg;
                    inputParams.Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope);
                    inputParams.IncludeLWG = true;
                    inputParams.LiveWeightChange.Copy(monthlyLiveWeightGain);
                    inputParams.LactatingFemale = false;
                    inputParams.LactationLength = 0;
                    inputParams.Meanbirthday = meanBirthday;
                    inputParams.MeanWeaningDay = meanWeaningDay;
                    inputParams.MatureWeight = round3MatureWeight;
                    inputParams.MixedAge = false;
                    inputParams.Male = (stockClass.Sex == SexEnum.Male);
                    inputParams.MixedSex = (stockClass.Sex == SexEnum.MixedSex);
                    inputParams.OnceADayMilking = _dairyData.OnceADayMilking;
                    inputParams.PercentageBorn = 100.0;
                    inputParams.ProportionOnPads = winterPadProportion;
                    inputParams.SRW = proportionOfbodyweightStanding;
                    inputParams.Slope = _enterprise.AverageSlope;
                    // numberChanges is capped at 12 before it is turned into a month, so a larger
                    // count still maps to a valid month.
                    inputParams.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(numberChanges, 12));
                    inputParams.StartAgeMonthIn = lwtStartAge;
                    inputParams.Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope);
                    inputParams.WeaningWeight = weaningWeight;
                    inputParams.YearlyWoolGrowth = 0;

                    DairyReplacementMetabolic metabolicEnergyLivestock = new DairyReplacementMetabolic(inputParams);
                    metabolicEnergyLivestock.Calculate();
                    double mobME = 0;
                    double preWeaningME = 0;
                    // Per month, the mob ME is ME per head times head. Pre-weaning ME less milk ME
                    // is charged per head, scaled by the replacement rate. With 300 ME per head
                    // and 10 head, that gives 3000. With prewean 50, milk 40 and a rate of 0.25,
                    // it adds 10*10*0.25 = 25, for a total of 3025.
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        mobME = metabolicEnergyLivestock.MEmonth[month] * numberOnFarmPerMonth[month];
                        preWeaningME = (metabolicEnergyLivestock.MEprewean[month] - metabolicEnergyLivestock.MEmilk[month]) * numberOnFarmPerMonth[month] * replacementRate;
                        _enterprise.MEIntake.Requirements[month] += (mobME + preWeaningME);
                        /* We are using a Conversion Rate from the Milk produced in Dairy to replacement ME per month because:
                         * Prenumbered are only fed with milk. Weanned are feed from another source.
                         * If we use the milk we only count the milk energy.
                         * If we add Prewean then we double count. And we do not have the feeback requirements from replt to dairy.
                         * If ME is negative CF will change it to 0
                        */
                    }

                    if (trackWeightOnEnterprise)
                    {
                        MonthData<int> replacementsBought = new MonthData<int>(); //Replacements would be zero, this lwc is only for hte LivestockEntepriseDistanceTraveller.AddStockClassWeightChange
                        LiveWeightChangesBreeding changes = new LiveWeightChangesBreeding(_enterprise, stockClass);
                        // The first argument and the empty bought table mean no purchases are
                        // recorded. Only the on-farm head and gains feed the distance-travelled
                        // weight.
                        changes.AddStockClassWeightChange(0, replacementRate, lwtStartAge, startWeight_kg, numberOnFarmPerMonth, replacementsBought, monthlyLiveWeightGain, distanceTravelled);
                    }
                    else
                    {
                        //From grazing. This enterprise has no sales.
                        LiveWeightChangesTrading changes = new LiveWeightChangesTrading(_enterprise, stockClass);
                        changes.AddStockClassWeightChange(numberOnFarmPerMonth, lwtStartAge, startWeight_kg, monthlyLiveWeightGain, distanceTravelled);
                    }
                }
            }

            // Stock units are recalculated only after every stock class has added its ME.
            _enterprise.ReCalculateRSU();
        }

        /// <summary>
        /// Charges ME and transported weight for expected replacements not shown on the farm, over
        /// two age years. It reads _numberReplacementsOnFarm, so Calculate must have filled it
        /// first.
        /// </summary>
        public void CalculateReplacementsOffFarmMetabolic(int numberMilkers, double totalSRWMilkers, DairyBreedEnum breed, int expectedNumberOfReplacements)
        {
            /* From  excel file(?) 7.4 ReplacementGrazing Off Farm
                Drystock tab
                
                D109 = CalculationLivestockData!C108
                D110 = CalculationLivestockData!R108
                D111 = DairyEnterprise!T18
                D112 = CalculationLivestockData!AW108/0.101936799184506
                D114 = ReplacementOn!E14
                D115 = ReplacementOn!K14
                D117 = Livestock!B15
                D118 = D117 - Livestock!E15 (this seems to be always zero)
            */

            double weightMatureMilkers = 0;

            if (numberMilkers > 0)
            {
                // The average mature weight per milker; for example, 45000 kg over 100 milkers
                // gives 450 kg.
                weightMatureMilkers = totalSRWMilkers / numberMilkers;
            }
            else 
            {
                //default if this enterprise has animals. we use the default breed for replacement from the dairy.
                //if this dairy has no cow but its children will, this weight will be wrong and the replacement off/on CF will use a default srw. 
                weightMatureMilkers = _dairyData.GetMatureFemaleWeight(DairyBreedEnum.Friesian); 
            }

            // Year one starts at the growth proportion for age 3 months of the milkers' mature
            // weight. This value is also the weaning weight in the parameters.
            double startWeight_kg = weightMatureMilkers * GetWeightProportionAtAge(3);

            MetabolicInputParameters calculationParameters = GetReplacementsOffFarmParameters(breed, weightMatureMilkers, startWeight_kg);
            DairyReplacementMetabolic metabolic = new DairyReplacementMetabolic(calculationParameters);

            MonthDataDouble monthlyLiveWeightGain = new MonthDataDouble();
            MonthDataDouble meMonth = new MonthDataDouble();

            // Used here as a start age in months, not a day of year. Year one covers ages 1 to 12.
            int meanBirthday = 1;
            calculationParameters.CurrentWeight = startWeight_kg;
            calculationParameters.LiveWeightChange = GetChangeInLiveWeightReplacementsOffFarm(weightMatureMilkers, meanBirthday);
            calculationParameters.StartAgeMonthIn = 1;
            
            //Years one
            metabolic.Calculate();

            // Year one reads slots 0 to 11. With no previous head, its first month records no
            // transport.
            SetReplacementOffFarmMetabolicAndWeight(metabolic.MEmonth, 0, weightMatureMilkers, expectedNumberOfReplacements, 0);

            //Year Two
            meanBirthday = 13;
            // Year two covers ages 13 to 24 and starts from the growth proportion at 13 months.
            calculationParameters.CurrentWeight = weightMatureMilkers * GetWeightProportionAtAge(13);
            calculationParameters.LiveWeightChange = GetChangeInLiveWeightReplacementsOffFarm(weightMatureMilkers, meanBirthday);
            calculationParameters.StartAgeMonthIn = meanBirthday;

            metabolic = new DairyReplacementMetabolic(calculationParameters);
            metabolic.Calculate();

            // Age-12 head becomes the previous count for year two, so the change from age 12 to 13
            // counts as transport.
            double last = _numberReplacementsOnFarm[11];
            SetReplacementOffFarmMetabolicAndWeight(metabolic.MEmonth, 12, weightMatureMilkers, expectedNumberOfReplacements, last);
            // Last month CF which is 24, is not done in the above loop.
            AddTransportReplacementOffFarm(12, weightMatureMilkers, expectedNumberOfReplacements);
        }

        public int GetNumberWeanedOnFarm()
        {
            // Sums, across the stock classes weaned on the farm, each class's maximum head through
            // the reconciliation helper.
            return SumMaximumNumbersOverMobs((p) => IsWeanedFromFarm(p));
        }

        public bool AreReplacementsGrazingOffFarm(int expectedReplacementsPerMonth)
        {
            // True when any age slot holds fewer head than expected. With 30 expected and a slot
            // of 28, the result is true. An empty slot also counts when more than zero are
            // expected.
            return _numberReplacementsOnFarm.Any((double p) => p < expectedReplacementsPerMonth);
        }

        /// <summary>
        /// Twelve monthly gains starting in September. Each month gains srw times the
        /// growth-proportion step from age i to i+1. With srw 450 and proportions of 0.10 and 0.15,
        /// September gains 22.5 kg.
        /// </summary>
        private MonthDataDouble GetChangeInLiveWeightReplacementsOffFarm(double srw, int startWeightAge)
        {
            MonthEnum month = MonthEnum.September;
            MonthDataDouble liveWeight = new MonthDataDouble();

            for (int i = startWeightAge; i < startWeightAge + 12; i++)
            {
                double changeInProportion = GetWeightProportionAtAge(i + 1) - GetWeightProportionAtAge(i);
                liveWeight[month] = srw * changeInProportion;
                month = MonthEnumEnumerator.Next(month);
            }

            return liveWeight;
        }

        private void SetReplacementOffFarmMetabolicAndWeight(MonthDataDouble meMonth, int yearOffset, double srw, double expectedNumberOfReplacements, double numbersOnLastMonth)
        {
            LiveStockEnterpriseDistanceTravelled distanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

            double numberReplacementsOnFarmThisMonth;
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // MonthEnum values run from 1, so month plus yearOffset minus 1 indexes the age
                // slot.
                numberReplacementsOnFarmThisMonth = _numberReplacementsOnFarm[(int)month + yearOffset - 1]; //Because it is zero based
                if (expectedNumberOfReplacements > numberReplacementsOnFarmThisMonth)
                {
                    // Only the shortfall against expected head is charged, at ME per head for that
                    // month.
                    _enterprise.NonGrazingMetabolicRequirements[YearData.BASE_YEAR][month] += meMonth[month] * (expectedNumberOfReplacements - numberReplacementsOnFarmThisMonth);
                }
                
                // At the end of month jump since we are not using column.
                if ((int)month > 1 || yearOffset > 0)
                {
                    if (numberReplacementsOnFarmThisMonth < numbersOnLastMonth)
                    {
                        _enterprise.LiveWeightDistanceOut += srw * GetWeightProportionAtAge((int)month + yearOffset) * (numbersOnLastMonth - numberReplacementsOnFarmThisMonth) * distanceTravelled.Replacements;
                    }
                    else if (numberReplacementsOnFarmThisMonth > numbersOnLastMonth)
                    {
                        _enterprise.LiveWeightDistanceReturn += srw * GetWeightProportionAtAge((int)month + yearOffset) * (numberReplacementsOnFarmThisMonth - numbersOnLastMonth) * distanceTravelled.Replacements;
                    }
                }

                numbersOnLastMonth = numberReplacementsOnFarmThisMonth;
            }
        }

        private void AddTransportReplacementOffFarm(int yearOffset, double srw, double expectedNumberOfReplacements)
        {
            int last = 12 + yearOffset - 1; //Because it is zero based
            if (_numberReplacementsOnFarm[last] < expectedNumberOfReplacements)
            {
                LiveStockEnterpriseDistanceTravelled distanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);
                _enterprise.LiveWeightDistanceReturn += srw * GetWeightProportionAtAge(1 + yearOffset + yearOffset) * (expectedNumberOfReplacements - _numberReplacementsOnFarm[last]) * distanceTravelled.Replacements;
            }
        }

        private MetabolicInputParameters GetReplacementsOffFarmParameters(DairyBreedEnum breed, double srw, double weaningWeight)
        {
            MetabolicInputParameters calculationParameters = new MetabolicInputParameters(_enterprise);
            MonthDataDouble metabolicEnergyForMonth = new MonthDataDouble();
            
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Diet ME per month comes from the region's coded values instead of the enterprise
                // diet.
                metabolicEnergyForMonth[month] = FarmManager.Region.GetMetabolicEnergyByCode(month);
            }
            
            int meanBirthday = FarmManager.Region.MedianCalvingDay;
            // Weaning is 60 days after the calving day, wrapped by DaysInYear. A calving day of
            // 340 becomes 400 minus DaysInYear.
            int meanWeaningDay = meanBirthday + 60;
            if(meanWeaningDay > DataConstants.DaysInYear)
            {
                meanWeaningDay = meanWeaningDay - DataConstants.DaysInYear;
            }
            // A flat slope fixes the horizontal and vertical K values for off-farm stock.
            SlopeEnum slope = SlopeEnum.Flat;

            DairyMilkProduct milkProducts = _dairyData.GetDefaultMilkProducts(breed);
            calculationParameters.AnnualMilkYield = 0; // Not sure if these has parime importance since dry matter is zero.
            calculationParameters.Breed = (int)breed;
            calculationParameters.Cmilkfat = milkProducts.FatContentProportion;
            calculationParameters.Cmilkprotein = milkProducts.ProteinContentProportion;
            calculationParameters.DietME = metabolicEnergyForMonth;
            calculationParameters.GestatingFemale = false;
            // HerdWeight, MatureWeight and SRW all use the milkers' average mature weight.
            calculationParameters.HerdWeight = srw;
            calculationParameters.Hkm = SlopeData.GetDefaultHorizontalK(slope);
            calculationParameters.IncludeLWG = true;
            calculationParameters.LactatingFemale = false;
            calculationParameters.LactationLength = 0;
            calculationParameters.Meanbirthday = meanBirthday;
            calculationParameters.MeanWeaningDay = meanWeaningDay;
            calculationParameters.MatureWeight = srw;
            calculationParameters.MixedAge = false;
            calculationParameters.Male = false;
            calculationParameters.MixedSex = false;
            calculationParameters.OnceADayMilking = OnceADayMilkingEnum.Never;
            calculationParameters.PercentageBorn = 100.0;
            calculationParameters.ProportionOnPads = new MonthDataDouble();//Per month! Set to zero since is dry stocks
            calculationParameters.SRW = srw;
            calculationParameters.Slope = slope;
            // Starts in September, matching GetChangeInLiveWeightReplacementsOffFarm, which builds
            // the gains from September on.
            calculationParameters.StartMonthIn = MonthEnum.September;
            calculationParameters.Vkm = SlopeData.GetDefaultVerticalK(slope);
            calculationParameters.WeaningWeight = weaningWeight;
            calculationParameters.YearlyWoolGrowth = 0;

            return calculationParameters;
        }

        private void AddNumberOfReplacementsOnFarm(DairyReplacementMonthlyStockClassType stockClass, int startAge)
        {
            int currentAge = startAge;

            // Ages below 1 or above 24 fall outside the table and are ignored.
            if (currentAge >= 1 && currentAge <= 24)
            {
                bool isNumberBeforeSeptember = false;

                // Counting starts at the first month with positive head. From then on the age
                // rises every month, including empty ones. Starting at age 10 with numbers 0, 20,
                // 20, 0, 15, slot 9 gets 20, slot 10 gets 20, slot 11 gets nothing and slot 12
                // gets 15.
                foreach (MonthEnum month in MonthEnumEnumerator.GetInRange(MonthEnum.March))
                {
                    // SingleOrDefault yields null for a missing month. It throws if a month
                    // appears twice in the stock class.
                    MonthNumbersType monthNumbers = stockClass.ListOfMonthNumbers.SingleOrDefault(p => p.Month == month);

                    if (monthNumbers != null)
                    {
                        if (monthNumbers.Number > 0 && !isNumberBeforeSeptember) //Fist time above 0 
                        {
                            isNumberBeforeSeptember = true;
                        }

                        if (monthNumbers.Number > 0)
                        {
                            if (isNumberBeforeSeptember)
                            {
                                _numberReplacementsOnFarm[currentAge - 1] += monthNumbers.Number;
                            }
                        }
                    }

                    if (isNumberBeforeSeptember)
                    {
                        currentAge++; 
                    }

                    // Ages past 24 have no slot, so the walk stops.
                    if (currentAge > 24)
                    {
                        break;
                    }
                }
            }
        }

        private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
        {
            DairyReplacementEnterpriseType enterprise = _enterprise.UnderlyingType as DairyReplacementEnterpriseType;
            // The typed stock records are converted to the base type that the reconciliation
            // helper accepts.
            List<StockClassType> stockClasses = enterprise.ListOfMonthlyStockRecs.ConvertAll<StockClassType>(input => input);
            return _reconciliation.SumMaximumNumbersOverMobs(stockClasses, canGetMaxFromMob);
        }

        private double GetLiveStartWeight(DairyReplacementMonthlyStockClassType stockClass, double dairyWeight, ref int lwtStartAge, double matureWeight, int meanWeaningDay, int meanBirthDay)
        {
            double startWeightKg = 0;

            if (IsWeanedFromFarm(stockClass))
            {
                // Weaned stock starts at the weaning weight formula; 500 kg mature with weaning 4
                // days after birth gives 42 kg.
                startWeightKg = (0.1 * matureWeight - 10) + ((meanWeaningDay - meanBirthDay) * 0.5);
            }
            else
            {
                startWeightKg = stockClass.StartWeight_kg;
            }

            if (lwtStartAge == 0 && startWeightKg > 0)
            {
                // With no known age, the age becomes the highest of 1 to 23 whose growth
                // proportion of dairyWeight is still below the start weight. The loop does not
                // break, so the last match wins.
                for (int i = 1; i < 24; i++)
                {
                    if (startWeightKg > (dairyWeight * GetWeightProportionAtAge(i)))
                    {
                        lwtStartAge = i;
                    }
                }
            }

            if (startWeightKg == 0 && lwtStartAge > 0)
            {
                // With a known age but no weight, the weight is read from the growth curve at that
                // age.
                startWeightKg = (matureWeight * GetWeightProportionAtAge(lwtStartAge));
            }

            if (startWeightKg == 0)
            {
                // If neither a weight nor an age is known, the start weight falls back to the full
                // mature weight.
                startWeightKg = matureWeight;
            }

            return startWeightKg;
        }

        private bool IsWeanedFromFarm(StockClassType stockClass)
        {
            return stockClass.IsWeaned();
        }

        private int GetWeaningDayOfYear(int birthDay)
        {
            int weaningDay = birthDay + 4;
            if (weaningDay > DataConstants.DaysInYear)
            {
                return weaningDay - DataConstants.DaysInYear;
            }

            return weaningDay;
        }

        private double GetWeaningWeight(double matureWeight, int birthDay, int weaningDay)
        {
            double matureWeight2 = 0.1 * matureWeight - 10;

            return matureWeight2 + ((weaningDay - birthDay) * 0.5);
        }

        private bool IsGestating(DairyReplacementMonthlyStockClassType stockClass, int lwtStartAge)
        {
            return lwtStartAge > 14 && //14 is the age > in Excel Calc Sheet from 7.2 W0 Drystock. Starting
                stockClass.Sex == SexEnum.Female &&
                stockClass.Fate == EnterpriseMobFateEnum.RemainOnFarm;
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            // Growth proportions come from the owning dairy enterprise, so the base class and this
            // class share one curve.
            return _enterprise.Owner.GetWeightProportionAtAge(ageInMonths);
        }
    }
}
