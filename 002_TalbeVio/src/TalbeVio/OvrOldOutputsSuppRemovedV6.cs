namespace TalbeVio
{
    /// <summary>
    /// Codes of the older files' supplements removed from a block (OvrSuppCalcItemV6.SuppType).
    /// Codes start at 1; 0 marks an empty slot.
    /// </summary>
    internal class OvrOldOutputsSuppRemovedV6
    {
        internal enum OvrOldItemIndex
        {
            DryMatterItem = 1,
            EnergyItem = 2,
            MaizeItem = 3,
            Magnesiumitem = 4,
            Potassiumitem = 5
        }
    }
}
