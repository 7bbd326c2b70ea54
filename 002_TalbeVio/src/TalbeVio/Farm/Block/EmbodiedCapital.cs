/*
 * Holds an immutable pair of embodied CO2 and energy values, both zero when built with no
 * arguments.
 */
namespace TalbeVio.Farm.Block {
    internal class EmbodiedCapital {
        public double CO2 { get; private set; }
        public double Energy { get; private set; }

        public EmbodiedCapital() : this(0.0, 0.0) {
        }

        public EmbodiedCapital(double co2, double energy) {
            CO2 = co2;
            Energy = energy;
        }
    }
}
