/*
 * Carries a single decoded string, BlockAppliedst, with no parsing or checks.
 */
namespace TalbeVio
{
    //Form_FertCalendar_DecodeParameters
    internal class OvrBlockAppliedV6
    {
        public string BlockAppliedst { get; set; }
    }
}
