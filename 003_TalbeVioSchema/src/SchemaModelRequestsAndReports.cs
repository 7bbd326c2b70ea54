using System.Linq;

namespace TalbeVio.Schema {
    
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilTestAdvancedModelResult : OverseeerEngineModelResult {
        
        private int bulkDensityField;
        
        private int clayField;
        
        private int subSoilClayField;
        
        private double qTpHField;
        
        private double structuralIntegrityField;
        
        private double carbonField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int BulkDensity {
            get {
                return this.bulkDensityField;
            }
            set {
                this.bulkDensityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double StructuralIntegrity {
            get {
                return this.structuralIntegrityField;
            }
            set {
                this.structuralIntegrityField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Carbon {
            get {
                return this.carbonField;
            }
            set {
                this.carbonField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Clay {
            get {
                return this.clayField;
            }
            set {
                this.clayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int SubSoilClay {
            get {
                return this.subSoilClayField;
            }
            set {
                this.subSoilClayField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double QTpH {
            get {
                return this.qTpHField;
            }
            set {
                this.qTpHField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelSoilSettingsRequest : TalbeVioModelRequestItem {
        
        private SoilGroupEnum soilGroupField;
        
        private SoilOrderEnum soilOrderField;
        
        private int meanannualRainFallField;
        
        private ParentMaterialEnum topSoilTextureField;
        
        private DepthLayersEnum depthToStonesField;
        
        private SoilSettingsModelResult resultField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilGroupEnum SoilGroup {
            get {
                return this.soilGroupField;
            }
            set {
                this.soilGroupField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilOrderEnum SoilOrder {
            get {
                return this.soilOrderField;
            }
            set {
                this.soilOrderField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MeanAnnualRainFall {
            get {
                return this.meanannualRainFallField;
            }
            set {
                this.meanannualRainFallField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ParentMaterialEnum ParentMaterial {
            get {
                return this.topSoilTextureField;
            }
            set {
                this.topSoilTextureField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DepthLayersEnum StoneLayerDepth {
            get {
                return this.depthToStonesField;
            }
            set {
                this.depthToStonesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SoilSettingsModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new SoilSettingsModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }

    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilSettingsModelResult : OverseeerEngineModelResult {
        
        private double leachingPotentialField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LeachingPotential {
            get {
                return this.leachingPotentialField;
            }
            set {
                this.leachingPotentialField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelIrrigationConcentrationRequest : TalbeVioModelRequestItem {
        
        private IrrSourceEnum irrigationMethodField;
        
        private IrrigationConcentrationModelResult resultField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IrrSourceEnum IrrigationSource {
            get {
                return this.irrigationMethodField;
            }
            set {
                this.irrigationMethodField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public IrrigationConcentrationModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new IrrigationConcentrationModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class IrrigationConcentrationModelResult : OverseeerEngineModelResult {
        
        private System.Collections.Generic.List<NutrientItemType> concentrationsField;
        
        private IrrUnitsEnum unitsField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<NutrientItemType> Concentrations {
            get {
                if ((this.concentrationsField == null)) {
                    this.concentrationsField = new System.Collections.Generic.List<NutrientItemType>();
                }
                return this.concentrationsField;
            }
            set {
                this.concentrationsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IrrUnitsEnum Units {
            get {
                return this.unitsField;
            }
            set {
                this.unitsField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelDefaultCalvingDayRequest : TalbeVioModelRequestItem {
        
        private NearestTownEnum nearestTownField;
        
        private RegionEnum regionField;
        
        private TalbeVioModelResultInt resultField;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NearestTownEnum NearestTown {
            get {
                return this.nearestTownField;
            }
            set {
                this.nearestTownField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public RegionEnum Region {
            get {
                return this.regionField;
            }
            set {
                this.regionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public TalbeVioModelResultInt Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new TalbeVioModelResultInt();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
     
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelPastureCloverRequest : TalbeVioModelRequestItem {
        
        private CloverLevelsModelResult resultField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public CloverLevelsModelResult Result {
            get {
                if ((this.resultField == null)) {
                    this.resultField = new CloverLevelsModelResult();
                }
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class CloverLevelsModelResult : OverseeerEngineModelResult {
        
        private CloverLevelsEnum valueField;
        
        private bool valueFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CloverLevelsEnum Value {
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
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSupplementBaleParameters))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSupplementDryWeightParameters))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSupplementCutParameters))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ModelSupplementMaterialParameters))]
    public class ModelSupplementAmountParameters {
        
        private SupplementTypeDryMatterCalculationEnum removedSupplementTypeField;
        
        private bool removedSupplementTypeFieldSpecified;
        
        private PastureTypeEnum pastureTypeField;
        
        private bool pastureTypeFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SupplementTypeDryMatterCalculationEnum TypeOfDryMatter {
            get {
                return this.removedSupplementTypeField;
            }
            set {
                this.removedSupplementTypeField = value;
                this.removedSupplementTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RemovedSupplementTypeSpecified {
            get {
                return this.removedSupplementTypeFieldSpecified;
            }
            set {
                this.removedSupplementTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeOfDryMatterSpecified {
            get {
                return this.removedSupplementTypeFieldSpecified;
            }
            set {
                this.removedSupplementTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public PastureTypeEnum PastureType {
            get {
                return this.pastureTypeField;
            }
            set {
                this.pastureTypeField = value;
                this.pastureTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PastureTypeSpecified {
            get {
                return this.pastureTypeFieldSpecified;
            }
            set {
                this.pastureTypeFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelSupplementDryWeightParameters : ModelSupplementAmountParameters {
        
        private SilageCuttingMethodEnum wiltedField;
        
        private bool wiltedFieldSpecified;
        
        private double weight_tField;
        
        private bool weight_tFieldSpecified;
        
        private bool isDryWeightField;
        
        private bool isDryWeightFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Weight_t {
            get {
                return this.weight_tField;
            }
            set {
                this.weight_tField = value;
                this.weight_tFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Weight_tSpecified {
            get {
                return this.weight_tFieldSpecified;
            }
            set {
                this.weight_tFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool IsDryWeight {
            get {
                return this.isDryWeightField;
            }
            set {
                this.isDryWeightField = value;
                this.isDryWeightFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsDryWeightSpecified {
            get {
                return this.isDryWeightFieldSpecified;
            }
            set {
                this.isDryWeightFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public SilageCuttingMethodEnum Wilted {
            get {
                return this.wiltedField;
            }
            set {
                this.wiltedField = value;
                this.wiltedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool WiltedSpecified {
            get {
                return this.wiltedFieldSpecified;
            }
            set {
                this.wiltedFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelSupplementMaterialParameters : ModelSupplementAmountParameters {
        
        private PackagingMethodEnum packagingMethodField;
        
        private bool packagingMethodFieldSpecified;
        
        private int volume_cubicmetresField;
        
        private bool volume_cubicmetresFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackagingMethodEnum PackagingMethod {
            get {
                return this.packagingMethodField;
            }
            set {
                this.packagingMethodField = value;
                this.packagingMethodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingMethodSpecified {
            get {
                return this.packagingMethodFieldSpecified;
            }
            set {
                this.packagingMethodFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Volume_cubicmetres {
            get {
                return this.volume_cubicmetresField;
            }
            set {
                this.volume_cubicmetresField = value;
                this.volume_cubicmetresFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Volume_cubicmetresSpecified {
            get {
                return this.volume_cubicmetresFieldSpecified;
            }
            set {
                this.volume_cubicmetresFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelSupplementCutParameters : ModelSupplementAmountParameters {
        
        private PackagingMethodEnum packagingMethodField;
        
        private bool packagingMethodFieldSpecified;
        
        private int numberCutsField;
        
        private bool numberCutsFieldSpecified;
        
        private int numberCutsAutField;
        
        private bool numberCutsAutFieldSpecified;
        
        private double areaCutField;
        
        private bool areaCutFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackagingMethodEnum PackagingMethod {
            get {
                return this.packagingMethodField;
            }
            set {
                this.packagingMethodField = value;
                this.packagingMethodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingMethodSpecified {
            get {
                return this.packagingMethodFieldSpecified;
            }
            set {
                this.packagingMethodFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int NumberCuts {
            get {
                return this.numberCutsField;
            }
            set {
                this.numberCutsField = value;
                this.numberCutsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberCutsSpecified {
            get {
                return this.numberCutsFieldSpecified;
            }
            set {
                this.numberCutsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int NumberCutsAutumn {
            get {
                return this.numberCutsAutField;
            }
            set {
                this.numberCutsAutField = value;
                this.numberCutsAutFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberCutsAutSpecified {
            get {
                return this.numberCutsAutFieldSpecified;
            }
            set {
                this.numberCutsAutFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AreaCut {
            get {
                return this.areaCutField;
            }
            set {
                this.areaCutField = value;
                this.areaCutFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AreaCutSpecified {
            get {
                return this.areaCutFieldSpecified;
            }
            set {
                this.areaCutFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ModelSupplementBaleParameters : ModelSupplementAmountParameters {
        
        private PackagingMethodEnum packagingMethodField;
        
        private bool packagingMethodFieldSpecified;
        
        private int baleHeight_cmField;
        
        private bool baleHeight_cmFieldSpecified;
        
        private int baleWidth_cmField;
        
        private bool baleWidth_cmFieldSpecified;
        
        private int baleDepth_cmField;
        
        private bool baleDepth_cmFieldSpecified;
        
        private int numberOfBalesField;
        
        private bool numberOfBalesFieldSpecified;
        
        private double baleEquivalentsField;
        
        private bool baleEquivalentsFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PackagingMethodEnum PackagingMethod {
            get {
                return this.packagingMethodField;
            }
            set {
                this.packagingMethodField = value;
                this.packagingMethodFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingMethodSpecified {
            get {
                return this.packagingMethodFieldSpecified;
            }
            set {
                this.packagingMethodFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int BaleHeight_cm {
            get {
                return this.baleHeight_cmField;
            }
            set {
                this.baleHeight_cmField = value;
                this.baleHeight_cmFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaleHeight_cmSpecified {
            get {
                return this.baleHeight_cmFieldSpecified;
            }
            set {
                this.baleHeight_cmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int BaleWidth_cm {
            get {
                return this.baleWidth_cmField;
            }
            set {
                this.baleWidth_cmField = value;
                this.baleWidth_cmFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaleWidth_cmSpecified {
            get {
                return this.baleWidth_cmFieldSpecified;
            }
            set {
                this.baleWidth_cmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int BaleDepth_cm {
            get {
                return this.baleDepth_cmField;
            }
            set {
                this.baleDepth_cmField = value;
                this.baleDepth_cmFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaleDepth_cmSpecified {
            get {
                return this.baleDepth_cmFieldSpecified;
            }
            set {
                this.baleDepth_cmFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int NumberOfBales {
            get {
                return this.numberOfBalesField;
            }
            set {
                this.numberOfBalesField = value;
                this.numberOfBalesFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NumberOfBalesSpecified {
            get {
                return this.numberOfBalesFieldSpecified;
            }
            set {
                this.numberOfBalesFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double BaleEquivalents {
            get {
                return this.baleEquivalentsField;
            }
            set {
                this.baleEquivalentsField = value;
                this.baleEquivalentsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BaleEquivalentsSpecified {
            get {
                return this.baleEquivalentsFieldSpecified;
            }
            set {
                this.baleEquivalentsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public class EnterpriseValueReportType {
        
        private int _idField;
        
        private string _nameField;
        
        private double _rsuField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int EnterpriseID {
            get {
                return this._idField;
            }
            set {
                this._idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string EnterpriseName {
            get {
                return this._nameField;
            }
            set {
                this._nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double Value {
            get {
                return this._rsuField;
            }
            set {
                this._rsuField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class BlockOtherValuesReportType : BlockReportType {
        
        private System.Collections.Generic.List<KeyNameValueReportType> valuesField;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Value", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<KeyNameValueReportType> Values {
            get {
                if ((this.valuesField == null)) {
                    this.valuesField = new System.Collections.Generic.List<KeyNameValueReportType>();
                }
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }

        public void AddValue(string key, string defaultName, object value) {
            Values.Add(new KeyNameValueReportType() { Key = key, Name = defaultName, Value = value.ToString() });
        }

        public void AddSubValue(string key, string defaultName, object value) {
            var lastvalue = Values.LastOrDefault();
            if (lastvalue == null)
                throw new System.ApplicationException("There are no values to append this sub value to");
            lastvalue.SubValues.Add(new KeyNameValueReportType() { Key = key, Name = defaultName, Value = value.ToString() });
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class KeyNameValueReportType {
        
        private string keyField;
        
        private string nameField;
        
        private string valueField;
        
        private System.Collections.Generic.List<KeyNameValueReportType> valuesField;

        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SubValue", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<KeyNameValueReportType> SubValues {
            get {
                if ((this.valuesField == null)) {
                    this.valuesField = new System.Collections.Generic.List<KeyNameValueReportType>();
                }
                return this.valuesField;
            }
            set {
                this.valuesField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ScenarioEffluentReportType : ScenarioReportType {
        
        private double areaReceivingLiquidField;
        
        private double pastoralBlockpercentageField;
        
        private double achievement150kgField;
        
        private double achievementMaintenanceKField;
        
        private double achievement100kgField;
        
        private double averageEffluentAppliedField;
        
        private double averageEffluentDairyField;
        
        private double averageEffluentwinteringPadField;
        
        private double averageEffluentFeedpadField;
        
        private double averageFertliserNField;
        
        private double averageOtherNField;
        
        private bool hasLiquidEffluentAreaField;
        
        private bool hasLiquidEffluentAreaFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AreaReceivingLiquid {
            get {
                return this.areaReceivingLiquidField;
            }
            set {
                this.areaReceivingLiquidField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double PastoralBlockPercentage {
            get {
                return this.pastoralBlockpercentageField;
            }
            set {
                this.pastoralBlockpercentageField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Achievement150kgN {
            get {
                return this.achievement150kgField;
            }
            set {
                this.achievement150kgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AchievementMaintenanceK {
            get {
                return this.achievementMaintenanceKField;
            }
            set {
                this.achievementMaintenanceKField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Achievement100kgK {
            get {
                return this.achievement100kgField;
            }
            set {
                this.achievement100kgField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageEffluentApplied {
            get {
                return this.averageEffluentAppliedField;
            }
            set {
                this.averageEffluentAppliedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageEffluentDairy {
            get {
                return this.averageEffluentDairyField;
            }
            set {
                this.averageEffluentDairyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageEffluentWinteringPad {
            get {
                return this.averageEffluentwinteringPadField;
            }
            set {
                this.averageEffluentwinteringPadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageEffluentFeedpad {
            get {
                return this.averageEffluentFeedpadField;
            }
            set {
                this.averageEffluentFeedpadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageFertiliserN {
            get {
                return this.averageFertliserNField;
            }
            set {
                this.averageFertliserNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double AverageOtherN {
            get {
                return this.averageOtherNField;
            }
            set {
                this.averageOtherNField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool HasLiquidEffluentArea {
            get {
                return this.hasLiquidEffluentAreaField;
            }
            set {
                this.hasLiquidEffluentAreaField = value;
                this.hasLiquidEffluentAreaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasLiquidEffluentAreaFieldSpecified {
            get {
                return this.hasLiquidEffluentAreaFieldSpecified;
            }
            set {
                this.hasLiquidEffluentAreaFieldSpecified = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ScenarioNitrogenReportType : ScenarioReportType {
        
        private double totalLostField;
        
        private double lostToWaterField;
        
        private double otherSourcesField;
        
        private double wetlandsField;
        
        private double fullFarmField;
        
        private double fullFarmRateField;
        
        private bool pondLossIncludedField;
        
        private bool pondLossIncludedFieldSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TotalLost {
            get {
                return this.totalLostField;
            }
            set {
                this.totalLostField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double LostToWater {
            get {
                return this.lostToWaterField;
            }
            set {
                this.lostToWaterField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double OtherSources {
            get {
                return this.otherSourcesField;
            }
            set {
                this.otherSourcesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Wetlands {
            get {
                return this.wetlandsField;
            }
            set {
                this.wetlandsField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double TotalFarmOutput {
            get {
                return this.fullFarmField;
            }
            set {
                this.fullFarmField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double FarmLostToWater {
            get {
                return this.fullFarmRateField;
            }
            set {
                this.fullFarmRateField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool PondLossIncluded {
            get {
                return this.pondLossIncludedField;
            }
            set {
                this.pondLossIncludedField = value;
                this.pondLossIncludedFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PondLossIncludedSpecified {
            get {
                return this.pondLossIncludedFieldSpecified;
            }
            set {
                this.pondLossIncludedFieldSpecified = value;
            }
        }
    }
}
