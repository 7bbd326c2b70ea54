/*
 * Models one farm block as an abstract base. It lazily builds the block's managers (irrigation,
 * fertiliser, enterprises, nutrient budget, soil) and runs a daily soil-water balance over
 * CropYearData.CROP_YEARS years, with the first year as a warm-up. That balance fills daily
 * runoff, drainage and rainfall arrays and monthly totals, and its water-filled pore space drives
 * the denitrification and N2O factors. Nutrient routines for slow release, leaching, rain inputs,
 * runoff, phosphorus loss and greenhouse gas read those water results and write into the
 * BlockNutrientBudget, and report builders read the budget back. Order matters:
 * CalculateSoilWaterCapacity must fill _soilWater before CalculateWaterRunOff, the water balance
 * must precede leaching, pasture yield, nitrogen fixation and phosphorus loss, and ApplyFertiliser
 * must precede pasture yield.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using TalbeVio;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Schema;
using System.Data;
using TalbeVio.Analysis;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Generic;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Model;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Nutrients;
using TalbeVio.Supplements;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using MetOfficeData = TalbeVio.Farm.Geographic.NZ.Atmospheric.MetOfficeData;
namespace TalbeVio.Farm.Block
{
	/// <summary>
	/// Subclasses supply the Block data, the block type, the topography, Calculate and the abstract
	/// water, nitrogen and balance steps. The protected helpers here share state through the
	/// monthly fields and the lazily created budget and managers.
	/// </summary>
	internal abstract class BaseBlock : PhysicalStructure, IComputational
	{
	    /// <summary>
	    /// Length of the rolling rain window _previousDaysRainFall used by GetEvaporationLoss. Soil
	    /// evaporation can occur only while the rain stored in this window sums above zero.
	    /// </summary>
	    private const int EVAPORATION_DAYS = 10;
        /// <summary>
        /// Added to a NutrientEnum's integer value and cast to SoilDataEnum in
        /// CalculateNutrientRunOff. The per-nutrient soil-data members read there must therefore
        /// sit consecutively from this position, in NutrientEnum order.
        /// </summary>
        private const int RUNOFF_CONCENTRATION_SOIL_DATA = 38;
      	/// <summary>
      	/// Created with default concentrations on the first read of IrrigationManager, or replaced
      	/// by CreateIrrigationManagement or the setter.
      	/// </summary>
      	private IrrigationManagement _irrigation;
        private EffluentApplication _effluentApplied;
        /// <summary>
        /// Null until IsBorderDykeApplied() first runs. After that the answer stays fixed for the
        /// object's lifetime, so later irrigation changes are not seen.
        /// </summary>
        private bool? _hasBorderDyke;
        private BlockNutrientBudget _budget;
        protected MonthDataDouble _pastureProportionPerMonth = new MonthDataDouble();
        protected MonthDataDouble _pastureNitrogenConcentration = new MonthDataDouble();
        private ClimateData _climate;
        private SoilData _soil;
        private BlockGreenhouseGas _greenhouseGasEmissions;
        private EnterpriseOnBlockManagement _enterprises;
        private BlockEnterpriseManagement _enterprisesOnBlock;
        /// <summary>
        /// CalculateSoilWaterCapacity adds each layer onto this without resetting it, so it holds
        /// profile totals only after a single call on the instance. CalculateWaterRunOff, the
        /// pasture routines and the reports all read it.
        /// </summary>
        protected SoilWaterContentArgs _soilWater = new SoilWaterContentArgs();	
        private LimeType _previousLimeApplication;
        /// <summary>
        /// Cache for DenitrificationPuggingFactor. Null means it has not been computed or set yet.
        /// </summary>
        private double? _denitrificationPuggingFactor;
        private FertiliserManagement _fertiliser;
        /// <summary>
        /// Static table of one factor per month, shared by every block. CalculateWaterRunOff reads
        /// only February's entry, through GetEvaportationFactor, to set the starting soil moisture.
        /// </summary>
        private static MonthDataDouble _evaporationFactor = new MonthDataDouble(0.5657, 0.5404, 0.7035, 0.7136, 0.9813, 1, 1, 1, 0.9506, 0.7831, 0.6909, 0.6133);
        /// <summary>
        /// Per crop year and month. ApplyFertiliser first accumulates organic-N concentration
        /// weighted by N, then divides by the organic N pool, leaving an N-weighted average.
        /// </summary>
        protected CropYearData _koOther = new CropYearData();
        /// <summary>
        /// Inorganic N from organic fertilisers, per year and month. CalculatePastureYield and
        /// CalculateNitrogenFixation read the base year. ApplyFertiliser does not reset it.
        /// </summary>
        protected CropYearData _otherInOrganicN = new CropYearData();
        /// <summary>
        /// Organic N converted from organic fertiliser, per year and month. ApplyFertiliser fills
        /// the base year and copies it into every later year.
        /// </summary>
        protected YearDataNutrient _otherOrganicN = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Daily drainage for all modelled years, indexed as day-of-year + year ×
        /// DataConstants.DaysInYear, and rewritten by each CalculateWaterRunOff run.
        /// </summary>
        private double[] _drainageRunOff;
        private double[] _surfaceRunOff;
        private double[] _dailyRainFall;
        /// <summary>
        /// Monthly surface runoff summed over the years after the warm-up year. The P-loss
        /// high-risk month lookup reads it through RunOff.
        /// </summary>
        private MonthDataDouble _runnOff;
        /// <summary>
        /// Monthly sums of daily water-filled pore space. GetDenitrate adds to it rather than
        /// replacing it.
        /// </summary>
        protected MonthDataDouble _wFPS = new MonthDataDouble();
        /// <summary>
        /// Oldest day at index 0, newest at the last index. GetEvaporationLoss shifts it by one
        /// each simulated day.
        /// </summary>
        private double[] _previousDaysRainFall = new double[EVAPORATION_DAYS];
        protected MonthDataDouble _monthlyIrrigation = new MonthDataDouble();
        /// <summary>
        /// Daily soil moisture summed over the counted years, then divided only by the days in the
        /// month. With one counted year it is the monthly mean; with more it is the sum of the
        /// yearly means.
        /// </summary>
        protected MonthDataDouble _soilMoisture = new MonthDataDouble();
        protected MonthDataDouble _monthlyDrainage = new MonthDataDouble();
        // Monthly irrigation, soil moisture and drainage (mm) of the last water balance, under their short names.
        protected MonthDataDouble kp => _monthlyIrrigation;
        protected MonthDataDouble kq => _soilMoisture;
        protected MonthDataDouble kr => _monthlyDrainage;
        /// <summary>
        /// Filled by EffluentSystem.ApplyEffluentAdded in ApplyEffluentIn. Its InOrganicN feeds
        /// pasture yield and N fixation, and its monthly solids feed the P-loss calculation.
        /// </summary>
        protected EffluentOutputDataArgs _effluent = new EffluentOutputDataArgs();
        /// <summary>
        /// An empty or whitespace value makes Name fall back to Block.Name.
        /// </summary>
        private string _name = string.Empty;
        private NitrogenSavings _nitrogenSaved = new NitrogenSavings();
        /// <summary>
        /// Compared with 35000 in ValidatePastureDryMatter, which throws above that value.
        /// </summary>
        public double DryMatterPastureProduction;
        private BlockPastureNutrientTransfer _nutrientTransfer;
        private CompositeNutrient _pastureNutrientConcentration;
        public double DryMatterFromBlocks;
        public double DryMatterImported;
        public double DryMatterFromStorage;
        private SupplementsRemoved _supplementsRemoved;
        /// <summary>
        /// Read by ApplyNutrientRunOff, which computes animal and soil nutrient runoff only when
        /// this exceeds 10, and by CalculateNutrientRunOff as the water volume multiplier.
        /// </summary>
        public double WaterRunOff;

		/// <summary>
		/// Only the farm manager is stored here. The lazily created members read FarmManager and
		/// Block on first use, so both must be usable before those members are touched.
		/// </summary>
		protected BaseBlock(FarmManagement farmManager)
		{
			this.FarmManager = farmManager;
		}

        /// <summary>
        /// Empty hook that subclasses may override for work before Calculate.
        /// </summary>
        public virtual void PreCalculate()
        {}
      
      #region Irrigation

        /// <summary>
        /// The getter never returns null: if nothing was set, or null was assigned, the next read
        /// creates a default manager.
        /// </summary>
        public virtual IrrigationManagement IrrigationManager
        {
            get
            {
                if (_irrigation == null)
                    _irrigation = new IrrigationManagement(new IrrNutConcsType());
                return _irrigation;
            }
            set
            {
                _irrigation = value;
            }
        }

        /// <summary>
        /// Returns null in the base class; derived blocks override it to build their own manager.
        /// </summary>
        public virtual IrrigationManagement CreateIrrigationManagement() { return null; }

        /// <summary>
        /// Builds irrigation from every policy rule whose BlockID matches this block, so several
        /// matching rules all add their months. The dairy factory organic irrigation is then
        /// layered on. The result is stored as the block's irrigation manager as well as returned.
        /// </summary>
        protected virtual IrrigationManagement CreateIrrigationManagement(IrrNutConcsType concentration)
        {
            BlockIrrigationManagement management = new BlockIrrigationManagement(concentration);
            MonthDataDouble dairyIrrigation = GetDairyFactoryIrrigation();

            // The type filter on the Where clause is what makes the loop variable's implicit cast
            // to BlockIrrigationManagementRuleType succeed.
            foreach (BlockIrrigationManagementRuleType rule in FarmManager.Policies.ListOfOtherManagementRules.Where(p => p is BlockIrrigationManagementRuleType))
                if (rule.BlockID == this.ID)
                    foreach (GenericBlockIrrigationMonthType irrigation in rule.ListOfBlockIrrigationMonths)
                    {
                        // Month entries of any other GenericBlockIrrigationMonthType subtype are
                        // skipped rather than added.
                        BlockIrrigationMonthType irrigationMonth = irrigation as BlockIrrigationMonthType;
                        if (irrigationMonth != null)
                            management.AddIrrigation(irrigation.Month, irrigationMonth);
                    }
            management.AddOrganicIrrigation(dairyIrrigation);
            return _irrigation = management;
        }

        /// <summary>
        /// For blocks irrigated with recycled border-dyke outwash, adds this block's per-hectare
        /// irrigation nutrient inputs × Area into the farm-wide IrrigationInWashed totals.
        /// Budget.IrrigationIn must already be filled.
        /// </summary>
        protected void ApplyIrrigationInWashed()
        {
            if (IrrigationManager.Source == IrrSourceEnum.Recycledborderdykeoutwash)
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    FarmManager.Budget.IrrigationInWashed[nutrient].Value += Budget.IrrigationIn[nutrient].Value * this.Area;
        }

        /// <summary>
        /// For blocks with border-dyke irrigation in any month, sets each nutrient's out-wash value
        /// from the default concentration for Budget.TotalIrrigation. The water balance must run
        /// first, because it sets TotalIrrigation.
        /// </summary>
        protected void ApplyIrrigationOutWashed()
        {
            if (IsBorderDykeApplied())
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    Budget.IrrigationOutWashed[nutrient].Value = IrrigationData.GetDefaultOutWashConcentration(Budget.TotalIrrigation, nutrient);
        }

        /// <summary>
        /// Shorthand that reads the base crop year.
        /// </summary>
        protected IrrigationData GetIrrigation(MonthEnum month)
        {
            return GetIrrigation(YearData.BASE_YEAR, month);
        }

        protected IrrigationData GetIrrigation(int year, MonthEnum month)
        {
            return IrrigationManager.GetIrrigation(year, month);
        }

        /// <summary>
        /// Base blocks have no dairy factory irrigation: all twelve months are zero.
        /// </summary>
        protected virtual MonthDataDouble GetDairyFactoryIrrigation()
        {
            return new MonthDataDouble();
        }

        /// <summary>
        /// When irrigation is model-calculated, only the estimated total is shown. Entered
        /// irrigation shows the entered total and, when positive, the excess that became drainage.
        /// All values come from the last water balance run.
        /// </summary>
        protected     virtual void CreateIrrigationOtherValues(BlockOtherValuesReportType report)
        {
            if (IrrigationManager.IsIrrigationCalculated())
                report.AddValue("TotalEstimatedIrrigation", "Total estimated irrigation (mm/yr)", this.Budget.TotalIrrigation.Round().ToString("0"));
            else
            {
                report.AddValue("TotalIrrigation", "Total irrigation (mm/yr)", this.Budget.TotalIrrigation.Round().ToString("0"));
                if (this.ReportExcessIrrigation)
                    report.AddValue("ExcessIrrigation", "Excess irrigation leading to additional drainage (mm/yr)", this.ExcessIrrigation.Round().ToString(CultureInfo.InvariantCulture));
            }
            report.AddValue("TotalAET", "Total AET (mm/yr)", this.Budget.TotalAET.Round().ToString("0"));
            report.AddValue("TotalDrainage", "Total drainage (mm/yr)", this.Budget.TotalDrainage.Round().ToString("0"));
            report.AddValue("TotalRunoff", "Total runoff (mm/yr)", this.WaterRunOff.Round().ToString("0"));

 
            // The out-wash and snow lines appear only for non-zero values, so blocks without them
            // get a shorter report.
            if (this.OutWashLoss != 0)
                report.AddValue("TotalIrrigationOutWash", "Total irrigation out wash (mm/yr)", this.OutWashLoss.Round().ToString("0"));

            if (this.Climate.SnowFall.Sum() != 0)
                report.AddValue("SnowAsRainequivalents", "Snow as rain equivalents (mm/yr)", this.Climate.SnowFall.Sum().Round().ToString("0"));
        }


		#endregion

        #region Green House Gas

        /// <summary>
        /// For each month, the fertiliser N in ammonium forms (urea + DAP + other NH4) and nitrate
        /// and mixed forms is passed to the farm greenhouse model with the month's DCD value and
        /// volatilisation. The results are added to NitrogenSaved.NitrateOxide and
        /// DirectNitrateOxide; neither is reset here, so repeated calls keep adding.
        /// </summary>
        protected void ApplyGreenHouseGasNitrogenFertiliser(MonthDataDouble emissionFactorN20, MonthDataDouble fertiliserNVolatisation)
        {
            double fertN2O = 0;

            MonthDataDouble emissionsN20Proportion = emissionFactorN20.GetAsProportion();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                double directN2O = 0;
                NutrientProductTypeNutrientAnalysisNAnalysis analysis = FertiliserManager.AnalysisOfNitrogen.Get(month);
                double ammoniaconcentration = analysis.N_Urea_Conc + analysis.N_DAP_Conc + analysis.N_OtherNH4_Conc;
                // The default is the farm's direct fertiliser factor scaled by this month's share
                // from GetAsProportion. The override on the next line replaces it with the raw
                // monthly value when farm-specific N2O factors are on.
                double n20 = FarmManager.GreenHouseGasEmissionFactors.N20DirectFertilisr * emissionsN20Proportion[month];
                if (FarmManager.GreenHouseGasEmissionFactors.UseFarmSpecificN2OEmissions)
                    n20 = emissionFactorN20[month];
                fertN2O = FarmManager.GreenhouseGas.BlockGreenhouseEmissionsFertN2O(this,ammoniaconcentration, analysis.N_NO3_Conc, analysis.N_Mixed_Conc, FertiliserManager.RDCD[month], n20, 
                    fertiliserNVolatisation[month], ref directN2O);
                NitrogenSaved.NitrateOxide += fertN2O;
                DirectNitrateOxide += directN2O;
            }
        }

        /// <summary>
        /// Per month, each enterprise movement's urine and dung N is turned into N2O using the
        /// urine and dung factors. These are either the farm defaults scaled by the month's share
        /// or, when farm-specific, the raw monthly value used for both.
        /// </summary>
        protected void ApplyGreenHouseGasNitrogenUrine(MonthDataDouble emissionFactorN20)
        {
            double fU = 0;
            double fD = 0;
            MonthDataDouble emissionsN20Proportion = emissionFactorN20.GetAsProportion();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
              if (FarmManager.GreenHouseGasEmissionFactors.UseFarmSpecificN2OEmissions)
                    fU = fD = emissionFactorN20[month];
              else
              {
                  fU = FarmManager.GreenHouseGasEmissionFactors.N20Urine * emissionsN20Proportion[month];
                  fD = FarmManager.GreenHouseGasEmissionFactors.N20Dung * emissionsN20Proportion[month];
              }
              double directUrine = 0;
              foreach (BlockEnterprise movement in EnterpriseMovement)
              {
                  EnterpriseOnBlockManagement enterprises = EnterpriseManager;
                  // Movements whose enterprise is not on this block's manager get a temporary
                  // EnterpriseOnBlock from the factory. That object is used only for this call and
                  // is not added to EnterpriseManager.
                  EnterpriseOnBlock blockEnterprise = enterprises.SingleOrDefault(p => p.Enterprise.Id == movement.Enterprise.Id);
                  if (blockEnterprise == null)
                      blockEnterprise = EnterpriseOnBlockFactory.Create(movement.Block, movement.Enterprise);
                  double nitrateOxide = FarmManager.GreenhouseGas.BlockGreenhouseEmissionsExcreta(blockEnterprise, blockEnterprise.DCDN20[month], movement.UrineDeposited[month][NutrientEnum.N].Value, movement.DungDeposited[month][NutrientEnum.N].Value, fU, fD, ref directUrine);
                  NitrogenSaved.NitrateOxide += nitrateOxide;
                  DirectNitrateOxide += directUrine;
              }
            }
        }

        /// <summary>
        /// Uses the budget's N drainage and the annual sum of fertiliser N volatilisation as the
        /// two variable inputs.
        /// </summary>
        protected void GreenhouseEmissionsIndirect()
        {
            GreenhouseEmissionsIndirect(Budget.Drainage[NutrientEnum.N].Value, Budget.FertiliserNVolatisation.Sum());
        }

        /// <summary>
        /// Each per-hectare N loss pathway is multiplied by its indirect emission factor. Organic
        /// fertiliser volatilisation shares the fertiliser volatilisation factor, and leaching,
        /// runoff and drainage share the fertiliser leaching factor. Scaling by Area then turns the
        /// stored value into a block total, e.g. 0.5 kg/ha over 20 ha gives 10.
        /// </summary>
        protected void GreenhouseEmissionsIndirect(double drainage, double fertliserVolatisation)
        {
            GreenhouseGasEmissions.N2OInDirect = Budget.UrineVolatisation[NutrientEnum.N].Value * FarmManager.GreenHouseGasEmissionFactors.N20IndirectExcretaVolatisation
                + Budget.UrineLeachOut[NutrientEnum.N].Value * FarmManager.GreenHouseGasEmissionFactors.N20IndirectExcretaLeaching
                + fertliserVolatisation * FarmManager.GreenHouseGasEmissionFactors.N20IndirectFertiliserVolatisation
                + Budget.FertiliserOrganicBudget.Volatisation * FarmManager.GreenHouseGasEmissionFactors.N20IndirectFertiliserVolatisation
                + (Budget.LeachOut[NutrientEnum.N].Value + Budget.WaterRunOff[NutrientEnum.N].Value + drainage) * FarmManager.GreenHouseGasEmissionFactors.N20IndirectFertiliserLeaching;
            GreenhouseGasEmissions.N2OInDirect *= Area;
        }

        /// <summary>
        /// Empty hook; derived blocks call FuelDefaultUpdate to add their share.
        /// </summary>
        public virtual void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
        }

        /// <summary>
        /// Adds this block's emission per source, scaled by Area, into both fuel accumulators with
        /// multipliers 0.75 and 2.25. For example, Area 10 and a source value of 2 add 15 to diesel
        /// and 45 to petrol.
        /// </summary>
        protected void FuelDefaultUpdate(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            foreach (GhGSourceEnum source in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                dieselDefault[source] += Area * 0.75 * GreenhouseGasEmissions.Source[source];
                petrolDefault[source] += Area * 2.25 * GreenhouseGasEmissions.Source[source];
            }
        }

        #endregion

        #region Slow Release

        /// <summary>
        /// N and S have no slow release, P reads the soil's slow-P value, K depends on the supplied
        /// rate, and Ca, Mg and Na use the weathering formulas. Any other nutrient returns 0.
        /// </summary>
        protected virtual double CalculateSlowReleaseIn(NutrientEnum nut, double soilK)
        {
            switch (nut)
            {
                case NutrientEnum.N:
                case NutrientEnum.S:
                    return 0;
                case NutrientEnum.P:
                    return GetSoilData(SoilDataEnum.soiSlowP);
                case NutrientEnum.K:
                    return CalculateSlowReleaseOfPotassium(soilK);
                case NutrientEnum.Ca:
                    return CalculateSlowReleaseOfCalcium();
                case NutrientEnum.Mg:
                    return CalculateSlowReleaseOfMagnesium();
                case NutrientEnum.Na:
                    return CalculateSlowReleaseOfSodium();
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Multiplies four terms: depth, weathering, moisture and temperature. The last three are
        /// divided by soiOrigBC and scaled by exp(0.0165 × coast km), the rain factor to the power
        /// 0.78, and exp(0.084 × mean annual temperature) × 12. For example, a coast distance of
        /// 150 is clamped to 100, giving exp(1.65) ≈ 5.21.
        /// </summary>
        protected double CalculateSlowReleaseOfCalcium()
        {
            // Only distances above 100 km are clamped; smaller values, including negatives, pass
            // through.
            double coast = DistanceFromCoast > 100 ? 100 : DistanceFromCoast;
            double depth = 0;
            double weathering = 0;
            double moisture = 0;
            double temperature = 0;
            double rainFactor = GetMeanClimateRainFall();
            depth = GetSoilData(SoilDataEnum.soiDep);
            weathering = GetSoilData(SoilDataEnum.soiCaW) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.0165 * coast);
            moisture = GetSoilData(SoilDataEnum.soiMC) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Pow(rainFactor, 0.78);
            temperature = GetSoilData(SoilDataEnum.soiTemp) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.084 * Climate.MeanAnnualTemperature) * 12;
            return depth * weathering * moisture * temperature;
        }

        /// <summary>
        /// Same structure and constants as the calcium formula, with the Mg weathering value and
        /// the same final multiplier of 12.
        /// </summary>
        protected double CalculateSlowReleaseOfMagnesium()
        {
            double coast = DistanceFromCoast > 100 ? 100 : DistanceFromCoast;
            double rainFactor = GetMeanClimateRainFall();
            return GetSoilData(SoilDataEnum.soiDep)
                * GetSoilData(SoilDataEnum.soiMgW) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.0165 * coast)
                * GetSoilData(SoilDataEnum.soiMC) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Pow(rainFactor, 0.78)
                * GetSoilData(SoilDataEnum.soiTemp) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.084 * Climate.MeanAnnualTemperature) * 12;
        }

        /// <summary>
        /// Same structure as the calcium formula, with the Na weathering value and a final
        /// multiplier of 23 instead of 12.
        /// </summary>
        protected double CalculateSlowReleaseOfSodium()
        {
            double coast = DistanceFromCoast > 100 ? 100 : DistanceFromCoast;
            double rainFactor = GetMeanClimateRainFall();
            return GetSoilData(SoilDataEnum.soiDep)
                * GetSoilData(SoilDataEnum.soiNaW) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.0165 * coast)
                * GetSoilData(SoilDataEnum.soiMC) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Pow(rainFactor, 0.78)
                * GetSoilData(SoilDataEnum.soiTemp) / GetSoilData(SoilDataEnum.soiOrigBC) * Math.Exp(0.084 * Climate.MeanAnnualTemperature) * 23;
        }

        /// <summary>
        /// Maps mean annual rainfall to 0.01 × rain − 4, held within 1..6. For example, 800 mm
        /// gives 4, 300 mm gives −1 raised to 1, and 1200 mm gives 8 lowered to 6.
        /// </summary>
        private double GetMeanClimateRainFall()
        {
            double rainFactor = 0.01 * Climate.MeanAnnualRainFall - 4;
            if (rainFactor > 6)
                rainFactor = 6;
            else if (rainFactor < 1)
                rainFactor = 1;
            return rainFactor;
        }

        /// <summary>
        /// Picks the reserve-K source in priority order: a specified positive KC, then a positive
        /// TBK reserve test, then the reserve status option, then the soil-data default KC. The
        /// result is slow1 × exp(−slow2 × rate) + slow3. For example, status index 0 with rate 100
        /// gives 300 × exp(−0.5923) + 10 ≈ 175.9.
        /// </summary>
        protected double CalculateSlowReleaseOfPotassium(double rate)
        {
            double slow1 = 0;
            double slow2 = 0;
            double slow3 = 0;
            double reserveK = 0;
            // −1 marks "no KC specified" so the first branch is skipped. The same value is passed
            // as the fallback input in the last branch's soil-data lookup.
            double kc = this.Soil.SoilType.KCSpecified ? this.Soil.SoilType.KC : -1;
            if (kc > 0)
            {
                // Reserve K comes from the specified KC.
                reserveK = this.Soil.Description.GetKReserveFromKc(kc);
                CalculateSlowReleaseOfPotassium(reserveK, this.Soil.Description.SoilGroup, ref slow1, ref slow2, ref slow3);
            }
            else if (this.Soil.Tests.TBKReserveK > 0)
            {
                // Reserve is the TBK test less 0.07 × QTK, rounded and floored at 0. A reserve of
                // 0 makes the helper return slow1 = slow2 = 0 and slow3 = 10, so the result is 10.
                reserveK = Utils.SpecialDelphiRound(this.Soil.Tests.TBKReserveK - 0.07 * this.Soil.Tests.QTK);
                if (reserveK < 0)
                    reserveK = 0;
                CalculateSlowReleaseOfPotassium(reserveK, this.Soil.Description.SoilGroup, ref slow1, ref slow2, ref slow3);
            }
            else if (this.Soil.Tests.KReserveStatusOption != default(KReserveStatusEnum))
            {
                double[] slowRelease1 = new double[] { 300, 150, 90, 40, 10 };
                double[] slowRelease2 = new double[] { 0.005923, 0.005281, 0.004808, 0.004057, 0.002774 };
                double[] slowRelease3 = new double[] { 10, 10, 10, 10, 0 };
                // Enum value minus one picks the table row. Values outside 1..5 leave all three
                // coefficients at 0, so the method returns 0.
                int index = Convert.ToInt32(this.Soil.Tests.KReserveStatusOption) - 1;
                if (index < 5 && index >= 0)
                {
                    slow1 = slowRelease1[index];
                    slow2 = slowRelease2[index];
                    slow3 = slowRelease3[index];
                }
            }
            else
            {
                // Fallback: reads KC from the soil tables, passing the −1 sentinel, and converts
                // it to reserve K like the first branch.
                reserveK = this.Soil.Description.GetKReserveFromKc(GetSoilData(new SoilDataEventArgs(SoilDataEnum.soiKc, this.Soil, kc, 0, false)));
                CalculateSlowReleaseOfPotassium(reserveK, this.Soil.Description.SoilGroup, ref slow1, ref slow2, ref slow3);
            }
            return slow1 * Math.Exp(-slow2 * rate) + slow3;
        }

        /// <summary>
        /// A positive nutrient balance removes up to 75% of slow release, scaled by 1 − exp(−0.03 ×
        /// balance) and capped at the balance itself. For example, slow release 40 with balance 50
        /// loses about 23.3, leaving 16.7. A balance of zero or less returns slowRelease unchanged.
        /// </summary>
        protected double AdjustSlowReleaseOfPotassium(double balance, double slowRelease)
        {
            double adjusted = slowRelease;
            if (balance > 0)
            {
                double reduction = slowRelease * (0.75 - 0.75 * Math.Exp(-0.03 * balance));
                if (reduction > balance)
                    reduction = balance;
                adjusted = slowRelease - reduction;
            }
            return adjusted;
        }

        /// <summary>
        /// kcc is capped at 4. slow1 is piecewise (linear to 0.1, linear to 0.6, then quadratic)
        /// and meets at 40 and 90 at the joins. slow2 grows with ln(kcc). slow3 is 10 except 0 on
        /// pumice soils. For example, kcc 0.5 gives slow1 = 80 and slow2 ≈ 0.00477. A negative kcc
        /// leaves the caller's values untouched.
        /// </summary>
        private void CalculateSlowReleaseOfPotassium(double kccIn, SoilGroupEnum soilGroup, ref double slow1, ref double slow2, ref double slow3)
        {
            double kcc = kccIn;
            if (kcc > 0)
            {
                if (kcc > 4)
                    kcc = 4;
                if (kcc <= 0.1)
                    slow1 = 333.33 * kcc + 6.6667;
                else if (kcc <= 0.6)
                    slow1 = 100 * kcc + 30;
                else
                    slow1 = 2.9088 * kcc * kcc + 45.338 * kcc + 61.75;
                slow2 = 0.00050203 * Math.Log(kcc) + 0.0051146;
                if (soilGroup == SoilGroupEnum.Pumice)
                {
                    slow3 = 0;
                    return;
                }
                slow3 = 10;
                return;
            }
            if (kcc == 0)
            {
                slow1 = 0;
                slow2 = 0;
                slow3 = 10;
            }
        }

        #endregion

        #region Soil Water

        /// <summary>
        /// Sums the water contents of the soil layers. Layer 1 always takes the topsoil estimate.
        /// Each later layer takes subsoil while layer/10 is within the soil depth, and parent
        /// material beyond it. For example, a depth of 0.45 uses subsoil for layers 2–4 and parent
        /// material from layer 5. GetStoneDepthAndLayers may change both the depth class and the
        /// layer count first.
        /// </summary>
        protected virtual void CalculateSoilWaterCapacity()
        {
            SoilWaterContentArgs topSoil = CalculateTopSoilWaterContentsLayers();
            SoilWaterContentArgs subSoil = CalculateSubSoilWaterContentsLayer();
            SoilWaterContentArgs parentMaterial = CalculateSubSoilParentMaterialContentsLayer(subSoil);
            int soilLayers = SoilData.SOIL_LAYERS;
            DepthLayersEnum depth = this.Soil.Description.DepthToStones;
            GetStoneDepthAndLayers(ref depth, ref soilLayers);
            double soilDepth = this.Soil.GetSoilDepth(depth);
            _soilWater.PlusEquals(topSoil, 0);
            for (int layer = 2; layer <= soilLayers; layer++)
            {
                if (layer / 10d <= soilDepth)
                    _soilWater.PlusEquals(subSoil, layer - 1);
                else
                    _soilWater.PlusEquals(parentMaterial, layer - 1);
            }
            // Derived after the layer totals and used as the divisor of the relative-moisture term
            // in GetPastureMonthlyNitrogenFixation.
            _soilWater.PotentialAvailableWater = _soilWater.FieldCapacity - _soilWater.WiltingPoint;
        }

        /// <summary>
        /// Stony, stony-matrix and sandy parent materials get fixed per-layer values. Any other
        /// material reuses the subsoil object itself, so changing the returned object would also
        /// change subsoil.
        /// </summary>
        protected virtual SoilWaterContentArgs CalculateSubSoilParentMaterialContentsLayer(SoilWaterContentArgs subSoil)
        {
            SoilWaterContentArgs args = new SoilWaterContentArgs();
            if (this.Soil.Description.ParentMaterial == ParentMaterialEnum.Stony)
            {
                args.FieldCapacity = 7;
                args.WiltingPoint = 3;
                args.SMmax = 8;
            }
            else if (this.Soil.Description.ParentMaterial == ParentMaterialEnum.StonyMatrix)
            {
                args.FieldCapacity = 23;
                args.WiltingPoint = 10;
                args.SMmax = 30;
            }
            else if (this.Soil.Description.ParentMaterial == ParentMaterialEnum.Sandy)
            {
                args.FieldCapacity = 13.3;
                args.WiltingPoint = 5;
                args.SMmax = 43.3;
            }
            else
                args = subSoil;
            return args;
        }

        /// <summary>
        /// Uses the soil's theta values when a texture group is specified, otherwise the soil-data
        /// table values.
        /// </summary>
        protected virtual SoilWaterContentArgs CalculateSubSoilWaterContentsLayer()
        {
            SoilWaterContentArgs args = new SoilWaterContentArgs();
            if (this.Soil.Description.TextureGroupSpecified)
            {
                args.FieldCapacity = this.Soil.ThetaFC;
                args.WiltingPoint = this.Soil.ThetaWP;
                args.SMmax = this.Soil.ThetaMax;
            }
            else
            {
                args.FieldCapacity = GetSoilData(SoilDataEnum.soiSMfc);
                args.WiltingPoint = GetSoilData(SoilDataEnum.soiSMwp);
                args.SMmax = GetSoilData(SoilDataEnum.soiSMmax);
            }
            return args;
        }

        /// <summary>
        /// Peat reads table values, and compaction takes 5 off field capacity and SMmax but not the
        /// wilting point. Other soils use regressions on carbon, bulk density (×1.1 if compacted,
        /// per 1000), clay floored at 5, and clay − sand floored at 5. For example, clay 20 and
        /// sand 40 give clayLessSand 5 and a wilting point of 10.25.
        /// </summary>
        protected virtual SoilWaterContentArgs CalculateTopSoilWaterContentsLayers()
        {
            SoilWaterContentArgs args = new SoilWaterContentArgs();
            SoilData soil = this.Soil;
            if (soil.Description.SoilGroup == SoilGroupEnum.Peat)
            {
                args.FieldCapacity = GetSoilData(new SoilDataEventArgs(SoilDataEnum.soiSMfc, soil));
                args.WiltingPoint = GetSoilData(new SoilDataEventArgs(SoilDataEnum.soiSMwp, soil));
                args.SMmax = GetSoilData(new SoilDataEventArgs(SoilDataEnum.soiSMmax, soil));
                if (soil.Description.IsCompacted)
                {
                    args.FieldCapacity -= 5;
                    args.SMmax -= 5;
                }
            }
            else
            {
                double sand = GetSoilData(new SoilDataEventArgs(SoilDataEnum.soiSand, soil));
                double bulkDensity = soil.Description.IsCompacted ? soil.BulkDensity * 1.1 : soil.BulkDensity;
                double clay = soil.Clay < 5 ? 5 : soil.Clay;
                double clayLessSand = clay - sand < 5 ? 5 : clay - sand;
                args.SMmax = 59.204 + 0.35 * soil.Carbon - 22.661 * (bulkDensity / 1000) + 0.145 * clayLessSand + 0.263 * clay - 0.0021 * clayLessSand * clay;
                args.FieldCapacity = 30 + 0.35 * soil.Carbon - 12 * (bulkDensity / 1000) + 0.23 * clayLessSand + 0.373 * clay - 0.0013 * clayLessSand * clay;
                args.WiltingPoint = 0.05 * clayLessSand + 0.5 * clay;
                // Enforced in order: wilting point ≥ 5, field capacity at least 8 above it, SMmax
                // at least 1 above field capacity. Each floor uses the already-adjusted value
                // before it.
                if (args.WiltingPoint < 5)
                    args.WiltingPoint = 5;
                if (args.FieldCapacity - args.WiltingPoint < 8)
                    args.FieldCapacity = args.WiltingPoint + 8;
                if (args.SMmax - args.FieldCapacity < 1)
                    args.SMmax = args.FieldCapacity + 1;
            }
            // Applied after the floors, so on stony soils the minimum gaps shrink to 5.2 and 0.65.
            if (soil.Description.IsStony)
            {
                args.FieldCapacity *= 0.65;
                args.WiltingPoint *= 0.65;
                args.SMmax *= 0.65;
            }
            return args;
        }

        /// <summary>
        /// Soil.ReadSoilData fills args.Value, which is returned. Callers needing extra flags build
        /// their own SoilDataEventArgs.
        /// </summary>
        protected double GetSoilData(SoilDataEventArgs args)
        {
            this.Soil.ReadSoilData(args);
            return args.Value;
        }

        protected double GetSoilData(SoilDataEnum soildata)
        {
            SoilDataEventArgs args = new SoilDataEventArgs(soildata, this.Soil);
            return GetSoilData(args);
        }

        #endregion

        #region Effluent

        public virtual EffluentSystem EffluentSystem
        {
            get { return FarmManager.EffluentSystem; }
        }

        /// <summary>
        /// Base blocks report an effluent area of 1, which ApplyEffluentIn passes to the effluent
        /// system.
        /// </summary>
        public virtual double GetEffluentArea()
        {
            return 1;
        }

        /// <summary>
        /// Built on first read from the block's effluent application settings and reused
        /// afterwards.
        /// </summary>
        public EffluentApplication EffluentApplied
        {
            get { return _effluentApplied ?? (_effluentApplied = new EffluentApplication(this.Block.BlockEffluentApplication)); }
        }

        /// <summary>
        /// Only organic fertiliser products register imported effluent area, using this block's
        /// whole Area; other products do nothing.
        /// </summary>
        public virtual void AssignFertiliserAppliedEffluentArea(FertiliserApplicationRuleType rule)
        {
            OrganicFertiliserType organic = rule.NutrientProduct as OrganicFertiliserType;
            if (organic != null)
                EffluentSystem.AddImportedEffluentArea(organic, Area);
        }

        /// <summary>
        /// True when dairy-shed or wintering-pad liquid effluent is applied. GetEmbodiedEffluent
        /// uses it to decide whether infrastructure is counted.
        /// </summary>
        protected virtual bool IsEffluentApplied()
        {
            return EffluentApplied.DairyLiquid || EffluentApplied.WinteringPadLiquid;
        }

        /// <summary>
        /// The effluent system fills the four effluent nutrient buckets of the budget and the
        /// _effluent output shared with pasture and P-loss routines.
        /// </summary>
        protected virtual void ApplyEffluentIn()
        {
            EffluentSystem.ApplyEffluentAdded(GetEffluentArea(), EffluentApplied, Budget.EffluentLiquid, Budget.EffluentSolid, Budget.EffluentImportedLiquids, Budget.EffluentImportedSolid, _effluent);
        }

        /// <summary>
        /// Delegates the liquid effluent P loss to the effluent system, which writes into args,
        /// moleArgs and _effluent.
        /// </summary>
        protected virtual void CalculatePhosphorusEffluentLoss(MonthData<bool> highRiskMonths, double drainClass, double slopeFactor, double proportionDrained, EffluentLossArgs args, EffluentLossArgs moleArgs)
        {
            EffluentSystem.CalculatePhosphorusLoss(EffluentApplied, highRiskMonths, drainClass, slopeFactor, proportionDrained, this.Soil, EffluentSystem.LiquidEffluentDisposal, args, moleArgs, _effluent);
        }

        #endregion

        #region OverseerBase

        public override string Name
        {
            // A null, empty or whitespace name falls back to the block definition's name.
            get { return !string.IsNullOrWhiteSpace(_name) ? _name : Block.Name; }
            set { _name = value; }
        }

        public virtual BlockNutrientBudget Budget
        {
            get
            {
                // Created on first use with this block as owner and kept for the object's
                // lifetime.
                if (_budget == null) _budget = new BlockNutrientBudget(this);
                return _budget;
            }
        }
        #endregion

        #region Abstract
        protected abstract void ApplyIrrigationIn();
        protected abstract void ApplySlowReleaseIn();
        public abstract BlockTypeEnum TypeOfBlock { get; }
        public abstract BlockType Block { get; }
        /// <summary>
        /// Base blocks report the enum's default value. GetPastureMonthlyNitrogenFixation, yield
        /// and urine routines branch on this.
        /// </summary>
        public virtual PastureTypeEnum TypeOfPastureApplied => default(PastureTypeEnum);
        public abstract SlopeEnum Topography { get; }
        public abstract void Calculate();
        public virtual ClimateData Climate { get => _climate; protected set => _climate = value; }

        public virtual SoilData Soil
        {
            get
            {
                // A block without soil data gets an empty BlockTypeSoil, so Soil is non-null after
                // the first read unless null is assigned later.
                if( _soil == null )
                    _soil = new SoilData( Block.Soil != null ? Block.Soil : new BlockTypeSoil() );
                return _soil;
            }
            set => _soil = value;
        }

        public virtual int DistanceFromCoast => Block.DistanceFromCoast_km;
        public virtual bool FodderCropRotatesThrough => false;
        public virtual bool IsSourceOfRiparianRunOff => Block.IsSourceOfRiparianRunOff;

        protected abstract double GetKCover(MonthEnum month);

        /// <summary>
        /// Gets the depth to stones and the number of soil layers
        /// </summary>
        protected abstract void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers);
        protected abstract void ApplyImmobilisation();
        protected abstract void ApplyBalanceOfNutrients();
        protected abstract double CalculateBalanceOfNutrient(NutrientEnum nutrient);
        protected abstract void ApplyNitrogenModel();
        protected abstract void ApplyNitrogenFixation();
        protected abstract void ApplyWaterBalance();
        #endregion

        /// <summary>
        /// Base rule: an enterprise counts as on the block whenever it grazes there.
        /// </summary>
        public virtual bool IsEntepriseOnBlockOnMonth(int enterpriseId, MonthEnum month)
        {
            return IsGrazingOnMonth(enterpriseId, month);
        }

        /// <summary>
        /// The month is ignored here: any enterprise present on the block counts for every month.
        /// </summary>
        public virtual bool IsGrazingOnMonth(int enterpriseId, MonthEnum month)
        {
            return EnterpriseManager.Exists(p => p.Enterprise.Id == enterpriseId);
        }

        public virtual CompositeNutrient GetDefaultSoilTestNutrients(bool hasDairy)
        {
            return new CompositeNutrient();
        }

       /// <summary>
       /// Supplements apply when the block definition reports animal grazing for the farm's
       /// scenario.
       /// </summary>
       public virtual bool IsSupplementApplicable()
        {
            return  Block.IsAnimalGrazing(FarmManager.Scenario);
        }

        public int ID
        {
            get
            {
                return Block.ID;
            }
        }

        public GeographicRegion Region { get; protected set; }

        public FarmManagement FarmManager { get; protected set; }

        public BlockGreenhouseGas GreenhouseGasEmissions
        {
            get
            {
                if (_greenhouseGasEmissions == null)
                    _greenhouseGasEmissions = new BlockGreenhouseGas();
                return _greenhouseGasEmissions;
            }
        }

        /// <summary>
        /// Each irrigation type's mm × 10 × Area is multiplied by its CO2 factor, and the three are
        /// summed. For example, 100 mm centre-pivot on 5 ha contributes 5000 × the centre-pivot
        /// factor.
        /// </summary>
        public  virtual double GetBlockElectricity(double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
       {
            return  (mmIrrigationCentre * 10 * Area * FarmManager.GreenHouseGasEmissionFactors.CO2IrrigationCentre) + (mmIrrigationRotorainer * 10 * Area * FarmManager.GreenHouseGasEmissionFactors.CO2IrrigationRotorainer) + (mmIrrigationKline * 10 * Area * FarmManager.GreenHouseGasEmissionFactors.CO2IrrigationKline);
        }
        public EnterpriseOnBlockManagement EnterpriseManager
        {
            get
            {
                // Created empty on first read; subclasses can replace it through the protected
                // setter.
                if (_enterprises == null)
                    _enterprises = new EnterpriseOnBlockManagement();
                return _enterprises;
            }
            protected set
            {
                _enterprises = value;
            }
        }

        public BlockEnterpriseManagement EnterpriseMovement
        {
            get
            {
                // Built from EnterpriseManager on first read. Replacing EnterpriseManager
                // afterwards does not rebuild it.
                if (_enterprisesOnBlock == null)
                    _enterprisesOnBlock = new BlockEnterpriseManagement(EnterpriseManager);
                return _enterprisesOnBlock;
            }
        }
        public LimeType PreviousLimeApplication
        {
            get
            {
                // A default LimeType is created on first read, so readers such as ApplyLeachOut
                // and GetPastureLimeArguments do not get null.
                if (_previousLimeApplication == null)
                    _previousLimeApplication = new LimeType();
                return _previousLimeApplication;
            }
            protected set
            {
                _previousLimeApplication = value;
            }
        }

      #region  ValidateVariables
        /// <summary>
        ///  Throws a validation exception when the pasture production of the block is outside the model calibration range.
        /// </summary>
        public virtual void ValidatePastureDryMatter()
        {
            // Stock units per farm hectare only choose the message text. The throw depends solely
            // on DryMatterPastureProduction.
            double totalSU = FarmManager.Enterprises.GetTotalStockUnits();
            if (DryMatterPastureProduction > 35000)
            {
              string message = $"High pasture production (estimated to be {DryMatterPastureProduction}T/ha) from block {Name} is outside the model calibration range (35 T DM/ha).  ";
              // Message precedence: stock density above 40 SU/ha is checked first, then supplement
              // removal above 20000, then a general hint.
              if (totalSU / this.FarmManager.Area > 40)
                message += "Total RSU excced 40 SU and if not fed brought in supplements can lead to high pasture production.  Also check  stock distribution between blocks, relative block productivity and block areas";
              else if (SupplementRemoval.DryMatterRemoved > 20000)
                message += "Supplement removal exceeds 20 T/ha.  Also check stock numbers, stock distribution between blocks, relative block productivity and block areas";
              else
                message += "Check check stock numbers, stock distribution between blocks, relative block productivity, supplements made and block areas";
              
              throw new TalbeVioValidationException(message);
            }
        }
		#endregion				              
	  #region Denitrification 
  
          public double GreenhouseGasN2OFertiliser { get; set; }

        public NitrogenSavings NitrogenSaved
        {
            get { return _nitrogenSaved; }
        }

        /// <summary>
        /// Accumulated by ApplyGreenHouseGasNitrogenFertiliser and ApplyGreenHouseGasNitrogenUrine;
        /// neither resets it.
        /// </summary>
        public double DirectNitrateOxide { get; protected set; }
	
        public double DenitrificationPuggingFactor
        {
            get
            {
                // Computed from soil and drainage on first read. Once computed or set, the value
                // stays, even if soil drainage changes.
                if (_denitrificationPuggingFactor == null)
                    _denitrificationPuggingFactor = GetDenitrificationPuggingFactor();
                return _denitrificationPuggingFactor.Value;
            }
            set { _denitrificationPuggingFactor = value; }
        }

		#endregion

      #region Costing

        public virtual void BlockEmbodiedChemicalSpray()
        {
        }

        public virtual EmbodiedCapital GetEmbodiedIrrigation()
        {
            return GetEmbodiedIrrigation(this.Area);
        }

        /// <summary>
        /// Counted only when the water balance recorded irrigation. The contents are 25 for
        /// border-dyke or 12.5 otherwise, × 1000 × area; CO2 is contents × 0.06 / 30 and water is
        /// contents / 30. For example, 10 ha without border dyke gives 125000, CO2 250 and water ≈
        /// 4166.7.
        /// </summary>
        public EmbodiedCapital GetEmbodiedIrrigation(double area)
        {
            if (this.Budget.TotalIrrigation > 0)
            {
                double theContents = (this.IsBorderDykeApplied() ? 25 : 12.5) * (1000 * area);
                double theCO2 = theContents * 0.06 / 30;
                double theWater = theContents / 30;
                return new EmbodiedCapital(theCO2, theWater);
            }
            else
                return new EmbodiedCapital();
        }

        public virtual EmbodiedCapital GetEmbodiedEffluent()
        {
            return GetEmbodiedEffluent(this.Area);
        }

        /// <summary>
        /// Counted only when liquid effluent is applied. The contents are 12500 × area, with the
        /// same CO2 and water ratios as irrigation. For example, 4 ha gives 50000, CO2 100 and
        /// water ≈ 1666.7.
        /// </summary>
        public EmbodiedCapital GetEmbodiedEffluent(double area)
        {

            if (IsEffluentApplied())
            {
                double theContents = 12500 * area;
                double theCO2 = theContents * 0.06 / 30;

                double theWater = theContents / 30;
                return new EmbodiedCapital(theCO2, theWater);
            }
            else
                return new EmbodiedCapital();
        }
		 #endregion Costing

        #region Nutrient Balance

        /// <summary>
        /// The N balance is absorbed into immobilisation rather than the inorganic pool.
        /// </summary>
        protected virtual void BalanceNitrogen(double balance)
        {
            Budget.Immobilisation[NutrientEnum.N].Value += balance;
        }

        /// <summary>
        /// Routes each nutrient's balance. N goes to immobilisation. Positive K first reduces slow
        /// release, then the balance is recomputed. Positive S adds to leaching and negative S goes
        /// to immobilisation. The rest set InOrganicChanged.
        /// </summary>
        protected virtual void ApplyBalanceOfNutrients(double factor, double exp)
        {
            double balance = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                balance = CalculateBalanceOfNutrient(nutrient);
                if (nutrient == NutrientEnum.N)
                    BalanceNitrogen(balance);
                else if (nutrient == NutrientEnum.K)
                {
                    if (balance > 0)
                    {
                        Budget.SlowReleaseIn[NutrientEnum.K].Value = AdjustSlowReleaseOfPotassium(balance, Budget.SlowReleaseIn[NutrientEnum.K].Value);
                        // Recomputed because lowering SlowReleaseIn changes the K balance the
                        // subclass derives from the budget.
                        balance = CalculateBalanceOfNutrient(NutrientEnum.K);
                    }
                    Budget.InOrganicChanged[NutrientEnum.K].Value = balance;
                }
                else if (nutrient == NutrientEnum.S)
                {
                    if (balance > 0)
                        Budget.LeachOut[NutrientEnum.S].Value += balance;
                    else
                        Budget.Immobilisation[NutrientEnum.S].Value += balance;
                }
                else
                    Budget.InOrganicChanged[nutrient].Value = balance;
            }
        }

        /// <summary>
        /// N, P and S decompose at ko × cultivation effect; other nutrients lose half. If that
        /// exceeds the pool, only the pool is returned and it is emptied. For example, a pool of
        /// 100 with ko 0.8 and effect 1.5 returns 100 and leaves 0. A pool of zero or less returns
        /// 0 and is left unchanged.
        /// </summary>
        protected double CalculateOrganicDecomposition(NutrientEnum nutrient, double ko_Stoverin, double culteffectin, CompositeNutrient compostNutrient)
        {
            double decomposed = 0;
            double remaining = compostNutrient[nutrient].Value;
            if (remaining > 0)
            {
                if (nutrient == NutrientEnum.N || nutrient == NutrientEnum.P || nutrient == NutrientEnum.S)
                    decomposed = remaining * ko_Stoverin * culteffectin;
                else
                    decomposed = remaining * 0.5;
                remaining -= decomposed;
                if (remaining < 0)
                {
                    decomposed += remaining;
                    compostNutrient[nutrient].Value = 0;
                }
                else
                    compostNutrient[nutrient].Value = remaining;
            }
            return decomposed;
        }

        #endregion
		    
     #region WaterBalance 

         /// <summary>
         /// True if any month uses border-dyke irrigation. The first answer is cached in
         /// _hasBorderDyke.
         /// </summary>
         protected virtual bool IsBorderDykeApplied()
        {
            if (_hasBorderDyke == null)
            {
                _hasBorderDyke = false;
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    if (IsBorderDykeApplied(month))
                    {
                        _hasBorderDyke = true;
                        break;
                    }
            }
            return _hasBorderDyke.Value;
        }
        
		
        protected abstract bool IsBorderDykeApplied(MonthEnum month);


        /// <summary>
        /// Arrays are sized for every modelled day on first read. CalculateWaterRunOff writes them
        /// through these getters.
        /// </summary>
        public double[] DrainageRunOff
        {
            get
            {
                if (_drainageRunOff == null)
                    _drainageRunOff = new double[CropYearData.CROP_YEAR_DAYS];
                return _drainageRunOff;
            }
    
            protected set
            {
                _drainageRunOff = value;
            }
        }

        public double[] SurfaceRunOff
        {
            get
            {
                if (_surfaceRunOff == null)
                    _surfaceRunOff = new double[CropYearData.CROP_YEAR_DAYS];
                return _surfaceRunOff;
            }
            protected set
            {
                _surfaceRunOff = value;
            }
        }

        public double[] DailyRainFall
        {
            get
            {
                if (_dailyRainFall == null)
                    _dailyRainFall = new double[CropYearData.CROP_YEAR_DAYS];
                return _dailyRainFall;
            }
            protected set
            {
                _dailyRainFall = value;
            }
        }

        public MonthDataDouble RunOff
        {
            get
            {
                if (_runnOff == null)
                    _runnOff = new MonthDataDouble();
                return _runnOff;
            }
        }
        /// <summary>
        /// Entered irrigation beyond the modelled requirement, set at the end of
        /// CalculateWaterRunOff.
        /// </summary>
        public double ExcessIrrigation { get; protected set; }

        public virtual bool ReportExcessIrrigation => ExcessIrrigation > 0;

        public double OutWashLoss { get; protected set; }

        /// <summary>
        /// Converts the soil's profile drainage class for its proportion drained into the enum.
        /// </summary>
        public virtual DrainageClassEnum GetCurrentProfileDrainageClass()
        {
            return Utils.GetEnum<DrainageClassEnum>(Soil.GetCurrentProfileDrainageClass(Soil.Drainage.ProportionDrained));
        }
        /// <summary>
        /// Only sheep, deer, dairy goat and other enterprises count. Their percentages of pasture
        /// consumed are summed and passed to the soil's proportion-of-drainage rule.
        /// </summary>
        public virtual double GetProportionOfDrainage()
        {
            double sum = EnterpriseManager.Where(p => p.Enterprise is SheepEnterprise || p.Enterprise is DeerEnterprise || p.Enterprise is TalbeVio.Enterprise.DairyGoat.DairyGoatEnterprise || p.Enterprise is TalbeVio.Enterprise.Other.OtherEnterprise).Sum(p => p.PercentageOfPastureConsumed);
            return Soil.GetProportionOfDrainage(sum);
        }
        /// <summary>
        /// Calculates the water runoff.
        /// </summary>
        /// <param name="averageProportionDrained">The average proportion of the soil that is drained.</param> 
        /// <param name="waterTranspirationLoss">Monthly water loss due to transpiration (returned).</param>
        /// <returns>The total water run off</returns>
        protected virtual double CalculateWaterRunOff(double averageProportionDrained, MonthDataDouble waterTranspirationLoss)
        {
            MonthDataDouble evaporationLoss = new MonthDataDouble();
            return CalculateWaterRunOff(averageProportionDrained, waterTranspirationLoss, ref evaporationLoss, null);
        }

        /// <summary>
        /// Sums the daily rain for the given day and the four after it. Callers must keep dayOfYear
        /// + 4 in the range MetOfficeData accepts.
        /// </summary>
        public double GetForecastedRainFAll(int dayOfYear, int rainCategory)
        {
            double rain = 0;
            for (int j = 0; j < 5; j++)
                rain += MetOfficeData.GetDailyRain(dayOfYear + j, rainCategory);
            return rain;
        }

        /// <summary>
        /// Runs the daily water balance. Year 0 only warms up soil moisture and the rain window;
        /// later years add to the monthly and annual totals. It then tops up entered irrigation
        /// rates, balances actual evapotranspiration, sets the budget water totals and derives
        /// denitrification factors. _soilWater must be filled first. Surface runoff summed over the
        /// counted years is returned.
        /// </summary>
        protected double CalculateWaterRunOff(double averageProportionDrained, MonthDataDouble waterTranspirationLoss, ref MonthDataDouble evaporationLoss, Func<MonthEnum, double, double, double> getEvaporationLoss)
        {
            _runnOff = new MonthDataDouble();
            _soilMoisture = new MonthDataDouble();
            _monthlyDrainage = new MonthDataDouble();
            _monthlyIrrigation = new MonthDataDouble();
            evaporationLoss = new MonthDataDouble();
            // Zeroed in place because the caller's instance is the output.
            waterTranspirationLoss.Zero();

            double factor = 1.75 * _soilWater.FieldCapacity;
            double[] wfps = new double[CropYearData.CROP_YEAR_DAYS];
            double available = _soilWater.FieldCapacity - _soilWater.WiltingPoint;
            // Half the available water is the critical deficit. Below it, transpiration falls
            // linearly to zero at the wilting point.
            double soilMoistureCritical = available * 0.5;
            
            double runoff = 0;
            double drainage = 0;
            double irrigationTotal = 0;
            double rainfall = 0;
            MonthDataDouble irrigationMonthly = new MonthDataDouble();
            MonthDataDouble monthlyOutwashLoss = new MonthDataDouble();
            MonthDataDouble monthlyExtraDrainage = new MonthDataDouble();
            int rainCategory = MetOfficeData.GetRainCategory(Climate);

            double hydroGamma = Soil.GetHydroGamma();
            double maxPotentialRetention = 3 * _soilWater.FieldCapacity / 4;
            // With maxPotentialRetention at 0.75 × field capacity this always works out to 2/3, so
            // factorpdmax is 1.5 for any positive field capacity.
            double factorpdmax = (1 + ((1 * _soilWater.FieldCapacity) - maxPotentialRetention) / ((0.5 * _soilWater.FieldCapacity) + Math.Abs((1 * _soilWater.FieldCapacity) - maxPotentialRetention))) / 2;
            factorpdmax = 1 / factorpdmax;
            // Equals 1 + 4 × hydroGamma / 3. For example, gamma 0.3 gives 1.4.
            double factorpdmin = 1 / (maxPotentialRetention / (maxPotentialRetention + (hydroGamma * _soilWater.FieldCapacity)));
            // Clay 20 with gamma 0.3 gives 90.54 × exp(−0.534) × 1.5 × 1.4 ≈ 111.4.
            double hconst = (90.54 * Math.Exp(-0.0267 * Soil.Clay)) * factorpdmax * factorpdmin;
            double hyconst = hconst * SlopeData.GetKsrf(Topography);
            if (Soil.Description.IsCompacted)
                hyconst *= 0.8;
            // Drained soils multiply the coefficient by 1 + 4 × proportion drained, so half
            // drained triples it.
            if( averageProportionDrained > 0 )
                hyconst += hyconst * 4 * averageProportionDrained;
            double kDrainage = Soil.GetPotassiumDrainageSaturation(this.GetCurrentProfileDrainageClass());
            // From here maxPotentialRetention holds the running daily soil moisture. It starts at
            // the wilting point plus February's share of available water, and GetDailyWater
            // updates it by ref each day.
            maxPotentialRetention = _soilWater.WiltingPoint + (_soilWater.FieldCapacity - _soilWater.WiltingPoint) * GetEvaportationFactor(MonthEnum.February);
            double factorpet = MetOfficeData.GetPETAdjustment(Climate);

            double forecastedRainfall = MetOfficeData.GetForecastedRainFall(-1, rainCategory, 1);
            double rain = 0, irrigation = 0, outWash = 0, extraDrainage = 0;
            int day = 0, dayper = 0;
            double rainMonthly = 0;
            double snowFall = 0;
            double irrigationRateCalculated = 0;
            double irrigationForecast = 0;
            PugOccurenceEnum pug = this.Soil.Drainage.PugOccurence;

            // Seeds the rain window so evaporation can start on the first dry day.
            InitialisePreviousDaysRainFall();
            for (int year = 0; year < CropYearData.CROP_YEARS; year++)
            {
                day = 0;
                // Offset of this year's first day in the daily arrays.
                dayper = year * DataConstants.DaysInYear;
                // Reset each year so the monthly irrigation cap in DailyIrrigation applies per
                // year. After the loop it holds only the last year, which the rate top-up below
                // compares against.
                irrigationMonthly = new MonthDataDouble();

                foreach (MonthEnum monthIndex in MonthEnumEnumerator.GetValues())
                {
                    double days = CalendarHelper.DaysInMonth(monthIndex);
                    // The monthly rainfall adjusted for the rain category. Multiplying it by the
                    // day's forecast fraction gives the day's rain.
                    rain = MetOfficeData.GetMonthlyRainAdjustment(monthIndex, rainCategory, Climate.MonthlyRainFall[monthIndex]);
                    int iden = 0;
                    for (; iden < days; iden++)
                    {
                        forecastedRainfall = MetOfficeData.GetForecastedRainFall(day, rainCategory, 1);
                        rainMonthly = forecastedRainfall * rain;
                        // Snow is spread evenly over the month's days.
                        snowFall = Climate.SnowFall[monthIndex] / days;
                        if (IrrigationManager.IsIrrigationAppliedOnMonth(monthIndex))
                        {
                            IrrigationData irrigationData = GetIrrigation(monthIndex);
                            // The irrigation decision also sees rain forecast for the next days,
                            // so any forecast, rain or snow stops irrigation that day.
                            irrigationForecast = irrigationData.GetForecastedRainFall(day, rainCategory, 2);
                            irrigation = DailyIrrigation(irrigationData, _soilWater.FieldCapacity, maxPotentialRetention, available, rainMonthly + snowFall + irrigationForecast, irrigationMonthly[monthIndex]);
                            // Extra drainage and out-wash are computed only for non-zero
                            // irrigation, through GetExtraDrainageAndOutWash.
                            extraDrainage = GetExtraDrainageAndOutWash(irrigationData, irrigation, ref outWash);
                        }
                        else
                            extraDrainage = outWash = irrigation = 0;

                        irrigationMonthly[monthIndex] += irrigation;

                        double availabilitymoisture = rainMonthly + irrigation + snowFall;
                        double pet = MetOfficeData.GetDailyPET(day, Climate, availabilitymoisture) * factorpet;
                        double surface = 0;
                        double dailyDrainage = 0;
                        
                        // Surface evaporation is modelled only when a function is supplied, such
                        // as GetEvaporationLoss.
                        double evaporation = getEvaporationLoss == null ? 0 : getEvaporationLoss(monthIndex, pet, availabilitymoisture);
                        // Transpiration is PET × crop cover × the moisture reduction, using
                        // yesterday's ending soil moisture.
                        double transpiration = pet * GetKCover(monthIndex) * this.GetTranspirationReduction(maxPotentialRetention, _soilWater.WiltingPoint, soilMoistureCritical);

                        double evapotranspirationloss = evaporation + transpiration;
                        // Returns the day's surface runoff and drainage and updates the soil
                        // moisture, all by ref.
                        MetOfficeData.GetDailyWater(availabilitymoisture, pet, hyconst, hydroGamma, _soilWater.FieldCapacity, _soilWater.WiltingPoint, factor, kDrainage * 1000, pug, monthIndex, evapotranspirationloss, ref surface, ref dailyDrainage, ref maxPotentialRetention);

                        SurfaceRunOff[day + dayper] = surface;
                        DrainageRunOff[day + dayper] = dailyDrainage;
                        DailyRainFall[day + dayper] = availabilitymoisture;
                        if (wfps != null)
                            wfps[day + dayper] = maxPotentialRetention / _soilWater.SMmax;
                        // Only years after the warm-up year feed the totals.
                        if (year > 0)
                        {
                            _runnOff[monthIndex] += surface;
                            _soilMoisture[monthIndex] += maxPotentialRetention;
                            _monthlyDrainage[monthIndex] += dailyDrainage;
                            _monthlyIrrigation[monthIndex] += irrigation;                            
                            waterTranspirationLoss[monthIndex] += transpiration;
                            evaporationLoss[monthIndex] += evaporation;
                            // Only rain is summed here. Snow is added from Climate.SnowFall when
                            // actual evapotranspiration is computed.
                            rainfall += rainMonthly;
                            runoff += surface;
                            drainage += dailyDrainage;
                            irrigationTotal += irrigation;
                            monthlyOutwashLoss[monthIndex] += outWash;

                            monthlyExtraDrainage[monthIndex] += extraDrainage;
                        }

                        day++;
                    }
                }
            }
            OutWashLoss = 0;

            // Starts equal to the modelled irrigation; later only out-wash and extra drainage are
            // added, so ExcessIrrigation ends up as the top-up needed to reach entered rates.
            irrigationRateCalculated = irrigationTotal;
            Budget.TotalIrrigation = irrigationTotal;
            Budget.TotalDrainage = drainage;
            double rateRunoff = 0;
            foreach (MonthEnum month1 in MonthEnumEnumerator.GetValues())
            {
                // Turns the month's summed daily moisture into a per-day figure.
                _soilMoisture[month1] = _soilMoisture[month1] / CalendarHelper.DaysInMonth(month1);

                if (IrrigationManager.IsIrrigationAppliedOnMonth(month1))
                {
                    IrrigationData irrigationData = IrrigationManager.GetIrrigation(month1);
                    // Adds the top-up plus this month's out-wash and extra drainage to irrigation,
                    // and the top-up plus extra drainage to drainage. Out-wash goes to
                    // OutWashLoss.
                    Action<double> applyExtraIrrigation = delegate(double rate)
                    {
                        double totalLossByMonth = monthlyOutwashLoss[month1] + monthlyExtraDrainage[month1];
                        _monthlyIrrigation[month1] += rate + totalLossByMonth;
                        Budget.TotalIrrigation += rate + totalLossByMonth;
                        irrigationRateCalculated += totalLossByMonth;
                        double drain = rate + monthlyExtraDrainage[month1];
                        _monthlyDrainage[month1] += drain;

                        Budget.TotalDrainage += drain;
                        OutWashLoss += monthlyOutwashLoss[month1];
                    };

                    if (irrigationData.Rate > 0)
                    {
                        // For an entered rate, the top-up is the rate less losses less modelled
                        // irrigation, floored at 0. For example, rate 100, out-wash 10, extra
                        // drainage 5 and modelled 60 give a top-up of 25, adding 40 irrigation and
                        // 30 drainage.
                        rateRunoff = irrigationData.Rate - monthlyOutwashLoss[month1] - monthlyExtraDrainage[month1];
                        if (rateRunoff > irrigationMonthly[month1])
                            irrigation = rateRunoff - irrigationMonthly[month1];
                        else
                            irrigation = 0;
                        applyExtraIrrigation.Invoke(irrigation);
                    }
                    else if (irrigationData.IsCalculated())
                        applyExtraIrrigation.Invoke(0);
                }
            }
          
            // Actual evapotranspiration = rain + irrigation + snow − drainage − runoff − out-wash,
            // rounded.
            Budget.TotalAET = ((rainfall + Budget.TotalIrrigation + Climate.SnowFall.Sum()) - (Budget.TotalDrainage + runoff + OutWashLoss)).Round();
            // A negative result is taken out of drainage. Each month is scaled by (drainage + AET)
            // / drainage; for example, drainage 200 with AET −20 scales months by 0.9 and leaves
            // 180.
            if (Budget.TotalAET < 0)
            {
                foreach (MonthEnum month1 in MonthEnumEnumerator.GetValues())
                    _monthlyDrainage[month1] *= ((Budget.TotalDrainage + Budget.TotalAET) / Budget.TotalDrainage);
                Budget.TotalDrainage += Budget.TotalAET;
                Budget.TotalAET = 0;
            }

            GetDenitrate(wfps, _wFPS);
            // Positive only when entered rates needed top-up above modelled irrigation.
            ExcessIrrigation = Budget.TotalIrrigation - irrigationRateCalculated;

            return runoff;
        }

        /// <summary>
        /// Zero below the wilting point, 1 once moisture exceeds it by more than the critical
        /// deficit, linear between. For example, wilting point 50, critical 40 and moisture 70 give
        /// 0.5.
        /// </summary>
        protected double GetTranspirationReduction(double soilMoisture, double soilMoistureWiltingPoint, double soilMoistureCritical)
        {
            double reduction;
            if (soilMoisture < soilMoistureWiltingPoint)
                reduction = 0;
            else if (soilMoisture - soilMoistureWiltingPoint > soilMoistureCritical)
                reduction = 1;
            else
                reduction = (soilMoisture - soilMoistureWiltingPoint) / soilMoistureCritical;
            return reduction;
        }
        /// <summary>
        /// Irrigates only when the deficit exceeds 35% of available water and the combined rain,
        /// snow and forecast is exactly 0. The amount is 90% of the deficit, capped at 45% of
        /// available water. With an entered rate, the month's total is also capped by
        /// FactorInBorderDyke. For example, a deficit of 60 with available 100 gives 54, capped to
        /// 45.
        /// </summary>
        protected double DailyIrrigation(IrrigationData irrigation, double soilWaterFieldCapacity, double soilMoisture,
            double availableWaterCapacity, double atmosphericWater, double monthlyIrrigation)
        {
            double dailyIrrigation = 0;
            double moistureDeficit = soilWaterFieldCapacity - soilMoisture;
            if ((moistureDeficit > (0.35 * availableWaterCapacity)) && (atmosphericWater == 0))
            {
                dailyIrrigation = 0.9 * moistureDeficit;
                double maxDailyIrrigation = availableWaterCapacity * 0.5 * 0.9;
                if (dailyIrrigation > maxDailyIrrigation)
                    dailyIrrigation = maxDailyIrrigation;
                if (irrigation.Rate > 0)
                {
                    double borderDyke = irrigation.FactorInBorderDyke(irrigation.Rate);
                    // Once the month has passed the cap no more water is applied; a day that would
                    // cross it gets only the remainder.
                    if (monthlyIrrigation > borderDyke)
                        dailyIrrigation = 0;
                    else
                    {
                        if ((monthlyIrrigation + dailyIrrigation) > borderDyke)
                            dailyIrrigation = Math.Max((borderDyke - monthlyIrrigation),0);
                    }
                }
            }
            return dailyIrrigation;
        }
        
        /// <summary>
        /// Out-wash is reset first, so a zero application rate returns 0 for both without calling
        /// the irrigation model.
        /// </summary>
        protected double GetExtraDrainageAndOutWash(IrrigationData irrigation, double applicationRate, ref double outWashLoss)
        {
            outWashLoss = 0;
            if (applicationRate != 0)
                return irrigation.CalculateExtraDrainage(applicationRate, ref outWashLoss);
            return 0;
        }

        /// <summary>
        /// Calculates the nitrogen denitrified.
        /// </summary>
        /// <remarks>
        /// <para>
        /// The denitrification and N2O emission factors are calculated from the daily water filled pore space and the monthly temperatures.
        /// </para>
        /// </remarks>
        /// <param name="wfps">Water filled pore space for each day</param>
        /// <param name="monWFPS">Water filled pore space for each month (returned)</param>
        protected void GetDenitrate(double[] wfps, MonthDataDouble monWFPS)
        {
            double soilWetnessDenitrifying = 0;
            double monthN2ODenitrification = 0;
            double soilWetnessForN2O;
            double daytemperature;

            if (Block.Soil.SoilDescription.SoilGroup == SoilGroupEnum.Peat)
                soilWetnessDenitrifying = Math.Min(83, 89.922 - 0.4297 * Soil.ClaySubSoil) / 100 - 0.12;
            else
                soilWetnessDenitrifying = Math.Min(83, 89.922 - 0.4297 * Soil.ClaySubSoil) / 100 - 0.19;
            
            double soilwetnessPeak = Math.Min(soilWetnessDenitrifying + 0.1, 0.9);
            // Starts at DaysInYear, so only the second modelled year of daily values is read.
            int day = DataConstants.DaysInYear;
            // The monthly factors are reset here, but monWFPS is only added to.
            GreenhouseGasEmissions.EmissionFactors.FactorN20.Zero();
            GreenhouseGasEmissions.EmissionFactors.Denitrication.Zero();

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                double days = CalendarHelper.DaysInMonth(month);
                for (int j = 0; j < days; j++)
                {
                    // A temperature term T × (50 − T) / 600, e.g. 10 °C gives ≈ 0.667.
                    daytemperature = (Climate.MonthlyTemperature[month] - 0) * (25 + (25 - Climate.MonthlyTemperature[month])) / (10 * 60);
                    if (wfps[day] > soilWetnessDenitrifying)
                    {
                        // Response rises with the squared normalised excess over the threshold
                        // through a sine. For example, wfps 0.79 with threshold 0.58 gives
                        // sin(π/8) × 30 × 0.667 ≈ 7.65, adding ≈ 0.0128 per day after the /600
                        // below.
                        monthN2ODenitrification = Math.Sin((Math.PI / 2) * Math.Pow((wfps[day] - soilWetnessDenitrifying) / (1 - soilWetnessDenitrifying), 2)) * 30 * daytemperature;
                        // N2O share is 1 below the peak wetness, 0 above 0.9, and linear between.
                        if (wfps[day] > 0.9)
                            soilWetnessForN2O = 0;
                        else if (wfps[day] < soilwetnessPeak)
                            soilWetnessForN2O = 1;
                        else
                            soilWetnessForN2O = (0.9 - wfps[day]) / (0.9 - soilwetnessPeak);
                        GreenhouseGasEmissions.EmissionFactors.Denitrication[month] += monthN2ODenitrification / 600;
                        GreenhouseGasEmissions.EmissionFactors.FactorN20[month] += monthN2ODenitrification * soilWetnessForN2O / 600;
                    }
                    monWFPS[month] += wfps[day];
                    day++;
                }
            }
            // Each month's factors are floored at the default monthly distribution × 0.004.
            MonthDataDouble distributionN2ODefault = GetDistributionN2ODefault();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                GreenhouseGasEmissions.EmissionFactors.Denitrication[month] = Math.Max(GreenhouseGasEmissions.EmissionFactors.Denitrication[month],
                            distributionN2ODefault[month] * 0.01 * 0.4);
                GreenhouseGasEmissions.EmissionFactors.FactorN20[month] = Math.Max(GreenhouseGasEmissions.EmissionFactors.FactorN20[month],
                    distributionN2ODefault[month] * 0.01 * 0.4);
            }
        }

        /// <summary>
        /// A cubic in the month's integer value, divided by its mean, so the twelve values average
        /// 1. For example, month value 1 gives ≈ 0.411 before scaling.
        /// </summary>
        protected MonthDataDouble GetDistributionN2ODefault()
        {
            int month = 0;
            MonthDataDouble distributionN20 = new MonthDataDouble(0);
            foreach (MonthEnum monthEnum in MonthEnumEnumerator.GetValues())
            {
                month = Convert.ToInt32(monthEnum);
                distributionN20[monthEnum] =
                    (((-0.0049658 * month * month * month) + (0.059658 * month * month)) - (0.020409 * month) + 0.37657);
            }
            return distributionN20.Divide(distributionN20.Sum() / 12);
        }

        /// <summary>
        /// The base is 0.25 × subsoil clay, capped at 10, then scaled by pugging occurrence and
        /// profile drainage, and 1 is added. For example, clay 20 with winter pugging on imperfect
        /// drainage gives 5 × 0.25 + 1 = 2.25. Without winter pugging, drainage classes other than
        /// moderately well and imperfect give exactly 1.
        /// </summary>
        protected double GetDenitrificationPuggingFactor()
        {
            double tempVariable = Math.Min((0.25 * Soil.ClaySubSoil), 10);
            PugOccurenceEnum pug = Soil.Drainage.PugOccurence;
            DrainageClassEnum drainage = Soil.Drainage.ProfileDrainageClass;
            if (pug == PugOccurenceEnum.Winterorrain)
            {
                if (drainage == DrainageClassEnum.Moderatelywell)
                    tempVariable *= 0.75;
                else if (drainage == DrainageClassEnum.Imperfect)
                    tempVariable *= 0.5;
                else if (drainage == DrainageClassEnum.Poor)
                    tempVariable *= 0.25;
            }
            else if (pug == PugOccurenceEnum.Winter)
            {
                if (drainage == DrainageClassEnum.Well)
                    tempVariable *= 0.75;
                else if (drainage == DrainageClassEnum.Moderatelywell)
                    tempVariable *= 0.5;
                else if (drainage == DrainageClassEnum.Imperfect)
                    tempVariable *= 0.25;
                else if (drainage == DrainageClassEnum.Poor)
                    tempVariable *= 0.15;
            }
            else
            {
                if (drainage == DrainageClassEnum.Moderatelywell)
                    tempVariable *= 0.4;
                else if (drainage == DrainageClassEnum.Imperfect)
                    tempVariable *= 0.2;
                else
                    tempVariable = 0;
            }
            return tempVariable + 1;
        }

        /// <summary>
        /// Evaporation (PET × bare fraction) happens only on a dry day while the window still holds
        /// rain. It is drawn from the oldest slot, and any shortfall is carried to newer slots. The
        /// window then shifts one day and today's rain is appended. For example, 5 mm stored
        /// against 8 mm evaporation leaves −3 in the window, which blocks evaporation until rain
        /// lifts the sum above zero.
        /// </summary>
        protected double GetEvaporationLoss(MonthEnum month, double pet, double dailyRain)
        {
            double sum = _previousDaysRainFall.Sum();
            double evaporation = 0;

            if (sum > 0 && dailyRain <= 0)
                evaporation = pet * (1 - this.GetKCover(month));

            _previousDaysRainFall[0] -= evaporation;
            for (int j = 0;
                j < (EVAPORATION_DAYS - 1);
                j++)
            {
                if (_previousDaysRainFall[j] < 0)
                {
                    _previousDaysRainFall[j + 1] += _previousDaysRainFall[j];
                    _previousDaysRainFall[j] = 0;
                }
            }
            for (int j = 0;
                j < (EVAPORATION_DAYS - 1);
                j++)
            {
                _previousDaysRainFall[j] = _previousDaysRainFall[j + 1];

            }
            _previousDaysRainFall[EVAPORATION_DAYS - 1] = dailyRain;

            return evaporation;
        }

        /// <summary>
        /// Zeroes the slots and puts 10 in the fifth slot as the starting stored rain.
        /// </summary>
        private void InitialisePreviousDaysRainFall()
        {
            for (int j = 0; j < (EVAPORATION_DAYS - 1); j++)
            {
                _previousDaysRainFall[j] = 0;
            }
            _previousDaysRainFall[EVAPORATION_DAYS / 2 - 1] = 10;
        }

        #endregion

        protected double GetEvaportationFactor(MonthEnum month)
        {
            return _evaporationFactor[month];
        }

        #region Leaching

        /// <summary>
        /// Runs the per-nutrient leaching rules in NutrientEnum order. Ca reads N leaching, so N's
        /// value must already be in the budget.
        /// </summary>
        protected virtual void ApplyLeachOut(bool isDairy, bool isAnimal)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                ApplyLeachOut(nutrient, isDairy, isAnimal);
        }

        protected virtual void ApplyLeachOut(NutrientEnum nutrient, bool isDairy, bool isAnimal)
        {
            switch (nutrient)
            {
                // P leaching is always zero in the base model.
                case NutrientEnum.P:
                    Budget.LeachOut[NutrientEnum.P].Value = 0;
                    return;
                case NutrientEnum.K:
                    {
                        double kLeachPotential = CalculatePotassiumLeachPotential();
                        // Soil quick-test K converted to kg plus fertiliser K is the amount at
                        // risk.
                        double kRate = this.Soil.Tests.QTK * SoilData.QTK_Conv + Budget.FertiliserNutrients[NutrientEnum.K].Value;
                        Budget.LeachOut[NutrientEnum.K].Value = CalculateLeachingOfPotassium(kLeachPotential, kRate);
                        return;
                    }
                case NutrientEnum.S:
                    // The stocking rate is pasture consumed / 550. Drainage and anion storage are
                    // rounded to integers by Convert.ToInt32, which rounds halves to even.
                    Budget.LeachOut[NutrientEnum.S].Value = CalculateLeachingOfSulphur(isDairy, isAnimal, PastureConsumed / 550, Convert.ToInt32(Budget.TotalDrainage), Convert.ToInt32(this.Soil.AnionStorageCapcity), this.Topography, Budget.RainNutrients[NutrientEnum.S].Value);
                    return;
                case NutrientEnum.Ca:
                    Budget.LeachOut[NutrientEnum.Ca].Value = CalculateLeachingOfCalcium(Budget.LeachOut[NutrientEnum.N].Value);
                    return;
                case NutrientEnum.Mg:
                    {
                        double mgLime = 0;
                        double mgLimeRate = 0;
                        // Last year's lime contributes its Mg leaching weighted by its rate in
                        // tonnes.
                        if (PreviousLimeApplication != null && PreviousLimeApplication.Rate_ha > 0)
                        {
                            mgLime = CalculateLeachingOfLimeMagnesium(PreviousLimeApplication, ref mgLimeRate);
                            mgLime *= mgLimeRate;
                        }
                        double limeRate = 0;
                        foreach (LimeType lime in GetLimeApplication())
                        {
                            if (!lime.ForPreviousYear)
                            {
                                mgLime += CalculateLeachingOfLimeMagnesium(lime, ref limeRate) * limeRate;
                                mgLimeRate += limeRate;
                            }
                        }
                        // The result is the rate-weighted average of the lime Mg effects. For
                        // example, 2 t giving 2.4 and 1 t giving 0.8 average to 5.6 / 3 ≈ 1.87. No
                        // lime gives 0.
                        if (mgLimeRate > 0)
                            mgLime /= mgLimeRate;
                        else
                            mgLime = 0;
                        Budget.LeachOut[NutrientEnum.Mg].Value = CalculateLeachingOfMagnesium(mgLime);
                        return;
                    }
                case NutrientEnum.Na:
                    Budget.LeachOut[NutrientEnum.Na].Value = CalculateLeachingOfSodium();
                    return;
                default:
                    return;
            }
        }

        protected virtual List<NutrientProductType> GetLimeApplication()
        {
            return FertiliserManager.GetLimeApplication();
        }

        /// <summary>
        /// The index comes from drainage class, drainage and anion storage. Dairy uses base
        /// leaching 8 and a slope-based stock factor, other animals 4 with stocking-rate factors,
        /// and no animals 2. Sub-terms are clamped at 0, and the stock term is added only when the
        /// index exceeds 2. For example, index 3 on flat dairy, rain S 5 and stocking rate 10 give
        /// ≈ 6.44 + 1.75 = 8.19.
        /// </summary>
        protected virtual double CalculateLeachingOfSulphur(bool isDairy, bool isAnimal, double blockSR, int drainage, int aaec, SlopeEnum topography, double rainSInput)
        {
            double sli = BlockModelHelper.GetSLI(GetCurrentProfileDrainageClass(), drainage, aaec);
            double stockFactor = 0;
            double baseLeaching = 0;
            if (isDairy)
            {
                if (topography == SlopeEnum.Easyhill || topography == SlopeEnum.Steephill)
                    stockFactor = 0.5;
                else
                    stockFactor = 0.7;
                baseLeaching = 8;
            }
            else if (isAnimal)
            {
                if (topography == SlopeEnum.Steephill)
                    stockFactor = 0.02 * blockSR + 0.4;
                else if (topography == SlopeEnum.Easyhill || IsBorderDykeApplied())
                    stockFactor = 0.01 * blockSR + 0.65;
                else
                    stockFactor = 0.8;
                baseLeaching = 4;
            }
            else
            {
                stockFactor = 0;
                baseLeaching = 2;
            }
            double sliFactor = 0;
            double rainFactor = 0;
            // Above 6 the cubic is replaced by 6, close to the cubic's own value there (≈ 6.14).
            if (sli > 6)
                sliFactor = 6;
            else
                sliFactor = Math.Max(-0.1111 * sli * sli * sli + 1.119 * sli * sli - 1.7222 * sli + 0.1905, 0);
            if (sli > 7.6)
                rainFactor = 0.038 * sli + 0.2565;
            else
                rainFactor = -0.0038 * sli * sli * sli + 0.0517 * sli * sli - 0.1042 * sli + 0.0189;
            rainFactor = Math.Max(rainFactor, 0);
            double leaching = 0;
            // A zero or negative index falls back to a fixed 2 plus the rain share.
            if (sli > 0)
                leaching = baseLeaching * sli / 6 + sliFactor + rainSInput * rainFactor;
            else
                leaching = 2 + rainSInput * rainFactor;
            if (sli > 2)
                return leaching + stockFactor / 4 * blockSR;
            return leaching;
        }

        /// <summary>
        /// Fine textures or clay above 30 lose 0.00039886 per cm of depth to stones; for example,
        /// depth 0.6 gives ≈ 0.1037. Other soils use the constant 0.131696.
        /// </summary>
        protected virtual double CalculateLeachingFromSoil(double clay, double depthToStones, SoilTextureGroupEnum texture)
        {
            if (texture == SoilTextureGroupEnum.Fine)
                return 0.12762 - 0.00039886 * depthToStones * 100;
            if (clay > 30)
                return 0.12762 - 0.00039886 * depthToStones * 100;
            return 0.131696;
        }

        protected virtual double CalculateLeachingFactor(double totalDrainage)
        {
            return BlockModelHelper.CalculateLeachingFactor(totalDrainage);
        }

        /// <summary>
        /// A positive soil setting overrides the modelled leach potential.
        /// </summary>
        protected double CalculatePotassiumLeachPotential()
        {
            if (this.Soil.Settings.KLeachingPotential > 0)
                return this.Soil.Settings.KLeachingPotential;
            return SoilModel.CalculatePotassiumLeachPotential(Climate.MeanAnnualRainFall, this.Soil);
        }

        private double CalculateLeachingOfPotassium(double kLeachPotential, double kRate)
        {
            double lossFactor = BlockModelHelper.CalculatePotassiumLossFactor(this.Soil, kLeachPotential, kRate, IsBorderDykeApplied());
            return kRate * lossFactor;
        }

        /// <summary>
        /// Na leaching is max(0.3 − adjustment value + drainage × 0.06 + K ratio × 118.6, 1). Extra
        /// drainage scaling is added when the soil's leaching adjustment exceeds 1. For example,
        /// drainage 300, ratio 0.05 and adjustment value 5 give ≈ 19.2. When QTCa, QTMg and QTK are
        /// all zero the ratio is NaN and Math.Max passes NaN through.
        /// </summary>
        private double CalculateLeachingOfSodium()
        {
            double potassium = this.Soil.Tests.QTK;
            double potassiumRatio = potassium / (this.Soil.Tests.QTCa + this.Soil.Tests.QTMg + potassium);
            double leaching = Math.Max(0.3 - GetSoilData(SoilDataEnum.soiAdjNa) + Budget.TotalDrainage * 0.06 + potassiumRatio * 118.6, 1);
            double adjustment = this.Soil.AdjustLeaching(IsBorderDykeApplied());
            if (adjustment > 1)
                leaching += Budget.TotalDrainage * 0.06 * (adjustment - 1);
            return leaching;
        }

        /// <summary>
        /// Leaching falls with the Mg share of Ca + Mg + K and rises with drainage and lime Mg,
        /// floored at 1. The adjustment term is added only when the soil's adjustment exceeds 1.
        /// </summary>
        private double CalculateLeachingOfMagnesium(double mglime)
        {
            double magnesiumRatio = this.Soil.Tests.QTMg / (this.Soil.Tests.QTCa + this.Soil.Tests.QTMg + this.Soil.Tests.QTK);
            double leaching = Math.Max(41.3 - magnesiumRatio * 39.8 - GetSoilData(SoilDataEnum.soiAdjMg) + Budget.TotalDrainage * 0.02 + mglime, 1);
            double adjustment = this.Soil.AdjustLeaching(IsBorderDykeApplied());
            if (adjustment > 1)
                return leaching + Budget.TotalDrainage * 0.02 * (adjustment - 1);
            return leaching;
        }

        /// <summary>
        /// The rate is capped at 25000 kg/ha and converted to tonnes, and lime older than 7.5
        /// capital years gives 0. High-Mg lime (&gt; 0.1) within 1.5 × t years gives 1.2 × t;
        /// low-Mg lime (&lt; 0.1) within t years gives 0.8 × t. For example, 2500 kg over 3 years
        /// at Mg 5 gives 3.0. Mg of exactly 0.1 always gives 0.
        /// </summary>
        private double CalculateLeachingOfLimeMagnesium(LimeType lime, ref double mgLimeRate)
        {
            mgLimeRate = 0;
            if (lime.Rate_ha > 0)
            {
                mgLimeRate = FertiliserModel.ConvertKgPerHa(lime.Rate_ha, Area, lime.Units);
                if (mgLimeRate > 25000)
                    mgLimeRate = 25000;
                mgLimeRate = mgLimeRate / 1000;
                if (lime.LimeCapitalYears > 7.5)
                    return 0;
                NutrientItemType magnesium = CompositeNutrient.Lookup(lime.NutrientAnalysis.ListOfNutrients, NutrientEnum.Mg);
                if (magnesium == null)
                    magnesium = new NutrientItemType();
                if (lime.LimeCapitalYears <= 1.5 * mgLimeRate && magnesium.Value > 0.1)
                    return 1.2 * mgLimeRate;
                if (lime.LimeCapitalYears <= mgLimeRate && magnesium.Value < 0.1)
                    return 0.8 * mgLimeRate;
                return 0;
            }
            return 0;
        }

        /// <summary>
        /// Ca leaching is floored at the N-equivalent (N leaching × 0.786). The N term is divided
        /// by the adjustment before the whole sum is multiplied by it, which leaves the N term
        /// unscaled.
        /// </summary>
        private double CalculateLeachingOfCalcium(double nLeaching)
        {
            double potassium = this.Soil.Tests.QTK;
            double potassiumRatio = potassium / (this.Soil.Tests.QTCa + this.Soil.Tests.QTMg + this.Soil.Tests.QTK);
            double adjustment = this.Soil.AdjustLeaching(IsBorderDykeApplied());
            double nitrogenEquivalent = nLeaching * 0.786;
            double leaching = -33.7 + this.Soil.Tests.QTCa * 7.68 - GetSoilData(SoilDataEnum.soiAdjCa) + nitrogenEquivalent / adjustment + potassiumRatio * 112.8;
            return Math.Max(leaching * adjustment, nitrogenEquivalent);
        }

        #endregion

        /// <summary>
        /// Finds or creates the N report. The block's nutrient budget report must already exist,
        /// because it is read without a null check. Water losses sum seven pathways. Drainage
        /// concentration is reported only off hill country; for example, 20 leaching + 10 urine
        /// over 300 mm drainage gives 10.
        /// </summary>
        public virtual BlockNitrogenReportType CreateBlockNitrogenReport()
        {
            BlockNitrogenReportType report = this.Block.ListOfReports.SingleOrDefaultCast<BlockNitrogenReportType>();
            if (report == null)
            {
                report = new BlockNitrogenReportType() { BlockID = this.ID };
                this.Block.ListOfReports.Add(report);
            }

            BlockNutrientBudgetReportType nutrientReport = this.Block.ListOfReports.SingleOrDefaultCast<BlockNutrientBudgetReportType>();
            double nLoss = 0;
            nutrientReport.Report.NutrientsRemoved.Water.Use(p =>
            {
                nLoss = p.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value + p.RunOff.ListOfNutrients.Get(NutrientEnum.N).Value + p.Drainage.ListOfNutrients.Get(NutrientEnum.N).Value + p.DykeOutWash.ListOfNutrients.Get(NutrientEnum.N).Value + p.EffluentToPond.ListOfNutrients.Get(NutrientEnum.N).Value + p.SepticTank.ListOfNutrients.Get(NutrientEnum.N).Value + p.Urine.ListOfNutrients.Get(NutrientEnum.N).Value;
                report.LostToWater = nLoss.Round();
                if (this.Topography == SlopeEnum.Easyhill || this.Topography == SlopeEnum.Steephill)
                {
                    // Easy and steep hill blocks report NaN for drainage concentration.
                    report.Drainage = double.NaN;
                    return;
                }
                if (this.Budget.TotalDrainage > 0)
                    report.Drainage = (p.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value + p.Urine.ListOfNutrients.Get(NutrientEnum.N).Value) / this.Budget.TotalDrainage * 100;
            });
            // Block total in kg: the per-hectare loss × Area.
            report.TotalLost = nLoss * this.Area;

            double nitrogenAdded = nutrientReport.Report.GetInputs().Sum(p => p.ListOfNutrients.Get(NutrientEnum.N).Value);
            // Surplus is set only when there are N inputs; otherwise the report's previous value
            // stays.
            if (nitrogenAdded > 0)
            {
                report.Surplus = nitrogenAdded - nutrientReport.Report.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.N).Value;
            }
            double nitrogenAdd = 0;
            // The first lambda assigns and the second adds, so the fertiliser call must come
            // before the effluent one.
            nutrientReport.Report.NutrientsAdded.Fertiliser.Use(p => nitrogenAdd = p.Nutrients.GetValue(NutrientEnum.N) + p.Lime.GetValue(NutrientEnum.N) + p.Other.GetValue(NutrientEnum.N) + p.LiquidImported.GetValue(NutrientEnum.N));
            nutrientReport.Report.NutrientsAdded.Effluent.Use(p => nitrogenAdd += p.Liquid.GetValue(NutrientEnum.N) + p.Solids.GetValue(NutrientEnum.N));
            report.Added = nitrogenAdd;

            return report;
        }

        #region fertiliser

        public virtual FertiliserManagement FertiliserManager
        {
            get
            {
                // An empty rule list is used until CreateFertiliserManagement replaces it.
                if (_fertiliser == null)
                    _fertiliser = new FertiliserManagement(ID, new List<FertiliserApplicationRuleType>());
                return _fertiliser;
            }
            set
            {
                _fertiliser = value;
            }
        }

        /// <summary>
        /// Replaces the manager with one built from the fertiliser rules whose BlockID matches this
        /// block.
        /// </summary>
        public virtual void CreateFertiliserManagement()
        {
            var fertilzerRules = FarmManager.Policies.ListOfFertiliserApplicationManagementRules.Where(record => record.BlockID == this.Block.ID);

            this.FertiliserManager = new FertiliserManagement(this.ID, fertilzerRules == null ? new List<FertiliserApplicationRuleType>() : fertilzerRules.ToList());
        }

        /// <summary>
        /// Only K and Mg are treated as soluble: irrigation input plus 0.88 (K) or 0.13 (Mg) of
        /// liquid effluent. When addFertiliser is true, fertiliser amounts are added for every
        /// nutrient. For example, irrigation K 5 with effluent K 100 gives 93.
        /// </summary>
        public CompositeNutrient CreateSolubleFertiliser(CompositeNutrient liquidEffluent, bool addFertiliser)
        {
            CompositeNutrient nutrients = new CompositeNutrient();
            double factor = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (nutrient == NutrientEnum.K)
                    factor = 0.88;
                else if (nutrient == NutrientEnum.Mg)
                    factor = 0.13;
                else
                    factor = 0;
                if (factor > 0)
                    nutrients[nutrient].Value = Budget.IrrigationIn[nutrient].Value + (liquidEffluent[nutrient].Value * factor);
                else
                    nutrients[nutrient].Value = 0;
                if (addFertiliser)
                    nutrients[nutrient].Value += Budget.FertiliserNutrients[nutrient].Value;
            }
            return nutrients;
        }
        /// <summary>
        /// Resets only _koOther and _otherOrganicN, computes every rule for the base year, and
        /// copies base organic N into all later years. It then adds fertiliser acidity to H, copies
        /// base concentrations to year 1 only, and divides each concentration by its month's
        /// organic N to give a weighted average.
        /// </summary>
        protected virtual void ApplyFertiliser()
        {
            _koOther = new CropYearData();
            _otherOrganicN = new YearDataNutrient(CropYearData.CROP_YEARS);
            foreach (FertiliserApplicationRuleType rule in FertiliserManager.RuleApplication)
                CalculateFertiliserNutrients(rule, YearData.BASE_YEAR, this.Area);
            for (int year = 1; year < CropYearData.CROP_YEARS; year++)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    _otherOrganicN[year][month].Copy(_otherOrganicN[YearData.BASE_YEAR][month]);
            }
            Budget.FertiliserNutrients[NutrientEnum.H].Value += FertiliserManager.FactorImportedFertiliserAndGetAcidity();
            _koOther[1].Copy(_koOther[YearData.BASE_YEAR]);

            for (int year = 0; year < CropYearData.CROP_YEARS; year++)
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    if (_otherOrganicN[year][month][NutrientEnum.N].Value > 0)
                        _koOther[year][month] /= _otherOrganicN[year][month][NutrientEnum.N].Value;
        }

        protected bool IsPreviousYearLimeProduct(NutrientProductType product)
        {
            return product is LimeType && ((LimeType)product).ForPreviousYear;
        }

        protected void CalculatePreviousYearLimeNutrients(LimeType lime)
        {
            this.PreviousLimeApplication = lime;
            LimeFertiliserModel limeApplication =  FertiliserManager.CalculateLimeNutrients(PreviousLimeApplication, this.Area, MonthEnum.January);
            Budget.LimeDissolution.PlusEquals(limeApplication.DissolvableNutrients);
        }

        /// <summary>
        /// Calculates the nutrients added by the applications of a fertiliser rule.
        /// </summary>
        /// <param name="rule">The fertiliser application rule.</param>
        /// <param name="year">Model year.</param>
        /// <param name="koArea">The area to apply the organic fertiliser to</param>
        protected void CalculateFertiliserNutrients(FertiliserApplicationRuleType rule, int year, double koArea)
        {
            // Lime recorded for the previous year takes its own path and skips the monthly loop.
            if (IsPreviousYearLimeProduct(rule.NutrientProduct))
            {
                CalculatePreviousYearLimeNutrients(rule.NutrientProduct as LimeType);
                return;
            }
            // Budget totals change only for the base year; other years feed only the organic N
            // pools.
            bool isCurrentYear = year == YearData.BASE_YEAR;
            if (isCurrentYear)
                FertiliserManager.InAssessmentPeriod();
            else
                FertiliserManager.NotInAsssessmentPeriod();
            // Per application month, the first product type test that matches decides the
            // calculation.
            foreach (FertiliserApplicationMonthType application in rule.ListOfFertAppMonths)
            {
                FertiliserManager.SetIncorporated(application);

                if (rule.NutrientProduct is LimeType)
                {
                    LimeFertiliserModel lime = FertiliserManager.CalculateLimeNutrients((LimeType)rule.NutrientProduct, this.Area, application.Month);
                    if (isCurrentYear)
                    {
                        Budget.LimeDissolution.PlusEquals(lime.DissolvableNutrients);
                        Budget.FertiliserNutrientsLime.PlusEquals(lime.Nutrients);
                    }
                }
                else if (rule.NutrientProduct is FertiliserProductType)
                {
                    CompositeNutrient nutrient = FertiliserManager.CalculateProductNutrients((FertiliserProductType)rule.NutrientProduct, this.Area, year, application.Month);
                    if (isCurrentYear)
                        Budget.FertiliserNutrients.PlusEquals(nutrient);
                }
                else if (rule.NutrientProduct is OrganicFertiliserType)
                {
                    OrganicFertiliserModel organic = FertiliserManager.CalculateOrganicNutrients((OrganicFertiliserType)rule.NutrientProduct, this.Area, application.Month);
                    ImportedEffluentLoss loss = organic.EffluentLosses;
                    double totalNApplied = loss.Nutrients[NutrientEnum.N].Value;
                    double volatisation = loss.GetVolatisationLosses(totalNApplied);
                    double denitrication = loss.GetDenitricationLosses(totalNApplied);
                    double nitrateOxide = loss.GetNitrateOxideLosses(totalNApplied);
                    // Net inorganic flow is inorganic N less volatilisation, denitrification and
                    // N2O. If it is not positive the shortfall comes out of the organic
                    // conversion. For example, total 100 with inorganic 30 and losses 13 puts 30
                    // into inorganic and 70 into organic; inorganic 10 with losses 13 puts 87 into
                    // organic.
                    double flow = organic.InOrganicNitrogen - volatisation - denitrication - nitrateOxide;
                    double inOrganicConversion = totalNApplied - organic.InOrganicNitrogen;
                    if (flow > 0)
                        _otherInOrganicN[year][application.Month] += organic.InOrganicNitrogen;
                    else
                        inOrganicConversion += flow;
                    _otherOrganicN[year][application.Month][NutrientEnum.N].Value += inOrganicConversion;
                    // Adds concentration × conversion / 10, e.g. concentration 2 with 70 converted
                    // adds 14; ApplyFertiliser later divides by the organic N pool.
                    _koOther[year][application.Month] += 10 * organic.OrganicConcentrationNitrogen/ 100 * inOrganicConversion;
                    if (isCurrentYear)
                        Budget.FertiliserOrganicBudget.Add(loss);
                }
                else if (rule.NutrientProduct is SolidFertiliserType)
                {
                    CompositeNutrient nutrient = FertiliserManager.CalculateFormsOfNutrients(rule.NutrientProduct as SolidFertiliserType, year, application.Month);
                    if (isCurrentYear)
                        Budget.FertiliserNutrients.PlusEquals(nutrient);
                }
                else if (rule.NutrientProduct is SolubleFertiliserType)
                {
                    CompositeNutrient nutrient = FertiliserManager.CalculateSolubleNutrients(rule.NutrientProduct as SolubleFertiliserType, year, application.Month);
                    if (isCurrentYear)
                        Budget.FertiliserNutrients.PlusEquals(nutrient);
                }
            }
        }
        /// <summary>
        /// Each cost is the per-hectare nutrient amounts multiplied by the reporting cost vector
        /// and summed. Organic and effluent lines appear only when non-zero.
        /// </summary>
        protected void CreateFertiliserOtherValues(BlockOtherValuesReportType report)
        {
            double fertiliserCost = GetFertiliserCost(Budget.FertiliserNutrients, FarmManager.ReportingOptions);
            double organicCost = GetFertiliserCost(Budget.FertiliserOrganicBudget.Other, FarmManager.ReportingOptions);
            double effluentCost = GetFertiliserCost(Budget.EffluentLiquid, FarmManager.ReportingOptions)
                            + GetFertiliserCost(Budget.EffluentSolid, FarmManager.ReportingOptions)
                            + GetFertiliserCost(Budget.EffluentImportedLiquids, FarmManager.ReportingOptions)
                            + GetFertiliserCost(Budget.EffluentImportedSolid, FarmManager.ReportingOptions);

            report.AddValue("FertiliserPerHaCost", "$ on fertiliser per ha", fertiliserCost.Round(2).ToString("$0.00"));
            if (organicCost != 0)
                report.AddValue("OrganicFertiliserPerHaCost", "$ on fertiliser equivalent of organic per ha", organicCost.Round(2).ToString("$0.00"));
            if (effluentCost != 0)
                report.AddValue("EffluentFertiliserPerHaCost", "$ on fertiliser equivalent of effluent per ha", effluentCost.Round(2).ToString("$0.00"));
        }

        private double GetFertiliserCost(CompositeNutrient application, AnalysisReportSettings reportingOptions)
        {
            return application.Multiply(reportingOptions.FertiliserCost).Sum();
        }
		#endregion

      #region  DrystockStocking
      public double RelativeYield { get; set; }
	    #endregion  DrystockStocking


      #region Pasture Consumption

      public double PastureConsumed
      {
        get
        {
          // Sum over all enterprises on the block.
          return this.EnterpriseManager.Sum(p => p.PastureConsumed);
        }
      }

      public virtual bool HasAnimalsEatingPasture => false;

		#endregion

        #region Pasture


        public BlockPastureNutrientTransfer NutrientTransfer
        {
            get
            {
                // Uses the block's Area at first read; later area changes are not seen by an
                // existing instance.
                if (_nutrientTransfer == null)
                    _nutrientTransfer = new BlockPastureNutrientTransfer(Area);
                return _nutrientTransfer;
            }
            set
            {
                _nutrientTransfer = value;
            }
        }

        public MonthDataDouble PastureNitrogenConcentration
        {
            get { return _pastureNitrogenConcentration; }
        }

        public CompositeNutrient PastureNutrientConcentration
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _pastureNutrientConcentration);
            }
            protected set { _pastureNutrientConcentration = value; }
        }

        public virtual MonthDataDouble GetMonthlyPastureProportion()
        {
            return _pastureProportionPerMonth;
        }
        
        /// <summary>
        /// Multipliers applied to the regional ME in GetPastureQuality. A non-lucerne pasture type
        /// missing here makes the dictionary lookup throw KeyNotFoundException.
        /// </summary>
        private Dictionary<PastureTypeEnum, double> _pastureQuality = new Dictionary<PastureTypeEnum, double>
        {
            {PastureTypeEnum.Ryegrasswhiteclover, 1},
            {PastureTypeEnum.Browntop,0.95},
            {PastureTypeEnum.C4Kikuyupastures,0.92},
            {PastureTypeEnum.GrassOnly,0.9},
            {PastureTypeEnum.Unimprovedtussockgrasslands,0.85},
            {PastureTypeEnum.Lucerne,1},
            {PastureTypeEnum.SummerC4paspalumpastures,1}
        };

        /// <summary>
        /// The base block assumes ryegrass/white clover pasture.
        /// </summary>
        public virtual PastureQualMonthType GetPastureQuality(MonthEnum month)
        {
            return this.GetPastureQuality(PastureTypeEnum.Ryegrasswhiteclover, month);
        }

        /// <summary>
        /// Finds or creates the block's production report and overwrites its four values, rounded.
        /// </summary>
        public void CreatePastureProductionReport(double pastureIntake, double utilisation, double dryMatterRemoved, double pastureGrowth)
        {
            BlockPastureProductionReportType report = this.Block.ListOfReports.SingleOrDefaultCast<BlockPastureProductionReportType>();
            if (report == null)
            {
                report = new BlockPastureProductionReportType();
                this.Block.ListOfReports.Add(report);
            }
            report.Production.PastureIntake = pastureIntake.Round();
            report.Production.PastureUtilisation = utilisation.Round();
            report.Production.SupplementsRemoved = dryMatterRemoved.Round();
            report.Production.PastureGrowth = pastureGrowth.Round();
        }

        public virtual double GetPastureUtilisation()
        {
            return EnterpriseManager.GetPastureUtilisation();
        }

        /// <summary>
        /// Each enterprise's monthly grazed proportion is 1 when the farm says it grazes pasture
        /// that month, otherwise 0.
        /// </summary>
        protected void SetPastureGrazingProportions()
        {
            foreach (EnterpriseOnBlock enterprise in EnterpriseManager)
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    if (FarmManager.IsGrazingPastureOnMonth(enterprise, month))
                        enterprise.MonthGrazedProportion[month] = 1;
                    else
                        enterprise.MonthGrazedProportion[month] = 0;
        }


        /// <summary>
        /// Returns zeros for summer C4 paspalum. Each month's shape comes from a moisture factor
        /// (half transpiration ratio, half relative soil moisture) and temperature. The annual
        /// total is yield × clover × 0.065 (lucerne: yield × 0.025 × 1.4) less 0.4 × inorganic N,
        /// floored at 8, and the months are scaled to it. For example, yield 10000, clover 0.2 and
        /// inorganic 50 give 110. _soilMoisture and PotentialAvailableWater must be filled first.
        /// </summary>
        protected MonthDataDouble GetPastureMonthlyNitrogenFixation(MonthDataDouble temperatures,
            MonthDataDouble transpirationLoss, MonthDataDouble evapoTranspirationLoss, 
            double cloverContent, double yield, double inOrganicNitrogen)
        {
            if (this.TypeOfPastureApplied == PastureTypeEnum.SummerC4paspalumpastures)
                return new MonthDataDouble();

            MonthDataDouble fixation = new MonthDataDouble();
            double moistureFactor;
            double tempFactor;
            double totalFactor = 0;
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                moistureFactor = (transpirationLoss[month] / evapoTranspirationLoss[month]) * 0.5 +
                    0.5 * (_soilMoisture[month] - _soilWater.WiltingPoint) /
                    _soilWater.PotentialAvailableWater;
                tempFactor = Climate.GetFTemp(temperatures[month]);
                // Only the relative size of the months matters, because the values are rescaled to
                // the annual total below.
                totalFactor = 1.9 * Math.Min(1.2, (Math.Max(0, tempFactor - 0.7) * moistureFactor)) * cloverContent * 1000;
                fixation[month] = totalFactor * 0.065;
            }
            {
                
            double dailyInOrganicN = inOrganicNitrogen * 0.4;
            double nitrogenFixation = 0;
            {
                if (TypeOfPastureApplied == PastureTypeEnum.Lucerne)
                    nitrogenFixation = yield * 25 / 1000 * 1.4 - dailyInOrganicN;
                else
                {
                    nitrogenFixation = yield * cloverContent;
                    nitrogenFixation = nitrogenFixation * 0.065 - dailyInOrganicN;
                }
                if (nitrogenFixation < 8)
                    nitrogenFixation = 8;
            }
            {
                double sum = fixation.Sum();
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    fixation[month] *= (nitrogenFixation / sum);
                return fixation;
            }
            }
         }

        /// <summary>
        /// Gets the pasture nitrogen fixation.
        /// </summary>
        /// <returns>The nitrogen fixation for the whole year</returns>
        /// <param name="dryMatter">Dry matter pasture production</param>
        /// <param name="cloverContent">Proportion of white clover content</param>
        /// <param name="inOrganic">In organic nitrogen</param>
        protected double GetPastureNitrogenFixation(double dryMatter,  double cloverContent, double inOrganic)
        {
            double nitrogenFixation = 0;
            if( TypeOfPastureApplied == PastureTypeEnum.Lucerne)
                nitrogenFixation = dryMatter * 25 / 1000 * 1.7;
            else
                nitrogenFixation = dryMatter * cloverContent * 0.065;
            nitrogenFixation -= inOrganic * 0.4;
            return Math.Max(nitrogenFixation, 8);
        }
        /// <summary>
        /// Calculates the uptake for all the urine patchs on the block.
        /// </summary>
        /// <returns>MonthDataDouble the uptake for all the urine patchs on the block.</returns>
        /// <param name="temperatures">the monthly temperatures</param>
        protected MonthDataDouble GetUrineUptakeFactors(MonthDataDouble temperatures)
        {
            double totalAdjustment = 0;
            double original;
            MonthDataDouble urineAdjustment = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                original = GetMaxPastureGrowthUrinePatch(month, temperatures[month], Region.GetMonthlyMeanSunshine(month).Round());

                original = Math.Min(original / 80, 1);
                if (Climate.MeanAnnualTemperature < 10.7)
                    totalAdjustment = 1;
                else if (Climate.MeanAnnualTemperature > 12.7)
                    totalAdjustment = 0;
                else
                {
                    totalAdjustment = -0.5 * Climate.MeanAnnualTemperature + 6.35;
                    if (totalAdjustment < 0)
                        totalAdjustment = 0;
                    else if (totalAdjustment > 1)
                        totalAdjustment = 1;
                }

                urineAdjustment[month] = original + 0.2 * totalAdjustment;
            }
            return urineAdjustment;
        }

        /// <summary>
        /// The growth ceiling is 2 × T when sunshine is under 100 or T is under 5, else a sunshine
        /// line capped at 80; a temperature curve provides a floor. Outside the April–July enum
        /// span, non-tussock pasture at or under 18 °C gets a boost of at least 1. For example, T
        /// 14 with sunshine 180 gives max(64.4, 65.3) × 1.477 ≈ 96.5.
        /// </summary>
        private double
            GetMaxPastureGrowthUrinePatch(MonthEnum month, double temperature, int sunshine)
        {
            if (TypeOfPastureApplied == PastureTypeEnum.Lucerne)
            {
                double tempFactor1 = Climate.GetFTemp(temperature);
                return 1.9 * Math.Min(1.2, Math.Max(0, tempFactor1 - 0.7));
            }
            double newFactor = 0;
            if (TypeOfPastureApplied == PastureTypeEnum.Unimprovedtussockgrasslands)
                newFactor = 1;
            else
            {
                if (month > MonthEnum.July || month < MonthEnum.April)
                {
                    if (temperature <= 18)
                    {
                        newFactor = -0.0367 * temperature * temperature + 0.794 * temperature - 2.787;
                        newFactor = newFactor * 1.3;
                        if (newFactor < 1)
                            newFactor = 1;
                    }
                    else
                        newFactor = 1;
                }
                else
                    newFactor = 1;
            }

            double max = 0;
            if (sunshine < 100 || temperature < 5)
                max = 2 * temperature;
            else
                max = 0.6594 * sunshine - 54.248;

            if (max > 80)
                max = 80;

            double min = 0;
            if (temperature >= 2)
                min = Math.Pow((temperature - 2), 1.5) * (32 - temperature) / (Math.Pow(18, 1.5) * 12);
            min = min * 80;

            return (Math.Max(max, min) * newFactor);

        }

        /// <summary>
        /// Positive means the block loses more of the nutrient through transfers than it receives.
        /// </summary>
        protected double GetNetPastureNutrientTransfer(NutrientEnum nutrient)
        {
            return NutrientTransfer.FromBlock[nutrient].Value
                + NutrientTransfer.ToWinteringPad[nutrient].Value
                - NutrientTransfer.ToBlock[nutrient].Value
                - NutrientTransfer.FromWinteringPad[nutrient].Value;
        }

        /// <summary>
        /// Uses the budget's fertiliser nutrients and no banding reduction (factor 1).
        /// </summary>
        protected virtual CompositeNutrient CalculatePastureNutrientConcentration(double pastureNitrogenConcentration, CompositeNutrient liquidEffluent,
            ref MonthDataDouble nitrogenConcentation, double cloverContent, DrainageClassEnum drainageClass)
        {
            return CalculatePastureNutrientConcentration(pastureNitrogenConcentration, liquidEffluent,
            Budget.FertiliserNutrients, ref nitrogenConcentation, cloverContent, drainageClass, 1);
        }


        /// <summary>
        /// Gathers soluble K and Mg (without fertiliser), monthly fertiliser N × banded, lime
        /// arguments and soil nutrients, then hands them with _soilMoisture and field capacity to
        /// the plant model.
        /// </summary>
        protected virtual CompositeNutrient CalculatePastureNutrientConcentration(double pastureNitrogenConcentration,
            CompositeNutrient liquidEffluent,
            CompositeNutrient fertiliserNutrients,
            ref MonthDataDouble nitrogenConcentation,
            double cloverContent, DrainageClassEnum drainageClass, double banded)
        {
            CompositeNutrient soluble = CreateSolubleFertiliser(liquidEffluent, false);
            MonthDataDouble fertiliserNitrogen = new MonthDataDouble(0);

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                fertiliserNitrogen[month] = FertiliserManager.AnalysisOfNitrogen.Get(month).Sum() * banded;

            int limeYears = 0;
            CompositeNutrient limeNutrients = new CompositeNutrient();
            GetPastureLimeArguments(ref limeYears, limeNutrients);
            CompositeNutrient soil = SoilModel.CalculateSoilNutrients(Soil);
           
            return PlantModel.GetNutrientConcentration(this, pastureNitrogenConcentration, fertiliserNutrients, soil, cloverContent, this.EnterpriseManager, fertiliserNitrogen, _soilMoisture, _soilWater.FieldCapacity, ref nitrogenConcentation, drainageClass, soluble, limeNutrients, limeYears);
        }

        
        /// <summary>
        /// Current-year lime gives total lime Ca but Mg per unit of lime weight. Previous-year lime
        /// is used only when there is no current lime, giving its capital years, its Mg analysis
        /// value and Ca analysis × tonnes. limeYears is left as passed unless the previous-year
        /// branch runs.
        /// </summary>
        protected void GetPastureLimeArguments(ref int limeYears, CompositeNutrient lime)
        {
            double calcium = 0;
            double magnesium = 0;
            double limeT = 0;
            if (FertiliserManager.LimeApplication.TotalWeight > 0)
            {
                calcium = Budget.FertiliserNutrientsLime[NutrientEnum.Ca].Value;
                magnesium = Budget.FertiliserNutrientsLime[NutrientEnum.Mg].Value / FertiliserManager.LimeApplication.TotalWeight;
            }
            else if (FertiliserManager.LimeApplication.TotalWeight == 0 && PreviousLimeApplication.Rate_ha > 0)
            {
                limeYears = PreviousLimeApplication.LimeCapitalYears;
                limeT = LimeType.GetTonneEquivalent(PreviousLimeApplication.Rate_ha, this.Area, PreviousLimeApplication.Units);
                magnesium = CompositeNutrient.Lookup(PreviousLimeApplication.NutrientAnalysis.ListOfNutrients, NutrientEnum.Mg).Value;
                calcium = CompositeNutrient.Lookup(PreviousLimeApplication.NutrientAnalysis.ListOfNutrients, NutrientEnum.Ca).Value * limeT;
            }
            lime[NutrientEnum.Ca].Value = calcium;
            lime[NutrientEnum.Mg].Value = magnesium;
        }

        /// <summary>
        /// Gets the month pasture quality.
        /// </summary>
        /// <param name="typeOfPasture">The type of pasture.</param>
        /// <param name="month">The month to be created for.</param>
        /// <returns>The pasture quality for the month.</returns>
        protected virtual PastureQualMonthType GetPastureQuality(PastureTypeEnum typeOfPasture, MonthEnum month)
        {
            PastureQualMonthType pq = new PastureQualMonthType();
            pq.Month = month;
            if (typeOfPasture == PastureTypeEnum.Lucerne)
                pq.ME = 10.8;
            else       
                pq.ME = Math.Max(10.2, Region.GetMetabolicEnergyByCode(month) * this._pastureQuality[typeOfPasture]);                           
            pq.Digestibility = Metabolic.ConvertMEToDigestability(pq.ME);
            return pq;
        }

        /// <summary>
        /// Calculates the pasture yield based on pasture type, transpiration loss and soil moisture.
        /// </summary>
        /// <returns>The pasture yield.</returns>
        /// <param name="pastureType">Pasture type.</param>
        /// <param name="transpirationLoss">transpiration loss</param>
        /// <param name="soilMoisture">Monthly soil moisture.</param>
        /// <param name="inorganicNitrogen">The inorganic nitrogen adjustment.</param>
        /// <param name="cloverContent">The clover content of the pasture.</param>
        protected virtual MonthDataDouble CalculatePastureYield(PastureTypeEnum pastureType,
            MonthDataDouble transpirationLoss, MonthDataDouble soilMoisture, 
            MonthDataDouble inorganicNitrogen, double cloverContent)
        {
            MonthDataDouble pastureYear = new MonthDataDouble();
            double factorA = 0;
            double factorB = 0;
            double factor2 = 0;
            double factor3 = 0;
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                factorA = Climate.GetFTemp(Climate.MonthlyTemperature[month]);
                factorB = transpirationLoss[month] / Climate.MonthlyPET[month] * 0.5 + 0.5 *
                    (soilMoisture[month] - _soilWater.WiltingPoint) / (_soilWater.FieldCapacity - _soilWater.WiltingPoint);

                if (pastureType == PastureTypeEnum.Lucerne)
                    pastureYear[month] = 1.9 * Math.Min(1.2, Math.Max(0, factorA - 0.7) * factorB); // T DM / ha
                else if (pastureType == PastureTypeEnum.SummerC4paspalumpastures)
                    pastureYear[month] = 1.2 * Math.Min(1.4, Math.Max(0, factorA - 0.2) * factorB);
                else
                {
                    factor2 = 1.9 * Math.Min(1.2, Math.Max(0, factorA - 0.7) * factorB);
                    factor3 = 1.2 * Math.Min(1.4, Math.Max(0, factorA - 0.2) * factorB);
                    pastureYear[month] = factor2 * cloverContent + factor3 * (1-cloverContent);
                }
                pastureYear[month] *= 1000; // return kg/ha

                if (inorganicNitrogen[month] > 0)
                {
                    factorA = (Climate.MonthlyTemperature[month] - 2) / 20;
                    pastureYear[month] += inorganicNitrogen[month] * 15 * factorA * factorB;
                }
            }
            return pastureYear;
        }

        /// <summary>
        /// Monthly inorganic N is fertiliser N plus base-year organic-fertiliser inorganic N plus
        /// effluent inorganic N plus the N carried by that month's irrigation. It then uses the
        /// water balance's soil moisture for yield.
        /// </summary>
        protected virtual MonthDataDouble CalculatePastureYield(PastureTypeEnum pastureType, MonthDataDouble transpirationLoss, double cloverContent)
        {
            CompositeNutrient nutrients = IrrigationManager.NutrientConcentrations;

            MonthDataDouble inorganicNitrogen = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                NutrientProductTypeNutrientAnalysisNAnalysis nitrogen = FertiliserManager.AnalysisOfNitrogen.Get(month);
                double fertliserN = nitrogen.Sum();
                inorganicNitrogen[month] = fertliserN + _otherInOrganicN.Base[month] + _effluent.InOrganicN[month] +
                    IrrigationManagement.GetConcentration(_monthlyIrrigation[month], nutrients[NutrientEnum.N].Value);
            }
            return CalculatePastureYield(pastureType, transpirationLoss, _soilMoisture, inorganicNitrogen, cloverContent);
        }

        /// <summary>
        /// Calculates the monthly pasture proportion.
        /// </summary>
        protected virtual void CalculateMonthlyPastureProportion(MonthDataDouble pastureProportion, MonthDataDouble transpirationLoss, double cloverContent)
        {
            MonthDataDouble pastureYear = this.CalculatePastureYield(this.TypeOfPastureApplied, transpirationLoss, cloverContent);
            double totalpastureyield = pastureYear.Sum();
            if (totalpastureyield > 0)
               foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    pastureProportion[month] = pastureYear[month] / totalpastureyield;
        }

        /// <summary>
        /// Annual inorganic N is fertiliser N less its volatilisation plus irrigation N,
        /// organic-fertiliser inorganic N and effluent inorganic N. Monthly PET is used as the
        /// evapotranspiration divisor. The annual fixation is written to the budget and the months
        /// are returned.
        /// </summary>
        protected virtual MonthDataDouble CalculateNitrogenFixation(double yield, double cloverContent, MonthDataDouble waterTranspirationLoss)
        {
            double total = 0;
            double annualInorganicOther, annualInorganicN = 0;

            annualInorganicOther = (_otherInOrganicN.Base.Sum() + _effluent.InOrganicN.Sum());
            annualInorganicN = Budget.FertiliserNutrients[NutrientEnum.N].Value - Budget.FertiliserNVolatisation.Sum() + Budget.IrrigationIn[NutrientEnum.N].Value + annualInorganicOther;

            MonthDataDouble fixa = GetPastureMonthlyNitrogenFixation(this.Climate.MonthlyTemperature, waterTranspirationLoss, this.Climate.MonthlyPET, cloverContent, yield, annualInorganicN);
            total = fixa.Sum();
            this.Budget.NitrogenFixation[NutrientEnum.N].Value = total;
            return fixa;
        }
        #endregion

        #region Other
        /// <summary>
        /// Lucerne and other pastures report the same three water values under different labels.
        /// </summary>
        protected virtual void CreatePastureOtherValues(BlockOtherValuesReportType report)
        {

            if (this.Block.GetPastureType() == PastureTypeEnum.Lucerne)
            {
                report.AddValue("FieldCapacityLucerne", "Field capacity (mm to 150cm)", _soilWater.FieldCapacity.Round().ToString("0"));
                report.AddValue("WiltingPointLucerne", "Wilting point (mm to 150 cm)", _soilWater.WiltingPoint.Round().ToString("0"));
                report.AddValue("AWCLucerne", "AWC (mm to 150 cm)", (_soilWater.FieldCapacity - _soilWater.WiltingPoint).Round().ToString("0"));
            }
            else
            {
                report.AddValue("FieldCapacityNonLucerne", "Field capacity (mm to 60cm)", _soilWater.FieldCapacity.Round().ToString("0"));
                report.AddValue("WiltingPointNonLucerne", "Wilting point (mm to 60 cm)", _soilWater.WiltingPoint.Round().ToString("0"));
                report.AddValue("AWCNonLucerne", "AWC (mm to 60 cm)", (_soilWater.FieldCapacity - _soilWater.WiltingPoint).Round().ToString("0"));
            }
        }
		#endregion
					    
       #region Charting

        public NPoolsReportType NPoolsReport {get;protected set;}
        public ChangeInNPoolsReportType ChangeInNPoolsReport {get;protected set;}

        /// <summary>
        /// Creates fresh chart reports, replacing earlier ones, with ten change series and one pool
        /// series for each year from the base year up to years − 1.
        /// </summary>
        protected virtual void SetUpLineCharts(int years)
        {
            ChangeInNPoolsReport = new ChangeInNPoolsReportType { Title = "Change in N pools", YAxisTitle = "kg N / ha / month" };
            NPoolsReport = new NPoolsReportType { Title = "N pools", YAxisTitle = "kg N / ha at end of month" };

            for (int year = YearData.BASE_YEAR; year < years; year++)
            {
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Fertiliser", "Fertiliser and organic", year) { LineColor = System.Drawing.Color.DarkRed });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Irrigation", "Irrigation", year) { LineColor = System.Drawing.Color.Green});
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("SoilOrganicMatter", "OM mineralisation", year) { LineColor = System.Drawing.Color.Aqua });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Residue", "Residue", year) { LineColor = System.Drawing.Color.BlueViolet });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Uptake", "Plant uptake", year) { LineColor = System.Drawing.Color.Crimson });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Volatilisation", "Volatilisation", year) { LineColor = System.Drawing.Color.DarkGoldenrod });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Denitrification", "Denitrification", year) { LineColor = System.Drawing.Color.OrangeRed });

                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Leaching", "Leaching", year) { LineColor = System.Drawing.Color.DimGray });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Deficit", "Deficit", year) { LineColor = System.Drawing.Color.Yellow });
                ChangeInNPoolsReport.AddSeries(new LineChartSeriesReportType("Atmosphere", "Atmospheric", year) { LineColor = System.Drawing.Color.MediumBlue });

                NPoolsReport.AddSeries(new LineChartSeriesReportType("SoilMineralN", "Soil mineral N", year) { LineColor = System.Drawing.Color.Olive });
            }
        }

        /// <summary>
        /// SetUpLineCharts must run first or null reports are added; each call adds both reports
        /// again.
        /// </summary>
        protected void AddLineChartReports()
        {
            this.Block.ListOfReports.Add(this.NPoolsReport);
            this.Block.ListOfReports.Add(this.ChangeInNPoolsReport);
        }
        #endregion

        #region Supplements
        /// <summary>
        /// Gets or sets the dry matter exported.
        /// </summary>
        /// <value>The dry matter exported.</value>
        public double DryMatterExported { get; set; }

        /// <summary>
        /// Gets or sets the dry matter stored.
        /// </summary>
        /// <value>The dry matter stored.</value>
        public double DryMatterToStorage { get; set; }

        public SupplementsRemoved SupplementRemoval
        {
            get
            {
                // Created with an empty harvest rule list until replaced through the setter.
                if (_supplementsRemoved == null)
                    _supplementsRemoved = new SupplementsRemoved(FarmManager, new List<HarvestSupplementRuleType>());
                return _supplementsRemoved;
            }
            set
            {
                _supplementsRemoved = value;
            }
        }
		#endregion

       #region Nutrients
        /// <summary>
        /// Rainfall is area-weighted over pastoral and cut-and-carry blocks, defaulting to 1200
        /// with no such area. Coast distance is weighted over those plus cropping and fodder
        /// blocks, defaulting to 25. coast is added onto, so callers must pass 0. For example, 10
        /// ha at 1000 mm and 30 ha at 1400 mm give 1300.
        /// </summary>
        protected void GetAtmosphericFactors(ref double coast, ref double rain)
        {
            double rainSum = 0;
            double areaSUm = 0;
            double sumBlocks = 0;
            foreach (BaseBlock block in FarmManager.Blocks)
            {
                
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral || block.TypeOfBlock == BlockTypeEnum.CutAndCarry)
                {
                    rainSum += block.Climate.MeanAnnualRainFall * block.Block.Area_ha;
                    areaSUm += block.Block.Area_ha;
                }
                    
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral || block.TypeOfBlock == BlockTypeEnum.CutAndCarry || block.TypeOfBlock == BlockTypeEnum.Cropping || block.TypeOfBlock == BlockTypeEnum.Fodder)
                {
                    coast = coast + block.DistanceFromCoast * block.Block.Area_ha;
                    sumBlocks += block.Block.Area_ha;
                }
            }
            rain = areaSUm > 0 ? rainSum / areaSUm : 1200;

            coast = sumBlocks > 0 ? coast / sumBlocks : 25;

        }

        /// <summary>
        /// Overwrites every nutrient in the composite with this block's own coast distance and
        /// rainfall result.
        /// </summary>
        protected virtual void CalculateRainNutrients(CompositeNutrient rainNutrients)
        {
            foreach (var item in rainNutrients)
                rainNutrients[item.Key].Value = this.CalculateRainNutrients(item.Key);
        }

        protected MonthDataDouble GetSnowFall(List<SnowFallType> snowFall)
        {
            return new MonthDataDouble();
        }

        protected virtual void CalculateRainNutrients(CompositeNutrient rainNutrients, double distanceFromCoast, double rain)
        {
            foreach (var item in rainNutrients)
                rainNutrients[item.Key].Value = this.CalculateRainNutrients(item.Key, distanceFromCoast, rain);
        }

        protected virtual double CalculateRainNutrients(NutrientEnum nutrient)
        {
            return this.CalculateRainNutrients(nutrient, this.DistanceFromCoast, this.Climate.MeanAnnualRainFall);
        }

        /// <summary>
        /// N is a fixed 2 and P is 0. K is half of S. Ca, Mg and Na decay exponentially with coast
        /// distance and scale with rain / 100. For example, Na at the coast with 1000 mm gives ≈
        /// 66.6, and at 50 km ≈ 14.1.
        /// </summary>
        protected virtual double CalculateRainNutrients(NutrientEnum nutrient, double distanceFromCoast, double rain)
        {
            switch (nutrient)
            {
                case NutrientEnum.N:
                    return 2;
                case NutrientEnum.P:
                    return 0;
                case NutrientEnum.K:
                    return 0.5 * CalculateSulphurRainNutrient(distanceFromCoast, rain);
                case NutrientEnum.S:
                    return CalculateSulphurRainNutrient(distanceFromCoast, rain);
                case NutrientEnum.Ca:
                    return 0.438 * Math.Exp(-0.0165 * distanceFromCoast) * rain / 100;
                case NutrientEnum.Mg:
                    return 1.0461 * Math.Exp(-0.0197 * distanceFromCoast) * rain / 100;
                case NutrientEnum.Na:
                    return 6.6551 * Math.Exp(-0.031 * distanceFromCoast) * rain / 100;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Rain above 2900 mm is treated as 2900. For example, 25 km and 1200 mm give exp(1.68) ≈
        /// 5.37.
        /// </summary>
        private double CalculateSulphurRainNutrient(double coast, double rain)
        {
            if (rain > 2900)
                rain = 2900;
            return Math.Exp(1.4 - (0.015 * coast) + (0.00069 * rain) - (0.00000012 * rain * rain));
        }

        #region Phosphorus Loss

        public virtual BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved)
        {
            // The base block always reports zero P removed through this out value.
            pRemoved = 0;
            double loss = Budget.PhosphorusFertiliserLoss + Budget.PhosphorusEffluentLoss + Budget.PhosphorusSoilLoss;
            return CreateBlockPhosphorusReport(loss, Budget.PhosphorusSoilLoss, Budget.PhosphorusFertiliserLoss, Budget.PhosphorusEffluentLoss, Budget.PhosphorusSoilMoleLoss, Budget.PhosphorusEffluentMoleLoss);
        }

        protected BlockPhosphorusReportType CreateBlockPhosphorusReport()
        {
            return CreateBlockPhosphorusReport(0);
        }

        protected BlockPhosphorusReportType CreateBlockPhosphorusReport(double loss)
        {
            return CreateBlockPhosphorusReport(loss, 0, 0, 0, 0, 0);
        }

        /// <summary>
        /// Finds or creates the P report. The soil and effluent ratings include mole drain losses,
        /// but the warning sum does not. The fertiliser warning is set when fertiliser loss exceeds
        /// 0.2 and either exceeds 1.5 or is over 10% of the sum; for example, 0.3 out of 2 triggers
        /// it. The flag is never cleared here.
        /// </summary>
        protected BlockPhosphorusReportType CreateBlockPhosphorusReport(double loss, double soilLoss, double fertilserLoss, double effluentLoss, double soilMoleLoss, double effluentMoleLoss)
        {
            BlockPhosphorusReportType report = this.Block.ListOfReports.SingleOrDefaultCast<BlockPhosphorusReportType>();
            if (report == null)
            {
                report = new BlockPhosphorusReportType() { BlockID = ID };
                this.Block.ListOfReports.Add(report);
            }
            report.TotalLost = loss * this.Area;
            report.LostToWater = loss;
            report.Soil = GetPhosphorusLossSoilRating(soilLoss + soilMoleLoss);
            report.Fertiliser = GetPhosphorusLossFertiliserRating(fertilserLoss);
            report.Effluent = GetPhosphorusLossEffluentRating(effluentLoss + effluentMoleLoss);
            double sum = soilLoss + fertilserLoss + effluentLoss;
            if (fertilserLoss > .2)
                if (fertilserLoss > 1.5 || fertilserLoss / sum > .1)
                    report.FlagFertiliserWarning = true;
            return report;
        }

        protected RunOffStatusEnum GetPhosphorusLossFertiliserRating(double pLoss)
        {
            return GetPhosphorusLossRating(pLoss, new double[]{0, 0.1, 0.25,0.5});
        }

        protected RunOffStatusEnum GetPhosphorusLossSoilRating(double pLoss)
        {
            return GetPhosphorusLossRating(pLoss, new double[]{0, 0.7, 1.4,3});
        }

        protected RunOffStatusEnum GetPhosphorusLossEffluentRating(double pLoss)
        {
            return GetPhosphorusLossRating(pLoss, new double[]{0.001, 0.1, 0.25,0.5});
        }

        /// <summary>
        /// Returns the rating for the first limit the loss is below, or for the first limit when
        /// the loss is exactly zero. Otherwise the loss is Extreme. With the fertiliser and soil
        /// limits starting at 0, any positive loss rates at least the second value; for example,
        /// fertiliser 0.2 gets the third.
        /// </summary>
        private RunOffStatusEnum GetPhosphorusLossRating(double pLoss, double[] lossLimits)
        {
            for (int j = 0; j < lossLimits.Count() ; j++)
                if (pLoss < lossLimits[j] || pLoss == 0)
                    return Utils.GetEnum<RunOffStatusEnum>(j + 1);
            return RunOffStatusEnum.Extreme;
        }
       #endregion

        /// <summary>
        /// P loss factors are computed first and fill the budget P losses. Animal and soil nutrient
        /// runoff is added only when water runoff exceeds 10. Effluent runoff is added to runoff
        /// and effluent leaching to drainage. P runoff is then replaced by the three P loss terms.
        /// </summary>
        protected virtual void ApplyNutrientRunOff()
        {
            EffluentLossArgs runoff = new EffluentLossArgs();
            EffluentLossArgs leachOut = new EffluentLossArgs();
            CalculatePhosphorusLossFactor(runoff, leachOut);
            CompositeNutrient newRunOffByFactor = new CompositeNutrient();
            if(WaterRunOff > 10 )
            {
              double slopeEffect = 1;
              switch (Topography)
              {
                case SlopeEnum.Rolling:
                  slopeEffect = 1.1;
                  break;
                case SlopeEnum.Easyhill:
                  slopeEffect = 1.25;
                  break;
                case SlopeEnum.Steephill:
                  slopeEffect = 1.4;
                  break;
              }
              double ratio = 0;
              foreach (EnterpriseOnBlock enterprise in EnterpriseManager)
                if (enterprise.Enterprise is DairyReplacementEnterprise || enterprise.Enterprise is DairyEnterprise || enterprise.Enterprise is BeefEnterprise)
                  ratio += enterprise.PercentageOfPastureConsumed;

              ratio /= 100;
              // Slope effect is blended by the share of pasture eaten by dairy, dairy replacement
              // and beef: 1 − r + slope × r. For example, steep hill 1.4 with r 0.5 gives 1.2.
              slopeEffect = 1 - ratio + slopeEffect * ratio;
              // Stock ratio is consumption × 10.5 / 6000 / 15, capped at 1; for example, 6000
              // consumed gives 0.7.
              newRunOffByFactor = CalculateNutrientRunOff(slopeEffect, Math.Min(PastureConsumed*10.5/6000/15,1 ));                
            }
            CompositeNutrient waterRunoffEffluent = EffluentSystem.CalculateEffluentRunOff(this, runoff);
            CompositeNutrient waterRunoffEffluentLeachingOut = EffluentSystem.CalculateEffluentRunOff(this, leachOut);
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                Budget.WaterRunOff[nutrient].Value = newRunOffByFactor[nutrient].Value + waterRunoffEffluent[nutrient].Value;
                Budget.Drainage[nutrient].Value += waterRunoffEffluentLeachingOut[nutrient].Value;
            }
            Budget.WaterRunOff[NutrientEnum.P].Value = Budget.PhosphorusSoilLoss + Budget.PhosphorusFertiliserLoss + Budget.PhosphorusEffluentLoss;
        }

        /// <summary>
        /// Each nutrient except H combines a stock term (base concentration × (1 + stock ratio) ×
        /// slope effect) and a soil term (soil concentration / 20). Both are × water runoff, then ×
        /// a topography factor. N's base concentration rises with fertiliser N plus half the
        /// organic and effluent liquid N, capped at 400; for example, 200 gives × 1.4. Deer add
        /// fixed manure and, with pace fence lines, 1.06 × the soil term.
        /// </summary>
        protected virtual CompositeNutrient CalculateNutrientRunOff(double slopeEffect, double stockRatio)
        {
            CompositeNutrient waterRunoff = CompositeNutrient.Create(0.00197, 0, 0.00947, 0.00338, 0.00476, 0.00275, 0.00079, 0);

            CompositeNutrient nutrientsRunOff = new CompositeNutrient();
            double factor = 1;

            switch (this.Topography)
            {
                case SlopeEnum.Flat:
                    factor = 0.7;
                    break;
                case SlopeEnum.Rolling:
                    factor = 0.6;
                    break;
                case SlopeEnum.Easyhill:
                    factor = 0.4;
                    break;
                case SlopeEnum.Steephill:
                    factor = 0.25;
                    break;
            }

            double sr = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (nutrient == NutrientEnum.H)
                    continue;
                sr = this.GetSoilData(new SoilDataEventArgs((SoilDataEnum)(RUNOFF_CONCENTRATION_SOIL_DATA + (int)nutrient), this.Soil, -1, 0, this.Soil.Description.TopSoilTexture == SoilTextureEnum.Organic_Soil_12));
                // The soil-data value is divided by 10 and by 2 before use.
                sr = sr / 10 / 2;
                double runoffConcentration = waterRunoff[nutrient].Value;
                if (nutrient == NutrientEnum.N)
                {
                    double organic = (this.Budget.FertiliserOrganicBudget.Other[NutrientEnum.N].Value + this.Budget.EffluentLiquid[NutrientEnum.N].Value + this.Budget.EffluentImportedLiquids[NutrientEnum.N].Value);
                    double f1 = this.Budget.FertiliserNutrients[NutrientEnum.N].Value + organic * 0.5;
                    if(f1 > 400)
                        f1 = 400;
                    runoffConcentration *= (0.002 * f1 + 1);
                }
                double stockRunOff = WaterRunOff * (runoffConcentration + runoffConcentration * stockRatio) * slopeEffect;
                double tempConcRunOff = WaterRunOff * sr;
                nutrientsRunOff[nutrient].Value = (stockRunOff + tempConcRunOff) * factor;

                if (HasDeer())
                {
                    double manureFromAnimals = 5;
                    bool hasFenceline = EnterpriseManager.OfType<DeerEnterpriseOnBlock>().Any(p => p.UnderlyingType.IsPaceFenceline);
                    double manureFromPLines = 0;
                    if (hasFenceline)
                        manureFromPLines = tempConcRunOff * 0.98 + tempConcRunOff * 4 * 0.02;
                    nutrientsRunOff[nutrient].Value += (manureFromPLines + manureFromAnimals) * factor;
                }
            }
            return nutrientsRunOff;
        }

      /// <summary>
      /// Builds monthly soluble P (super + DAP + other), rock P and border-dyke flags. It then gets
      /// high-risk months from rainfall, slope and monthly RunOff, so the water balance must run
      /// first. It sets soil and fertiliser P losses scaled by factors already in args, then has
      /// the effluent system fill liquid and solid effluent losses. Effluent loss is twice the args
      /// total.
      /// </summary>
      protected virtual void CalculatePhosphorusLossFactor(EffluentLossArgs args, EffluentLossArgs moleArgs)
      {
            MonthDataDouble pSuperConcentration = new MonthDataDouble();
            MonthDataDouble pRockConcentration = new MonthDataDouble(0);
            MonthData<bool> borderDykeApplied = new MonthData<bool>(false);
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            { 
               pSuperConcentration[month] = FertiliserManager.AnalysisOfPhosphorus.Get(month).P_Super_Conc + FertiliserManager.AnalysisOfPhosphorus.Get(month).P_DAP_Conc + FertiliserManager.AnalysisOfPhosphorus.Get(month).P_Other_Conc;
               pRockConcentration[month] = FertiliserManager.AnalysisOfPhosphorus.Get(month).P_Rock_Conc;
               borderDykeApplied[month] = IsBorderDykeApplied(month);

            }
            MonthData<bool> highRiskMonths = this.Region.GetPLossHighRiskMonths(this.Climate.MeanAnnualRainFall, this.Topography, this.RunOff);

            double soilPRetention = 0; // Percentage

            double fertiliserRunOff = 0; // Percentage
            double moleSoilLossOfP = 0;

            double slope = SlopeData.GetPLossFactor(Topography, 0);
            double proportionDrained = GetProportionOfDrainage();
            double runOffPropensity = this.Soil.CalculateRunOffPropensity(this, proportionDrained);

            Budget.PhosphorusSoilLoss = (args.WaterRunOffFactor * SoilModel.CalculatePhosphorusLoss(this, runOffPropensity, proportionDrained, slope, ref soilPRetention, ref fertiliserRunOff, ref moleSoilLossOfP));
            Budget.PhosphorusSoilMoleLoss = moleSoilLossOfP;
            Budget.PhosphorusFertiliserLoss = (args.FertiliserRunOfFactor * FertiliserModel.CalculatePhosphorusLoss(pSuperConcentration, pRockConcentration, borderDykeApplied, highRiskMonths, runOffPropensity, soilPRetention, slope, fertiliserRunOff));

            this.CalculatePhosphorusEffluentLoss(highRiskMonths, runOffPropensity, slope, proportionDrained, args, moleArgs);

            // The effluent system reports its solid and mole losses through these callbacks into
            // the two argument objects.
            Action<double, double> setLosses = delegate(double solid, double mole)
            {
                args.Solids = solid;
                moleArgs.Solids = mole;
            };

            this.EffluentSystem.CalculatePhosphorusLossSolids(highRiskMonths, runOffPropensity, slope, this.Soil, proportionDrained, this._effluent.SolidsOverMonth, setLosses);
            Action<double, double> setLossesImported = delegate(double solid, double mole)
            {
                args.SolidImports = solid;
                moleArgs.SolidImports = mole;
            };
            this.EffluentSystem.CalculatePhosphorusLossSolids(highRiskMonths, runOffPropensity, slope, this.Soil, proportionDrained, this._effluent.SolidsImportedOverMonth, setLossesImported);
            this.Budget.PhosphorusEffluentLoss = args.Sum() * 2;
            this.Budget.PhosphorusEffluentMoleLoss = moleArgs.Sum();
       }

        /// <summary>
        /// Base blocks have no deer, so CalculateNutrientRunOff adds no deer manure.
        /// </summary>
        protected virtual bool HasDeer()
        {
            return false;
        }

    
        /// <summary>
        /// Adds water and effluent runoff into runOff per nutrient, then replaces P with the
        /// supplied P loss rather than adding it.
        /// </summary>
        private void SumCalculatedWaterNutrientRunOff(CompositeNutrient runOff, CompositeNutrient waterRunOff, CompositeNutrient effluentRunOff, double pLoss)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                runOff[nutrient].Value += waterRunOff[nutrient].Value + effluentRunOff[nutrient].Value;
            runOff[NutrientEnum.P].Value = pLoss;
        }

        /// <summary>
        /// Creates a new comments report for every call; use the overload that takes a report to
        /// group several comments.
        /// </summary>
        protected void AddComment(string comment)
        {
            BlockCommentsReportType report = new BlockCommentsReportType(); 
            this.Block.ListOfReports.Add(report);
            this.AddComment(report, comment);
        }

        protected void AddComment(BlockCommentsReportType report, string comment)
        {
            report.Comments.Add(new CommentType() { Comment = comment });
        }
		#endregion

      #region Effluent Comments

      /// <summary>
      /// Adds a report only when entered irrigation exceeded the model's estimate, and returns it
      /// so callers can append more. Otherwise it returns null.
      /// </summary>
      protected virtual BlockCommentsReportType CreateAndAddIrrigationComments()
      {
          if (this.ReportExcessIrrigation)
          {
              BlockCommentsReportType blockComments = new BlockCommentsReportType();
              blockComments.Comments.Add(new CommentType()
              {
                  Comment =  "The model estimated irrigation based on maintaining a low soil water deficit was lower than entered irrigation.  The difference results in increased drainage."
              });
              this.Block.ListOfReports.Add(blockComments);
              return blockComments;
          }
          return null;
      }

      protected virtual void CreateAndAddNitrogenRootLossesComments(BlockCommentsReportType report, double drainageConcentration)
      {
          // Loss concentrations above 11.3 add the advisory text; at or below it nothing is added.
          if (drainageConcentration > 11.3)
          {
              StringBuilder comment = new StringBuilder();
              comment.Append("N losses from the root zone from this block exceed 11.3 ppm. ");
              comment.Append("This could contribute to high drinking water levels.  The drinking water standard is 11.3 ppm.  ");
              comment.Append("Note that the drinking water standard is not a environmental water quality standard, which is usually lower than the drinking water standard or a regulatory standard.");
              comment.Append("Consider mitigation options to reduce this loss");
              this.AddComment(report, comment.ToString());
          }
      }
      /// <summary>
      /// Lists fertilised nutrients whose inorganic pool rose by more than 20 in one comment, and
      /// those whose pool fell by more than 20 in another.
      /// </summary>
      protected virtual void CreateAndAddChangeInOrganicComments(BlockCommentsReportType report)
      {
          CreateAndAddChangeInOrganicComments(report, nutrient => this.Budget.InOrganicChanged[nutrient].Value > 20 && this.Budget.FertiliserNutrients[nutrient].Value > 0, "The change in inorganic soil pool indicates that fertiliser nutrients can be reduced for ");
          CreateAndAddChangeInOrganicComments(report, nutrient => this.Budget.InOrganicChanged[nutrient].Value < -20 && this.Budget.FertiliserNutrients[nutrient].Value > 0, "The change in inorganic soil pool indicates that additional fertiliser nutrients may be required to maintain production for ");
      }

      protected virtual void CreateAndAddChangeInSoilComments(BlockCommentsReportType report, CompositeNutrient nutrientChanges, double samplingDepth)
      {
          // H is zeroed on the clone so the soil test change ignores acidity and the caller's
          // composite keeps its H value.
          CompositeNutrient nuteChanges = nutrientChanges.Clone();
          nuteChanges[NutrientEnum.H].Value = 0;
          List<ChangeInSoilTest> list = this.Soil.GetChangeInSoilTests(samplingDepth, nuteChanges);
          string comment = string.Format("Estimated change in soil test values for samples taken to {0}cm:", samplingDepth);

          List<CommentType> commentTypes = new List<CommentType>();
          foreach (var test in list)
              if (!String.IsNullOrEmpty(test.Message))
                  commentTypes.Add(new CommentType() { Comment = test.Message });

          // The comment is added only when there are test results. SubComments keep only non-empty
          // messages, while Samples take every message.
          if (list.Any())
          {
              CommentChangeInSoilReportType blockComment = new CommentChangeInSoilReportType() { SamplingDepth = samplingDepth, Comment = comment, SubComments = commentTypes };
              report.Comments.Add(blockComment);
              foreach (var test in list)
                  blockComment.Samples.Add(test.Message);
          }
      }
      /// <summary>
      /// Builds a comma-separated list of matching nutrient names, trims the final ", " and
      /// prefixes the message; for example, "…for K, Mg". Nothing is added when no nutrient
      /// matches.
      /// </summary>
      private void CreateAndAddChangeInOrganicComments(BlockCommentsReportType report, Func<NutrientEnum, bool> inOrganicCondition, string message)
      {
          StringBuilder newComment = new StringBuilder();
          foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
              if (inOrganicCondition(nutrient))
                  newComment.Append(nutrient.ToString()).Append(", ");
          if (newComment.Length > 0)
          {
              newComment.Remove(newComment.Length - 2, 2);
              newComment.Insert(0, message);
              report.Comments.Add(new CommentType() { Comment = newComment.ToString() });
          }
      }

      /// <summary>
      /// Compares total effluent N (farm effluent deposited, imported effluent and imported dairy
      /// or piggery organic N) with the target rate, and adds a comment only when the total exceeds
      /// it. The opening sentence names which imports are present, and the last line appears only
      /// if fertiliser N is also applied.
      /// </summary>
      protected virtual void CreateAndAddEffluentNitrogenBlockComments(BlockCommentsReportType report)
      {
          double nRateEffluent = this.FarmManager.ReportingOptions.TargetNRateEffluent_kghaYr;

          double effluentImportedNitrogen = this.Budget.EffluentImportedLiquids[NutrientEnum.N].Value + this.Budget.EffluentImportedSolid[NutrientEnum.N].Value;
          double nitrogenImported = this.Budget.FertiliserOrganicBudget.GetImportedDairy(NutrientEnum.N) + this.Budget.FertiliserOrganicBudget.GetImportedPiggery(NutrientEnum.N);
          double nitrogenDeposited = this.Budget.EffluentLiquid[NutrientEnum.N].Value + this.Budget.EffluentSolid[NutrientEnum.N].Value;
          if (nitrogenDeposited + effluentImportedNitrogen + nitrogenImported > nRateEffluent)
          {
              string footer = string.Empty;
              StringBuilder newComment = new StringBuilder();
              if (effluentImportedNitrogen > 0 && nitrogenImported > 0)
                  newComment.Append(string.Format("You are already applying in excess of {0} kg N/ha/yr as effluent N, including effluent imported onto the farm or applied as fertiliser. ", nRateEffluent));
              else if (effluentImportedNitrogen > 0)
                  newComment.Append(string.Format("You are already applying in excess of {0} kg N/ha/yr as effluent N, including effluent imported onto the farm. ", nRateEffluent));
              else if (nitrogenImported > 0)
                  newComment.Append(string.Format("You are already applying in excess of {0} kg N/ha/yr as effluent N, including effluent applied as fertiliser. ", nRateEffluent));
              else
                  newComment.Append(string.Format("You are already applying in excess of {0} kg N/ha/yr as effluent N. ", nRateEffluent));
              newComment.Append(string.Format("{0}  Please check with the relevant council for actual target.  ", footer));
              newComment.Append("Consider increasing area for effluent application.  ");
              if (this.Budget.FertiliserNutrients[NutrientEnum.N].Value > 0)
                  newComment.Append("Also consider stopping N applications to the effluent block.");
              AddComment(report, newComment.ToString());
          }
      }
		
		#endregion

        /// <summary>
        /// Holds nutrient transfers to and from the block and the wintering pad. SaveUnTransfered
        /// must be called before ApplyPastureNutrientTransfer, which reads the snapshot.
        /// </summary>
        public sealed class BlockPastureNutrientTransfer
        {
            private BlockPastureNutrientTransfer _unTransfered;
            private double _area;
            public CompositeNutrient FromBlock = new CompositeNutrient();
            public CompositeNutrient ToBlock = new CompositeNutrient();
            public CompositeNutrient ToWinteringPad = new CompositeNutrient();
            public CompositeNutrient FromWinteringPad = new CompositeNutrient();

            public BlockPastureNutrientTransfer(double area)
            {
                _area = area;
            }

            /// <summary>
            /// Converts the saved totals into per-hectare values × adjustment. H has its sign
            /// flipped. For example, 500 N off a 20 ha block with adjustment 0.9 gives 22.5.
            /// </summary>
            public void ApplyPastureNutrientTransfer(NutrientEnum nutrient, double adjustment = 1)
            {
                double sign = 1;
                if (nutrient == NutrientEnum.H)
                    sign = -1;
                FromBlock[nutrient].Value = _unTransfered.FromBlock[nutrient].Value / (_area * sign) * adjustment;
                ToWinteringPad[nutrient].Value = _unTransfered.ToWinteringPad[nutrient].Value / (_area * sign) * adjustment;
                ToBlock[nutrient].Value = _unTransfered.ToBlock[nutrient].Value / (_area * sign) * adjustment;
                FromWinteringPad[nutrient].Value = _unTransfered.FromWinteringPad[nutrient].Value / (_area * sign) * adjustment;
            }

            /// <summary>
            /// Replaces all four buckets with new composites built from the source's.
            /// </summary>
            public void Copy(BlockPastureNutrientTransfer transfer)
            {
                FromBlock = new CompositeNutrient(transfer.FromBlock);
                ToBlock = new CompositeNutrient(transfer.ToBlock);
                ToWinteringPad = new CompositeNutrient(transfer.ToWinteringPad);
                FromWinteringPad = new CompositeNutrient(transfer.FromWinteringPad);
            }

            /// <summary>
            /// Snapshots the current totals; later Zero calls do not affect the snapshot.
            /// </summary>
            public void SaveUnTransfered()
            {
                _unTransfered = new BlockPastureNutrientTransfer(_area);
                _unTransfered.Copy(this);
            }

            /// <summary>
            /// Clears the four current buckets but keeps the saved snapshot.
            /// </summary>
            public void Zero()
            {
                FromBlock.Zero();
                ToBlock.Zero();
                ToWinteringPad.Zero();
                FromWinteringPad.Zero();
            }
        }
  }

  
}
