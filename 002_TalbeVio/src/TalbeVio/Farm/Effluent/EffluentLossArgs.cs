/*
 * Holds N amounts from effluent liquids, solids and imported manure, plus two run-off factors that
 * start at 1.0. Sum adds only the six amounts.
 */
namespace TalbeVio.Farm.Effluent
{
    internal class EffluentLossArgs
    {
        /// <summary>
        /// Both factors are left out of Sum, so changing them never alters its total.
        /// </summary>
        public double WaterRunOffFactor = 1.0;
        public double FertiliserRunOfFactor = 1.0;

        public double Liquids;
        public double LiquidsWinteringPad;
        public double Solids { get; set; }
        public double DairyImports;
        public double PigImports;
        public double SolidImports { get; set; }

        /// <summary>
        /// Total N fertiliser equivalent
        /// </summary>
        /// <returns>total N fertiliser equivalent (kg/ha/yr)</returns>
        public double Sum()
        {
            return Liquids + LiquidsWinteringPad + DairyImports + PigImports + Solids +SolidImports;
        }
    }
}
