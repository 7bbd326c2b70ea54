using TalbeVio.Generic;
using TalbeVio.Enterprise;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.DairyGoat
{
    /// <summary>
    /// Default greenhouse gas emission factors for dairy goats
    /// </summary>
    internal class DairyGoatGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
    {
        public int ProductAllocation { get; private set; }


        /// <summary>
        /// Get factor defaults with overrides (if any)
        /// </summary>
        /// <param name="emissionFactors"></param>
        public DairyGoatGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
        {

            // set defaults


            MethaneDMI = emissionFactors.MethaneDryMatterIntakeGoats > 0 ?
              emissionFactors.MethaneDryMatterIntakeGoats : _methaneEntericEmissionFactor;

            MethaneDung = emissionFactors.MethaneDungDairyGoats > 0 ?
            emissionFactors.MethaneDungDairyGoats : _methaneDungEmissionFactor;

            ProductAllocation = emissionFactors.AllocationGoats;

        }

        /// <summary>
        /// Writes the effective values back, so the output shows the defaults that were actually
        /// used.
        /// </summary>
        public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
        {
            emissionFactor.MethaneDryMatterIntakeGoats = MethaneDMI;
            emissionFactor.MethaneDungDairyGoats = MethaneDung;
            emissionFactor.AllocationGoats = ProductAllocation;
        }

        // instance level fields could be used for instrumented analaysis, but are simple to managae at class level

        #region greenhouseemissions

        static double _methaneDungEmissionFactor = 0.691; // value given in overseer tool
        static double _methaneEntericEmissionFactor = 20.9; // value given in overseer tool

        #endregion
    }
}
