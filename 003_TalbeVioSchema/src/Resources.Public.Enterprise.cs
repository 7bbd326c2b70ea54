using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
    /// <summary>
    /// Added by Nutrient Budget
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyReplacementEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NonDairyEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OtherStockEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyGoatEnterpriseType))]
    public partial class LivestockEnterpriseType : LivestockObjectIDType
    {
        
        private SpeciesEnum speciesField;
        
        private bool speciesFieldSpecified;
        
        private SpecificationMethodEnum specificationMethodField;
        
        private bool specificationMethodFieldSpecified;
        
        private int percentReplacementsField;
        
        private bool percentReplacementsFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ReplacementRate {
            get {
                return this.percentReplacementsField;
            }
            set {
                this.percentReplacementsField = value;
                this.percentReplacementsFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ReplacementRateSpecified {
            get {
                return this.percentReplacementsFieldSpecified;
            }
            set {
                this.percentReplacementsFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SpeciesEnum Species {
            get {
                return this.speciesField;
            }
            set {
                this.speciesField = value;
                this.speciesFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpeciesSpecified {
            get {
                return this.speciesFieldSpecified;
            }
            set {
                this.speciesFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SpecificationMethodEnum SpecificationMethod {
            get {
                return this.specificationMethodField;
            }
            set {
                this.specificationMethodField = value;
                this.specificationMethodFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SpecificationMethodSpecified {
            get {
                return this.specificationMethodFieldSpecified;
            }
            set {
                this.specificationMethodFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual int DefaultReplacementPercentage
        {
            get
            {
                return 0;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual int DefaultBirthDayOfYear
        {
            get
            {
                return 258; // September 15
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual int DefaultLatactionLength
        {
            get
            {
                return 31;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual int MatureWeightAge
        {
            get { return 36; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public virtual int Order
        {
            get { return 100; }
        }

        public double GetMaleWeight(double baseWeight)
        {
            return GetMaleWeight(baseWeight, false);
        }

        public virtual double GetMaleWeight(double baseWeight, bool isCastrated)
        {
            return 0;
        }

        public virtual double GetWeightProportionAtAge(int ageInMonths)
        {
            return 0;
        }

        /// <summary>
        /// Gets the percentage of replacements, falling back to the default percentage
        /// </summary>
        /// <returns></returns>
        public virtual int GetPercentageOfReplacements()
        {
            if (this.ReplacementRate != 0)
            {
                return this.ReplacementRate;
            }

            return this.DefaultReplacementPercentage;
        }

        /// <summary>
        /// Whether any of the enterprise's animals are on the farm in the month; the enterprise
        /// types that know their numbers by month override this.
        /// </summary>
        public virtual bool IsAnimalOnFarmOnMonth(OverseerAnalysisTypeScenario scenario, MonthEnum month)
        {
            return true;
        }

        /// <summary>
        /// The monthly stock classes entered for the enterprise; none unless a derived type keeps them.
        /// </summary>
        protected virtual List<StockClassType> GetListOfStockRecs()
        {
            return new List<StockClassType>();
        }

        protected int GetStockRecAnimalNumbersOnFarmOnMonth(MonthEnum month)
        {
            if (this.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                int result = 0;

                foreach (StockClassType item in this.GetListOfStockRecs())
                {
                    var stockRecExists = item.ListOfMonthNumbers.SingleOrDefault(d => d.Month == month);
                    if (stockRecExists != null)
                    {
                        result += stockRecExists.Number;
                    }
                }

                return result;
            }

            throw new InvalidOperationException("Animal numbers for a month can only be calculated in the schema if the numbers are entered using the monthly stock reconciliation specification method");

        }

        public double GetWinterGrazingPercentageOffOnMonth(OverseerAnalysisTypeScenario scenario, MonthEnum month)
        {
            var winterGrazingOffRuleType = scenario.Management.ListOfStockManagementRules.OfType<WinterGrazingOffRuleType>()
                .SingleOrDefault(p => p.EnterpriseID == this.ID);

            if (winterGrazingOffRuleType != null)
            {
                var winterGrazingOffMonthType = winterGrazingOffRuleType.ListOfWinterGrazingOffMonths
                    .SingleOrDefault(d => d.Month == month);

                if (winterGrazingOffMonthType != null)
                {
                    return winterGrazingOffMonthType.PercentOfAnimals;
                }
            }
            return 0;
        }

        /// <summary>
        /// Returns the list of all supported stock enterprises
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<LivestockEnterpriseType> GetSupportedEnterprises()
        {
            yield return new DairyEnterpriseType();
            yield return new DairyReplacementEnterpriseType();
            yield return new BeefEnterpriseType();
            yield return new SheepEnterpriseType();
            yield return new DeerEnterpriseType();
            yield return new DairyGoatEnterpriseType();
            yield return new OtherStockEnterpriseType();
        }

        #region Factory Methods

        public static T Create<T>(string name) where T : LivestockEnterpriseType
        {
            return Create(typeof(T).Name, name) as T;
        }

        public static LivestockEnterpriseType Create(string typeOfEnterprise, string name)
        {
            LivestockEnterpriseType enterprise = null;

            switch (typeOfEnterprise)
            {
                case "DairyEnterpriseType":
                    enterprise = new DairyEnterpriseType { Species = SpeciesEnum.Dairy, IsCalvesFedPowder = true };
                    break;
                case "DairyReplacementEnterpriseType":
                    enterprise = new DairyReplacementEnterpriseType { Species = SpeciesEnum.Dairy, SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec };
                    break;
                case "BeefEnterpriseType":
                    enterprise = new BeefEnterpriseType { Species = SpeciesEnum.Beef };
                    break;
                case "SheepEnterpriseType":
                    enterprise = new SheepEnterpriseType { Species = SpeciesEnum.Sheep };
                    break;
                case "DeerEnterpriseType":
                    enterprise = new DeerEnterpriseType { Species = SpeciesEnum.Deer };
                    break;
                case "DairyGoatEnterpriseType":
                    enterprise = new DairyGoatEnterpriseType { Species = SpeciesEnum.DairyGoat, SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec };
                    break;
                case "OtherStockEnterpriseType":
                    enterprise = new OtherStockEnterpriseType { Species = SpeciesEnum.Other };
                    break;
                default:
                    throw new NotSupportedException(string.Format("{0} enterprises are not supported for this schema", typeOfEnterprise));
            }

            enterprise.Name = name;

            return enterprise;
        }

        public static double ConvertMEToDigestability(double ME)
        {
            return (DoubleHelper.Round((ME * (100 / 18.45) / .80)));
        }

        public static double ConvertDigestabilityToME(double digestability)
        {
            return ((digestability / 100) * 18.45 * .80);
        }

        #endregion
    }
}
