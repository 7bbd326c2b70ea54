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
    public partial class BeefEnterpriseType {
        
        private System.Collections.Generic.List<BeefMonthlyStockClassType> listOfMonthlyStockRecsField;
        
        private double percentMaleField;
        
        private bool percentMaleFieldSpecified;
        
        private double meanLiveweight_kgField;
        
        private bool meanLiveweight_kgFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("BeefMonthlyStockClass", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<BeefMonthlyStockClassType> ListOfMonthlyStockRecs {
            get {
                if ((listOfMonthlyStockRecsField == null)) {
                    listOfMonthlyStockRecsField = new System.Collections.Generic.List<BeefMonthlyStockClassType>();
                }
                return this.listOfMonthlyStockRecsField;
            }
            set {
                this.listOfMonthlyStockRecsField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MalePercentage {
            get {
                return this.percentMaleField;
            }
            set {
                this.percentMaleField = value;
                this.percentMaleFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MalePercentageSpecified {
            get {
                return this.percentMaleFieldSpecified;
            }
            set {
                this.percentMaleFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double MeanLiveweight_kg {
            get {
                return this.meanLiveweight_kgField;
            }
            set {
                this.meanLiveweight_kgField = value;
                this.meanLiveweight_kgFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MeanLiveweight_kgSpecified {
            get {
                return this.meanLiveweight_kgFieldSpecified;
            }
            set {
                this.meanLiveweight_kgFieldSpecified = value;
            }
        }
    }

    public partial class BeefEnterpriseType : NonDairyEnterpriseType
    {
        public override string ToString()
        {
            return "Beef / dairy grazing";
        }
        public override int DefaultBirthPercentage
        {
            get { return 87; }
        }

        public override int DefaultReplacementPercentage
        {
            get { return 15; }
        }

        public override int DefaultBirthDayOfYear
        {
            get { return 288; }
        }

        public override int DefaultLatactionLength
        {
            get { return 168; }
        }

        protected static double[] _matureWeightProportionAtAge = { 0.070, 0.110, 0.150, 0.180, 0.210, 0.240, 0.270, 0.288, 0.305, 0.325, 0.345, 0.365, 0.390, 0.430, 0.475, 0.515, 0.555, 0.585, 0.610, 0.630, 0.650, 0.670, 0.690, 0.710, 0.740, 0.770, 0.800, 0.830, 0.860, 0.890, 0.920, 0.940, 0.960, 0.975, 1.000, 1.000 };

        public override int MatureWeightAge { get { return _matureWeightProportionAtAge.Length; } }

        public override int Order
        {
            get { return 4; }
        }
        public override double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            if (isCastrated)
            {
                return (baseWeight * 1.1121) + 7.8505;
            }
            else
            {
                return (baseWeight * 1.3902) + 9.8131;
            }
        }

        public override double GetWeightProportionAtAge(int ageInMonths)
        {
            if (ageInMonths < 1 || ageInMonths > 36)
            {
                throw new System.ArgumentException("Age must be between 1 and 36 months");
            }
            return _matureWeightProportionAtAge[ageInMonths - 1];
        }

        protected override List<StockClassType> GetListOfStockRecs()
        {
            return ListOfMonthlyStockRecs.Cast<StockClassType>().ToList();
        }

        protected static Dictionary<BeefBreedEnum, int> _SRWbeefweights = 
                new Dictionary<BeefBreedEnum, int>{
                { BeefBreedEnum.Angus, 570 },
                { BeefBreedEnum.Ayshire, 415 },
                { BeefBreedEnum.BeefType, 640 },
                { BeefBreedEnum.Blonde, 710 },
                { BeefBreedEnum.Charolais, 710 },
                { BeefBreedEnum.Chianina, 710 },
                { BeefBreedEnum.DairyCross, 640 },
                { BeefBreedEnum.Friesian, 525 },
                { BeefBreedEnum.FriesianCrossJersey, 495 },
                { BeefBreedEnum.Hereford, 570 },
                { BeefBreedEnum.Jersey, 405 },
                { BeefBreedEnum.Limousin, 640 },
                { BeefBreedEnum.MaineAnjou, 790 },
                { BeefBreedEnum.Simmental, 710 } ,
                { BeefBreedEnum.SouthDevon, 710 } };

        public int GetMatureFemaleRelativeWeight(BeefBreedEnum breed)
        {
            return _SRWbeefweights[breed];
        }
 
        public double GetMaxRelativeWeight(BeefStockClassType stockClass)
        {
            return GetWeightAtAge(stockClass, MatureWeightAge);
        }

        public double GetWeightAtAge(BeefStockClassType stockClass, int ageInMonths)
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

        private double AccomodateSexFactorForWeight(BeefStockClassType stockClass, int startAge)
        {
            double weight = 0.0;
            var sex = stockClass.Sex;
            var breed = stockClass.Breed;
            double femaleWeight = GetMatureFemaleRelativeWeight(breed);
            if (sex == SexEnum.Male)
            {
                weight = (1.3902 * femaleWeight + 9.8131);
            }
            else if (sex == SexEnum.Castrated)
            {
                weight = (1.1121 * femaleWeight + 7.8505);
            }
            else if (sex == SexEnum.MixedSex)
            {
                weight = 0.5 * femaleWeight + ((1.3902 * femaleWeight + 9.8131) * 0.5);
            }
            else
            {
                weight = femaleWeight;
            }

            return weight *GetWeightProportionAtAge(startAge);
        }

        [ValidationRequired]
        public void ValidateStockReconciliationHasNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec && this.ListOfMonthlyStockRecs.IsEmpty())
            {
                SchemaValidationHelper.AddError(errorHandler,
                        errorKeys,
                        "BeefEnterpriseType.MobRequired",
                        string.Format("Insufficient information has been entered describing stock for beef enterprise {0} [{1}]. At least one mob is required when entering specific animal numbers.", this.Name, this.ID),
                        ErrorTypeEnum.Warning);
            }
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
                            "BeefEnterpriseType.FemaleBreedingMobRequired",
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
                    //lactating mob specified check calving percentage
                    if (this.ParturitionPercentage <= 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                                                    errorKeys,
                                                    "BeefEnterpriseType.ParturitionPercentage",
                                                    "The calving percentage for beef enterprises is required when breeding cow stock classes are specified");
                    }

                    if (this.ReplacementRate < 2 || this.ReplacementRate > 100)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                                                    errorKeys,
                                                    "BeefEnterpriseType.ReplacementRate",
                                                    "The replacement rate for beef enterprises must be between 2 and 100% when breeding cow stock classes are specified");
                    }
                }
            }
        }

        [ValidationRequired]
        public override void ValidateRSU(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            base.ValidateRSU(errorHandler, errorKeys);
            if (this.MalePercentage < 0)
            {
                SchemaValidationHelper.AddError(errorHandler,
                    errorKeys,
                    "BeefEnterpriseType.PercentageOfMale",
                    "Enter valid percentage of beef intake by male animals");
            }
            else if (this.MalePercentage > 100)
            {
                SchemaValidationHelper.AddError(errorHandler,
                    errorKeys,
                    "BeefEnterpriseType.PercentageOfMale",
                    "Percentage of beef intake by male animals can not exceed 100%");
            }
        }
    }
}
