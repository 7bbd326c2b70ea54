/*
 * These are the inputs to DryMatterAmountCalculator, which uses the first route that has data:
 * weight, bales with bale equivalents, volume, bale dimensions, then cuts times area.
 */
using TalbeVio.Schema;

namespace TalbeVio.Supplements
{
    /// <summary>
    /// Args used to calculate the amount of dry matter a supplement has
    /// </summary>
    internal class DryMatterAmountArgs
    {
        public SupplementTypeDryMatterCalculationEnum TypeOfDryMatter { get; set; }
        public PastureTypeEnum PastureType { get; set; }
        public PackagingMethodEnum PackagingMethod { get; set; }
        public SilageCuttingMethodEnum Wilted { get; set; }
        public bool StackContained { get; set; }
        public int Volume_cubicmetres { get; set; }
        public int BaleHeight_cm { get; set; }
        public int BaleWidth_cm { get; set; }
        public int BaleDepth_cm { get; set; }
        public int NumberOfBales { get; set; }
        public double BaleEquivalents { get; set; }
        public int NumberCuts { get; set; }
        public int NumberCutsAutumn { get; set; }
        public double AreaCut { get; set; }
        public double Weight { get; set; }
        /// <summary>
        /// When false, Weight is wet and is scaled by a dry matter fraction.
        /// </summary>
        public bool IsDryWeight { get; set; }
    }
}
