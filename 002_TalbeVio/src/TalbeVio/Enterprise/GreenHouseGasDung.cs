/*
 * Plain settable values for dung handling: anaerobic, slurry, storage time, short holding pond and
 * paddock.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;

namespace TalbeVio.Enterprise
{
    public class GreenHouseGasDung
    {
        public double Anaerobic { get; set; }

        public double Slurry { get; set; }

        public double StorageTime { get; set; }

        public double HoldingPondShort { get; set; }

        public double Paddock { get; set; }
    }
}
