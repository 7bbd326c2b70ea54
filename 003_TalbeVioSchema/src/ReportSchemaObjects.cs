using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.Schema;
using TalbeVio.Schema.Logic;


namespace TalbeVio.Schema
{
  #region Breeding Numbers
  /// <summary>
  /// Calculates the monthly numbers of a breeding herd over a year
  /// </summary>
  public abstract class BreedingNumbers
  {
      private BreedingNumbersArgs _args;

      protected abstract int OnGetNumbersOnMonth(BreedingNumbersArgs month);

      public MonthEnum BirthMonth
      {
          get
          {
              return _args.BirthMonth;
          }
      }

      public BreedingNumbers(MonthEnum birthMonth, int maxNumbers, double replacementRate)
      {
          _args = new BreedingNumbersArgs
          {
              BirthMonth = birthMonth,
              MaxStockNumbers = maxNumbers,
              ReplacementRate = replacementRate,
              PreviousMonthNumbers = maxNumbers
          };
      }

      /// <summary>
      /// Gets the numbers for every month, starting at the birth month
      /// </summary>
      public int[] GetBreedingNumbersAllYear()
      {
          var numbers = new int[12];
          foreach (MonthEnum month in MonthEnumEnumerator.GetInRange(BirthMonth))
          {
              numbers[(int)month - 1] = GetNumbersOnMonth(month);
          }
          return numbers;
      }

      public int GetNumbersOnMonth(MonthEnum month)
      {
          _args.Month = month;
          var numbers = OnGetNumbersOnMonth(_args);
          _args.PreviousMonthNumbers = numbers;
          return numbers;
      }

      protected class BreedingNumbersArgs
      {
          public MonthEnum Month { get; set; }

          public int PreviousMonthNumbers { get; set; }

          public MonthEnum BirthMonth { get; set; }

          public int MaxStockNumbers { get; set; }

          public double ReplacementRate { get; set; }
      }
  }

  public class DeerBreedingNumbers : BreedingNumbers
  {
      private MonthEnum _weaningMonth;

      public DeerBreedingNumbers(MonthEnum birthMonth, MonthEnum weaningMonth, int maxNumbers, double replacementRate)
          : base(birthMonth, maxNumbers, replacementRate)
      {
          _weaningMonth = weaningMonth;
      }

      protected override int OnGetNumbersOnMonth(BreedingNumbersArgs args)
      {
          double numbers;
          int maxNumbers = args.MaxStockNumbers;
          double rate = args.ReplacementRate;
          if (MonthEnumEnumerator.Add(args.BirthMonth, 4) == args.Month)
          {
              numbers = maxNumbers - maxNumbers * rate + maxNumbers * rate;
          }
          else if (args.Month == args.BirthMonth)
          {
              numbers = maxNumbers;
          }
          else
          {
              numbers = args.PreviousMonthNumbers;
          }
          return DoubleHelper.Round(numbers);
      }
  }

  public class BeefBreedingNumbers : BreedingNumbers
  {
      public BeefBreedingNumbers(MonthEnum birthMonth, int maxNumbers, double replacementRate)
          : base(birthMonth, maxNumbers, replacementRate)
      {
      }

      protected override int OnGetNumbersOnMonth(BreedingNumbersArgs args)
      {
          double numbers;
          int maxNumbers = args.MaxStockNumbers;
          if (MonthEnumEnumerator.Add(args.BirthMonth, 6) == args.Month)
          {
              numbers = maxNumbers - maxNumbers * args.ReplacementRate + maxNumbers * args.ReplacementRate;
          }
          else if (args.Month == args.BirthMonth)
          {
              numbers = maxNumbers;
          }
          else
          {
              numbers = args.PreviousMonthNumbers;
          }
          return DoubleHelper.Round(numbers);
      }
  }
  #endregion

  #region Base Classes 
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [XmlTypeAttribute(Namespace="overseer.org.nz")]
  [XmlInclude(typeof(ScenarioReportType))]
  [XmlInclude(typeof(BlockReportType))] 
  public class ReportType {
    
