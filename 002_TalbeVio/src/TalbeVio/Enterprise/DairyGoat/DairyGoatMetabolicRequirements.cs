/*
 * Supplies goat-specific inputs to the shared metabolic requirement calculations. It keeps the
 * enterprise and its goat-typed data, cuts the replacement store to a quarter of the animals sold,
 * and reads weight proportions by age from the goat data.
 */
using TalbeVio.Farm;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.DairyGoat
{
    internal abstract class DairyGoatMetabolicRequirements : MetabolicRequirements
    {
        protected DairyGoatEnterpriseType _goatData { get; set; }
        protected DairyGoatEnterprise _enterprise { get; set; }

        protected DairyGoatMetabolicRequirements(FarmManagement farmManager, DairyGoatEnterprise enterprise)
            : base(farmManager)
        {
            _enterprise = enterprise;
            // `as` yields null when UnderlyingType is not a DairyGoatEnterpriseType.
            _goatData = enterprise.UnderlyingType as DairyGoatEnterpriseType;
        }

        protected override double GetBreedingReplacementLiveWeightStore(int numberOfAnimalsSold, double weanedWeight)
        {
            // Example: 10 animals sold gives 2.5, which Round turns into a whole count.
            int numberOfAnimalsToBeKept = (numberOfAnimalsSold * 0.25).Round();

            return base.GetBreedingReplacementLiveWeightStore(numberOfAnimalsToBeKept, weanedWeight);
        }

        protected override double GetWeightProportionAtAge(int ageInMonths)
        {
            return _goatData.GetWeightProportionAtAge(ageInMonths);
        }
    }
}
