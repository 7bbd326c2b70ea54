/*
 * Accumulates imported fertiliser amounts for each form of nitrogen, phosphorus, magnesium and
 * sulphur in four dictionaries, then spreads the N and P totals over months of a given year. Add
 * sums repeat entries for the same form, and Get reads the stored total. GetImportedPhosphorus and
 * GetImportedNitrogen put the share given by ratio into July and spread the remainder over other
 * months, first filling any absent form with zero.
 */
using System;
using System.Collections.Generic;
using TalbeVio.Farm;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    internal class ImportedFertiliser
    {
        Dictionary<NutrientPTypeEnum, double> _pTypeImported = new Dictionary<NutrientPTypeEnum, double>();
        Dictionary<NutrientNTypeEnum, double> _nTypeImported = new Dictionary<NutrientNTypeEnum, double>();
        Dictionary<NutrientMgTypeEnum, double> _mgTypeImported = new Dictionary<NutrientMgTypeEnum, double>();
        Dictionary<NutrientSTypeEnum, double> _sTypeImported = new Dictionary<NutrientSTypeEnum, double>();

        /// <summary>
        /// Seeds every value of all four nutrient enums with zero, so after this constructor Get
        /// finds every key.
        /// </summary>
        public ImportedFertiliser()
        {
            foreach (NutrientNTypeEnum nType in Enum.GetValues(typeof(NutrientNTypeEnum)))
            {
                this.Add(nType, 0);
            }
            foreach (NutrientPTypeEnum pType in Enum.GetValues(typeof(NutrientPTypeEnum)))
            {
                this.Add(pType, 0);
            }
            foreach (NutrientMgTypeEnum mgType in Enum.GetValues(typeof(NutrientMgTypeEnum)))
            {
                this.Add(mgType, 0);
            }
            foreach (NutrientSTypeEnum sType in Enum.GetValues(typeof(NutrientSTypeEnum)))
            {
                this.Add(sType, 0);
            }
        }
        /// <summary>
        /// Keeps the caller's dictionary itself, so later Add calls change it. The other three maps
        /// stay empty, and Get on them throws KeyNotFoundException until Add is called for that
        /// form.
        /// </summary>
        public ImportedFertiliser(Dictionary<NutrientNTypeEnum, double>  nType)
        {
            this._nTypeImported = nType;
        }

        /// <summary>
        /// Same as the nitrogen constructor, but for phosphorus forms; the other three maps start
        /// empty.
        /// </summary>
        public ImportedFertiliser(Dictionary<NutrientPTypeEnum, double> nType)
        {
            this._pTypeImported = nType;
        }

        public double Get(NutrientNTypeEnum nType)
        {
            return _nTypeImported[nType];

        }
        public double Get(NutrientPTypeEnum pType)
        {
            return _pTypeImported[pType];

        }
        public double Get(NutrientSTypeEnum sType)
        {
            return _sTypeImported[sType];

        }
        public double Get(NutrientMgTypeEnum mgType)
        {
            return _mgTypeImported[mgType];

        }

        /// <summary>
        /// Adds to an existing total or creates the entry, so adding 5 and then 3 stores 8.
        /// </summary>
        public void Add(NutrientPTypeEnum pType, double amount)
        {

            if (_pTypeImported.ContainsKey(pType)) _pTypeImported[pType] += amount;
            else _pTypeImported.Add(pType, amount);
        }
        public void Add(NutrientNTypeEnum nType, double amount)
        {

            if (_nTypeImported.ContainsKey(nType)) _nTypeImported[nType] += amount;
            else _nTypeImported.Add(nType, amount);
        }
        public void Add(NutrientMgTypeEnum mgType, double amount)
        {

            if (_mgTypeImported.ContainsKey(mgType)) _mgTypeImported[mgType] += amount;
            else _mgTypeImported.Add(mgType, amount);
        }
        public void Add(NutrientSTypeEnum sType, double amount)
        {

            if (_sTypeImported.ContainsKey(sType)) _sTypeImported[sType] += amount;
            else _sTypeImported.Add(sType, amount);
        }

        /// <summary>
        /// For each phosphorus form, the ratio share of the total goes to July and the rest to
        /// November; e.g. 100 with ratio 0.3 gives 30 and 70.
        /// </summary>
        public NutrientPAnalysisMonth GetImportedPhosphorus(double ratio, int year)
        {
            NutrientPAnalysisMonth rate = new NutrientPAnalysisMonth();
            foreach (NutrientPTypeEnum p in Enum.GetValues(typeof(NutrientPTypeEnum)))
            {
                // Absent forms are written into the stored map as zero, so this call can change
                // the object's state.
                if (!_pTypeImported.ContainsKey(p))
                {
                    _pTypeImported[p] = 0;
                }

                rate.Get(year, MonthEnum.July).PlusEquals(p, _pTypeImported[p] * ratio);
                rate.Get(year, MonthEnum.November).PlusEquals(p, _pTypeImported[p] * (1 - ratio));
            }

            return rate;
        }

        public NutrientNAnalysisMonth GetImportedNitrogen(double ratio, int year)
        {
            NutrientNAnalysisMonth rate = new NutrientNAnalysisMonth();
            double springN = 0;
            foreach (NutrientNTypeEnum p in Enum.GetValues(typeof(NutrientNTypeEnum)))
            {
                if (!_nTypeImported.ContainsKey(p))
                {
                    _nTypeImported[p] = 0;

                }
                rate.Get(year, MonthEnum.July).PlusEquals(p , _nTypeImported[p] * ratio);
                // The remainder after the July share, split into applications of about 35 each.
                springN = _nTypeImported[p] * (1 - ratio);
                if (springN > 0)
                {
                    // Gives between one and six applications. For example, 100 gives 2.86, rounded
                    // to 3, so 33.3 goes to each of October, November and December. 10 rounds to 0
                    // and is raised to 1. 300 gives 9 and is capped at 6, so 50 each.
                    double numApps = (springN / 35).Round();
                    if (numApps > 6) numApps = 6;
                    else if (numApps == 0) numApps = 1;

                    double LimeAmount = springN / numApps;

                    // Months are added in this fixed order as the count rises: October, November,
                    // December, May, September, April.
                    if (numApps > 0) rate.Get(year, MonthEnum.October).PlusEquals(p, LimeAmount);
                    if (numApps > 1) rate.Get(year, MonthEnum.November).PlusEquals(p, LimeAmount);
                    if (numApps > 2) rate.Get(year, MonthEnum.December).PlusEquals(p, LimeAmount);
                    if (numApps > 3) rate.Get(year, MonthEnum.May).PlusEquals(p, LimeAmount);
                    if (numApps > 4) rate.Get(year, MonthEnum.September).PlusEquals(p, LimeAmount);
                    if (numApps > 5) rate.Get(year, MonthEnum.April).PlusEquals(p, LimeAmount);
                }
            }

            return rate;
        }

    }
}
