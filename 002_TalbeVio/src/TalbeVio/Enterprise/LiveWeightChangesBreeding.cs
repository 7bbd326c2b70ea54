/*
 * Adds live-weight flows for one breeding stock class into its enterprise's totals: the monthly
 * weight change and winter-grazing-off weight, then either the yearly sale of breeding females or,
 * for replacements, purchases and sales to store or works. Every total is increased with +=, and
 * each booking goes through a virtual On* hook that derived classes can redirect.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
  internal class LiveWeightChangesBreeding: LiveWeightChanges
  {
    #region Properties

    protected LivestockEnterprise Enterprise { get; private set; }

    protected StockClassType StockClass { get; private set; }

    #endregion

    #region ctor

    public LiveWeightChangesBreeding(LivestockEnterprise enterprise, StockClassType stockClass)
    {
      Enterprise = enterprise;
      StockClass = stockClass;
    }
    #endregion

    #region Functions

    public void AddStockClassWeightChange(int numberBreedingFemale, double replacementRate, int liveWeightStartAge, 
      double liveWeightStart, MonthData<int> numbersOnFarm, MonthData<int> grazingOff,
      MonthDataDouble changeInLiveWeight, LiveStockEnterpriseDistanceTravelled travelled)
    {
      // The lambda passed to GetWeights adds half of December's and half of January's change to
      // the starting weight, e.g. 400 + 20/2 + 10/2 = 415.
      MonthDataDouble weights = GetWeights(liveWeightStart, changeInLiveWeight,
        () => liveWeightStart + changeInLiveWeight[MonthEnum.December]/2 + changeInLiveWeight[MonthEnum.January]/2);

      foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
      {
        int numberOnPaddock = numbersOnFarm[month];
        double weightChange = changeInLiveWeight[month];
        // Monthly gain is weighted by head count, so 100 animals gaining 5 kg add 500 to both the
        // whole-farm and breeding totals.
        Enterprise.LiveWeightOnFarm += numberOnPaddock*weightChange;
        Enterprise.LiveWeightOnFarmBreeding += numberOnPaddock*weightChange;

        double weight = weights[month];
        int off = grazingOff[month];

        // Animals grazed off are counted at that month's weight, and the distance total multiplies
        // the same amount by the winter-grazing distance.
        Enterprise.LiveWeightTransfered.WinterOff += weight*off;
        Enterprise.LiveWeightDistance.WinterOff +=  weight*off * travelled.WinterGrazing;
      }

      // Sums the weights of months whose enum value is above January and divides by
      // CalendarHelper.MONTHS_IN_YEAR.
      double averageWeight = weights.Where(p => p.Key > MonthEnum.January).Sum(p => p.Value)/CalendarHelper.MONTHS_IN_YEAR;

      if (numberBreedingFemale > 0)
      {
        // With breeding females present, the yearly sale is average weight × females × replacement
        // rate, e.g. 450 × 200 × 0.2 = 18,000. The method then returns before any replacement
        // purchase or sale is booked.
        double breedingSold = averageWeight*numberBreedingFemale*replacementRate;

        OnSetBreedingSoldToStore(breedingSold, travelled);
        OnBreedingSoldToStore(liveWeightStartAge, breedingSold);
        return;
      }
        
      if (StockClass.Source == EnterpriseMobSourceEnum.Purchased)
      {
        SetReplacementsBought(numbersOnFarm, liveWeightStart, travelled);
      }

      if (StockClass.Fate == EnterpriseMobFateEnum.SoldStore || StockClass.Fate == EnterpriseMobFateEnum.SoldWorks)
      {
        double liveWeightTransferedOut = GetReplacementLiveWeightToWorksStore(numbersOnFarm, liveWeightStart, changeInLiveWeight);

        if (StockClass.Fate == EnterpriseMobFateEnum.SoldStore)
        {
          OnSetReplacementSoldToStore(Enterprise, liveWeightTransferedOut, travelled);
        }
        else
        {
          OnSetReplacmentSoldToWorks(Enterprise, liveWeightTransferedOut, travelled);
        }
      }
    }

    protected virtual void  OnSetBreedingSoldToStore(double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
    {
      Enterprise.LiveWeightTransfered.SoldWorks += liveWeightSold;
      Enterprise.LiveWeightDistance.SoldWorks += liveWeightSold*travelled.ToWorks;
    }

    protected virtual void OnBreedingSoldToStore(int liveWeightStartAge, double liveWeightSold)
    {

    }

    protected void SetReplacementsBought(MonthData<int> numbersOnFarm, double liveWeightStart, LiveStockEnterpriseDistanceTravelled travelled)
    {
      // Each stocked month books its own purchase of starting weight × that month's count, so two
      // months of 50 head at 300 book 15,000 twice.
      IEnumerable<int> allMonths = numbersOnFarm.Where(p => p.Value > 0).Select(p => p.Value);
      double liveWeightBrought = 0;
      
      foreach (int animalNumber in allMonths)
      {
        liveWeightBrought = liveWeightStart * animalNumber;
        OnSetReplacementsBought(Enterprise, liveWeightBrought, travelled);
      }
    }

    protected virtual void OnSetReplacementsBought(LivestockEnterprise enterprise, double liveWeightBrought, LiveStockEnterpriseDistanceTravelled travelled)
    {
      enterprise.LiveWeightTransfered.Brought += liveWeightBrought;
      enterprise.LiveWeightDistance.Brought += liveWeightBrought * travelled.BroughtOn;
    }

    protected double GetReplacementLiveWeightToWorksStore(MonthData<int> numbersOnFarm, double liveWeightStart, MonthDataDouble changeInWeights)
    {
      double liveWeightSoldDelta = 0;
      double liveWeightTransferedOut = 0;
      
      foreach (KeyValuePair<MonthEnum, int> month in numbersOnFarm)
      {
        // based on year and replacment rate calculation
        if (month.Value > 0 && liveWeightSoldDelta == 0)
        {
          // The first stocked month sets the per-head weight to the starting weight. Each later
          // stocked month adds its weight change and overwrites the head count, so the last
          // stocked month's count is used.
          liveWeightSoldDelta = liveWeightStart;
          liveWeightTransferedOut = numbersOnFarm[month.Key];
        }
        else if (month.Value > 0)
        {
          liveWeightSoldDelta += changeInWeights[month.Key];
          liveWeightTransferedOut = month.Value;
        }
      }
      // For months stocked at 80, 80 and 75, with a start of 300 and later changes of +10 and +15,
      // the result is (300 + 10 + 15) × 75 = 24,375.
      return liveWeightSoldDelta * liveWeightTransferedOut;
    }

    protected virtual void OnSetReplacementSoldToStore(LivestockEnterprise enterprise, double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
    {
      enterprise.LiveWeightTransfered.SoldStore += liveWeightSold;
      enterprise.LiveWeightDistance.SoldStore += liveWeightSold * travelled.ToStore;
    }

    protected virtual void OnSetReplacmentSoldToWorks(LivestockEnterprise enterprise, double liveWeightSold, LiveStockEnterpriseDistanceTravelled travelled)
    {
      enterprise.LiveWeightTransfered.SoldWorks += liveWeightSold;
      enterprise.LiveWeightDistance.SoldWorks += liveWeightSold*travelled.ToWorks;
    }
    #endregion
  }
}
