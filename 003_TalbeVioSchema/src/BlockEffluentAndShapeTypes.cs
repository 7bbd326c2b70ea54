namespace TalbeVio.Schema
{
  using System.Linq;
  using System.Xml.Serialization;

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace = "overseer.org.nz")] 
  public  class BlockEffluentApplicationType {
    private System.Collections.Generic.List<SolidEffluentAppType> listOfSolidEffAppsField;
    private bool liquidEffluentFromDairyField;
    private bool liquidEffluentFromDairyFieldSpecified;
    private bool liquidEffluentFromWPField;
    private bool liquidEffluentFromWPFieldSpecified;
    private EffluentAppRatesEnum applicationDepthField;
    private bool applicationDepthFieldSpecified;
    private bool activeManagementField;
    private bool activeManagementFieldSpecified;
    private double areaEffluentField;
    private bool areaEffluentFieldSpecified;
    private bool effImportDairyField;
    private bool effImportDairyFieldSpecified;
    private bool effImportPigField;
    private bool effImportPigFieldSpecified;
    private System.Collections.Generic.List<MonthEnum> listOfMonthsEffluentApplied;

    [System.Xml.Serialization.XmlArrayItemAttribute("SolidEffluentApp", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<SolidEffluentAppType> ListOfSolidEffApps {
      get {
        if (this.listOfSolidEffAppsField == null) {
          this.listOfSolidEffAppsField = new System.Collections.Generic.List<SolidEffluentAppType>();
        }
        return this.listOfSolidEffAppsField;
      }
      set {
        this.listOfSolidEffAppsField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool LiquidEffluentFromDairy {
      get {
        return this.liquidEffluentFromDairyField;
      }
      set {
        this.liquidEffluentFromDairyField = value;
        this.liquidEffluentFromDairyFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LiquidEffluentFromDairySpecified {
      get {
        return this.liquidEffluentFromDairyFieldSpecified;
      }
      set {
        this.liquidEffluentFromDairyFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool LiquidEffluentFromWP {
      get {
        return this.liquidEffluentFromWPField;
      }
      set {
        this.liquidEffluentFromWPField = value;
        this.liquidEffluentFromWPFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool LiquidEffluentFromWPSpecified {
      get {
        return this.liquidEffluentFromWPFieldSpecified;
      }
      set {
        this.liquidEffluentFromWPFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public EffluentAppRatesEnum ApplicationDepth {
      get {
        return this.applicationDepthField;
      }
      set {
        this.applicationDepthField = value;
        this.applicationDepthFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ApplicationDepthSpecified {
      get {
        return this.applicationDepthFieldSpecified;
      }
      set {
        this.applicationDepthFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool ActiveManagement {
      get {
        return this.activeManagementField;
      }
      set {
        this.activeManagementField = value;
        this.activeManagementFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool ActiveManagementSpecified {
      get {
        return this.activeManagementFieldSpecified;
      }
      set {
        this.activeManagementFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public double AreaEffluent {
      get {
        return this.areaEffluentField;
      }
      set {
        this.areaEffluentField = value;
        this.areaEffluentFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool AreaEffluentSpecified {
      get {
        return this.areaEffluentFieldSpecified;
      }
      set {
        this.areaEffluentFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool EffImportDairy {
      get {
        return this.effImportDairyField;
      }
      set {
        this.effImportDairyField = value;
        this.effImportDairyFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EffImportDairySpecified {
      get {
        return this.effImportDairyFieldSpecified;
      }
      set {
        this.effImportDairyFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public bool EffImportPig {
      get {
        return this.effImportPigField;
      }
      set {
        this.effImportPigField = value;
        this.effImportPigFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool EffImportPigSpecified {
      get {
        return this.effImportPigFieldSpecified;
      }
      set {
        this.effImportPigFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlArrayItemAttribute("MonthEffluentApplied", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<MonthEnum> ListOfMonthsEffluentApplied {
      get {
        if (this.listOfMonthsEffluentApplied == null)
        {
            this.listOfMonthsEffluentApplied = new System.Collections.Generic.List<MonthEnum>();
        }
        return this.listOfMonthsEffluentApplied;
      }
      set {
        this.listOfMonthsEffluentApplied = value;
      }
    }

    public bool UseMonthlyApplication()
    {
        return this.ListOfMonthsEffluentApplied.Any(p => p != MonthEnum.Undefined);
    }

    public bool IsLiquidEffluentApplied()
    {
        return this.LiquidEffluentFromDairy || this.LiquidEffluentFromWP || this.EffImportDairy || this.EffImportPig;
    }

    [ValidationRequired]
    public void ValidateEffluent(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        if (this.IsLiquidEffluentApplied())
        {
            this.ValidateLiquidSources(scenario, errorHandler, errorKeys);
            this.ValidateSolidApplications(scenario, errorHandler, errorKeys);
            if (this.ApplicationDepth == EffluentAppRatesEnum.Undefined)
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.ApplicationDepth", "You must select an application depth when liquid effluent is applied to blocks");
            }
        }
        else if (this.AreaEffluent > 0d)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.InvalidAreaEffluent", "Percentage of block that effluent is applied to should be zero when no effluent is applied.");
        }
    }

    private bool HasSolidSource(SolidEffluentSourceEnum source)
    {
        return this.ListOfSolidEffApps.Any(d => d.SolidEffluentSource == source);
    }

    private void ValidateSolidApplications(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        if (this.HasSolidSource(SolidEffluentSourceEnum.Pondsolidssludge)
            && scenario.Management.FarmDairyEffluentSystem.PondsSolidsDisposal != SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Pondsolidssludge",
                "The option to add solids/sludge from pond has been selected bute no such solids", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Holdingpondseparatedsolids)
            && scenario.Management.FarmDairyEffluentSystem.SeparatedSolidsDisposal != SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Holdingpondseparatedsolids",
                "The option to add solids/sludge from holding pond has been selected but no such solids", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Pondsolidssludgewinteringpad)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentWPPondSlurryExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Pondsolidssludgewinteringpad",
                "The option to add pond solids/sludge from wintering pad/barn/animal shelter system has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Solidsfromwinteringpad)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentWPSolidDisposalExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Solidsfromwinteringpad",
                "The option to add solids from wintering pad/barn/animal shelter system has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Solidsfromfeedpad)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentFeedPadExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Solidsfromfeedpad",
                "The option to add solids from feed pad has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Solidsfromloafingpad)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentStandoffPadExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Solidsfromloafingpad",
                "The option to add solids from loafing pad has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.Importeddairyeffluent)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentImportedDairyExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.Importeddairyeffluent",
                "The option to add imported dairy solids has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.ImportedpiggeryeffluentScreened)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentImportedPiggeryScreenedExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.ImportedpiggeryeffluentScreened",
                "The option to add imported piggery solids (screened) has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }

        if (this.HasSolidSource(SolidEffluentSourceEnum.ImportedpiggeryeffluentPond)
            && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.SolidEffluentImportedPiggeryPondsExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.SolidEffluentSource.ImportedpiggeryeffluentPond",
                "The option to add imported piggery solids (pond) has been selected but no such solids exist", ErrorTypeEnum.Warning);
        }
    }

    private void ValidateLiquidSources(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        if (this.LiquidEffluentFromDairy && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.LiquidEffluentDisposalDairyExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.LiquidEffluentFromDairy",
                "The farm has no liquid farm dairy effluent for application to land but block farm dairy effluent application has been selected", ErrorTypeEnum.Warning);
        }

        if (this.LiquidEffluentFromWP && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.LiquidEffluentWinteringPadExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.LiquidEffluentFromWP",
                "The farm has no effluent from wintering pad/shelters for direct application but block wintering pad/shelters application has been selected", ErrorTypeEnum.Warning);
        }

        if (this.EffImportPig && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.LiquidImportedEffluentPiggeryExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.EffImportPig",
                "The farm has no imported piggery liquid effluent for direct application but imported piggery effluent has been selected", ErrorTypeEnum.Warning);
        }

        if (this.EffImportDairy && !TalbeVio.Schema.Logic.Resources.EffluentValidationHelper.LiquidImportedEffluentDairyExists(scenario))
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "BlockEffluentApplicationType.EffImportDairy",
                "The farm has no imported dairy liquid effluent for direct application but imported dairy effluent has been selected", ErrorTypeEnum.Warning);
        }
    }
  }
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
  public class SolidEffluentAppType {
    private SolidEffluentSourceEnum solidEffluentSourceField;
    private bool solidEffluentSourceFieldSpecified;
    private MonthEnum monthField;
    private bool monthFieldSpecified;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public SolidEffluentSourceEnum SolidEffluentSource {
      get {
        return this.solidEffluentSourceField;
      }
      set {
        this.solidEffluentSourceField = value;
        this.solidEffluentSourceFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool SolidEffluentSourceSpecified {
      get {
        return this.solidEffluentSourceFieldSpecified;
      }
      set {
        this.solidEffluentSourceFieldSpecified = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public MonthEnum Month {
      get {
        return this.monthField;
      }
      set {
        this.monthField = value;
        this.monthFieldSpecified = true;
      }
    }
    
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public bool MonthSpecified {
      get {
        return this.monthFieldSpecified;
      }
      set {
        this.monthFieldSpecified = value;
      }
    }

    [ValidationRequired]
    public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        if (!this.SolidEffluentSourceSpecified)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "SolidEffluentAppType.Source", "A solid effluent source is required for any block effluent solid applications.");
        }

        if (this.Month == MonthEnum.Undefined)
        {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "SolidEffluentAppType.MonthApplied", string.Format("The month applied is required for solid effluent application with source {0}.", this.SolidEffluentSource));
        }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
  public class PointType {
    private float latitudeField;
    private float longitudeField;
    private float altitudeField;
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Latitude {
      get {
        return this.latitudeField;
      }
      set {
        this.latitudeField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Longitude {
      get {
        return this.longitudeField;
      }
      set {
        this.longitudeField = value;
      }
    }
    
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public float Altitude {
      get {
        return this.altitudeField;
      }
      set {
        this.altitudeField = value;
      }
    }
  }

  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="overseer.org.nz")]
  public class ShapeType {
    private System.Collections.Generic.List<PointType> listOfPointsField;
    
    [System.Xml.Serialization.XmlArrayItemAttribute("Point", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public System.Collections.Generic.List<PointType> ListOfPoints {
      get {
        if ((this.listOfPointsField == null)) {
          this.listOfPointsField = new System.Collections.Generic.List<PointType>();
        }
        return this.listOfPointsField;
      }
      set {
        this.listOfPointsField = value;
      }
    }
  }
}
