/*
 * Holds the dairy methane factors for dry matter intake and dung, plus the dairy product
 * allocation. A factor supplied as zero or less is replaced by a built-in default.
 * LoadDefaultsInto writes the resolved values back into a schema object.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Dairy
{
  internal class DairyGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
  {
    static double _methaneDungEmissionFactor = 0.982;
    static double _methandEntericEmissionFactor = 21.6;

    public int ProductAllocation { get; private set; }

    #region Constructors

    public DairyGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
    {
      // Zero or negative counts as unset, so MethaneDryMatterIntakeDairy = 0 resolves to 21.6 and
      // MethaneDungDairy = -1 resolves to 0.982.
      MethaneDMI = emissionFactors.MethaneDryMatterIntakeDairy > 0 ? emissionFactors.MethaneDryMatterIntakeDairy : _methandEntericEmissionFactor;
      MethaneDung = emissionFactors.MethaneDungDairy > 0 ? emissionFactors.MethaneDungDairy : _methaneDungEmissionFactor;
      ProductAllocation = emissionFactors.AllocationDairy;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Writes the resolved values, so a field that was left unset now receives its default.
    /// </summary>
    public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
    {
      emissionFactor.MethaneDryMatterIntakeDairy = MethaneDMI;
      emissionFactor.MethaneDungDairy = MethaneDung;
      emissionFactor.AllocationDairy = ProductAllocation;
    }

    #endregion
  }
}
