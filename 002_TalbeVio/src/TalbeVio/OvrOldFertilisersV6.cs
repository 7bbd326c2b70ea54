namespace TalbeVio
{
    /// <summary>
    /// Codes of the older files' imported supplement categories (OvrFarmSuppItemV6.SuppCat),
    /// named by the major nutrient each category supplies. Codes start at 1; 0 is an empty entry.
    /// </summary>
    internal class OvrOldFertilisersV6
    {
        internal enum OvrOldMajorNutrientType
        {
            Dry_Matter = 1,
            Maize_Silage = 2,
            Energy = 3,
            Potassium = 4,
            Sodium = 5,
            Sulphur = 6,
            Magnesium = 7,
            Calcium = 8
        }
    }
}
