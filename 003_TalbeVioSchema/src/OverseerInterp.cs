namespace TalbeVio.Schema {
    using System.Xml.Serialization;
    using System.Collections.Generic;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class OverseerAnalysisTypeScenarioManagement {
        
        private List<StockManagementRuleType> listOfStockManagementRulesField;
        
        private List<SupplementManagementRuleType> listOfSupplementManagementRulesField;
        
        private List<ManagementRuleType> listOfOtherManagementRulesField;
        
        private List<FertiliserApplicationRuleType> listOfFertiliserApplicationManagementRulesField;
        
        private FarmDairyEffluentSystemType farmDairyEffluentSystemField;
        
        private bool greenHouseGasEmissionFactorsSpecified;
        
        private GreenHouseGasEmissionFactorsType greenHouseGasEmissionFactors;
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("StockManagementRule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<StockManagementRuleType> ListOfStockManagementRules {
            get {
                if ((this.listOfStockManagementRulesField == null)) {
                    this.listOfStockManagementRulesField = new List<StockManagementRuleType>();
                }
                return this.listOfStockManagementRulesField;
            }
            set {
                this.listOfStockManagementRulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SupplementManagementRule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<SupplementManagementRuleType> ListOfSupplementManagementRules {
            get {
                if ((this.listOfSupplementManagementRulesField == null)) {
                    this.listOfSupplementManagementRulesField = new List<SupplementManagementRuleType>();
                }
                return this.listOfSupplementManagementRulesField;
            }
            set {
                this.listOfSupplementManagementRulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ManagementRule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<ManagementRuleType> ListOfOtherManagementRules {
            get {
                if ((this.listOfOtherManagementRulesField == null)) {
                    this.listOfOtherManagementRulesField = new List<ManagementRuleType>();
                }
                return this.listOfOtherManagementRulesField;
            }
            set {
                this.listOfOtherManagementRulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FertiliserApplicationRule", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<FertiliserApplicationRuleType> ListOfFertiliserApplicationManagementRules {
            get {
                if ((this.listOfFertiliserApplicationManagementRulesField == null)) {
                    this.listOfFertiliserApplicationManagementRulesField = new List<FertiliserApplicationRuleType>();
                }
                return this.listOfFertiliserApplicationManagementRulesField;
            }
            set {
                this.listOfFertiliserApplicationManagementRulesField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FarmDairyEffluentSystemType FarmDairyEffluentSystem {
            get {
                if ((this.farmDairyEffluentSystemField == null)) {
                    this.farmDairyEffluentSystemField = new FarmDairyEffluentSystemType();
                }
                return this.farmDairyEffluentSystemField;
            }
            set {
                this.farmDairyEffluentSystemField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public GreenHouseGasEmissionFactorsType GreenHouseGasEmissionFactors {
            get {
                if ((this.greenHouseGasEmissionFactors == null)) {
                    this.greenHouseGasEmissionFactors = new GreenHouseGasEmissionFactorsType();
                }
                return this.greenHouseGasEmissionFactors;
            }
            set {
                this.greenHouseGasEmissionFactors = value;
                this.greenHouseGasEmissionFactorsSpecified = (value != null);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GreenHouseGasEmissionFactorsSpecified {
            get {
                return this.greenHouseGasEmissionFactorsSpecified;
            }
            set {
                this.greenHouseGasEmissionFactorsSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class RelativeYieldMaintenanceApplicationType {
        
        private int amount_kgPhaField;
        
        private int rateOfChange_kgPhaField;
        
        private bool additionalPhosphorusDressingField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool AdditionalPhosphorusDressing {
            get {
                return this.additionalPhosphorusDressingField;
            }
            set {
                this.additionalPhosphorusDressingField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int RateOfChange_kgPha {
            get {
                return this.rateOfChange_kgPhaField;
            }
            set {
                this.rateOfChange_kgPhaField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Amount_kgPha {
            get {
                return this.amount_kgPhaField;
            }
            set {
                this.amount_kgPhaField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class BlockReportingOptions {
        
        private RelativeYieldReportingOptions relativeYieldField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RelativeYieldReportingOptions RelativeYieldReportOptions {
            get {
                if ((this.relativeYieldField == null)) {
                    this.relativeYieldField = new RelativeYieldReportingOptions();
                }
                return this.relativeYieldField;
            }
            set {
                this.relativeYieldField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class RelativeYieldReportingOptions {
        
        private System.Collections.Generic.List<NutrientItemType> nominatedFertiliserListField;
        
        private int timeNoPApplied;
        
        private RelativeYieldMaintenanceApplicationType maintenanceAppliedField;
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RelativeYieldMaintenanceApplicationType MaintenanceApplication {
            get {
                if ((this.maintenanceAppliedField == null)) {
                    this.maintenanceAppliedField = new RelativeYieldMaintenanceApplicationType();
                }
                return this.maintenanceAppliedField;
            }
            set {
                this.maintenanceAppliedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NutrientItem", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public List<NutrientItemType> NominatedFertiliserList {
            get {
                if ((this.nominatedFertiliserListField == null)) {
                    this.nominatedFertiliserListField = new List<NutrientItemType>();
                }
                return this.nominatedFertiliserListField;
            }
            set {
                this.nominatedFertiliserListField = value;
            }
        }
        
        
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int YearsNoPhosphorusApplied {
            get {
                return this.timeNoPApplied;
            }
            set {
                this.timeNoPApplied = value;
            }
        }
        
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
    public partial class OverseerAnalysisTypeReportingOptions {
        
        private FarmTypeForBenchmarkingEnum benchmarkFarmTypeField;

        private bool benchmarkFarmTypeFieldSpecified;

        private GHGEmissionReportUnitEnum greenhouseUnitsField;

        private bool greenhouseUnitsFieldSpecified;

        private int targetNRateEffluent_kghaYrField;

        private double fertCostNField;

        private bool fertCostNFieldSpecified;

        private double fertCostPField;
        
        private bool fertCostPFieldSpecified;
        
        private double fertCostKField;
        
        private bool fertCostKFieldSpecified;
        
        private double fertCostSField;
        
        private bool fertCostSFieldSpecified;
        
        private double fertCostCaField;
        
        private bool fertCostCaFieldSpecified;
        
        private double fertCostMgField;
        
        private bool fertCostMgFieldSpecified;
        
        private double fertCostNaField;
        
        private bool fertCostNaFieldSpecified;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FarmTypeForBenchmarkingEnum BenchmarkFarmType {
            get {
                return this.benchmarkFarmTypeField;
            }
            set {
                this.benchmarkFarmTypeField = value;
                this.benchmarkFarmTypeFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BenchmarkFarmTypeSpecified {
            get {
                return this.benchmarkFarmTypeFieldSpecified;
            }
            set {
                this.benchmarkFarmTypeFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public GHGEmissionReportUnitEnum GreenhouseUnits {
            get {
                return this.greenhouseUnitsField;
            }
            set {
                this.greenhouseUnitsField = value;
                this.greenhouseUnitsFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GreenhouseUnitsSpecified {
            get {
                return this.greenhouseUnitsFieldSpecified;
            }
            set {
                this.greenhouseUnitsFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="int")]
        public int TargetNRateEffluent_kghaYr {
            get {
                return this.targetNRateEffluent_kghaYrField;
            }
            set {
                this.targetNRateEffluent_kghaYrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostN {
            get {
                return this.fertCostNField;
            }
            set {
                this.fertCostNField = value;
                this.fertCostNFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostNSpecified {
            get {
                return this.fertCostNFieldSpecified;
            }
            set {
                this.fertCostNFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostP {
            get {
                return this.fertCostPField;
            }
            set {
                this.fertCostPField = value;
                this.fertCostPFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostPSpecified {
            get {
                return this.fertCostPFieldSpecified;
            }
            set {
                this.fertCostPFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostK {
            get {
                return this.fertCostKField;
            }
            set {
                this.fertCostKField = value;
                this.fertCostKFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostKSpecified {
            get {
                return this.fertCostKFieldSpecified;
            }
            set {
                this.fertCostKFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostS {
            get {
                return this.fertCostSField;
            }
            set {
                this.fertCostSField = value;
                this.fertCostSFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostSSpecified {
            get {
                return this.fertCostSFieldSpecified;
            }
            set {
                this.fertCostSFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostCa {
            get {
                return this.fertCostCaField;
            }
            set {
                this.fertCostCaField = value;
                this.fertCostCaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostCaSpecified {
            get {
                return this.fertCostCaFieldSpecified;
            }
            set {
                this.fertCostCaFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostMg {
            get {
                return this.fertCostMgField;
            }
            set {
                this.fertCostMgField = value;
                this.fertCostMgFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostMgSpecified {
            get {
                return this.fertCostMgFieldSpecified;
            }
            set {
                this.fertCostMgFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double FertCostNa {
            get {
                return this.fertCostNaField;
            }
            set {
                this.fertCostNaField = value;
                this.fertCostNaFieldSpecified = true;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FertCostNaSpecified {
            get {
                return this.fertCostNaFieldSpecified;
            }
            set {
                this.fertCostNaFieldSpecified = value;
            }
        }
    }
}
