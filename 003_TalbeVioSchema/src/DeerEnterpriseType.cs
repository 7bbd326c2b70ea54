namespace TalbeVio.Schema
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    using System.Linq;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlType(Namespace = "farmmodel.example")]
    public class DeerEnterpriseType : NonDairyEnterpriseType
    {

        private System.Collections.Generic.List<DeerMonthlyStockClassType> listOfMonthlyStockRecsField;

        private int annualAntlerYield_kgField;

        private bool annualAntlerYield_kgFieldSpecified;

        private int annualVelvetYield_kgField;

        private bool annualVelvetYield_kgFieldSpecified;

        private double meanLiveweight_kgField;

        private bool meanLiveweight_kgFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DeerMonthlyStockClass", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<DeerMonthlyStockClassType> ListOfMonthlyStockRecs
        {
            get
            {
                if ((this.listOfMonthlyStockRecsField == null))
                {
                    this.listOfMonthlyStockRecsField = new System.Collections.Generic.List<DeerMonthlyStockClassType>();
                }
                return this.listOfMonthlyStockRecsField;
            }
            set
            {
                this.listOfMonthlyStockRecsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualAntlerYield_kg
        {
            get
            {
                return this.annualAntlerYield_kgField;
            }
            set
            {
                this.annualAntlerYield_kgField = value;
                this.annualAntlerYield_kgFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualAntlerYield_kgSpecified
        {
            get
            {
                return this.annualAntlerYield_kgFieldSpecified;
            }
            set
            {
                this.annualAntlerYield_kgFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualVelvetYield_kg
        {
            get
            {
                return this.annualVelvetYield_kgField;
            }
            set
            {
                this.annualVelvetYield_kgField = value;
                this.annualVelvetYield_kgFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualVelvetYield_kgSpecified
        {
            get
            {
                return this.annualVelvetYield_kgFieldSpecified;
            }
            set
            {
                this.annualVelvetYield_kgFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MeanLiveweight_kg
        {
            get
            {
                return this.meanLiveweight_kgField;
            }
            set
            {
                this.meanLiveweight_kgField = value;
                this.meanLiveweight_kgFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeanLiveweight_kgSpecified
        {
            get
            {
                return this.meanLiveweight_kgFieldSpecified;
            }
            set
            {
                this.meanLiveweight_kgFieldSpecified = value;
            }
        }

        public override string ToString()
        {
            return "Deer";
        }

        public override int DefaultBirthPercentage
        {
            get 
            {
                return 90;
            }
        }

        public override int DefaultReplacementPercentage
        {
            get
            {
                return 18;
            }
        }

        public override int DefaultBirthDayOfYear
        {
            get
            {
                return 335;
            }
        }

        public int GetDefaultBirthDayOfYearOfBreed(DeerBreedEnum breed)
        {
            switch (breed)
            {
                case DeerBreedEnum.Elk:
                    return 1;
                default:
                    return DefaultBirthDayOfYear;
            }
        }

        #region Weight Section

        protected static double[] _elkWeight = { .04, .18, .214, .311, .332,
                                                 .346, .361, .371, .389, .429,
                                                 .458, .497, .542, .564, .66,
                                                 .682, .696, .71, .721, .739,
                                                 .778, .807, .847, .847, .872,
                                                 .921, .95, .97, .993, .994,
                                                 .995, .996, .997, .998, .999,
                                                 1 }; // 36 months

        protected static double[] _stagWeight = { .070, .250, .350, .356, .360,
                                                 .370, .385, .390, .400, .407,
                                                 .52, .593, .61, .630, .644,
                                                 .68, .72, .746, .747, .748,
                                                 .749, .750, .751, .752, .8,
                                                 .86, .911, .92, .93, .99,
                                                 .991, .992, .993, .994, .995,
                                                 1 }; // 36 months

        protected static double[] _hybridWeight = { .066, .27, .344, .381, .413,
                                                 .444, .463, .481, .5, .537,
                                                 .593, .662, .711, .74, .778,
                                                 .809, .84, .859, .878, .896,
                                                 .896, .896, .896, .896, .896,
                                                 .921, .95, .97, .993, .994,
                                                 .995, .996, .997, .998, .999,
                                                 1 }; // 36 months

        protected static double[] _redWeight = { .07, .3, .392, .433, .467,
                                                 .508, .525, .542, .575, .617,
                                                 .683, .742, .808, .842, .851,
                                                 .852, .853, .854, .856, .857,
                                                 .890, .895, .895, .895, .895, 
                                                 .921, .95, .97, .993, .994,
                                                 .995, .996, .997, .998, .999,
                                                 1 }; // 36 months

        protected Dictionary<DeerBreedEnum, int> _SRWdeerweights = new Dictionary<DeerBreedEnum, int> { { DeerBreedEnum.Fallow, 55 }, { DeerBreedEnum.Red, 100 }, { DeerBreedEnum.Hybrid, 120 }, { DeerBreedEnum.Elk, 280 } };

        public int GetMatureFemaleRelativeWeight(DeerBreedEnum breed)
        {
            return _SRWdeerweights[breed];
        }

        public override int MatureWeightAge
        {
            get
            {
                return _elkWeight.Length;
            }
        }

        public override double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            if (isCastrated)
                return 0;
            else
                return GetMaleWeight(DeerBreedEnum.Elk, baseWeight);
        }

        public double GetMaleWeight(DeerBreedEnum breed, double baseWeight)
        {
            if (breed == DeerBreedEnum.Elk)
                return 1.33 * baseWeight;
            else 
                return 3.0442 * baseWeight - 61.253;
        }

        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            throw new NotImplementedException("Use overloaded GetWeightProportionAtAge");
        }


        public double GetWeightProportionAtAge(DeerBreedEnum breed, bool male, int ageInMonths)
        {
            if ((ageInMonths < 1) || (ageInMonths > 36))
            {
                throw new ArgumentException("Age must be between 1 and 36 months");
            }

            ageInMonths--; // zeror indexed
            switch (breed)
            {
                case DeerBreedEnum.Elk:
                    return _elkWeight[ageInMonths];
                case DeerBreedEnum.Hybrid:
                    return _hybridWeight[ageInMonths];
                case DeerBreedEnum.Red:
                case DeerBreedEnum.Fallow:
                    if (male) return _stagWeight[ageInMonths];
                    else return _redWeight[ageInMonths];
                default:
                    throw new NotSupportedException(string.Format("Deer breed {0} not supported", breed));
            }
        }

        #endregion

        public override int DefaultLatactionLength
        {
            get
            {
                return 120;
            }
        }

        public override int Order
        {
            get
            {
                return 5;
            }
        }

        protected override List<StockClassType> GetListOfStockRecs()
        {
            return this.ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }

        public double GetWeightAtAge(DeerStockClassType stockClass, int ageInMonths)
        {
            DeerBreedEnum breed;
            int age;

            breed = stockClass.Breed;
            age = _elkWeight.Length;

            if (ageInMonths > age)
                ageInMonths = age;
            else if (ageInMonths < 1)
                ageInMonths = 1;

            return AccomodateSexFactorForWeight(stockClass, ageInMonths);
        }

        private double AccomodateSexFactorForWeight(DeerStockClassType stockClass, int startAge)
        {
            double matureWeight, matureMaleWeight, mobWeight = 0;

            DeerBreedEnum breed = stockClass.Breed;

            matureWeight = GetMatureFemaleRelativeWeight(breed);
            matureMaleWeight = GetMaleWeight(breed, matureWeight);

            if (stockClass.Sex == SexEnum.MixedSex)
                mobWeight = matureWeight * 0.5 + matureMaleWeight * 0.5;
            else if (stockClass.Sex == SexEnum.Male)
                mobWeight = matureMaleWeight;
            else
                mobWeight = matureWeight;

            mobWeight *= GetWeightProportionAtAge(breed, stockClass.Sex == SexEnum.Male, startAge);
 
            return mobWeight;
        }


        [ValidationRequired]
        public void ValidateStockReconciliationHasNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                if (this.ListOfMonthlyStockRecs.IsEmpty())
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.MobRequired", string.Format("At least one milking herd stock class is required for deer enterprise {0} [{1}]", this.Name, this.ID), ErrorTypeEnum.Warning);
                }
            }
        }

        [ValidationRequired]
        public void ValidateBreedingFemalesRequired(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            bool hasLactatingHerd = this.ListOfMonthlyStockRecs.Exists(p => p.ReproStatus == ReproStatusEnum.Lactating);
            bool hasBreedingHerd = this.ListOfMonthlyStockRecs.Exists(p => p.Breeding);

            if (hasBreedingHerd && !hasLactatingHerd)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.FemaleBreedingMobRequired", string.Format("When breeding mobs are entered for {0} enterprise then at least one mob must be breeding females", this), ErrorTypeEnum.Warning);
            }
        }

        [ValidationRequired]
        public void ValidateBreedingRequiredAttributes(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                bool hasLactatingHerd = this.ListOfMonthlyStockRecs.Exists(p => p.ReproStatus == ReproStatusEnum.Lactating);

                if (hasLactatingHerd)
                {
                    if (this.ParturitionPercentage <= 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.ParturitionPercentage", "The fawning percentage for deer enterprises is required when breeding hind stock classes are specified");
                    }

                    if (this.ReplacementRate < 2 || this.ReplacementRate > 100)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.ReplacementRate", "The replacement rate for deer enterprises must be between 2 and 100% when breeding hinds are specified");
                    }
                }
            }
        }

        [ValidationRequired]
        public void ValidateMaleDeerRequirements(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                bool maleDeerPresent = this.ListOfMonthlyStockRecs.Any(p => p.Sex == SexEnum.Male);

                if (!maleDeerPresent)
                {
                    if (this.AnnualVelvetYield_kg > 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.MaleDeerNotPresentVelvt", string.Format("Velvet weight has been entered but there are no male deer on the farm for enterprise {0}", this));
                    }
                    else if (this.AnnualAntlerYield_kg > 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerEnterpriseType.MaleDeerNotPresentAntler", string.Format("Antler weight has been entered but there are no male deer on the farm for enterprise {0}", this));
                    }
                }
            }
        }

    }
}
