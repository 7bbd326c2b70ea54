/*
 * Supplies dairy-cow behaviour for the shared Metabolic model by overriding its hooks. The
 * constructor sets fixed defaults and precomputes a per-day lactation curve that sums to 1.
 * CalculateMilkYield multiplies that curve by annual yield and milk density. Live weight follows a
 * fixed dip-and-recover path over lactation, and GetAdjustedLiveWeight gives the matching daily
 * slope. A static helper derives the share of output allocated to milk from sales figures.
 */
namespace TalbeVio.Enterprise.Dairy
{
  using System;
  using System.Linq;

  using TalbeVio.Generic;
  using TalbeVio.Schema;

  internal class DairyMetabolic : Metabolic
  {
    /// <summary>
    /// Indexed by lactation day minus 1; days past LactationLength stay zero.
    /// </summary>
    readonly double[] _proportionLactating = new double[DataConstants.DaysInYear];

    public DairyMetabolic(MetabolicInputParameters inParams)
        : base(inParams)
    {
      this.WeaningAge = 90; // set to default
      this.TSR = 0.070d;
      this.ProducesMilk = true;
      this.GestationLength = 285;
      this.CalculateDaysOfLactation();
    }

    protected override bool IsDairy => true;

    /// <summary>
    /// Returns a fraction. A nonzero enteredValue is a percent and is used unclamped, so 80 gives
    /// 0.80. At zero, the result comes from live weight sold over milk energy: fat 4.5 and protein
    /// 3.5 give 1.0577 per unit of milk, so 60,000 live weight against 1,000,000 milk gives 0.0567,
    /// and 1 - 5.7717 × 0.0567 ≈ 0.673, which lies inside the 0.50–0.95 clamp.
    /// </summary>
    public static double GetMilkProductAllocation(double enteredValue,
        double liveWeightSoldDairy, double liveWeightSoldDairyReplacements,
        double milkWeight, double fatContent,
        double crudeProteinContent)
    {
      double result = 0.0;
      if (enteredValue == 0.0)
      {
        double lwSalesTotal = liveWeightSoldDairy + liveWeightSoldDairyReplacements;
        double milkEnergyContent = (0.1226 * fatContent) + ((0.0776 * crudeProteinContent) * 0.93) + 0.2534;
        double milkSalesTotal = milkWeight * milkEnergyContent;
        double salesTotal = lwSalesTotal / milkSalesTotal;
        result = 1 - (5.7717 * salesTotal);
        if (result > 0.95)
        {
          result = 0.95;
        }
        else if (result < 0.50)
        {
          result = 0.50;
        }
      }
      else
      {
        result = enteredValue / 100;
      }

      return result;
    }

    /// <summary>
    /// Returns 0 for enterprises whose underlying type is not DairyEnterpriseType, which makes
    /// every milk yield zero.
    /// </summary>
    protected virtual double GetMilkBulkDensityKgPerLtr()
    {
      DairyEnterpriseType underlyingType = this.Enterprise.UnderlyingType as DairyEnterpriseType;
      if (underlyingType != null)
      {
        return underlyingType.GetMilkBulkDensityKgPerLtr();
      }

      return 0.0d;
    }

    protected override double GetMetabolicMilk(MonthEnum month, double averageMilk)
    {
      return MEmonth[month] * averageMilk;
    }

    /// <summary>
    /// Fills days 1 to LactationLength from a quadratic that peaks near day 21, floors each value
    /// at 0.001489, then divides by the total. Normalising cancels the 263/LactationLength scale,
    /// except where that scale decides which days reach the floor.
    /// </summary>
    protected virtual void CalculateDaysOfLactation()
    {
      double val;
      for (int i = 1; i <= this.Parameters.LactationLength; i++)
      {
        val = ((-0.00000003891 * i * i) + (0.0000016361 * i) + 0.0044999) * 263.0 / this.Parameters.LactationLength;
        if (val < 0.001489)
        {
          val = 0.001489;
        }

        _proportionLactating[i - 1] = val;
      }

      double sum = _proportionLactating.Sum();
      if (sum > 0)
      {
        for (int i = 0; i < DataConstants.DaysInYear; i++)
        {
          _proportionLactating[i] /= sum;
        }
      }
    }

