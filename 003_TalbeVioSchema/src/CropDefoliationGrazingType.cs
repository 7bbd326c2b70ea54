namespace TalbeVio.Schema
{
    using System.Linq;
    using System.Xml.Serialization;
    using System.CodeDom.Compiler;
    

    [GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CropDefoliationGrazingType : AnimalGrazingType {

        private DefoliationMethodEnum defoliationMethodField;

        private bool defoliationMethodFieldSpecified;

        private DefoliationFateEnum defoliationFateField;

        private bool defoliationFateFieldSpecified;

        private bool finalHarvestField;

        private bool finalHarvestFieldSpecified;

        private int hoursCropGrazedField;

        private bool hoursCropGrazedFieldSpecified;

        private bool cropStoredPriorFeedingField;

        [XmlAttributeAttribute()]
        public int HoursCropGrazed {
            get {
                return this.hoursCropGrazedField;
            }
            set {
                this.hoursCropGrazedField = value;
                this.hoursCropGrazedFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool HoursCropGrazedSpecified {
            get {
                return this.hoursCropGrazedFieldSpecified;
            }
            set {
                this.hoursCropGrazedFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public TalbeVio.Schema.DefoliationMethodEnum DefoliationMethod {
            get {
                return this.defoliationMethodField;
            }
            set {
                this.defoliationMethodField = value;
                this.defoliationMethodFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool DefoliationMethodSpecified {
            get {
                return this.defoliationMethodFieldSpecified;
            }
            set {
                this.defoliationMethodFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public TalbeVio.Schema.DefoliationFateEnum DefoliationFate {
            get {
                return this.defoliationFateField;
            }
            set {
                this.defoliationFateField = value;
                this.defoliationFateFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool DefoliationFateSpecified {
            get {
                return this.defoliationFateFieldSpecified;
            }
            set {
                this.defoliationFateFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool FinalHarvest {
            get {
                return this.finalHarvestField;
            }
            set {
                this.finalHarvestField = value;
                this.finalHarvestFieldSpecified = true;
            }
        }


        [XmlIgnoreAttribute()]
        public bool FinalHarvestSpecified {
            get {
                return this.finalHarvestFieldSpecified;
            }
            set {
                this.finalHarvestFieldSpecified = value;
            }
        }

        [XmlAttributeAttribute()]
        public bool StoredPriorFeeding {
            get {
                return this.cropStoredPriorFeedingField;
            }
            set {
                this.cropStoredPriorFeedingField = value;
            }
        }

        public override bool HasData() {
            return base.HasData() || DefoliationFate != DefoliationFateEnum.Undefined ||
                DefoliationMethod != DefoliationMethodEnum.Undefined || FinalHarvest || HoursCropGrazed > default(int);
        }

        [ValidationRequired()]
        public override void ValidateGrazing(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (DefoliationMethod == DefoliationMethodEnum.CutandCarry)
            {
                ValidateCutAndCarryDefoliation(scenario, errorHandler, errorKeys);
                return;
            }
            if (DefoliationMethod == DefoliationMethodEnum.Grazedinsitu)
            {
                if (HoursCropGrazed < 0 || HoursCropGrazed > 20)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.RestrictedGrazing",
                                                    "Hours crop grazed must be less than or equal to 20 hours");
                }
                base.ValidateGrazing(scenario, errorHandler, errorKeys);
            }
        }

        private void ValidateCutAndCarryDefoliation(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var enterpriseTotal = ListOfCropGrazedByEnterprises.Sum(p => p.GrazedPercentage);

            if (!DefoliationFateSpecified || DefoliationFate == DefoliationFateEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.DefoliationFate",
                                                "Destination fate is required on Crop block that are defoliated using the Cut and Carry method");
            }
            else
            {
                if (DefoliationFate == DefoliationFateEnum.Exported)
                {
                    if (ListOfCropGrazedByEnterprises.Sum(p => p.GrazedPercentage) > 0)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.CropExported",
                                                        "Enterprises cannot be grazing on a Crop block when the crop is being exported");
                    }
                }
                else
                {
                    if (DefoliationFate == DefoliationFateEnum.Feedpad)
                    {
                        ValidateEnterpriseOnStructure<FeedPadRuleType>(scenario, errorHandler, errorKeys);
                    }
                    else
                        if (DefoliationFate == DefoliationFateEnum.Inshed)
                        {
                            ValidateEnterpriseOnStructure<InShedFeedingRuleType>(scenario, errorHandler, errorKeys);
                        }
                        else
                            if (DefoliationFate == DefoliationFateEnum.Winteringpadbarn)
                            {
                                ValidateEnterpriseOnStructure<WinteringPadRuleType>(scenario, errorHandler, errorKeys);
                            }
                            else
                                if (DefoliationFate == DefoliationFateEnum.Onpastoralblocks)
                                {
                                    var enterprisesOnPastoralBlocks =
                                        scenario.Resources.ListOfBlocks.OfType<PastoralBlockType>().SelectMany(d => d.ListOfAnimalTypes);

                                    foreach (var consumingEnterprise in ListOfCropGrazedByEnterprises.Where(d => d.GrazedPercentage > 0))
                                    {
                                        if (!enterprisesOnPastoralBlocks.Any(d => d.EnterpriseID == consumingEnterprise.EnterpriseID))
                                        {
                                            SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.ConsumingEnterprisePastoral[" + consumingEnterprise.EnterpriseID + "]",
                                                                            "The enterprise [" + consumingEnterprise.EnterpriseID +
                                                                            "] does not graze pastoral blocks so cannot be fed defoliated crop destined for pastoral blocks");
                                        }
                                    }
                                }

                    if (enterpriseTotal != 100)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.PastureConsumed", "The percentage of crop eaten must equal 100% across all enterprises");
                    }
                }
            }
        }

        private void ValidateEnterpriseOnStructure<TStructure>(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) where TStructure : StructureStockManagementRuleType
        {
            var enterprisesOnFeedPad = ListOfCropGrazedByEnterprises.Where(d => d.GrazedPercentage > 0);

            foreach (var enterprise in enterprisesOnFeedPad)
            {
                var structureRulesBasedOnStructure = scenario.Management.ListOfStockManagementRules.OfType<TStructure>();

                if (!structureRulesBasedOnStructure.Any(d => d.EnterpriseID == enterprise.EnterpriseID))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "CropDefoliationGrazingType.ConsumingEnterpriseStructure[" + enterprise.EnterpriseID + "]",
                                                    "The enterprise [" + enterprise.EnterpriseID + "] does not use the structure so cannot be fed defoliated crop");
                }
            }
        }
    }
}