    private string reportNameField;
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public string ReportName {
      get {
        return this.reportNameField;
      }
      set {
        this.reportNameField = value;
      }
    }
  }
  #endregion
  
  
  #region Scenario Report Types
                             
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[XmlTypeAttribute(Namespace="overseer.org.nz")]
  [XmlInclude(typeof(ScenarioNitrogenReportType))]
  [XmlInclude(typeof(ScenarioPhosphorusReportType))]
  [XmlInclude(typeof(ScenarioEffluentReportType))]
  [XmlInclude(typeof(ScenarioSummaryReportType))] 
  [XmlInclude(typeof(ScenarioCommentsReportType))]
  [XmlInclude(typeof(ScenarioEnergyReportType))]
  [XmlInclude(typeof(ScenarioGreenhouseGasReportType))]
  [XmlInclude(typeof(AnalysisPhosphorusReportType))]
  [XmlInclude(typeof(AnalysisNitrogenReportType))]
  [XmlInclude(typeof(AnalysisGHGProductReportType))]
  [XmlInclude(typeof(GHGSourceReportType))]
  [XmlInclude(typeof(StockUnitReportType))]
  [XmlInclude(typeof(EnterpriseReportType))]
  [XmlInclude(typeof(ScenarioNutrientBudgetReportType))]
  [XmlInclude(typeof(ScenarioEnergyUseReportType))]
  [XmlInclude(typeof(ScenarioOtherValuesReportType))]
  public class ScenarioReportType : ReportType { 
  }
  
  
  /// <summary>
  /// Summary description for ScenarioGreenhouseGasReportType.
  /// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[XmlTypeAttribute(Namespace="overseer.org.nz")]
	public class ScenarioGreenhouseGasReportType : ScenarioReportType {
    
    private List<EnterpriseValueReportType> enterpriseEntericMethaneEmissionsField;
    
    private double entericMethaneTotalField;
    
    private double dungMethaneField;
    
    private double effluentMethaneField;
    
    private double methaneTotalField;
    
    private EmissionsReportType emissionsField;
    
    private double n20EmissionsExcretaField;
    
    private double n20EmissionsEffluentField;
    
    private double n20EmissionsFertField;
    
    private double gHGN2OCropField;
    
    private double n20EmissionsInDirectField;
    
    private double n20TotalField;
    
    private double totalField;
    
