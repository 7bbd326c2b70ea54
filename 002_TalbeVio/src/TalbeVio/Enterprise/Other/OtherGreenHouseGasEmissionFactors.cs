/*
 * Resolves methane emission factors for other livestock. Each user-entered value is taken from the
 * emission-factor record when it is above zero, and a built-in default is used otherwise.
 * LoadDefaultsInto writes the resolved set back into a record.
 */
using TalbeVio.Schema;
namespace TalbeVio.Enterprise.Other
{
  /// <summary>
  /// Controls defaults for GHG emission factors of other livestock.
  /// </summary>
  internal class OtherGreenHouseGasEmissionFactors:LiveStockEnterpriseGHGEmissionFactors
  {
    public double MethaneDMIGoats { get; private set; }
    public double MethaneDMICamels { get; private set; }
    public double MethaneDMIHorses { get; private set; }
    public double MethaneDMIUserDefined { get; private set; }

    public OtherGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
    {
      MethaneDMI = 0; // Methane DMI for Other is always zero.
      // A zero or negative entry falls back to the default, so a record with MethaneDungOther of 0
      // yields 0.691 here.
      MethaneDung = emissionFactors.MethaneDungOther > 0 ? emissionFactors.MethaneDungOther : _methaneDungEmissionFactor;
      MethaneDMIGoats = emissionFactors.MethaneDryMatterIntakeGoats > 0 ? emissionFactors.MethaneDryMatterIntakeGoats : _methaneDungGoatsEmissionFactor;
      MethaneDMICamels = emissionFactors.MethaneDryMatterIntakeCamelids > 0 ? emissionFactors.MethaneDryMatterIntakeCamelids : _methaneDungCamelsEmissionFactor;
      MethaneDMIHorses = emissionFactors.MethaneDryMatterIntakeHorses > 0 ? emissionFactors.MethaneDryMatterIntakeHorses : _methaneDungHorsesEmissionFactor;
      MethaneDMIUserDefined = emissionFactors.MethaneDryMatterIntakeUserDefined > 0 ? emissionFactors.MethaneDryMatterIntakeUserDefined : _methaneDungUserDefinedEmissionFactor;
    }

    /// <summary>
    /// Static field initialisers run before any instance constructor, so these defaults are already
    /// set when the constructor reads them.
    /// </summary>
    private static double _methaneDungEmissionFactor = 0.691;
    private static double _methaneDungGoatsEmissionFactor = 20.9;
    private static double _methaneDungCamelsEmissionFactor = 20.9;
    private static double _methaneDungHorsesEmissionFactor = 1.8;
    private static double _methaneDungUserDefinedEmissionFactor = 1.5;

    public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
    {
      // This copies the resolved values, so the target gets defaults in every slot the source left
      // at zero or below. MethaneDMI is not written.
      emissionFactor.MethaneDungOther = MethaneDung;
      emissionFactor.MethaneDryMatterIntakeGoats = MethaneDMIGoats;
      emissionFactor.MethaneDryMatterIntakeCamelids = MethaneDMICamels;
      emissionFactor.MethaneDryMatterIntakeHorses = MethaneDMIHorses;
      emissionFactor.MethaneDryMatterIntakeUserDefined = MethaneDMIUserDefined;
    }

  }

}
