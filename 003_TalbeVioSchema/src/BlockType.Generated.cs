namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WetlandsBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(RiparianBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ArableCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FruitCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CutAndCarryBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TreeBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(FodderCropBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PastoralBlockType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(HouseBlockType))]
    public partial class BlockType : PhysicalStructureType {
        
        private BlockClimateType climateField;
        
        private BlockTypeSoil soilField;
        
        private System.Collections.Generic.List<BlockReportType> listOfReportsField;
        
        private BlockEffluentApplicationType blockEffluentApplicationField;
        
        private int distanceFromCoast_kmField;

        private bool distanceFromCoast_kmFieldSpecified;

        private double relativeProductivityField;

        private bool relativeProductivityFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockClimateType Climate {
            get {
                if ((this.climateField == null)) {
                    this.climateField = new BlockClimateType();
                }
                return this.climateField;
            }
            set {
                this.climateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockTypeSoil Soil {
            get {
                if ((this.soilField == null)) {
                    this.soilField = new BlockTypeSoil();
                }
                return this.soilField;
            }
            set {
                this.soilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("BlockReport", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<BlockReportType> ListOfReports {
            get {
                if ((this.listOfReportsField == null)) {
                    this.listOfReportsField = new System.Collections.Generic.List<BlockReportType>();
                }
                return this.listOfReportsField;
            }
            set {
                this.listOfReportsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockEffluentApplicationType BlockEffluentApplication {
            get {
                if ((this.blockEffluentApplicationField == null)) {
                    this.blockEffluentApplicationField = new BlockEffluentApplicationType();
                }
                return this.blockEffluentApplicationField;
            }
            set {
                this.blockEffluentApplicationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int DistanceFromCoast_km {
            get {
                return this.distanceFromCoast_kmField;
            }
            set {
                this.distanceFromCoast_kmField = value;
                this.distanceFromCoast_kmFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistanceFromCoast_kmSpecified {
            get {
                return this.distanceFromCoast_kmFieldSpecified;
            }
            set {
                this.distanceFromCoast_kmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double RelativeProductivity {
            get {
                return this.relativeProductivityField;
            }
            set {
                this.relativeProductivityField = value;
                this.relativeProductivityFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RelativeProductivitySpecified {
            get {
                return this.relativeProductivityFieldSpecified;
            }
            set {
                this.relativeProductivityFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class PastoralBlockType : BlockType {
        
        private SoilDrainageType soilDrainageField;
        
        private PastureType pastureField;
        
        private System.Collections.Generic.List<AnimalOnBlockType> listOfAnimalTypesField;
        
        private System.Collections.Generic.List<AnimalsOnBlockMonthType> listOfMonthsAnimalsGrazeField;
        
        private AdvSoilType advSoilField;
        
        private IrrNutConcsType irrNutConcsField;
        
        private GrassFilterStripType grassFilterStripField;

        private bool grassFilterStripFieldSpecified;

        private SlopeEnum topographyField;

        private bool topographyFieldSpecified;

        private PastureBlockTypeEnum pastureBlockTypeField;

        private bool pastureBlockTypeFieldSpecified;

        private bool pastureCultivatedField;

        private bool pastureCultivatedFieldSpecified;

        private BlockReportingOptions reportingOptionsField;

        private NitrateInhibitorType nitrateInhibitorField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilDrainageType SoilDrainage {
            get {
                if ((this.soilDrainageField == null)) {
                    this.soilDrainageField = new SoilDrainageType();
                }
                return this.soilDrainageField;
            }
            set {
                this.soilDrainageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PastureType Pasture {
            get {
                if ((this.pastureField == null)) {
                    this.pastureField = new PastureType();
                }
                return this.pastureField;
            }
            set {
                this.pastureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AnimalOnBlock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<AnimalOnBlockType> ListOfAnimalTypes {
            get {
                if ((this.listOfAnimalTypesField == null)) {
                    this.listOfAnimalTypesField = new System.Collections.Generic.List<AnimalOnBlockType>();
                }
                return this.listOfAnimalTypesField;
            }
            set {
                this.listOfAnimalTypesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("AnimalsGraze", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<AnimalsOnBlockMonthType> ListOfMonthsAnimalsGraze {
            get {
                if ((this.listOfMonthsAnimalsGrazeField == null)) {
                    this.listOfMonthsAnimalsGrazeField = new System.Collections.Generic.List<AnimalsOnBlockMonthType>();
                }
                return this.listOfMonthsAnimalsGrazeField;
            }
            set {
                this.listOfMonthsAnimalsGrazeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public AdvSoilType AdvSoil {
            get {
                if ((this.advSoilField == null)) {
                    this.advSoilField = new AdvSoilType();
                }
                return this.advSoilField;
            }
            set {
                this.advSoilField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IrrNutConcsType IrrNutConcs {
            get {
                if ((this.irrNutConcsField == null)) {
                    this.irrNutConcsField = new IrrNutConcsType();
                }
                return this.irrNutConcsField;
            }
            set {
                this.irrNutConcsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GrassFilterStripType GrassFilterStrip {
            get {
                if ((this.grassFilterStripField == null)) {
                    this.grassFilterStripField = new GrassFilterStripType();
                }
                return this.grassFilterStripField;
            }
            set {
                this.grassFilterStripField = value;
                this.grassFilterStripFieldSpecified = (value != null);
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GrassFilterStripSpecified {
            get {
                return this.grassFilterStripFieldSpecified;
            }
            set {
                this.grassFilterStripFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BlockReportingOptions ReportingOptions {
            get {
                if ((this.reportingOptionsField == null)) {
                    this.reportingOptionsField = new BlockReportingOptions();
                }
                return this.reportingOptionsField;
            }
            set {
                this.reportingOptionsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SlopeEnum Topography {
            get {
                return this.topographyField;
            }
            set {
                this.topographyField = value;
                this.topographyFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TopographySpecified {
            get {
                return this.topographyFieldSpecified;
            }
            set {
                this.topographyFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PastureBlockTypeEnum PastureBlockType {
            get {
                return this.pastureBlockTypeField;
            }
            set {
                this.pastureBlockTypeField = value;
                this.pastureBlockTypeFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastureBlockTypeSpecified {
            get {
                return this.pastureBlockTypeFieldSpecified;
            }
            set {
                this.pastureBlockTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PastureCultivated {
            get {
                return this.pastureCultivatedField;
            }
            set {
                this.pastureCultivatedField = value;
                this.pastureCultivatedFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastureCultivatedSpecified {
            get {
                return this.pastureCultivatedFieldSpecified;
            }
            set {
                this.pastureCultivatedFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public NitrateInhibitorType NitrateInhibitor {
            get {
                if ((this.nitrateInhibitorField == null)) {
                    this.nitrateInhibitorField = new NitrateInhibitorType();
                }
                return this.nitrateInhibitorField;
            }
            set {
                this.nitrateInhibitorField = value;
            }
        }
    }
}