    /// <remarks/>
    [XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    [XmlArrayItemAttribute("EnterpriseEmission", Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
    public List<EnterpriseValueReportType> EnterpriseEntericMethaneEmissions {
      get {
        if ((this.enterpriseEntericMethaneEmissionsField == null)) {
          this.enterpriseEntericMethaneEmissionsField = new List<EnterpriseValueReportType>();
        }
        return this.enterpriseEntericMethaneEmissionsField;
      }
      set {
        this.enterpriseEntericMethaneEmissionsField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double EntericMethaneTotal {
      get {
        return this.entericMethaneTotalField;
      }
      set {
        this.entericMethaneTotalField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double DungMethane {
      get {
        return this.dungMethaneField;
      }
      set {
        this.dungMethaneField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double EffluentMethane {
      get {
        return this.effluentMethaneField;
      }
      set {
        this.effluentMethaneField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double MethaneTotal {
      get {
        return this.methaneTotalField;
      }
      set {
        this.methaneTotalField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public EmissionsReportType Emissions {
      get {
        if ((this.emissionsField == null)) {
          this.emissionsField = new EmissionsReportType();
        }
        return this.emissionsField;
      }
      set {
        this.emissionsField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double N20EmissionsExcreta {
      get {
        return this.n20EmissionsExcretaField;
      }
      set {
        this.n20EmissionsExcretaField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double N20EmissionsEffluent {
      get {
        return this.n20EmissionsEffluentField;
      }
      set {
        this.n20EmissionsEffluentField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double N20EmissionsFert {
      get {
        return this.n20EmissionsFertField;
      }
      set {
        this.n20EmissionsFertField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double GHGN2OCrop {
      get {
        return this.gHGN2OCropField;
      }
      set {
        this.gHGN2OCropField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double N20EmissionsInDirect {
      get {
        return this.n20EmissionsInDirectField;
      }
      set {
        this.n20EmissionsInDirectField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double N20Total {
      get {
        return this.n20TotalField;
      }
      set {
        this.n20TotalField = value;
      }
    }
    
    /// <remarks/>
    [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public double Total {
      get {
        return this.totalField;
      }
      set {
        this.totalField = value;
      }
    }
  }
  
  #endregion  
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
[XmlTypeAttribute(AnonymousType=true, Namespace="overseer.org.nz")]
	public class OverseerAnalysisTypeScenarioResourcesAnimalDistribution {
    
    private InterAssessEnum relProdMethodField;
    
    private bool relProdMethodFieldSpecified;
    
    private bool updateStockRatiosField;
    
    private bool updateStockRatiosFieldSpecified;

    [ValidationRequired]
    public void Validate(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        if (scenario.HasEnterprises())
        {
            {
                if (!RelProdMethodSpecified)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenarioResourcesAnimalDistribution.RelativeProductivity",
                        String.Format("The relative productivity assessment method is required for scenarios"));

                }
                else
                {
                    foreach (var block in scenario.Resources.ListOfBlocks)
                    {
                        // pastoral blocks are checked against the relative productivity method of the scenario
                        if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                        {
                            if (RelProdMethod == InterAssessEnum.Nodifferencebetweenblocks)
                            {
                                // When Relative Productivity is No difference Then Block Relative Productivity must be 1
                                if (block.RelativeProductivity != 1.0)
                                {
                                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                        string.Format("OverseerAnalysisTypeScenarioResourcesAnimalDistribution.{0}.RelativeProductivity", block.ID),
                                        string.Format("When the method of assessing relative productivity is [No difference between blocks] then relative productivity must be 1 for {0} ", block.Name)
                                    );
                                }
                            }
                            else if (RelProdMethod == InterAssessEnum.Relativeyield)
                            {
                                // When Relative Productivity is Relative yield Then Block Relative Productivity must be > 0
                                if (block.RelativeProductivity <= 0.0)
                                {
                                    SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                        string.Format("OverseerAnalysisTypeScenarioResourcesAnimalDistribution.{0}.RelativeProductivity", block.ID),
                                        string.Format("Block relative productivity must be greater than 0 and is required for {0} ", block.Name)
                                    );
                                }
                            }
                        }
                        else if (block.RelativeProductivity > 0.0)
                        {
                            // A relative productivity on a non-pastoral block has no effect
                            SchemaValidationHelper.AddError(errorHandler, errorKeys,
                                string.Format("OverseerAnalysisTypeScenarioResourcesAnimalDistribution.{0}.RelativeProductivity", block.ID),
                                string.Format("Entering a relative productivity for a non-pastoral block has no effect - please clarify for {0} ", block.Name)
                            );
                        }
                    }
                }
            }
        }
    }
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public InterAssessEnum RelProdMethod {
      get {
        return this.relProdMethodField;
      }
      set {
        this.relProdMethodField = value;
        this.relProdMethodFieldSpecified = true;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool RelProdMethodSpecified {
      get {
        return this.relProdMethodFieldSpecified;
      }
      set {
        this.relProdMethodFieldSpecified = value;
      }
    }
    
    /// <remarks/>
    [XmlAttributeAttribute()]
    public bool UpdateStockRatios {
      get {
        return this.updateStockRatiosField;
      }
      set {
        this.updateStockRatiosField = value;
        this.updateStockRatiosFieldSpecified = true;
      }
    }
    
    /// <remarks/>
    [XmlIgnoreAttribute()]
    public bool UpdateStockRatiosSpecified {
      get {
        return this.updateStockRatiosFieldSpecified;
      }
      set {
        this.updateStockRatiosFieldSpecified = value;
      }
    }
  }

  #region Deer Types
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [XmlTypeAttribute(Namespace = "overseer.org.nz")]
  [XmlInclude(typeof(DeerMonthlyStockClassType))]
  public class DeerStockClassType : StockClassType
  {

      private DeerBreedEnum breedField;

      private bool breedFieldSpecified;

      /// <remarks/>
      [XmlAttributeAttribute()]
      public DeerBreedEnum Breed
      {
          get
          {
              return this.breedField;
          }
          set
          {
              this.breedField = value;
              this.breedFieldSpecified = true;
          }
      }

      /// <remarks/>
      [XmlIgnoreAttribute()]
      public bool BreedSpecified
      {
          get
          {
              return this.breedFieldSpecified;
          }
          set
          {
              this.breedFieldSpecified = value;
          }
      }
  }

  /// <summary>
  /// Represents a DeerMonthlyStockClassType
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [XmlTypeAttribute(Namespace = "overseer.org.nz")]
  public class DeerMonthlyStockClassType : DeerStockClassType
  {
      /// <summary>
      /// Creates a deer mob for a given stock class, defaulting values to sensible values
      /// </summary>
      /// <param name="stockClass"></param>
      /// <param name="breed"></param>
      /// <param name="args"></param>
      /// <returns></returns>
      public static DeerMonthlyStockClassType CreateMob(DeerStockClassEnum stockClass, DeerBreedEnum breed, EnterpriseMobArgs args)
      {
          var mob = new DeerMonthlyStockClassType();
          return mob.UpdateMob(stockClass, breed, args);
      }

      /// <summary>
      /// Updates a deer mob with these values
      /// </summary>
      /// <param name="anClass"></param>
      /// <param name="breed"></param>
      /// <param name="args"></param>
      /// <returns></returns>
      public DeerMonthlyStockClassType UpdateMob(DeerStockClassEnum anClass, DeerBreedEnum breed, EnterpriseMobArgs args)
      {
          Name = anClass.ToString();
          Breed = breed;
          ReproStatus = args.ReproductiveStatus;

          CarcassWeight_kg = args.CarcassWeight;
          EndWeight_kg = args.EndWeight;
          MaxWeight_kg = args.MaxWeight;
          StartWeight_kg = args.StartWeight;
          StartAge_months = args.StartAge;

          Mature = false;
          MixedAge = false;
          Source = EnterpriseMobSourceEnum.Undefined;
          Fate = EnterpriseMobFateEnum.Undefined;


          switch (anClass)
          {
              case DeerStockClassEnum.BreedingHindsMixedAge:
                  ReproStatus = ReproStatusEnum.Lactating;
                  Sex = SexEnum.Female;
                  MixedAge = true;
                  Mature = true;
                  Breeding = true;
                  CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                  break;
              case DeerStockClassEnum.BreedingHinds:
                  ReproStatus = ReproStatusEnum.Lactating;
                  Sex = SexEnum.Female;
                  Mature = true;
                  Breeding = true;
                  CarcassWeight_kg = 0;
                  break;
              case DeerStockClassEnum.BreedingReplacements:
                  Sex = SexEnum.Female;
                  ReproStatus = ReproStatusEnum.None;
                  Breeding = true;
                  Source = args.Source;
                  CarcassWeight_kg = 0;
                  break;
              case DeerStockClassEnum.Hinds:
                  ReproStatus = ReproStatusEnum.None;
                  Sex = SexEnum.Female;
                  Mature = true;
                  Source = args.Source;
                  Fate = args.Fate;
                  break;
              case DeerStockClassEnum.Weaners:
                  Source = args.Source;
                  Fate = args.Fate;
                  Sex = args.Sex;
                  break;
              case DeerStockClassEnum.BreedingStags:
                  Sex = SexEnum.Male;
                  MixedAge = true;
                  Mature = true;
                  Breeding = true;
                  CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                  break;
              case DeerStockClassEnum.StagsMixedAge:
                  Sex = SexEnum.Male;
                  MixedAge = true;
                  Mature = true;
                  CarcassWeight_kg = EndWeight_kg = StartWeight_kg = StartAge_months = 0;
                  break;
              case DeerStockClassEnum.Stags:
                  Sex = SexEnum.Male;
                  Mature = true;
                  Source = args.Source;
                  Fate = args.Fate;
                  break;

          }
          return this;
      }

      /// <summary>
      /// Checks to gets the class reference by its string value
      /// </summary>
      /// <returns></returns>
      public DeerStockClassEnum GetStockClass()
      {
          if (!String.IsNullOrWhiteSpace(Name) && EnumHelper.IsValidEnumFor<DeerStockClassEnum>(Name))
          {
              return EnumHelper.GetEnum<DeerStockClassEnum>(Name);
          }

          // We are a little lenient if the name does not correspond to the values
          // if it does not correspond, then we calculate it
          var @class = DeerStockClassEnum.BreedingHinds;
          if (Sex == SexEnum.Female)
          {
              if (ReproStatus == ReproStatusEnum.Lactating || ReproStatus == ReproStatusEnum.Pregnant)
              {
                  if (MixedAge && Mature)
                  {
                      @class = DeerStockClassEnum.BreedingHindsMixedAge;
                  }
                  else if (Mature)
                  {
                      @class = DeerStockClassEnum.BreedingHinds;
                  }
              }
              else
                  if (Breeding)
                  {
                      @class = DeerStockClassEnum.BreedingReplacements;
                  }
                  else if (Mature)
                  {
                      @class = DeerStockClassEnum.Hinds;
                  }
                  else
                  {
                      @class = DeerStockClassEnum.Weaners;
                  }

          }
          else if (Sex == SexEnum.Male)
          {
              if (Mature && MixedAge && Breeding)
              {
                  @class = DeerStockClassEnum.BreedingStags;
              }
              else if (Mature && MixedAge)
              {
                  @class = DeerStockClassEnum.StagsMixedAge;
              }
              else if (Mature)
              {
                  @class = DeerStockClassEnum.Stags;
              }
              else
              {
                  @class = DeerStockClassEnum.Weaners;
              }
          }
          else
          {
              throw new NotSupportedException(string.Format("Sex type [{0}]] is not supported for Deer enterprises", Sex));
          }
          return @class;

      }

      [ValidationRequired]
      public void ValidateNumbers(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
      {
          if (ListOfMonthNumbers.Sum(p => p.Number) == 0)
          {
              SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerMonthlyStockClassType.StockNumbersPositive",
                  String.Format("There must be at least one month with stock numbers " +
                      "greater than zero for deer enterprise with ID {0}", ID));
          }
      }

      [ValidationRequired]
      public void ValidateStartAgeAndWeight(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
      {
          // only required if it is not a mix of ages or if it is mature
          if (!Mature || !MixedAge)
          {
              if (StartAge_months == 0 && StartWeight_kg == 0 && !IsWeaned())
              {
                  SchemaValidationHelper.AddError(errorHandler, errorKeys, "DeerMonthlyStockClassType.StartAgeEndWeight",
                      String.Format("At least start age or live weight start is required for deer enterprise stock class with ID {0}", ID));
              }
          }
      }
  }
  #endregion Deer Type
  
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [XmlTypeAttribute(Namespace = "overseer.org.nz")]
  [XmlInclude(typeof(HarvestSupplementRuleType))]
  [XmlInclude(typeof(ImportSupplementRuleType))]
  [XmlInclude(typeof(FeedSupplementOnBlocksRuleType))]
  [XmlInclude(typeof(FeedSupplementOnStructureRuleType))]
  [XmlInclude(typeof(RemoveSupplementFromFarmRuleType))]
  [XmlInclude(typeof(MoveSupplementToStorageRuleType))]
  [XmlInclude(typeof(StoredSupplementRuleType))]

  /// <summary>
  /// Provides a holder for a supplement usage, that also holds the Overseer rule 
  /// </summary>
  public class SupplementAmountRuleType : SupplementManagementRuleType
  {
    private int supplementIDField;

    private bool supplementIDFieldSpecified;

    /// <summary>
    /// Gets or sets the  supplement ID
    /// </summary>
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int SupplementID
    {
      get
      {
        return this.supplementIDField;
      }
      set
      {
        this.supplementIDField = value;
        this.supplementIDFieldSpecified = true;
      }
    }

    /// <summary>
    /// We can hold a supplement if the object is initialized
    /// </summary>
    [XmlIgnore]
    public SupplementType Supplement { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [supplement id specified].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [supplement id specified]; otherwise, <c>false</c>.
    /// </value>
    [XmlIgnoreAttribute()]
    public bool SupplementIDSpecified
    {
      get
      {
        return this.supplementIDFieldSpecified;
      }
      set
      {
        this.supplementIDFieldSpecified = value;
      }
        
    }
    
    /// <summary>
    /// Validate the supplement estimation method
    /// </summary>
    /// <param name="errorHandler"></param>
    /// <param name="errorKeys"></param>
    [ValidationRequired]
    virtual public void ValidateEstimationMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        // Validate the method of estimation that may be used
        Supplement.ValidateEstimationAmount(errorHandler, errorKeys);
    }

    /// <summary>
    /// Validate supplementary feed
    /// </summary>
    /// <param name="errorHandler"></param>
    /// <param name="errorKeys"></param>
    virtual public void ValidateSupplementaryFeed(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
    }
  }




  /// <summary>
  /// Holds the rule for providing supplementary feeding to blocks
  /// </summary>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.3082")]
  [XmlTypeAttribute(Namespace = "overseer.org.nz")]
  public class FeedSupplementOnBlocksRuleType : SupplementAmountRuleType, ISupplementDestinationRule
  {

    private List<FeedSupplementOnBlocksRuleTypeFedOnBlock> fedOnBlockField;

    private SuppUtilPaddockEnum utilisationField;

    private bool utilisationFieldSpecified;

    private SuppBlockCategoryEnum blockCategoryField;

    private bool blockCategoryFieldSpecified;

    private int enterpriseIDField;

    private bool enterpriseIDFieldSpecified;

    /// <summary>
    /// Gets or sets the block category.
    /// </summary>
    /// <value>The block category.</value>
    /// <remarks/>
    [XmlAttributeAttribute()]
    public SuppBlockCategoryEnum BlockCategory
    {
      get
      {
        return this.blockCategoryField;
      }
      set
      {
        this.blockCategoryField = value;
        this.blockCategoryFieldSpecified = true;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [block category specified].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [block category specified]; otherwise, <c>false</c>.
    /// </value>
    [XmlIgnoreAttribute()]
    public bool BlockCategorySpecified
    {
      get
      {
        return this.blockCategoryFieldSpecified;
      }
      set
      {
        this.blockCategoryFieldSpecified = value;
      }
    }

    /// <summary>
    /// Gets or sets the enterprise ID.
    /// </summary>
    /// <value>The enterprise ID.</value>
    /// <remarks/>
    [XmlAttributeAttribute()]
    public int EnterpriseID
    {
      get
      {
        return this.enterpriseIDField;
      }
      set
      {
        this.enterpriseIDField = value;
        this.enterpriseIDFieldSpecified = true;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [enterprise ID specified].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [enterprise ID specified]; otherwise, <c>false</c>.
    /// </value>
    [XmlIgnoreAttribute()]
    public bool EnterpriseIDSpecified
    {
      get
      {
        return this.enterpriseIDFieldSpecified;
      }
      set
      {
        this.enterpriseIDFieldSpecified = value;
      }
    }

    /// <summary>
    /// Gets or sets the utilisation.
    /// </summary>
    /// <value>The utilisation.</value>
    /// <remarks/>
    [XmlAttributeAttribute()]
    public SuppUtilPaddockEnum Utilisation
    {
      get
      {
        return this.utilisationField;
      }
      set
      {
        this.utilisationField = value;
        this.utilisationFieldSpecified = true;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether [utilisation specified].
    /// </summary>
    /// <value>
    ///   <c>true</c> if [utilisation specified]; otherwise, <c>false</c>.
    /// </value>
    [XmlIgnoreAttribute()]
    public bool UtilisationSpecified
    {
      get
      {
        return this.utilisationFieldSpecified;
      }
      set
      {
        this.utilisationFieldSpecified = value;
      }
    }

    /// <remarks/>
    [XmlElementAttribute("FedOnBlock", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
    public List<FeedSupplementOnBlocksRuleTypeFedOnBlock> FedOnBlock
    {
      get
      {
        if ((this.fedOnBlockField == null))
        {
          this.fedOnBlockField = new List<FeedSupplementOnBlocksRuleTypeFedOnBlock>();
        }
        return this.fedOnBlockField;
      }
      set
      {
        this.fedOnBlockField = value;
      }
    }

    /// <summary>
    /// Performs verificiation on the block id entity and makes sure that they are valid blocks that exist
    /// has a shadow / parent
    /// </summary>
    /// <param name="scenario"></param>
    /// <param name="errorHandler"></param>
    /// <param name="errorKeys"></param>
    [ValidationRequired]
    public void ValidateFeeding(OverseerAnalysisTypeScenario scenario, IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
        // We need to make sure that either enterprise or blocks are specified
        if ((EnterpriseID > 0 && (BlockCategory == SuppBlockCategoryEnum.Animals || !BlockCategorySpecified)) || (BlockCategory == SuppBlockCategoryEnum.Animals && EnterpriseID == 0))
        {
            // we are looking at feeding onto a specific enterprise
            if (scenario.Management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>().Where(p => p.SupplementID == SupplementID).IsEmpty())
            {
                // Without a timing rule for this supplement an existing enterprise is required
                if (EnterpriseID == 0)
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedSupplementOnBlocksRuleType.EnterpriseRequired",
                    String.Format("At least one enterprise must be specified for FeedSupplementOnBlocksRuleType ID {0} ", ID));
                }
                // verify that the enterprise does exist within the farm
                else if (!scenario.Resources.ListOfEnterprises.Exists(p => p.ID == EnterpriseID))
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedSupplementOnBlocksRuleType.InvalidEnterprise",
                    String.Format("The Enterprise with ID {0} does not exist for feeding supplements to on FeedSupplementOnBlocksRuleType with ID {1}", EnterpriseID, ID));
                }
            }
        }
        else
        {
            if (EnterpriseID > 0 && BlockCategory != SuppBlockCategoryEnum.Animals)
            {
                // If there is an enterprise specified with a nonanimal given as a block category - we are confused!  No way to know what we are looking at 
                // How are we to know what is being passed in?  An enterprise or block???
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedSupplementOnBlocksRuleType.InvalidEnterprise",
                String.Format("The Enterprise with ID {0} cannot be fed FeedSupplementOnBlocksRuleType with ID {1} when the BlockCategory is set as {2}.  Please specify only one feeding method", EnterpriseID, ID, BlockCategory));

            }
            else if (BlockCategory != SuppBlockCategoryEnum.Animals)
            {
                bool missingBlock = true;
                foreach (var onBlock in FedOnBlock)
                {
                    var lookBlock = scenario.Resources.ListOfBlocks.SingleOrDefault(p => p.ID == onBlock.BlockID);
                    if (lookBlock == null)
                    {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedSupplementOnBlocksRuleType[{0}].MissingBlock[{1}]", ID, onBlock.BlockID),
                            string.Format("Block ID {0} does not exist for feeding to on Supplement rule -  FeedSupplementOnBlocksRuleType ID {1} ", onBlock.BlockID, ID));
                    }
                    else
                    // Continue doing checks
                    {
                        if (lookBlock.IsAnimalGrazingSupported())
                        {
                            missingBlock = false;
                        }
                        // Check whether the block is grazed currently by animals or not
                        if (!lookBlock.IsAnimalGrazing(scenario))
                        {
                            SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("FeedSupplementOnBlocksRuleType[{0}].GrazingRequired[{1}]", ID, onBlock.BlockID),
                                String.Format("Block {0} [{1}] does not currently have enterprises grazing for FeedSupplementOnBlocksRuleType ID {2}.", lookBlock.Name, lookBlock.ID, ID),
                                ErrorTypeEnum.Warning);
                        }
                    }

                }


                if (missingBlock || FedOnBlock.IsEmpty())
                {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedSupplementOnBlocksRuleType.BlocksRequired",
                    String.Format("At least one block must be specified for FeedSupplementOnBlocksRuleType ID {0} ", ID));
                }
            }
            else
            {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "FeedSupplementOnBlocksRuleType.BlocksRequired",
                    String.Format("At least one block or enterprise must be specified for FeedSupplementOnBlocksRuleType ID {0} ", ID));
            }
        }
    }
  }
}
