/*
 * Holds the beef methane factors: the enteric factor per unit of dry matter intake and the dung
 * factor. Each is taken from the supplied factor set when it is greater than zero and from the
 * built-in default otherwise, so an input of 0 for the enteric factor resolves to 21.60. Product
 * allocation is always 100. LoadDefaultsInto writes the two resolved methane values back, so the
 * caller's factor set shows the values in use.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Nutrients;

namespace TalbeVio.Enterprise.Beef
{
    class BeefGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
    {    
        static double _methandEntericEmissionFactor = 21.60d;
        static double _methaneDungEmissionFactor = 0.982d;
	    
        public int ProductAllocation { get; private set; }

        public BeefGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
        {
            MethaneDMI = emissionFactors.MethaneDryMatterIntakeBeef>0
                ?emissionFactors.MethaneDryMatterIntakeBeef: _methandEntericEmissionFactor;
            MethaneDung = emissionFactors.MethaneDungBeef>0
                ?emissionFactors.MethaneDungBeef: _methaneDungEmissionFactor;
            ProductAllocation = 100;
        }

        public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
        {
            emissionFactor.MethaneDungBeef = this.MethaneDung;
            emissionFactor.MethaneDryMatterIntakeBeef = this.MethaneDMI;
        }
    }
}
