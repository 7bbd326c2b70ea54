namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="overseer.org.nz", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class TalbeVioRequest {
        
        private OverseerAnalysisType inputAnalysisField;
        
        private string engineVersionRequiredField;
        
        private System.DateTime requestTimeField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public OverseerAnalysisType Analysis {
            get {
                if ((this.inputAnalysisField == null)) {
                    this.inputAnalysisField = new OverseerAnalysisType();
                }
                return this.inputAnalysisField;
            }
            set {
                this.inputAnalysisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EngineVersion {
            get {
                return this.engineVersionRequiredField;
            }
            set {
                this.engineVersionRequiredField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime RequestTime {
            get {
                return this.requestTimeField;
            }
            set {
                this.requestTimeField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="overseer.org.nz", IsNullable=false)]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class TalbeVioModelRequest {
        
        private List<TalbeVioModelRequestItem> requestsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Request", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<TalbeVioModelRequestItem> Requests {
            get {
                if ((this.requestsField == null)) {
                    this.requestsField = new List<TalbeVioModelRequestItem>();
                }
                return this.requestsField;
            }
            set {
                this.requestsField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelPastureCloverRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelDefaultCalvingDayRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelWeanedAndBirthRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelCropTypicalYieldRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelFruitCropTypicalYieldRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelGreenHouseGasConstantsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelDairyProductionRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelDairyRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSupplementAmountRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelClimateRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSoilTestRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSoilTestAdvancedRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelPastureCloverRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelIrrigationConcentrationRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSoilSettingsRequest))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelCropRotationLandUsageRequest))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class TalbeVioModelRequestItem {
        
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TalbeVioModelResultInt))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ClimateModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CloverLevelsModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(TalbeVioModelResultDbl))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyProductionModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(WeanedAndBirthModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropTypicalYieldModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(GreenHouseGasConstantsModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoilTestModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(IrrigationConcentrationModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(SoilTestAdvancedModelResult))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CropRotationLandUsageResult))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class OverseeerEngineModelResult {
        
        private int successField;
        
        private string errorMessageField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ErrorMessage {
            get {
                return this.errorMessageField;
            }
            set {
                this.errorMessageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Success {
            get {
                return this.successField;
            }
            set {
                this.successField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class TalbeVioModelResultInt : OverseeerEngineModelResult {
        
        private int valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.valueFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class TalbeVioModelResultDbl : OverseeerEngineModelResult {
        
        private double valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
                this.valueFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified {
            get {
                return this.valueFieldSpecified;
            }
            set {
                this.valueFieldSpecified = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ModelGreenHouseGasConstantsRequest : TalbeVioModelRequestItem {
        
        private GreenHouseGasConstantsModelResult resultField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GreenHouseGasConstantsModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new GreenHouseGasConstantsModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class GreenHouseGasConstantsModelResult : OverseeerEngineModelResult {
        
        private GreenHouseGasEmissionFactorsType _emissionFactors;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GreenHouseGasEmissionFactorsType EmissionFactors {
            get {
                if ((this._emissionFactors == null)) {
                    this._emissionFactors = new GreenHouseGasEmissionFactorsType();
                }
                return this._emissionFactors;
            }
            set {
                this._emissionFactors = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ModelFruitCropTypicalYieldRequest : TalbeVioModelRequestItem {
        
        private FruitCropTypicalYieldModelResult resultField;
        
        private HortSystemEnum typeOfFruitCropBlockField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FruitCropTypicalYieldModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new FruitCropTypicalYieldModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public HortSystemEnum TypeOfFruitCropBlock {
            get {
                return this.typeOfFruitCropBlockField;
            }
            set {
                this.typeOfFruitCropBlockField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class FruitCropTypicalYieldModelResult : OverseeerEngineModelResult {

        private HortProductYieldEnum productYieldUnitField;

        private double productYield;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TypicalYield {
            get {
                return this.productYield;
            }
            set {
                this.productYield = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public HortProductYieldEnum TypicalYieldUnits {
            get {
                return this.productYieldUnitField;
            }
            set {
                this.productYieldUnitField = value;
            }
        }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ModelCropTypicalYieldRequest : TalbeVioModelRequestItem {

        private CropTypicalYieldModelResult resultField;

        private CropSeqNumEnum typeOfCropField;

        private bool chineseCutField;

        private CropCategoriesEnum categoryField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CropTypicalYieldModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new CropTypicalYieldModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CropSeqNumEnum TypeOfCrop {
            get {
                return this.typeOfCropField;
            }
            set {
                this.typeOfCropField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CropCategoriesEnum Category {
            get {
                return this.categoryField;
            }
            set {
                this.categoryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ChineseCut {
            get {
                return this.chineseCutField;
            }
            set {
                this.chineseCutField = value;
            }
        }
    }
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class CropTypicalYieldModelResult : OverseeerEngineModelResult {
        
        private string productYieldUnitField;
        
        private double productYield;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TypicalYield {
            get {
                return this.productYield;
            }
            set {
                this.productYield = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string TypicalYieldUnits {
            get {
                return this.productYieldUnitField;
            }
            set {
                this.productYieldUnitField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public partial class ModelCropRotationLandUsageRequest : TalbeVioModelRequestItem {
        
        private CropRotationLandUsageResult resultField;
        
        private ModelCropRotationLandUsageParameters parametersField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ModelCropRotationLandUsageParameters Parameters {
            get {
                if ((this.parametersField == null)) {
                    this.parametersField = new ModelCropRotationLandUsageParameters();
                }
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CropRotationLandUsageResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new CropRotationLandUsageResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class ModelCropRotationLandUsageParameters {
        
        private NearestTownEnum nearestTownField;
        
        private RegionEnum regionField;
        
        private ArableCropBlockType blockField;
        
        private List<ModelCropRotationLandUsageYearMonthItem> landUsageField;
        
        private List<LivestockEnterpriseType> enterprisesField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RegionEnum Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NearestTownEnum NearestTown {
            get {
                return this.nearestTownField;
            }
            set {
                this.nearestTownField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LandUsage", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<ModelCropRotationLandUsageYearMonthItem> LandManagement {
            get {
                if ((this.landUsageField == null)) {
                    this.landUsageField = new List<ModelCropRotationLandUsageYearMonthItem>();
                }
                return this.landUsageField;
            }
            set {
                this.landUsageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ArableCropBlockType Block {
            get {
                if ((this.blockField == null)) {
                    this.blockField = new ArableCropBlockType();
                }
                return this.blockField;
            }
            set {
                this.blockField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("LivestockEnterprise", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<LivestockEnterpriseType> ListOfEnterprises {
            get {
                return this.enterprisesField ?? (this.enterprisesField = new List<LivestockEnterpriseType>());
            }
            set {
                this.enterprisesField = value;
            }
        }
    }
}
