/*
 * Holds nitrogen load and removal totals, overall and farm, which PlusEquals sums field by field
 * from another budget.
 */
namespace TalbeVio.Model
{
    class WetLandNutrientBudget
    {
        public double NitrogenRemoved { get; set; }
        public double NitrogenLoad { get; set; }
        public double FarmNitrogenLoad { get; set; }
        public double FarmNitrogenRemoved { get; set; }

        /// <summary>
        /// Changes this instance in place; a null source throws NullReferenceException.
        /// </summary>
        public void PlusEquals(WetLandNutrientBudget source)
        {
            NitrogenRemoved += source.NitrogenRemoved;
            NitrogenLoad += source.NitrogenLoad;
            FarmNitrogenLoad += source.FarmNitrogenLoad;
            FarmNitrogenRemoved += source.FarmNitrogenRemoved;
        }
    }
}
