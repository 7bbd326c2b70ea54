/*
 * Adapts the basic RSU metabolic model to sheep by overriding the hooks that the base class calls.
 * The hooks take the young's share of metabolic energy, the reared count and product allocation,
 * the mature weight, per-block live and breed weight, and the mutton and lamb split of sold
 * weight. Each hook writes its results onto the SheepEnterprise.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;
using System.Collections.Generic;

namespace TalbeVio.Enterprise.Sheep
{
  internal class SheepMetabolicRequirementsBasicRSU : MetabolicRequirementsBasicRSU
  {
    private SheepEnterprise _enterprise;

    public SheepMetabolicRequirementsBasicRSU(Farm.FarmManagement farmManager,
      LivestockEnterprise enterprise,
      MonthDataDouble distribution)
      : base(farmManager, enterprise, distribution)
    {
      // The enterprise must be a SheepEnterprise; otherwise the cast yields null and every hook
      // below fails when it reads _enterprise.
      _enterprise = enterprise as SheepEnterprise;
    }

    #region IMetabolicRequirements

    public override ParametersSectionReportType CreateParameterReport()
    {
      return new SheepMetabolicBasicRSUParameterReport(FarmManager, _enterprise).CreateParameterReport();
    }

    #endregion

    /// <summary>
    /// Each month's young energy is set to 20% of that month's requirement before the base handling
    /// runs, so 500 becomes 100.
    /// </summary>
    protected override void OnMetabolicCalculationCompleted(MonthDataDouble metabolicRequirements)
    {
      foreach (var pair in metabolicRequirements)
      {
        _enterprise.MEYoung[pair.Key] = pair.Value * 0.2;
      }

      base.OnMetabolicCalculationCompleted(metabolicRequirements);
    }

    protected override void CalculateGreenHouseGasRearedAndRatio()
    {
      // Producing animals are the rounded RSU divided by RSU per animal, rounded again; RSU 1000
      // at 1.25 per animal gives 800.
      double rsu = Utils.SpecialDelphiRound(_enterprise.RSU);
      int producing = TalbeVioExtensions.Round(rsu / _enterprise.RSUPerAnimal);
      double BirthRate = 0.28;

      double femMatureWeight = GetFemaleMatureWeight();
      double womattwt = femMatureWeight * GetWeightProportionAtAge(4);

      _enterprise.NumberReared = GetNumberReared(producing, BirthRate);
      _enterprise.Product = GetProductAllocation(producing, BirthRate, femMatureWeight, womattwt);
      _enterprise.ProductCrossBreed = 1;
    }

    /// <summary>
    /// Always uses the Romney relative weight, whatever breed the enterprise has.
    /// </summary>
    protected override double GetFemaleMatureWeight()
    {
      var enterprise = _enterprise.UnderlyingType as SheepEnterpriseType;
      return enterprise.GetMatureFemaleRelativeWeight(SheepBreedEnum.Romney);
    }

    /// <summary>
    /// Merino is tested first, so a Merino block on steep hill still gets 9.5/0.7. Trace for a
    /// non-Merino block on other terrain with 10 ha and 50% consumed: 14.3 / 0.52 = 27.5, times 10
    /// times 0.5 gives 137.5 live weight, 41.25 breed weight and 5 ha of area.
    /// </summary>
    protected override LiveAndBreedWeight GetLiveAndBreedWeightChange(IEnumerable<EnterpriseOnBlock> enterprises)
    {
      var liveAndBreed = new LiveAndBreedWeight();
      double perHaPerUnit = 0;
      double breedWeight = 0;

      foreach (EnterpriseOnBlock ent in enterprises)
      {
        var sheep = ent.UnderlyingType as SheepOnBlockType;
        if (sheep != null && sheep.IsMerino)
        {
          perHaPerUnit = 9.5;
          breedWeight = 0.7;
        }
        else if (ent.Block.Topography == SlopeEnum.Steephill)
        {
          perHaPerUnit = 12.7;
          breedWeight = 0.5;
        }
        else
        {
          perHaPerUnit = 14.3;
          breedWeight = 0.3;
        }

        double prop = ent.PercentageOfPastureConsumed / 100;
        double ratio = perHaPerUnit / 0.52 * ent.Block.Area * prop;
        liveAndBreed.LiveWeight += ratio;
        liveAndBreed.BreedWeight += ratio * breedWeight;
        liveAndBreed.Area += ent.Block.Area * prop;
      }

      return liveAndBreed;
    }

    /// <summary>
    /// Sold live weight is split evenly: 200 gives 100 mutton and 100 lamb.
    /// </summary>
    protected override void OnLiveWeightSoldCalculation(double totalLiveWeight)
    {
      _enterprise.LiveWeightSoldMutton = totalLiveWeight * 0.5;
      _enterprise.LiveWeightSoldLamb = totalLiveWeight * 0.5;
    }
  }
}
