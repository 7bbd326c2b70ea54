namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NutrientProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GrassFilterStripType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhysicalStructureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(StructureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FeedPadStructureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(InShedFeedingSystemType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinteringPadStructureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WinterStandoffStructureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SubBlockFeatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OverseerAnalysisTypeScenario))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RiparianStripFeatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BaseRiparianStripFeatureType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnimalHealthProductType))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CutAndCarryBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HouseBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TreeBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SupplementType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OrganicFertiliserType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SolubleFertiliserType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SolidFertiliserType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LimeType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PastoralBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FodderCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FruitCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ArableCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RiparianBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WetlandsBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyReplacementEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FertiliserProductType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LivestockObjectIDType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(LivestockEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NonDairyEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(OtherStockEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepEnterpriseType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyGoatEnterpriseType))]
    public class OverseerObjectIDType : OverseerObjectTagType, IObjectIDGeneration {

        [SchemaObjectIdentity()]
        protected int idField;

        private bool idFieldSpecified;

        private string nameField;

        private bool nameFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
                this.idFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IDSpecified {
            get {
                return this.idFieldSpecified;
            }
            set {
                this.idFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
                this.nameFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NameSpecified {
            get {
                return this.nameFieldSpecified;
            }
            set {
                this.nameFieldSpecified = true;
            }
        }
        
        public OverseerObjectIDType() {
            this.NewID();
        }

        public void NewID() {
            this.ID = IdGenerator.NextId();
        }
    }
}
