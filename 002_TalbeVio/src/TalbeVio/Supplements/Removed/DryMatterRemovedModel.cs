/*
 * Calculates the supplement dry matter harvested from one block and sends it to wherever the
 * harvest goes next. SetBlockFactors must run first, because rule selection, storage loss and the
 * per-area total all read the block it stores. Each harvest rule for that block goes through
 * OnCalculate, which tallies wrapped dry matter, records the removed amount on the rule and adds
 * it per unit area to the block. CreateDistributionModel picks a structure, paddock, export or
 * storage distribution from the rules that apply. GetTotalWrapped returns the wrapped total since
 * OnCalculationBegin last reset it.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Schema;

namespace TalbeVio.Supplements.Removed
{
  internal class DryMatterRemovedModel : DryMatterModel<HarvestSupplementRuleType>
  {
    private PastureTypeEnum _pastureType;
    private BaseBlock _blockRemovedSource;
    /// <summary>
    /// Reset to zero by OnCalculationBegin and increased once per rule by
    /// AddCurrentSupplementDryMatterWrapped.
    /// </summary>
    private double _totalSupplementDryMatterWrapped;

    public DryMatterRemovedModel(FarmManagement farmManager) : base(farmManager)
    {
    }

    public double GetTotalWrapped()
    {
      return _totalSupplementDryMatterWrapped;
    }

    public void SetBlockFactors(BaseBlock block, PastureTypeEnum pastureType)
    {
      _blockRemovedSource = block;
      _pastureType = pastureType;
    }

    protected override void OnCalculationBegin()
    {
      _totalSupplementDryMatterWrapped = 0.0;
    }

    protected override void OnCalculate(HarvestSupplementRuleType rule)
    {
      // Rule and Attributes are read after the base call, so it must run first.
      base.OnCalculate(rule);
      AddCurrentSupplementDryMatterWrapped(Rule.Supplement);

      // DryMatterMade is taken before storage loss, so the amount recorded as removed is the gross
      // harvest.
      var dryMatterRemoved = (Attributes as SupplementRemovedAttributes).DryMatterMade;
      rule.DryMatterRemoved = dryMatterRemoved;
      // Divided by area: for example, 12000 harvested from a block of area 10 adds 1200.
      _blockRemovedSource.SupplementRemoval.DryMatterRemoved += dryMatterRemoved / _blockRemovedSource.Area;
    }

    protected override IEnumerable<HarvestSupplementRuleType> GetSupplementsFed()
    {
      return (
        from p in FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<HarvestSupplementRuleType>()
        where p.BlockID == _blockRemovedSource.ID
        select p);
    }

    protected override DryMatterDistribution CreateDistributionModel(EnterpriseDryMatter enterpriseDryMatter)
    {
      // Checks run in a fixed order and the first match wins; when no rule applies, null is
      // returned.
      if (IsRuleApplied<FeedSupplementOnStructureRuleType>())
      {
        return new DryMatterRemovedStructureDistribution(FarmManager, Rule, enterpriseDryMatter, _blockRemovedSource);
      }

      if (IsRuleApplied<FeedSupplementOnBlocksRuleType>())
      {
        // Only the paddock distribution flags that supplements need redistributing.
        SetSupplementRedistributionRequired();
        return new DryMatterRemovedPaddockDistribution(FarmManager, Rule, enterpriseDryMatter, GetBlockSupplementSource(), _blockRemovedSource);
      }

      if (IsRuleApplied<RemoveSupplementFromFarmRuleType>())
      {
        return new DryMatterRemovedExportedDistribution(FarmManager, Rule, enterpriseDryMatter);
      }

      if (IsRuleApplied<MoveSupplementToStorageRuleType>())
      {
        return new DryMatterRemovedStorageDistribution(FarmManager, Rule, enterpriseDryMatter);
      }

      return null;
    }

    protected override ISupplementSource GetSupplementSource()
    {
      return new SupplementRemovedSource();
    }

    protected override IBlockSupplementSource GetBlockSupplementSource()
    {
      return new SupplementRemovedSource();
    }

    protected override double GetDryMatter()
    {
      return GetDryMatterMade();
    }

    protected override double GetWetWeight(double dryMatter)
    {
      var calculations = new DryMatterAmountCalculator();

      var wetWeight = 0.0;
      // Direct-cut hay or silage uses the silage dry matter content, and grains and by-products
      // use their category's content; any other supplement gets a wet weight of 0. For example,
      // 1000 at 0.25 gives 4000.
      if (Rule.Supplement.CategoryGeneralType == SupplementGeneralTypeEnum.HaySilage && Rule.Supplement.Wilted == SilageCuttingMethodEnum.DirectCut)
      {
        wetWeight = dryMatter / calculations.SuppOutDMContent[SupplementTypeDryMatterCalculationEnum.Silage];
      }
      else if (Rule.Supplement.Category == SupplementCategoryEnum.GrainsPulses || Rule.Supplement.Category == SupplementCategoryEnum.Processbyproducts || Rule.Supplement.Category == SupplementCategoryEnum.Processbyproducts || Rule.Supplement.Category == SupplementCategoryEnum.Processbyproducts)
      {
        wetWeight = dryMatter / calculations.SuppDMContent(Rule.Supplement.Category);
      }

      return wetWeight;
    }

    protected override double GetMetabolicEnergyContent()
    {
      // Grains or pulses from a vineyard block get a fixed value; every other case uses the
      // category average.
      if (Rule.Supplement.Category == SupplementCategoryEnum.GrainsPulses && _pastureType == PastureTypeEnum.Vineyard)
      {
        return 9;
      }

      return SupplementDB.GetSupplementOutAverageMetabolicEnergyFactors(Rule.Supplement.Category);
    }

    protected override SupplementAttributes CreateAttributes(double dryMatter)
    {
      // Wet weight uses the dry matter before storage loss, while energy uses the dry matter after
      // it.
      var wetWeight = GetWetWeight(dryMatter);
      var digestability = GetSupplementDigestability();
      var dryMatterMade = GetDryMatterMade();

      // For example, 1000 with a loss of 0.1 leaves 900, and the energy is computed on 900.
      dryMatter *= 1 - GetStorageLoss();
      var metabolicEnergy = GetMetabolicEnergy(dryMatter);

      return new SupplementRemovedAttributes
      {
        DryMatter = dryMatter,
        MetabolicEnergy = metabolicEnergy,
        WetWeight = wetWeight,
        Digestibility = digestability,
        DryMatterMade = dryMatterMade
      };
    }

    protected override double GetMetabolicEnergy(double dryMatter)
    {
      // The dry matter passed in by CreateAttributes already has the storage loss removed.
      return base.GetMetabolicEnergy(dryMatter);
    }

    protected override double GetStorageLoss()
    {
      // Cut-and-carry blocks have no storage loss.
      if (_blockRemovedSource.Block is CutAndCarryBlockType) return 0.0;

      var storageCondition = Rule.Supplement.StorageCondition;
      // The loss is always looked up as HaySilage, whatever the supplement type, and the
      // percentage is turned into a fraction: 15 becomes 0.15.
      return SupplementDB.GetStorageLoss(storageCondition, SupplementGeneralTypeEnum.HaySilage) / 100;
    }

    protected override void FactorDryMatterStorageLoss()
    {
      var dryMatterMade = (Attributes as SupplementRemovedAttributes).DryMatterMade;
      // Gives the same net value as CreateAttributes, rebuilt from DryMatterMade.
      Attributes.DryMatter = dryMatterMade*(1 - GetStorageLoss());
    }

    private double GetDryMatterMade()
    {
      // The calculated supplement amount for the block area is scaled by 1000.
      return Supplements.CalculateSupplementAmount(Rule.Supplement, _blockRemovedSource.Area) * 1000;
    }

    private void AddCurrentSupplementDryMatterWrapped(SupplementType supplement)
    {
      if (supplement.Wrapped)
      {
        if (supplement.SilageStack)
        {
          // Wrapped silage stacks count one third: 9000 made adds 3000. Supplements that are not
          // wrapped add nothing.
          _totalSupplementDryMatterWrapped += GetDryMatterMade() / 3;
        }
        else
        {
          _totalSupplementDryMatterWrapped += GetDryMatterMade();
        }
      }
    }
  }
}
