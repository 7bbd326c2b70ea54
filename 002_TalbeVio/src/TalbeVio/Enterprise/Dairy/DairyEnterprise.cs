/*
 * Models a dairy cow enterprise. It turns a dairy enterprise record into stock units, nutrient
 * flows, fuel defaults and monthly metabolic energy (ME) requirements. The record's
 * SpecificationMethod picks one of two paths. With a monthly stock reconciliation, LoadStockUnits
 * averages the monthly head counts and CreateMetabolicRequirements returns the reconciliation
 * calculator, which works per stock record. Otherwise LoadStockUnits uses peak cow numbers and
 * milk solids, and the basic RSU calculator works per calving herd. Both calculators write their
 * results into the enterprise and into the farm's effluent system: ME requirements, lactation
 * ratios, milk yield, product allocation and the off-farm grazing flags. GetNutrientProductLoss,
 * FuelDefault and ApplyProductNutrientsRemovedAcidity read those results, and the reconciliation
 * path reads NumberMilkers, so LoadStockUnits must run first, then Calculate, then these readers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Lorrora.Lib;
using TalbeVio.Schema;
using TalbeVio.Farm;
using TalbeVio.Farm.Geographic;
using TalbeVio.Nutrients;
using TalbeVio.Generic;
using TalbeVio.Reports;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Farm.Effluent;

namespace TalbeVio.Enterprise.Dairy
{
    /// <summary>
    /// Dairy cow enterprise.
    /// </summary>
    class DairyEnterprise : LivestockEnterprise
    {
        /// <summary>
        /// Schema record behind every property and calculation here; the constructor sets it and
        /// nothing in this class replaces it.
        /// </summary>
        private DairyEnterpriseType _underlyingType;
        /// <summary>
        /// Cache filled on first read of ExcretaTransfer, so the once-a-day flag is read only once
        /// per instance.
        /// </summary>
        private ExcretaTransferFactor _excretaTransfer;

        #region Private Functions
        /// <summary>
        /// Sets NumberMilkers and RSU from the monthly stock records. If no record has a positive
        /// month, both keep their previous values.
        /// </summary>
        void LoadStockUnitsFromStockRec()
        {
            int animals = 0;
            int months = 0;
            int mobs = 0;

            // Every stock record adds to the average whatever its class or sex, not only lactating
            // ones.
            foreach (DairyMonthlyStockClassType item in _underlyingType.ListOfMonthlyStockRecs)
            {
                // A record counts as one mob if at least one of its months holds stock.
                if (item.ListOfMonthNumbers.Exists(p => p.Number > 0)) mobs++;
                foreach (MonthNumbersType monthNumber in item.ListOfMonthNumbers)
                {
                    if (monthNumber.Number > 0)
                    {
                        animals += monthNumber.Number;
                        months += 1;
                    }
                }
            }
            double averageNumberMilkers;
            // With no stocked month the average would divide by zero, so nothing is assigned.
            if (months > 0)
            {
                // Average head per month that has stock, scaled by mob count, so mobs share one
                // average. Example: 2 mobs, 1200 head over 6 stocked months gives 200 × 2 = 400
                // milkers. Months with zero or negative numbers count toward neither total, and a
                // mob with no stocked month is not counted.
                averageNumberMilkers = ((double)animals / (double)months) * mobs;
                NumberMilkers = averageNumberMilkers.Round();
                // RSU uses the unrounded average, so it can differ slightly from NumberMilkers ×
                // RSUPerAnimal.
                RSU = averageNumberMilkers * RSUPerAnimal;
            }
        }
        #endregion

        #region Virtual Functions
        /// <summary>
        /// Per-animal nutrient content, looked up in the static table shared by every dairy
        /// instance.
        /// </summary>
        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return _animalNutrients[nutrient].Value;
        }

        protected override double GetProductNutrients(NutrientEnum nutrient)
        {
            // Nutrient removed in milk: annual milk solids × 12.2 × the nutrient's milk factor.
            // Example: 1000 kg/yr with a factor of 0.0057 gives 1000 × 12.2 × 0.0057 = 69.54.
            return _underlyingType.AnnualMilkSolidsYield_kgyr * 12.2 * _milkProduct[nutrient].Value;
        }

        /// <summary>
        /// Transfer factor for each slope class, read by GetSlopeTransfer. A slope missing from the
        /// table makes the Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>()
        {
            {SlopeEnum.Flat, 0.020} , {SlopeEnum.Rolling, 0.086} , {SlopeEnum.Easyhill, 0.10}, {SlopeEnum.Steephill, 0.16}
        };
        /// <summary>
        /// Per-animal nutrient contents in the argument order CompositeNutrient.Create expects;
        /// static, so all instances share it.
        /// </summary>
        protected static CompositeNutrient _animalNutrients = CompositeNutrient.Create(3.26, 0.8, 0.22, 0.39, 1.64, 0.04, 0.09, 0.00);
        /// <summary>
        /// Per-unit milk nutrient factors, multiplied in GetProductNutrients.
        /// </summary>
        private static CompositeNutrient _milkProduct = CompositeNutrient.Create(0.0057, 0.00095, 0.0014, 0.0003, 0.0012, 0.00012, 0.0004, 0);

        #endregion

        #region Public Overrides
        public override int Id { get { return _underlyingType.ID; } }

        /// <summary>
        /// Creates the transfer factor lazily on first read. A later change to OnceADayMilking on
        /// the record does not reach an instance whose cache is already filled.
        /// </summary>
        public override ExcretaTransferFactor ExcretaTransfer
        {
            get
            {
                if (_excretaTransfer == null)
                {
                    _excretaTransfer = new DairyExcretaTransferFactor(_underlyingType.OnceADayMilking);
                }
                return _excretaTransfer;
            }
        }
        public override LivestockEnterpriseType UnderlyingType
        {
            get { return _underlyingType; }
        }

        public override bool DCDInhibitorApplied
        {
            get { return _underlyingType.DCDInhibitorApplied; }
        }

        /// <summary>
        /// Set by LoadStockUnits. The reconciliation calculation, FuelDefault and
        /// GetDairyMilkerRSUEquivalent read it, so it must be loaded before they run.
        /// </summary>
        public int NumberMilkers
        { get; set; }

        public override double PotassiumLossFactorFromUrine
        {
            get { return 1; }
        }

        /// <summary>
        /// Milk's share of the product allocation, written at the end of either metabolic
        /// calculation.
        /// </summary>
        public double ProductDairyMilk
        { get; set; }

        /// <summary>
        /// Stock units per milker, used to turn the average milker count into RSU on the stock
        /// reconciliation path.
        /// </summary>
        public override double RSUPerAnimal
        {
            get { return 7; }
        }

        /// <summary>
        /// Annual milk volume. Both calculations set it, the reconciliation adds per-class derived
        /// volumes when no volume is given, and the acidity step reads it.
        /// </summary>
        public double MilkYield { get; set; }

        /// <summary>
        /// In this file only the reconciliation calculation sets this; it stays true once any
        /// lactating record has animals grazing off. FuelDefault reads it.
        /// </summary>
        public bool HasCowsGrazingOffFarm { get; set; }

        /// <summary>
        /// Set by the reconciliation calculation from the replacement enterprise, and read by
        /// FuelDefault.
        /// </summary>
        public bool HasReplacementsGrazingOffFarm { get; set; }

        #endregion

        #region Constructors
        /// <summary>
        /// Chains to the record constructor with an empty record and default emission factors.
        /// </summary>
        public DairyEnterprise()
            : this(new DairyEnterpriseType())
        { }
        public DairyEnterprise(DairyEnterpriseType enterprise)
            : this(enterprise, new GreenHouseGasEmissionFactorsType())
        {
        }
        /// <summary>
        /// Wraps the emission factors in the dairy-specific type, because both calculators cast
        /// GreenhouseGasEmissionFactors back to DairyGreenHouseGasEmissionFactors to read
        /// ProductAllocation.
        /// </summary>
        public DairyEnterprise(DairyEnterpriseType typeoOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeoOfEnterprise;
            GreenhouseGasEmissionFactors = new DairyGreenHouseGasEmissionFactors(emissionFactors);
        }
        #endregion

        #region Public Functions
        /// <summary>
        /// One milker counts as one dairy-milker RSU equivalent, so the milker count is returned as
        /// is.
        /// </summary>
        public override double GetDairyMilkerRSUEquivalent()
        {
            return NumberMilkers;
        }

        /// <summary>
        /// Largest head count in any single month of any record, on the stock reconciliation path
        /// only. It returns 0 for the other method or when there are no records.
        /// </summary>
        public int GetMaxHerdCount()
        {
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec && _underlyingType.ListOfMonthlyStockRecs.Any())
            {
                return _underlyingType.ListOfMonthlyStockRecs.Max(p => p.ListOfMonthNumbers.Max(n => n.Number));
            }
            return 0;
        }

        /// <summary>
        /// On the stock reconciliation path, collects the calving times of each record whose
        /// ReproStatus is Lactating, in record order. On the other path it returns the peak cow
        /// numbers' calving list.
        /// </summary>
        public List<CalvingTimesType> GetCalvingTimes()
        {
            List<CalvingTimesType> all = new List<CalvingTimesType>();
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                foreach (DairyMonthlyStockClassType item in _underlyingType.ListOfMonthlyStockRecs)
                {
                    if (item.ReproStatus == ReproStatusEnum.Lactating)
                    {
                        all.Add(item.CalvingTimes);
                    }
                }
                return all;
            }
            else
            {
                return _underlyingType.PeakCowNumbers.ListOfCalvingTimes;
            }
        }

        /// <summary>
        /// Picks the per-record reconciliation calculator for monthly stock records, and the
        /// per-calving-herd basic calculator otherwise.
        /// </summary>
        public override MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager)
        {
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                return new DairyMetabolicRequirementsReconciliation(farmManager, this);
            }
            return new DairyMetabolicRequirementsBasicRSU(farmManager, this);
        }

        /// <summary>
        /// Fixed clover proportion for each clover level, from 0.05 for very low to 0.35 for very
        /// high. Any other value throws NotSupportedException.
        /// </summary>
        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            switch (cloverLevel)
            {
                case CloverLevelsEnum.Verylow:
                    return 0.05;
                case CloverLevelsEnum.Low:
                    return 0.1;
                case CloverLevelsEnum.Medium:
                    return 0.17;
                case CloverLevelsEnum.High:
                    return 0.25;
                case CloverLevelsEnum.Veryhigh:
                    return 0.35;
            }
            throw new NotSupportedException("The CloverLevel [" + cloverLevel + "] is not supported ");
        }
        #endregion

        #region AS
        public override void ApplyProductNutrientsRemovedAcidity(double consumedLoss, double percentageConsumed)
        {
            // Hydrogen removed in milk is proportional to milk volume. Example: 1,000,000 L gives
            // 1,000,000 × -5.4e-05 = -54.
            ProductNutrientsRemoved[NutrientEnum.H].Value = MilkYield * -5.4e-05;
        }
        #endregion

        #region Base Class Functions
        /// <summary>
        /// Sets RSU and NumberMilkers for the chosen specification method.
        /// </summary>
        public override void LoadStockUnits(double rsu)
        {
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                LoadStockUnitsFromStockRec();
            }
            else
            {
                // RSU from milk solids: yield × 14.3 × 10.5 / 6000. Example: 120,000 kg gives
                // 120,000 × 14.3 × 10.5 / 6000 = 3003.
                RSU = _underlyingType.AnnualMilkSolidsYield_kgyr * 14.3 * 10.5 / 6000;
                // On this path the milker count is the peak cow number, not an average.
                NumberMilkers = _underlyingType.PeakCowNumbers.Amount;
            }
        }

        public override double GetPastureMass(SlopeEnum slope)
        {
            // Same pasture mass for each slope. The enum's integer value is used as the index, so
            // a value outside 0 to 3 throws IndexOutOfRangeException.
            double[] pasture = new double[] { 2.5, 2.5, 2.5, 2.5 };
            return pasture[(int)slope];
        }

        public override double CalculateUrineLeachLoss(double leachLoss)
        {
            // Dairy urine leach loss is twice the loss passed in.
            return leachLoss * 2;
        }

        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            return _slopeTransfer[topography];
        }
        #endregion

        #region GH
        /// <summary>
        /// Adds per-milker default fuel to this enterprise's source bucket. It adds rather than
        /// sets, so each call adds again. Example: 400 milkers add 4.655 × 400 = 1862 diesel and
        /// 0.799 × 400 = 319.6 petrol.
        /// </summary>
        public override void FuelDefault(GreenhouseGasAndEnergy.GhGSourceDataDouble dieselDefault, GreenhouseGasAndEnergy.GhGSourceDataDouble petrolDefault)
        {
            dieselDefault[(GreenhouseGasAndEnergy.GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this))] += 4.655 * NumberMilkers;
            petrolDefault[(GreenhouseGasAndEnergy.GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this))] += 0.799 * NumberMilkers;

            // formula take from sheet to calculate transport to winter grazing
            // paddock with 23 km distance
            if (HasReplacementsGrazingOffFarm)
            {
                // Each off-farm flag adds the same transport term. Example: 400 milkers give
                // 0.0159 × 400 × 0.23 = 1.4628 per flag.
                petrolDefault[(GreenhouseGasAndEnergy.GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this))] += 0.0159 * NumberMilkers * 0.23;
            }

            if (HasCowsGrazingOffFarm)
            {
                petrolDefault[(GreenhouseGasAndEnergy.GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this))] += 0.0159 * NumberMilkers * 0.23;
            }
        }

        public override double GetUrineLeachingFactorProportion()
        {
            return 1;
        }

        #endregion

        /// <summary>
        /// Splits one nutrient's annual product loss by month. The milk part (product minus
        /// liveweight) follows the month's share of the lactation ratios, and the liveweight part
        /// follows the month's share of ME requirements. Both series come from Calculate. Example:
        /// product 100, liveweight 20, milk share 0.1 and ME share 0.05 give 80 × 0.1 + 20 × 0.05 =
        /// 9.
        /// </summary>
        public override double GetNutrientProductLoss(NutrientEnum nutrient, MonthEnum month, EffluentSystem effluentSystem)
        {
            double productionLiveWeight = GetProductLiveWeightNutrientsRemoved(nutrient);
            double monthShare = effluentSystem.RatioLactation[month]
                                    /
                                effluentSystem.RatioLactation.Sum(p => p.Value);

            double monthWeight = MEIntake.Requirements[month]/
                                  MEIntake.Requirements.Sum(p=>p.Value);

            return (ProductNutrientsRemoved[nutrient].Value - GetProductLiveWeightNutrientsRemoved(nutrient)) * monthShare +
                    productionLiveWeight * monthWeight;
        }

        #region MetabolicRequirements classes
        /// <summary>
        /// Basic calculator for records given as peak cow numbers. Each calving herd is modelled as
        /// lactating mature females: ME for the herd and its calves comes from DairyMetabolic, and
        /// replacements are computed per herd alongside.
        /// </summary>
        internal class DairyMetabolicRequirementsBasicRSU : DairyMetabolicRequirements
        {
            DairyEnterprise _enterprise;
            LiveStockEnterpriseDistanceTravelled _travelled;

            public DairyMetabolicRequirementsBasicRSU(FarmManagement farmManager, DairyEnterprise enterprise)
                : base(farmManager, enterprise.UnderlyingType as DairyEnterpriseType)
            {
                _enterprise = enterprise;
                // Region and transport fuel give the winter grazing distance, used when liveweight
                // is set for wintering off.
                _travelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);
            }

            /// <summary>
            /// Resets the ME requirements and the effluent lactation ratios. It loops over the
            /// calving herds and, for each herd with a positive calving proportion, runs
            /// DairyMetabolic and adds the herd's ME. After the loop it recalculates RSU, sets
            /// liveweight transfers, number reared and product allocation.
            /// </summary>
            public override void Calculate()
            {
                double weightLWC = 0;
                double replacementRate = 0;
                int lactationLength = 0;
                int medianCalvingDay = 0;

                // These flags stay fixed for every herd, so each herd is treated as mixed-age,
                // lactating, female, single-sex stock.
                bool male = false;
                bool mixedSex = false;
                bool isTypeMixedAge = true;
                int start = 0;
                int wean = 0;
                bool isTypeLactating = true;
                int weight = 0;
                double lwBirth = 0;
                double lwWean = 0;

                MonthEnum meanCalvingMonth = MonthEnum.January;
                // Monthly head counts, kept across herds. Each herd overwrites the months its
                // calving range covers, and those values are multiplied into its ME.
                TalbeVio.Generic.Calendar.MonthData<int> numberSold = new TalbeVio.Generic.Calendar.MonthData<int>();

                TalbeVio.Generic.Calendar.MonthDataDouble speciesMetReqAboveME = new TalbeVio.Generic.Calendar.MonthDataDouble();
                TalbeVio.Generic.Calendar.MonthDataDouble liveWeightChange = new TalbeVio.Generic.Calendar.MonthDataDouble();
                // Diet ME is computed once and shared by all herds.
                TalbeVio.Generic.Calendar.MonthDataDouble dietME = CalculateMetabolicEnergyDiet(_enterprise);

                // Reference weight that scales the breed's cow weight into herdWeight below.
                double matureFemaleWeight = _dairyData.GetMatureFemaleWeight(_dairyData.PeakCowNumbers.Breed);

                // Fresh series, because the herd loop only adds to it with +=.
                _enterprise.MEIntake.Requirements = new TalbeVio.Generic.Calendar.MonthDataDouble();

                // The effluent system is shared through the farm manager, so its lactation ratios
                // are replaced before this herd loop adds to them.
                FarmManager.EffluentSystem.RatioLactation = new TalbeVio.Generic.Calendar.MonthDataDouble();
                _enterprise.MilkYield = _dairyData.SetDefaultsDairyMilkVolume(_dairyData.AnnualMilkSolidsYield_kgyr,
                    _dairyData.AnnualMilkVolumeYield_ltyr, _dairyData.PeakCowNumbers.Breed);
                DairyMilkProduct product = _dairyData.GetDefaultMilkProducts(_dairyData.PeakCowNumbers.Breed);

                // Replacement percentage to a fraction. Example: 22 becomes 0.22.
                replacementRate = _dairyData.GetPercentageOfReplacements() / 100.0;
                weight = _dairyData.GetDefaultMatureWeight(_dairyData.PeakCowNumbers.Breed);
                medianCalvingDay = FarmManager.Region.MedianCalvingDay;
                lactationLength = _dairyData.GetDefaultLatactionLength(FarmManager.Region.LactationLength);

                // Needs at least one DairyReplacementEnterprise among the farm's enterprises;
                // First throws InvalidOperationException otherwise.
                DairyReplacementEnterprise replacements = GetReplacements();
                DairyReplacementMetabolicRequirementsBasicRSU replacementRequirements = new DairyReplacementMetabolicRequirementsBasicRSU(FarmManager, replacements, _dairyData, _enterprise.AverageSlope);

                TalbeVio.Generic.Calendar.MonthDataDouble proportionOnPads = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.SupplementedOnPadsOnly);

                // Runs at least once with herd 0, even when the calving list is empty. Example:
                // three calving times give herds 0, 1 and 2.
                for (int herd = 0; herd == 0 || herd < _dairyData.PeakCowNumbers.ListOfCalvingTimes.Count; herd++)
                {
                    double calvingProportion = 0;
                    start = 0;
                    int drying = 0;
                    // get calving parameters for a mob
                    GetCalvingParameters(herd, ref calvingProportion, ref start, ref drying);
                    // A herd with zero calving proportion adds nothing to any total.
                    if (calvingProportion > 0)
                    {
                        // Start day 0 means no calving day was given, so the region's median
                        // calving day is used.
                        if (start == 0)
                        {
                            start = medianCalvingDay;
                        }
                        meanCalvingMonth = Utils.GetMonth(start);
                        // Lactation runs from calving to drying off and wraps over the year end.
                        // Example, with a 365-day year: start 220 and drying 120 give 365 - 220 +
                        // 120 = 265 days.
                        if (drying > 0)
                        {
                            if (drying > start)
                            {
                                lactationLength = drying - start;
                            }
                            else
                            {
                                lactationLength = DataConstants.DaysInYear - start + drying;
                            }
                        }
                        else
                        {
                            lactationLength = _dairyData.GetDefaultLatactionLength(FarmManager.Region.LactationLength);
                        }
                        // Weaning is taken as four days after calving.
                        wean = start + 4;
                        if (wean > DataConstants.DaysInYear)
                        {
                            // Weaning passes the year end, into the start of the next year.
                            wean = wean - DataConstants.DaysInYear;
                        }
                        weightLWC = weight;
                        // Birth weight is 10% of mature weight less 10 kg, and the calf gains 0.5
                        // kg a day until weaning. Example: 450 kg gives 35 kg at birth and 37 kg
                        // at day 4, also when weaning falls in the next year.
                        lwBirth = 0.1 * weightLWC - 10;
                        lwWean = lwBirth + (wean < start ? wean + DataConstants.DaysInYear - start : wean - start) * 0.5;
                        // Herd head count is the peak cow number × calving proportion, rounded.
                        // Example: 400 × 0.25 = 100.
                        TalbeVio.Schema.DairyBreedingNumbers calving = new DairyBreedingNumbers(meanCalvingMonth, (_dairyData.PeakCowNumbers.Amount * calvingProportion).Round(),
                            replacementRate, _dairyData.PeakCowNumbers.ConstantNumbers);
                        foreach (MonthEnum item in MonthEnumEnumerator.GetInRange(meanCalvingMonth))
                        {
                            numberSold[item] = calving.GetNumbersOnMonth(item);
                            if (numberSold[item] > 0)
                            {
                                // In stocked months, adds the growth from age 25 to 36 months,
                                // spread over 12 months and scaled by the replacement rate.
                                liveWeightChange[item] = weightLWC * (GetWeightProportionAtAge(36) - GetWeightProportionAtAge(25)) / 12 * replacementRate;
                            }
                            foreach (EnterpriseOnStructure structure in FarmManager.GetEnterpriseOnStructure<Farm.Structures.WinteringPad>(_enterprise.Id))
                            {
                                WinteringPadRuleType padRule = structure.Rule as WinteringPadRuleType;
                                if (padRule != null && padRule.FeedingRegime == WinPadFeedingRegimeEnum.SupplementedOnPadsOnly)
                                {
                                    speciesMetReqAboveME[item] = structure.PercentageOfEnterprise[item] / 100;
                                }
                            }
                        }

                        // Breed cow weight rescaled by the ratio of the mature default weight to
                        // the mature female weight.
                        double herdWeight = DairyEnterpriseType.CowWeight[_dairyData.PeakCowNumbers.Breed] * weightLWC / matureFemaleWeight;

                        {
                            // AnnualMilkYield is milk per peak cow. GestatingFemale reuses the
                            // lactating flag, so each herd is also treated as gestating.
                            MetabolicInputParameters info = new MetabolicInputParameters(_enterprise)
                            {
                                AnnualMilkYield = (double)product.Yield / (double)_dairyData.PeakCowNumbers.Amount,
                                Breed = (int)_dairyData.PeakCowNumbers.Breed,
                                Cmilkfat = product.FatContentProportion,
                                Cmilkprotein = product.ProteinContentProportion,
                                CurrentWeight = weightLWC,
                                DietME = dietME,
                                GestatingFemale = isTypeLactating,
                                HerdWeight = herdWeight,
                                Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope),
                                IncludeLWG = true,
                                LactationLength = lactationLength,
                                LactatingFemale = isTypeLactating,
                                Meanbirthday = start,
                                MeanWeaningDay = wean,
                                MatureWeight = weightLWC,
                                MixedAge = isTypeMixedAge,
                                Male = male,
                                MixedSex = mixedSex,
                                OnceADayMilking = _dairyData.OnceADayMilking,
                                PercentageBorn = 100,
                                ProportionOnPads = proportionOnPads,
                                SRW = _dairyData.GetMatureFemaleWeight(_dairyData.PeakCowNumbers.Breed),
                                StartAgeMonthIn = 0,
                                StartMonthIn = MonthEnum.January,
                                Slope = _enterprise.AverageSlope,
                                Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope),
                                WeaningWeight = lwWean,
                                YearlyWoolGrowth = 0,
                            };
                            // The liveweight change is copied in before DairyMetabolic is built
                            // from these inputs.
                            info.LiveWeightChange.Copy(liveWeightChange);
                            DairyMetabolic metabolic = new DairyMetabolic(info);

                            // Must run before MEmonth, MEprewean, MEmilk and
                            // PropIntakeWhileLactating are read below.
                            metabolic.Calculate();
                            {
                                double proportionGrazingOff = 0;
                                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                                {
                                    // Grazed-off percentage to a fraction for this month.
                                    proportionGrazingOff = _enterprise.GrazingOff.PercentageGrazedOff[month] / 100;

                                    // On-farm ME for the herd plus calf ME beyond milk, scaled by
                                    // the replacement rate. Example: MEmonth 5000, 100 head, 20%
                                    // off, prewean 300, milk 200, rate 0.2 give 5000 × 100 × 0.8 +
                                    // 100 × 100 × 0.2 = 402,000.
                                    double womMe = metabolic.MEmonth[month] * numberSold[month] * (1 - proportionGrazingOff) +
                                        (metabolic.MEprewean[month] - metabolic.MEmilk[month]) * numberSold[month] * replacementRate;
                                    _enterprise.MEIntake.Requirements[month] += womMe;
                                    // The off-farm share goes to the winter-off series instead of
                                    // the on-farm requirement.
                                    _enterprise.MERequirementsWinterOff[month] += metabolic.MEmonth[month] * numberSold[month] * proportionGrazingOff;
                                    // Added to, never reset in this method, so it keeps any value
                                    // held before Calculate ran.
                                    _enterprise.MEIntake.BreedingRequirements += womMe;
                                    // On this path the ratio stays a sum weighted by calving
                                    // proportion and is not divided by the month's requirement
                                    // afterwards.
                                    FarmManager.EffluentSystem.RatioLactation[month] += metabolic.PropIntakeWhileLactating[month] * calvingProportion;
                                }

                                // The herd index must be set before Calculate so the replacements
                                // use the same calving herd.
                                replacementRequirements.SetHerd(herd);
                                replacementRequirements.Calculate();
                            }
                        }
                    }
                }

                // RSU is recalculated after every herd's ME has been added.
                _enterprise.ReCalculateRSU();
                MetabolicIntakeStandardWeights(weight, replacementRate);
                _enterprise.NumberReared = GetNumberReared(_dairyData.PeakCowNumbers.Amount, replacementRate);

                // Uses weightLWC and lwWean as the last processed herd left them.
                _enterprise.Product = GetProductAllocation(_dairyData.PeakCowNumbers.Amount, replacementRate, weightLWC, lwWean);

                // Product (Dairy milk product)
                double productWeight = _enterprise.LiveWeightTransfered.SoldStore + _enterprise.LiveWeightTransfered.SoldWorks;
                double replacementWeight = replacements.LiveWeightTransfered.SoldStore + replacements.LiveWeightTransfered.SoldWorks;
                // convert litres per annum to mass per annum
                double massPerAnnum = product.Yield * GetMilkBulkDensityKgPerLtr();

                // Cast holds because the constructor always stores a
                // DairyGreenHouseGasEmissionFactors.
                double allocation = ((DairyGreenHouseGasEmissionFactors)_enterprise.GreenhouseGasEmissionFactors).ProductAllocation;
                _enterprise.ProductDairyMilk = DairyMetabolic.GetMilkProductAllocation(allocation, productWeight, replacementWeight, massPerAnnum, product.FatContentProportion, product.ProteinContentProportion);
            }

            public override ParametersSectionReportType CreateParameterReport()
            {
                return new DairyMetabolicBasicRSUParameterReport(this.FarmManager, this._enterprise).CreateParameterReport();
            }

            /// <summary>
            /// Returns the first dairy replacement enterprise on the farm.
            /// </summary>
            private DairyReplacementEnterprise GetReplacements()
            {
                return FarmManager.Enterprises.OfType<DairyReplacementEnterprise>().First();
            }

            /// <summary>
            /// Only culled cows leave the farm: nothing is bought or sold store. Works sales are
            /// mature weight × replacement rate × peak cows. Example: 450 × 0.2 × 400 = 36,000 kg.
            /// On-farm liveweight is that minus the starting liveweight, floored at 0.
            /// </summary>
            private void MetabolicIntakeStandardWeights(int dairyWeight, double replacementRate)
            {
                DairyStandardWeight standardWeight = new DairyStandardWeight(_dairyData);
                double liveWeightStart = standardWeight.GetLiveWeightStart();
                LiveStockWeightTransfer transfer = _enterprise.LiveWeightTransfered;
                transfer.Brought = 0;
                transfer.SoldStore = 0;
                transfer.SoldWorks = dairyWeight * replacementRate * _dairyData.PeakCowNumbers.Amount;
                _enterprise.LiveWeightOnFarm = Math.Max(transfer.SoldWorks - liveWeightStart, 0);
                _enterprise.LiveWeightOnFarmBreeding = _enterprise.LiveWeightOnFarm;
                SetLiveWeightForWinteringOff(_enterprise, dairyWeight, _dairyData.PeakCowNumbers.Amount, _travelled.WinterGrazing);
            }
        }

        /// <summary>
        /// Stock reconciliation calculator. It computes ME for each monthly stock record with
        /// stock: lactating female records bring their milk share, calving numbers and calf ME.
        /// After the loop it handles replacements, product allocation, RSU and breeding checks,
        /// then turns the lactation ratios into proportions.
        /// </summary>
        internal class DairyMetabolicRequirementsReconciliation : DairyMetabolicRequirements
        {
            DairyEnterprise _enterprise;
            /// <summary>
            /// Helper for replacement rate, grazing-off numbers, day spans and mob maxima over the
            /// same dairy record.
            /// </summary>
            MetabolicRequirementsReconciliation<DairyEnterpriseType> _reconciliation;

            public DairyMetabolicRequirementsReconciliation(FarmManagement farmManager, DairyEnterprise enterprise)
                : base(farmManager, enterprise.UnderlyingType as DairyEnterpriseType)
            {
                _enterprise = enterprise;
                _reconciliation = new MetabolicRequirementsReconciliation<DairyEnterpriseType>(_dairyData);
            }

            /// <summary>
            /// Reads _enterprise.NumberMilkers, so LoadStockUnits must have run. It resets the ME,
            /// winter-off and effluent series, then adds one DairyMetabolic result per stocked
            /// record.
            /// </summary>
            public override void Calculate()
            {
                // Diet metabolic energy
                TalbeVio.Generic.Calendar.MonthDataDouble diet = CalculateMetabolicEnergyDiet(_enterprise);
                // Totals weighted by each record's peak monthly calving count. Only lactating
                // records have a non-zero count, so only they move these totals.
                double totalAdultEquvalentMaturityWeight = 0;
                double totalWeightedWeaningWeight = 0;
                double totalWeightedFatPc = 0;
                double totalWeightedMilkProduction = 0;
                double totalWeightedProteinPc = 0;
                double totalWeightedMilkerWeight = 0;
                double totalWeightedBreed = 0;
                long totalHeadsWeaned = 0;

                FarmManager.EffluentSystem.RatioLactation = new TalbeVio.Generic.Calendar.MonthDataDouble();
                _enterprise.MEIntake.Requirements = new TalbeVio.Generic.Calendar.MonthDataDouble();
                _enterprise.MERequirementsWinterOff = new TalbeVio.Generic.Calendar.MonthDataDouble();

                // Starts from the given milk volume. When that volume is 0, each lactating record
                // adds its derived volume below.
                _enterprise.MilkYield = _dairyData.AnnualMilkVolumeYield_ltyr;

                double replacementRate = _reconciliation.GetReplacementRate();

                LiveStockEnterpriseDistanceTravelled travelled = LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, FarmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport);

                // Null when the farm has no replacement enterprise. SingleOrDefault throws if
                // there is more than one.
                DairyReplacementEnterprise replacements = FarmManager.Enterprises.OfType<DairyReplacementEnterprise>().SingleOrDefault();
                TalbeVio.Generic.Calendar.MonthDataDouble proportionOnPads = CalculateProportionOfEnterpriseOnWinteringPad(_enterprise.Id, WinPadFeedingRegimeEnum.SupplementedOnPadsOnly);
                foreach (DairyMonthlyStockClassType type in _dairyData.ListOfMonthlyStockRecs)
                {
                    // Records with no stock numbers are skipped entirely.
                    if (!HasNumber(type.ListOfMonthNumbers))
                    {
                        continue;
                    }

                    DairyBreedEnum breed = type.Breed;
                    // Only lactating females count as lactating, as in IsMilkingHerd.
                    bool lactating = type.ReproStatus == ReproStatusEnum.Lactating && type.Sex == SexEnum.Female; // type of animal is lactating
                    bool gestatingFemale = lactating; // either for gestating or for lactating female
                    // Both flags are constant true, so every record is treated as mixed-age and
                    // added to BreedingRequirements.
                    bool isTypeMixedAge = true; // see if the mob is popoulated by stock of different classes
                    bool includeInBreeding = true;
                    double matureWeight = _dairyData.GetDefaultMatureWeight(type.Breed);
                    DairyMilkProduct product = _dairyData.GetDefaultMilkProducts(breed);
                    // Rounded calving percentage: the record's own calving herd percentage, or its
                    // share of breeding females when that is 0 or less.
                    double calvingPercentage = GetCalvingPercentage(type, type.CalvingTimes.CalvingHerdPercentage);

                    int numberMilkers = 0;
                    TalbeVio.Generic.Calendar.MonthData<int> calvingNumber = new TalbeVio.Generic.Calendar.MonthData<int>();
                    // Calving day drives weaning day, lactation length and calving month.
                    // Lactation length must pass validation before anything else runs.
                    int birthDay = GetBirthDayOfYear(type.CalvingTimes);
                    int weaningDay = GetWeaningDayOfYear(birthDay);
                    int lactationLength = GetLactationLength(type.CalvingTimes, birthDay);
                    ValidateLactationLength(type, lactationLength);
                    MonthEnum calvingMonth = Utils.GetMonth(birthDay);

                    // Maximum relative weight of the record, used for SRW, the weighted milker
                    // weight and cow weight.
                    double maxRelativeWeight = _dairyData.GetMaxRelativeWeight(type);

                    if (lactating)
                    {
                        // Record's share of the enterprise's milk solids yield and milk fat yield,
                        // weighted by breed.
                        double msFatProportion = GetMilkProductProportions(type, DairyEnterpriseType.MilkSolids);
                        double mlkFatProportion = GetMilkProductProportions(type, DairyEnterpriseType.MilkFat);

                        // Milker weight and breed are weighted by this record's share of milkers.
                        // After the loop they give the average breed and total weight for
                        // replacements grazed off farm.
                        totalWeightedMilkerWeight += maxRelativeWeight * _enterprise.NumberMilkers * calvingPercentage / 100;
                        totalWeightedBreed += (int)breed * _enterprise.NumberMilkers * calvingPercentage / 100;

                        // derive the milk volume from milk solids when no volume is given
                        if (_dairyData.AnnualMilkVolumeYield_ltyr == 0)
                        {
                            // Milk solids share for this record, rounded, from which a default
                            // volume is derived.
                            int yield = (_dairyData.AnnualMilkSolidsYield_kgyr * msFatProportion).Round();
                            product.Yield = _dairyData.SetDefaultsDairyMilkVolume(yield, 0, breed);
                            _enterprise.MilkYield += product.Yield;
                        }
                        else
                        {
                            // share of the given milk volume
                            product.Yield = (_dairyData.AnnualMilkVolumeYield_ltyr * msFatProportion).Round();
                        }

                        // milk product from this class's share of the yields
                        product = _dairyData.GetDefaultMilkProducts(breed,
                            (_dairyData.AnnualMilkSolidsYield_kgyr * msFatProportion).Round(),
                            product.Yield,
                            (_dairyData.AnnualMilkFatYield_kgyr * mlkFatProportion).Round());
                        // Example: 400 milkers at 25% gives 100.
                        numberMilkers = (_enterprise.NumberMilkers * calvingPercentage / 100).Round();
                        // Monthly breeding numbers from this record's milkers, calving month and
                        // replacement rate.
                        calvingNumber = GetBreedingNumbers(type, numberMilkers, calvingMonth, replacementRate);
                    }

                    WeightProportion proportion = new WeightProportion(GetWeightProportionAtAge);
                    DairyLiveStockWeight liveWeight = new DairyLiveStockWeight(type, maxRelativeWeight, proportion);
                    liveWeight.MaxAge = _dairyData.MatureWeightAge;
                    double currentWeight = liveWeight.MaxWeight;
                    double weaningWeight = GetWeaningWeight(currentWeight, birthDay, weaningDay);

                    int startAgeMonthIn = liveWeight.GetLiveWeightStartAge(0);
                    int startAge = startAgeMonthIn;

                    TalbeVio.Generic.Calendar.MonthData<int> calving = new TalbeVio.Generic.Calendar.MonthData<int>();
                    int startMonthIMM = 0;
                    // Fills the monthly calving counts, start month and start age by reference
                    // from the record's monthly numbers.
                    CalculateJulyToJuneParameters(type.ListOfMonthNumbers, ref calving, ref startMonthIMM, ref startAge);
                    TalbeVio.Generic.Calendar.MonthData<int> grazingOffAnimals = new TalbeVio.Generic.Calendar.MonthData<int>();
                    // Only lactating records can have animals grazing off. |= keeps the flag true
                    // once any record sets it.
                    if (lactating)
                    {
                        grazingOffAnimals = GetGrazingOffNumbers(calving, calvingNumber);
                        _enterprise.HasCowsGrazingOffFarm |= grazingOffAnimals.Any(p => p.Value > 0);
                    }
                    double liveWeightMonth0Val = 0;
                    // Age is capped at 36 months for the starting liveweight.
                    int animalAge = Math.Min(36, startAgeMonthIn);
                    liveWeightMonth0Val = liveWeight.GetLiveStartWeight(animalAge);

                    TalbeVio.Generic.Calendar.MonthDataDouble liveWeightChange = new TalbeVio.Generic.Calendar.MonthDataDouble();
                    double liveWeightCurrent = 0;
                    long calvingNumbers = 0;
                    // In months with calving, adds the growth from age 25 to mature age scaled by
                    // the replacement rate. calvingNumbers becomes the largest monthly count.
                    if (lactating)
                    {
                        // find how much in which months cows are calving
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            if (calving[month] > 0)
                            {
                                liveWeightChange[month] = matureWeight * (GetWeightProportionAtAge(liveWeight.MaxAge) - GetWeightProportionAtAge(25)) / 12 * replacementRate;
                                if (calving[month] > calvingNumbers)
                                {
                                    calvingNumbers = calving[month];
                                }
                            }
                        }
                        // Milk yield per head at the peak month × 1.1, rounded. Example: 500,000 L
                        // over 100 head gives 5500.
                        liveWeightCurrent = ((double)product.Yield / (double)calvingNumbers * 1.1).Round();
                    }
                    else if (isTypeMixedAge)
                    {
                        startAgeMonthIn = 0;
                    }
                    // Non-lactating records keep their start weight. Lactating ones take the
                    // mature weight scaled by current weight over maximum relative weight.
                    double cowWeight = type.StartWeight_kg;
                    if (lactating)
                    {
                        cowWeight = matureWeight * currentWeight / maxRelativeWeight;
                    }

                    // Initialise the data for metabolic grazing calculations
                    MetabolicInputParameters info = new MetabolicInputParameters(_enterprise)
                    {
                        AnnualMilkYield = liveWeightCurrent,
                        Breed = (int)breed,
                        Cmilkfat = product.FatContentProportion,
                        Cmilkprotein = product.ProteinContentProportion,
                        CurrentWeight = liveWeightMonth0Val,
                        DietME = diet,
                        GestatingFemale = gestatingFemale,
                        HerdWeight = cowWeight,
                        Hkm = SlopeData.GetDefaultHorizontalK(_enterprise.AverageSlope),
                        IncludeLWG = true,
                        LactatingFemale = lactating,
                        LactationLength = lactationLength,
                        Meanbirthday = birthDay,
                        MeanWeaningDay = weaningDay,
                        MatureWeight = currentWeight,
                        MixedAge = isTypeMixedAge,
                        Male = type.Sex == SexEnum.Male,
                        MixedSex = type.Sex == SexEnum.MixedSex,
                        OnceADayMilking = _dairyData.OnceADayMilking,
                        ProportionOnPads = proportionOnPads,
                        PercentageBorn = 100,
                        SRW = maxRelativeWeight,
                        Slope = _enterprise.AverageSlope,
                        StartMonthIn = Utils.GetEnum<MonthEnum>(Math.Min(startMonthIMM, 12)),
                        StartAgeMonthIn = startAgeMonthIn,
                        Vkm = SlopeData.GetDefaultVerticalK(_enterprise.AverageSlope),
                        WeaningWeight = weaningWeight,
                        YearlyWoolGrowth = 0
                    };
                    // Liveweight change is copied in before DairyMetabolic is built.
                    info.LiveWeightChange.Copy(liveWeightChange);
                    DairyMetabolic metabolic = new DairyMetabolic(info);
                    // Must run before any monthly ME series below is read.
                    metabolic.Calculate();
                    {
                        double womMe = 0;
                        double brdMe = 0;
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            // Record ME for the month plus calf ME beyond milk, scaled by the
                            // replacement rate.
                            womMe = metabolic.MEmonth[month] * calving[month];
                            brdMe = (metabolic.MEprewean[month] - metabolic.MEmilk[month]) * calving[month] * replacementRate;
                            _enterprise.MEIntake.Requirements[month] += womMe + brdMe;
                            if (includeInBreeding)
                            {
                                // store metabolism energy for this class
                                _enterprise.MEIntake.BreedingRequirements += womMe;
                            }
                            // Winter-off ME is added on top; unlike the basic path, the
                            // requirement above still holds the full record ME.
                            if (grazingOffAnimals[month] > 0)
                            {
                                _enterprise.MERequirementsWinterOff[month] += metabolic.MEmonth[month] * grazingOffAnimals[month];
                            }

                            if (lactating)
                            {
                                // Adds ME eaten while lactating. The final loop divides it by each
                                // month's total requirement.
                                FarmManager.EffluentSystem.RatioLactation[month] += metabolic.MEmonth[month] * metabolic.PropIntakeWhileLactating[month] * calving[month];
                            }
                        }
                        // When calves are not fed powder, the annual milk ME × replacement rate is
                        // spread back over the months by lactating intake share and calving
                        // counts.
                        if (!_dairyData.IsCalvesFedPowder)
                        {
                            if (lactating)
                            {
                                // calves feed on milk also
                                double sum = metabolic.MEmilk.Sum(p => p.Value) * replacementRate;
                                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                                {
                                    _enterprise.MEIntake.Requirements[month] += sum * metabolic.PropIntakeWhileLactating[month] * calving[month];
                                }
                            }
                        }

                        // Adjust the liveweightchange and rsu to take into account Growth Path
                        new DairyLiveWeightChangesBreeding(_enterprise, type, replacements).AddStockClassWeightChange(numberMilkers, replacementRate, startAgeMonthIn, liveWeightMonth0Val, calving, grazingOffAnimals, liveWeightChange, travelled);

                        // Weighted by peak calving count, so these totals come only from lactating
                        // records.
                        totalAdultEquvalentMaturityWeight += currentWeight * calvingNumbers;
                        totalWeightedWeaningWeight += weaningWeight * calvingNumbers;
                        totalWeightedFatPc += product.FatContent * calvingNumbers;
                        totalWeightedMilkProduction += product.Yield * calvingNumbers;
                        totalWeightedProteinPc += product.ProteinContent * calvingNumbers;
                        totalHeadsWeaned += calvingNumbers;
                    }
                }
                {
                    // Sum of the largest monthly number of each lactating female record.
                    int numberMilkers = SumMaximumNumbersOverMobs((StockClassType p) => { return IsMilkingHerd(p); });
                    // Example: 400 milkers at 0.22 gives 88 expected replacements.
                    int expectedReplacements = (numberMilkers * replacementRate).Round();
                    int numberReplacementWeaned = 0;

                    // Without a replacement enterprise, no replacements are weaned and the
                    // off-farm flag stays unchanged.
                    if (replacements != null)
                    {
                        DairyReplacementMetabolicRequirementsReconciliation replacementReconciliation = new DairyReplacementMetabolicRequirementsReconciliation(FarmManager, replacements);
                        replacementReconciliation.Calculate();
                        numberReplacementWeaned = replacementReconciliation.GetNumberWeanedOnFarm();
                        _enterprise.HasReplacementsGrazingOffFarm = replacementReconciliation.AreReplacementsGrazingOffFarm(expectedReplacements);
                        if (_enterprise.HasReplacementsGrazingOffFarm)
                        {
                            // average breed of the milking herd
                            int milkingBreedTotal = (totalWeightedBreed / _enterprise.NumberMilkers).Round();

                            DairyBreedEnum breed = Utils.GetEnum<DairyBreedEnum>(Math.Min(milkingBreedTotal, Enum.GetValues(typeof(DairyBreedEnum)).Length - 1));

                            replacementReconciliation.CalculateReplacementsOffFarmMetabolic(_enterprise.NumberMilkers, totalWeightedMilkerWeight, breed, expectedReplacements);
                        }
                    }

                    // With no calving heads, number reared, product and milk allocation keep their
                    // previous values.
                    if (totalHeadsWeaned > 0)
                    {
                        _enterprise.NumberReared = GetNumberReared((int)totalHeadsWeaned, replacementRate);
                        double avgWeaningWeight = totalWeightedWeaningWeight / totalHeadsWeaned;
                        new DairyLiveWeightChangesReplacements(_enterprise, replacements).AddStockClassWeightChange(avgWeaningWeight, _enterprise.NumberReared, numberReplacementWeaned, travelled);

                        // Average mature weight per calving head feeds the product allocation.
                        _enterprise.Product = GetProductAllocation(numberMilkers, replacementRate, (totalAdultEquvalentMaturityWeight / totalHeadsWeaned), avgWeaningWeight);

                        // Product (Dairy milk product)
                        DairyGreenHouseGasEmissionFactors emissionFactor = (_enterprise.GreenhouseGasEmissionFactors as DairyGreenHouseGasEmissionFactors);

                        // Weighted average yield per head × density gives milk mass.
                        double massPerAnnum = (totalWeightedMilkProduction / totalHeadsWeaned) * GetMilkBulkDensityKgPerLtr();

                        double productWeight = _enterprise.LiveWeightTransfered.SoldStore + _enterprise.LiveWeightTransfered.SoldWorks;
                        double replacementWeight = replacements.LiveWeightTransfered.SoldStore + replacements.LiveWeightTransfered.SoldWorks;

                        // Fat and protein percentages are the weighted average content per head
                        // over milk mass × 100.
                        _enterprise.ProductDairyMilk = DairyMetabolic.GetMilkProductAllocation(emissionFactor.ProductAllocation, productWeight, replacementWeight, massPerAnnum, totalWeightedFatPc / totalHeadsWeaned / massPerAnnum * 100, totalWeightedProteinPc / totalHeadsWeaned / massPerAnnum * 100);
                    }
                    // RSU is recalculated after the replacement liveweight changes have been
                    // added.
                    _enterprise.ReCalculateRSU();
                    // Throws if weaned animals or breeding bulls exist without breeding females.
                    BreedingValidation(numberMilkers, numberReplacementWeaned);

                    // Update % spent whilst lactating to proportions.
                    foreach (KeyValuePair<MonthEnum, double> item in _enterprise.MEIntake.Requirements.Where(p => p.Value > 0))
                    {
                        FarmManager.EffluentSystem.RatioLactation[item.Key] = FarmManager.EffluentSystem.RatioLactation[item.Key] / item.Value;
                    }
                }
            }

            public override ParametersSectionReportType CreateParameterReport()
            {
                return new DairyMetabolicReconciliationParameterReport(this.FarmManager, this._enterprise).CreateParameterReport();
            }

            /// <summary>
            /// The breeding female count is the milking-herd sum, and the weaned count comes from
            /// the replacement reconciliation.
            /// </summary>
            private void BreedingValidation(int breedingNumber, int numberWeaned)
            {
                if (numberWeaned > 0 && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are weaned animals but no breeding female animals for dairy enterprise");
                }
                // breeding male should have be associated with females 
                bool hasMale = HasBreedingMale();
                if (hasMale && breedingNumber == 0)
                {
                    throw new TalbeVioInvalidDataException("There are breeding bulls but no breeding female animals for dairy enterprise");
                }
            }

            private bool HasBreedingMale()
            {
                // A breeding bull is a record that is breeding, mature and male.
                return _dairyData.ListOfMonthlyStockRecs.Exists(p => p.Breeding && p.Mature && p.Sex == SexEnum.Male);
            }

            /// <summary>
            /// Lactating females only, matching the lactating flag in Calculate.
            /// </summary>
            private bool IsMilkingHerd(StockClassType stockClass)
            {
                return stockClass.Sex == SexEnum.Female && stockClass.ReproStatus == ReproStatusEnum.Lactating;
            }

            /// <summary>
            /// Turns the yearly array of breeding numbers into month data.
            /// </summary>
            private TalbeVio.Generic.Calendar.MonthData<int> GetBreedingNumbers(StockClassType stockClass, int femaleBreedingNumbers, MonthEnum birthMonth, double replacementRate)
            {
                DairyBreedingNumbers calving = new DairyBreedingNumbers(birthMonth, femaleBreedingNumbers, replacementRate, _dairyData.PeakCowNumbers.ConstantNumbers);
                int[] numbers = calving.GetBreedingNumbersAllYear();

                return new TalbeVio.Generic.Calendar.MonthData<int>(numbers);
            }

            private double GetPercentageBorn(DairyGoatMonthlyStockClassType item)
            {
                return 100;
            }

            /// <summary>
            /// Record's summed monthly numbers × its breed's product weight, over the same for all
            /// milking records. Example: 1200 × 5 against another 600 × 4 gives 6000 / 8400 ≈
            /// 0.714. A breed missing from the dictionary throws.
            /// </summary>
            private double GetMilkProductProportions(DairyMonthlyStockClassType current, Dictionary<DairyBreedEnum, int> enterpriseProduct)
            {
                double sum = 0;
                foreach (DairyMonthlyStockClassType stockClass in _dairyData.ListOfMonthlyStockRecs)
                {
                    if (IsMilkingHerd(stockClass))
                    {
                        sum += stockClass.ListOfMonthNumbers.Sum(p => p.Number) * enterpriseProduct[stockClass.Breed];
                    }
                }
                double multiplied = current.ListOfMonthNumbers.Sum(p => p.Number) * enterpriseProduct[current.Breed];

                return multiplied / sum;
            }

            private TalbeVio.Generic.Calendar.MonthData<int> GetGrazingOffNumbers(TalbeVio.Generic.Calendar.MonthData<int> stockNumbers, TalbeVio.Generic.Calendar.MonthData<int> expectedFemaleMatureNumbers)
            {
                return _reconciliation.GetGrazingOffNumbers(stockNumbers, expectedFemaleMatureNumbers);
            }

            /// <summary>
            /// Birth weight plus 0.5 kg a day from birth to weaning, with the day span from the
            /// reconciliation helper.
            /// </summary>
            private double GetWeaningWeight(double matureWeight, int birthDay, int weaningDay)
            {
                // live weight at birth
                double baseWeight = 0.1 * matureWeight - 10;
                // weaning weight this is the assumption that animals only grows 0.5 kg per day after birth
                // WeaningWeight = BirthWeight + GrowthWeight (0.5 kg per day), the days counted
                // across the year end
                return baseWeight + _reconciliation.GetLatactionLength(birthDay, weaningDay) * 0.5;
            }

            /// <summary>
            /// Widens the records to StockClassType so the shared helper can take the maximum per
            /// mob.
            /// </summary>
            private int SumMaximumNumbersOverMobs(Predicate<StockClassType> canGetMaxFromMob)
            {
                List<StockClassType> list = _dairyData.ListOfMonthlyStockRecs.ConvertAll<StockClassType>(p => p);

                return _reconciliation.SumMaximumNumbersOverMobs(list, canGetMaxFromMob);
            }

            /// <summary>
            /// A non-positive given percentage is replaced by the record's peak over the summed
            /// peaks of female breeding records. Example: 100 of 400 gives 25. The result is
            /// rounded to an int.
            /// </summary>
            private int GetCalvingPercentage(StockClassType stockClass, double calvingPercentage)
            {
                if (calvingPercentage <= 0)
                {
                    int stockClassMonthData = stockClass.ListOfMonthNumbers.Max(p => p.Number);
                    int allBroodStockMonthData = _dairyData.ListOfMonthlyStockRecs
                                                    .Where(record => record.Sex == SexEnum.Female && record.Breeding)
                                                    .Sum(p => p.ListOfMonthNumbers.Max(n => n.Number));

                    calvingPercentage = ((double)stockClassMonthData) / ((double)allBroodStockMonthData) * 100;
                }
                return calvingPercentage.Round();
            }

            /// <summary>
            /// A mid calving day counts only with a positive day in a month other than January. The
            /// result is the month's start day plus that day.
            /// </summary>
            private int GetBirthDayOfYear(CalvingTimesType calving)
            {
                // without a mid calving date use the region's median calving day
                if (calving.MidCalvingDay > 0 && calving.MidCalvingMonth != MonthEnum.January)
                {
                    return DataConstants.MonthStartDays[calving.MidCalvingMonth] + calving.MidCalvingDay;
                }
                return FarmManager.Region.MedianCalvingDay;
            }
            /// <summary>
            /// Four days after birth, wrapped over the year end. Example, with a 365-day year: 363
            /// gives 367, then 2.
            /// </summary>
            private int GetWeaningDayOfYear(int birthDay)
            {
                int wean = birthDay + 4;
                if (wean > DataConstants.DaysInYear)
                {
                    // Weaning passes the year end, into the start of the next year.
                    return wean - DataConstants.DaysInYear;
                }
                else
                {
                    return wean;
                }
            }
            /// <summary>
            /// With a dry month whose integer value is above 0, lactation runs from birth to drying
            /// and wraps over the year end. Otherwise the record's lactation days are used when
            /// positive, else the region's default.
            /// </summary>
            private int GetLactationLength(CalvingTimesType calving, int birthDay)
            {
                int lactationLength = 0;

                if ((int)calving.DryMonth > 0)
                {
                    int drying = DataConstants.MonthStartDays[calving.DryMonth] + calving.DryDay;
                    if (drying > birthDay)
                    {
                        lactationLength = drying - birthDay;
                    }
                    else
                    {
                        lactationLength = DataConstants.DaysInYear - birthDay + drying;
                    }
                }
                else
                {
                    if (_dairyData.LactationLength_days > 0)
                    {
                        lactationLength = _dairyData.LactationLength_days;
                    }
                    else
                    {
                        lactationLength = FarmManager.Region.LactationLength;
                    }
                }
                return lactationLength;
            }

            /// <summary>
            /// Allowed lactation length is 100 to 335 days inclusive; outside that range it throws,
            /// naming the stock class.
            /// </summary>
            private void ValidateLactationLength(StockClassType stockClass, int lactationLength)
            {
                if (lactationLength < 100)
                {
                    string msg = string.Format("Lactation length (difference between median calving and drying off) for stock class {0} of Dairy enterprise must be 100 days or more.", stockClass.Name);
                    throw new TalbeVioInvalidDataException(msg);
                }

                if (lactationLength > 335)
                {
                    string msg = string.Format("Lactation length (difference between median calving and drying off) for stock class {0} of Dairy enterprise must be 335 days or less.", stockClass.Name);
                    throw new TalbeVioInvalidDataException(msg);
                }
            }

        }
        #endregion
    }
}
