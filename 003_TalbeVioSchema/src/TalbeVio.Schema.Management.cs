using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HortBlockIrrigationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FruitCropManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterStandOffRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterGrazingOffRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropRotationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserCropApplicationRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockIrrigationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementTimingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementAmountRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveSupplementFromFarmRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoveSupplementToStorageRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedSupplementOnBlocksRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedSupplementOnStructureRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarvestSupplementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StoredSupplementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportSupplementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StockManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InShedFeedingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserApplicationRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinteringPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NutrientApplicationManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportedNutrientByMonthRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportedNutrientRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EffluentFromPiggeryRuleType))]
    public class ManagementRuleType : OverseerObjectIDType {
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementFedToEnterpriseTimingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementFedOnBlockTimingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementFedEvenlyOnBlocksTimingRuleType))]
    public class SupplementTimingRuleType : SupplementManagementRuleType {
        
        private System.Collections.Generic.List<SupplementTimingRuleTypePastureSupplementMonth> pastureSupplementMonthField;
        
        private int resourceIDField;
        
        private bool resourceIDFieldSpecified;
        
        private int supplementIDField;
        
        private bool supplementIDFieldSpecified;

        [ValidationRequired]
        public void ValidateFeedTiming(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var supplement = scenario.Resources.ListOfSupplements.SingleOrDefault(p => p.ID == SupplementID);
            if (supplement == null)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SupplementTimingRuleType.MissingSupplement",
                    String.Format("The supplement supplied [{0}] for this timing rule is missing from the schema", SupplementID));
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("PastureSupplementMonth", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.Collections.Generic.List<SupplementTimingRuleTypePastureSupplementMonth> PastureSupplementMonth {
            get {
                if ((this.pastureSupplementMonthField == null)) {
                    this.pastureSupplementMonthField = new System.Collections.Generic.List<SupplementTimingRuleTypePastureSupplementMonth>();
                }
                return this.pastureSupplementMonthField;
            }
            set {
                this.pastureSupplementMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ResourceID {
            get {
                return this.resourceIDField;
            }
            set {
                this.resourceIDField = value;
                this.resourceIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResourceIDSpecified {
            get {
                return this.resourceIDFieldSpecified;
            }
            set {
                this.resourceIDFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int SupplementID {
            get {
                return this.supplementIDField;
            }
            set {
                this.supplementIDField = value;
                this.supplementIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SupplementIDSpecified {
            get {
                return this.supplementIDFieldSpecified;
            }
            set {
                this.supplementIDFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementTimingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementAmountRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RemoveSupplementFromFarmRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(MoveSupplementToStorageRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedSupplementOnBlocksRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedSupplementOnStructureRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HarvestSupplementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StoredSupplementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ImportSupplementRuleType))]
    public class SupplementManagementRuleType : ManagementRuleType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InShedFeedingRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterGrazingOffRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinteringPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterStandOffRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StructureStockManagementRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeftOverFeedingWinteringPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeftOverFeedingPastoralRuleType))]
    public class StockManagementRuleType : ManagementRuleType {
        
        private int enterpriseIdField;
        
        private bool enterpriseIdFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EnterpriseID {
            get {
                return this.enterpriseIdField;
            }
            set {
                this.enterpriseIdField = value;
                this.enterpriseIdFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnterpriseIdSpecified {
            get {
                return this.enterpriseIdFieldSpecified;
            }
            set {
                this.enterpriseIdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public LivestockEnterpriseType Enterprise
        {
            get; set;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeftOverFeedingPastoralRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinteringPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterStandOffRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LeftOverFeedingWinteringPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedPadRuleType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InShedFeedingRuleType))]
    public class StructureStockManagementRuleType : StockManagementRuleType {
        
        private int structureIdField;
        
        private bool structureIdFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StructureID {
            get {
                return this.structureIdField;
            }
            set {
                this.structureIdField = value;
                this.structureIdFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StructureIdSpecified {
            get {
                return this.structureIdFieldSpecified;
            }
            set {
                this.structureIdFieldSpecified = value;
            }
        }

        public virtual bool IsEnterpriseAllowed(LivestockEnterpriseType enterprise)
        {
            return true;
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public StructureType Structure
        {
            get;
            set;
        }

        public virtual bool IsGrazingOnMonth(MonthEnum month)
        {
            return false;
        }

        public virtual double GetPercentageGrazing(MonthEnum month)
        {
            return 0;
        }

        [ValidationRequired]
        public virtual void ValidateAllowedEnterprises(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var allowed = IsEnterpriseAllowed(Enterprise);
            if (!allowed)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "InShedFeedingRuleType.InvalidEnterprise",
                                                String.Format("The enterprise {0} is is not allowed to be associated with the stock management rule {1}", Enterprise, this));
            }
        }

        public virtual IEnumerable<MonthEnum> GetMonthsUsed()
        {
            return new List<MonthEnum>();
        }

        [ValidationRequired]
        public virtual void ValidateUsageWhenAnimalOffFarm(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var enterprise = scenario.Resources.ListOfEnterprises.SingleOrDefault(d => d.ID == EnterpriseID);
            if (enterprise == null)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "StructureStockManagementRuleType.MissingEnterprise",
                    String.Format("The enterprise supplied [{0}] for this stock management rule is missing from the schema", EnterpriseID));
                return;
            }
            var months = GetMonthsUsed();
            var monthsOffFarm = new List<MonthEnum>();
            var monthsOver100Allocated = new List<MonthEnum>();
            var monthsOver24Hours =  new List<MonthEnum>();
            var enterpriseName = enterprise.Name;
            if (string.IsNullOrEmpty(enterpriseName))
            {
                enterpriseName = enterprise.ToString();
            }
            foreach (var monthEnum in months)
            {
                if(!enterprise.IsAnimalOnFarmOnMonth(scenario, monthEnum))
                {
                    monthsOffFarm.Add(monthEnum);
                }
                else
                {
                    var enterpriseAllocation = EnterpriseAllocationHelper.CalculateAllocationOnMonth(
                                                        scenario, enterprise, monthEnum);
                    var total = enterpriseAllocation.WinteringPadProportion + enterpriseAllocation.FeedPadProportion + enterpriseAllocation.WinterGrazingOffProportion;
                    if (total > 100)
                    {
                        monthsOver100Allocated.Add(monthEnum);                                            
                    }
                    else if (enterpriseAllocation.WinteringPadProportion*enterpriseAllocation.HoursOnWinteringPad 
                        + enterpriseAllocation.WinterGrazingOffProportion * 24 
                        + enterpriseAllocation.FeedPadProportion* enterpriseAllocation.HoursOnFeedpad
                        + enterpriseAllocation.StandOffPadProportion*enterpriseAllocation.HoursOnStandOffPad > 2400)
                    {
                        monthsOver24Hours.Add(monthEnum);                        
                    }
                }
            }
            if (monthsOffFarm.Any())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "StructureStockManagementRuleType.AnimalsOnFarm",
                    String.Format("The enterprise on the {0} is not present on the farm during the {1} {2}. Check stock numbers or structure management options.", 
                                    Structure.Name, 
                                    StringHelper.Pluralize("month", monthsOffFarm.Count),
                                    StringHelper.GetNameListString(monthsOffFarm.Select(d=>d.ToString()))), ErrorTypeEnum.Warning);
            }
            if (monthsOver100Allocated.Any())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "StructureStockManagementRuleType.AnimalPercentageAllocationTooHigh",
                    String.Format("The percentage of enterprise {0} off the pasture and on feed pad, wintering pad/animal shelter or grazed off is greater than 100% during the {1} {2}. Check stock numbers or structure management options", 
                                    enterpriseName,
                                    StringHelper.Pluralize("month", monthsOver100Allocated.Count),
                                    StringHelper.GetNameListString(monthsOver100Allocated.Select(d=>d.ToString()))), ErrorTypeEnum.Warning);
            }
            if (monthsOver24Hours.Any())
            {
                     SchemaValidationHelper.AddError(errorHandler, errorKeys, "StructureStockManagementRuleType.AnimalTimeAllocationTooHigh",
                    String.Format("The proportion of enterprise {0} off the pasture for each management system (feed pad, wintering pad/animal shelter, standoff pad and grazing off) is estimated as percentage of animals times the number of hours. This has exceeded the maximum value of 100% of animals * 24 hours per day during the {1} {2}. Check stock numbers or structure management options", 
                                    enterpriseName,
                                    StringHelper.Pluralize("month", monthsOver24Hours.Count),
                                    StringHelper.GetNameListString(monthsOver24Hours.Select(d=>d.ToString()))), ErrorTypeEnum.Warning);
            }
        }

        protected bool HasSupplementaryFeedAllocated(OverseerAnalysisTypeScenario scenario, DefoliationFateEnum fate)
        {
            var feedOnStructures = scenario.Management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.StructureID == StructureID);
            if (!feedOnStructures.Any())
            {
                var ruleMonths = scenario.Management.ListOfOtherManagementRules.OfType<CropRotationManagementRuleType>();
                foreach (var rule in ruleMonths)
                {
                    var list = rule.ListOfCropDetailMonths;
                    if (list.Exists(p => p.CropDefoliationGrazing.DefoliationFate == fate))
                    {
                        return true;
                    }
                }
                return false;
            }
            return true;
        }

    }

}