    protected override double GetMilkProportionPreWeaning(double age, double factor, DailyResultArgs results, ref double proportionOfMilk, ref int propMilkDays)
    {
      // The caller's factor is replaced by 0.01.
      return base.GetMilkProportionPreWeaning(age, 0.01d, results, ref proportionOfMilk, ref propMilkDays);
    }

    protected override double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
    {
      // Divides the pregnancy total by Kpreg, spreads it evenly over numberOfDays and adds 8%.
      return ((pregnanacy / Kpreg) / numberOfDays) * 1.08;
    }

    protected override BirthParameters CalculateBirthParameters(double srw)
    {
      BirthParameters birthParams = new BirthParameters();
      // Birth weight is 10% of mature weight less 10, so 500 gives 40; srw is not used. An unset
      // weaning weight adds 0.5 per day up to weaning, e.g. 40 + 90 × 0.5 = 85.
      birthParams.BirthWeight1 = (0.1 * this.Parameters.MatureWeight) - 10;
      if (this.WeaningWeight == 0)
      {
        this.WeaningWeight = birthParams.BirthWeight1 + ((this.Parameters.MeanWeaningDay - this.Parameters.Meanbirthday) * 0.5);
      }

      birthParams.ProportionSingle = 1;
      return birthParams;
    }

    protected override double CalculateMilkYield(int dayLactation, int lactlen, SlopeEnum slope, double mle, double bfm)
    {
      // dayLactation is 1-based. Because the curve sums to 1, the daily values over a full
      // lactation add back to annual yield × density.
      return (this.Parameters.AnnualMilkYield * this.GetMilkBulkDensityKgPerLtr()) * this._proportionLactating[dayLactation - 1];
    }

    protected override double GetnEMilk()
    {
      // Fat 4.5 and protein 3.6 give 1.692 + 0.752 + 0.948 ≈ 3.39.
      return (0.376 * this.Parameters.Cmilkfat) + (0.209 * this.Parameters.Cmilkprotein) + 0.948;
    }

    protected override void CalculateMonthlyLiveWeight(MonthEnum month, int dayLactation, ref double lwt, ref double meanlwt, ref double dailyLwtChange)
    {
      // Lactating females older than 730 days lose 10% of herd weight evenly over days 1–100 and
      // regain it over the rest of lactation; meanlwt looks 15 days ahead. With herd weight 500,
      // day 50 gives lwt 475 and meanlwt 467.5; with lactation 300, day 200 gives 475 and 478.75.
      // Needs LactationLength above 100.
      if (this.Parameters.LactatingFemale && (this.DayAge > 730))
      {
        if (dayLactation <= 100)
        {
          lwt = this.Parameters.HerdWeight - ((this.Parameters.HerdWeight * 0.10) / 100) * dayLactation;
          meanlwt = lwt - ((this.Parameters.HerdWeight * 0.10) / 100) * 15;
        }
        else
        {
          lwt = this.Parameters.HerdWeight - (this.Parameters.HerdWeight * 0.10) + (((this.Parameters.HerdWeight * 0.10) / (this.Parameters.LactationLength - 100)) * (dayLactation - 100));
          meanlwt = lwt + (((this.Parameters.HerdWeight * 0.10) / (this.Parameters.LactationLength - 100)) * 15);
        }

        dailyLwtChange = 0.0;
      }
      else
      {
        meanlwt = lwt + (dailyLwtChange * 15);
      }
    }

