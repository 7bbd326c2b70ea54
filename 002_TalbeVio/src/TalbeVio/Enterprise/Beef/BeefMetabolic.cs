using System;
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Enterprise.Beef
{
  class BeefMetabolic : Metabolic
  {
    /// <summary>
    /// Stays at 1 because nothing here changes it, so the weight term of the milk yield is always
    /// 0.291.
    /// </summary>
    double _currentWeightOverBaseWeight = 1;
    public BeefMetabolic(MetabolicInputParameters inParams)
      : base(inParams)
    {
      this.GestationLength = 285;
      this.AverageMixedAgeOfFlock = 60;

    }

    protected override double GetMilkProportionPreWeaning(double age, double factor, Metabolic.DailyResultArgs results, ref double proportionOfMilk, ref int propMilkDays)
    {
      // The caller's factor is ignored and replaced with 0.01 for beef.
      return base.GetMilkProportionPreWeaning(age, 0.01, results, ref proportionOfMilk, ref propMilkDays);
    }
    protected override double GetMetabolicEnergyDuringPregnancy(double pregnanacy, double numberOfDays)
    {
      // Divides by the number of days to give a daily figure, then adds 8%.
      return pregnanacy / Kpreg / numberOfDays * 1.08;
    }

    /// <summary>
    /// Birth weights scale with how mature weight compares with srw. With mature weight equal to
    /// srw the ratio is 1, giving 7% of srw for singles and 5.5% for twins.
    /// </summary>
    protected override BirthParameters CalculateBirthParameters(double srw)
    {
      
      BirthParameters result = new BirthParameters();
      double mwratio = Parameters.MatureWeight / srw;
      result.BirthWeight1 = 0.07 * (1 - 0.33 * (1 - mwratio)) * srw;
      result.BirthWeight2 = 0.055 * (1 - 0.33 * (1 - mwratio)) * srw;
      // A weaning weight of zero is treated as unset and defaults to 120.
      if (this.WeaningWeight == 0)
        WeaningWeight = 120;
      // All births are counted as single, so the twin term in CalculatePregnancyNE adds nothing
      // unless ProportionTwin is set elsewhere.
      result.ProportionSingle = 1;

      var breed = Utils.GetEnum<TalbeVio.Schema.BeefBreedEnum>(Parameters.Breed);
      // The listed breeds use a KlBreedWeight of 16.5.
      if (new[] { Schema.BeefBreedEnum.Blonde, Schema.BeefBreedEnum.Saler, Schema.BeefBreedEnum.Limousin, Schema.BeefBreedEnum.Simmental, Schema.BeefBreedEnum.Charolais }.Contains(breed))
        this.KlBreedWeight = 16.5;

      return result;
    }

    protected override double CalculateMilkYield(int dayLactation, int lactlen, Schema.SlopeEnum slope, double mle, double _bfm)
    {
      return 4.26 * Math.Pow(dayLactation, 0.113) * Math.Exp(-0.00495 * (dayLactation))
      + 0.000651 * (Enterprise.GetPastureMass(slope) * 1000 + 200)
      + 0.291 * _currentWeightOverBaseWeight;

    }
    protected override double GetnEMilk()
    {
      return (0.376 * (Parameters.Cmilkfat) + 0.209 * (Parameters.Cmilkprotein) + 0.976);
    }
    /// <summary>
    /// Only lactating cows older than three years follow the _cowlwt profile. Other animals keep
    /// the incoming lwt and dailyLwtChange.
    /// </summary>
    protected override void CalculateMonthlyLiveWeight(Schema.MonthEnum month, int dayLactation, ref double lwt, ref double meanlwt, ref double dailyLwtChange)
    {
      if (Parameters.LactatingFemale && DayAge > (DataConstants.DaysInYear * 3))
      {
        lwt = Parameters.HerdWeight * _cowlwt[month];
        // The daily change comes from the gap to next month's ratio, e.g. Jan to Feb (0.978 - 1.0)
        // * MatureWeight / 31 days. Next must wrap December to January.
        dailyLwtChange = Parameters.MatureWeight * (_cowlwt[Schema.MonthEnumEnumerator.Next(month)] - _cowlwt[month]) / CalendarHelper.DaysInMonth(month);
      }
      // Adding 15 days of change estimates the weight at mid-month.
      meanlwt = lwt + dailyLwtChange * 15;
    }

    protected override double CalculatePregnancyNE(double ra, double srw, int gestationLength, BirthParameters birthParams)
    {
      double temp = 0;
      double temp2 = 0;
      double totalWeightGain = 0;

      if (birthParams.BirthWeight1 > 0)
      {
        temp2 = birthParams.BirthWeight1 * Math.Exp(2.2 * (1 - Math.Exp(1.77 * (1 - ra))));
        temp = 1 + (RC - 1) * (temp2 / (0.07 * srw));
        //single/singleton
        totalWeightGain += temp * birthParams.BirthWeight1 * 1.8 * 4.11 * 5.633400000000001 / gestationLength
        * Math.Exp(0.0164 * (1 - ra) + 343.5 * (1 - Math.Exp(0.0164 * (1 - ra))))
        * birthParams.ProportionSingle;
      }

      if (birthParams.BirthWeight2 > 0)
      {
        temp2 = birthParams.BirthWeight2 * Math.Exp(2.2 * (1 - Math.Exp(1.77 * (1 - ra))));
        temp = 1 + (RC - 1) * (temp2 / (0.055 * srw));
        //twin
        totalWeightGain += temp * 2 * birthParams.BirthWeight2 * 1.8 * 4.11 * 5.633400000000001 / gestationLength
        * Math.Exp(0.0164 * (1 - ra) + 343.5 * (1 - Math.Exp(0.0164 * (1 - ra))))
        * birthParams.ProportionTwin;
      }

      return totalWeightGain;
    }
    /// <summary>
    /// Monthly share of herd weight, lowest in June at 0.86 and back to 1.0 in December.
    /// </summary>
    static MonthDataDouble _cowlwt = new MonthDataDouble(new double[] { 1.0, 0.978, 0.945, 0.913, 0.88, 0.860, 0.87, 0.891, 0.91, 0.93, 0.956, 1.0 });
  }
}
