using System.Collections.Generic;
using System.Xml.Serialization;
using System.Linq;
namespace TalbeVio.Schema {
    [System.CodeDom.Compiler.GeneratedCode("System.Xml", "2.0.50727.3082")]
    [XmlType(Namespace = "overseer.org.nz")]
    public class WinterStandoffStructureType : StructureType {
        private StandOffSurfaceEnum padSurfaceField;
        private bool padSurfaceFieldSpecified;
        private bool linedField;
        private bool linedFieldSpecified;
        private bool scrapedField;
        private bool scrapedFieldSpecified;
        private SolidDisposalMethodEnum sawDustDisposalField;
        private bool sawDustDisposalFieldSpecified;
        private StackStorageMethodEnum solidStorageField;
        private bool solidStorageFieldSpecified;
        private int storageTimeField;
        private bool storageTimeFieldSpecified;

        public override string ToString() {
            return "Winter standoff and loafing pad";
        }

        public override IEnumerable<LivestockEnterpriseType> GetPermittedEnterprises
            (OverseerAnalysisTypeScenario scenario) {
            var allowedEnterprises = scenario.Resources.ListOfEnterprises;
            if (allowedEnterprises.Exists(p => p is DairyEnterpriseType)) {
                yield return allowedEnterprises.First(p => p is DairyEnterpriseType);
            }
        }

        [ValidationRequired]
        public void ValidateWinterStandoffPad(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (PadSurface == StandOffSurfaceEnum.NotSpecified) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterStandoffStructureType.PadSurface",
                                                "You must supply a value for the pad construction.");
                return;
            }
            if (SawDustDisposal == SolidDisposalMethodEnum.NotSet) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterStandoffStructureType.SolidDisposalMethod",
                                                "You must supply a value for the solid dispoal method.");
                return;
            }
            if (SolidStorage == StackStorageMethodEnum.NotSpecified) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                                "WinterStandoffStructureType.SolidStorage",
                                                "You must supply a value for the solid storage method.");
                return;
            }
            if (SolidStorage != StackStorageMethodEnum.NoStorage && StorageTime <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "WinterStandoffStructureType.StorageTime",
                                                "Storage time must be greater than 0.");
                return;
            }
        }

        [XmlAttribute]
        public StandOffSurfaceEnum PadSurface {
            get {
                return this.padSurfaceField;
            }
            set {
                this.padSurfaceField = value;
                this.padSurfaceFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool PadSurfaceSpecified {
            get {
                return this.padSurfaceFieldSpecified;
            }
            set {
                this.padSurfaceFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public bool Lined {
            get {
                return this.linedField;
            }
            set {
                this.linedField = value;
                this.linedFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool LinedSpecified {
            get {
                return this.linedFieldSpecified;
            }
            set {
                this.linedFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public bool Scraped {
            get {
                return this.scrapedField;
            }
            set {
                this.scrapedField = value;
                this.scrapedFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool ScrapedSpecified {
            get {
                return this.scrapedFieldSpecified;
            }
            set {
                this.scrapedFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public SolidDisposalMethodEnum SawDustDisposal {
            get {
                return this.sawDustDisposalField;
            }
            set {
                this.sawDustDisposalField = value;
                this.sawDustDisposalFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SawDustDisposalSpecified {
            get {
                return this.sawDustDisposalFieldSpecified;
            }
            set {
                this.sawDustDisposalFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public StackStorageMethodEnum SolidStorage {
            get {
                return this.solidStorageField;
            }
            set {
                this.solidStorageField = value;
                this.solidStorageFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool SolidStorageSpecified {
            get {
                return this.solidStorageFieldSpecified;
            }
            set {
                this.solidStorageFieldSpecified = value;
            }
        }

        [XmlAttribute]
        public int StorageTime {
            get {
                return this.storageTimeField;
            }
            set {
                this.storageTimeField = value;
                this.storageTimeFieldSpecified = true;
            }
        }

        [XmlIgnore]
        public bool StorageTimeSpecified {
            get {
                return this.storageTimeFieldSpecified;
            }
            set {
                this.storageTimeFieldSpecified = value;
            }
        }
    }
}
