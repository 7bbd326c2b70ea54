/*
 * Models a deer livestock enterprise for a farm nutrient and greenhouse-gas model. It supplies
 * deer-specific constants for pasture, clover, slope transfer, nutrient content and stock units.
 * It chooses one of two metabolic-energy calculators from the enterprise's specification method.
 * In the monthly stock-reconciliation path, each stock class with animals is turned into input
 * parameters and run through DeerMetabolic, a deer-specific Metabolic subclass. Its monthly energy
 * results are summed into the enterprise's requirement totals, and weight-change records are added
 * for breeding, trading and replacement stock. ClearAnyMetabolicCalculatedValues must run between
 * calculations because the stag totals are added to with +=.
 */
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;
using System;
using System.Collections.Generic;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using System.Linq;

namespace TalbeVio.Enterprise.Deer
{
    class DeerEnterprise : LivestockEnterprise
    {
        /// <summary>
        /// Fraction by slope class, looked up by GetSlopeTransfer; a SlopeEnum value missing from
        /// this dictionary makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>
        {
            {SlopeEnum.Flat , 0.05},
            {SlopeEnum.Easyhill , 0.15},
            {SlopeEnum.Rolling , 0.25},
            {SlopeEnum.Steephill , 0.5}
        };

        /// <summary>
        /// Monthly weights in July-to-June order that add up to 1 (to rounding); only the basic RSU
        /// calculator receives them.
        /// </summary>
        private MonthDataDouble _deerDistribution = new MonthDataDouble(new double[] // July to June
            {
                0.109682967, 
                0.103030523,
                0.083390515,
                0.079288587,
                0.075757661,
                0.070765134,
                0.069705819,
                0.067866098,
                0.075973905,
                0.081100985,
                0.075370641,
                0.108067167 
            });


        /// <summary>
        /// Schema data backing this enterprise; every property below that reads deer settings goes
        /// through this instance.
        /// </summary>
        private DeerEnterpriseType _underlyingType;

        /// <summary>
        /// Chains to the two-argument constructor with an empty enterprise type, and that one
        /// chains on with default emission factors.
        /// </summary>
        public DeerEnterprise() : this(new DeerEnterpriseType())
        {
        }

        public DeerEnterprise(DeerEnterpriseType enterprise) : this(enterprise, new GreenHouseGasEmissionFactorsType())
        {
        }

        public DeerEnterprise(DeerEnterpriseType typeOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeOfEnterprise;
            // Emission factors are wrapped in the deer-specific class so later greenhouse-gas
            // calculations use deer rules.
            GreenhouseGasEmissionFactors = new DeerGreenHouseGasEmissionFactors(emissionFactors);
        }

        /// <summary>
        /// Clear any metabolic (da) computed values.
        /// </summary>
        public override void ClearAnyMetabolicCalculatedValues()
        {
            ///deer
            MERequirementsDeerStag = 0;
            // MERequirementsDeerStag is summed with += in the reconciliation Calculate, so it must
            // be zeroed before each run or totals double up.
            LiveWeightSoldMaleDeer = 0;
            // Runs after the deer fields are reset so the base class can clear the shared values
            // as well.
            base.ClearAnyMetabolicCalculatedValues();
        }

        public override int Id
        {
            // The Id comes from the schema object, so two enterprises built on the same type share
            // an Id.
            get { return UnderlyingType.ID; }
        }

        public override LivestockEnterpriseType UnderlyingType
        {
            get { return _underlyingType; }
        }

        public override bool DCDInhibitorApplied
        {
            get { return _underlyingType.DCDInhibitorApplied; }
        }

        public override MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager)
        {
            // Stock-reconciliation data needs the per-class reconciliation calculator; every other
            // method uses the basic RSU calculator with the fixed monthly distribution.
            if (UnderlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                return new DeerMetabolicRequirementsReconciliation(farmManager, this);
            }
            return new DeerMetabolicRequirementsBasicRSU(farmManager, this, _deerDistribution);
        }

        public override void LoadStockUnits(double rsu)
        {
            // In stock-reconciliation mode the rsu argument is ignored and RSU is derived from the
            // monthly animal counts.
            if (UnderlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                LoadStockUnitsFromStockRec();
                return;
            }
            RSU = rsu;   
        }

