/*
 * Stores the nutrient losses for one loss source, split into one ProcessLossAmount per
 * ProcessLossEnum value, all created at construction. Each ProcessLossAmount wraps a
 * CompositeNutrient indexed by nutrient. AddAmountLoss accumulates into it, GetLoss reads it and
 * Zero clears it. Callers reach a process through GetProcess, which searches the list by enum
 * value.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
    internal class NutrientLossSource
    {
        /// <summary>
        /// Loss totals for one process. The nutrient container is readonly and never replaced, so a
        /// reference handed out by GetNutrients still sees later additions and zeroing.
        /// </summary>
        internal class ProcessLossAmount
        {
            private readonly CompositeNutrient _nutrients;

            public ProcessLossEnum Process { get; private set; }

            public ProcessLossAmount(ProcessLossEnum process)
            {
                Process = process;
                _nutrients = new CompositeNutrient();
            }

            public CompositeNutrient GetNutrients()
            {
                return _nutrients;
            }

            public void Zero()
            {
                _nutrients.Zero();
            }

            public double GetLoss(NutrientEnum nutrient)
            {
                return _nutrients[nutrient].Value;
            }

            public void AddAmountLoss(NutrientEnum nutrient, double amount)
            {
                // Adds to the running total rather than replacing it. For example, adding 1.5 then
                // 2.0 kg of N gives 3.5 until Zero is called.
                _nutrients[nutrient].Value += amount;
            }
        }


        public SourceLossEnum Source { get; private set; }

        private readonly List<ProcessLossAmount> _processes;

        public NutrientLossSource(SourceLossEnum source)
        {
            Source = source;
            _processes = CreateProcessList();
        }

        public void Zero()
        {
            foreach (var loss in _processes)
            {
                loss.Zero();
            }
        }


        public ProcessLossAmount GetProcess(ProcessLossEnum process)
        {
            // Single throws when no entry matches the requested process.
            return _processes.Single(p => p.Process == process);
        }


        public CompositeNutrient GetNutrients(ProcessLossEnum process)
        {
            return GetProcess(process).GetNutrients();
        }

        private List<ProcessLossAmount> CreateProcessList()
        {
            var list = new List<ProcessLossAmount>();
            foreach (ProcessLossEnum process in System.Enum.GetValues(typeof (ProcessLossEnum)))
            {
                list.Add(new ProcessLossAmount(process));
            }
            return list;
        }
    }
}
