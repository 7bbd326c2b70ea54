using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema.IO;
using TalbeVio.Generic;
using TalbeVio.Farm;
namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyLiveStockWeight : LiveStockWeight
    {
        public DairyLiveStockWeight(DairyMonthlyStockClassType stockClass, double srw, WeightProportion getWeightProportion)
            : base(stockClass, srw, getWeightProportion)
        {
        }

        /// <summary>
        /// Non-lactating classes use the base calculation, mixed-age lactating classes start at the
        /// maximum weight, and any other lactating class starts at 0.
        /// </summary>
        public override double GetLiveStartWeight(int lwtStartAge)
        {
            double startWeight = 0;
            if (StockClass.ReproStatus == ReproStatusEnum.NON_LACTATING)
            {
                startWeight = base.GetLiveStartWeight(lwtStartAge);
            }
            else if (StockClass.MixedAge)
            {
                startWeight = MaxWeight;
            }


            return startWeight;
        }

        /// <summary>
        /// Always returns 0 for dairy, whatever the lactation length.
        /// </summary>
        public override int GetWeanedAge(int lactationLength)
        {
            //no att_wtd_month representation
            return 0;
        }


    }
}
