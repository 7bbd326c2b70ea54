/*
 * Keeps a grid of monthly crop land-usage records, keyed by year and then by month, and gives each
 * record a sequential Index. Index 1 is the first month of the highest-numbered year, and Years*12
 * is the final month of year 0, so year 0 holds the latest period. Next, Previous, Get(index),
 * First and Last all move along this Index, and a lazily created prior record sits before index 1.
 * ApplyFinalMonth renumbers every record so that its Index runs from the month after FinalMonth,
 * and the enumerators return records in Index order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    internal class CropLandUsageManagement : IEnumerable<CropLandUsage>
    {
        private readonly Dictionary<int, Dictionary<MonthEnum, CropLandUsage>> _landManagement =
            new Dictionary<int, Dictionary<MonthEnum, CropLandUsage>>();

        /// <summary>
        /// Created on first access by PriorLandUsage and flagged so that Next and Previous treat it
        /// as the position before index 1.
        /// </summary>
        private CropLandUsage _preLandUsage;

        private int _years;
        private MonthEnum _finalMonth = MonthEnum.December;

        public CropLandUsage PriorLandUsage
        {
            get
            {
                if (_preLandUsage == null)
                {
                    _preLandUsage = new CropLandUsage {IsDefinedForPriorUsage = true};
                }

                return _preLandUsage;
            }
        }

        public int Years
        {
            get { return _years; }
        }

        public MonthEnum FinalMonth
        {
            get { return _finalMonth; }
        }

        public MonthEnum StartMonth
        {
            get
            {
                // Wraps round the year; for other months this relies on the enum values being
                // consecutive.
                if (FinalMonth == MonthEnum.December)
                    return MonthEnum.January;
                return FinalMonth + 1;
            }
        }

        public CropLandUsageManagement()
            : this(CropYearData.CROP_YEARS)
        {
        }

        public CropLandUsageManagement(int numberOfYears)
        {
            var counter = 0;
            for (var year = 0; year < numberOfYears; year++)
            {
                var month_index = new Dictionary<MonthEnum, CropLandUsage>();
                // The highest-numbered year starts at 1; for example, with three years, year 2
                // gets 1–12, year 1 gets 13–24 and year 0 gets 25–36.
                counter = (numberOfYears - year - 1)*12 + 1;
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    month_index.Add(month, new CropLandUsage {Year = year, Month = month, Index = counter++});
                }

                _landManagement.Add(year, month_index);
            }

            _years = numberOfYears;
        }

        public void ResetLandCalculatedData()
        {
            // The prior record is not part of the enumeration, so it is reset separately.
            PriorLandUsage.Reset();
            foreach (var usage in this)
            {
                usage.Reset();
            }
        }

        public CropLandUsage Get(int year, MonthEnum month)
        {
            return _landManagement[year][month];
        }

        public CropLandUsage Next(CropLandUsage land)
        {
            if (land.IsDefinedForPriorUsage)
                return Get(1);
            // Years*12 is the final month of year 0, so nothing follows it.
            if (land.Index >= Years*12)
                return null;
            return Get(land.Index + 1);
        }

        public CropLandUsage Previous(CropLandUsage land)
        {
            // Stepping back from index 1 reaches the prior record, which then returns itself.
            if (land.IsDefinedForPriorUsage || land.Index == 1)
                return PriorLandUsage;
            return Get(land.Index - 1);
        }

        public CropLandUsage First()
        {
            // Index 1 always lies in year Years-1; Single throws if no record there, or more than
            // one, has that Index.
            var first = _landManagement[Years - 1].Where(record => record.Value.Index == 1).Select(record => record.Value);
            return first.Single();
        }

        public CropLandUsage Last()
        {
            // After ApplyFinalMonth, FinalMonth in year 0 carries the highest Index, Years*12.
            var first = _landManagement[0].Where(record => record.Value.Month == FinalMonth).Select(record => record.Value);
            return first.Single();
        }

        public CropLandUsage Get(int indexOf)
        {
            // Maps an Index back to its year; for example, with Years=3, index 1 gives
            // (36-1)/12=2, index 13 gives 23/12=1 and index 36 gives 0.
            var yearIndex = ((12*Years) - indexOf)/12;
            var last = _landManagement[yearIndex].Where(record => record.Value.Index == indexOf).Select(record => record.Value);
            return last.SingleOrDefault();
        }

        public void ApplyFinalMonth(MonthEnum finalMonth)
        {
            _finalMonth = finalMonth;
            CropLandUsage usage;
            for (var year = 0; year < Years; year++)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    usage = Get(year, month);
                    // FinalMonth gets 12 and the month after it gets 1; for example, with June as
                    // final month, July is 1, December is 6 and May is 11, before the year offset
                    // is added.
                    if (month <= finalMonth)
                    {
                        usage.Index = 12 + (int) month - (int) finalMonth;
                    }
                    else
                    {
                        usage.Index = (int) month - (int) finalMonth;
                    }

                    usage.Index += (Years - year - 1)*12;
                    usage.Year = year;
                    usage.Month = month;
                }
            }
        }

        public IEnumerable<CropLandUsage> GetLatestAssessment()
        {
            // Returns only the base year's twelve records, in Index order.
            return _landManagement[YearData.BASE_YEAR].OrderBy(record => record.Value.Index).Select(record => record.Value);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<CropLandUsage> GetEnumerator()
        {
            var cropUsages = new List<CropLandUsage>();
            // Walking years downward with Index ascending gives one run from 1 to Years*12.
            for (var i = Years - 1; i >= 0; i--)
            {
                var usages = _landManagement[i].OrderBy(record => record.Value.Index)
                    .Select(record => record.Value);
                cropUsages.AddRange(usages.ToList());
            }

            return cropUsages.GetEnumerator();
        }

        public List<CropLandUsage> Reverse()
        {
            var reverseCropUsages = new List<CropLandUsage>();
            // Mirrors GetEnumerator, from Years*12 down to 1, and returns a materialised list.
            for (var i = 0; i < Years; i++)
            {
                var usages = _landManagement[i].OrderByDescending(record => record.Value.Index)
                    .Select(record => record.Value);
                reverseCropUsages.AddRange(usages.ToList());
            }

            return reverseCropUsages;
        }
    }
}
