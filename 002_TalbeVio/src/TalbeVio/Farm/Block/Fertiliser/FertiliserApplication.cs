/*
 * Records the total fertiliser weight applied and which months received an application, counting
 * each month at most once.
 */
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    internal class FertiliserApplication
    {
        public double TotalWeight { get; private set; }

        public int NumberOfApplications
        {
            // Counts the months flagged true, so two applications in the same month count as one.
            get { return _numberOfApplications.Count(p => p.Value); }
        }

        /// <summary>
        /// Each fertiliser application captures its monthly application. 
        /// </summary>
        private readonly MonthData<bool> _numberOfApplications = new MonthData<bool>();


        public void AddApplication(MonthEnum month)
        {
            _numberOfApplications[month] = true;
        }

        public void AddApplication(MonthEnum month, double amount)
        {
            TotalWeight += amount;

            // Weight is always added, but the month is flagged only for a positive amount and a
            // defined month. For example, adding 0 kg in May changes neither the weight nor the
            // count.
            if (amount > 0 && month != MonthEnum.Undefined)
                AddApplication(month);
        }
    }
}
