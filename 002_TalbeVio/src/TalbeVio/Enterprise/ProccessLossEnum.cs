namespace TalbeVio.Enterprise 
{
    /// <summary>
    /// ProcessLoss Enumeration for Effluent
    /// </summary>
    public enum ProcessLossEnum
    {
        /// <summary>
        /// Kinds of nutrient process loss for effluent.
        /// </summary>
        Leaching,
        Immobilisation,
        Inorganic
    }

    /// <summary>
    /// SourceLoss Enumeration for Effluent
    /// </summary>
    public enum SourceLossEnum
    {
        /// <summary>
        /// Places where effluent nutrients are lost.
        /// </summary>
        Lane,
        StandoffLoss,
        Storage,
        Winpadbed
    }
}
