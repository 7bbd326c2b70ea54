/*
 * Holds a grid of nutrient losses: one NutrientLossSource for each SourceLossEnum value, each
 * holding one entry per ProcessLossEnum value. Lookups go source, then process, then nutrient, and
 * Zero clears every cell in place.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    internal class NutrientLossProcess
    {
        private readonly List<NutrientLossSource> _losses;
 

        public NutrientLossProcess()
        {
            _losses = CreateSourceLosses();
        }


        public double Get(SourceLossEnum source, ProcessLossEnum process, NutrientEnum nutrient)
        {
            return GetSource(source).GetProcess(process).GetLoss(nutrient);
        }

        public void Zero()
        {
            foreach (var loss in _losses)
            {
                loss.Zero();
            }
        }


        public double GetLossFromAllSources(ProcessLossEnum process, NutrientEnum nutrient)
        {
            // Sums the chosen process and nutrient across all sources. For example, losses of 2
            // and 3 kg from two sources give 5.
            return _losses.Sum(p => p.GetProcess(process).GetLoss(nutrient));
        }


        public NutrientLossSource GetSource(SourceLossEnum source)
        {
            // Single throws if no entry has this source. The constructor adds one entry per value
            // returned by Enum.GetValues.
            return _losses.Single(p => p.Source == source);
        }


        private List<NutrientLossSource> CreateSourceLosses()
        {
            var list = new List<NutrientLossSource>();

            foreach (SourceLossEnum sourceLoss in System.Enum.GetValues(typeof (SourceLossEnum)))
            {
                list.Add(new NutrientLossSource(sourceLoss));
            }
            return list;
        }

        public CompositeNutrient GetNutrients(
            SourceLossEnum source,
            ProcessLossEnum process
            )
        {
            NutrientLossSource lSource;
            NutrientLossSource.ProcessLossAmount lProcessAmount;

            lSource = GetSource(source);
            lProcessAmount = lSource.GetProcess(process);

            // Returns the CompositeNutrient instance the process entry holds, so a caller's
            // changes alter the stored losses.
            return (lProcessAmount.GetNutrients());
        }
    }
}
