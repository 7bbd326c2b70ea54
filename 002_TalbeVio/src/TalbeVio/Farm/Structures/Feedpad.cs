/*
 * Moves nutrients left by livestock on a feed pad into liquid and solid effluent streams, using
 * the settings held in its FeedPadStructureType. CalculateEffluentMovement handles one enterprise
 * on the structure and loops over every nutrient. For N it first removes atmospheric losses scaled
 * by cow-hours, then splits the remainder by the separation and scraping settings. Solids go
 * through stack losses and are either exported or added to the farm's effluent, and liquids are
 * stored on the enterprise. The P pass also splits the dung deposited. ProportionOverMonths reads
 * the N liquid that this pass stores, so it has to run afterwards. Solid and Liquid are reused as
 * working values for each nutrient.
 */
using System;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Effluent;
using TalbeVio.Generic.Calendar;
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;


namespace TalbeVio.Farm.Structures
{
  internal class Feedpad : StockPad, IEffluentMovement
  {
    private readonly FeedPadStructureType _structure;
    private readonly FarmManagement _farmManager;

    public ManureRemovalMethodEnum ManureMethod
    {
      get { return _structure.ManureMethod; }
    }

    public bool FeedPadSolidSeparation
    {
      get { return _structure.FeedPadSolidSeparation; }
    }

    public bool FeedPadScrapToFDE
    {
      get { return _structure.FeedPadScrapToFDE; }
    }

    public SolidDisposalMethodEnum FeedPadSolidDisposalMethod
    {
      get { return _structure.FeedPadSolidDisposalMethod; }
    }

    public StackStorageMethodEnum FeedPadSolidStorageMethod
    {
      get { return _structure.FeedPadSolidStorageMethod; }
    }

    public int FeedPadTimeStorage
    {
      get { return _structure.FeedPadTimeStorage; }
    }

    /// <summary>
    /// The structure settings here are whatever a new FeedPadStructureType holds by default.
    /// </summary>
    public Feedpad(FarmManagement farmManger) : this(farmManger, new FeedPadStructureType())
    { }

    /// <summary>
    /// The structure must be non-null, because its ID is read before the body runs.
    /// </summary>
    public Feedpad(FarmManagement farmManager, FeedPadStructureType structure) : base(structure.ID)
    {
      _farmManager = farmManager;
      _structure = structure;
      Name = _structure.Name;

      new EffluentAtmosphericLoss();
    }

    public void CalculateEffluentMovement(EnterpriseOnStructure onStructure, CompositeNutrient nutrientsFromStructure)
    {
      Solid = 0;
      Liquid = 0;

      var enterprise = onStructure.Enterprise;

      foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
      {
        // For N the losses are taken off first, so the split below works on the net amount.
        var effluentNutrient = GetEffluentNutrientAndAddNitrogenLossFactors(nutrientsFromStructure, nutrient, enterprise);

        // Solid separation takes precedence over the removal method. Scraping with no water sends
        // everything to liquid when scraped to FDE, or else everything plus the unutilised amount
        // to solid. Every other method sends everything to liquid.
        if(FeedPadSolidSeparation)
        {
          FeedPadSolidsSeperated(nutrient, effluentNutrient, onStructure);
        }
        else if(ManureMethod == ManureRemovalMethodEnum.Scrapingnowater)
        {
          if (FeedPadScrapToFDE)
          {
            Liquid = effluentNutrient;
          }
          else
          {
            Solid = effluentNutrient;
            // The enterprise's unutilised nutrient is moved into solids and cleared, so it is not
            // counted twice.
            Solid += onStructure.UnUtilised[nutrient].Value;
            onStructure.UnUtilised[nutrient].Value = 0;
          }
        }
        else
        {
          Liquid = effluentNutrient;
        }

        // Stack losses and routing only apply when there are solids to route.
        if (Solid > 0)
        {
          SetEffluentSolids(onStructure, nutrient);
        }

        // The per-nutrient liquid is stored on the enterprise; ProportionOverMonths later reads
        // the N entry.
        enterprise.Effluent.FromFeedPad.Liquids[nutrient].Value = Liquid;

        // The P pass replaces Solid and Liquid with a split of the deposited dung, keeping the
        // solid-to-liquid ratio just computed.
        if (nutrient == NutrientEnum.P)
        {
          EffluentPhosphorusDistribution(onStructure, nutrient);
        }
      }
    }

    /// <summary>
    /// Adds rather than sets, so calling it twice doubles the monthly amounts. For example, 120 of
    /// N liquid with a January proportion of 0.1 adds 12 to January.
    /// </summary>
    public void ProportionOverMonths(EnterpriseOnStructure onStructure, MonthDataDouble proportionOfNitrogenDeposited)
    {
      foreach (var monthItem in MonthEnumEnumerator.GetValues())
      {
        Effluent.LiquidsOverMonth[monthItem][NutrientEnum.N].Value += onStructure.Enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.N].Value * proportionOfNitrogenDeposited[monthItem];
      }
    }

    public override ParametersSectionItemReportType CreateParameterReport()
    {
      var report = new ParameterReportBuilder();
      var effluentSection = report.NewSection("Effluent management");

      report.CreateItem("Manure removal method", ManureMethod);
      report.CreateItem("Solid disposal method", FeedPadSolidDisposalMethod);
      report.CreateItem("Solid storage method", FeedPadSolidStorageMethod);
      report.CreateItem("Time in storage", "months", FeedPadTimeStorage);

      // The scraped-to-FDE flag is reported only in the one case where CalculateEffluentMovement
      // reads it.
      if (!FeedPadSolidSeparation && ManureMethod == ManureRemovalMethodEnum.Scrapingnowater)
      {
        report.CreateItem("Scraped material added to FDE", FeedPadScrapToFDE);
      }

      var reportItem = new ParametersSectionItemReportType();
      reportItem.Add(effluentSection);

      return reportItem;
    }

