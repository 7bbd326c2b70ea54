/*
 * Tracks monthly metabolic energy from five feed sources (crops, farm supplements, pasture, fodder
 * and other supplements), along with monthly and breeding requirements. The five source series are
 * created once and exposed read-only, so callers fill them in place. GetTotalYearlyIntake adds up
 * their yearly sums, and Zero clears just those five series, leaving the requirements series and
 * the breeding figure as they were.
 */
namespace TalbeVio.Enterprise
{
    using TalbeVio.Generic.Calendar;

    internal class MetabolicEnergyIntake
    {
        private MonthDataDouble _crops = new MonthDataDouble();
        private MonthDataDouble _farmSupplements = new MonthDataDouble();
        private MonthDataDouble _pasture = new MonthDataDouble();
        private MonthDataDouble _fodder = new MonthDataDouble();
        private MonthDataDouble _supplementsOther = new MonthDataDouble();

        private double _meRequirementsBreeding;
        /// <summary>
        /// Created lazily by the Requirements getter, not at construction. If the setter assigns
        /// null, the next get replaces it with a fresh empty series, so the property never returns
        /// null.
        /// </summary>
        private MonthDataDouble _meRequirements;

        public double BreedingRequirements
        {
            get
            {
                return _meRequirementsBreeding;
            }

            set
            {
                _meRequirementsBreeding = value;
            }
        }

        public MonthDataDouble Requirements
        {
            get
            {
                if (_meRequirements == null)
                {
                    _meRequirements = new MonthDataDouble();
                }

                return _meRequirements;
            }

            set
            {
                _meRequirements = value;
            }
        }

        public MonthDataDouble Crops
        {
            get
            {
                return _crops;
            }
        }

        public MonthDataDouble FarmSupplements
        {
            get
            {
                return _farmSupplements;
            }
        }

        public MonthDataDouble Pasture
        {
            get
            {
                return _pasture;
            }
        }

        public MonthDataDouble Fodder
        {
            get
            {
                return _fodder;
            }
        }

        public MonthDataDouble OtherSupplements
        {
            get
            {
                return _supplementsOther;
            }
        }

        /// <summary>
        /// Adds each source's Sum() into one total; requirements play no part. For example, a
        /// pasture sum of 40000 and a crops sum of 5000, with the other sources at zero, give
        /// 45000.
        /// </summary>
        public double GetTotalYearlyIntake()
        {
            return OtherSupplements.Sum() + Fodder.Sum() + Pasture.Sum()
                    + FarmSupplements.Sum() + Crops.Sum();
        }

        public void Zero()
        {
            Crops.Zero();
            FarmSupplements.Zero();
            OtherSupplements.Zero();
            Fodder.Zero();
            Pasture.Zero();
        }
    }
}
