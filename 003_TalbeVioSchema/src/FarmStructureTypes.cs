namespace TalbeVio.Schema {
    using System.Linq;
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class FeedPadStructureType : StructureType {
        
        private ManureRemovalMethodEnum manureMethodField;
        
        private bool manureMethodFieldSpecified;
        
        private bool feedPadSolidSeparationField;
        
        private bool feedPadSolidSeparationFieldSpecified;
        
        private bool feedPadScrapToFDEField;
        
        private bool feedPadScrapToFDEFieldSpecified;
        
        private SolidDisposalMethodEnum feedPadSolidDisposalMethodField;
        
        private bool feedPadSolidDisposalMethodFieldSpecified;
        
        private StackStorageMethodEnum feedPadSolidStorageMethodField;
        
        private bool feedPadSolidStorageMethodFieldSpecified;
        
        private int feedPadTimeStorageField;
        
        private bool feedPadTimeStorageFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ManureRemovalMethodEnum ManureMethod {
            get {
                return this.manureMethodField;
            }
            set {
                this.manureMethodField = value;
                this.manureMethodFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManureMethodSpecified {
            get {
                return this.manureMethodFieldSpecified;
            }
            set {
                this.manureMethodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FeedPadSolidSeparation {
            get {
                return this.feedPadSolidSeparationField;
            }
            set {
                this.feedPadSolidSeparationField = value;
                this.feedPadSolidSeparationFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedPadSolidSeparationSpecified {
            get {
                return this.feedPadSolidSeparationFieldSpecified;
            }
            set {
                this.feedPadSolidSeparationFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool FeedPadScrapToFDE {
            get {
                return this.feedPadScrapToFDEField;
            }
            set {
                this.feedPadScrapToFDEField = value;
                this.feedPadScrapToFDEFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedPadScrapToFDESpecified {
            get {
                return this.feedPadScrapToFDEFieldSpecified;
            }
            set {
                this.feedPadScrapToFDEFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SolidDisposalMethodEnum FeedPadSolidDisposalMethod {
            get {
                return this.feedPadSolidDisposalMethodField;
            }
            set {
                this.feedPadSolidDisposalMethodField = value;
                this.feedPadSolidDisposalMethodFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedPadSolidDisposalMethodSpecified {
            get {
                return this.feedPadSolidDisposalMethodFieldSpecified;
            }
            set {
                this.feedPadSolidDisposalMethodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public StackStorageMethodEnum FeedPadSolidStorageMethod {
            get {
                return this.feedPadSolidStorageMethodField;
            }
            set {
                this.feedPadSolidStorageMethodField = value;
                this.feedPadSolidStorageMethodFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedPadSolidStorageMethodSpecified {
            get {
                return this.feedPadSolidStorageMethodFieldSpecified;
            }
            set {
                this.feedPadSolidStorageMethodFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int FeedPadTimeStorage {
            get {
                return this.feedPadTimeStorageField;
            }
            set {
                this.feedPadTimeStorageField = value;
                this.feedPadTimeStorageFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FeedPadTimeStorageSpecified {
            get {
                return this.feedPadTimeStorageFieldSpecified;
            }
            set {
                this.feedPadTimeStorageFieldSpecified = value;
            }
        }

        public override string ToString() {
            return "Feed pad";
        }

        public override System.Collections.Generic.IEnumerable<TalbeVio.Schema.LivestockEnterpriseType> GetPermittedEnterprises(OverseerAnalysisTypeScenario scenario) {
            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DairyEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DairyEnterpriseType);
        }

        #region Validation

        [ValidationRequired]
        public void ValidateFeedPadConstruction(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (ManureMethod == ManureRemovalMethodEnum.Undefined) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedPadStructureType.EffluentRemoval.Method", "You must specify a value for the manure removal method.");
            } else
                if ((ManureMethod == ManureRemovalMethodEnum.Scrapingnowater && FeedPadScrapToFDE == false) || (ManureMethod == ManureRemovalMethodEnum.Flushingwithwater && FeedPadSolidSeparation == true)) {
                    if (FeedPadSolidDisposalMethod == SolidDisposalMethodEnum.NotSet) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedPadStructureType.FeedPadSolidDisposal", "You must specify a value for the solid disposal method.");
                    } else
                        if (FeedPadSolidStorageMethod == StackStorageMethodEnum.NotSpecified) {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedPadStructureType.SolidDisposalStorageMethod", "You must specify a value for the solid disposal storage.");
                        } else
                        if ((FeedPadSolidStorageMethod != StackStorageMethodEnum.NoStorage) && FeedPadTimeStorage <= 0) {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedPadStructureType.FeedPadTimeStorage", "Solid storage time must be greater than 0.");
                        }
                }
        }

        #endregion
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class WinteringPadStructureType : StructureType {
        
        private WinPadConstructionEnum padConstructionField;
        
        private bool padConstructionFieldSpecified;
        
        private SolidDisposalMethodEnum solidDisposalField;
        
        private bool solidDisposalFieldSpecified;
        
        private int timeStorageField;
        
        private bool timeStorageFieldSpecified;
        
        private SolidDisposalMethodEnum pondslurryField;
        
        private bool pondslurryFieldSpecified;
        
        private bool addedFDEField;
        
        private bool addedFDEFieldSpecified;
        
        private StackStorageMethodEnum solidStorageField;
        
        private bool solidStorageFieldSpecified;
        
        private bool solidSeparationField;
        
        private bool solidSeparationFieldSpecified;
        
        private WinPadEffTreatEnum liquidTreatmentField;
        
        private bool liquidTreatmentFieldSpecified;
        
        private WinPadBunkerLiningEnum bunkerLiningField;
        
        private bool bunkerLiningFieldSpecified;
        
        private ManureRemovalMethodEnum unLinedCleaningField;
        
        private bool unLinedCleaningFieldSpecified;
        
        private bool scrapedStackField;
        
        private bool scrapedStackFieldSpecified;
        
        private int timeBunkerField;
        
        private bool timeBunkerFieldSpecified;
        
        private bool liquidDrainedField;
        
        private bool liquidDrainedFieldSpecified;
        
        private int timeApronField;
        
        private bool timeApronFieldSpecified;
        
        private ManureRemovalMethodEnum manureApronField;
        
        private bool manureApronFieldSpecified;
        
        private bool solidSepApronField;
        
        private bool solidSepApronFieldSpecified;
        
        private bool stackApronField;
        
        private bool stackApronFieldSpecified;
        
        private bool linedField;
        
        private bool linedFieldSpecified;
        
        private bool scrapedField;
        
        private bool scrapedFieldSpecified;
        
        private StandOffSurfaceEnum surfaceField;
        
        private bool surfaceFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WinPadConstructionEnum PadConstruction {
            get {
                return this.padConstructionField;
            }
            set {
                this.padConstructionField = value;
                this.padConstructionFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PadConstructionSpecified {
            get {
                return this.padConstructionFieldSpecified;
            }
            set {
                this.padConstructionFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SolidDisposalMethodEnum SolidDisposal {
            get {
                return this.solidDisposalField;
            }
            set {
                this.solidDisposalField = value;
                this.solidDisposalFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolidDisposalSpecified {
            get {
                return this.solidDisposalFieldSpecified;
            }
            set {
                this.solidDisposalFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeStorage {
            get {
                return this.timeStorageField;
            }
            set {
                this.timeStorageField = value;
                this.timeStorageFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeStorageSpecified {
            get {
                return this.timeStorageFieldSpecified;
            }
            set {
                this.timeStorageFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SolidDisposalMethodEnum Pondslurry {
            get {
                return this.pondslurryField;
            }
            set {
                this.pondslurryField = value;
                this.pondslurryFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PondslurrySpecified {
            get {
                return this.pondslurryFieldSpecified;
            }
            set {
                this.pondslurryFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool AddedFDE {
            get {
                return this.addedFDEField;
            }
            set {
                this.addedFDEField = value;
                this.addedFDEFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AddedFDESpecified {
            get {
                return this.addedFDEFieldSpecified;
            }
            set {
                this.addedFDEFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public StackStorageMethodEnum SolidStorage {
            get {
                return this.solidStorageField;
            }
            set {
                this.solidStorageField = value;
                this.solidStorageFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolidStorageSpecified {
            get {
                return this.solidStorageFieldSpecified;
            }
            set {
                this.solidStorageFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SolidSeparation {
            get {
                return this.solidSeparationField;
            }
            set {
                this.solidSeparationField = value;
                this.solidSeparationFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolidSeparationSpecified {
            get {
                return this.solidSeparationFieldSpecified;
            }
            set {
                this.solidSeparationFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WinPadEffTreatEnum LiquidTreatment {
            get {
                return this.liquidTreatmentField;
            }
            set {
                this.liquidTreatmentField = value;
                this.liquidTreatmentFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiquidTreatmentSpecified {
            get {
                return this.liquidTreatmentFieldSpecified;
            }
            set {
                this.liquidTreatmentFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public WinPadBunkerLiningEnum BunkerLining {
            get {
                return this.bunkerLiningField;
            }
            set {
                this.bunkerLiningField = value;
                this.bunkerLiningFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BunkerLiningSpecified {
            get {
                return this.bunkerLiningFieldSpecified;
            }
            set {
                this.bunkerLiningFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ManureRemovalMethodEnum UnLinedCleaning {
            get {
                return this.unLinedCleaningField;
            }
            set {
                this.unLinedCleaningField = value;
                this.unLinedCleaningFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnLinedCleaningSpecified {
            get {
                return this.unLinedCleaningFieldSpecified;
            }
            set {
                this.unLinedCleaningFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ScrapedStack {
            get {
                return this.scrapedStackField;
            }
            set {
                this.scrapedStackField = value;
                this.scrapedStackFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScrapedStackSpecified {
            get {
                return this.scrapedStackFieldSpecified;
            }
            set {
                this.scrapedStackFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeBunker {
            get {
                return this.timeBunkerField;
            }
            set {
                this.timeBunkerField = value;
                this.timeBunkerFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeBunkerSpecified {
            get {
                return this.timeBunkerFieldSpecified;
            }
            set {
                this.timeBunkerFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool LiquidDrained {
            get {
                return this.liquidDrainedField;
            }
            set {
                this.liquidDrainedField = value;
                this.liquidDrainedFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LiquidDrainedSpecified {
            get {
                return this.liquidDrainedFieldSpecified;
            }
            set {
                this.liquidDrainedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int TimeApron {
            get {
                return this.timeApronField;
            }
            set {
                this.timeApronField = value;
                this.timeApronFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TimeApronSpecified {
            get {
                return this.timeApronFieldSpecified;
            }
            set {
                this.timeApronFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ManureRemovalMethodEnum ManureApron {
            get {
                return this.manureApronField;
            }
            set {
                this.manureApronField = value;
                this.manureApronFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ManureApronSpecified {
            get {
                return this.manureApronFieldSpecified;
            }
            set {
                this.manureApronFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool SolidSepApron {
            get {
                return this.solidSepApronField;
            }
            set {
                this.solidSepApronField = value;
                this.solidSepApronFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SolidSepApronSpecified {
            get {
                return this.solidSepApronFieldSpecified;
            }
            set {
                this.solidSepApronFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool StackApron {
            get {
                return this.stackApronField;
            }
            set {
                this.stackApronField = value;
                this.stackApronFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StackApronSpecified {
            get {
                return this.stackApronFieldSpecified;
            }
            set {
                this.stackApronFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Lined {
            get {
                return this.linedField;
            }
            set {
                this.linedField = value;
                this.linedFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LinedSpecified {
            get {
                return this.linedFieldSpecified;
            }
            set {
                this.linedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Scraped {
            get {
                return this.scrapedField;
            }
            set {
                this.scrapedField = value;
                this.scrapedFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ScrapedSpecified {
            get {
                return this.scrapedFieldSpecified;
            }
            set {
                this.scrapedFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public StandOffSurfaceEnum Surface {
            get {
                return this.surfaceField;
            }
            set {
                this.surfaceField = value;
                this.surfaceFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SurfaceSpecified {
            get {
                return this.surfaceFieldSpecified;
            }
            set {
                this.surfaceFieldSpecified = value;
            }
        }

        public override string ToString() {
            return "Wintering pad, animal shelter or housing";
        }

        #region StructureType Members

        public override System.Collections.Generic.IEnumerable<TalbeVio.Schema.LivestockEnterpriseType> GetPermittedEnterprises(OverseerAnalysisTypeScenario scenario) {
            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DairyEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DairyEnterpriseType);

            if (scenario.Resources.ListOfEnterprises.Exists(p => p is BeefEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is BeefEnterpriseType);

            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DeerEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DeerEnterpriseType);

            if (scenario.Resources.ListOfEnterprises.Exists(p => p is DairyGoatEnterpriseType))
                yield return scenario.Resources.ListOfEnterprises.First(p => p is DairyGoatEnterpriseType);
        }

        #endregion

        public bool IsLiquidFromWPSpreadOnBlocks() {
            return LiquidTreatment == WinPadEffTreatEnum.Sprayfromsump
                || LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayinginfrequently
                || LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayregularly
                || LiquidTreatment == WinPadEffTreatEnum.HoldingpondStirsprayregularly;
        }
        #region Validation
        [ValidationRequired]
        public void ValidateWinteringPadUsage(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (TimeApronSpecified && TimeApron != 0 && (TimeApron < 1 || TimeApron > 15)) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructreType.TimeOnConcrete", "Time spent on concrete feeding apron must be between 1 and 15 hours");
            }else if (TimeApronSpecified && TimeApron == 0) {
                if (ManureApron != ManureRemovalMethodEnum.Undefined) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.ManureNoTimeApron", "Manure removal method selected but time on concrete feeding apron is zero");
                }else if(SolidSepApron){
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.TimeApronSolidSeperated", "Solids separated selected time on concrete feeding apron is zero");
                } else if (StackApron) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.TimeApronStack", "Scraped matrial stored in stack selected time on concrete feeding apron is zero");
                }
            }                    
        }

        [ValidationRequired]
        public void ValidateUnLinedCleaning(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (BunkerLining == WinPadBunkerLiningEnum.Noliningmaterial) {
                if (Scraped) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructreType.NoLiningScraped", "Scraped material can not be stored when flushing with water");
                }
            }else if (BunkerLining == WinPadBunkerLiningEnum.Carbonrichsawdustbarkwoodchips) {
                if (SolidSeparation && Scraped) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructreType.CarbonLiningSeperated", "Solids can not be separated when separation has occurred");
                }
            }else if(BunkerLining == WinPadBunkerLiningEnum.Soil) {
                if (SolidSeparation && Scraped) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructreType.SoilLiningSeperated", "Solids can not be separated when separation has occurred");
                }
            }
        }

        [ValidationRequired]
        public void ValidateWinteringPad(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            bool covered = PadConstruction == WinPadConstructionEnum.Coveredwinteringpadoranimalshelter;
            if (covered) {
                // a covered WP must have a value for BunkerLining. This is mandatory.

                if (BunkerLining == WinPadBunkerLiningEnum.NotSet) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.BunkerLining", "You must specify a value for the bunker lining.");
                }
            }

            // a covered WP that is not unlined must have a time set in TimeBunker.
            bool unLined = BunkerLining == WinPadBunkerLiningEnum.Noliningmaterial;
            if (covered && !unLined && TimeBunker <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.TimeBunker", "Time before first bunker cleaning must be greater than 0.");
            }
            bool drained = LiquidDrained;

            if (unLined && UnLinedCleaning == ManureRemovalMethodEnum.Undefined) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.UnLinedCleaning", "You must specify a value for manure removal.");
            }

            bool scrapeNoWater = UnLinedCleaning == ManureRemovalMethodEnum.Scrapingnowater;

            // if this is not a covered WP, require that the value of Surface be specified.
            if (!covered && Surface == StandOffSurfaceEnum.NotSpecified) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.Surface", "You must specify a value for the surface.");
            }

            // solid disposal is required unless this is a covered, unlined WP;
            // then it is required when solids are separated or the WP has been scraped.
            bool doRequireSolidDisposal = (!covered || !unLined) || (covered && unLined && (SolidSeparation || ScrapedStack));

            if (doRequireSolidDisposal) {
                if (SolidDisposal == SolidDisposalMethodEnum.NotSet) {
                    if (unLined)
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.SolidDisposalUnLined", "Select method for surface or bunker solids disposal");
                    else if (ScrapedStack)
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.SolidDisposalScraped", "Select method for disposal of stack of scraped effluent");
                    else
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.SolidDisposal", "You must specify a value for the solid disposal method.");
                } else if (SolidStorage == TalbeVio.Schema.StackStorageMethodEnum.NotSpecified)
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.SolidStorage", "You must specify a value for the storage method.");
                else if (SolidStorage != StackStorageMethodEnum.NoStorage && TimeStorage <= 0) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.TimeStorage", "Time effluent is stored must be greater than 0.");
                }
            }
            bool hasApronTime = TimeApronSpecified && TimeApron > 0;
            if (hasApronTime && ManureApron == ManureRemovalMethodEnum.Undefined)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.ManureApron", "You must specify a value for the concrete apron manure removal method.");
            if (!AddedFDE) {
                bool drainedLiquid = covered && !unLined && drained;
                bool unLinedLiquid = covered && unLined && (!scrapeNoWater || !ScrapedStack);
                if ((hasApronTime && !StackApron) || unLinedLiquid || drainedLiquid || (!covered && Lined)) {
                    if (LiquidTreatment == WinPadEffTreatEnum.NotSet) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.LiquidTreatment", "You must specify a value for the liquid effluent treatment method");
                    } else if (LiquidTreatment != WinPadEffTreatEnum.Allexported && LiquidTreatment != WinPadEffTreatEnum.Sprayfromsump) {
                        if (Pondslurry == SolidDisposalMethodEnum.NotSet) {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinteringPadStructureType.PondSlurry", "You must specify a value for the pond solid disposal method.");
                        }
                    }
                }
            }
        }
        #endregion
    }
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GrassFilterStripType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RiparianStripFeatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseRiparianStripFeatureType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SubBlockFeatureType : PhysicalStructureType {
    }

}
