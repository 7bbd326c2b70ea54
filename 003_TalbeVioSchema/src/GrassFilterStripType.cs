namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GrassFilterStripType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RiparianStripFeatureType))]
    public class BaseRiparianStripFeatureType : SubBlockFeatureType {
        private bool conditionByPassField;
        
        private bool conditionByPassFieldSpecified;
        
        private RiparianRunoffEnum runoffChannelsField;
        
        private bool runoffChannelsFieldSpecified;
        
        private int pathLengthField;
        
        private int valleyWidthField;
        
        private bool valleyWidthFieldSpecified;
        
        private int stripLengthField;
        
        private int stripAgeField;
        
        private EntryConditionEnum entryConditionField;
        
        private bool entryConditionFieldSpecified;
        
        private RiparianDryChannelsEnum dryChannelsField;
        
        private bool dryChannelsFieldSpecified;
        
        private double surfaceDrainField;
        
        private bool surfaceDrainFieldSpecified;
        
        private double runoffPassField;
        
        private bool runoffPassFieldSpecified;
        
        private double lengthPondField;
        
        private bool lengthPondFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ConditionByPass {
            get {
                return this.conditionByPassField;
            }
            set {
                this.conditionByPassField = value;
                this.conditionByPassFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ConditionByPassSpecified {
            get {
                return this.conditionByPassFieldSpecified;
            }
            set {
                this.conditionByPassFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RiparianRunoffEnum RunoffChannels {
            get {
                return this.runoffChannelsField;
            }
            set {
                this.runoffChannelsField = value;
                this.runoffChannelsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RunoffChannelsSpecified {
            get {
                return this.runoffChannelsFieldSpecified;
            }
            set {
                this.runoffChannelsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PathLength {
            get {
                return this.pathLengthField;
            }
            set {
                this.pathLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ValleyWidth {
            get {
                return this.valleyWidthField;
            }
            set {
                this.valleyWidthField = value;
                this.valleyWidthFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValleyWidthSpecified {
            get {
                return this.valleyWidthFieldSpecified;
            }
            set {
                this.valleyWidthFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StripLength {
            get {
                return this.stripLengthField;
            }
            set {
                this.stripLengthField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int StripAge {
            get {
                return this.stripAgeField;
            }
            set {
                this.stripAgeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public EntryConditionEnum EntryCondition {
            get {
                return this.entryConditionField;
            }
            set {
                this.entryConditionField = value;
                this.entryConditionFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EntryConditionSpecified {
            get {
                return this.entryConditionFieldSpecified;
            }
            set {
                this.entryConditionFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RiparianDryChannelsEnum DryChannels {
            get {
                return this.dryChannelsField;
            }
            set {
                this.dryChannelsField = value;
                this.dryChannelsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DryChannelsSpecified {
            get {
                return this.dryChannelsFieldSpecified;
            }
            set {
                this.dryChannelsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double SurfaceDrainagePercentage {
            get {
                return this.surfaceDrainField;
            }
            set {
                this.surfaceDrainField = value;
                this.surfaceDrainFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SurfaceDrainagePercentageSpecified {
            get {
                return this.surfaceDrainFieldSpecified;
            }
            set {
                this.surfaceDrainFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double RunoffPassPercentage {
            get {
                return this.runoffPassField;
            }
            set {
                this.runoffPassField = value;
                this.runoffPassFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RunoffPassPercentageSpecified {
            get {
                return this.runoffPassFieldSpecified;
            }
            set {
                this.runoffPassFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double PondWaterUpslopePercentage {
            get {
                return this.lengthPondField;
            }
            set {
                this.lengthPondField = value;
                this.lengthPondFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PondWaterUpslopePercentageSpecified {
            get {
                return this.lengthPondFieldSpecified;
            }
            set {
                this.lengthPondFieldSpecified = value;
            }
        }

        public virtual string GetFriendlyName()
        {
            return Name;
        }

        public virtual bool HasValues()
        {
            return Area_ha > 0 ||
                   ConditionByPass ||
                   DryChannels != RiparianDryChannelsEnum.Notused ||
                   EntryConditionSpecified ||
                   PathLength > 0 ||
                   PondWaterUpslopePercentage > 0 ||
                   RunoffChannels != RiparianRunoffEnum.Undefined ||
                   RunoffPassPercentage > 0 ||
                   StripAge >  0 ||
                   StripLength > 0 ||
                   SurfaceDrainagePercentage > 0 ||
                   ValleyWidth > 0;
        }

        [ValidationRequired()]
        public virtual void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (HasValues())
            {
                ValidateAreas(errorHandler, errorKeys);
                ValidateCondition(errorHandler, errorKeys);
                ValidateSurfaceFlow(errorHandler, errorKeys);
                ValidatePondUpslopeRunOff(errorHandler, errorKeys);
                ValidateRunOff(errorHandler, errorKeys);
            }
        }

        public virtual void ValidateCondition(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (StripAge <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.StripAge", "The age of the grass filter strip is required");
            }

            if (!EntryConditionSpecified)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.EntryCondition", "The entry condition of the grass filter strip is required");
            }   
        }

        public void ValidateSurfaceFlow(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (SurfaceDrainagePercentage <= 0 &&
                ValleyWidth <= 0
                )
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.SurfaceFlow", "Either Percentage of surface flow that drains through grass filter strip, or the width of valley (m) is required");
            }
        }

        public void ValidateRunOff(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (RunoffPassPercentage <= 0 &&
                RunoffChannels  == RiparianRunoffEnum.Undefined &&
                DryChannels == RiparianDryChannelsEnum.Notused &&
                !ConditionByPass
                )
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.RunOff", "Enter percentage of runoff that is intercepted by the strip or runoff that is not in channels.  Alternatively estimate the amount of runoff carried by channels during a runoff event, or the prescence of channels");
            }
            else
            {
                if (RunoffPassPercentage > 100)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.RunOffPercentage", "The percentage of runoff that is intercepted by the strip must be less than 100%");
                }    
            }  
        }

        public void ValidatePondUpslopeRunOff(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (PondWaterUpslopePercentage <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.SlopeRunOff", "The percentage of length of riparian strip that ponds water is required");
            }
        }

        public void ValidateAreas(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (Area_ha <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.CatchmentArea", "Enter a catchment area (ha) for the grass filter strip");
            }

            if (StripLength <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.StripLength", "Enter the length of the strip (m)");
            }

            if (PathLength <= 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "Riparian.StripWidth", "Enter the width of the strip (m)");
            }
        }
    }

	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
	[System.SerializableAttribute()]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class GrassFilterStripType : BaseRiparianStripFeatureType {

        public override string GetFriendlyName()
        {
            string name = base.GetFriendlyName();

            if (string.IsNullOrWhiteSpace(name)) return "Grass filter";

            return name; 
        }      
	}
}
