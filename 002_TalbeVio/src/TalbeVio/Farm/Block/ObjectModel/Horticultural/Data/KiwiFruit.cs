/*
 * Describes kiwifruit as a Produce type by filling the inherited lookup tables and crop constants
 * in the constructor and overriding three members. The three twelve-value arrays are wrapped by
 * Element, and the four eight-value arrays become CompositeNutrient instances for the product,
 * frame, prunings and leaves.
 */
using TalbeVio.Nutrients;
using TalbeVio.Schema;
namespace TalbeVio.Farm.Block.ObjectModel.Horticultural.Data
{
internal class KiwiFruit : Produce
{
public override HortSystemEnum TypeOfSystem
{
get
{
return HortSystemEnum.Kiwifruit;
}
}
public KiwiFruit()
{
_coverDatabase = Element(new[]
{1.00, 1.00, 1.00, 1.00, 1.00, 0.51, 0.20, 0.20, 0.22, 0.50, 0.87, 1.00});
_nReleaseDatabase = Element(new[]
{0.09, 0.07, 0.06, 0.05, 0.04, 0.03, 0.07, 0.10, 0.12, 0.13, 0.12, 0.10});
_nPropUpTakeDatabase = Element(new[]
{0.14, 0.08, 0.07, 0.06, 0.06, 0.04, 0.00, 0.00, 0.00, 0.23, 0.18, 0.13});
EmbodiedChemicalSpray = 179;
WgtPerUnit = 3.6;
TypicalYield = 8000;
Prunings = 8274;
Leafdrop = 4726;
Framesize = 15000;
TimeMat = 5;
DMcontent = 0.169;
ProductUnits = HortProductYieldEnum.trayssold;
Products = CompositeNutrient.Create(new[]
{0.934, 0.236, 1.959, 0.129, 0.153, 0.177, 0.029, 0});
Frame = CompositeNutrient.Create(new[]
{0.87, 0.12, 0.72, 0.14, 0.67, 0.13, 0.02, 0});
Pruned = CompositeNutrient.Create(new[]
{0.87, 0.12, 0.72, 0.14, 0.67, 0.13, 0.02, 0});
Leaves = CompositeNutrient.Create(new[]
{2.48, 0.20, 2.12, 0.34, 3.24, 0.35, 0.02, 0});
}
public override double GetNUpTake()
{
return 0.043;
}
/// <summary>
/// The result grows linearly with age and is not capped: an age of 1.5 gives 0.5, and an age of 6
/// gives 2.
/// </summary>
public override double GetCropAreaNoTreeCoverage(double ageOfFruit)
{
return ageOfFruit / 3;
}
}
}
