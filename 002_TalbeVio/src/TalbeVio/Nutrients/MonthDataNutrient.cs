/*
 * Adds in-place arithmetic and deep cloning to a month-keyed set of CompositeNutrient values by
 * applying the matching CompositeNutrient operation to each entry.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
namespace TalbeVio.Nutrients
{
internal class MonthDataNutrient : MonthData<CompositeNutrient>
{
public void PlusEquals(MonthDataNutrient nutrients)
{
PlusEquals(nutrients, 1);
}
public void PlusEquals(MonthDataNutrient nutrients, double multiplicationFactor)
{
foreach (var nutrient in nutrients)
{
base[nutrient.Key].PlusEquals(nutrient.Value, multiplicationFactor);
}
}
public MonthDataNutrient DivideEquals(double divisor)
{
// A zero divisor leaves every value unchanged instead of dividing.
if (divisor == 0)
{
return this;
}
foreach (var nutrient in this)
{
nutrient.Value.DivideEquals(divisor);
}
return this;
}
public MonthDataNutrient MultiplyEquals(double factor)
{
foreach (var nutrient in this)
{
nutrient.Value.MultiplyEquals(factor);
}
return this;
}
/// <summary>
/// Each nutrient is cloned, so changes to the copy do not reach this set.
/// </summary>
public MonthDataNutrient Clone()
{
MonthDataNutrient month = new MonthDataNutrient();
foreach (var nutrient in this)
{
month[nutrient.Key] = nutrient.Value.Clone();
}
return month;
}
}
}
