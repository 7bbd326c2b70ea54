/*
 * Adds a monthly feed-timing series to a consumed-supplement source. The series is created the
 * first time it is read, so callers can write monthly values straight away.
 */
using TalbeVio.Farm.Block;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Supplements
{
    internal class SupplementConsumedStructureSource : SupplementConsumedSource
    {
        private TalbeVio.Generic.Calendar.MonthDataDouble _suppWPTiming;
        
        /// <summary>
        /// The backing field is created on first read. Setting it to null makes the next read
        /// return a new empty MonthDataDouble.
        /// </summary>
        public TalbeVio.Generic.Calendar.MonthDataDouble FeedTiming
        {
            get
            {
                if (_suppWPTiming == null)
                {
                    _suppWPTiming = new TalbeVio.Generic.Calendar.MonthDataDouble();
                }
                return _suppWPTiming;
            }
            set
            {
                _suppWPTiming = value;
            }
        }
        public SupplementConsumedStructureSource()
        {

        }
    }
}