    /// <summary>
    /// Sums over every feed pad record of the enterprise and over all months: RSU equivalent ×
    /// percentage of enterprise / 100 × percentage of time. For example, 300 × 50 / 100 × 10 gives
    /// 1500 for one month.
    /// </summary>
    private double GetTimeSpentOnStructureInCowHours(int enterpriseID)
    {
      double cowHours = 0;
      var enterprisesOnTheStructures = _farmManager.AnimalsOnStructure.GetByStructure<Feedpad>(enterpriseID);

      foreach (var enterpriseOnStructure in enterprisesOnTheStructures)
      {
        var structure = enterpriseOnStructure.Structure;
        foreach (var month in MonthEnumEnumerator.GetValues())
        {
          cowHours += enterpriseOnStructure.Enterprise.GetDairyMilkerRSUEquivalent() * enterpriseOnStructure.PercentageOfEnterprise[month] / 100 * enterpriseOnStructure.PercentageOfTime[month];
        }
      }

      return cowHours;
    }

    private void FeedPadSolidsSeperated(NutrientEnum nutrient, double rate, EnterpriseOnStructure onStructure)
    {
      // The separated-solid ratio splits the rate, for example 100 at 0.3 gives 30 solid and 70
      // liquid; the unutilised amount then joins the solids and is cleared.
      var seperatedSolidRatio = Effluent.GetSeperatedSolidRatio(nutrient);
      Solid = rate * seperatedSolidRatio;
      Liquid = rate * (1 - seperatedSolidRatio);

      Solid += onStructure.UnUtilised[nutrient].Value;
      onStructure.UnUtilised[nutrient].Value = 0;
    }

    private double GetEffluentNutrientAndAddNitrogenLossFactors(CompositeNutrient nutrientsFromStructure, NutrientEnum nutrient, LivestockEnterprise enterprise)
    {
      var effluent = nutrientsFromStructure[nutrient].Value;
      if (nutrient == NutrientEnum.N)
      {
        var cowHours = GetTimeSpentOnStructureInCowHours(enterprise.Id);

        // Each loss is a fixed factor times cow-hours. For example, 1500 cow-hours gives NH3 3,
        // N2O 0.0975 and N2 0.0975, so 3.195 is taken off the N.
        const double factorNH3 = 0.0020;
        const double factorN2O = 0.000065;
        const double factorN2 = 0.000065;

        var nH3 = factorNH3 * cowHours;
        var n2O = factorN2O * cowHours;
        var n2 = factorN2 * cowHours;

        var atmosphericLoss = enterprise.GetEffluentNitrogenAtmosphericLosses();
        atmosphericLoss.AddValue(NitrogenLossAtmosphericStructureEnum.Lfeedpad, new[] { nH3, n2O + n2, n2 });

        effluent -= (nH3 + n2O + n2);

        // When the losses exceed the N on the pad, the effluent is floored at zero rather than
        // going negative.
        if (effluent < 0) effluent = 0;
      }
      return effluent;
    }

    private void EffluentPhosphorusDistribution(EnterpriseOnStructure onStructure, NutrientEnum nutrient)
    {
      var totalEffluent = onStructure.DungDeposited;

      //Ratio of liquid and solid remaining on the structure to be proportioned out over the month
      var ratioLiquidAndSolid = (Solid + Liquid) > 0 ? Solid / (Solid + Liquid) : 0;

      // Split the P into ratio of liquid and solid.
      Solid = totalEffluent * ratioLiquidAndSolid;
      Liquid = totalEffluent * (1 - ratioLiquidAndSolid);

      // Send to storage
      if (FeedPadTimeStorage > 0)
      {
        // Storage time is added only when the storage time is positive; covered stacks count as
        // not exposed.
        var isNotExposed = FeedPadSolidStorageMethod == StackStorageMethodEnum.Covered;
        onStructure.Enterprise.GHGDung.StorageTime += EffluentDistributionModel.GetDungStorageTime(FeedPadTimeStorage, Solid, isNotExposed);
      }

      // Send dung liquids to the paddock. If the solids are exported, we do not allocate this value to the paddock.
      if (FeedPadSolidDisposalMethod != SolidDisposalMethodEnum.Exported)
      {
        // Exported solids stay off the paddock total.
        onStructure.Enterprise.GHGDung.Paddock += Solid;
      }

      onStructure.LiquidStreamEffluent = Liquid;
    }

    private void SetEffluentSolids(EnterpriseOnStructure onStructure, NutrientEnum nutrient)
    {
      var effluentStorageLeaching = new EffluentStorageLeaching(onStructure.Enterprise);
      // Stack losses are taken off before routing, so both exported and retained solids are net of
      // those losses.
      Solid = effluentStorageLeaching.GetStackLossAndAddNitrogenLossFactors(nutrient, FeedPadTimeStorage, FeedPadSolidStorageMethod, Solid);

      if (FeedPadSolidDisposalMethod == SolidDisposalMethodEnum.Exported)
      {
        _farmManager.EffluentSystem.ExportedSolids[nutrient].Value += Solid;
      }
      else
      {
        Effluent.Solids[nutrient].Value += Solid;
      }
    }
  }
}
