using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema {

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
public class LimeType : NutrientProductType {
    
    private string materialField;
    
    private int rate_haField;
    
    private bool rate_haFieldSpecified;
    
    private bool isDissolvedWithinYearField;
    
    private bool isDissolvedWithinYearFieldSpecified;
    
    private FertiliserUnitsEnum unitsField;
    
    private bool unitsFieldSpecified;
    
    private int limeCapitalYearsField;
    
    private bool limeCapitalYearsFieldSpecified;
    
    private bool forPreviousYearField;
    
    private bool forPreviousYearFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Material {
        get {
            return this.materialField;
        }
        set {
            this.materialField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Rate_ha {
        get {
            return this.rate_haField;
        }
        set {
            this.rate_haField = value;
            this.rate_haFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool Rate_haSpecified {
        get {
            return this.rate_haFieldSpecified;
        }
        set {
            this.rate_haFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool IsDissolvedWithinYear {
        get {
            return this.isDissolvedWithinYearField;
        }
        set {
            this.isDissolvedWithinYearField = value;
            this.isDissolvedWithinYearFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool IsDissolvedWithinYearSpecified {
        get {
            return this.isDissolvedWithinYearFieldSpecified;
        }
        set {
            this.isDissolvedWithinYearFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public FertiliserUnitsEnum Units {
        get {
            return this.unitsField;
        }
        set {
            this.unitsField = value;
            this.unitsFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool UnitsSpecified {
        get {
            return this.unitsFieldSpecified;
        }
        set {
            this.unitsFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int LimeCapitalYears {
        get {
            return this.limeCapitalYearsField;
        }
        set {
            this.limeCapitalYearsField = value;
            this.limeCapitalYearsFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool LimeCapitalYearsSpecified {
        get {
            return this.limeCapitalYearsFieldSpecified;
        }
        set {
            this.limeCapitalYearsFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool ForPreviousYear {
        get {
            return this.forPreviousYearField;
        }
        set {
            this.forPreviousYearField = value;
            this.forPreviousYearFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool ForPreviousYearSpecified {
        get {
            return this.forPreviousYearFieldSpecified;
        }
        set {
            this.forPreviousYearFieldSpecified = value;
        }
    }

    public static double GetKgPerHaFactor(double area, FertiliserUnitsEnum unit)
    {
        double limeRate = 0.0;
        if (unit == FertiliserUnitsEnum.kgha)
        {
            limeRate = 1.0;
        }
        else if (area > 0)
        {
            if (unit == FertiliserUnitsEnum.kg)
            {
                limeRate = 1.0 / area;
            }
            else if (unit == FertiliserUnitsEnum.tonnes)
            {
                limeRate = 1000.0 / area;
            }
        }
        return limeRate;
    }
    
    public static double GetTonneEquivalent(double limeRate, double area, FertiliserUnitsEnum unit)
    {
        if (unit == FertiliserUnitsEnum.tonnes)
        {
            return limeRate;
        }
        if (unit == FertiliserUnitsEnum.kg)
        {
            return limeRate / 1000.0;
        }
        if (unit == FertiliserUnitsEnum.kgha)
        {
            return (limeRate / 1000.0) * area;
        }
        return 0.0;
    }

    public static double GetTonnePerHa(double limeRate, double area,
        FertiliserUnitsEnum unit)
    {
        if (unit == FertiliserUnitsEnum.tonnes)
        {
            return limeRate / area;
        }
        if (unit == FertiliserUnitsEnum.kg)
        {
            return (limeRate / 1000.0) / area;
        }
        return limeRate / 1000.0;
    }

    public bool IsCustom()
    {
        return Name != null && Name.Equals("CUSTOM", 
            System.StringComparison.CurrentCultureIgnoreCase);
    }

    public void ValidateRateDissolvesAt(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys, BlockType block)
    {
        if (IsDissolvedWithinYear && LimeCapitalYears > 0)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                "LimeType.IsDissolved", 
                string.Format(
                    "For block {0} and lime fertiliser with ID {1} the number of years since lime was applied has been entered and lime dissolves in 1 year is selected - please clarify",
                    block.Name, ID), ErrorTypeEnum.Error);
        }
    }

    public void ValidatePreviousYearsAppliedWhenNotDissolved(
        IErrorContainer errorHandler, ErrorValueDictionary errorKeys, 
        BlockType block)
    {
        if (LimeCapitalYears == 0 && !IsDissolvedWithinYear)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                "PreviousLimeType.LimeCapitalYears",
                string.Format(
                    "For lime applied in previous years, enter number of years since applied for Block {0}",
                    ID));
        }
    }

    public void ValidateRatePerBlockArea(BlockType block, 
        IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        double limeRatePerHaInTonnes = 
            GetTonnePerHa(Rate_ha, block.Area_ha, Units);
        if (limeRatePerHaInTonnes > 25.0 && block.Area_ha > 0.0)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                "LimeType.ApplicationRatePerHa", 
                string.Format(
                    "Lime rate for Block ID {0} must be 25 T/ha or less",
                    block.ID),
                ErrorTypeEnum.Error);
        }
    }
    
    [ValidationRequired]
    public void ValidateMaterial(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        if (string.IsNullOrEmpty(Material))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                "LimeType.Material", 
                "Lime material is required for all Lime nutrient products");
        }
    }
    
    [ValidationRequired]
    public void ValidateApplicationRate(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        if (!string.IsNullOrEmpty(Material) && Rate_ha <= 0)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "LimeType.ApplicationRate", 
                "Rate of application of Lime materials must be greater than 0");
        }
    }
    
    [ValidationRequired]
    public void ValidateUnits(IErrorContainer errorHandler, 
        ErrorValueDictionary errorKeys)
    {
        if (Units == FertiliserUnitsEnum.Undefined)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "LimeType.Units", 
                "You must select a value for units.");
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
public class FertiliserProductType : NutrientProductType {
    
    private string manufacturerField;
    
    private string productNameField;
    
    private int amountField;
    
    private bool amountFieldSpecified;
    
    private FertiliserUnitsEnum unitsField;
    
    private bool unitsFieldSpecified;
    
    private NutrientNTypeEnum nTypeField;
    
    private bool nTypeFieldSpecified;
    
    private NutrientPTypeEnum pTypeField;
    
    private bool pTypeFieldSpecified;
    
    private NutrientSTypeEnum sTypeField;
    
    private bool sTypeFieldSpecified;
    
    private NutrientMgTypeEnum mgTypeField;
    
    private bool mgTypeFieldSpecified;
    
    private double percentElementalSField;
    
    private bool percentElementalSFieldSpecified;
    
    private bool importedField;
    
    private double highRiskPField;
    
    private double winterNField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Manufacturer {
        get {
            return this.manufacturerField;
        }
        set {
            this.manufacturerField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string ProductName {
        get {
            return this.productNameField;
        }
        set {
            this.productNameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Amount {
        get {
            return this.amountField;
        }
        set {
            this.amountField = value;
            this.amountFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool AmountSpecified {
        get {
            return this.amountFieldSpecified;
        }
        set {
            this.amountFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public FertiliserUnitsEnum Units {
        get {
            return this.unitsField;
        }
        set {
            this.unitsField = value;
            this.unitsFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool UnitsSpecified {
        get {
            return this.unitsFieldSpecified;
        }
        set {
            this.unitsFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public NutrientNTypeEnum NType {
        get {
            return this.nTypeField;
        }
        set {
            this.nTypeField = value;
            this.nTypeFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool NTypeSpecified {
        get {
            return this.nTypeFieldSpecified;
        }
        set {
            this.nTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public NutrientPTypeEnum PType {
        get {
            return this.pTypeField;
        }
        set {
            this.pTypeField = value;
            this.pTypeFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool PTypeSpecified {
        get {
            return this.pTypeFieldSpecified;
        }
        set {
            this.pTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public NutrientSTypeEnum SType {
        get {
            return this.sTypeField;
        }
        set {
            this.sTypeField = value;
            this.sTypeFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool STypeSpecified {
        get {
            return this.sTypeFieldSpecified;
        }
        set {
            this.sTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public NutrientMgTypeEnum MgType {
        get {
            return this.mgTypeField;
        }
        set {
            this.mgTypeField = value;
            this.mgTypeFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool MgTypeSpecified {
        get {
            return this.mgTypeFieldSpecified;
        }
        set {
            this.mgTypeFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double PercentElementalS {
        get {
            return this.percentElementalSField;
        }
        set {
            this.percentElementalSField = value;
            this.percentElementalSFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool PercentElementalSSpecified {
        get {
            return this.percentElementalSFieldSpecified;
        }
        set {
            this.percentElementalSFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool Imported {
        get {
            return this.importedField;
        }
        set {
            this.importedField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double HighRiskP {
        get {
            return this.highRiskPField;
        }
        set {
            this.highRiskPField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double WinterN {
        get {
            return this.winterNField;
        }
        set {
            this.winterNField = value;
        }
    }
    
    [ValidationRequired]
    public void ValidateImported(IErrorContainer errorHandler, 
        ErrorValueDictionary errorKeys)
    {
        if (Imported)
        {
            // import validation
            if (WinterN < 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.WinterN",
                    string.Format(
                        "There is no WinterN value supplied for imported fertiliser {0}",
                        ProductName));
            }

            if (HighRiskP < 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.HighRiskP",
                    string.Format(
                        "There is no High Risk P rate supplied for imported fertiliser {0}",
                        ProductName));
            }
        }
    }
    
    [ValidationRequired]
    public void Validate(IErrorContainer errorHandler, 
        ErrorValueDictionary errorKeys)
    {
        if (string.IsNullOrWhiteSpace(Manufacturer))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "FertiliserProductType.Manufacturer", 
                "There is no manufacturer available for this product");
        }

        if (Amount <= 0)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "FertiliserProductType.Amount", 
                "Fertiliser product amount must be greater than 0");
        }

        if (Units == FertiliserUnitsEnum.Undefined)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "FertiliserProductType.Units", 
                "Fertiliser product units must be selected");
        }

        if (string.IsNullOrWhiteSpace(ProductName))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "FertiliserProductType.ProductName", 
                "A fertiliser product is required and must have a valid name");
        }

        else
        {
            if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients", 
                    "Product nutrient rates must be greater than 0");
            }
            if (NutrientAnalysis.ListOfNutrients.Sum(p => p.Value) == 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients", 
                    string.Format(
                        "Product nutrient rates are required for {0}",
                        ProductName));
            }

            var nitrogen = 
                NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.N);
            
            if (NType == NutrientNTypeEnum.None && 
                nitrogen.Value > 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.N", 
                    string.Format(
                        "NType is not defined for fertiliser product {0}", 
                        ProductName));
            }
            else if (NType != NutrientNTypeEnum.None &&
                     nitrogen.Value <= 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.N", 
                    string.Format(
                        "Fertiliser nitrogen is not defined for product {0}", 
                        ProductName));
            } 
            
            var phosporus = 
                NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.P);
            
            if (PType == NutrientPTypeEnum.None &&
                phosporus.Value > 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.P", 
                    string.Format(
                        "PType is not defined for fertiliser product {0}", 
                        ProductName));
            }
            else if (PType != NutrientPTypeEnum.None &&
                     phosporus.Value <= 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.P", 
                    string.Format(
                        "Fertiliser phosphorus is not defined for product {0}", 
                        ProductName));
            }            
            
            var magnesium = 
                NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Mg);
            
            if (MgType == NutrientMgTypeEnum.None &&
                magnesium.Value > 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.Mg", 
                    string.Format(
                        "MgType is not defined for product {0}", 
                        ProductName));
            }
            else if (MgType != NutrientMgTypeEnum.None &&
                     magnesium.Value <= 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.Nutrients.Mg", 
                    string.Format(
                        "Fertiliser magnesium is not defined for product {0}", 
                        ProductName));
            }         
        }
        if (!Imported)
        {
            if (WinterN > 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.WinterN", 
                    string.Format(
                        "WinterN value is not valid for non imported fertiliser {0}",
                        ProductName));
            }

            if (HighRiskP > 0.0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys,
                    "FertiliserProductType.HighRiskP", 
                    string.Format(
                        "High Risk P rate is not valid for non imported fertiliser {0}",
                        ProductName));
            }
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(OtherStockEnterpriseType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(BeefEnterpriseType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(DairyGoatEnterpriseType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(DeerEnterpriseType))]
[System.Xml.Serialization.XmlIncludeAttribute(typeof(SheepEnterpriseType))]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
public class NonDairyEnterpriseType : LivestockEnterpriseType {
    
    private int numberOfRSUField;
    
    private bool numberOfRSUFieldSpecified;
    
    private double parturitionPercentageField;
    
    private bool parturitionPercentageFieldSpecified;
    
    private double weaningWeight_kgField;
    
    private bool weaningWeight_kgFieldSpecified;
    
    private int parturitionDayField;
    
    private bool parturitionDayFieldSpecified;
    
    private MonthEnum parturitionMonthField;
    
    private bool parturitionMonthFieldSpecified;
    
    private int weaningDayField;
    
    private bool weaningDayFieldSpecified;
    
    private MonthEnum weaningMonthField;
    
    private bool weaningMonthFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int NumberOfRSU {
        get {
            return this.numberOfRSUField;
        }
        set {
            this.numberOfRSUField = value;
            this.numberOfRSUFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool NumberOfRSUSpecified {
        get {
            return this.numberOfRSUFieldSpecified;
        }
        set {
            this.numberOfRSUFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double ParturitionPercentage {
        get {
            return this.parturitionPercentageField;
        }
        set {
            this.parturitionPercentageField = value;
            this.parturitionPercentageFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool ParturitionPercentageSpecified {
        get {
            return this.parturitionPercentageFieldSpecified;
        }
        set {
            this.parturitionPercentageFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double WeaningWeight_kg {
        get {
            return this.weaningWeight_kgField;
        }
        set {
            this.weaningWeight_kgField = value;
            this.weaningWeight_kgFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool WeaningWeight_kgSpecified {
        get {
            return this.weaningWeight_kgFieldSpecified;
        }
        set {
            this.weaningWeight_kgFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int ParturitionDay {
        get {
            return this.parturitionDayField;
        }
        set {
            this.parturitionDayField = value;
            this.parturitionDayFieldSpecified = true;
        }
    }
    
    [XmlIgnore]
    public bool ParturitionDaySpecified {
        get {
            return this.parturitionDayFieldSpecified;
        }
        set {
            this.parturitionDayFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public MonthEnum ParturitionMonth {
        get {
            return this.parturitionMonthField;
        }
        set {
            this.parturitionMonthField = value;
            this.parturitionMonthFieldSpecified = true;
        }
    }
    
    [XmlIgnore]
    public bool ParturitionMonthSpecified {
        get {
            return this.parturitionMonthFieldSpecified;
        }
        set {
            this.parturitionMonthFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int WeaningDay {
        get {
            return this.weaningDayField;
        }
        set {
            this.weaningDayField = value;
            this.weaningDayFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool WeaningDaySpecified {
        get {
            return this.weaningDayFieldSpecified;
        }
        set {
            this.weaningDayFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public MonthEnum WeaningMonth {
        get {
            return this.weaningMonthField;
        }
        set {
            this.weaningMonthField = value;
            this.weaningMonthFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool WeaningMonthSpecified {
        get {
            return this.weaningMonthFieldSpecified;
        }
        set {
            this.weaningMonthFieldSpecified = value;
        }
    }

    public virtual int DefaultBirthPercentage
    {
        get { return 0; }
    }

    
    public override bool IsAnimalOnFarmOnMonth(
        OverseerAnalysisTypeScenario scenario, MonthEnum month)
    {
        switch (SpecificationMethod)
        {
            case SpecificationMethodEnum.MonthlyStockRec:
                return GetStockRecAnimalNumbersOnFarmOnMonth(month) > 0;
            case SpecificationMethodEnum.RSU:
                return GetWinterGrazingPercentageOffOnMonth(scenario, month) < 100;
        }

        throw new System.NotImplementedException(string.Format(
            "{0} is not supported for the enterprise {1} [{2}]", 
            SpecificationMethod.ToString(), Name, ID));
    }
    
    [ValidationRequired]
    public virtual void ValidateRSU(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        if (NumberOfRSU <= 0 && 
            SpecificationMethod == SpecificationMethodEnum.RSU)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "LivestockEnterpriseType.RSU", 
                "Must be greater than 0");
        }
    }

    [ValidationRequired]
    public void ValidateWeaningDates(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        ValidateDateGroup(WeaningDay, WeaningMonth,
            "LivestockEnterpriseType.WeaningDayMonth",
            errorHandler, errorKeys);
    }

    [ValidationRequired]
    public void ValidateCalvingDates(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        ValidateDateGroup(ParturitionDay, ParturitionMonth,
            "LivestockEnterpriseType.ParturitionDayMonth", errorHandler,
            errorKeys);
    }
    
    private void ValidateDateGroup(int dayOfMonth, MonthEnum month,
        string errorKey, IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        if (month != MonthEnum.Undefined)
        {
            if (MonthEnumEnumerator.DayIsNotValid(month, dayOfMonth))
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                    errorKey,
                    string.Format(
                        "An invalid day of {2} has been supplied for the month {0} of enterprise {1}",
                        month, this, dayOfMonth));
                
            }
        }
        else 
        {
            if (dayOfMonth > 0)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, 
                    errorKey,
                    string.Format(
                        "An invalid day of {2} has been supplied for the month {0} of enterprise {1}",
                        month, this, dayOfMonth));
            }            
        }        
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
public class OtherStockEnterpriseType : LivestockEnterpriseType {
    
    private System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> listOfGoatsField;
    
    private System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> listOfHorsesField;
    
    private System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> listOfCamelidsField;
    
    private System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> listOfUserDefinedStockField;
    
    [System.Xml.Serialization.XmlArrayItemAttribute("OtherNumber", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> ListOfGoats {
        get {
            if ((this.listOfGoatsField == null))
            {
                this.listOfGoatsField = 
                    new System.Collections.Generic.List<OtherStockNumberTypeOtherNumber>();
            }
            return this.listOfGoatsField;
        }
        set {
            this.listOfGoatsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("OtherNumber", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> ListOfHorses {
        get {
            if ((this.listOfHorsesField == null))
            {
                this.listOfHorsesField = 
                    new System.Collections.Generic.List<OtherStockNumberTypeOtherNumber>();
            }
            return this.listOfHorsesField;
        }
        set {
            this.listOfHorsesField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("OtherNumber", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> ListOfCamelids {
        get {
            if ((this.listOfCamelidsField == null))
            {
                this.listOfCamelidsField = 
                    new System.Collections.Generic.List<OtherStockNumberTypeOtherNumber>();
            }
            return this.listOfCamelidsField;
        }
        set {
            this.listOfCamelidsField = value;
        }
    }
    
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [System.Xml.Serialization.XmlArrayItemAttribute("OtherNumber", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public System.Collections.Generic.List<OtherStockNumberTypeOtherNumber> ListOfUserDefinedStock {
        get {
            if ((this.listOfUserDefinedStockField == null))
            {
                this.listOfUserDefinedStockField = 
                    new System.Collections.Generic.List<OtherStockNumberTypeOtherNumber>();
            }
            return this.listOfUserDefinedStockField;
        }
        set {
            this.listOfUserDefinedStockField = value;
        }
    }
    
    public override int Order
    {
        get
        {
            return 7;
        }
    }
    
    public bool HasValues()
    {
        return ListOfGoats.Count > 0 || ListOfHorses.Count > 0 ||
               ListOfCamelids.Count > 0 || ListOfUserDefinedStock.Count > 0;
    }
    
    public override string ToString()
    {
        return "Other";
    }
    
    public override bool IsAnimalOnFarmOnMonth(
        OverseerAnalysisTypeScenario scenario, MonthEnum month)
    {
        throw new System.NotSupportedException(
            "This method is not supported for other enterprises");
    }
    
    protected override System.Collections.Generic.List<StockClassType>
        GetListOfStockRecs()
    {
        throw new System.NotSupportedException(
            "Other enterprises do not have monthly stock reconcilation");
    }
    
    [ValidationRequired]
    public void ValidateDataEntered(IErrorContainer errorHandler, 
        ErrorValueDictionary errorKeys)
    {
        if (!HasValues())
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                "OtherStockEnterpriseType.ValidateDataEntered",
                string.Format(
                    "Insufficient information has been entered describing other stock for enterprise {0} [{1}]. Stock numbers for at least one stock class is required.", 
                    Name, ID), 
                ErrorTypeEnum.Warning);
        }
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, 
    Namespace="overseer.org.nz")]
public class OtherStockNumberTypeOtherNumber {
    
    private string nameField;
    
    private int numberField;
    
    private bool numberFieldSpecified;
    
    private double rSUField;
    
    private bool rSUFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string Name {
        get {
            return this.nameField;
        }
        set {
            this.nameField = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public int Number {
        get {
            return this.numberField;
        }
        set {
            this.numberField = value;
            this.numberFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool NumberSpecified {
        get {
            return this.numberFieldSpecified;
        }
        set {
            this.numberFieldSpecified = value;
        }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double RSU {
        get {
            return this.rSUField;
        }
        set {
            this.rSUField = value;
            this.rSUFieldSpecified = true;
        }
    }

    [XmlIgnore]
    public bool RSUSpecified {
        get {
            return this.rSUFieldSpecified;
        }
        set {
            this.rSUFieldSpecified = value;
        }
    }
    
    public void ValidateRSUAmount(IErrorContainer errorHandler,
        ErrorValueDictionary errorKeys)
    {
        if (RSU <= 0 || RSU > 15)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                string.Format("OtherStockEnterpriseType.RSU"), 
                string.Format(
                    "Revised stock units for {0} must be greater than 0 and less than 15", Name));
        }

        if (Number <= 0)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                string.Format("OtherStockEnterpriseType.Amount"), 
                string.Format(
                    "No stock number specified for {0}", Name));
        }
    }
    
    public void ValidateName(IErrorContainer errorHandler, 
        ErrorValueDictionary errorKeys)
    {
        if (string.IsNullOrWhiteSpace(Name))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                string.Format("OtherStockEnterpriseType.Name"), 
                string.Format(
                    "A name is required for other stock numbers"));
        }
    }
}

}
