namespace TalbeVio
{
    /// <summary>
    /// Codes of the older files' stored supplement items (OvrSupStoredV6.SupType). Codes start at 1;
    /// 0 means no stored supplement.
    /// </summary>
    internal class OvrOldSupplementStorageV6
    {
        internal enum OvrOldSuppStorageItemEnum
        {
            Dry_matter = 1,
            Energy = 2,
            Maize_Silage = 3,
            Magnesium = 4
        }
    }
}
