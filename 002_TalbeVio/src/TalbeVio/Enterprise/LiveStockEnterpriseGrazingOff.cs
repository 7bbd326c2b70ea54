/*
 * Holds grazing-off settings for a livestock enterprise: a monthly percentage that is created on
 * first read, so the property never returns null, and two public flags.
 */
using TalbeVio.Generic.Calendar;

namespace TalbeVio.Enterprise
{
    internal class LiveStockEnterpriseGrazingOff
    {
        MonthDataDouble _percentageGrazedOff = null;

        public MonthDataDouble PercentageGrazedOff
        {
            get
            {
                if (_percentageGrazedOff == null)
                {
                    _percentageGrazedOff = new MonthDataDouble();
                }
                return _percentageGrazedOff;
            }                
        }        

        public bool IsGrazingOff;
        public bool IsHardGrazing;

    }
}
