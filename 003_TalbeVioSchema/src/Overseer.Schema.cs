namespace TalbeVio.Schema {
    using System.Linq;
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilTypeType {
        
        private string nameField;
        
        private SoilOrderEnum soilOrderField;
        
        private bool soilOrderFieldSpecified;
        
        private SoilGroupEnum soilGroupField;
        
        private bool soilGroupFieldSpecified;
        
        private double aSCField;
        
        private bool aSCFieldSpecified;
        
        private double bdField;
        
        private bool bdFieldSpecified;
        
        private double percenClayField;
        
        private bool percenClayFieldSpecified;
        
        private double percenCarbonField;
        
        private bool percenCarbonFieldSpecified;

        private double structIntegField;

        private bool structIntegFieldSpecified;

        private double kcField;

        private bool kcFieldSpecified;

        private double hydroClassField;

        private bool hydroClassFieldSpecified;

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilOrderEnum SoilOrder {
            get {
                return this.soilOrderField;
            }
            set {
                this.soilOrderField = value;
                this.soilOrderFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SoilOrderSpecified {
            get {
                return this.soilOrderFieldSpecified;
            }
            set {
                this.soilOrderFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public SoilGroupEnum SoilGroup {
            get {
                return this.soilGroupField;
            }
            set {
                this.soilGroupField = value;
                this.soilGroupFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SoilGroupSpecified {
            get {
                return this.soilGroupFieldSpecified;
            }
            set {
                this.soilGroupFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ASC {
            get {
                return this.aSCField;
            }
            set {
                this.aSCField = value;
                this.aSCFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASCSpecified {
            get {
                return this.aSCFieldSpecified;
            }
            set {
                this.aSCFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double BulkDensity {
            get {
                return this.bdField;
            }
            set {
                this.bdField = value;
                this.bdFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BulkDensitySpecified {
            get {
                return this.bdFieldSpecified;
            }
            set {
                this.bdFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ClayPercent {
            get {
                return this.percenClayField;
            }
            set {
                this.percenClayField = value;
                this.percenClayFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClayPercentSpecified {
            get {
                return this.percenClayFieldSpecified;
            }
            set {
                this.percenClayFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double CarbonPercent {
            get {
                return this.percenCarbonField;
            }
            set {
                this.percenCarbonField = value;
                this.percenCarbonFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CarbonPercentSpecified {
            get {
                return this.percenCarbonFieldSpecified;
            }
            set {
                this.percenCarbonFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double StructInteg {
            get {
                return this.structIntegField;
            }
            set {
                this.structIntegField = value;
                this.structIntegFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StructIntegSpecified {
            get {
                return this.structIntegFieldSpecified;
            }
            set {
                this.structIntegFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double KC {
            get {
                return this.kcField;
            }
            set {
                this.kcField = value;
                this.kcFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KCSpecified {
            get {
                return this.kcFieldSpecified;
            }
            set {
                this.kcFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double HydroClass {
            get {
                return this.hydroClassField;
            }
            set {
                this.hydroClassField = value;
                this.hydroClassFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HydroClassSpecified {
            get {
                return this.hydroClassFieldSpecified;
            }
            set {
                this.hydroClassFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilTestsType {
        
        private double olsenPField;
        
        private bool olsenPFieldSpecified;
        
        private double qTKField;
        
        private bool qTKFieldSpecified;
        
        private double qTCaField;
        
        private bool qTCaFieldSpecified;
        
        private double qTMgField;
        
        private bool qTMgFieldSpecified;
        
        private double qTNaField;
        
        private bool qTNaFieldSpecified;
        
        private double organicSField;
        
        private bool organicSFieldSpecified;
        
        private double totalSField;
        
        private bool totalSFieldSpecified;
        
        private double qTSO4Field;
        
        private bool qTSO4FieldSpecified;
        
        private double aSCField;
        
        private bool aSCFieldSpecified;
        
        private double tBKReserveKField;
        
        private bool tBKReserveKFieldSpecified;
        
        private KReserveStatusEnum kReserveStatusOptionField;
        
        private bool kReserveStatusOptionFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double OlsenP {
            get {
                return this.olsenPField;
            }
            set {
                this.olsenPField = value;
                this.olsenPFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OlsenPSpecified {
            get {
                return this.olsenPFieldSpecified;
            }
            set {
                this.olsenPFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double QTK {
            get {
                return this.qTKField;
            }
            set {
                this.qTKField = value;
                this.qTKFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QTKSpecified {
            get {
                return this.qTKFieldSpecified;
            }
            set {
                this.qTKFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double QTCa {
            get {
                return this.qTCaField;
            }
            set {
                this.qTCaField = value;
                this.qTCaFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QTCaSpecified {
            get {
                return this.qTCaFieldSpecified;
            }
            set {
                this.qTCaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double QTMg {
            get {
                return this.qTMgField;
            }
            set {
                this.qTMgField = value;
                this.qTMgFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QTMgSpecified {
            get {
                return this.qTMgFieldSpecified;
            }
            set {
                this.qTMgFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double QTNa {
            get {
                return this.qTNaField;
            }
            set {
                this.qTNaField = value;
                this.qTNaFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QTNaSpecified {
            get {
                return this.qTNaFieldSpecified;
            }
            set {
                this.qTNaFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double OrganicS {
            get {
                return this.organicSField;
            }
            set {
                this.organicSField = value;
                this.organicSFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool OrganicSSpecified {
            get {
                return this.organicSFieldSpecified;
            }
            set {
                this.organicSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TotalS {
            get {
                return this.totalSField;
            }
            set {
                this.totalSField = value;
                this.totalSFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TotalSSpecified {
            get {
                return this.totalSFieldSpecified;
            }
            set {
                this.totalSFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double QTSO4 {
            get {
                return this.qTSO4Field;
            }
            set {
                this.qTSO4Field = value;
                this.qTSO4FieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QTSO4Specified {
            get {
                return this.qTSO4FieldSpecified;
            }
            set {
                this.qTSO4FieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double ASC {
            get {
                return this.aSCField;
            }
            set {
                this.aSCField = value;
                this.aSCFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ASCSpecified {
            get {
                return this.aSCFieldSpecified;
            }
            set {
                this.aSCFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double TBKReserveK {
            get {
                return this.tBKReserveKField;
            }
            set {
                this.tBKReserveKField = value;
                this.tBKReserveKFieldSpecified = true;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TBKReserveKSpecified {
            get {
                return this.tBKReserveKFieldSpecified;
            }
            set {
                this.tBKReserveKFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public KReserveStatusEnum KReserveStatusOption {
            get {
                return this.kReserveStatusOptionField;
            }
            set {
                this.kReserveStatusOptionField = value;
                this.kReserveStatusOptionFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KReserveStatusOptionSpecified {
            get {
                return this.kReserveStatusOptionFieldSpecified;
            }
            set {
                this.kReserveStatusOptionFieldSpecified = value;
            }
        }

        public void Copy(SoilTestsType soilTests)
        {
            this.ASC = soilTests.ASC;
            this.KReserveStatusOption = soilTests.KReserveStatusOption;
            this.OlsenP = soilTests.OlsenP;
            this.OrganicS = soilTests.OrganicS;
            this.QTCa = soilTests.QTCa;
            this.QTK = soilTests.QTK;
            this.QTMg = soilTests.QTMg;
            this.QTNa = soilTests.QTNa;
            this.QTSO4 = soilTests.QTSO4;
            this.TBKReserveK = soilTests.TBKReserveK;
            this.TotalS = soilTests.TotalS;
        }

        [ValidationRequired()]
        public void ValidateNutrients(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {

            if (this.OlsenP <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.OlsenP", "Olsen P value must be greater than 1"); 
            if (this.QTK <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.QTK", "QT K value must be greater than 1"); 
            if (this.QTCa <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.QTCa","QT Ca value must be greater than 1");
            if (this.QTMg <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.QTMg", "QT Mg value must be greater than 1");
            if (this.QTNa <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.QTNa","QT Na value must be greater than 1");

        }

        [ValidationRequired()]
        public void ValidateSulphurNutrients(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.OrganicS <= 0 && this.TotalS <= 0 && this.QTSO4 <= 0)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.Sulphur", "Enter either organic S or total S, or if neither of these are available then sulphate S test.  The model estimates organic S from sulphate S test");

            if(this.OrganicS > 100)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.Sulphur", "Soil test for Organic S is outside acceptable range of 0 - 100.");

            else if(this.TotalS > 2000)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.Sulphur", "Soil test for Sulphur S is outside acceptable range of 0 - 2000."); 

            else if(this.QTSO4 > 100)
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.Sulphur", "Soil test for QTSO4 is outside acceptable range of 0 - 100.");

    
        }

        [ValidationRequired()]
        public void ValidateStorageCapacity(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            if (this.ASC < 0 || this.ASC > 100) SchemaValidationHelper.AddError(errorHandler, errorKeys, "SoilTestsType.ASC", "ASC should be between 0 and 100 %");  
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class SoilSettingsType {
        
        private double kLeachingPotentialField;
        
        private bool kLeachingPotentialFieldSpecified;
        
        private NImmobPotentialEnum nImmobilisationPotentialField;
        
        private bool nImmobilisationPotentialFieldSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public double KLeachingPotential {
            get {
                return this.kLeachingPotentialField;
            }
            set {
                this.kLeachingPotentialField = value;
                this.kLeachingPotentialFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool KLeachingPotentialSpecified {
            get {
                return this.kLeachingPotentialFieldSpecified;
            }
            set {
                this.kLeachingPotentialFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public NImmobPotentialEnum NImmobilisationPotential {
            get {
                return this.nImmobilisationPotentialField;
            }
            set {
                this.nImmobilisationPotentialField = value;
                this.nImmobilisationPotentialFieldSpecified = true;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NImmobilisationPotentialSpecified {
            get {
                return this.nImmobilisationPotentialFieldSpecified;
            }
            set {
                this.nImmobilisationPotentialFieldSpecified = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockLineChartReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockNutrientBudgetReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockMaintenanceNutrientBudgetReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockOtherValuesReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockRelativeYieldReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockUrineNitrogenLeachingReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockPhosphorusReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockNitrogenReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockPastureProductionReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockCommentsReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BlockEffluentReportType))]
    public class BlockReportType : ReportType {
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ReportUnitItemExtendedType))]
    public class ReportUnitItemType {
        
        private ReportUnitEnum unitField;

        private double valueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitEnum Unit {
            get {
                return this.unitField;
            }
            set {
                this.unitField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public double Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ReportUnitItemExtendedType : ReportUnitItemType {
        
        private string otherValueField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ExtraValue {
            get {
                return this.otherValueField;
            }
            set {
                this.otherValueField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class AnalysisPhosphorusReportType : ScenarioReportType {
        
        private ReportUnitItemType inputFertiliserField;
        
        private ReportUnitItemType inputsupplementsField;
        
        private ReportUnitItemType inputOtherField;
        
        private ReportUnitItemType lossToWaterField;
        
        private ReportUnitItemExtendedType lossFromEffluentPondField;
        
        private ReportUnitItemType soilLossRiskField;
        
        private ReportUnitItemType fertiliserLossRiskField;
        
        private ReportUnitItemType effluentLossRiskField;
        
        private ReportUnitItemType pSurplusField;
        
        private bool fertiliserWarningField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputFertiliser {
            get {
                if ((this.inputFertiliserField == null)) {
                    this.inputFertiliserField = new ReportUnitItemType();
                }
                return this.inputFertiliserField;
            }
            set {
                this.inputFertiliserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputSupplements {
            get {
                if ((this.inputsupplementsField == null)) {
                    this.inputsupplementsField = new ReportUnitItemType();
                }
                return this.inputsupplementsField;
            }
            set {
                this.inputsupplementsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputOther {
            get {
                if ((this.inputOtherField == null)) {
                    this.inputOtherField = new ReportUnitItemType();
                }
                return this.inputOtherField;
            }
            set {
                this.inputOtherField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType LossToWater {
            get {
                if ((this.lossToWaterField == null)) {
                    this.lossToWaterField = new ReportUnitItemType();
                }
                return this.lossToWaterField;
            }
            set {
                this.lossToWaterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemExtendedType LossFromEffluentPond {
            get {
                if ((this.lossFromEffluentPondField == null)) {
                    this.lossFromEffluentPondField = new ReportUnitItemExtendedType();
                }
                return this.lossFromEffluentPondField;
            }
            set {
                this.lossFromEffluentPondField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType SoilLossRisk {
            get {
                if ((this.soilLossRiskField == null)) {
                    this.soilLossRiskField = new ReportUnitItemType();
                }
                return this.soilLossRiskField;
            }
            set {
                this.soilLossRiskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType FertiliserLossRisk {
            get {
                if ((this.fertiliserLossRiskField == null)) {
                    this.fertiliserLossRiskField = new ReportUnitItemType();
                }
                return this.fertiliserLossRiskField;
            }
            set {
                this.fertiliserLossRiskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType EffluentLossRisk {
            get {
                if ((this.effluentLossRiskField == null)) {
                    this.effluentLossRiskField = new ReportUnitItemType();
                }
                return this.effluentLossRiskField;
            }
            set {
                this.effluentLossRiskField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType PSurplus {
            get {
                if ((this.pSurplusField == null)) {
                    this.pSurplusField = new ReportUnitItemType();
                }
                return this.pSurplusField;
            }
            set {
                this.pSurplusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public bool FlagFertiliserWarning {
            get {
                return this.fertiliserWarningField;
            }
            set {
                this.fertiliserWarningField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class AnalysisNitrogenReportType : ScenarioReportType {
        
        private ReportUnitItemType inputfertiliserField;
        
        private ReportUnitItemType inputcloverField;
        
        private ReportUnitItemType inputOtherField;
        
        private ReportUnitItemExtendedType lossToWaterField;
        
        private ReportUnitItemExtendedType lossFromEffluentPondField;
        
        private ReportUnitItemType n2oEmissionsField;
        
        private ReportUnitItemExtendedType pastoralFromSurplusField;
        
        private ReportUnitItemExtendedType PastoralConversionEfficencyField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputClover {
            get {
                if ((this.inputcloverField == null)) {
                    this.inputcloverField = new ReportUnitItemType();
                }
                return this.inputcloverField;
            }
            set {
                this.inputcloverField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputFertiliser {
            get {
                if ((this.inputfertiliserField == null)) {
                    this.inputfertiliserField = new ReportUnitItemType();
                }
                return this.inputfertiliserField;
            }
            set {
                this.inputfertiliserField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType InputOther {
            get {
                if ((this.inputOtherField == null)) {
                    this.inputOtherField = new ReportUnitItemType();
                }
                return this.inputOtherField;
            }
            set {
                this.inputOtherField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemExtendedType LossToWater {
            get {
                if ((this.lossToWaterField == null)) {
                    this.lossToWaterField = new ReportUnitItemExtendedType();
                }
                return this.lossToWaterField;
            }
            set {
                this.lossToWaterField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemExtendedType LossFromEffluentPond {
            get {
                if ((this.lossFromEffluentPondField == null)) {
                    this.lossFromEffluentPondField = new ReportUnitItemExtendedType();
                }
                return this.lossFromEffluentPondField;
            }
            set {
                this.lossFromEffluentPondField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ReportUnitItemType N2OEmissions {
            get {
                if ((this.n2oEmissionsField == null)) {
                    this.n2oEmissionsField = new ReportUnitItemType();
                }
                return this.n2oEmissionsField;
            }
            set {
                this.n2oEmissionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ReportUnitItemExtendedType PastoralFromSurplus {
            get {
                return this.pastoralFromSurplusField;
            }
            set {
                this.pastoralFromSurplusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=true)]
        public ReportUnitItemExtendedType PastoralConversionEfficency {
            get {
                return this.PastoralConversionEfficencyField;
            }
            set {
                this.PastoralConversionEfficencyField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(NPoolsReportType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(ChangeInNPoolsReportType))]
    public class BlockLineChartReportType : BlockReportType {

        private string titleField;

        private string yAxisTitleField;

        private string xAxisTitleField;

        private System.Collections.Generic.List<LineChartSeriesReportType> seriesField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Title {
            get {
                return this.titleField;
            }
            set {
                this.titleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string YAxisTitle {
            get {
                return this.yAxisTitleField;
            }
            set {
                this.yAxisTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string XAxisTitle {
            get {
                return this.xAxisTitleField;
            }
            set {
                this.xAxisTitleField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Series", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<LineChartSeriesReportType> ListOfSeries {
            get {
                if ((this.seriesField == null)) {
                    this.seriesField = new System.Collections.Generic.List<LineChartSeriesReportType>();
                }
                return this.seriesField;
            }
            set {
                this.seriesField = value;
            }
        }

        public void AddSeries(LineChartSeriesReportType series)
        {
            this.ListOfSeries.Add(series);
        }

        public LineChartSeriesReportType GetSeries(string key)
        {
            return GetSeries(key, 0);
        }

        public LineChartSeriesReportType GetSeries(string key, int year )
        {
            return this.ListOfSeries.Single(d => d.Key == key && d.Year == year);
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class ChangeInNPoolsReportType : BlockLineChartReportType {
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class NPoolsReportType : BlockLineChartReportType {
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
    public class LineChartSeriesReportType {

        private string keyField;

        private string legendTextField;

        private int yearField;

        private System.Collections.Generic.List<LineChartPointReportType> pointsField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Key {
            get {
                return this.keyField;
            }
            set {
                this.keyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string LegendText {
            get {
                return this.legendTextField;
            }
            set {
                this.legendTextField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int Year {
            get {
                return this.yearField;
            }
            set {
                this.yearField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Point", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public System.Collections.Generic.List<LineChartPointReportType> Points {
            get {
                if ((this.pointsField == null)) {
                    this.pointsField = new System.Collections.Generic.List<LineChartPointReportType>();
                }
                return this.pointsField;
            }
            set {
                this.pointsField = value;
            }
        }

        [XmlIgnore()]
        public System.Drawing.Color LineColor {get;set;}

        public LineChartSeriesReportType() : this(null,null,0)
        {
        }

        public LineChartSeriesReportType(string key, string title, int year)
        {
            this.Key = key;
            this.LegendText = title;
            this.Year = year;
        }

        public void AddPoint(MonthEnum x, double y)
        {
            Points.RemoveAll(d => d.X == x);
            Points.Add(new LineChartPointReportType() { X = x, Y = y });
        }

        public void AddToPoint(MonthEnum x, double numberToAdd)
        {
            LineChartPointReportType point = GetPoint(x);
            if (point == null)
            {
                AddPoint(x,numberToAdd);
            }
            else
            {
                point.Y = point.Y + numberToAdd;
            }
        }

        public LineChartPointReportType GetPoint(MonthEnum month)
        {
            return Points.SingleOrDefault(d => d.X == month);
        }
    }
}
