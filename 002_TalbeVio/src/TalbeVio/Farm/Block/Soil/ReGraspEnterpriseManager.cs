namespace TalbeVio.Farm.Block.Soil
{
    /// <summary>
    /// Run-off propensity of a block under a ReGrasp enterprise. SoilModel.CalculateRunOffPropensity
    /// hands the whole result to it when the block's enterprises hold one.
    /// </summary>
    internal class ReGraspEnterpriseManager
    {
        /// <summary>
        /// The block's run-off propensity from its drainage class alone, at the given proportion
        /// drained; the soil-structure term of the soil-based estimate is left out.
        /// </summary>
        public double SetRunOffPropensity(BaseBlock block, double proportionDrained)
        {
            int drainage = 0;
            double runOffPropensity = 0;
            SoilModel.GetRunOffPropensityDrainage(block.Soil, proportionDrained, ref drainage, ref runOffPropensity);
            return runOffPropensity;
        }
    }
}
