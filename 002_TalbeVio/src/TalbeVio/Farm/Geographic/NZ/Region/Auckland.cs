/*
 * Supplies fixed Auckland values to the NZRegion base: dairy energy factors, calving and lactation
 * figures, PET and rain classes, grazing-off distances and region codes. Monthly rain share, mean
 * temperature and sunshine hours come from three static MonthDataDouble tables that all instances
 * share and that are looked up by MonthEnum.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
namespace TalbeVio.Farm.Geographic.NZ.Region
{
internal class Auckland : NZRegion
{
public override double DairyElectricity
{
get
{
return 0.0046;
}
}
public override double DairyFuel
{
get
{
return 0.007;
}
}
public override int GHGCode
{
get
{
return 1;
}
}
public override int LactationLength
{
get
{
return 268;
}
}
public override int MedianCalvingDay
{
get
{
return 201;
}
}
public override string PhosphorousRiskMonths
{
get
{
return "(Typically Jun-Sept)";
}
}
public override TalbeVio.Schema.PETSeasonalityEnum SeasonalPET
{
get
{
return PETSeasonalityEnum.Moderate;
}
}
public override RainSeasonalityEnum SeasonalRain
{
get
{
return RainSeasonalityEnum.Low;
}
}
public override PETEnum PET
{
get
{
return PETEnum.Item801950mmyr;
}
}
public override int GHGDistanceGrazingOff
{
get
{
return 20;
}
}
public override int GHGDistanceWinterGrazingOff
{
get
{
return 40;
}
}
protected override int MECode
{
get
{
return 1;
}
}
public override double GetProportionOfRain(MonthEnum month)
{
return _rainProportion[month];
}
/// <summary>
/// Starts from the base result and then forces June through September to true, so those months
/// count as high risk whatever rain, slope or runoff is passed. Months that the base already marked
/// true are never cleared.
/// </summary>
public override MonthData<bool> GetPLossHighRiskMonths(double rain, SlopeEnum topography,
MonthDataDouble runoff)
{
var months = base.GetPLossHighRiskMonths(rain, topography, runoff);
months[MonthEnum.June] = true;
months[MonthEnum.July] = true;
months[MonthEnum.August] = true;
months[MonthEnum.September] = true;
return months;
}
protected override double GetMonthlyMeanTemperature(MonthEnum month)
{
return _meanTemperature[month];
}
protected override double GetRegionMonthlyMeanSunshine(MonthEnum month)
{
return _meanSunshineHours[month];
}
/// <summary>
/// These are twelve fractions that add up to about 1, so each month's value is its share of annual
/// rain.
/// </summary>
private static MonthDataDouble _rainProportion =
new MonthDataDouble(new[]
{
0.060532688, 0.052461663, 0.075867635, 0.084745763, 0.083131558, 0.112187248,
0.117836965, 0.097659403, 0.09362389, 0.073446328, 0.075060533, 0.073446328
});
private static MonthDataDouble _meanTemperature =
new MonthDataDouble(new[]
{
20.2, 20.2, 18.5, 15.4, 12.3, 10.1,
8.7, 9.6, 11.5, 14.2, 16.6, 18.7
});
private static MonthDataDouble _meanSunshineHours =
new MonthDataDouble(new double[]
{
229, 201, 180, 162, 142, 140,
111, 144, 149, 181, 187, 225
});
}
}