        public override double PotassiumLossFactorFromUrine
        {
            get { return 0.75; }
        }

        /// <summary>
        /// Returns one of four values for the slope's enum integer 0 to 3; any other integer throws
        /// IndexOutOfRangeException.
        /// </summary>
        public override double GetPastureMass(SlopeEnum slope)
        {

            double[] green_pasture_burdens = {2.0, 1.80, 1.70, 1.50};
            return green_pasture_burdens[(int) slope];
        }

        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            // Unknown or future clover levels throw rather than fall back to a default.
            switch (cloverLevel)
            {
                case CloverLevelsEnum.Verylow:
                    return 0.03;
                case CloverLevelsEnum.Low:
                    return 0.08;
                case CloverLevelsEnum.Medium:
                    return 0.12;
                case CloverLevelsEnum.High:
                    return 0.2;
                case CloverLevelsEnum.Veryhigh:
                    return 0.3;

                default:
                    throw
                        new NotSupportedException("The CloverLevel [" + cloverLevel.ToString() + "] is not supported ");
            }
        }

        private void LoadStockUnitsFromStockRec()
        {
            // Running sum of positive monthly counts; after the loop it is replaced by the scaled
            // average.
            double avgMonthlyAnimals = 0;
            int monthsWithAnimals = 0;
            foreach (DeerMonthlyStockClassType sr in _underlyingType.ListOfMonthlyStockRecs)
            {
                // 0 = invalid value for animal month occurance - i.e allowed for an animal/month integer does not always occur for a pasture
                foreach (MonthNumbersType occurance in sr.ListOfMonthNumbers)
                {
                    // Months with a zero or negative count add nothing and are not counted as
                    // months with animals.
                    if (occurance.Number > 0)
                    {
                        avgMonthlyAnimals += occurance.Number;
                        monthsWithAnimals++;
                    }
                }
            }

            // This averages over class-months that have animals, then scales by the number of
            // classes. For example, one class of 100 in 12 months and one of 50 in 6 months gives
            // 1500 / 18 = 83.33, times 2 classes = 166.67 animals. If no month holds a positive
            // count, the average is 0.
            avgMonthlyAnimals = monthsWithAnimals == 0 ? 0 : (avgMonthlyAnimals / monthsWithAnimals) * _underlyingType.ListOfMonthlyStockRecs.Count();

            // Continuing the example above, 166.67 animals at 2 RSU per animal give 333.33 RSU.
            RSU = (avgMonthlyAnimals) * RSUPerAnimal;
        }

        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            // A slope absent from _slopeTransfer throws KeyNotFoundException.
            return _slopeTransfer[topography];
        }

        public override double RSUPerAnimal
        {
            // Each deer counts as two stock units; LoadStockUnitsFromStockRec multiplies by this.
            get { return 2; }
        }

        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            // Looks up the nutrient's entry in the fixed deer body composition table below.
            return _animalNutrients[nutrient].Value;
        }

        protected override double GetProductNutrients(NutrientEnum nutrient)
        {
            // Annual yield in kg multiplied by nutrient content per kg; with 10 kg velvet and 5 kg
            // antler, the first table value gives 10 × 0.064 + 5 × 0.148 = 1.38.
            double totalVelvetNutrient = _underlyingType.AnnualVelvetYield_kg * _velvetProduct[nutrient].Value; // kg per year
            double totalAntlerNutrient = _underlyingType.AnnualAntlerYield_kg * _antlerProduct[nutrient].Value;
            return totalVelvetNutrient + totalAntlerNutrient;
        }

        /// <summary>
        /// Eight content values per table, matched to NutrientEnum by CompositeNutrient.Create; the
        /// three tables share that order, so a reorder must change all of them.
        /// </summary>
        private static CompositeNutrient _animalNutrients = CompositeNutrient.Create(new[]
        {
            3.71, 0.90, 0.22, 0.41, 1.85, 0.04, 0.10, 0
        });
        private static CompositeNutrient _antlerProduct = CompositeNutrient.Create(new[]
        {
            0.148, 0.102, 0.0009, 0.0377, 0.18, 0.002, 0.0035, 0
        });
        private static CompositeNutrient _velvetProduct = CompositeNutrient.Create(new[]
        {
            0.064, 0.010, 0.0022, 0.005, 0.003, 0.001, 0.0015, 0
        });

        /// <summary>
        /// Reset in ClearAnyMetabolicCalculatedValues along with the stag energy total.
        /// </summary>
        public double LiveWeightSoldMaleDeer { get; set; }

        /// <summary>
        /// Annual energy total for male classes, summed over months in the reconciliation
        /// Calculate.
        /// </summary>
        public double MERequirementsDeerStag { get; set; }

        public double ProportionGhGProductVelvet { get; set; }

        /// <summary>
        /// Shared base for the deer calculators; it keeps the enterprise and its deer schema data
        /// for derived classes.
        /// </summary>
        internal abstract class DeerMetabolicRequirements : MetabolicRequirements
        {
            #region Constructor

            protected DeerMetabolicRequirements(FarmManagement farmManager, DeerEnterprise enterprise)
                : base(farmManager)
            {
                _enterprise = enterprise;
                // UnderlyingType always returns the DeerEnterpriseType field, so this cast yields
                // that object rather than null.
                _deerData = enterprise.UnderlyingType as DeerEnterpriseType;
            }

            #endregion

            protected DeerEnterpriseType _deerData { get; set; }
            protected DeerEnterprise _enterprise { get; set; }

            protected override double GetWeightProportionAtAge(int ageInMonths)
            {
                // Age-based weight proportions come from the deer schema data, not from the
                // generic base.
                return _deerData.GetWeightProportionAtAge(ageInMonths);
            }
        }

        /// <summary>
        /// Metabolic-energy model tuned for deer: it replaces the birth, milk, pregnancy, velvet,
        /// grazing and live-weight hooks of the base Metabolic class.
        /// </summary>
        internal class DeerMetabolic : Metabolic
        {
            public DeerMetabolic(MetabolicInputParameters inParams)
                : base(inParams)
            {
                // default parameters, these are algorithm defaults, not the default parameter
                // defaults are set in the calculation tab.
                GestationLength = 233; // days;
                // These assignments run after the base constructor, so they replace any values it
                // set.
                AverageMixedAgeOfFlock = 72; //19.8 met.inpage 
                MinimumGestationAge = 437; // MinLactAge; 19.8. matches met 'minlactage'
            }
            protected override double GetVelvetProductionMetabolicEnergy(int startDayAge, MonthEnum month)
            {
                // Only males older than one year, in months whose enum integer is 9 to 11, get
                // velvet-growth energy; everyone else gets 0.
                if (Parameters.Male && ((int)month >= 9 && (int)month <= 11) && startDayAge > DataConstants.DaysInYear)
                {
                    return 0.5;
                }

                return 0.0;
            }

            protected override double GetAnnualMilkYield(double defaultMilkYield)
            {
                // The default milk yield is ignored; yield is linear in weaning weight, e.g. 50 kg
                // gives (2625 + 812.5) = 3437.5 times KL.
                return ((52.5 * WeaningWeight) + 812.5) * KL;
            }

            protected override double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
            {
                // Spreads the pregnancy energy over the days and adds 8%; for example 100 with
                // Kpreg 0.2 over 50 days gives 500 / 50 × 1.08 = 10.8 per day.
                return ((pregnanacy / Kpreg) / numberOfDays) * 1.08;
            }

            /// <summary>
            /// Monthly multipliers of herd weight for hinds, peaking at 1.0;
            /// CalculateMonthlyLiveWeight reads this month's value and next month's.
            /// </summary>
            static MonthDataDouble hindlwt = new MonthDataDouble(new double[]
            {
                0.872, 0.90, 0.921, 1.0, 1.0, 1.0, 0.973, 0.947, 0.921, 0.895, 0.868, 0.842
            });
            /// <summary>
            /// Monthly multipliers of herd weight for stags, used in the same way as the hind
            /// table.
            /// </summary>
            static MonthDataDouble staglwt = new MonthDataDouble(new double[]
            {
                0.98, 1.0, 0.95, 0.90, 0.84, 0.83, 0.81, 0.80, 0.84, 0.88, 0.91, 0.94
            });

            protected override BirthParameters CalculateBirthParameters(double srw)
            {
                BirthParameters result = new BirthParameters();
                // Birth weight grows with the log of mature weight; 100 kg mature gives 3.1351 ×
                // 4.6052 − 7.2375 ≈ 7.20 kg.
                result.BirthWeight1 = ((3.1351 * Math.Log(Parameters.MatureWeight)) - 7.2375);
                if (WeaningWeight == 0)
                {
                    // Only fills in a weaning weight when none was supplied; 100 kg mature gives
                    // 31.351 × 4.6052 − 97.375 ≈ 47.0 kg.
                    WeaningWeight = ((31.351 * Math.Log(Parameters.MatureWeight)) - 97.375);
                }
                // Every birth is treated as a single offspring.
                result.ProportionSingle = 1.0;

                return result;
            }

            protected override double CalculateMilkYield(int dayLactation, int lactlen, SlopeEnum slope, double mle, double bfm)
            {
                // This is significantly different from other met algo
                double MilkShape = (-0.00013698 * dayLactation) + 0.0166202;

                // The shape falls to zero at about day 121 (0.0166202 / 0.00013698) and would turn
                // negative after that, so it is clamped.
                if (MilkShape < 0)
                {
                    MilkShape = 0;
                }
                // No calculation from MLE, BFM as others.
                return Math.Max(0, Parameters.AnnualMilkYield * 0.68 * MilkShape);
            }

            protected override double GetSpGrazeFactor(double liveWeight)
            {
                // Factor is 0.02 up to 100 kg and 0.0025 above 300 kg, and linear in between; 200
                // kg gives 0.01125.
                if (liveWeight <= 100)
                {
                    return 0.02;
                }

                if (liveWeight > 300)
                {
                    return 0.0025;
                }
                
                // The line meets both ends of the steps: 0.02 at 100 kg and 0.0025 at 300 kg.
                return (-0.0000875 * liveWeight) + 0.02875;
            }

            protected override double GetnEMilk()
            {
                // Side effect: it sets the annual milk yield with the same formula as
                // GetAnnualMilkYield, so CalculateMilkYield sees a yield based on weaning weight.
                Parameters.AnnualMilkYield = ((52.5 * WeaningWeight) + 812.5) * KL;
                
                // unique case NEmilk represents energy in the product, not in the animal
                return 1;
            }

            protected override void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation,
                ref double lwt, ref double meanlwt, ref double dailyLwtChange)
            {
                // Only hinds and stags older than 1095 days follow the monthly tables; for younger
                // animals the incoming lwt and dailyLwtChange are left unchanged.
                if (Parameters.LactatingFemale && DayAge > 1095)
                {
                    lwt = hindlwt[month]*Parameters.HerdWeight;
                    // Daily change is the step to next month's multiplier spread over this month;
                    // 0.921 to 1.0 at 100 kg over 31 days gives about 0.255 kg a day.
                    dailyLwtChange = ((hindlwt[TalbeVio.Schema.MonthEnumEnumerator.Next(month)] - hindlwt[month])*Parameters.MatureWeight)/(CalendarHelper.DaysInMonth(month));
                    
                }
                else if (Parameters.Male && DayAge > 1095)
                {

                    lwt = staglwt[month] * Parameters.HerdWeight;
                    dailyLwtChange = ((staglwt[TalbeVio.Schema.MonthEnumEnumerator.Next(month)] - staglwt[month]) * Parameters.MatureWeight) / (CalendarHelper.DaysInMonth(month));
                }

                // Adds 15 days of change, which puts the mean weight near the middle of the month.
                meanlwt = lwt + (dailyLwtChange * 15);
            }

            protected override double CalculatePregnancyNE(double ra, double srw, int gestationLength,
                BirthParameters birthParams)
            {
                double pregnancyNE = 0;
                // Rises exponentially with day since conception; the bracket is negative until
                // 0.1·e^(0.0107d) exceeds 0.2, which is about day 65. At day 200 with a 7.2 kg
                // birth weight it gives 0.9 × 0.65 ≈ 0.585.
                pregnancyNE = (birthParams.BirthWeight1 / 8.0) * (-0.2 + (0.1 * Math.Exp(0.0107 * DayConception))); 
                // NE in last 56 days of pregnancy - milk pr in last 2 months
                // This expression covers gestation length < 172 days - matches a spreadsheet

                if (pregnancyNE < 0)
                {
                    // Early-pregnancy negatives are clamped so pregnancy never lowers the energy
                    // need.
                    pregnancyNE = 0;
                }

                return pregnancyNE;
            }
        }

        internal class DeerMetabolicRequirementsReconciliation : DeerMetabolicRequirements
        {
            /// <summary>
            /// Age in months handed to GetLiveEndWeight as the mature age when working out end
            /// weights.
            /// </summary>
            private const int MATURE_AGE = 36;

            /// <summary>
            /// Generic reconciliation helper; most date, number and replacement queries below go
            /// through it.
            /// </summary>
            private MetabolicRequirementsReconciliation<DeerEnterpriseType> _reconciliation;

            public DeerMetabolicRequirementsReconciliation(FarmManagement farmManager, DeerEnterprise enterprise)
                : base(farmManager, enterprise)
            {
                _reconciliation = new MetabolicRequirementsReconciliation<DeerEnterpriseType>(_deerData);
            }

            /// <summary>
            /// Runs one DeerMetabolic calculation per stock class with animals and adds monthly
            /// energy into the enterprise totals. Breeding classes also add to mature weight,
            /// weaning weight and counts, which then drive replacements, product allocation and
            /// validation. RSU is recalculated at the end.
            /// </summary>
            public override void Calculate()
            {
                double endWeight = 0;
                int startMonth = 0;
                MonthDataDouble dietME = CalculateMetabolicEnergyDiet(_enterprise);
                double totalMatureWeight = 0;
                double totalWeaningWeight = 0;
                double totalBreedingNumbers = 0;
                int maximumNumber = 0;
                // Monthly requirement tables are replaced at each run, but the annual breeding and
                // stag totals are only added to, so they rely on being cleared beforehand.
                _enterprise.MEIntake.Requirements = new MonthDataDouble();
                _enterprise.MERequirementsWinterOff = new MonthDataDouble();
                double replacementRate = GetReplacementRate();
                MonthDataDouble proportionOnPads = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.Winteringpadgrazing);
                LiveStockEnterpriseDistanceTravelled distanceTravelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region,
                    FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

                foreach (DeerMonthlyStockClassType item in _deerData.ListOfMonthlyStockRecs)
                {
                    // Classes with no positive monthly count are skipped entirely and add nothing
                    // to any total.
                    if (!HasNumber(item.ListOfMonthNumbers))
                    {
                        continue;
                    }

                    DeerBreedEnum breed = item.Breed;
                    bool lactatingFemale = item.ReproStatus == ReproStatusEnum.Lactating && item.Sex == SexEnum.Female;
                    bool gestatingFemale = lactatingFemale;
                    bool mixedAge = item.MixedAge;
                    bool breeding = item.Breeding;
                    bool isBreeding = IsBreeding(item);
                    int birthDay = GetBirthDayOfYear(breed);
                    int weaningDay = GetWeaningDayOfYear(birthDay);
                    int lactationLength = GetLatactionLength(birthDay, weaningDay);
                    // Standard reference weight is the class's weight at the enterprise's
                    // mature-weight age.
                    double srw = _deerData.GetWeightAtAge(item, _deerData.MatureWeightAge);

                    LiveStockWeight weight = new LiveStockWeight(item, srw,
                        ageInMonths => _deerData.GetWeightProportionAtAge(item.Breed, item.Sex == SexEnum.Male, ageInMonths))
                    {
                        MaxAge = _deerData.MatureWeightAge
                    };
                    double matureWeight = weight.MaxWeight;
                    double weaningWeight = GetWeaningWeight(weight, item.Breed, item.Sex, lactationLength, _deerData.WeaningWeight_kg);
                    int startAge = weight.GetLiveWeightStartAge(lactationLength);
                    int endAge = startAge;
                    MonthData<int> stockNumbers = new MonthData<int>();
                    // Reset for each class, because CalculateJulyToJuneParameters fills
                    // startMonth, stockNumbers and endAge by reference.
                    startMonth = 0;
                    CalculateJulyToJuneParameters(item.ListOfMonthNumbers, ref stockNumbers, ref startMonth, ref endAge);
                    MonthEnum birthMonth = Utils.GetMonth(birthDay);
                    MonthEnum weanedMonth = Utils.GetMonth(weaningDay);
                    MonthData<int> breedingNumbers = new MonthData<int>();
                    int femaleBreedingNumbers = 0;
                    maximumNumber = 0;
                    // maximumNumber stays 0 for non-breeding classes, so only breeding classes
                    // count in the weight and number totals below.
                    if (isBreeding)
                    {
                        maximumNumber = stockNumbers.Max(p => p.Value);
                        femaleBreedingNumbers = item.ListOfMonthNumbers.Max(p => p.Number);
                        breedingNumbers = GetBreedingNumbers(item, femaleBreedingNumbers, birthMonth, weanedMonth, replacementRate);
                    }
                    MonthData<int> grazingOffNumbers = GetGrazingOffNumbers(stockNumbers, breedingNumbers);
                    double startWeight = 0;
                    GetEndMonth(item);
                    MonthDataDouble liveWeightChanges = new MonthDataDouble();
                    // Mixed-age classes start at mature weight with age 0 and keep an all-zero
                    // monthly weight change.
                    if (mixedAge)
                    {
                        startWeight = matureWeight;
                        startAge = 0;
                    }
                    else
                    {
                        if (IsWeanedFromFarm(item))
                        {
                            startWeight = weaningWeight;
                            // Weaned-on-farm classes start at weaning weight in the weaning month,
                            // replacing the start month found from the numbers.
                            startMonth = (int)weanedMonth;
                        }
                        else
                        {
                            startWeight = weight.GetLiveStartWeight(startAge);
                        }

                        // End weight comes from carcass weight per breed and is never allowed
                        // below the start weight, so the weight path does not fall.
                        endWeight = Math.Max(weight.GetLiveEndWeight(startAge, endAge, MATURE_AGE, sc =>
                        {
                            switch (breed)
                            {
                                case DeerBreedEnum.Red:
                                    // Live weight is carcass weight divided by a breed dressing
                                    // fraction; 52 kg carcass / 0.52 = 100 kg live. Breeds not
                                    // listed use 0.58.
                                    return sc.CarcassWeight_kg / 0.52;
                                case DeerBreedEnum.Hybrid:
                                    return sc.CarcassWeight_kg / 0.54;
                                case DeerBreedEnum.Elk:
                                    return sc.CarcassWeight_kg / 0.56;
                                default:
                                    return sc.CarcassWeight_kg / 0.58;
                            }
                        }), startWeight);
                        liveWeightChanges = weight.GetChangeInMonthlyWeights(startAge, endAge, startMonth.ToMonthEnum(), stockNumbers, endWeight, startWeight);
                    }

                    MetabolicInputParameters inputParameters = new MetabolicInputParameters(_enterprise);
                    double percentageBorn = GetPercentageBorn(item);
                    // Zero here; the deer model computes its own milk yield through
                    // GetAnnualMilkYield and GetnEMilk.
                    inputParameters.AnnualMilkYield = 0;
                    inputParameters.Breed = (int)breed;
                    inputParameters.Cmilkfat = 3.2;
                    inputParameters.Cmilkprotein = 4.5;
                    inputParameters.CurrentWeight = startWeight;
                    inputParameters.DietME = dietME;
                    inputParameters.GestatingFemale = gestatingFemale;
                    inputParameters.Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope);
                    inputParameters.HerdWeight = startWeight;
                    inputParameters.IncludeLWG = true;
                    inputParameters.LactationLength = lactationLength;
                    inputParameters.LactatingFemale = lactatingFemale;
                    inputParameters.MatureWeight = matureWeight;
                    inputParameters.Male = item.Sex == SexEnum.Male;
                    inputParameters.MixedSex = item.Sex == SexEnum.MixedSex;
                    inputParameters.Meanbirthday = birthDay;
                    inputParameters.MeanWeaningDay = weaningDay;
                    inputParameters.MixedAge = mixedAge;
                    inputParameters.OnceADayMilking = OnceADayMilkingEnum.Never;
                    inputParameters.PercentageBorn = percentageBorn;
                    inputParameters.ProportionOnPads = proportionOnPads;
                    inputParameters.Slope = _enterprise.AverageSlope;
                    inputParameters.StartAgeMonthIn = startAge;
                    // The start month index is capped at 12 before it is turned into a MonthEnum.
                    inputParameters.StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(startMonth, 12));
                    inputParameters.SRW = srw;
                    inputParameters.Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope);
                    inputParameters.WeaningWeight = weaningWeight;
                    inputParameters.YearlyWoolGrowth = 0;
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        inputParameters.LiveWeightChange[month] = liveWeightChanges[month];
                    }

                    DeerMetabolic metabolic = new DeerMetabolic(inputParameters);
                    metabolic.Calculate();

                    double requirement = 0;
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        // Per-animal monthly energy times head count, plus pre-weaning energy not
                        // met by milk scaled by percent born; 20 × 100 + (8 − 3) × 100 × 90 / 100
                        // = 2450.
                        requirement = metabolic.MEmonth[month] * stockNumbers[month]
                            + (metabolic.MEprewean[month] - metabolic.MEmilk[month]) * stockNumbers[month] * percentageBorn / 100;
                        _enterprise.MEIntake.Requirements[month] += requirement;
                        if (breeding)
                        {
                            _enterprise.MEIntake.BreedingRequirements += requirement;
                        }
                        if (item.Sex == SexEnum.Male)
                        {
                            _enterprise.MERequirementsDeerStag += requirement;
                        }
                        if (grazingOffNumbers[month] > 0)
                        {
                            // Energy for animals grazed off the farm is kept separately, using
                            // only the animals' own monthly energy.
                            _enterprise.MERequirementsWinterOff[month] += metabolic.MEmonth[month] * grazingOffNumbers[month];
                        }
                    }

                    // Breeding classes record weight changes through the breeding helper; every
                    // other class is treated as trading stock.
                    if (breeding)
                    {
                        new LiveWeightChangesBreeding(_enterprise, item).AddStockClassWeightChange(femaleBreedingNumbers, replacementRate,
                            startAge, startWeight, stockNumbers, grazingOffNumbers, liveWeightChanges, distanceTravelled);
                    }
                    else
                    {
                        new DeerLiveWeightChangesTrading(_enterprise, item).AddStockClassWeightChange(stockNumbers, startAge, startWeight,
                            liveWeightChanges, distanceTravelled);
                    }

                    totalMatureWeight += matureWeight * maximumNumber;
                    totalWeaningWeight += weaningWeight * maximumNumber;
                    totalBreedingNumbers += maximumNumber;
                }

                // Replacement, product and validation steps need at least one breeding animal; the
                // averages below divide by this total.
                if (totalBreedingNumbers > 0)
                {
                    _enterprise.NumberReared = GetNumberReared((int)totalBreedingNumbers, replacementRate);
                    double averageWeaningWeight = totalWeaningWeight / totalBreedingNumbers;
                    // Counts are taken again as maximum numbers over mobs, because the product
                    // allocation and validation use them instead of the weighted totals.
                    int breedingNumber = SumMaximumNumbersOverMobs(IsBreeding);
                    int numberWeaned = SumMaximumNumbersOverMobs(IsWeanedFromFarm);
                    new LiveWeightChangesReplacements(_enterprise).AddStockClassWeightChange(averageWeaningWeight, _enterprise.NumberReared,
                        numberWeaned, distanceTravelled);
                    _enterprise.Product = GetProductAllocation(breedingNumber, replacementRate,
                        totalMatureWeight / totalBreedingNumbers, totalWeaningWeight / totalBreedingNumbers);
                    // Runs after product allocation, so invalid data throws only after the
                    // enterprise has been partly updated.
                    BreedingValidation(breedingNumber, numberWeaned);
                }
                // Runs even when no class has breeding animals, so RSU always reflects this run.
                _enterprise.ReCalculateRSU();
            }

            public override ParametersSectionReportType CreateParameterReport()
            {
                return new DeerMetabolicReconciliationParameterReport(FarmManager, _enterprise).CreateParameterReport();
            }

            private void BreedingValidation(int breedingNumber, int numberWeaned)
            {
                // Weaned young with no breeding females is inconsistent and stops the calculation.
                if (numberWeaned > 0 && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are weaned animals but no breeding female animals for deer enterprise");
                }

                bool hasBreedingMale = HasBreedingMale();
                if (hasBreedingMale && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are breeding bulls but no breeding female animals for deer enterprise");
                }
            }

            private bool HasBreedingMale()
            {
                // A breeding male must also be marked mature to count.
                return _deerData.ListOfMonthlyStockRecs.Exists(p => p.Breeding && p.Mature && p.Sex == SexEnum.Male);
            }

            private bool IsReplacementsMob(StockClassType stockClass)
            {
                // Female, not mixed-age and staying on the farm.
                return stockClass.Fate == EnterpriseMobFateEnum.RemainOnFarm && stockClass.Sex == SexEnum.Female && !stockClass.MixedAge;
            }

            private bool IsWeanedFromFarm(StockClassType stockClass)
            {
                return stockClass.IsWeaned();
            }

            private bool IsBreeding(StockClassType stockClass)
            {
                // A class breeds only when it is lactating, mature and flagged as breeding; all
                // three are required.
                return stockClass.ReproStatus == ReproStatusEnum.Lactating && stockClass.Mature && stockClass.Breeding;
            }

            private double GetPercentageBorn(DeerMonthlyStockClassType item)
            {
                double percentageBorn = 0;
                if (IsBreeding(item))
                {
                    percentageBorn = _deerData.ParturitionPercentage;
                    // A parturition percentage of 0 is read as unset and replaced by the default
                    // birth percentage.
                    if (percentageBorn == 0)
                    {
                        percentageBorn = _deerData.DefaultBirthPercentage;
                    }
                }
                return percentageBorn;
            }

            private MonthData<int> GetBreedingNumbers(StockClassType stockClass, int femaleBreedingNumbers, MonthEnum birthMonth,
                MonthEnum weanedMonth, double replacementRate)
            {
                // Monthly breeding numbers come from birth and weaning months, the peak female
                // count and the replacement rate.
                DeerBreedingNumbers breedingNumbers = new DeerBreedingNumbers(birthMonth, weanedMonth, femaleBreedingNumbers, replacementRate);
                int[] numbers = breedingNumbers.GetBreedingNumbersAllYear();
                return new MonthData<int>(numbers);
            }

            private double GetWeaningWeight(LiveStockWeight weight, DeerBreedEnum breed, SexEnum sex, int lactactionLength,
                double defaultWeaningWeight)
            {
                double matureWeight = weight.MaxWeight;
                // Males use a scaled-down mature weight; 130 kg gives 130 / 1.33 ≈ 97.7 kg, and
                // elk 300 kg gives (300 + 61.253) / 3.0442 ≈ 118.7 kg.
                if (sex == SexEnum.Male)
                {
                    if (breed == DeerBreedEnum.Elk)
                    {
                        matureWeight = (weight.MaxWeight + 61.253) / 3.0442;
                    }
                    else
                    {
                        matureWeight = weight.MaxWeight / 1.33;
                    }
                }
                return weight.GetWeaningWeight(lactactionLength, matureWeight, defaultWeaningWeight);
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

            private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
            {
                // The list is copied to its base type so the StockClassType predicate can be
                // passed to the shared helper.
                List<StockClassType> stockClasses = _deerData.ListOfMonthlyStockRecs.ConvertAll<StockClassType>(input => input);
                return _reconciliation.SumMaximumNumbersOverMobs(stockClasses, canGetMaxFromMob);
            }

            private double GetReplacementRate()
            {
                return _reconciliation.GetReplacementRate();
            }

            private int GetBirthDayOfYear(DeerBreedEnum breed)
            {
                // With no parturition month set, each breed has its own default birth day.
                if (_deerData.ParturitionMonth == MonthEnum.Undefined)
                {
                    return _deerData.GetDefaultBirthDayOfYearOfBreed(breed);
                }
                return _reconciliation.GetBirthDayOfYear(_deerData.ParturitionMonth, _deerData.ParturitionDay);
            }

            private int GetWeaningDayOfYear(int birthDay)
            {
                // Weaning date comes from the birth day and the schema's weaning day and month.
                return _reconciliation.GetWeaningDayOfYear(birthDay, _deerData.WeaningDay, _deerData.WeaningMonth);
            }

            private int GetLatactionLength(int birthDayOfYear, int weaningDayOfYear)
            {
                return _reconciliation.GetLatactionLength(birthDayOfYear, weaningDayOfYear);
            }
        }
    }
}
