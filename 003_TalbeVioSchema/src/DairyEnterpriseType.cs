namespace TalbeVio.Schema
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyEnterpriseType : LivestockEnterpriseType
    {
        /// <summary> Milk bulk density in kg/l</summary>
        private const double MILK_BULK_DENSITY = 1.032;

        private DairyPeakCowNumbersType peakCowNumbersField;
        private List<DairyMonthlyStockClassType> listOfMonthlyStockRecsField;

        private int annualMilkSolidsYield_kgyrField;
        private bool annualMilkSolidsYield_kgyrFieldSpecified;
        private int annualMilkVolumeYield_ltyrField;
        private bool annualMilkVolumeYield_ltyrFieldSpecified;
        private int annualMilkFatYield_kgyrField;
        private bool annualMilkFatYield_kgyrFieldSpecified;
        private int lactationLength_daysField;
        private bool lactationLength_daysFieldSpecified;
        private bool isCalvesFedPowderField;
        private bool isCalvesFedPowderFieldSpecified;
        private int matureCowWeight_kgField;
        private bool matureCowWeight_kgFieldSpecified;
        private OnceADayMilkingEnum onceADayMilkingField;
        private bool onceADayMilkingFieldSpecified;

        protected Dictionary<DairyBreedEnum, int> _SRWdairy = new Dictionary<DairyBreedEnum, int>()
        {
            { DairyBreedEnum.Friesian, 525 },
            { DairyBreedEnum.FxJcross, 495 },
            { DairyBreedEnum.Jersey, 405 },
            { DairyBreedEnum.Ayrshire, 415 },
        };

        public static Dictionary<DairyBreedEnum, double> CowMilkRatio = new Dictionary<DairyBreedEnum, double>()
        {
            { DairyBreedEnum.Friesian, 12.52 },
            { DairyBreedEnum.FxJcross, 11.32 },
            { DairyBreedEnum.Jersey, 10.1 },
            { DairyBreedEnum.Ayrshire, 12.46 },
        };
        public static Dictionary<DairyBreedEnum, double> CowFat = new Dictionary<DairyBreedEnum, double>()
        {
            { DairyBreedEnum.Friesian, 4.44 },
            { DairyBreedEnum.FxJcross, 5.06 },
            { DairyBreedEnum.Jersey, 5.8 },
            { DairyBreedEnum.Ayrshire, 4.45 },
        };
        public static Dictionary<DairyBreedEnum, double> CowProtein = new Dictionary<DairyBreedEnum, double>()
        {
            { DairyBreedEnum.Friesian, 3.6 },
            { DairyBreedEnum.FxJcross, 3.86 },
            { DairyBreedEnum.Jersey, 4.14 },
            { DairyBreedEnum.Ayrshire, 3.61 },
        };
        public static Dictionary<DairyBreedEnum, int> CowWeight = new Dictionary<DairyBreedEnum, int>()
        {
            { DairyBreedEnum.Friesian, 462 },
            { DairyBreedEnum.FxJcross, 439 },
            { DairyBreedEnum.Jersey, 374 },
            { DairyBreedEnum.Ayrshire, 380 },
        };

        public static Dictionary<DairyBreedEnum, int> MilkSolids = new Dictionary<DairyBreedEnum, int>()
        {
            { DairyBreedEnum.Friesian, 329 },
            { DairyBreedEnum.FxJcross, 291 },
            { DairyBreedEnum.Jersey, 329 },
            { DairyBreedEnum.Ayrshire, 295 },
        };

        public static Dictionary<DairyBreedEnum, int> MilkFat = new Dictionary<DairyBreedEnum, int>()
        {
            { DairyBreedEnum.Friesian, 180 },
            { DairyBreedEnum.FxJcross, 169 },
            { DairyBreedEnum.Jersey, 185},
            { DairyBreedEnum.Ayrshire, 162 },
        };

        public static Dictionary<DairyBreedEnum, int> MilkVolume = new Dictionary<DairyBreedEnum, int>()
        {
            { DairyBreedEnum.Friesian, 4169 },
            { DairyBreedEnum.FxJcross, 2975 },
            { DairyBreedEnum.Jersey, 3773 },
            { DairyBreedEnum.Ayrshire, 3695 },
        };

        protected static double[] _dairyWeight = new[]
        {
            0.08,
            0.105,
            0.16,
            0.225,
            0.27,
            0.31,
            0.34,

            0.36,
            0.38,
            0.40,
            0.42,
            0.43,
            0.435,
            0.465,

            0.500,
            0.555,
            0.610,
            0.660,
            0.700,
            0.730,
            0.755,

            0.785,
            0.820,
            0.880,
            0.900,
            0.920,
            0.940,
            0.960,

            0.980,
            1.0,
            1.0,
            1.0,
            1.0,
            1.0,
            1.0,
            1.0
        };

        public DairyEnterpriseType()
        {
        }

        [System.Xml.Serialization.XmlArray(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DairyMonthlyStockClass", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<DairyMonthlyStockClassType> ListOfMonthlyStockRecs
        {
            get
            {
                if (this.listOfMonthlyStockRecsField == null)
                {
                    this.listOfMonthlyStockRecsField = new List<DairyMonthlyStockClassType>();
                }
				return this.listOfMonthlyStockRecsField;
            }
            set
            {
                this.listOfMonthlyStockRecsField = value;
            }
        }
		
		[System.Xml.Serialization.XmlElement(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public DairyPeakCowNumbersType PeakCowNumbers
        {
            get
            {
                if (this.peakCowNumbersField == null)
                {
                    this.peakCowNumbersField = new DairyPeakCowNumbersType();
                }
				return this.peakCowNumbersField;
            }
            set
            {
                this.peakCowNumbersField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualMilkSolidsYield_kgyr
        {
            get
            {
                return this.annualMilkSolidsYield_kgyrField;
            }
            set
            {
                this.annualMilkSolidsYield_kgyrField = value;
                this.annualMilkSolidsYield_kgyrFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualMilkSolidsYield_kgyrSpecified
        {
            get
            {
                return this.annualMilkSolidsYield_kgyrFieldSpecified;
            }
            set
            {
                this.annualMilkSolidsYield_kgyrFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualMilkVolumeYield_ltyr
        {
            get
            {
                return this.annualMilkVolumeYield_ltyrField;
            }
            set
            {
                this.annualMilkVolumeYield_ltyrField = value;
                this.annualMilkVolumeYield_ltyrFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualMilkVolumeYield_ltyrSpecified
        {
            get
            {
                return this.annualMilkVolumeYield_ltyrFieldSpecified;
            }
            set
            {
                this.annualMilkVolumeYield_ltyrFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualMilkFatYield_kgyr
        {
            get
            {
                return this.annualMilkFatYield_kgyrField;
            }
            set
            {
                this.annualMilkFatYield_kgyrField = value;
                this.annualMilkFatYield_kgyrFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualMilkFatYield_kgyrSpecified
        {
            get
            {
                return this.annualMilkFatYield_kgyrFieldSpecified;
            }
            set
            {
                this.annualMilkFatYield_kgyrFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int LactationLength_days
        {
            get
            {
                return this.lactationLength_daysField;
            }
            set
            {
                this.lactationLength_daysField = value;
                this.lactationLength_daysFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LactationLength_daysSpecified
        {
            get
            {
                return this.lactationLength_daysFieldSpecified;
            }
            set
            {
                this.lactationLength_daysFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsCalvesFedPowder
        {
            get
            {
                return this.isCalvesFedPowderField;
            }
            set
            {
                this.isCalvesFedPowderField = value;
                this.isCalvesFedPowderFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsCalvesFedPowderSpecified
        {
            get
            {
                return this.isCalvesFedPowderFieldSpecified;
            }
            set
            {
                this.isCalvesFedPowderFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MatureCowWeight_kg
        {
            get
            {
                return this.matureCowWeight_kgField;
            }
            set
            {
                this.matureCowWeight_kgField = value;
                this.matureCowWeight_kgFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MatureCowWeight_kgSpecified
        {
            get
            {
                return this.matureCowWeight_kgFieldSpecified;
            }
            set
            {
                this.matureCowWeight_kgFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public OnceADayMilkingEnum OnceADayMilking
        {
            get
            {
                return this.onceADayMilkingField;
            }
            set
            {
                this.onceADayMilkingField = value;
                this.onceADayMilkingFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OnceADayMilkingSpecified
        {
            get
            {
                return this.onceADayMilkingFieldSpecified;
            }
            set
            {
                this.onceADayMilkingFieldSpecified = value;
            }
        }

        public override string ToString()
        {
            return "Dairy";
        }

        public override int DefaultReplacementPercentage
        {
            get
            {
                return 23;
            }
        }

        public override int MatureWeightAge
        {
            get 
            {
                return _dairyWeight.Length;
            }
        }

        public override int Order
        {
            get { return 1; }
        }

        public override double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            if (isCastrated)
                return 0;
            else 
                return 1.3902 * baseWeight + 9.8131;
        }

        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _dairyWeight[ageInMonths - 1];
        }

        public override bool IsAnimalOnFarmOnMonth(OverseerAnalysisTypeScenario scenario, MonthEnum month)
        {
            switch (SpecificationMethod)
            {
                case SpecificationMethodEnum.MonthlyStockRec:
                    return GetStockRecAnimalNumbersOnFarmOnMonth(month) > 0;
                case SpecificationMethodEnum.DairyPeakCowNumbers:
                    return GetWinterGrazingPercentageOffOnMonth(scenario, month) < 100;
             
            }
            throw new NotImplementedException(string.Format("{0} is not supported for the enterprise {1} [{2}]", SpecificationMethod.ToString(), Name, ID));
        }

        protected override List<StockClassType> GetListOfStockRecs()
        {
            return ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }

        public double GetMaxRelativeWeight(DairyStockClassType stockClass)
        {
            return GetWeightAtAge(stockClass, this.MatureWeightAge);
            
        }

        public double GetMaxRelativeWeight(DairyBreedEnum breed, SexEnum sex)
        {
            return GetMaxRelativeWeight(new DairyStockClassType { Breed = breed, Sex = sex });
        }

        public double GetWeightAtAge(DairyStockClassType stockClass, int ageInMonths)
        {
            DairyBreedEnum breed = stockClass.Breed;

            var maxAgeInMonths = this.MatureWeightAge;
            if (ageInMonths > maxAgeInMonths)
            {
                ageInMonths = maxAgeInMonths;
            }
            else if (ageInMonths < 1)
            {
                ageInMonths = 1;
            }
            return AccomodateSexFactorForWeight(stockClass, ageInMonths);
        }

        public int GetMatureFemaleWeight(DairyBreedEnum breed)
        {
            return _SRWdairy[breed];
        }

        public DairyBreedEnum GetDominantBreed()
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers)
            {
                return PeakCowNumbers.Breed;
            }
            else
            {
                var records = this.ListOfMonthlyStockRecs.FirstOrDefault();
                if (records == null) return DairyBreedEnum.Friesian;
                return records.Breed;
            }
        }

        public int GetDefaultMatureWeight(DairyBreedEnum breed)
        {
            if (this.matureCowWeight_kgField != 0)
                return this.matureCowWeight_kgField;
            else
                return CowWeight[breed];
        }

        public int GetDefaultLatactionLength(int defaultValue)
        {
            if (this.LactationLength_days != 0)
                return this.LactationLength_days;
            else
                return defaultValue;
        }

        /// <summary>
        /// Return the conversion factor for converting volume to weight, based on milk component of 4.7% and 4.6%
        /// Method of calculation is based on IDF 1990, 'Expressing results of analysis of milk' Bulletin 244
        /// </summary>
        /// <returns></returns>
        public double GetMilkBulkDensityKgPerLtr()
        {
            return MILK_BULK_DENSITY;
        }

        public DairyMilkProduct GetDefaultMilkProducts(DairyBreedEnum breed)
        {
            return GetDefaultMilkProducts(breed, this.AnnualMilkSolidsYield_kgyr);
        }

        public DairyMilkProduct GetDefaultMilkProducts(DairyBreedEnum breed, int milkSolids)
        {
            return GetDefaultMilkProducts(breed, milkSolids, this.AnnualMilkVolumeYield_ltyr, this.annualMilkFatYield_kgyrField);
        }

        public DairyMilkProduct GetDefaultMilkProducts(DairyBreedEnum breed, int milkSolids, int milkYield, int milkFat)
        {
            //IDF (International Dairy Federation) commonly uses an official milk density for milk with 4.6% milk component of 1.032-1.033 
            DairyMilkProduct product = new DairyMilkProduct();
            product.Yield = this.SetDefaultsDairyMilkVolume(milkSolids, milkYield, breed);
            if ((milkFat > 0) && (milkYield > 0))
            {
                product.FatContentProportion = milkFat / (milkYield * this.GetMilkBulkDensityKgPerLtr()) * 100; 
                product.ProteinContentProportion = (milkSolids - milkFat)/ (milkYield * this.GetMilkBulkDensityKgPerLtr()) * 100;
                product.FatContent = milkFat;
                product.ProteinContent = milkSolids - milkFat;
            }
            else
            {
                product.FatContentProportion = CowFat[breed];
                product.ProteinContentProportion = CowProtein[breed];

                product.FatContent = DoubleHelper.Round((product.FatContentProportion / (product.FatContentProportion + product.ProteinContentProportion)) * milkSolids);
                product.ProteinContent = milkSolids - product.FatContent;
            }
            return product;
        }

        public int SetDefaultsDairyMilkVolume(int milkSolidsIn, int milkYieldIn, DairyBreedEnum Abreed)
        {
            if (milkYieldIn == 0)
                return DoubleHelper.Round(milkSolidsIn * CowMilkRatio[Abreed]);
            return milkYieldIn;
        }

        //need to ensure replacement replacement grazing option is consistent with GrazingProfile
        [ValidationRequired]
        public void ValidateReplacementGrazingOption(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers)
            {
                this.PeakCowNumbers.ValidateReplacementGrazingOption(scenario, errorHandler, errorKeys);
            }
        }

        public void ValidateRSUPerHa(double areaGrazed, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.RSU)
            {
                double numberOfCowsPerHa = PeakCowNumbers.Amount / areaGrazed;
                if (numberOfCowsPerHa > 20)
                {
                    SchemaValidationHelper.AddError(
                        errorHandler,
                        errorKeys,
                        "DairyEnterpriseType." + this.ID + ".RSUPerHa",
                        "Cow numbers on pasture area must be less than 20 cows/ha");
                }
                else if (numberOfCowsPerHa < 0.1)
                {
                    SchemaValidationHelper.AddError(
                        errorHandler,
                        errorKeys,
                        "DairyEnterpriseType." + this.ID + ".RSUPerHa",
                        "Cow numbers on pasture area must be greater than 0.1 cows/ha");
                }
            }
        }

        [ValidationRequired]
        public void ValidateDairyRSU(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.RSU)
            {
                if (this.ReplacementRate > 0 && this.ReplacementRate < 5)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.ReplacementPercentage", "Dairy replacement percentage rate cannot be less than 5%");
                }
                else if (this.ReplacementRate > 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.ReplacementPercentage", "Dairy replacement percentage rate must be less than 100%");
                }

                if (!this.PeakCowNumbers.BreedSpecified)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.Breed", "Dairy breed is required for Peak cow numbers");
                }
            }
        }

        [ValidationRequired]
        public void ValidateProduction(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.AnnualMilkSolidsYield_kgyr == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.MilkSolids", "The amount of Milk solids for Dairy enterprises is required");
            }
            else
            {
                ValidateMilkingSolids(errorHandler, errorKeys);
            }

            if (this.LactationLength_days < 0 || this.LactationLength_days > 335)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.Lactation", "Entered lactation length must be between 100 and 335 days inclusive");
            }

            if (AnnualMilkFatYield_kgyr > AnnualMilkSolidsYield_kgyr)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.FatYield", "Milk fat yield cannot be greater than milk solids");
            }
            if (this.AnnualMilkVolumeYield_ltyr > 0 && this.AnnualMilkSolidsYield_kgyr > 0)
            {
                double volSolidsRatio = (double)this.AnnualMilkVolumeYield_ltyr / (double)this.AnnualMilkSolidsYield_kgyr;
                if (volSolidsRatio < 5 || volSolidsRatio > 20)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.VolumePerMilkSolids", string.Format("Milk volume yield must be between 5 and 20 times milk solids.  Currently it is {0} times the amount of milk solids specified", volSolidsRatio));
                }
            }
        }

        [ValidationRequired]
        public void ValidateCalvingTimes(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers)
            {
                this.PeakCowNumbers.ValidateCalvingTimes(errorHandler, errorKeys);
            }
        }

        [ValidationRequired]
        public void ValidateMilkingHerdCount(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int numberOfMilkingHerdMobs = 0;
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                foreach (DairyMonthlyStockClassType r in this.ListOfMonthlyStockRecs)
                {
                    if (r.Sex == SexEnum.Female && r.ReproStatus == ReproStatusEnum.Lactating)
                    {
                        numberOfMilkingHerdMobs++;
                    }
                }
                if (numberOfMilkingHerdMobs == 0)
                {
                    SchemaValidationHelper.AddError(
                        errorHandler,
                        errorKeys,
                        "DairyEnterpriseType.MilkingHerdRequired",
                        string.Format("At least one milking herd must be specified for Dairy enterprise {0} [{1}] when specifying stock numbers", this.Name, this.ID),
                        ErrorTypeEnum.Warning);
                }
            }

            if (numberOfMilkingHerdMobs > 3)
            {
                SchemaValidationHelper.AddError(
                    errorHandler,
                    errorKeys,
                    "DairyEnterpriseType.MilkingHerdMax",
                    string.Format("A maximum of {0} milking herd mobs are allowed", 3));
            }
        }

        [ValidationRequired]
        public void ValidateMatureWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.RSU)
            {
                if (this.MatureCowWeight_kg > 0 && this.MatureCowWeight_kg < 250)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyEnterpriseType.MatureWeight", "Mature cow weight cannot be less than 250 kg");
                }
            }
        }

        private void ValidateMilkingSolids(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) 
        {
            int milkingSolids = 0;

            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec
                && ListOfMonthlyStockRecs.IsNotEmpty())
            {
                int numberOfMobs = 0;
                int monthsWithStock = 0;
                int totalMonthlyStock = 0;
                foreach (DairyMonthlyStockClassType stockRec in this.ListOfMonthlyStockRecs)
                {
                    numberOfMobs++;
                    foreach (MonthNumbersType number in stockRec.ListOfMonthNumbers)
                    {
                        if (number.Number > 0)
                        {
                            totalMonthlyStock += number.Number;
                            monthsWithStock++;
                        }
                    }
                }

                if (numberOfMobs > 0 && totalMonthlyStock > 0)
                {
                    // Must average monthly stock for comparing to prodiction values
                    double averageMonthlyStock = DoubleHelper.Round((double)totalMonthlyStock / (double)monthsWithStock * numberOfMobs);
                    milkingSolids = Convert.ToInt32((double)this.AnnualMilkSolidsYield_kgyr / averageMonthlyStock);
                }
            }
            else if (this.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers && this.PeakCowNumbers.Amount > 0)
            {
                milkingSolids = Convert.ToInt32((double)this.AnnualMilkSolidsYield_kgyr / (double)this.PeakCowNumbers.Amount);
            }

            if (milkingSolids < 100 || milkingSolids > 1000)
            {
                SchemaValidationHelper.AddError(
                    errorHandler,
                    errorKeys,
                    "DairyEnterpriseType.MilkingSolids",
                    string.Format("Average milk production per cow must be greater than or equal to 100 and less than or equal to 1000 kg Milksolids/cow.  Current estimation is {0} kg Milksolids/cow", milkingSolids));
            }
        }

        private double AccomodateSexFactorForWeight(DairyStockClassType stockClass, int startAge)
        {
            SexEnum sexEnum = stockClass.Sex;
            DairyBreedEnum breedEnum = stockClass.Breed;
            double mfweight = GetMatureFemaleWeight(breedEnum); 
            if (sexEnum == SexEnum.Male)
            {
                mfweight = 1.3902 * mfweight + 9.8131;
                
            }
            else
            {
                if (sexEnum == SexEnum.MixedSex) // for mixed sex based on 50:50
                {
                    mfweight = (mfweight * 0.5) + ((1.3902 * mfweight + 9.8131) * 0.5);
                }
            }

            return mfweight * GetWeightProportionAtAge(startAge);
        }
    }
}
