/*
 * Keeps one nitrogen analysis record per month for each year from 0 to the requested count minus
 * one, with year 0 as the base year that single-year lookups and SumRecentYear read. The
 * constructor fills every month of every year, so Get finds an entry for any year in range. Clone
 * rebuilds the same grid with all five concentrations scaled by a factor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Nutrients {
    internal class NutrientNAnalysisMonth {
        private const int BASE_YEAR = 0;

        public int Years {
            get { return _years; }
        }

        public Boolean InCorporated { get; set; }

        public NutrientNAnalysisMonth(Int32 numberOfYears) {
            _years = numberOfYears;
            // With a zero or negative count no year is created, so Sum returns 0 and any Get
            // throws KeyNotFoundException, while Years still reports the given count.
            for(int year = 0; year < numberOfYears; year++) {
                _data.Add(year, new Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>());
                foreach(var item in MonthEnumEnumerator.GetValues()) {
                    _data[year].Add(item, new NutrientProductTypeNutrientAnalysisNAnalysis());
                }
            }
        }

        /// <summary>
        /// Defaults to a single year, which is the base year.
        /// </summary>
        public NutrientNAnalysisMonth() : this(1){}

        public double Sum() {

            // Totals the Sum of each monthly record across all years and months.
            return _data.Sum(p=>
                p.Value.Sum(ps=>
                    ps.Value.Sum()));
        }

        /// <summary>
        /// Applies the selector to every month of every year, whereas SumRecentYear applies it to
        /// year 0 only.
        /// </summary>
        public double Sum(Func<KeyValuePair<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>, double> selector) {
            return _data.Sum(p=>
                p.Value.Sum(selector));
        }

        public double SumRecentYear(Func<KeyValuePair<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>, double> selector) {
            return Sum(selector, BASE_YEAR);
        }

        private double Sum(Func<KeyValuePair<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>, double> selector, int year) {
            return _data[year].Sum(selector);
        }

        public NutrientNAnalysisMonth Clone() {
            return Clone(1);
        }

        public NutrientProductTypeNutrientAnalysisNAnalysis Get(MonthEnum month) {
            return Get(BASE_YEAR, month);
        }

        public NutrientProductTypeNutrientAnalysisNAnalysis Get(int year, MonthEnum month) {
            return _data[year][month];
        }

        /// <summary>
        /// Returns one concentration from the base year's record; an NType not matched below gives
        /// 0.
        /// </summary>
        public double Get(MonthEnum month, NutrientNTypeEnum nType) {
            double value = 0;
            switch(nType) {
                case NutrientNTypeEnum.Urea: {
                    value = _data[BASE_YEAR][month].N_Urea_Conc;
                    break;
                }
                case NutrientNTypeEnum.DAP: {
                    value = _data[BASE_YEAR][month].N_DAP_Conc;
                    break;
                }
                case NutrientNTypeEnum.OtherNH4: {
                    value = _data[BASE_YEAR][month].N_OtherNH4_Conc;
                    break;
                }
                case NutrientNTypeEnum.NO3: {
                    value = _data[BASE_YEAR][month].N_NO3_Conc;
                    break;
                }
                case NutrientNTypeEnum.Mixed: {
                    value = _data[BASE_YEAR][month].N_Mixed_Conc; 
                    break;
                }
            }

            return value;
        }

        public NutrientNAnalysisMonth Clone(double multiplicationFactor) {
            // The clone has the same year count, so every year and month looked up below already
            // exists. For example, a factor of 0.5 turns an N_Urea_Conc of 40 into 20, and Clone()
            // copies with a factor of 1.
            var clone = new NutrientNAnalysisMonth(Years);

            foreach(var yearOfData in _data) {
                foreach(var monthVal in yearOfData.Value) {
                    var analysis = clone.Get(yearOfData.Key, monthVal.Key);
                    analysis.N_DAP_Conc = monthVal.Value.N_DAP_Conc * multiplicationFactor;
                    analysis.N_Mixed_Conc = monthVal.Value.N_Mixed_Conc * multiplicationFactor;
                    analysis.N_NO3_Conc = monthVal.Value.N_NO3_Conc * multiplicationFactor;
                    analysis.N_OtherNH4_Conc = monthVal.Value.N_OtherNH4_Conc * multiplicationFactor;
                    analysis.N_Urea_Conc = monthVal.Value.N_Urea_Conc * multiplicationFactor;
                }
            }

            return clone;
        }

        private int _years = 1;
        private Dictionary<int, Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>> _data =
            new Dictionary<int, Dictionary<MonthEnum, NutrientProductTypeNutrientAnalysisNAnalysis>>();
    }
}