    /// <summary>
    /// Returns 0.5 inside the chosen window: days below 30, the last 30 days, or past half the
    /// lactation (day 136 onward for 270). Unlisted values throw.
    /// </summary>
    protected override double GetOnceADayMilkingFactor(OnceADayMilkingEnum onceMilk, int daysLactating, int lactationLength)
    {
      switch (onceMilk)
      {
        case OnceADayMilkingEnum.Never:
          return 1.0;
        case OnceADayMilkingEnum.Allseason:
          return 0.50;
        case OnceADayMilkingEnum.Duringcalving:
          if (daysLactating < 30)
          {
            return 0.5;
          }
          else
          {
            return 1.0;
          }

        case OnceADayMilkingEnum.Duringdryingoff:
          if (daysLactating > (lactationLength - 30))
          {
            return 0.5;
          }
          else
          {
            return 1.0;
          }

        case OnceADayMilkingEnum.Duringcalvinganddryingoff:
          if (daysLactating < 30)
          {
            return 0.5;
          }
          else if (daysLactating > (lactationLength - 30))
          {
            return 0.5;
          }
          else
          {
            return 1.0;
          }

        case OnceADayMilkingEnum.Halfofseason:
          if (daysLactating > (lactationLength / 2.0))
          {
            return 0.5;
          }
          else
          {
            return 1.0;
          }

        default:
          throw new System.NotImplementedException(string.Format("{0} is not supported", onceMilk));
      }
    }

    protected override double CalculatePregnancyNE(double ra, double srw, int gestationLength, BirthParameters birthParams)
    {
      double rc;
      double bw;
      double neg;
      double result = 0;
      if (birthParams.BirthWeight1 > 0)
      {
        // At ra = 1 the exponential factors are 1, so bw equals BirthWeight1 and neg is rc ×
        // BirthWeight1 × 1.8 × 4.11 × 5.6334 / gestationLength. rc scales RC - 1 by bw over 7% of
        // srw, or 5.5% for twins, whose term is also doubled.
        bw = birthParams.BirthWeight1 * Math.Exp(2.2 * (1 - Math.Exp(1.77 * (1 - ra))));
        rc = 1 + ((this.RC - 1) * (bw / (0.07 * srw)));
        neg = rc * birthParams.BirthWeight1 * 1.8 * 4.11 * 5.633400000000001 / gestationLength * Math.Exp(0.0164 * (1 - ra) + (343.5 * (1 - Math.Exp(0.0164 * (1 - ra)))));
        result += neg * birthParams.ProportionSingle;
      }

      if (birthParams.BirthWeight2 > 0)
      {
        bw = birthParams.BirthWeight2 * Math.Exp(2.2 * (1 - Math.Exp(1.77 * (1 - ra))));
        rc = 1 + ((this.RC - 1) * (bw / (0.055 * srw)));
        neg = rc * 2 * birthParams.BirthWeight2 * 1.8 * 4.11 * 5.633400000000001 / gestationLength * Math.Exp(0.0164 * (1 - ra) + (343.5 * (1 - Math.Exp(0.0164 * (1 - ra)))));
        result += neg * birthParams.ProportionTwin;
      }

      return result;
    }

    /// <summary>
    /// Daily rate matching CalculateMonthlyLiveWeight: herd weight 500 gives -0.5 up to day 100,
    /// then +50/(lactlen - 100).
    /// </summary>
    protected override double GetAdjustedLiveWeight(int dayLactation, double lactlen, double lwtchange)
    {
      if (dayLactation <= 100)
      {
        return lwtchange - ((this.Parameters.HerdWeight * 0.10) / 100);
      }

      return lwtchange + ((this.Parameters.HerdWeight * 0.10) / (lactlen - 100));
    }

    /// <summary>
    /// Passes true to the base overload; DairyReplacementMetabolic passes false.
    /// </summary>
    protected override void DetermineDayLactation(DailyResultArgs results, int day, double lactlen)
    {
      this.DetermineDayLactation(results, true, day, lactlen);
    }
  }
}
