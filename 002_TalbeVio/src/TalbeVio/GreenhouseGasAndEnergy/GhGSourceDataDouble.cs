/*
 * A per-source table of doubles for greenhouse gas data, built on GhGSourceData<double>, with
 * helpers to copy, zero, total and clone entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.GreenhouseGasAndEnergy;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    #region Source Data Double
    /// <summary>
    /// Shows the running total in the debugger instead of the individual entries.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Sum = {Sum()}")]
    class GhGSourceDataDouble : GhGSourceData<double>
    {
        #region Constructors
        public GhGSourceDataDouble()
            : this(0.0) { }

        public GhGSourceDataDouble(double value)
            : base(value) { }

        #endregion

        #region Object methods

        public void Copy(GhGSourceDataDouble obj)
        {
            // Entries go in through Add, one per source pair of the argument.
            foreach (KeyValuePair<GhGSourceEnum, double> kvp in obj)
                Add(kvp.Key, kvp.Value);
        }

        public void Zero()
        {
            // Writes 0 under every GhGSourceEnum value through the indexer, not only under the
            // keys already present.
            foreach (GhGSourceEnum key in Enum.GetValues(typeof(GhGSourceEnum)))
                this[key] = 0;
        }

        public override double Sum()
        {
            // The lambda makes this call the LINQ Sum over the key-value pairs rather than this
            // method, and an empty table gives 0.
            return this.Sum(p => p.Value);
        }

        #endregion


        public GhGSourceDataDouble Clone()
        {
            // The clone starts from the 0.0 constructor and then takes the source's entries
            // through Copy.
            GhGSourceDataDouble clone = new GhGSourceDataDouble();
            clone.Copy(this);
            return clone;
        }
    }
    #endregion
}
