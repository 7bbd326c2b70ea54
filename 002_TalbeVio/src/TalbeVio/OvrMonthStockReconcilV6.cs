
/*
 * A plain bag of integer counts for one monthly stock reconciliation row: opening and closing
 * numbers and each kind of movement in between, with a second set of Dist counts for some
 * movements. It has no logic, so every field is whatever the caller sets.
 */
namespace TalbeVio
{
    class OvrMonthStockReconcilV6
    {
        public int Ansys { get; set; }
        public int ColumnNumber { get; set; }
        public int Month { get; set; }
        public int StartNumber { get; set; }
        public int EndNumber { get; set; }
        public int GrazeOff { get; set; }
        public int GrazeReturn { get; set; }
        public int Deaths { get; set; }
        public int FromAnotherMob { get; set; }
        public int ToAnotherMob { get; set; }
        public int broughtOn { get; set; }
        public int SoldStore { get; set; }
        public int SoldWorks { get; set; }

        public int GrazeOffDist { get; set; }
        public int GrazeReturnDist { get; set; }
        public int broughtOnDist { get; set; }
        public int SoldStoreDist { get; set; }
        public int SoldWorksDist { get; set; }
    }
}
