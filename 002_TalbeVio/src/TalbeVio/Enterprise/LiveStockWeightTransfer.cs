/*
 * Holds four livestock weight totals (brought, sold store, sold to works, wintered off) that Zero
 * resets together to 0.0.
 */
namespace TalbeVio.Enterprise
{
    public class LiveStockWeightTransfer
    {
        #region Properties
        public double Brought { get; set; }
        public double SoldStore { get; set; }
        public double SoldWorks { get; set; }
        public double WinterOff { get; set; }

        #endregion

        public void Zero()
        {
            Brought = SoldStore = SoldWorks = WinterOff = 0.0;
        }
    }
}
