using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace TalbeVio.Schema
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class PastureType {
        
        private AdvPastureQualityType advPastureQualityField;
        
        private PastureTypeEnum pastureCategoryField;
        
        private bool pastureCategoryFieldSpecified;
        
        private CloverLevelsEnum cloverLevelsField;
        
        private bool cloverLevelsFieldSpecified;
        
        private double pastureUtilisationPercentField;
        
        private bool pastureUtilisationPercentFieldSpecified;

        private double nitrogenConcentrationField;

        private bool nitrogenConcentrationFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double NitrogenConcentrationPercentage {
            get {
                return this.nitrogenConcentrationField;
            }
            set {
                this.nitrogenConcentrationField = value;
                this.nitrogenConcentrationFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NitrogenConcentrationPercentageSpecified {
            get {
                return this.nitrogenConcentrationFieldSpecified;
            }
            set {
                this.nitrogenConcentrationFieldSpecified = value;
            }
        }

        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdvPastureQualityType AdvPastureQuality {
            get {
                if (this.advPastureQualityField == null)
                {
                    this.advPastureQualityField = new AdvPastureQualityType();
                }
                return this.advPastureQualityField;
            }
            set {
                this.advPastureQualityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PastureTypeEnum PastureCategory {
            get {
                return this.pastureCategoryField;
            }
            set {
                this.pastureCategoryField = value;
                this.pastureCategoryFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastureCategorySpecified {
            get {
                return this.pastureCategoryFieldSpecified;
            }
            set {
                this.pastureCategoryFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CloverLevelsEnum CloverLevels {
            get {
                return this.cloverLevelsField;
            }
            set {
                this.cloverLevelsField = value;
                this.cloverLevelsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CloverLevelsSpecified {
            get {
                return this.cloverLevelsFieldSpecified;
            }
            set {
                this.cloverLevelsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PastureUtilisationPercentage {
            get {
                return this.pastureUtilisationPercentField;
            }
            set {
                this.pastureUtilisationPercentField = value;
                this.pastureUtilisationPercentFieldSpecified = true;
            }
        }
        
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastureUtilisationPercentageSpecified {
            get {
                return this.pastureUtilisationPercentFieldSpecified;
            }
            set {
                this.pastureUtilisationPercentFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.PastureCategory == PastureTypeEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastureType.Pasture", string.Format("Pasture type is required on Pastoral blocks"));
            }

        }

        [ValidationRequired]
        public void ValidateQuality(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            int numMeasured = this.AdvPastureQuality.ListOfMonths.Count();
            if (numMeasured > 0)
            {
                if (numMeasured == 12)
                {
                    foreach (PastureQualMonthType m in this.AdvPastureQuality.ListOfMonths)
                    {
                        if (m.Digestibility < 40)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("Digestibility[{0}]", (int)m.Month), string.Format("Digestability for {0} must be 40% or higher.", m.Month.ToString()));
                        }
                        else if (m.Digestibility > 100)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("Digestibility[{0}]", (int)m.Month), string.Format("Digestability for {0} must be 100% or less.", m.Month.ToString()));
                        }

                        if (m.ME < 5.8)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("Metabolic[{0}]", (int)m.Month), string.Format("ME for {0} must be greater than 5.8 MJ ME/kg DM.", m.Month.ToString()));
                        }
                        else if (m.ME > 14.8)
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("Metabolic[{0}]", (int)m.Month), string.Format("ME for {0} must be less than or equal to 14.8 MJ ME/kg DM.", m.Month.ToString()));
                        }
                    }
                }
                else
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "PartialMetabolic", string.Format("Digestibility is required for all months January - December and must be between 40 and 100%."));
                }

            }
        }
        [ValidationRequired]
        public void ValidateNitrogenConcentration(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.NitrogenConcentrationPercentage > 0)
            {
                // Norm is between 2.5 and 5.0%
                if (this.NitrogenConcentrationPercentage < 2.5 || this.NitrogenConcentrationPercentage > 5)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "PastureType.NitrogenConcentration", string.Format("Average annual pasture Nitrogen concentrations should be between 2.5% and 5% inclusive"));
                }
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class AdvPastureQualityType {
        
        private System.Collections.Generic.List<PastureQualMonthType> listOfMonthsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("PastureQuality", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<PastureQualMonthType> ListOfMonths {
            get {
                if (this.listOfMonthsField == null)
                {
                    this.listOfMonthsField = new System.Collections.Generic.List<PastureQualMonthType>();
                }
                return this.listOfMonthsField;
            }
            set {
                this.listOfMonthsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class PastureQualMonthType {
        
        private MonthEnum monthField;
        
        private bool monthFieldSpecified;

        private double meField;

        private bool meFieldSpecified;

        private double digestibilityField;

        private bool digestibilityFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
                this.monthFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MonthSpecified {
            get {
                return this.monthFieldSpecified;
            }
            set {
                this.monthFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ME {
            get {
                return this.meField;
            }
            set {
                this.meField = value;
                this.meFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MESpecified {
            get {
                return this.meFieldSpecified;
            }
            set {
                this.meFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Digestibility {
            get {
                return this.digestibilityField;
            }
            set {
                this.digestibilityField = value;
                this.digestibilityFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DigestibilitySpecified {
            get {
                return this.digestibilityFieldSpecified;
            }
            set {
                this.digestibilityFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyOnBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefOnBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerOnBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyGoatOnBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepOnBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyReplacementOnBlockType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class AnimalOnBlockType {
        
        private double percenBlockPastureProdField;
        
        private bool percenBlockPastureProdFieldSpecified;

        private int enterpriseIDField;
        
        private bool enterpriseIDFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PercenBlockPastureProd {
            get {
                return this.percenBlockPastureProdField;
            }
            set {
                this.percenBlockPastureProdField = value;
                this.percenBlockPastureProdFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercenBlockPastureProdSpecified {
            get {
                return this.percenBlockPastureProdFieldSpecified;
            }
            set {
                this.percenBlockPastureProdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EnterpriseID {
            get {
                return this.enterpriseIDField;
            }
            set {
                this.enterpriseIDField = value;
                this.enterpriseIDFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnterpriseIDSpecified {
            get {
                return this.enterpriseIDFieldSpecified;
            }
            set {
                this.enterpriseIDFieldSpecified = value;
            }
        }

        /// <summary>
        /// This method is called to instantiate an instance of the appropriate *OnBlock contract file
        /// that represents the enterprise allocating pasture production on a block
        /// </summary>
        public static AnimalOnBlockType Create(LivestockEnterpriseType enterprise, double percentageOfPastureConsumed)
        {
            switch (enterprise.GetType().Name)
            {
                case "DairyEnterpriseType":
                    return new DairyOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "DairyReplacementEnterpriseType":
                    return new DairyReplacementOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "BeefEnterpriseType":
                    return new BeefOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "DeerEnterpriseType":
                    return new DeerOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "SheepEnterpriseType":
                    return new SheepOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "OtherStockEnterpriseType":
                    return new AnimalOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                case "DairyGoatEnterpriseType":
                    return new DairyGoatOnBlockType { EnterpriseID = enterprise.ID, PercenBlockPastureProd = percentageOfPastureConsumed };
                default:
                    throw new NotSupportedException("The following animal type is not supported for block association [" +
                        enterprise.ToString() + "]");
            }
        }

        [ValidationRequired]
        public void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (scenario.IsProportionalGrazingRequiredOnBlocks()) { return; }
             
            if (PercenBlockPastureProd < 1 || PercenBlockPastureProd > 100)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "AnimalOnBlockType.PastureConsumed", "The percentage of pasture consumed must be greater than 0 and less than 100% for any enterprise grazing on blocks when grazing is not evenly proportioned");
            }
        }

        [ValidationRequired]
        public virtual void ValidateOnBlockFeatures(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) { }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyGoatOnBlockType : AnimalOnBlockType
    {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DeerOnBlockType : AnimalOnBlockType {
        
        private bool isFinishingField;
        
        private bool isFinishingFieldSpecified;
        
        private bool isPaceFencelineField;
        
        private bool isPaceFencelineFieldSpecified;
        
        private bool isWallowsField;
        
        private bool isWallowsFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsFinishing {
            get {
                return this.isFinishingField;
            }
            set {
                this.isFinishingField = value;
                this.isFinishingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsFinishingSpecified {
            get {
                return this.isFinishingFieldSpecified;
            }
            set {
                this.isFinishingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsPaceFenceline {
            get {
                return this.isPaceFencelineField;
            }
            set {
                this.isPaceFencelineField = value;
                this.isPaceFencelineFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsPaceFencelineSpecified {
            get {
                return this.isPaceFencelineFieldSpecified;
            }
            set {
                this.isPaceFencelineFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsWallows {
            get {
                return this.isWallowsField;
            }
            set {
                this.isWallowsField = value;
                this.isWallowsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsWallowsSpecified {
            get {
                return this.isWallowsFieldSpecified;
            }
            set {
                this.isWallowsFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SheepOnBlockType : AnimalOnBlockType {
        
        private bool isMerinoField;
        
        private bool isMerinoFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsMerino {
            get {
                return this.isMerinoField;
            }
            set {
                this.isMerinoField = value;
                this.isMerinoFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsMerinoSpecified {
            get {
                return this.isMerinoFieldSpecified;
            }
            set {
                this.isMerinoFieldSpecified = value;
            }
        }

        [ValidationRequired]
        public override void ValidateOnBlockFeatures(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (!scenario.HasMerinoMobs() && this.IsMerino)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SheepOnBlockType.MerinoOnBlock", string.Format("Merino production intensity for Sheep enterprise {0} on a block has been checked but there are no Merino mobs on the farm", this.EnterpriseID));
            }
        }

    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyReplacementOnBlockType : AnimalOnBlockType {
        
        private bool hasStreamAccessField;
        
        private bool hasStreamAccessFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasStreamAccess {
            get {
                return this.hasStreamAccessField;
            }
            set {
                this.hasStreamAccessField = value;
                this.hasStreamAccessFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasStreamAccessSpecified {
            get {
                return this.hasStreamAccessFieldSpecified;
            }
            set {
                this.hasStreamAccessFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class DairyOnBlockType : AnimalOnBlockType {
        
        private bool hasStreamAccessField;
        
        private bool hasStreamAccessFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasStreamAccess {
            get {
                return this.hasStreamAccessField;
            }
            set {
                this.hasStreamAccessField = value;
                this.hasStreamAccessFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasStreamAccessSpecified {
            get {
                return this.hasStreamAccessFieldSpecified;
            }
            set {
                this.hasStreamAccessFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class BeefOnBlockType : AnimalOnBlockType {
        
        private bool isFinishingField;
        
        private bool isFinishingFieldSpecified;
        
        private bool hasStreamAccessField;
        
        private bool hasStreamAccessFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsFinishing {
            get {
                return this.isFinishingField;
            }
            set {
                this.isFinishingField = value;
                this.isFinishingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsFinishingSpecified {
            get {
                return this.isFinishingFieldSpecified;
            }
            set {
                this.isFinishingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasStreamAccess {
            get {
                return this.hasStreamAccessField;
            }
            set {
                this.hasStreamAccessField = value;
                this.hasStreamAccessFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasStreamAccessSpecified {
            get {
                return this.hasStreamAccessFieldSpecified;
            }
            set {
                this.hasStreamAccessFieldSpecified = value;
            }
        }
    }
}
#pragma warning restore 1591
