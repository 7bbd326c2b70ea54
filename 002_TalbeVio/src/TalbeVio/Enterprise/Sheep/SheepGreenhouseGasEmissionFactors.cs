/*
 * Resolves three sheep methane factors: enteric per unit of dry matter intake for adult sheep,
 * enteric for young sheep, and dung. Each is taken from the supplied factor set when greater than
 * zero and from a built-in default otherwise. LoadDefaultsInto writes these three values and the
 * allocation back into a factor set, so the caller sees what was used.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Nutrients;

namespace TalbeVio.Enterprise.Sheep
{
    class SheepGreenHouseGasEmissionFactors : LiveStockEnterpriseGHGEmissionFactors
    {
        public int ProductAllocation { get; private set; }

        static double _methaneEntericEmissionFactor = 20.90d;
        static double _methaneEntericYoungSheepEmissionFactor = 16.8;
        static double _methaneDungEmissionFactor = 0.691d;

        public double MethaneYoungSheepDMI { get; private set; }

        public SheepGreenHouseGasEmissionFactors(GreenHouseGasEmissionFactorsType emissionFactors)
        {
            MethaneDMI = emissionFactors.MethaneDryMatterIntakeSheep > 0
                ? emissionFactors.MethaneDryMatterIntakeSheep : _methaneEntericEmissionFactor;
            MethaneDung = emissionFactors.MethaneDungSheep > 0
                ? emissionFactors.MethaneDungSheep : _methaneDungEmissionFactor;
            // Unlike the methane values, the allocation has no default: it is copied as given, and
            // a zero stays zero.
            ProductAllocation = emissionFactors.AllocationSheep;
            MethaneYoungSheepDMI = emissionFactors.MethaneDryMatterIntakeyoungsheep > 0
                ? emissionFactors.MethaneDryMatterIntakeyoungsheep : _methaneEntericYoungSheepEmissionFactor;
        }

        public override void LoadDefaultsInto(GreenHouseGasEmissionFactorsType emissionFactor)
        {
            emissionFactor.MethaneDungSheep = this.MethaneDung;
            emissionFactor.MethaneDryMatterIntakeSheep = this.MethaneDMI;
            emissionFactor.AllocationSheep = this.ProductAllocation;
            emissionFactor.MethaneDryMatterIntakeyoungsheep = this.MethaneYoungSheepDMI;
        }
    }
}
