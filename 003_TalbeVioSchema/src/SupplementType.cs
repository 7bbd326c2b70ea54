using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using TalbeVio.Schema;
using TalbeVio.Schema.Logic.Resources.Supplements;

namespace TalbeVio.Schema
{
    [XmlType(Namespace = "overseer.org.nz")]
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    public class SupplementType : OverseerObjectIDType
    {
        private double weight_tField;
        private bool weight_tFieldSpecified;
        private bool isDryWeightField;
        private bool isDryWeightFieldSpecified;
        private double supNField;
        private bool supNFieldSpecified;
        private double supPField;
        private bool supPFieldSpecified;
        private double supKField;
        private bool supKFieldSpecified;
        private double supSField;
        private bool supSFieldSpecified;
        private double supCaField;
        private bool supCaFieldSpecified;
        private double supMgField;
        private bool supMgFieldSpecified;
        private double supNaField;
        private bool supNaFieldSpecified;
        private double supClField;
        private bool supClFieldSpecified;
        private double supDMField;
        private bool supDMFieldSpecified;
        private double supMEField;
        private bool supMEFieldSpecified;
        private double supDigestField;
        private bool supDigestFieldSpecified;
        private PastureTypeEnum pastureTypeField;
        private bool pastureTypeFieldSpecified;
        private SupplementCategoryEnum categoryField;
        private bool categoryFieldSpecified;
        private EstimationMethodEnum estimationMethodField;
        private bool estimationMethodFieldSpecified;
        private PackagingMethodEnum packagingMethodField;
        private bool packagingMethodFieldSpecified;
        private SilageCuttingMethodEnum wiltedField;
        private bool wiltedFieldSpecified;
        private bool silageStackField;
        private bool silageStackFieldSpecified;
        private bool stackContainedField;
        private bool stackContainedFieldSpecified;
        private bool wrappedField;
        private bool wrappedFieldSpecified;
        private int volume_cubicmetresField;
        private bool volume_cubicmetresFieldSpecified;
        private int baleHeight_cmField;
        private bool baleHeight_cmFieldSpecified;
        private int baleWidth_cmField;
        private bool baleWidth_cmFieldSpecified;
        private int baleDepth_cmField;
        private bool baleDepth_cmFieldSpecified;
        private int numberOfBalesField;
        private bool numberOfBalesFieldSpecified;
        private double baleEquivalentsField;
        private bool baleEquivalentsFieldSpecified;
        private int numberCutsField;
        private bool numberCutsFieldSpecified;
        private int numberCutsAutField;
        private bool numberCutsAutFieldSpecified;
        private double areaCutField;
        private bool areaCutFieldSpecified;
        private bool generalTypeFieldSpecified;
        private SupplementGeneralTypeEnum generalTypeField;

        [XmlAttribute]
        public SuppStorageConditionsEnum StorageCondition { get; set; }

        [XmlAttribute]
        public SupplementGeneralTypeEnum CategoryGeneralType
        {
            get { return this.generalTypeField; }
            set
            {
                this.generalTypeField = value;
                this.generalTypeFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool CategoryGeneralTypeeSpecified
        {
            get { return this.generalTypeFieldSpecified; }
            set { this.generalTypeFieldSpecified = value; }
        }

        [XmlAttribute]
        public SupplementCategoryEnum Category
        {
            get { return this.categoryField; }
            set
            {
                this.categoryField = value;
                this.categoryFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool CategorySpecified
        {
            get { return this.categoryFieldSpecified; }
            set { this.categoryFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double Weight_t
        {
            get { return this.weight_tField; }
            set {
                this.weight_tField = value;
                this.weight_tFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool Weight_tSpecified
        {
            get { return this.weight_tFieldSpecified; }
            set { this.weight_tFieldSpecified = value; }
        }

        [XmlAttribute]
        public bool IsDryWeight
        {
            get { return this.isDryWeightField; }
            set
            {
                this.isDryWeightField = value;
                this.isDryWeightFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool IsDryWeightSpecified
        {
            get { return this.isDryWeightFieldSpecified; }
            set { this.isDryWeightFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupN
        {
            get { return this.supNField; }
            set
            {
                this.supNField = value;
                this.supNFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupNSpecified
        {
            get { return this.supNFieldSpecified; }
            set { this.supNFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupP
        {
            get { return this.supPField; }
            set
            {
                this.supPField = value;
                this.supPFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupPSpecified
        {
            get { return this.supPFieldSpecified; }
            set { this.supPFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupK
        {
            get { return this.supKField; }
            set
            {
                this.supKField = value;
                this.supKFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupKSpecified
        {
            get { return this.supKFieldSpecified; }
            set { this.supKFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupS
        {
            get { return this.supSField; }
            set
            {
                this.supSField = value;
                this.supSFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupSSpecified
        {
            get { return this.supSFieldSpecified; }
            set { this.supSFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupCa
        {
            get { return this.supCaField; }
            set
            {
                this.supCaField = value;
                this.supCaFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupCaSpecified
        {
            get { return this.supCaFieldSpecified; }
            set { this.supCaFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupMg
        {
            get { return this.supMgField; }
            set
            {
                this.supMgField = value;
                this.supMgFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupMgSpecified
        {
            get { return this.supMgFieldSpecified; }
            set { this.supMgFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupNa
        {
            get { return this.supNaField; }
            set
            {
                this.supNaField = value;
                this.supNaFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupNaSpecified
        {
            get { return this.supNaFieldSpecified; }
            set { this.supNaFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupCl
        {
            get { return this.supClField; }
            set
            {
                this.supClField = value;
                this.supClFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupClSpecified
        {
            get { return this.supClFieldSpecified; }
            set { this.supClFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupDM
        {
            get { return this.supDMField; }
            set
            {
                this.supDMField = value;
                this.supDMFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupDMSpecified
        {
            get { return this.supDMFieldSpecified; }
            set { this.supDMFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupME
        {
            get { return this.supMEField; }
            set
            {
                this.supMEField = value;
                this.supMEFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupMESpecified
        {
            get { return this.supMEFieldSpecified; }
            set { this.supMEFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double SupDigest
        {
            get { return this.supDigestField; }
            set
            {
                this.supDigestField = value;
                this.supDigestFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SupDigestSpecified
        {
            get { return this.supDigestFieldSpecified; }
            set { this.supDigestFieldSpecified = value; }
        }

        [XmlAttribute]
        public PastureTypeEnum PastureType
        {
            get { return this.pastureTypeField; }
            set
            {
                this.pastureTypeField = value;
                pastureTypeFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool PastureTypeSpecified
        {
            get { return this.pastureTypeFieldSpecified; }
            set { this.pastureTypeFieldSpecified = value; }
        }

        [XmlAttribute]
        public EstimationMethodEnum EstimationMethod
        {
            get { return this.estimationMethodField; }
            set {
                this.estimationMethodField = value;
                this.estimationMethodFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool EstimationMethodSpecified
        {
            get { return this.estimationMethodFieldSpecified; }
            set { this.estimationMethodFieldSpecified = value; }
        }

        [XmlAttribute]
        public PackagingMethodEnum PackagingMethod
        {
            get { return this.packagingMethodField; }
            set
            {
                this.packagingMethodField = value;
                this.packagingMethodFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool PackagingMethodSpecified
        {
            get { return this.packagingMethodFieldSpecified; }
            set { this.packagingMethodFieldSpecified = value; }
        }

        [XmlAttribute]
        public SilageCuttingMethodEnum Wilted
        {
            get { return this.wiltedField; }
            set
            {
                this.wiltedField = value;
                this.wiltedFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool WiltedSpecified
        {
            get { return this.wiltedFieldSpecified; }
            set { this.wiltedFieldSpecified = value; }
        }

        [XmlAttribute]
        public bool SilageStack
        {
            get { return this.silageStackField; }
            set
            {
                this.silageStackField = value;
                this.silageStackFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SilageStackSpecified
        {
            get { return this.silageStackFieldSpecified; }
            set { this.silageStackFieldSpecified = value; }
        }

        [XmlAttribute]
        public bool Wrapped
        {
            get { return this.wrappedField; }
            set
            {
                this.wrappedField = value;
                this.wrappedFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool WrappedSpecified
        {
            get { return this.wrappedFieldSpecified; }
            set { this.wrappedFieldSpecified = value; }
        }

        [XmlAttribute]
        public bool StackContained
        {
            get { return this.stackContainedField; }
            set
            {
                this.stackContainedField = value;
                this.stackContainedFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool StackContainedSpecified
        {
            get { return this.stackContainedFieldSpecified; }
            set { this.stackContainedFieldSpecified = value; }
        }

        [XmlAttribute]
        public int Volume_cubicmetres
        {
            get { return this.volume_cubicmetresField; }
            set
            {
                this.volume_cubicmetresField = value;
                this.volume_cubicmetresFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool Volume_cubicmetresSpecified
        {
            get { return this.volume_cubicmetresFieldSpecified; }
            set { this.volume_cubicmetresFieldSpecified = value; }
        }

        [XmlAttribute]
        public int BaleHeight_cm
        {
            get { return this.baleHeight_cmField; }
            set {
                this.baleHeight_cmField = value;
                this.baleHeight_cmFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool BaleHeight_cmSpecified
        {
            get { return this.baleHeight_cmFieldSpecified; }
            set { this.baleHeight_cmFieldSpecified = value; }
        }

        [XmlAttribute]
        public int BaleWidth_cm
        {
            get { return this.baleWidth_cmField; }
            set
            {
                this.baleWidth_cmField = value;
                this.baleWidth_cmFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool BaleWidth_cmSpecified
        {
            get { return this.baleWidth_cmFieldSpecified; }
            set { this.baleWidth_cmFieldSpecified = value; }
        }

        [XmlAttribute]
        public int BaleDepth_cm
        {
            get { return this.baleDepth_cmField; }
            set
            {
                this.baleDepth_cmField = value;
                this.baleDepth_cmFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool BaleDepth_cmSpecified
        {
            get { return this.baleDepth_cmFieldSpecified; }
            set { this.baleDepth_cmFieldSpecified = value; }
        }

        [XmlAttribute]
        public int NumberOfBales
        {
            get { return this.numberOfBalesField; }
            set
            {
                this.numberOfBalesField = value;
                this.numberOfBalesFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool NumberOfBalesSpecified
        {
            get { return this.numberOfBalesFieldSpecified; }
            set { this.numberOfBalesFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double BaleEquivalents
        {
            get { return this.baleEquivalentsField; }
            set
            {
                this.baleEquivalentsField = value;
                this.baleEquivalentsFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool BaleEquivalentsSpecified
        {
            get { return this.baleEquivalentsFieldSpecified; }
            set { this.baleEquivalentsFieldSpecified = value; }
        }

        [XmlAttribute]
        public int NumberCuts
        {
            get { return this.numberCutsField; }
            set
            {
                this.numberCutsField = value;
                this.numberCutsFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool NumberCutsSpecified
        {
            get { return this.numberCutsFieldSpecified; }
            set { this.numberCutsFieldSpecified = value; }
        }

        [XmlAttribute]
        public int NumberCutsAutumn
        {
            get { return this.numberCutsAutField; }
            set
            {
                this.numberCutsAutField = value;
                this.numberCutsAutFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool NumberCutsAutumnSpecified
        {
            get { return this.numberCutsAutFieldSpecified; }
            set { this.numberCutsAutFieldSpecified = value; }
        }

        [XmlAttribute]
        public Double AreaCut
        {
            get { return this.areaCutField; }
            set
            {
                this.areaCutField = value;
                this.areaCutFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool AreaCutSpecified
        {
            get { return this.areaCutFieldSpecified; }
            set { this.areaCutFieldSpecified = value; }
        }

        /// <summary>
        /// Checks to see if a Supplement has a rule applied of type T
        /// </summary>
        public bool IsRuleApplied<T>(OverseerAnalysisTypeScenario scenario) where T : SupplementAmountRuleType
        {
            return this.GetRuleSet<T>(scenario).FirstOrDefault() != null;
        }

        /// <summary>
        /// Returns all the rules being managed with a type that can be applied to this Supplement
        /// </summary>
        public IEnumerable<T> GetRuleSet<T>(OverseerAnalysisTypeScenario scenario) where T : SupplementAmountRuleType
        {
            IEnumerable<T> list = scenario.Management.ListOfSupplementManagementRules
                .Where(record => typeof(T).IsAssignableFrom(record.GetType()))
                .Cast<T>();
            
            list = list.Where(p => p.SupplementID == this.ID);

            return list;
        }

        internal static class EstimationMethodFactory
        {
            public static EstimationMethod Create(SupplementType supplement)
            {
                switch (supplement.EstimationMethod)
                {
                    case EstimationMethodEnum.Usedryweight:
                        return new EstimationMethodDryWeight(supplement);

                    case EstimationMethodEnum.Estimateweightbasedonbalesize:
                        return new EstimationMethodBales(supplement);

                    case EstimationMethodEnum.Estimateweightfromnumberofcuts:
                        return new EstimationMethodNumberOfCuts(supplement);

                    case EstimationMethodEnum.Estimateweightfromvolumeofmaterial:
                        return new EstimationMethodMaterialVolume(supplement);

                    default:
                        return null;
                }                
            }
        }

        public void ValidateEstimationAmount(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {            
            var method = EstimationMethodFactory.Create(this);
            if (method == null)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.EstimationRequired", string.Format("Supplement {0} {1} must have an estimation method specified", ID, this.Name));                                
            }
            else
            {
                method.Validate(errorHandler, errorKeys);
            }
        }

        public void ValidateAreaCut(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var method = EstimationMethodFactory.Create(this) as EstimationMethodNumberOfCuts;
            method.ValidateAreaCut(errorHandler, errorKeys);
        }

        public bool IsDryWeightOnlyOnSilage(SupplementCategoryEnum category, string supplementaryFeed)
        {
            if (supplementaryFeed == null) return false;
            bool grainOnlySilage =
                supplementaryFeed.StartsWith("Maize")
                    || supplementaryFeed.StartsWith("Cereal")
                    || supplementaryFeed.StartsWith("Triticale")
                    || supplementaryFeed.StartsWith("Barley")
                    || supplementaryFeed.Equals("Baleage");
            return ((category == SupplementCategoryEnum.Silage && grainOnlySilage) || IsDryWeight);
        }

        public bool IsSilageCuttingMethodAllowed()
        {
            return (!IsDryWeightOnlyOnSilage(this.Category, this.Name) &&
                this.EstimationMethod == EstimationMethodEnum.Usedryweight);            
        }


        public virtual double GetAmountUsed()
        {
            var method = EstimationMethodFactory.Create(this);
            if (method == null)
            {
                return 0;
            }

            return method.GetAmountUsed();            
        }

        #region Validation Helper methods

        [ValidationRequired]
        public void ValidateDestination(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var ruleMatch = scenario.Management.ListOfSupplementManagementRules.OfType<SupplementAmountRuleType>()
                .Where(rule => rule.SupplementID == ID && rule is ISupplementDestinationRule);

            if (ruleMatch.IsEmpty())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.DestinationRequired", string.Format("Supplement {0} {1} must have a destination", ID, this.Name));
            }

            if (ruleMatch.Count() > 1)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.MultipleDestinations", 
                        string.Format("Supplement with ID {0} is currently being distributed to multiple destinations.  Only one destination for feeding is allowed.  Please clarify", 
                            this.ID, this.Name));
            }


        }

        [ValidationRequired]
        public void ValidateCategory(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.Category == SupplementCategoryEnum.Nutritional)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.CategoryRequired", 
                    string.Format("Supplement {0} {1} must have a category specified", ID, this.Name));
                return;
            }

            if (this.Category == SupplementCategoryEnum.DirectFeeding && this.Wrapped == true )
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.Wrapped", string.Format("Supplement {0} {1} with Direct Feeding applied cannot also specify Wrapped", ID, this.Name));
                return;
            }

            if (this.Category == SupplementCategoryEnum.Userdefined)
            {
                if (string.IsNullOrEmpty(this.Name))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.CustomName", string.Format("Supplement {0} must have a name when specifying a user defined supplement", ID));
                }
                if (this.SupN + this.SupP + this.SupK + this.SupS + this.SupCa + this.SupMg + this.SupNa + this.SupCl == 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SupNutrients", string.Format("Supplement {0} nutrients must be entered %", ID));
                }

                if (this.SupDigest > 0 && (this.SupDigest < 50 || this.SupDigest > 95))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SupDigest", string.Format("Supplement {0} digestibility should be 0 or between 50 and 95 %", ID));
                }

                if (this.SupDM < 5 || this.SupDM > 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SupDM", string.Format("Supplement {0} DM content should be between 5 and 100 %", ID));
                }

                if (this.SupME > 0 && (this.SupME < 4 || this.SupME > 15))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SupME", string.Format("Supplement {0} ME should be 0 or between 4 and 15 MJ/kg DM", ID));
                }

                if (this.SupDigest <= 0 && this.SupME <= 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SugDigestSupME", string.Format("Supplement {0} should have either Digestibility, ME or both entered", ID));
                }


            }
            
            
        }

        [ValidationRequired]
        public void ValidateFeedTimingToResources(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var rules = scenario.Management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>()
                .Where(p => p.SupplementID == ID);

            int sumAmount, totalAmount = 0;
            string resourceDesc;
            foreach (var rule in rules)
            {
                resourceDesc = string.Empty;
                if (rule is SupplementFedToEnterpriseTimingRuleType)
                {
                    resourceDesc = string.Format("Enterprise [{0}]", rule.ResourceID);
                }
                else if (rule is SupplementFedOnBlockTimingRuleType)
                {
                    resourceDesc = string.Format("Block [{0}]", rule.ResourceID);
                }
                else
                {
                    resourceDesc = "Pastoral blocks";
                }

                sumAmount =  rule.PastureSupplementMonth.Sum(d => d.Amount);
                totalAmount += sumAmount;
                if (sumAmount == 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.FeedTimingNotEntered", 
                        string.Format("The total amount of supplement {0} [{1}] fed to {2} must be greater than 0%", this.Name, this.ID, resourceDesc));
                }
            }

            if (totalAmount > 0)
            {
                if (totalAmount != 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.FeedTiming", string.Format("The total amount of feed allocated must be 100%.  Currently you have allocated {0}% for supplement {1} {2}", totalAmount, this.ID, this.Name));
                }
            }
            else if (totalAmount < 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.FeedTiming", 
                    string.Format("The total amount of supplement fed for {0} [{1}] must 0 or be 100%", this.Name, this.ID));
            }

        }

        [ValidationRequired]
        public void ValidateSilageStackUsed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (StorageCondition == SuppStorageConditionsEnum.None && SilageStack == true)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.SilageStackUsed",
                        string.Format("Silage stack is not allowed when using No Storage for {0} {1} must 0 or be 100%", 
                            ID, this.Name));
            }
        }

        [ValidationRequired]
        public void ValidateSupplementOneSourceOnly(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var sourceMatch = scenario.Management.ListOfSupplementManagementRules.OfType<ISupplementSourceRule>()
                .Where(record => record.SupplementID == this.ID).Select(record => record.SupplementID);

            if (sourceMatch.Count() > 1)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.MultipleSources",
                        string.Format("Supplement with ID {0} is currently supplied from multiple sources.  A supplement can only be fed from source rule.  Please clarify",
                            ID, this.Name));
            }

        }

        [ValidationRequired]
        public void ValidateSilageCuttingMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (!this.IsSilageCuttingMethodAllowed() && (this.Wilted != SilageCuttingMethodEnum.Undefined))
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementType.WiltedNotAllowed",
                        string.Format("Wilted silage cutting method is not allowed for Supplement with ID {0} and name {1}",
                            ID, this.Name));
            }
        }


        #endregion 
    }
}
