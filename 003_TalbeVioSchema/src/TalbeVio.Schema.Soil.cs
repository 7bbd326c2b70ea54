namespace TalbeVio.Schema {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [ValidationRequired]
    public class SoilDrainageType {
        
        private DrainageClassEnum profileDrainageClassField;
        
        private bool profileDrainageClassFieldSpecified;
        
        private bool waterTablePresentField;
        
        private bool waterTablePresentFieldSpecified;
        
        private HydrophobicityEnum hydrophobicConditionField;
        
        private bool hydrophobicConditionFieldSpecified;
        
        private DrainageMethodEnum drainageMethodField;
        
        private bool drainageMethodFieldSpecified;
        
        private int propDrainedField;
        
        private bool propDrainedFieldSpecified;
        
        private PugOccurenceEnum pugOccurenceField;
        
        private bool pugOccurenceFieldSpecified;
        
        private DepthLayersEnum depthToDrainField;
        
        private bool depthToDrainFieldSpecified;
        
        private int drainSpaceField;
        
        private bool drainSpaceFieldSpecified;
        
        private double artificialWetlandAreaField;
        
        private bool artificialWetlandAreaFieldSpecified;
        
        private ArtificialWetlandConditionEnum artificialWetlandConditionField;
    
        private bool artificialWetlandConditionFieldSpecified;
        
        [ValidationRequired]
        public void ValidateMoleTileSystem(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (DrainageMethod == DrainageMethodEnum.Moletilesystem)
            {
                ValidateProportionDrained(errorHandler, errorKeys);
            }
        }

        [ValidationRequired]
        public void ValidateAreaExists(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (DrainageMethod != DrainageMethodEnum.Moletilesystem)
            {
                if (ArtificialWetlandArea > 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.ArtificialWetlandArea",
                                                    "Only mole/tile drained blocks can have artificial wetlands");
                }
            }
        }

        [ValidationRequired]
        public void ValidateOtherDrainage(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (DrainageMethod == DrainageMethodEnum.Other)
            {
                ValidateProportionDrained(errorHandler, errorKeys);

                if (DrainSpace > 0)
                {
                    if (DepthToDrain == DepthLayersEnum.Undefined)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.DrainageDepth",
                                                        "Depth is required if spacing is specified for drainage placements");
                    }
                }
                else if (DrainSpace == 0 && DepthToDrain != DepthLayersEnum.Undefined)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.DrainageSpace",
                                                    "Spacing is required if depth is specified for drainage placements");
                }
            }
        }

        [ValidationRequired]
        public void ValidateArtificialWetland(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (ArtificialWetlandArea > 0
                && ArtificialWetlandCondition == ArtificialWetlandConditionEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.WetlandCondition",
                                "Wetland condition must be selected when specifying the area covered");
            }
            else if (ArtificialWetlandArea <= 0
                     && ArtificialWetlandCondition != ArtificialWetlandConditionEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.WetlandArea",
                                                "Wetland area must be selected when specifying the area covered");
            }
        }

        public void ValidatePugOccurance(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (!PugOccurenceSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilDrainageType.PugOccurance",
                                "Pug occurance must be specified");
            }
        }

        private void ValidateProportionDrained(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (PropDrained <= 0 || PropDrained > 100)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                "SoilDrainageType.ProportionDrained",
                                                "The proportion of drainage must be between 0 and 100%");
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DrainageClassEnum ProfileDrainageClass {
            get {
                return this.profileDrainageClassField;
            }
            set {
                this.profileDrainageClassField = value;
                this.profileDrainageClassFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProfileDrainageClassSpecified {
            get {
                return this.profileDrainageClassFieldSpecified;
            }
            set {
                this.profileDrainageClassFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool WaterTablePresent {
            get {
                return this.waterTablePresentField;
            }
            set {
                this.waterTablePresentField = value;
                this.waterTablePresentFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WaterTablePresentSpecified {
            get {
                return this.waterTablePresentFieldSpecified;
            }
            set {
                this.waterTablePresentFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HydrophobicityEnum HydrophobicCondition {
            get {
                return this.hydrophobicConditionField;
            }
            set {
                this.hydrophobicConditionField = value;
                this.hydrophobicConditionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HydrophobicConditionSpecified {
            get {
                return this.hydrophobicConditionFieldSpecified;
            }
            set {
                this.hydrophobicConditionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DrainageMethodEnum DrainageMethod {
            get {
                return this.drainageMethodField;
            }
            set {
                this.drainageMethodField = value;
                this.drainageMethodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrainageMethodSpecified {
            get {
                return this.drainageMethodFieldSpecified;
            }
            set {
                this.drainageMethodFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PropDrained {
            get {
                return this.propDrainedField;
            }
            set {
                this.propDrainedField = value;
                this.propDrainedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PropDrainedSpecified {
            get {
                return this.propDrainedFieldSpecified;
            }
            set {
                this.propDrainedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PugOccurenceEnum PugOccurence {
            get {
                return this.pugOccurenceField;
            }
            set {
                this.pugOccurenceField = value;
                this.pugOccurenceFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PugOccurenceSpecified {
            get {
                return this.pugOccurenceFieldSpecified;
            }
            set {
                this.pugOccurenceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DepthLayersEnum DepthToDrain {
            get {
                return this.depthToDrainField;
            }
            set {
                this.depthToDrainField = value;
                this.depthToDrainFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DepthToDrainSpecified {
            get {
                return this.depthToDrainFieldSpecified;
            }
            set {
                this.depthToDrainFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DrainSpace {
            get {
                return this.drainSpaceField;
            }
            set {
                this.drainSpaceField = value;
                this.drainSpaceFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DrainSpaceSpecified {
            get {
                return this.drainSpaceFieldSpecified;
            }
            set {
                this.drainSpaceFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ArtificialWetlandArea {
            get {
                return this.artificialWetlandAreaField;
            }
            set {
                this.artificialWetlandAreaField = value;
                this.artificialWetlandAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArtificialWetlandAreaSpecified {
            get {
                return this.artificialWetlandAreaFieldSpecified;
            }
            set {
                this.artificialWetlandAreaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ArtificialWetlandConditionEnum ArtificialWetlandCondition {
            get {
                return this.artificialWetlandConditionField;
            }
            set {
                this.artificialWetlandConditionField = value;
                this.artificialWetlandConditionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ArtificialWetlandConditionSpecified {
            get {
                return this.artificialWetlandConditionFieldSpecified;
            }
            set {
                this.artificialWetlandConditionFieldSpecified = value;
            }
        }
    }
}
