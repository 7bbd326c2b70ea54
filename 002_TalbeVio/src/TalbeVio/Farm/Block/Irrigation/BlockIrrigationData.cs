/*
 * Wraps one month of a block's irrigation record and answers the rate, drainage and border-dyke
 * queries declared by IrrigationData. The monthly amount and any rate added through AddOrganicRate
 * sum to Rate. The irrigation method picks the drainage factor. That factor drives both
 * CalculateExtraDrainage and FactorInBorderDyke.
 */
using System;
using TalbeVio.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Irrigation
{
    class BlockIrrigationData : IrrigationData
    {
        BlockIrrigationMonthType _irrigation;
        /// <summary>
        /// Starts at the constructor value (0 by default) and grows with each AddOrganicRate call.
        /// </summary>
        double _dairyIrrigationRate;

        public IrrigationMethodEnum Method
        {
            get
            {
                return _irrigation.IrrigationMethod;
            }
        }

        public override MonthEnum Month
        {
             get
            {
                return _irrigation.Month;
            }
        }

        public override double Rate
        {
            get
            {
                // Example: an Amount_mm of 30 plus 5 added through AddOrganicRate gives a Rate of
                // 35.
                return _irrigation.Amount_mm + _dairyIrrigationRate;
            }
        }
        /// <summary>
        /// Share of the applied rate lost as extra drainage for each method. Any method not listed
        /// throws.
        /// </summary>
        public override double IrrigationAddedDrainageFactor
        {
            get
            {
                switch (Method)
                {
                    case IrrigationMethodEnum.Centrepivotlateral:
                        return 0.1;
                    case IrrigationMethodEnum.Biggunrotorainer:
			            return 0.05;
                    case IrrigationMethodEnum.Floodborderdyke:
			            return 0.2;
                    case IrrigationMethodEnum.ActivelyManaged:
		                    return 0.005;
                    case IrrigationMethodEnum.None:
                        return 0;
                    default:
                        throw new NotImplementedException("IrrigationData.GetIrrigationAddedDrainageFactor():  The following IrrigationMethodEnum.Enumeration is not suppported [" + Method + "]");
                }
            }
        }

        public BlockIrrigationData(BlockIrrigationMonthType irrigation)
            : this(irrigation, 0)
        {
        }

        public BlockIrrigationData(BlockIrrigationMonthType irrigation, double dairyIrrigation)
        {
            _irrigation = irrigation;
            _dairyIrrigationRate = dairyIrrigation;
        }

        public override bool IsBorderDykeApplied()
        {
            return  Method == IrrigationMethodEnum.Floodborderdyke;
        }
        public override double GetForecastedRainFall(int dayOfYear, int rainCategory, int forecastedDays)
        {
			// Actively managed irrigation always uses a 5-day forecast, whatever forecastedDays
			// says.
			if (Method == IrrigationMethodEnum.ActivelyManaged)
				return base.GetForecastedRainFall(dayOfYear, rainCategory, 5);

            return base.GetForecastedRainFall(dayOfYear, rainCategory, forecastedDays);
        }
        public override void AddOrganicRate(double rate)
        {
            _dairyIrrigationRate += rate;
        }

        public override bool IsCalculated()
        {
            // True when a method is set but the combined rate is still zero.
            return Method != IrrigationMethodEnum.None && Rate == 0; 
        }

        /// <summary>
        /// Easy access for testing
        /// </summary>
        public static BlockIrrigationData Create(IrrigationMethodEnum method, MonthEnum month, int rate)
        {
            BlockIrrigationMonthType irrigateMonth = new BlockIrrigationMonthType();
            irrigateMonth.Month = month;
            irrigateMonth.IrrigationMethod = method;
            irrigateMonth.Amount_mm = rate;
            return new BlockIrrigationData(irrigateMonth);
        }

        /// <summary>
        /// For border-dyke irrigation with factor 0.2, the rate is divided by (1 + OUT_WASH_RATIO)
        /// × 1.2. Other methods defer to the base class.
        /// </summary>
        public override double FactorInBorderDyke(double rate)
        {
            if (Method == IrrigationMethodEnum.Floodborderdyke)
            {
                return rate / ((1 + OUT_WASH_RATIO) * (1 + IrrigationAddedDrainageFactor));
            }
            return base.FactorInBorderDyke(rate);
        }
        /// <summary>
        /// outWashLoss is reset first, so it is nonzero only for border-dyke irrigation. Example:
        /// centre-pivot at rate 40 returns 4 and leaves outWashLoss at 0.
        /// </summary>
        public override double CalculateExtraDrainage(double rate, ref double outWashLoss)
        {
            outWashLoss = 0;
            if (Method == IrrigationMethodEnum.None)
                return 0;
            if (Method == IrrigationMethodEnum.Floodborderdyke)
            {
                outWashLoss = rate * OUT_WASH_RATIO;
            }
            return rate * IrrigationAddedDrainageFactor;
        }
    }
}
