/*
 * Reuses the dairy model for replacement stock but turns off milk, activity, live-weight
 * adjustment and once-a-day milking by returning zero. It sets GestationLength to 0 and TSR to 1
 * after the dairy constructor has run. Milk density comes from the owning dairy enterprise instead
 * of the stock's own type.
 */
namespace TalbeVio.Enterprise.Dairy
{
  using TalbeVio.Schema;

  internal class DairyReplacementMetabolic : DairyMetabolic
  {
    public DairyReplacementMetabolic(MetabolicInputParameters inParams)
        : base(inParams)
    {
      // These run after the base constructor, so the lactation curve built there remains, but
      // CalculateMilkYield here never reads it.
      this.ProducesMilk = true;
      this.TSR = 1;
      this.GestationLength = 0;
    }

    protected override double GetMilkBulkDensityKgPerLtr()
    {
      // Requires the enterprise to be a DairyReplacementEnterprise; otherwise ent is null and
      // reading Owner throws.
      DairyReplacementEnterprise ent = this.Enterprise as DairyReplacementEnterprise;
      DairyEnterpriseType dairyEnt = ent.Owner;
      return dairyEnt.GetMilkBulkDensityKgPerLtr();
    }

    protected override double GetMetabolicMilk(MonthEnum month, double averageMilk)
    {
      return 0;
    }

    protected override double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
    {
      return ((pregnanacy / Kpreg) / numberOfDays) * 1.08;
    }

    protected override void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation, ref double lwt, ref double meanlwt, ref double dailyLwtChange)
    {
      // Only projects the mean 15 days ahead; there is no lactation weight path.
      meanlwt = lwt + (dailyLwtChange * 15);
    }

    protected override double GetnEMilk()
    {
      return 0;
    }

    protected override double CalculateMilkYield(int dayLactation, int lactlen, SlopeEnum slope, double mle, double bfm)
    {
      return 0;
    }

    protected override double GetMetabolicActivity(MonthEnum month, double meanLiveWeight, DailyResultArgs results, double numberDays)
    {
      return 0;
    }

    protected override double GetOnceADayMilkingFactor(OnceADayMilkingEnum onceMilk, int daysLactating, int lactationLength)
    {
      return 0;
    }

    protected override double GetAdjustedLiveWeight(int dayLactation, double lactlen, double lwtchange)
    {
      return 0;
    }

    protected override void DetermineDayLactation(DailyResultArgs results, int day, double lactlen)
    {
      this.DetermineDayLactation(results, false, day, lactlen);
    }
  }
}
