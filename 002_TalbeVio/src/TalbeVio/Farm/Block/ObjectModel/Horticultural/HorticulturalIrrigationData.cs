/*
 * Wraps one month of a horticultural block's irrigation input as an IrrigationData entry. It
 * derives a rate for frost protection when no amount was entered, and a drainage factor from the
 * irrigation method.
 */
namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    /// <summary>
    /// HorticulturalIrrigationData takes the values specified in TalbeVio.Schema.HortBlockIrrigationMonthType
    /// and creates custom accessors for them
    /// </summary>
    class HorticulturalIrrigationData : Irrigation.IrrigationData
    {
        TalbeVio.Schema.HortBlockIrrigationMonthType _irrigation;

        public TalbeVio.Schema.HortIrrigationMethodEnum Method
        {
            get { return _irrigation.IrrigationMethod; }
        }
        public double FrostDegrees
        {
            get { return _irrigation.AverageFrost_degC; }
        }
        public double FrostHours
        {
            get { return _irrigation.AverageFrostDuration_hrs; }
        }
        public double FrostDays
        {
            get { return _irrigation.NumberOfDaysOfFrost; }
        }
        public override TalbeVio.Schema.MonthEnum Month
        {
            get { return _irrigation.Month; }
        }
        public override double Rate
        {
            get
            {
                // With no amount entered under frost protection, the rate is derived: 2 °C for 4
                // hours on 5 days gives 2 × 4 × 5 × 3 = 120, then rounded. Any entered amount is
                // returned unchanged.
                if (_irrigation.Amount_mm == 0 && Method == TalbeVio.Schema.HortIrrigationMethodEnum.Frostprotection) return (FrostDegrees * FrostHours * FrostDays * 3).Round();
                return _irrigation.Amount_mm;
            }
        }

        /// <summary>
        /// Share of the rate counted as extra drainage. FactorInBorderDyke divides it back out: 110
        /// under frost protection gives 110 / 1.1 = 100. Any method not listed throws.
        /// </summary>
        public override double IrrigationAddedDrainageFactor
        {
            get
            {
                switch (this.Method)
                {
                    case Schema.HortIrrigationMethodEnum.Undefined: return 0;
                    case Schema.HortIrrigationMethodEnum.Overhead: return 0.05;
                    case Schema.HortIrrigationMethodEnum.Undercanopy: return 0.05;
                    case Schema.HortIrrigationMethodEnum.Dripirrigation: return 0.05;
                    case Schema.HortIrrigationMethodEnum.Frostprotection: return 0.1;
                    default: throw new System.NotFiniteNumberException(string.Format("Unsupported IrrigationAddedDrainageFactor enum {0}", this.Method));
                }
            }
        }

        public HorticulturalIrrigationData(TalbeVio.Schema.HortBlockIrrigationMonthType input)
        {
            _irrigation = input;
        }

        /// <summary>
        /// Same condition as the derived-rate branch of Rate.
        /// </summary>
        public bool FrostProtectionUsed()
        {
            if (Method == TalbeVio.Schema.HortIrrigationMethodEnum.Frostprotection)
            {
                return _irrigation.Amount_mm.Equals(0);
            }
            return false;
        }

        /// <summary>
        /// True whenever a method is set but no amount was entered.
        /// </summary>
        public override bool IsCalculated()
        {
            return Method != TalbeVio.Schema.HortIrrigationMethodEnum.Undefined && _irrigation.Amount_mm.Equals(0);
        }

        /// <summary>
        /// outWashLoss is always reset to 0 here. For a defined method the drainage is rate ×
        /// factor, so frost protection at 120 gives 120 × 0.1 = 12.
        /// </summary>
        public override double CalculateExtraDrainage(double rate, ref double outWashLoss)
        {
            outWashLoss = 0;
            if (Method == TalbeVio.Schema.HortIrrigationMethodEnum.Undefined) return 0;
            return rate * IrrigationAddedDrainageFactor;
        }

    }
}
