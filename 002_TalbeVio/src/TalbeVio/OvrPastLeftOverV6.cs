/*
 * Holds seven integer left-over values, LeftOverRate plus one for each named stock group, as
 * settable properties with no behaviour.
 */
namespace TalbeVio
{
    class OvrPastLeftOverV6
    {
        public int LeftOverRate { get; set; }
        public int LeftOverDairy { get; set; }
        public int LeftOverDairyRep { get; set; }
        public int LeftOverSheep { get; set; }
        public int LeftOverBeef { get; set; }
        public int LeftOverDeer { get; set; }
        public int LeftOverOther { get; set; }
    }
}
