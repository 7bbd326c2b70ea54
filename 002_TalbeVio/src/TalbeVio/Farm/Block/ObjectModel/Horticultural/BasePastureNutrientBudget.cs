/*
 * Holds a pasture block's nutrient budget as one monthly series per term: fertiliser, fixation,
 * rain, soil moisture, soil organic matter, residue, uptake, denitrification, leaching, shortage,
 * immobilisation, mineralisation, irrigation, urine and pasture yield. It extends
 * BlockNutrientBudget. Every series except pasture yield is created with 0 on first read, and the
 * same object is returned afterwards. Callers therefore fill the budget by writing into the
 * returned series. No property has a setter, and nothing in this class computes values.
 */
namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    class BasePastureNutrientBudget : BlockNutrientBudget
    {
        /// <summary>
        /// Lazy: the first read allocates a series built with 0, and later reads return that same
        /// instance.
        /// </summary>
        public Generic.Calendar.MonthDataDouble FertiliserNutrients
        {
            get
            {
                if (_fertiliserNutrients == null) _fertiliserNutrients = new Generic.Calendar.MonthDataDouble(0);
                return _fertiliserNutrients;
            }
        }
        /// <summary>
        /// Same lazy pattern. Writes made through the returned series persist, because the instance
        /// is kept in the field.
        /// </summary>
        public Generic.Calendar.MonthDataDouble NitrogenFixation
        {
            get
            {
                if (_fixation == null) _fixation = new Generic.Calendar.MonthDataDouble(0);
                return _fixation;
            }
        }
        public Generic.Calendar.MonthDataDouble RainNutrients
        {
            get { if (_rainNutrients == null) _rainNutrients = new Generic.Calendar.MonthDataDouble(0); return _rainNutrients; }
        }
        public Generic.Calendar.MonthDataDouble SoilMoisture
        {
            get
            {
                if (_soilMoisture == null) _soilMoisture = new Generic.Calendar.MonthDataDouble(0);
                return _soilMoisture;
            }
        }
        public Generic.Calendar.MonthDataDouble MineralisationSoilOrganicMatter
        {
            get
            {
                if (_som == null) _som = new Generic.Calendar.MonthDataDouble(0);
                return _som;
            }
        }
        public Generic.Calendar.MonthDataDouble Residue
        {
            get
            {
                if (_residue == null) _residue = new Generic.Calendar.MonthDataDouble(0);
                return _residue;
            }
        }
        public Generic.Calendar.MonthDataDouble Uptake
        {
            get
            {
                // Assigns and returns in one statement, which behaves the same as the getters that
                // assign and then return.
                if (_uptake == null) return _uptake = new Generic.Calendar.MonthDataDouble(0); 
                return _uptake;
            }
        }
        public Generic.Calendar.MonthDataDouble Denitrification
        {
            get
            {
                if (_denitrification == null) return _denitrification = new Generic.Calendar.MonthDataDouble(0);
                return _denitrification;
            }
        }
        public Generic.Calendar.MonthDataDouble LeachOut
        {
            get
            {
                if (_leachOut == null) return _leachOut = new Generic.Calendar.MonthDataDouble(0);
                return _leachOut;
            }
        }
        public Generic.Calendar.MonthDataDouble Shortage
        {
            get
            {
                if (_shortage == null) return _shortage = new Generic.Calendar.MonthDataDouble(0);
                return _shortage;
            }
        }
        public Generic.Calendar.MonthDataDouble Immobilisation
        {
            get
            {
                if (_immobilisation == null) return _immobilisation = new Generic.Calendar.MonthDataDouble(0);
                return _immobilisation;
            }
        }
        public Generic.Calendar.MonthDataDouble Mineralisation
        {
            get
            {
                if (_mineralisation == null) return _mineralisation = new Generic.Calendar.MonthDataDouble(0);
                return _mineralisation;
            }
        }
        /// <summary>
        /// Same lazy pattern as the others; the first read decides when the series exists.
        /// </summary>
        public Generic.Calendar.MonthDataDouble IrrigationIn
        {
            get
            {
                if (_irrigationIn == null) _irrigationIn = new Generic.Calendar.MonthDataDouble(0);
                return _irrigationIn;
            }
        }
        public Generic.Calendar.MonthDataDouble Urine
        {
            get
            {
                if (_urine == null) _urine = new Generic.Calendar.MonthDataDouble(0);
                return _urine;
            }
        }

        /// <summary>
        /// Unlike the other series, this one is allocated with the object, so its getter never
        /// allocates.
        /// </summary>
        public Generic.Calendar.MonthDataDouble PastureYieldPerMonth
        {
            get { return _pastureYieldPerMonth; }
        }
        Generic.Calendar.MonthDataDouble _pastureYieldPerMonth = new Generic.Calendar.MonthDataDouble(0);

        /// <summary>
        /// The block is passed to BlockNutrientBudget. No series is created here; each appears on
        /// its first read.
        /// </summary>
        public BasePastureNutrientBudget(BaseBlock block) : base(block) { }

        /// <summary>
        /// Backing fields for the lazy getters above. Each stays null until its property is first
        /// read, so code that reads a field rather than its property may see null.
        /// </summary>
        Generic.Calendar.MonthDataDouble _fertiliserNutrients;
        Generic.Calendar.MonthDataDouble _fixation;
        Generic.Calendar.MonthDataDouble _rainNutrients;
        Generic.Calendar.MonthDataDouble _soilMoisture;
        Generic.Calendar.MonthDataDouble _som;
        Generic.Calendar.MonthDataDouble _residue;
        Generic.Calendar.MonthDataDouble _uptake;
        Generic.Calendar.MonthDataDouble _denitrification;
        Generic.Calendar.MonthDataDouble _leachOut;
        Generic.Calendar.MonthDataDouble _shortage;
        Generic.Calendar.MonthDataDouble _immobilisation;
        Generic.Calendar.MonthDataDouble _mineralisation;
        Generic.Calendar.MonthDataDouble _irrigationIn;
        Generic.Calendar.MonthDataDouble _urine;
    }
}
