/*
 * Carries a read-only pair of CO2 and energy emission factor values, fixed when the object is
 * constructed.
 */
namespace TalbeVio.Farm.GreenHouseGas {
    public sealed class FuelAndElectricityEmissionFactorData {
        public double CO2 { get { return _co2; } }
        public double Energy { get { return _energy; } }

        private double _co2;
        private double _energy;

        public FuelAndElectricityEmissionFactorData(double co2, double energy) {
            _co2 = co2;
            _energy = energy;
        }
    }
}
