namespace TalbeVio.Schema
{
    using System;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [XmlInclude(typeof (FodderCropBlockType))]
    [IgnoreOnValidation("Soil")]
    public class ArableCropBlockType : BlockType, IIrrigationConcentration
    {
        private bool animalgrazingField;

        private bool animalgrazingFieldSpecified;

        private IrrNutConcsType irrNutConcsField;

        private CropPriorGrazingType cropPriorGrazingField;

        private int cultivatedAreaPercenField;

        private bool cultivatedAreaPercenFieldSpecified;

        private int headlandAreaPercenField;

        private bool headlandAreaPercenFieldSpecified;

        private int otherAreaPercenField;

        private bool otherAreaPercenFieldSpecified;

        private MonthEnum finalMonthField;

        private int yearsInPastureField;

        private bool yearsInPastureFieldSpecified;

        private PreCropManagementEnum preCropField;

        private bool preCropFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool EnterpriseGrazing {
            get {
                return this.animalgrazingField;
            }
            set {
                this.animalgrazingField = value;
                this.animalgrazingFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EnterpriseGrazingSpecified {
            get {
                return this.animalgrazingFieldSpecified;
            }
            set {
                this.animalgrazingFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IrrNutConcsType IrrNutConcs {
            get {
                if (this.irrNutConcsField == null) {
                    this.irrNutConcsField = new IrrNutConcsType();
                }
                return this.irrNutConcsField;
            }
            set {
                this.irrNutConcsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CropPriorGrazingType CropPriorGrazing {
            get {
                if (this.cropPriorGrazingField == null) {
                    this.cropPriorGrazingField = new CropPriorGrazingType();
                }
                return this.cropPriorGrazingField;
            }
            set {
                this.cropPriorGrazingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int CultivatedAreaPercent {
            get {
                return this.cultivatedAreaPercenField;
            }
            set {
                this.cultivatedAreaPercenField = value;
                this.cultivatedAreaPercenFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CultivatedAreaPercentSpecified {
            get {
                return this.cultivatedAreaPercenFieldSpecified;
            }
            set {
                this.cultivatedAreaPercenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int HeadlandAreaPercent {
            get {
                return this.headlandAreaPercenField;
            }
            set {
                this.headlandAreaPercenField = value;
                this.headlandAreaPercenFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HeadlandAreaPercentSpecified {
            get {
                return this.headlandAreaPercenFieldSpecified;
            }
            set {
                this.headlandAreaPercenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int OtherAreaPercentage {
            get {
                return this.otherAreaPercenField;
            }
            set {
                this.otherAreaPercenField = value;
                this.otherAreaPercenFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OtherAreaPercentageSpecified {
            get {
                return this.otherAreaPercenFieldSpecified;
            }
            set {
                this.otherAreaPercenFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MonthEnum FinalMonth {
            get {
                return this.finalMonthField;
            }
            set {
                this.finalMonthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int YearsInPasture {
            get {
                return this.yearsInPastureField;
            }
            set {
                this.yearsInPastureField = value;
                this.yearsInPastureFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool YearsInPastureSpecified {
            get {
                return this.yearsInPastureFieldSpecified;
            }
            set {
                this.yearsInPastureFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PreCropManagementEnum PreCrop {
            get {
                return this.preCropField;
            }
            set {
                this.preCropField = value;
                this.preCropFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreCropSpecified {
            get {
                return this.preCropFieldSpecified;
            }
            set {
                this.preCropFieldSpecified = value;
            }
        }

        public int IndexOfAssessmentYear {
            get {
                return 0;
            }
        }
        /// <summary>
        /// Block's type.
        /// </summary>
        [XmlIgnore]
        public override BlockTypeEnum TypeOfBlock
        {
            get
            {
                return BlockTypeEnum.Cropping;
            }
        }

        public virtual int GetMaxNumberOfAssessmentYears()
        {
            return 2;
        }

        /// <summary>
        /// Defines if the block has any effluent.
        /// </summary>        
        public override bool IsEffluentMonthlyApplicationRequired()
        {
            return this.BlockEffluentApplication.IsLiquidEffluentApplied();
        }


        public override bool IsEFfluentMonthlyApplicationAllowed (OverseerAnalysisTypeScenario scenario)
        {
            return true;
        }


        /// <summary>
        /// Marks the block as grazed by the enterprise when supplement is fed on it.
        /// </summary>
        public override void ApplySupplementFedOn(OverseerAnalysisTypeScenario scenario)
        {
            this.EnterpriseGrazing = true;
        }

        /// <summary>
        /// Defines if the block has any animal grazing.        
        /// </summary>
        public override bool IsAnimalGrazing(OverseerAnalysisTypeScenario scenario)
        {
            var others = scenario.
                Management.
                ListOfOtherManagementRules.
                Where(record => record is CropRotationManagementRuleType).
                Select(record => record as CropRotationManagementRuleType);

            var currentLandUse = others
                .Where(p => p.BlockID == ID && p.YearIndex == IndexOfAssessmentYear);

            
            var isGrazingDuringPriorLandUse = this.PreCrop == PreCropManagementEnum.Pasture &&
                this.CropPriorGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks;


            foreach (CropRotationManagementRuleType rotation in currentLandUse)
            {
                foreach (var cropDetailMonth in rotation.ListOfCropDetailMonths)
                {
                    isGrazingDuringPriorLandUse = false;

                    if (this.IsFarmAnimalGrazing(cropDetailMonth))
                        return true;
                }
            }
            return isGrazingDuringPriorLandUse;

        }

        public bool IsAnimalOnBlockThisMonth(OverseerAnalysisTypeScenario scenario, MonthEnum month, int enterpriseId)
        {
            var others = scenario.
                Management.
                ListOfOtherManagementRules.
                Where(record => record is CropRotationManagementRuleType).
                Select(record => record as CropRotationManagementRuleType);

            var currentLandUse = others
                .Where(p => p.BlockID == ID && p.YearIndex == IndexOfAssessmentYear);

            foreach (var rotation in currentLandUse)
            {
                foreach (var cropDetailMonth in rotation.ListOfCropDetailMonths.Where(p => p.Month == month))
                {
                    if (this.IsFarmAnimalGrazing(cropDetailMonth))
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Is animal grazing supported for this block?
        /// </summary>
        public override bool IsAnimalGrazingSupported()
        {
            return true;
        }

        /// <summary>
        /// Is it possible this block can have a wetland as one of it's catchments?
        /// </summary>
        public override bool IsWetlandCatchmentAllowed()
        {
            return true;
        }

        public virtual bool IsFarmAnimalGrazingPasture(CropType crop)
        {
            return crop.AnimalGrazingPasture.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks && crop.Category == CropCategoriesEnum.Pasture;
        }

        public bool IsFarmAnimalDefoliating(CropDefoliationGrazingType cropDefoliationGrazing)
        {
            return IsFarmAnimalGrazedInSitu(cropDefoliationGrazing) || IsFarmAnimalCutAndCarry(cropDefoliationGrazing);
        }

        private bool IsFarmAnimalGrazing(CropDetailMonthType crop)
        {
            return IsFarmAnimalGrazingPasture(crop.Crop) || IsFarmAnimalDefoliating(crop.CropDefoliationGrazing);
        }

        private bool IsFarmAnimalGrazedInSitu(CropDefoliationGrazingType cropDefoliationGrazing)
        {
            return cropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.Grazedinsitu && cropDefoliationGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks;
        }

        private bool IsFarmAnimalCutAndCarry(CropDefoliationGrazingType cropDefoliationGrazing)
        {
            return cropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.CutandCarry && cropDefoliationGrazing.DefoliationFate != DefoliationFateEnum.Exported;
        }

        public override bool IsFarmAnimalRequired(OverseerAnalysisTypeScenario scenario)
        {
            return this.IsAnimalGrazing(scenario);
        }

        public override bool IsEffluentApplicationAllowed()
        {
            return true;
        }

        [ValidationRequired]
        public virtual void ValidatePriorLandUsageGrazing(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.CropPriorGrazing.AnimalSource == AnimalSourceEnum.Undefined && this.PreCrop == PreCropManagementEnum.Pasture)
            {
                var otherRules = scenario.Management.
                    ListOfOtherManagementRules.OfType<CropRotationManagementRuleType>().Where(d => d.BlockID == this.ID);


                var invalidRotation = otherRules.Where(d => d.YearIndex != this.IndexOfAssessmentYear && d.ListOfCropDetailMonths.Any(d1 => d1.ManagementOption == CropManagementEnum.Cultivation || d1.ManagementOption == CropManagementEnum.Cropsown)).IsEmpty();

                if (invalidRotation)
                {
                    var diPreview = otherRules.Where(p => p.YearIndex == this.IndexOfAssessmentYear).SingleOrDefault(p => p.ListOfCropDetailMonths.Exists(m => m.Month == this.FinalMonth.Next()));

                    bool pasturePreview;
                    if (diPreview == null)
                    {
                        pasturePreview = true;
                    }
                    else
                    {
                        var cropdetail = diPreview.ListOfCropDetailMonths.Single(p => p.Month == this.FinalMonth.Next());
                        if (cropdetail.ManagementOption == CropManagementEnum.Cultivation || cropdetail.ManagementOption == CropManagementEnum.Cropsown)
                        {
                            pasturePreview = false;
                        }
                        else
                        {
                            pasturePreview = true;
                        }
                    }

                    if (pasturePreview)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                            errorKeys,
                            string.Format("ArableCropBlockType.{0}.PriorGrazingAllYear", this.ID),
                            string.Format("When existing pasture extends into the current year, the animal grazing on this block must be set on the crop history for block {0} [{1}]", this.Name, this.ID),
                            ErrorTypeEnum.Warning);
                    }
                }
            }

        }

        [ValidationRequired]
        public virtual void ValidateAreasUnderCultivation(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            double sum = CultivatedAreaPercent + HeadlandAreaPercent + this.otherAreaPercenField;
            if (sum != 100d)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.Cultivation", "Area under cultivation, headlands and other areas must add up to 100 for the " + Name + " crop block");
            }

            if (OtherAreaPercentage > 20)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.OtherArea", "Percentage of other areas under cultivation must be less than or equal to 20% for the " + Name + " crop block");
            }

            if (HeadlandAreaPercent > 20)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.OtherArea", "Percentage of Headland areas under cultivation must be less than or equal to 20% for the " + Name + " crop block");
            }
        }

        [ValidationRequired]
        public virtual void ValidateSoil(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            SchemaValidationHelper.Validate(this.Soil.SoilDescription, scenario, errorHandler, errorKeys);
        }

        [ValidationRequired]
        public virtual void ValidateCropHistory(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.PreCrop == PreCropManagementEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.PreCrop", string.Format("Prior land usage cannot be undefined by Crop {0} block with ID {1}", this.Name, this.ID));
            }
        }

        [ValidationRequired]
        public virtual void ValidateFinalMonth(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.FinalMonth == MonthEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.FinalMonth", string.Format("Final month is required for Crop {0} block with ID {1}", this.Name, this.ID));
            }
        }

        [ValidationRequired]
        public override void ValidateLimeCapitalYears(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var limeFertApplicationList = scenario.Management.ListOfFertiliserApplicationManagementRules.
                Where(record => record.NutrientProduct is LimeType && record.BlockID == this.ID);

            var cropList = scenario.Management.ListOfOtherManagementRules.OfType<CropRotationManagementRuleType>().
                Where(d => d.BlockID == this.ID);

            foreach (var fertRule in limeFertApplicationList)
            {
                var lime = fertRule.NutrientProduct as LimeType;
                var cropRule = fertRule as FertiliserCropApplicationRuleType;

                if (lime.ForPreviousYear)
                {
                    if (!lime.IsDissolvedWithinYear && lime.LimeCapitalYears < 2)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                            errorKeys,
                            "ArableCropBlockType.PreviousYearLime",
                            string.Format("Minimum number of years for a crop previous lime application is 2 years for Crop {0} with ID {1}"
                            , this.Name,
                            this.ID));
                    }
                }
                else if (cropRule != null)
                {
                    var crop = cropList.SingleOrDefault(p => p.ID == cropRule.CropID);
                    if (crop != null && lime.LimeCapitalYears != crop.YearIndex)
                    {
                        SchemaValidationHelper.AddError(errorHandler,
                            errorKeys,
                            "ArableCropBlockType.LimeCapitalYears",
                            string.Format("For lime applied the minimal number of capital years should be {0} for Crop {1} with ID {2}",
                            crop.YearIndex,
                            this.Name,
                            this.ID));
                    }
                }
            }

            base.ValidateLimeCapitalYears(scenario, errorHandler, errorKeys);
        }

        [ValidationRequired]
        public virtual void ValidateCropSown(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            var rotations = scenario.Management.ListOfOtherManagementRules
                .OfType<CropRotationManagementRuleType>()
                .Where(d => d.BlockID == this.ID);

            if (this.PreCrop != PreCropManagementEnum.Firstyearofseedcrop
                && this.PreCrop != PreCropManagementEnum.Secondyearofseedcrop)
            {
                if (!rotations.Any(d => d.ListOfCropDetailMonths.Any(m => m.Crop.Category != CropCategoriesEnum.Undefined)))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "ArableCropBlockType.CropSown", 
                        string.Format("At least one crop must be sown in block {0} [{1}]", this.Name, this.ID),
                        ErrorTypeEnum.Warning);
                }
            }
        }
    }
}
