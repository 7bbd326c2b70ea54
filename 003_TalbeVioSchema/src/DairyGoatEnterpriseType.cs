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
    public class DairyGoatEnterpriseType : NonDairyEnterpriseType
    {

        private System.Collections.Generic.List<DairyGoatMonthlyStockClassType> listOfMonthlyStockRecsField;

        private int annualMilkSolidsYield_kgyrfield;

        private bool annualMilkSolidsYield_kgyrfieldSpecified;

        private int lactationLength_daysField;

        private bool lactationLength_daysFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("DairyGoatMonthlyStockClass", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = false)]
        public System.Collections.Generic.List<DairyGoatMonthlyStockClassType> ListOfMonthlyStockRecs
        {
            get
            {
                if ((this.listOfMonthlyStockRecsField == null))
                {
                    this.listOfMonthlyStockRecsField = new System.Collections.Generic.List<DairyGoatMonthlyStockClassType>();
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
        public int AnnualMilkSolidsYield_kgyr
        {
            get
            {
                return this.annualMilkSolidsYield_kgyrfield;
            }
            set
            {
                this.annualMilkSolidsYield_kgyrfield = value;
                this.annualMilkSolidsYield_kgyrfieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualMilkSolidsYield_kgyrSpecified
        {
            get
            {
                return this.annualMilkSolidsYield_kgyrfieldSpecified;
            }
            set
            {
                this.annualMilkSolidsYield_kgyrfieldSpecified = value;
            }
        }

        public override string ToString()
        {
            return "Dairy goats";
        }

        public override int DefaultBirthPercentage
        {
            get
            {
                return 100;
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
                return 196;
            }
        }

        public override int DefaultLatactionLength
        {
            get
            {
                return 4;
            }
        }

        public override int MatureWeightAge
        {
            get
            {
                return _matureWeightProportionAtAge.Length;
            }
        }


        public override int Order
        {
            get
            {
                return 6;
            }
        }


        public override double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            if (isCastrated)
                return 0;
            else
                return baseWeight * 1.33;
        }


        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            if ((ageInMonths < 1) || (ageInMonths > this.MatureWeightAge))
                throw new ArgumentException("Age must be between 1 and " + this.MatureWeightAge + " months");

            return _matureWeightProportionAtAge[ageInMonths - 1];
        }


        protected override List<StockClassType> GetListOfStockRecs()
        {
            return this.ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }

        protected double[] _matureWeightProportionAtAge = {.042, .123, .196, .262, .322, 
                                                                 .375, .423, .466, .504, .538,
                                                                 .569, .596, .62, .641, .66,
                                                                 .677, .692, .706, .719, .731,
                                                                 .742, .752, .763, .773, .783,
                                                                 .793, .803, .813, .824, .835,
                                                                 .846, .858, .87, .882, .894,
                                                                 .907, .919, .932, .944, .955,
                                                                 .966, .976, .985, .993, .999,
                                                                 1, 1, 1}; 

        protected Dictionary<DairyGoatBreedEnum, int> _SRWgoatWeights = new Dictionary<DairyGoatBreedEnum, int>{{DairyGoatBreedEnum.Alpine, 61}, {DairyGoatBreedEnum.Nubian, 61}, {DairyGoatBreedEnum.Saanen, 61}, {DairyGoatBreedEnum.Toggenburg, 54}, {DairyGoatBreedEnum.Other, 61}};

        public int GetMatureFemaleRelativeWeight(DairyGoatBreedEnum breed)
        {
            return _SRWgoatWeights[breed];
        }

        public double GetMaxRelativeWeight(DairyGoatStockClassType stockClass)
        {
            return GetWeightAtAge(stockClass, MatureWeightAge);
        }

        public double GetWeightAtAge(DairyGoatStockClassType stockClass, int ageInMonths)
        {
            int age;
            age = _matureWeightProportionAtAge.Length;

            if (ageInMonths > age)
                ageInMonths = age;
            else if (ageInMonths < 1)
                ageInMonths = 1;

            return this.AccomodateSexFactorForWeight(stockClass, ageInMonths);
        }



        [ValidationRequired]
        public void ValidateHasAtLeastOneMilkingHerd(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int nMilkingMobs = 0;

            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                foreach (DairyGoatMonthlyStockClassType stockClass in this.ListOfMonthlyStockRecs)
                {
                    if(stockClass.Sex == SexEnum.Female)
                        if (stockClass.ReproStatus == ReproStatusEnum.Lactating || stockClass.ReproStatus == ReproStatusEnum.Pregnant)
                        {
                            nMilkingMobs++;
                            break;
                        }
                }

                if (nMilkingMobs == 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatEnterpriseType.MilkingMobRequired", string.Format("A least one milking herd is required for Dairy goat enterprise {0} [{1}] when specifying stock numbers", this.Name, this.ID), ErrorTypeEnum.Warning);
                }
            }
            else
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatEnterpriseType.SpecificationMethod", string.Format("{0} is not supported for Dairy goat enterprise {1} [{2}]", this.SpecificationMethod, this.Name, this.ID), ErrorTypeEnum.Warning);
        }

        [ValidationRequired]
        public void ValidateBreedingRequiredAttributes(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                if (this.ReplacementRate < 5 || this.ReplacementRate > 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatEnterpriseType.ReplacementRate", "Minimum dairy goat replacement rate (%/year) as a percentage of the milking herd is 5%");
                }
            }
        }

        [ValidationRequired]
        public void ValidateProduction(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.AnnualMilkSolidsYield_kgyr == 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "DairyGoatEnterpriseType.AnnualMilkSolids", "The amount of Milk solids for Dairy Goat enterprises is required");
            }
        }

        private double AccomodateSexFactorForWeight(DairyGoatStockClassType stockClass, int startAge)
        {
            double mobWeight;

            SexEnum sex = stockClass.Sex;
            DairyGoatBreedEnum breed = stockClass.Breed;

            mobWeight = GetMatureFemaleRelativeWeight(breed);

            if (sex == SexEnum.Male)
                mobWeight = GetMaleWeight(mobWeight);
            else if (sex == SexEnum.MixedSex)
                mobWeight = mobWeight * 0.5 + GetMaleWeight(mobWeight) * 0.5;

            mobWeight *= GetWeightProportionAtAge(startAge); 
            
            return mobWeight;
        }

    }
}
