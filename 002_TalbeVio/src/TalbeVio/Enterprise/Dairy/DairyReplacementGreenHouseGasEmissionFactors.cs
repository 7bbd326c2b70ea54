/*
 * Resolves the methane emission factors for dairy replacements. The constructor uses the supplied
 * enteric (dry matter intake) and dung factors when they are positive, and otherwise the class
 * defaults of 21.6 and 0.982. LoadDefaultsInto writes the resolved values back into an
 * emission-factor record.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyReplacementGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
    {
        public DairyReplacementGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
        {
            // A zero or negative input counts as unset and falls back to the default.
            MethaneDMI = emissionFactors.MethaneDryMatterIntakeDairyrep > 0
                    ? emissionFactors.MethaneDryMatterIntakeDairyrep
                    : _methaneEntericEmissionFactor;
            MethaneDung = emissionFactors.MethaneDungDairyrep > 0
                    ? emissionFactors.MethaneDungDairyrep
                    : _methaneDungEmissionFactor;
            // Product allocation is fixed at zero here, and LoadDefaultsInto does not write it
            // back.
            ProductAllocation = 0;
        }

        // Model
        public int ProductAllocation { get; private set; }

        public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
        {
            emissionFactor.MethaneDungDairyrep = MethaneDung;
            emissionFactor.MethaneDryMatterIntakeDairyrep = MethaneDMI;
        }

        // Defaults
        static double _methaneDungEmissionFactor = 0.982;
        static double _methaneEntericEmissionFactor = 21.6;
    }
}
