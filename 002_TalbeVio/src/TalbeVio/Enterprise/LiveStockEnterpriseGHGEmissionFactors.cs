using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
  /// <summary>
  /// This is the base class that controls defaults for GHG emission factors.
  /// </summary>
  internal abstract class LiveStockEnterpriseGHGEmissionFactors
  {
    public double MethaneDung { get; protected set; }
    public double MethaneDMI { get; protected set; }

    /// <summary>
    /// Writes the resolved factors back into the schema object so defaults become visible to the
    /// caller.
    /// </summary>
    public abstract void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor);
  }

}
