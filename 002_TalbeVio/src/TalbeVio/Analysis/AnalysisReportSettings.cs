using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Analysis
{
    /// <summary> A simple class that allows the reporting cost per ha per yr, benchmarks type and
    /// GHG view to be defined using the DataModel
    /// </summary>
    internal class AnalysisReportSettings
    {
        /// <summary> contaner for options from schema
        /// </summary>
        private readonly OverseerAnalysisTypeReportingOptions _options;


        /// <summary>
        /// container for cost of fertiliser per ha per yr
        /// </summary>
        private readonly CompositeNutrient _fertiliserCost = new CompositeNutrient();


        /// <summary>  The type of farm for benchmarking nutrient and GHG performance
        /// </summary>
        public FarmTypeForBenchmarkingEnum BenchmarkFarmType { get { return _options.BenchmarkFarmType; } }

        /// <summary> The measurement units for GHG
        /// </summary>
        public GHGEmissionReportUnitEnum GreenhouseUnits { get { return _options.GreenhouseUnits; } }

        /// <summary> The target Nitrogen rate used for calculating 'Better' N rates            
        /// </summary>
        public int TargetNRateEffluent_kghaYr { get { return _options.TargetNRateEffluent_kghaYr == 0 ? 150 : _options.TargetNRateEffluent_kghaYr; } }


        /// <summary> A dictionary of nutrients and corresponding units costs
        /// </summary>
        public CompositeNutrient FertiliserCost { get { return _fertiliserCost; } }

        /// <summary> Constructor
        /// </summary>
        /// <param name="options"></param>
        public AnalysisReportSettings(OverseerAnalysisTypeReportingOptions options)
        {
            // Settings are read from the options on every access rather than copied, but the
            // fertiliser costs below are taken once, when the object is built.
            _options = options;

            // The seven nutrient costs are copied into the composite one by one, and the total
            // cost is their sum; any nutrient not set here adds nothing to that total.
            FertiliserCost[NutrientEnum.N].Value = options.FertCostN;
            FertiliserCost[NutrientEnum.P].Value = options.FertCostP;
            FertiliserCost[NutrientEnum.K].Value = options.FertCostK;
            FertiliserCost[NutrientEnum.S].Value = options.FertCostS;
            FertiliserCost[NutrientEnum.Ca].Value = options.FertCostCa;
            FertiliserCost[NutrientEnum.Na].Value = options.FertCostNa;
            FertiliserCost[NutrientEnum.Mg].Value = options.FertCostMg;

        }

        /// <summary> 
        /// Sum the fertiliser costs in the dictionary
        /// </summary>
        /// <returns></returns>
        public double GetTotalFertiliserCost()
        {
            return FertiliserCost.Sum();
        }


    }
}
