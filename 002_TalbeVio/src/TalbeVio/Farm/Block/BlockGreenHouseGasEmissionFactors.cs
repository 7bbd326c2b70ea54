/*
 * Holds two monthly emission factor sets for a block, denitrification and N2O. Each is created
 * empty on first read and reused after that, so callers fill it in place rather than assigning it.
 */
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Farm.Block
{
    /// <summary>
    /// Class internel to Overseer and holds BlockGreeHouseGasEmissionFactors values used.
    /// </summary>
    internal class BlockGreenHouseGasEmissionFactors
    {
        MonthDataDouble _emissionFactorDenitrification;
        /// <summary>
        /// Returns the same instance on every read once it exists; there is no setter.
        /// </summary>
        public MonthDataDouble Denitrication
        {
            get
            {
                if (_emissionFactorDenitrification == null)
                { _emissionFactorDenitrification = new MonthDataDouble(); }
                return _emissionFactorDenitrification;
            }
        }

        MonthDataDouble _emissionFactorN20;
        /// <summary>
        /// Follows the same first-read creation as Denitrication.
        /// </summary>
        public MonthDataDouble FactorN20
        {
            get
            {
                if (_emissionFactorN20 == null)
                { _emissionFactorN20 = new MonthDataDouble(); }
                return _emissionFactorN20;
            }
        }

    }
}
