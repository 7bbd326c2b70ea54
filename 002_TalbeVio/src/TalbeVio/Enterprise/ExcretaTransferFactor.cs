/*
 * Holds a to-lanes value and a to-effluent value, both zero by default, and a lanes flag that
 * every constructor sets to true.
 */
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    internal class ExcretaTransferFactor
    {
        public double ToLanes { get; protected set; }
        public double ToEffluent { get; protected set; }
        public bool IsEffectedByLanes { get; set; }

        public ExcretaTransferFactor()
            : this(0.0, 0.0)
        {
        }

        public ExcretaTransferFactor(double toLanes, double toEffluent)
        {
            ToLanes = toLanes;
            ToEffluent = toEffluent;

            IsEffectedByLanes = true;
        }

        /// <summary>
        /// Overwrites ToLanes with a fixed 0.01 and leaves ToEffluent and the flag unchanged.
        /// </summary>
        public void FactorInLaneTransfer()
        {
            ToLanes = 0.01;
        }
    }
}
