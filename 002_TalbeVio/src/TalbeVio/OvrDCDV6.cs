/*
 * Holds DCD settings as plain properties: two flags, a text value, and integer long-term, three
 * application and three rotation length values, with no logic.
 */
namespace TalbeVio
{
    internal class OvrDCDV6
    {
        public bool DCDApplied { get; set; }
        public bool DCDNfertTime { get; set; }
        public string DCDstockst { get; set; }
        public int DCDLongterm { get; set; }
        public int DCDApp1 { get; set; }
        public int DCDApp2 { get; set; }
        public int DCDApp3 { get; set; }
        public int DCDRotlength1 { get; set; }
        public int DCDRotlength2 { get; set; }
        public int DCDRotlength3 { get; set; }
    }
}
