namespace TalbeVio.Schema
{
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Xml.Serialization;

    using TalbeVio.Schema;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class SheepEnterpriseType {
        
        private System.Collections.Generic.List<SheepMonthlyStockClassType> listOfMonthlyStockRecsField;
        
        private int annualWoolYield_kgField;
        
        private bool annualWoolYield_kgFieldSpecified;
        
        private double eweWeight_kgField;
        
        private bool eweWeight_kgFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SheepMonthlyStockClass", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<SheepMonthlyStockClassType> ListOfMonthlyStockRecs {
            get {
                if ((listOfMonthlyStockRecsField == null)) {
                    listOfMonthlyStockRecsField = new System.Collections.Generic.List<SheepMonthlyStockClassType>();
                }
                return this.listOfMonthlyStockRecsField;
            }
            set {
                this.listOfMonthlyStockRecsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int AnnualWoolYield_kg {
            get {
                return this.annualWoolYield_kgField;
            }
            set {
                this.annualWoolYield_kgField = value;
                this.annualWoolYield_kgFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AnnualWoolYield_kgSpecified {
            get {
                return this.annualWoolYield_kgFieldSpecified;
            }
            set {
                this.annualWoolYield_kgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double EweWeight_kg {
            get {
                return this.eweWeight_kgField;
            }
            set {
                this.eweWeight_kgField = value;
                this.eweWeight_kgFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EweWeight_kgSpecified {
            get {
                return this.eweWeight_kgFieldSpecified;
            }
            set {
                this.eweWeight_kgFieldSpecified = value;
            }
        }
    }
    public partial class SheepEnterpriseType: NonDairyEnterpriseType
    {
        public override string ToString()
        {
            return "Sheep";
        }
        public override int DefaultBirthPercentage
        {
            get { return 125; }
        }

        public override int DefaultReplacementPercentage
        {
            get { return 20; }
        }

        public override int DefaultBirthDayOfYear
        {
            get { return 258; }
        }

        public override int DefaultLatactionLength
        {
            get { return 84; }
        }

        protected static double[] _matureWeightProportionAtAge = {0.08, 0.20, 0.32, 0.41, 0.50, 0.56, 0.62, 0.66, 0.70, 0.71, 0.72, 0.73, 0.75, 0.77, 0.80, 0.83, 0.86, 0.89, 0.92, 0.95, 0.98, 1.0, 1.0, 1.0 };

        public override int MatureWeightAge { get { return _matureWeightProportionAtAge.Length; } }

        public override int Order
        {
            get { return 3; }
        }
        public override double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            if (isCastrated)
            {
                return (baseWeight * 1.1464) + 0.2115;
            }
            else
            {
                return (baseWeight * 1.3);
            }
        }

        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            if (ageInMonths < 1 || ageInMonths > 24)
            {
                throw new System.ArgumentException("Age must be between 1 and 24 months");
            }
            return _matureWeightProportionAtAge[ageInMonths - 1];
        }

        protected override List<StockClassType> GetListOfStockRecs()
        {
            return ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }

        protected Dictionary<SheepBreedEnum, int> _SRWsheepweights = 
                new Dictionary<SheepBreedEnum, int>{
                { SheepBreedEnum.BorderLeicester, 76 },
                { SheepBreedEnum.Cheviot, 50 },
                { SheepBreedEnum.Coopworth, 73 },
                { SheepBreedEnum.Corriedale, 63 },
                { SheepBreedEnum.DorsetDown, 79 },
                { SheepBreedEnum.EastFriesian, 82 },
                { SheepBreedEnum.Finn, 63 },
                { SheepBreedEnum.Merino, 53 },
                { SheepBreedEnum.Oxford, 84 },
                { SheepBreedEnum.Perendale, 60 },
                { SheepBreedEnum.PollDorset, 76 },
                { SheepBreedEnum.Romney, 66 },
                { SheepBreedEnum.Southdown, 53 },
                { SheepBreedEnum.Suffolk, 79 },
                { SheepBreedEnum.Texel, 73 } };

        public int GetMatureFemaleRelativeWeight(SheepBreedEnum breed)
        {
            return _SRWsheepweights[breed];
        }
 
        public double GetMaxRelativeWeight(SheepStockClassType stockClass)
        {
            return GetWeightAtAge(stockClass, MatureWeightAge);
        }

        public double GetWeightAtAge(SheepStockClassType stockClass, int ageInMonths)
        {
            int maxAge = MatureWeightAge;
            if (ageInMonths > maxAge)
            {
                ageInMonths = maxAge;
            }
            else if (ageInMonths < 1)
            {
                ageInMonths = 1;
            }
            return AccomodateSexFactorForWeight(stockClass, ageInMonths);
        }

        private double AccomodateSexFactorForWeight(SheepStockClassType stockClass, int startAge)
        {
            var sex = stockClass.Sex;
            var breed = stockClass.Breed;
            double absoluteWeight = GetMatureFemaleRelativeWeight(breed);
            if (sex == SexEnum.Castrated)
            {
                absoluteWeight = GetMaleWeight(absoluteWeight, true);
            }
            else if (sex == SexEnum.Male)
            {
                absoluteWeight = GetMaleWeight(absoluteWeight, false);
            }
            else if (sex == SexEnum.MixedSex)
            {
                absoluteWeight = 0.5 * absoluteWeight + 0.5 * GetMaleWeight(absoluteWeight, false);
            }

            return absoluteWeight * GetWeightProportionAtAge(startAge);
        }

        [ValidationRequired]
        public void ValidateBreedingFemalesRequired(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            bool hasBreedingMob;
            bool hasLactatingMob = this.ListOfMonthlyStockRecs.Exists(p => (p.ReproStatus == ReproStatusEnum.Lactating));
            hasBreedingMob = this.ListOfMonthlyStockRecs.Exists(p => p.Breeding);
            if (hasBreedingMob && !hasLactatingMob)
            {
                SchemaValidationHelper.AddError(errorHandler,
                                           errorKeys,
                                           "SheepEnterpriseType.FemaleBreedingMobRequired",
                                           string.Format("When breeding mobs are entered for {0} enterprise then at least one mob must be breeding females", this),
                                           ErrorTypeEnum.Warning);
            }
        }


        [ValidationRequired]
        public void ValidateBreedingRequiredAttributes(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                bool hasLactatingMob = this.ListOfMonthlyStockRecs.Exists(p => (p.ReproStatus == ReproStatusEnum.Lactating));
                if (hasLactatingMob)
                {
                    //lactating mob specified check lambing percentage
                    if (this.ParturitionPercentage <= 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                                                    errorKeys, 
                                                    "SheepEnterpriseType.ParturitionPercentage", 
                                                    "The lambing percentage for sheep enterprises is required when breeding ewe stock classes are specified");

                    }
                    else if (this.ParturitionPercentage > 400)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                                                    errorKeys,
                                                    "SheepEnterpriseType.ParturitionPercentage",
                                                    "The lambing percentage for sheep enterprises must be less than or equal to 400%");
                    }

                    if (hasLactatingMob)
                    {
                        if (this.ReplacementRate < 2 || this.ReplacementRate > 100)
                        {
                            SchemaValidationHelper.AddError(errorHandler,
                                                        errorKeys,
                                                        "SheepEnterpriseType.ReplacementRate",
                                                        "Mimimum ewe replacement rate as a prcentage of the ewe breeding herd is 2%/year");
                        }
                    }
                }
            }
        }

        [ValidationRequired]
        public void ValidateStockReconciliationHasNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec && this.ListOfMonthlyStockRecs.IsEmpty())
            {
                SchemaValidationHelper.AddError(errorHandler,
                        errorKeys,
                        "SheepEnterpriseType.MobRequired",
                        string.Format("Insufficient information has been entered describing stock for sheep enterprise {0} [{1}]. At least one mob is required when entering specific animal numbers.", this.Name, this.ID),
                        ErrorTypeEnum.Warning);
            }
        }
    }
}
