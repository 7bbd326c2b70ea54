namespace TalbeVio.Farm
{
    using TalbeVio.Reports;

    /// <summary>
    /// A named resource with an area; the getter never returns zero.
    /// </summary>
    internal class PhysicalStructure : ResourceItem
    {
        //Zero-area paddocks cause some calcs to go into zero/zero division etc if this returns zero, so
        //have to return one here because the schemas don't stop someone setting the area to zero
        private double _area;
        public virtual double Area
        {
            get
            {
                // A zero area, whether unset or assigned, is stored as 1 the first time it is
                // read, so later reads keep returning 1. Negative values pass through unchanged.
                if (_area == 0)
                {
                    _area = 1;
                }
                return _area;
            }
            set
            {
                _area = value;
            }
        }

        public virtual ParametersSectionItemReportType CreateParameterReport()
        {
            // Returns null here; callers must handle a missing report unless a subclass overrides
            // this.
            return null;
        }
    }
}
