/*
 * Folds nutrients from imported fertiliser products into a shared FertiliserManagement. Per-form
 * totals for N, P, S and Mg are summed across the product models' imported amounts and added into
 * the manager's analyses. Months with non-zero amounts are flagged as application months. N and P
 * totals are first spread over months by ImportedFertiliser, using the first product's winter N or
 * high-risk P as a share of the total. The P pass also sets the acidity returned by GetAcidity.
 * Amounts come from each ProductFertiliserModel's Get overloads, which its CalculateNutrients
 * fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    internal class ImportedProductFertiliserModel
    {
        private readonly FertiliserManagement _fertiliserManager;

        /// <summary>
        /// Stays 0 unless the phosphorus pass runs. Each pass overwrites it rather than adding to
        /// it.
        /// </summary>
        private double _acidity;


        public ImportedProductFertiliserModel(FertiliserManagement fertiliserManager)
        {
            _fertiliserManager = fertiliserManager;
        }


        public double GetAcidity()
        {
            return _acidity;
        }


        public void CalculateAndAddNutrients(CompositeNutrient nutrients, IEnumerable<ProductFertiliserModel> imported)
        {
            // N and P are spread only when their total is positive, which keeps the share
            // divisions below from dividing by zero. S, Mg and the August check run regardless.
            if (nutrients[NutrientEnum.N].Value > 0)
                AddImportedNitrogen(nutrients[NutrientEnum.N].Value, imported);

            if (nutrients[NutrientEnum.P].Value > 0)
                AddImportedPhosphorus(nutrients[NutrientEnum.P].Value, imported);

            AddImportedSulphur(nutrients[NutrientEnum.S].Value, imported);
            AddImportedMagnesium(nutrients[NutrientEnum.Mg].Value, imported);
            AddFertiliserApplicationOtherNutrients(nutrients);
        }


        private void AddImportedSulphur(double sulphur, IEnumerable<ProductFertiliserModel> imported)
        {
            // sum all the S types in each application 
            foreach (var application in imported)
            {

                foreach (NutrientSTypeEnum sType in Enum.GetValues(typeof(NutrientSTypeEnum)))
                {
                    // PlusEquals adds into the manager's existing sulphur analysis, so repeated
                    // calls keep accumulating.
                    _fertiliserManager.AnalysisOfSulphur.PlusEquals(sType, application.Get(sType));
                }
            }
        }

        private void AddImportedMagnesium(double magnesium, IEnumerable<ProductFertiliserModel> imported)
        {
            // sum all the Mg types in each application 
            foreach (var application in imported)
            {
                
                foreach (NutrientMgTypeEnum mgType in Enum.GetValues(typeof(NutrientMgTypeEnum)))
                {
                    _fertiliserManager.AnalysisOfMagnesium.PlusEquals(mgType, application.Get(mgType));
                }
            }
        }

        private void AddImportedPhosphorus(double phosphorus, IEnumerable<ProductFertiliserModel> imported)
        {
            // sum all the P types in each application 
            var totals = new Dictionary<NutrientPTypeEnum, double>();

            foreach (NutrientPTypeEnum nType in Enum.GetValues(typeof(NutrientPTypeEnum)))
            {
                if (!totals.ContainsKey(nType))
                    totals.Add(nType, 0.0);

                // Each key is first added as zero, then replaced by the sum of that form across
                // all products.
                totals[nType] = imported.Sum(p => p.Get(nType));
            }

            // Only the first product's high-risk P sets the share, and First throws if imported is
            // empty. For example, 4 kg high-risk out of 10 kg total P gives 0.4, while 12 of 10 is
            // capped to 1.
            double highRiskTotalDbl = imported.First().HighRiskP;
            double percentHighRisk = highRiskTotalDbl/phosphorus;

            if (percentHighRisk > 1)
                percentHighRisk = 1;

            var importedFertiliser = new ImportedFertiliser(totals);
            NutrientPAnalysisMonth importedAnalysis = importedFertiliser.GetImportedPhosphorus(percentHighRisk, 0);

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                var analysis = importedAnalysis.Get(0, month);

                // A month is flagged as an application only when its P analysis sums above zero.
                // Its analysis is added to the manager's matching month entry either way.
                if (analysis.Sum() > 0)
                    _fertiliserManager.FertiliserApplication.AddApplication(month);

                _fertiliserManager.AnalysisOfPhosphorus.Get(0, month).PlusEquals(analysis);
            }

            // Acidity comes only from the May and September analyses, summed.
            _acidity = GetProductAcidity(importedAnalysis.Get(0, MonthEnum.May)) 
                     + GetProductAcidity(importedAnalysis.Get(0, MonthEnum.September));
        }

        private static double GetProductAcidity(NutrientProductTypeNutrientAnalysisPAnalysis analysis)
        {
            return FertiliserModel.GetProductAcidity(analysis);
        }

        private void AddImportedNitrogen(double nitrogen, IEnumerable<ProductFertiliserModel> imported)
        {
            // sum all the N types in each application 
            var totals = new Dictionary<NutrientNTypeEnum, double>();

            foreach (NutrientNTypeEnum nType in Enum.GetValues(typeof(NutrientNTypeEnum)))
            {
                if (!totals.ContainsKey(nType))
                    totals.Add(nType, 0.0);

                totals[nType] = imported.Sum(p => p.Get(nType));
            }

            if (nitrogen > 0)
            {
                // As with P, the first product's winter N divided by total N gives the share,
                // capped at 1. For example, 3 of 12 kg gives 0.25.
                double winterTotalDbl = imported.First().WinterN;
                double percentWinter = winterTotalDbl/nitrogen;

                if (percentWinter > 1)
                    percentWinter = 1;

                var importedFertiliser = new ImportedFertiliser(totals);
                NutrientNAnalysisMonth importedAnalysis = importedFertiliser.GetImportedNitrogen(percentWinter, 0);

                double other = 0;

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    var analysis = importedAnalysis.Get(0, month);

                    // A month with any urea counts as a urea application only, and other N forms
                    // that month add no general application. Without urea, any other N form flags
                    // a general fertiliser application.
                    if (analysis.Get(NutrientNTypeEnum.Urea) > 0)
                    {
                        _fertiliserManager.UreaApplication.AddApplication(month);
                    }
                    else
                    {
                        other = GetNonUreaImported(analysis);

                        if (other > 0)
                            _fertiliserManager.FertiliserApplication.AddApplication(month);
                    }
                    _fertiliserManager.AnalysisOfNitrogen.Get(0, month).PlusEquals(analysis);
                }
            }
        }

        /// <summary>
        /// Sums every N form except urea for one month's analysis.
        /// </summary>
        private double GetNonUreaImported(NutrientProductTypeNutrientAnalysisNAnalysis analysis)
        {
            double val = 0;
            // add up the N from the other types. Any ofthe other types counts as "other" for the application
            foreach (NutrientNTypeEnum nType in Enum.GetValues(typeof(NutrientNTypeEnum)))
            {
                if (nType != NutrientNTypeEnum.Urea)
                    val += analysis.Get(nType);
            }
            return val;
        }


        private void AddFertiliserApplicationOtherNutrients(CompositeNutrient nutrients)
        {
            // The sum is only tested for being positive. With non-negative amounts, any K, S or Mg
            // flags a single general application in August.
            var x = nutrients[NutrientEnum.K].Value + nutrients[NutrientEnum.S].Value + nutrients[NutrientEnum.K].Value +
                    nutrients[NutrientEnum.Mg].Value + nutrients[NutrientEnum.Mg].Value;

            if (x > 0)
                _fertiliserManager.FertiliserApplication.AddApplication(MonthEnum.August);
        }
    }
}
