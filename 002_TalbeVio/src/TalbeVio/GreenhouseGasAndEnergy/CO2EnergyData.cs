/*
 * Holds a CO2 amount and an energy amount as a mutable pair. Zero resets both, and the
 * ZeroIfNegative helpers clamp readings below zero to 0.
 */
namespace TalbeVio.GreenhouseGasAndEnergy
{
    public class CO2EnergyData
    {
        double _co2;
        double _energy;

        public CO2EnergyData()
            : this(0, 0)
        {
        }

        public CO2EnergyData(double co2, double energy)
        {
            this._co2 = co2;
            this._energy = energy;
        }

        public double CO2
        {
            get { return this._co2; }
            set { this._co2 = value; }
        }

        public double Energy
        {
            get { return this._energy; }
            set { this._energy = value; }
        }

        public void Zero()
        {
            this._co2 = 0;
            this._energy = 0;
        }

        public double CO2ZeroIfNegative()
        {
            return this.ZeroIfNegative(this.CO2);
        }

        public double EnergyZeroIfNegative()
        {
            return this.ZeroIfNegative(this.Energy);
        }

        /// <summary>
        /// Returns the value only when it is strictly positive. Zero, negatives and NaN all give 0,
        /// because any comparison with NaN is false.
        /// </summary>
        public double ZeroIfNegative(double value)
        {
            return value > 0 ? value : 0;
        }
    }
}
