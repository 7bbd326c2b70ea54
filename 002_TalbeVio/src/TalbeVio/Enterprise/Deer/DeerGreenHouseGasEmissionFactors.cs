/*
 * Resolves the deer methane emission factors and product allocation. The constructor uses the
 * supplied enteric and dung factors when they are positive, and otherwise the defaults of 21.3 and
 * 0.915. The allocation is taken as given, and LoadDefaultsInto writes all three values back into
 * an emission-factor record.
 */
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Deer
{
    internal class DeerGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
    {       
        public DeerGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
        {
            MethaneDMI = emissionFactors.MethaneDryMatterIntakeDeer > 0
                    ? emissionFactors.MethaneDryMatterIntakeDeer
                    : _methaneEntericEmissionFactor;
            MethaneDung = emissionFactors.MethaneDungDeer > 0
                    ? emissionFactors.MethaneDungDeer
                    : _methaneDungEmissionFactor;
            // Unlike the methane factors, the allocation has no default and is copied even when it
            // is zero.
            ProductAllocation = emissionFactors.AllocationDeer;
            
        }

        // Model
        public int ProductAllocation { get; private set; }

        /// <summary>
        /// Writes back the resolved values, so any default that was substituted in the constructor
        /// now appears in the record.
        /// </summary>
        public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
        {
            emissionFactor.MethaneDungDeer = MethaneDung;
            emissionFactor.MethaneDryMatterIntakeDeer = MethaneDMI;
            emissionFactor.AllocationDeer = ProductAllocation;
        }

        // Defaults
        static double _methaneDungEmissionFactor = 0.915;
        static double _methaneEntericEmissionFactor = 21.3;
    }
}
