/*
 * Models an arable cropping block month by month across several crop years, and produces its
 * nutrient budget, water balance, greenhouse gas figures and reports. The constructor goes through
 * DelayedConstructor, which sets the net cropped area, soil and climate and builds a
 * CropManagement from the farm's crop rotation rules. PreCalculate must run before Calculate:
 * Initialise builds the land usage for each month, then soil tests, fertiliser and grazing
 * enterprises are set up. Calculate then runs the water balance, nutrient inputs, crop management,
 * the monthly nitrogen model and losses, scales the per-hectare budget to the block and finishes
 * with greenhouse gas figures and reports. The CropYearData fields filled by CalculateWaterRunOff
 * are the shared state that the nitrogen model, urine leaching and crop management read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.Geographic.NZ.Atmospheric;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Crop
{
    /// <summary>
    /// Crop block model. It also spreads grazing urine and dung onto pastoral blocks through
    /// DistributeUrineDung, the IBlockUrineDungDistribution member.
    /// </summary>
    class CropBlock : BaseBlock, IBlockUrineDungDistribution
    {
        /// <summary>
        /// Crop blocks report false. The property is virtual, so a derived block type can return
        /// its own value.
        /// </summary>
        public virtual bool InitialGrazingAlwaysAllowed
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Soil evaporation in mm per crop year and month. CalculateWaterRunOff rebuilds it on
        /// every run, and the pasture yield estimate and urine leaching read its Base year.
        /// </summary>
        private CropYearData _waterEvaporationLoss = new CropYearData();
        /// <summary>
        /// Crop transpiration in mm per crop year and month. CalculateWaterRunOff rebuilds it, and
        /// ApplyCropManagement passes it on to CropManager.ApplyCropManagement.
        /// </summary>
        private CropYearData _waterTranspirationLoss = new CropYearData();
        /// <summary>
        /// Fertiliser ammonia volatilisation for each year and month, written by
        /// ApplyNitrogenModel. Calculate sums its Base year for indirect emissions, and
        /// ApplyGreenHouseGasEnergy passes that Base year to the fertiliser N2O calculation.
        /// </summary>
        private CropYearData _fertiliserNitrogenVolitisation = new CropYearData();
        /// <summary>
        /// Running total of the monthly mineral N deficit over months of the assessment year. It is
        /// added to in ApplyNitrogenModel.
        /// </summary>
        private double _totalNitrogenStorage = 0.0;
        /// <summary>
        /// Animal product nutrients from AddAnimalProductOut, counted only for the assessment year.
        /// ApplyCropManagement resets it, and PrepareBudget adds a scaled copy of it to ProductOut.
        /// </summary>
        private CompositeNutrient _animalProduct = new CompositeNutrient();
        /// <summary>
        /// Annual pasture dry matter from CalculateDryMatterFromSupplementsProduced.
        /// ApplyNitrogenModel uses it for the fixation of grazed pasture months, and it stays 0
        /// until that method has run.
        /// </summary>
        private double _estimatedPastureYield = 0;

        /// <summary>
        /// Soil water (AWCD) per year and month. CalculateWaterRunOff first sums the daily values,
        /// then divides by the days in the month, so the stored value is a monthly mean.
        /// </summary>
        protected CropYearData _soilMoisture = new CropYearData();
        /// <summary>
        /// Irrigation in mm per year and month: the modelled daily amounts plus any top-up to the
        /// scheduled rate and outwash added after the daily loop.
        /// </summary>
        protected CropYearData _waterIrrigation = new CropYearData();
        /// <summary>
        /// Drainage in mm per year and month. It feeds the nitrogen leaching fraction and each
        /// month's share of potassium loss from urine.
        /// </summary>
        protected CropYearData _waterDrainage = new CropYearData();
        /// <summary>
        /// Residual nutrients removed, filled by AddResidualRemoved. ApplyCropManagement resets it,
        /// and ApplyResidualRemoved sums the assessment year into Budget.Residuals.
        /// </summary>
        protected YearDataNutrient _residualRemoved = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Crop product nutrients per year and month, filled by AddProductOut. Calculate sums the
        /// non-N nutrients and ApplyNitrogenModel sums N for the assessment year.
        /// </summary>
        protected YearDataNutrient _product = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Nutrients returned to soil by crop management through AddNutrientsToSoil.
        /// ApplyCropManagement recreates it before each run.
        /// </summary>
        protected YearDataNutrient _soilNutrients = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Urine N and K deposited on the block by grazing animals. Only the N and K slots are
        /// written, and only for the assessment year; ApplyNitrogenModel passes them to
        /// CalculateUrineLeaching.
        /// </summary>
        protected YearDataNutrient _animalUrine = new YearDataNutrient(CropYearData.CROP_YEARS);
        /// <summary>
        /// Root and stover residue left at the final month of the first data year.
        /// CalculateResidualDecompositionNitrogenModel accumulates it, and it is the start point of
        /// StoverChange.
        /// </summary>
        protected CompositeNutrient _startStoverNutrients = new CompositeNutrient();
        /// <summary>
        /// Root and stover residue left at the final month of the later years. It is the end point
        /// of StoverChange.
        /// </summary>
        protected CompositeNutrient _endStoverNutrients = new CompositeNutrient();
        /// <summary>
        /// Canopy cover factor per year and month, set by ApplyWaterBalance. It scales
        /// transpiration and evaporation in the daily water balance and is passed to the
        /// volatilisation calculation.
        /// </summary>
        protected CropYearData _kCover = new CropYearData();
        private GhGOnCropBlock _ghgEmissions = new GhGOnCropBlock();

        /// <summary>
        /// Residue N2O and methane added by AddCropGreenHouseResidue. Both are zeroed in
        /// ApplyCropManagement and then passed to the farm greenhouse gas model in
        /// ApplyGreenHouseGasResidue.
        /// </summary>
        private double _ghgResidueN20 = 0;
        private double _ghgMethane = 0;
        /// <summary>
        /// Cache for HasAnimalsEatingPasture: null means not yet worked out, 0 means no, 1 means
        /// yes.
        /// </summary>
        private int? _animalsEatingPasture = null;
        /// <summary>
        /// Source block definition. It is set only by DelayedConstructor, so it stays null for an
        /// object built with the analysis-only constructor until that method runs.
        /// </summary>
        private ArableCropBlockType _block = null;
        private CropFertiliserManagement _fertiliser = null;
        private CropManagement _cropManagement = null;
        private CropNutrientBudget _budget = null;

        /// <summary>
        /// True when more than 20 mm of irrigation was added as top-up. For example, an
        /// assessment-month rate of 100 mm with 10 mm outwash and 60 mm modelled gives a 30 mm
        /// top-up, so ExcessIrrigation is 30 and this returns true.
        /// </summary>
        public override bool ReportExcessIrrigation
        {
            get
            {
                return this.ExcessIrrigation > 20;
            }
        }

        public override bool HasAnimalsEatingPasture
        {
            get
            {
                // Worked out once and then cached, so later changes to the rotation rules are not
                // seen by this property.
                if (!_animalsEatingPasture.HasValue)
                {
                    _animalsEatingPasture = 0;
                    // Crop rotation rules for this block that fall in the assessment year.
                    var rules = (from record in FarmManager.Scenario.Management.ListOfOtherManagementRules
                                where record is CropRotationManagementRuleType
                                 select record as CropRotationManagementRuleType)
                                 .Where(p => p.BlockID == this.ID && p.YearIndex == CropManager.IndexOfAssessmentYear);

                    // Pre-crop pasture grazed by animals integrated with pastoral blocks counts as
                    // grazing, unless a matching rule lists crop months.
                    bool isInitialGrazed = this._block.PreCrop == PreCropManagementEnum.Pasture && this._block.CropPriorGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks;
                    foreach (CropRotationManagementRuleType record in rules)
                    {
                        foreach (var item in record.ListOfCropDetailMonths)
                        {
                            // Any crop detail month in a matching rule clears the pre-crop grazing
                            // case. From then on only crops grazed by farm animals can make the
                            // result true.
                            isInitialGrazed = false;
                            if (this._block.IsFarmAnimalGrazingPasture(item.Crop))
                            {
                                _animalsEatingPasture = 1;
                            }
                        }
                        // Stops at the first rule that had a grazed crop; later rules cannot
                        // change a result that is already 1.
                        if (_animalsEatingPasture.Value > 0)
                        {
                            break;
                        }
                    }
                    // Reaches here with 1 from the pre-crop case only when no matching rule had
                    // any crop detail months.
                    _animalsEatingPasture = isInitialGrazed ? 1 : _animalsEatingPasture;
                }
                return _animalsEatingPasture.Value > 0;
            }
        }

        public override BlockTypeEnum TypeOfBlock
        {
            get
            {
                return BlockTypeEnum.Cropping;
            }
        }

        public override BlockType Block
        {
            get
            {
                return _block;
            }
        }

        /// <summary>
        /// Crop blocks are always treated as flat. This sets the climate data built in
        /// DelayedConstructor and the Ksrf slope factor applied to ksat in CalculateWaterRunOff.
        /// </summary>
        public override SlopeEnum Topography
        {
            get
            {
                return SlopeEnum.Flat;
            }
        }

        /// <summary>
        /// Lazily creates a default CropFertiliserManagement. The setter casts, so assigning any
        /// other FertiliserManagement subtype throws InvalidCastException, while null passes the
        /// cast.
        /// </summary>
        public override FertiliserManagement FertiliserManager
        {
            get
            {
                if (_fertiliser == null)
                {
                    _fertiliser = new CropFertiliserManagement(this);
                }
                return _fertiliser;
            }
            set
            {
                _fertiliser = (CropFertiliserManagement)value;
            }
        }

        /// <summary>
        /// Lazily creates a CropManagement with no rotations. DelayedConstructor replaces it with
        /// one built from the rotation rules and the block's final month.
        /// </summary>
        public CropManagement CropManager
        {
            get
            {
                if (_cropManagement == null)
                {
                    _cropManagement = new CropManagement(this);
                }
                return _cropManagement;
            }
            set
            {
                _cropManagement = value;
            }
        }

        public override PastureTypeEnum TypeOfPastureApplied
        {
            get
            {
                return PastureTypeEnum.Ryegrasswhiteclover;
            }
        }

        /// <summary>
        /// Reset to 0 at the start of each ApplyCropManagement, before the crop manager runs.
        /// </summary>
        public double RegrassArea
        {
            get;
            set;
        }

        public double SeedWeightDefault
        {
            get;
            set;
        }

        public GhGOnCropBlock GhGEmissions
        {
            get
            {
                return _ghgEmissions;
            }
            set
            {
                _ghgEmissions = value;
            }
        }

        public override BlockNutrientBudget Budget
        {
            get
            {
                if (_budget == null)
                {
                    _budget = new CropNutrientBudget(this);
                }
                return _budget;
            }
        }

        /// <summary>
        /// Net cropped area accumulated by DelayedConstructor. GetEmbodiedIrrigation and
        /// GetEmbodiedEffluent use it instead of Area.
        /// </summary>
        public double AreaCropping
        {
            get;
            set;
        }

        /// <summary>
        /// Leaves the block definition, area, soil, climate and rotation-based CropManager unset.
        /// DelayedConstructor must be called before any member that reads them.
        /// </summary>
        public CropBlock(FarmManagement analysis)
            : base(analysis)
        {
        }

        public CropBlock(ArableCropBlockType block, FarmManagement analysis)
            : base(analysis)
        {
            DelayedConstructor(block);
        }

        /// <summary>
        /// Estimates how much pasture the block would grow and uses it to weight grazing
        /// enterprises, then reruns the water balance and crop management with real crop cover.
        /// Finally it spreads the crop manager's distributed supplement nutrients over the pastoral
        /// blocks.
        /// </summary>
        public void CalculateDryMatterFromSupplementsProduced()
        {
            // The pasture form of the water balance sets cover to 1 and root depth to 0.6 in every
            // month. This makes the transpiration and evaporation below behave like a full pasture
            // sward.
            ApplyWaterBalance(true);

            MonthDataDouble MEDemand = new MonthDataDouble();
            MonthDataDouble inOrganicNProduced = new MonthDataDouble();

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // For each base-year month, the demand series passed to CalculatePastureYield is
                // transpiration plus evaporation.
                MEDemand[month] = _waterTranspirationLoss.Base[month] + _waterEvaporationLoss.Base[month];
                // Inorganic N available in the month: fertiliser N, other inorganic N, and N
                // carried in by the base-year irrigation water at the block's N concentration.
                inOrganicNProduced[month] = this.FertiliserManager.AnalysisOfNitrogen.Get(month).Sum()
                                            + _otherInOrganicN.Base[month]
                                            + IrrigationManagement.GetConcentration(_waterIrrigation.Base[month],
                                            IrrigationManager.NutrientConcentrations[NutrientEnum.N].Value);
            }

            MonthDataDouble pastureYield = CalculatePastureYield(PastureTypeEnum.Ryegrasswhiteclover, MEDemand,
                _soilMoisture[CropYearData.BASE_YEAR], inOrganicNProduced, 0.15);
            // The annual yield is the sum of the monthly yields, so each month's share is its
            // yield divided by this total.
            this._estimatedPastureYield = pastureYield.Sum(p => p.Value);

            // Guards the monthly division in CalculatePastureProportions. With no yield, the
            // monthly pasture proportions are all left at zero.
            if (this._estimatedPastureYield > 0)
            {
                CalculatePastureProportions(pastureYield, this._estimatedPastureYield);
            }
            else
            {
                this._pastureProportionPerMonth = new MonthDataDouble();
            }

            // After the proportions are set, the water balance is run again without the pasture
            // flag. This restores crop cover and root depth before crop management and later
            // calculations read the water arrays.
            SetPastureGrazingProportions();
            ApplyWaterBalance();
            ApplyCropManagement();
            DistributeNutrientsOverPastoral();
        }

        /// <summary>
        /// Order matters here. Initialise builds the land usage that soil tests, fertiliser and
        /// enterprise setup read, and PreValidation runs last, throwing on the first land usage the
        /// crop manager rejects.
        /// </summary>
        public override void PreCalculate()
        {
            Initialise();
            CalculateSoilTests();
            CalculateSoilWaterCapacity();
            ApplyFertiliser();
            CreateAnimalsOnEntepriseManager();
            SetUpLineCharts(CropYearData.CROP_YEARS);
            PreValidation();
        }

        public override void Calculate()
        {
            // Soil tests are recalculated because fertiliser setup in PreCalculate may have
            // changed the land usage data they are averaged from.
            CalculateSoilTests();
            // The water balance must come before the nutrient steps, since irrigation totals,
            // drainage and soil moisture feed the irrigation nutrients, leaching and the nitrogen
            // model.
            ApplyWaterBalance();
            CalculateRainNutrients(this.Budget.RainNutrients);
            ApplyIrrigationIn();
            ApplyIrrigationOutWashed();
            ApplySlowReleaseIn();
            ApplyEffluentIn();
            // Crop management resets and refills product, residue and urine accumulators. It must
            // run before ApplyNitrogenModel, which reads uptake, product and urine from it.
            ApplyCropManagement();
            ApplyNitrogenModel();
            ApplyLeachOut(false, false);
            ApplyNutrientRunOff();
            // Mineralisation of P and S is derived from the N mineralisation that
            // ApplyNitrogenModel has just totalled, so this call must follow it.
            CalculateMineralisation();

            // Product, plant and stover changes for every nutrient except N, which
            // ApplyNitrogenModel has already set.
            foreach (NutrientEnum Key in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (Key == NutrientEnum.N)
                {
                    continue;
                }
                foreach (MonthEnum Month in MonthEnumEnumerator.GetValues())
                {
                    // Sums the assessment year's crop product for this nutrient across all twelve
                    // months.
                    Budget.ProductOut[Key].Value += _product[CropManager.IndexOfAssessmentYear][Month][Key].Value;
                }

                // Plant change is the assessment end plant nutrients minus the start, plus the
                // uptake at the final month of the first data year.
                Budget.PlantChange[Key].Value =
                    CropManager.AssessmentEndPlantNutrients[Key].Value - CropManager.AssessmentStartPlantNutrients[Key].Value +
                    CropManager.Uptake[CropManager.IndexOfFirstYearData][CropManager.LandManagement.FinalMonth][Key].Value;
                Budget.StoverChange[Key].Value = _endStoverNutrients[Key].Value - _startStoverNutrients[Key].Value;
                // For non-N nutrients the inorganic pool change is set to zero. For N it is built
                // at the final month inside ApplyNitrogenModel.
                Budget.InOrganicChanged[Key].Value = 0;
            }
            ApplyResidualRemoved();
            ApplyImmobilisation();

            // Totals assessment-year irrigation by method. Centre pivot or lateral mm are passed
            // as the centre-pivot figure, big gun or rotorainer mm as the rotorainer figure, and
            // the third figure is always 0.
            double dfc = 0;
            double ind = 0;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (!CropManager.IsCurrentAssessmentYear(land.Year)) continue;
                if (land.CropDetail.IrrigationMethod == IrrigationMethodEnum.Centrepivotlateral)
                {
                    ind += _waterIrrigation[land.Year][land.Month];
                }
                else if (land.CropDetail.IrrigationMethod == IrrigationMethodEnum.Biggunrotorainer)
                {
                    dfc += _waterIrrigation[land.Year][land.Month];
                }
            }
            ApplyGreenHouseGasEnergy(ind, dfc, 0);
            // PrepareBudget turns per-hectare values into totals for the cropped area and then
            // into per hectare of the whole block. The balance and finalisation must follow it so
            // they see those units.
            PrepareBudget(Block.Area_ha);
            ApplyBalanceOfNutrients();
            FinaliseBudget();

            // Scales the base-year fertiliser volatilisation from the cropped area to the whole
            // block. For example, 20 kg N/ha over a 90 ha cropped area on a 100 ha block gives 18.
            double totVolatisation = _fertiliserNitrogenVolitisation.Base.Sum() * this.Area / this.Block.Area_ha;
            GreenhouseEmissionsIndirect(Budget.Drainage[NutrientEnum.N].Value, totVolatisation);
            ApplyGreenhouseGasCropSpay();
            ApplyGreenHouseGasEnergyFuelUsage();
            ApplyGreenHouseGasCropSource();
            ApplyGreenHouseGasResidue();
            // Organic greenhouse gas uses the base year and the month after the final month, and
            // applies only when the soil carbon test passes and that month is grazed pasture.
            ApplyGreenHouseGasOrganic(CropYearData.BASE_YEAR, MonthEnumEnumerator.Next(CropManager.LandManagement.FinalMonth));

            AddCommentsReports();
            AddOtherValuesReport();
            AddLineChartReports();
            // From here on, Area is the full block area rather than the net cropped area that the
            // steps above used.
            SetAreaUsedAfterCalculation(Block.Area_ha);
        }

        /// <summary>
        /// Adds one irrigation entry for each month of land usage that has an irrigation method or
        /// a positive irrigation depth, keyed by that usage's crop year and the crop detail's
        /// month.
        /// </summary>
        public override IrrigationManagement CreateIrrigationManagement()
        {
            IrrigationManagement irrigation = CreateIrrigationManagement(_block.IrrNutConcs);
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (land.CropDetail.IrrigationMethod != IrrigationMethodEnum.None || land.CropDetail.Irrigation_mm > 0)
                {
                    var bid = new BlockIrrigationMonthType { Amount_mm = land.CropDetail.Irrigation_mm, IrrigationMethod = land.CropDetail.IrrigationMethod, Month = land.CropDetail.Month };
                    irrigation.AddIrrigation(land.Year, land.CropDetail.Month, new BlockIrrigationData(bid));
                }
            }
            return irrigation;
        }

        /// <summary>
        /// Collects every fertiliser application rule for this block and replaces the lazily
        /// created manager with one built from those rules.
        /// </summary>
        public override void CreateFertiliserManagement()
        {
            var management = (from record in FarmManager.Policies.ListOfFertiliserApplicationManagementRules
                              where record.BlockID == this.ID
                              select record).ToList();
            FertiliserManager = new CropFertiliserManagement(this, management);
        }

        /// <summary>
        /// Only crop application rules whose crop falls in the current assessment year reach the
        /// base assignment. Any other rule type, or a crop in another year, is ignored.
        /// </summary>
        public override void AssignFertiliserAppliedEffluentArea(FertiliserApplicationRuleType rule)
        {
            var r = rule as FertiliserCropApplicationRuleType;
            if (r != null && CropManager.IsCurrentAssessmentYear(CropManager.FindYearOfAssessment(r.CropID)))
            {
                base.AssignFertiliserAppliedEffluentArea(rule);
            }
        }

        /// <summary>
        /// Adds the product into that year and month and then zeroes the caller's object, so the
        /// same CompositeNutrient cannot be counted twice.
        /// </summary>
        public void AddProductOut(CropLandUsage land, CompositeNutrient nutrient)
        {
            _product[land.Year][land.Month].PlusEquals(nutrient);
            nutrient.Zero();
        }

        /// <summary>
        /// Product from other crop years is dropped, so only the assessment year reaches the
        /// budget.
        /// </summary>
        public void AddAnimalProductOut(int year, CompositeNutrient nutrient)
        {
            if (CropManager.IsCurrentAssessmentYear(year))
            {
                _animalProduct.PlusEquals(nutrient);
            }
        }

        public void AddNutrientsToSoil(CropLandUsage land, CompositeNutrient nutrients)
        {
            _soilNutrients[land.Year][land.Month].PlusEquals(nutrients);
        }

        /// <summary>
        /// Only N and K are kept, and only for the assessment year; calls for other years do
        /// nothing.
        /// </summary>
        public void AddEnterpriseUrine(int year, MonthEnum month, double nitrogen, double potassium)
        {
            if (CropManager.IsCurrentAssessmentYear(year))
            {
                _animalUrine[year][month][NutrientEnum.N].Value += nitrogen;
                _animalUrine[year][month][NutrientEnum.K].Value += potassium;
            }
        }

        /// <summary>
        /// Splits grazed dry matter, energy and nutrients among enterprises by their percentage of
        /// pasture consumed. For example, 800 kg DM with 25% gives 200 kg to that enterprise.
        /// </summary>
        public void AddFarmAnimals(CropLandUsage land, double dryMatter, double metabolicEnergy, List<EnterpriseOnBlock> animals, CompositeNutrient animalNutrients)
        {
            if (CropManager.IsCurrentAssessmentYear(land.Year))
            {
                foreach (var p in animals)
                {
                    p.Enterprise.SupplementConsumed.CropGrazedInSitu[land.Month].DryMatter += (dryMatter * (p.PercentageOfPastureConsumed / 100));
                    p.Enterprise.SupplementConsumed.CropGrazedInSitu[land.Month].MetabolizableEnergy += (metabolicEnergy * (p.PercentageOfPastureConsumed / 100));
                    foreach (NutrientEnum key in System.Enum.GetValues(typeof(NutrientEnum)))
                    {
                        p.Enterprise.SupplementConsumed.CropGrazedInSitu[land.Month].Nutrients[key].Value += (animalNutrients[key].Value * (p.PercentageOfPastureConsumed / 100));
                    }
                    // Ensures a movement record exists for the animal's block and enterprise. The
                    // month's crop dry matter is assigned rather than added, so a later call for
                    // the same month replaces it.
                    var enterprise = this.EnterpriseMovement.GetAndAddIfEmpty(p.Block, p.Enterprise);
                    enterprise.CropDryMatterConsumed[land.Month] = (dryMatter * (p.PercentageOfPastureConsumed / 100));
                }
            }
        }

        public void AddResidualRemoved(CropLandUsage land, CompositeNutrient residualRemoved)
        {
            _residualRemoved[land.Year][land.Month].PlusEquals(residualRemoved);
        }

        public void AddCropGreenHouseResidue(double n20, double methane)
        {
            _ghgResidueN20 += n20;
            _ghgMethane += methane;
        }

        /// <summary>
        /// Chooses which enterprises graze a land month and their shares. Defined months use the
        /// sown crop's or the defoliation settings, and the prior-usage month uses the pre-crop
        /// grazing settings.
        /// </summary>
        public EnterpriseOnBlockManagement GetPercentageOfStockUnits(CropLandUsage land)
        {
            EnterpriseOnBlockManagement result = new EnterpriseOnBlockManagement();
            if (!land.IsDefinedForPriorUsage)
            {
                AnimalGrazingType animalGrazingPasture = null;
                if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                {
                    animalGrazingPasture = land.CropDetail.Crop.AnimalGrazingPasture;
                }
                else
                {
                    animalGrazingPasture = land.CropDetail.CropDefoliationGrazing;
                }
                // A standalone generalised animal type creates a new sheep or beef enterprise at
                // 100%. Any other animal type under this source leaves the result empty.
                if (animalGrazingPasture.AnimalSource == AnimalSourceEnum.Standalonegeneralisedanimaltype)
                {
                    if (animalGrazingPasture.AnimalType == AnimalTypesEnum.Sheepandordeer)
                    {
                        result.Add(new SheepEnterpriseOnBlock() { Block = this, Enterprise = new SheepEnterprise(), PercentageOfPastureConsumed = 100 });
                    }
                    else if (animalGrazingPasture.AnimalType == AnimalTypesEnum.Femalecattle || animalGrazingPasture.AnimalType == AnimalTypesEnum.Malecattle)
                    {
                        result.Add(new BeefEnterpriseOnBlock() { Block = this, Enterprise = new BeefEnterprise(), PercentageOfPastureConsumed = 100 });
                    }
                }
                else
                {
                    // For integrated grazing, the listed enterprises are created and
                    // GetPercentageOfStockUnitsOnFarm fills in shares when they total zero.
                    result = CreateAnimalsOnBlock(animalGrazingPasture.ListOfCropGrazedByEnterprises);
                    GetPercentageOfStockUnitsOnFarm(land.Month, result);
                }
            }
            else
            {
                // The prior usage month takes shares at the final month of the land management.
                result = CreateAnimalsOnBlockPriorGrazing();
                GetPercentageOfStockUnitsOnFarm(CropManager.LandManagement.FinalMonth, result);
            }

            return result;
        }

        /// <summary>
        /// True only when the assessment-year month is grazed by farm animals and the enterprise is
        /// listed among those grazing it.
        /// </summary>
        public override bool IsGrazingOnMonth(int enterpriseId, MonthEnum month)
        {
            var land = CropManager.LandManagement.Get(CropManager.IndexOfAssessmentYear, month);
            return land.IsFarmAnimalGrazed
                && CropManager.IsCurrentAssessmentYear(land.Year)
                && IsAnimalGrazingPasture(land, enterpriseId);
        }

        public virtual bool IsFarmAnimalsPriorGrazingPasture(CropLandUsage land)
        {
            // Prior land counts as farm-animal grazed only when it was grazed pasture integrated
            // with pastoral blocks.
            return land.CropUsed == CropSeqNumEnum.Grazedpasture && ((ArableCropBlockType)this.Block).CropPriorGrazing.AnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks;
        }

        public virtual bool IsFarmAnimalGrazingPasture(CropLandUsage land)
        {
            if (land.IsDefinedForPriorUsage)
            {
                return IsFarmAnimalsPriorGrazingPasture(land);
            }

            return this._block.IsFarmAnimalGrazingPasture(land.CropDetail.Crop);
        }

        public virtual bool IsAnimalGrazingPasture(CropLandUsage land)
        {
            // Any defined animal source on the crop counts as grazing, whether integrated or
            // standalone.
            return land.CropDetail.Crop.AnimalGrazingPasture.AnimalSource != AnimalSourceEnum.Undefined;
        }

        public override bool IsEntepriseOnBlockOnMonth(int enterpriseId, MonthEnum month)
        {
            return _block.IsAnimalOnBlockThisMonth(FarmManager.Scenario, month, enterpriseId);
        }

        /// <summary>
        /// Caps drainage classes that come after Well in the enum order at Well. Classes up to Well
        /// are returned unchanged.
        /// </summary>
        public override DrainageClassEnum GetCurrentProfileDrainageClass()
        {
            DrainageClassEnum profileClass = base.GetCurrentProfileDrainageClass();

            if (profileClass > DrainageClassEnum.Well)
            {
                return DrainageClassEnum.Well;
            }
            else
            {
                return profileClass;
            }
        }

        public override CompositeNutrient GetDefaultSoilTestNutrients(bool hasDairy)
        {
            if (hasDairy)
            {
                return SoilModel.GetSoilTestForDairy(Soil.Description.SoilGroup);
            }
            else
            {
                return SoilModel.GetSoilTestForNonDairy(Soil.Description.SoilGroup);
            }
        }

        public override double GetBlockElectricity(double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
        {
            // Adds the crop electricity from GetBlockC02Electricity to the base irrigation
            // electricity.
            return this.GetBlockC02Electricity() + base.GetBlockElectricity(mmIrrigationCentre, mmIrrigationRotorainer, mmIrrigationKline);
        }

        public override ParametersSectionItemReportType CreateParameterReport()
        {
            return new CropParameterReport(FarmManager, this).CreateReport(String.Empty);
        }

        /// <summary>
        /// For assessment-year months with crop grazing hours, moves the share of urine and dung
        /// dropped while animals are off the crop onto pastoral blocks. For example, 6 hours on the
        /// crop keeps 6/24 = 25% here and moves 75%.
        /// </summary>
        public virtual void DistributeUrineDung()
        {
            var assesmentLand = (from land in CropManager.LandManagement
                                 where CropManager.IsCurrentAssessmentYear(land.Year)
                                 select land);

            var blocks = FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral);

            foreach (CropLandUsage land in assesmentLand)
            {
                if (land.CropDetail.CropDefoliationGrazing.HoursCropGrazed > 0)
                {
                    foreach (BlockEnterprise enterprise in this.EnterpriseMovement)
                    {
                        // Only enterprises with an energy requirement in that month are moved.
                        if (enterprise.Enterprise.MEIntake.Requirements[land.Month] > 0)
                        {
                            double totalIn = 0.0;
                            // A value keyed by block ID for every farm block. Pastoral blocks
                            // where this enterprise is present are overwritten with its urine N
                            // deposited times block area, and these become the weights.
                            var enterpriseGrazingValues = FarmManager.Blocks.ToKeyValuePair();
                            foreach (var block in blocks)
                            {
                                var blockEnterprises = block.EnterpriseMovement;
                                // SingleOrDefault throws InvalidOperationException if a block
                                // holds two records for the same enterprise.
                                var be = blockEnterprises.SingleOrDefault(p => p.Enterprise.Id == enterprise.Enterprise.Id);
                                if (be != null)
                                {
                                    enterpriseGrazingValues[block.ID] = be.UrineDeposited[land.Month][NutrientEnum.N].Value * block.Area;
                                }
                            }
                            totalIn += enterpriseGrazingValues.Sum(p => p.Value);

                            // With no weight on any pastoral block, nothing is moved and this
                            // block keeps all urine and dung.
                            if (totalIn > 0)
                            {
                                foreach (BaseBlock block in FarmManager.Blocks)
                                {
                                    // Normalises the weights. For example, 300 and 100 become 0.75
                                    // and 0.25.
                                    enterpriseGrazingValues[block.ID] = enterpriseGrazingValues[block.ID] / totalIn;
                                }

                                double urineTotalN = 0.0;
                                double dungTotalN = 0.0;

                                foreach (NutrientEnum n in System.Enum.GetValues(typeof(NutrientEnum)))
                                {
                                    var urineDeposited = enterprise.UrineDeposited[land.Month][n];
                                    var dungDeposited = enterprise.DungDeposited[land.Month][n];
                                    // Takes the off-crop share out of this block's urine and dung
                                    // for each nutrient, then hands it to the pastoral blocks by
                                    // weight.
                                    urineTotalN = urineDeposited.Value * (1 - (land.CropDetail.CropDefoliationGrazing.HoursCropGrazed / 24));
                                    dungTotalN = dungDeposited.Value * (1 - (land.CropDetail.CropDefoliationGrazing.HoursCropGrazed / 24));
                                    urineDeposited.Value -= urineTotalN;
                                    dungDeposited.Value -= dungTotalN;
                                    foreach (BaseBlock block in blocks)
                                    {
                                        var blockEnterprises = block.EnterpriseMovement;
                                        var be = blockEnterprises.SingleOrDefault(p => p.Enterprise.Id == enterprise.Enterprise.Id);
                                        if (be != null)
                                        {
                                            be.UrineDeposited[land.Month][n].Value += urineTotalN * enterpriseGrazingValues[block.ID];
                                            be.DungDeposited[land.Month][n].Value += dungTotalN * enterpriseGrazingValues[block.ID];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After the base defaults, diesel for each greenhouse gas source is increased by Area ×
        /// DieselUsage × that source's share.
        /// </summary>
        public override void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            base.FuelDefaultUpdate(dieselDefault, petrolDefault);
            foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                dieselDefault[item] += Area * GreenhouseGasEmissions.DieselUsage * GreenhouseGasEmissions.Source[item];
            }
        }

        public override EmbodiedCapital GetEmbodiedIrrigation()
        {
            return GetEmbodiedIrrigation(AreaCropping);
        }

        public override EmbodiedCapital GetEmbodiedEffluent()
        {
            return GetEmbodiedEffluent(AreaCropping);
        }

        protected virtual double GetBlockC02Electricity()
        {
            // Crop electricity CO2 is a per-hectare factor times Area.
            return FarmManager.GreenHouseGasEmissionFactors.CO2CropDefaultElectricity * Area;
        }

        protected bool IsAnimalGrazingPasture(CropLandUsage land, int enterpriseId)
        {
            // Matches by enterprise ID against the enterprises recorded as grazing this land
            // month.
            return land.EnterprisesGrazing.Exists(p => p.Enterprise.Id == enterpriseId);
        }

        /// <summary>
        /// Weights each grazing enterprise by how much of the annual pasture yield grows in the
        /// months it grazes, then rescales all shares to 100.
        /// </summary>
        protected virtual void CalculatePastureProportions(MonthDataDouble pastureYield, double estimatedPastureYield)
        {
            // All shares start from zero so previous runs do not carry over.
            this.EnterpriseManager.ForEach(p => p.PercentageOfPastureConsumed = 0);
            EnterpriseOnBlockManagement enterprisesOnBlock = null;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                MonthEnum month = land.Month;
                if (land.IsCropGrazed())
                {
                    if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                    {
                        // Only sown months refresh the enterprise list, so later grazed months
                        // reuse the list from the most recent sown month.
                        enterprisesOnBlock = CreateEnterpriseGrazingOnBlock(land);
                    }

                    if (CropManager.IsCurrentAssessmentYear(land.Year) && enterprisesOnBlock != null && enterprisesOnBlock.IsNotEmpty())
                    {
                        // A month's proportion is its yield over the annual yield. For example,
                        // 300 of 3000 kg gives 0.1, so an enterprise listed at 60% gains 6.
                        _pastureProportionPerMonth[month] = pastureYield[month] / estimatedPastureYield;
                        
                        // Grazing occurring: associate animals with the pasture
                        // being proportionally 
                        // to the pasture being eaten
                        ProportionGrazingOverPastureGrowth(enterprisesOnBlock, month, _pastureProportionPerMonth[month]);
                    }
                }
            }
            // Rescales the accumulated shares so they add up to 100.
            ProportionGrazingOverPastureGrowth();
        }

        /// <summary>
        /// Adds each listed enterprise's share times the month's pasture proportion onto the
        /// matching enterprise in EnterpriseManager.
        /// </summary>
        protected virtual void ProportionGrazingOverPastureGrowth(EnterpriseOnBlockManagement enterprisesOnBlock, MonthEnum month, double pastureProportion)
        {
            foreach (var onBlockThisMonth in enterprisesOnBlock)
            {
                var e = this.EnterpriseManager.SingleOrDefault(p => p.Enterprise.Id == onBlockThisMonth.Enterprise.Id);
                if (e != null)
                {
                    e.PercentageOfPastureConsumed += onBlockThisMonth.PercentageOfPastureConsumed * pastureProportion;
                }
                else
                {
                    // Throws if a grazing enterprise is not among those created for the block,
                    // since it would have nowhere to record its share.
                    throw new TalbeVioInvalidDataException(String.Format(
                        "A {2} enterprise has been specified as grazing on {0} for block {1} however no enterprises associated with the block have been created",
                        month, this.Name, onBlockThisMonth.Enterprise));
                }
            }
        }

        protected virtual void ProportionGrazingOverPastureGrowth()
        {
            // Leaves all shares at zero when nothing grazed. Otherwise shares of 6 and 2, for
            // example, become 75 and 25.
            var total = this.EnterpriseManager.Sum(p => p.PercentageOfPastureConsumed);

            if (total > 0)
            {
                foreach (var item in this.EnterpriseManager)
                {
                    item.PercentageOfPastureConsumed = (item.PercentageOfPastureConsumed / total) * 100;
                }
            }
        }

        protected void DelayedConstructor(ArableCropBlockType block, SoilDrainage drainage = null)
        {
            _block = block;
            // Net cropped area excludes the other and headland percentages. For example, 100 ha
            // with 5% other and 3% headland gives 92 ha.
            this.Area = (((PhysicalStructureType)_block).Area_ha * (100 - _block.OtherAreaPercentage - _block.HeadlandAreaPercent) / 100);
            // Accumulates rather than assigns, so AreaCropping gains the area again if this method
            // runs more than once.
            this.AreaCropping += this.Area;
            this.Soil = new SoilData(_block.Soil, drainage);
            this.Region = FarmManager.Region;
            // Climate uses the farm region set just above and the fixed flat topography.
            this.Climate = new Geographic.ClimateData(_block.Climate, FarmManager.Region, DistanceFromCoast, this.Topography);

            List<CropRotationManagementRuleType> listOfRotations = (from record in FarmManager.Scenario.Management.ListOfOtherManagementRules
                                where record is CropRotationManagementRuleType
                                select record as CropRotationManagementRuleType).ToList();

            if (listOfRotations == null)
            {
                throw new TalbeVioInvalidDataException("A Crop block must have at least one Rotation policy");
            }

            // Replaces any lazily created crop manager with one built from all rotation rules and
            // the block's final month.
            CropManager = new CropManagement(this, listOfRotations, _block.FinalMonth);
        }

        /// <summary>
        /// Runs after PrepareBudget and the nutrient balance. It adds residuals, standing plant
        /// change and root or stover residue change to the report sections and attaches the report
        /// to the block.
        /// </summary>
        protected virtual void FinaliseBudget()
        {
            BlockNutrientBudgetReportType report = Budget.Finalise();

            NutrientBudgetReportHelper.PlusEquals(report.Report.NutrientsRemoved.SupplementsAndResidues.Residuals, this.Budget.Residuals,
                report.Report.NutrientsRemoved.SupplementsAndResidues.Total);
            NutrientBudgetReportHelper.PlusEquals(report.Report.ChangeInPools.PlantMaterial.Standing, this.Budget.PlantChange);
            NutrientBudgetReportHelper.PlusEquals(report.Report.ChangeInPools.PlantMaterial.RootStoverResiduals, this.Budget.StoverChange);
            this._block.ListOfReports.Add(report);
        }

        /// <summary>
        /// Budget values arrive per hectare of cropped land. Each is multiplied by Area to give a
        /// total for the cropped area, the non-cropped share is added, and the result is divided by
        /// the whole block area to give per hectare of the block.
        /// </summary>
        protected virtual void PrepareBudget(double totalBlockArea)
        {
            // The combined non-cropped percentage. For example, 5% other plus 3% headland gives 8.
            double otherAreaPercentage = _block.OtherAreaPercentage + _block.HeadlandAreaPercent;
            foreach (NutrientEnum n in System.Enum.GetValues(typeof(NutrientEnum)))
            {
                Budget.FertiliserNutrients[n].Value *= this.Area;
                Budget.FertiliserNutrientsLime[n].Value *= this.Area;
                Budget.FertiliserOrganicBudget.Other[n].Value *= this.Area;
                Budget.FertiliserOrganicBudget.Imported[n].Value *= this.Area;
                Budget.RainNutrients[n].Value *= this.Area;
                Budget.NitrogenFixation[n].Value *= this.Area;
                Budget.IrrigationIn[n].Value *= this.Area;
                Budget.IrrigationOutWashed[n].Value *= this.Area;
                Budget.SlowReleaseIn[n].Value *= this.Area;
                Budget.Residuals[n].Value *= this.Area;
                Budget.ProductOut[n].Value *= this.Area;
                Budget.AmmoniaVolatilisation[n].Value *= this.Area;
                // Organic fertiliser volatilisation and denitrification are single per-hectare
                // figures, volatilisation for N only and denitrification the same for every
                // nutrient key. They overwrite rather than scale the volatilisation term.
                Budget.VolatisationOther[n].Value = Budget.FertiliserOrganicBudget.VolatisationOf(n) * this.Area;
                // Denitrification adds the organic fertiliser denitrification to the existing
                // figure before scaling, so N keeps the soil denitrification total from
                // ApplyNitrogenModel.
                Budget.Denitrification[n].Value = (Budget.Denitrification[n].Value + Budget.FertiliserOrganicBudget.Dentrification) * this.Area;
                Budget.LeachOut[n].Value *= this.Area;
                Budget.StoverChange[n].Value *= this.Area;
                Budget.PlantChange[n].Value *= this.Area;
                Budget.Immobilisation[n].Value *= this.Area;
                Budget.InOrganicChanged[n].Value *= this.Area;
                Budget.LimeDissolution[n].Value *= this.Area;
                Budget.EffluentLiquid[n].Value *= this.Area;
                Budget.EffluentSolid[n].Value *= this.Area;
                Budget.EffluentImportedLiquids[n].Value *= this.Area;
                Budget.Mineralisation[n].Value *= this.Area;
                Budget.WaterRunOff[n].Value *= this.Area;
                Budget.UrineLeachOut[n].Value *= this.Area;
                Budget.UrineDenitrification[n].Value *= this.Area;
                Budget.UrineVolatisation[n].Value *= this.Area;
                Budget.SupplementDrenches[n].Value *= this.Area;
                Budget.SupplementImported[n].Value *= this.Area;
                Budget.SupplementStored[n].Value *= this.Area;
                Budget.SupplementAdded[n].Value *= this.Area;

                if (n == NutrientEnum.N)
                {
                    // The N additions are fixed amounts per percentage point of non-cropped area,
                    // added after area scaling. For example, 8 points add 88 to fixation, 48 to
                    // leaching and 40 to immobilisation before the block division.
                    Budget.NitrogenFixation[n].Value += 11 * otherAreaPercentage;
                    Budget.LeachOut[n].Value += 6 * otherAreaPercentage;
                    Budget.Immobilisation[n].Value += 5 * otherAreaPercentage;
                }
                else
                {
                    // Non-N leaching uses the rain nutrient value as it stands before the next
                    // statement raises it.
                    Budget.LeachOut[n].Value += Budget.RainNutrients[n].Value * otherAreaPercentage;
                }
                Budget.RainNutrients[n].Value += Budget.RainNutrients[n].Value * otherAreaPercentage;
            }

            // Cloning leaves _animalProduct unchanged. The per-hectare animal product plus the
            // enterprises' product out is scaled by Area and added to ProductOut.
            CompositeNutrient m = _animalProduct.Clone().PlusEquals(EnterpriseManager.ProductOut).MultiplyEquals(this.Area);
            Budget.ProductOut.PlusEquals(m);
            Budget.SupplementRemoved.PlusEquals(CropManager.SupplementRemoved);
            Budget.CropExportedDefoliation.PlusEquals(CropManager.DefoliationExported);

            // Every budget input and output, the wintering pad and block transfers, and the other
            // volatilisation are divided by the block area.
            foreach (CompositeNutrient nutrient in Budget.GetInputsAndOutputs())
            {
                nutrient.DivideEquals(totalBlockArea);
            }
            NutrientTransfer.FromWinteringPad.DivideEquals(totalBlockArea);
            NutrientTransfer.ToBlock.DivideEquals(totalBlockArea);
            Budget.VolatisationOther.DivideEquals(totalBlockArea);
        }

        /// <summary>
        /// Sets the crop and the months since sowing for the land use before the first crop year,
        /// based on the pre-crop setting.
        /// </summary>
        protected virtual void SetInitialSowenCultivationMonths()
        {
            CropLandUsage priorUse = CropManager.PriorUsageOfLand;
            if (_block.PreCrop != PreCropManagementEnum.Pasture)
            {
                // The months since sowing add an offset to the index of the first sown month, or
                // stay 0 when no month is sown. For example, index 5 with a grain pre-crop gives
                // 8.
                CropLandUsage firstSow = CropManager.FindFirstOccuranceOf(CropManagementEnum.Cropsown);
                switch (_block.PreCrop)
                {
                    case PreCropManagementEnum.Pasture:
                        priorUse.CropUsed = CropSeqNumEnum.Bareground;
                        priorUse.MonthsAfterCropSowen = firstSow != null ? firstSow.Index + 2 : 0;
                        break;
                    case PreCropManagementEnum.Firstyearofseedcrop:
                        priorUse.CropUsed = CropSeqNumEnum.Regrowthseedclover;
                        priorUse.MonthsAfterCropSowen = firstSow != null ? firstSow.Index + 4 : 0;
                        break;
                    case PreCropManagementEnum.Graincrop:
                        priorUse.CropUsed = CropSeqNumEnum.Maizemedium;
                        priorUse.MonthsAfterCropSowen = firstSow != null ? firstSow.Index + 3 : 0;
                        break;
                    case PreCropManagementEnum.Vegetablecrop:
                        priorUse.CropUsed = CropSeqNumEnum.TurnipsLeafy;
                        priorUse.MonthsAfterCropSowen = firstSow != null ? firstSow.Index + 9 : 0;
                        break;
                    case PreCropManagementEnum.Secondyearofseedcrop:
                        priorUse.CropUsed = CropSeqNumEnum.Regrowthseedryegrass;
                        priorUse.MonthsAfterCropSowen = firstSow != null ? firstSow.Index + 21 : 0;
                        break;
                    // Any other pre-crop value throws, so the block cannot be calculated without a
                    // known previous land use.
                    default:
                        throw new TalbeVioInvalidDataException(String.Format("No previous land usage specified for Crop block {0}", this.Name));
                }
            }
            else
            {
                // Pre-crop pasture is treated as 50 months old. Its grazing flag and enterprises
                // come from the prior grazing settings.
                priorUse.CropUsed = CropSeqNumEnum.Grazedpasture;
                priorUse.MonthsAfterCropSowen = 50;
                priorUse.IsFarmAnimalGrazed = IsFarmAnimalGrazingPasture(priorUse);
                if (priorUse.IsFarmAnimalGrazed)
                {
                    priorUse.EnterprisesGrazing = CreateAnimalsOnBlockPriorGrazing();
                }
            }
        }

        protected void CalculatePreCropUsage()
        {
            CropLandUsage priorUse = CropManager.PriorUsageOfLand;
            priorUse.CultivationPractice = TillagesEnum.Rotavated;
            // Zeroed first so that a 0 left by SetInitialSowenCultivationMonths means no sowing
            // was found, which falls back to 24 months.
            priorUse.MonthsAfterCropSowen = 0;
            SetInitialSowenCultivationMonths();
            if (priorUse.MonthsAfterCropSowen == 0)
            {
                priorUse.MonthsAfterCropSowen = 24;
            }
            priorUse.MonthsAfterCropCultivation = priorUse.MonthsAfterCropSowen;
            // Thermal time is months times mean annual temperature. For example, 24 months at 12
            // °C gives 288.
            priorUse.ThermalTime = priorUse.MonthsAfterCropSowen * Climate.MeanAnnualTemperature;
            priorUse.ProportionOfTotalUptake = CropManager.GetProportionOfUptakeDemand(priorUse);
            priorUse.NoUptake = priorUse.CropUsed == CropSeqNumEnum.Nocropuptake;
        }

        /// <summary>
        /// Monthly soil mineral N balance over every crop year and month. Each month's ending pool
        /// carries into the next, and only assessment-year months are added to the budget.
        /// </summary>
        protected void ApplyNitrogenModel(double yearsInPasture, DepthLayersEnum stoneDepth, bool lowNitrogenLevels)
        {
            // Effluent N concentrations are multiplied by 10 before being passed to
            // CalculateOrganicDecomposition.
            double liquidNContent = 10 * _effluent.LiquidConcentration;
            double solidNContent = 10 * _effluent.SolidConcentration;
            double liquidImportedNContent = 10 * _effluent.LiquidImportedConcentration;
            double solidImportedNContent = 10 * _effluent.SolidImportedConcentration;
            double claySubsoil = CalculateLeachingFromSoil(this.Soil.ClaySubSoil, this.Soil.GetSoilDepth(stoneDepth), this.Soil.Description.TextureGroup);
            // Uses the years in pasture before the clamp below. For example, 6 years gives 5000 −
            // 400 = 4600.
            double ks5000 = 5000 - ((10 - yearsInPasture) * 100);
            if (yearsInPasture <= 0)
            {
                yearsInPasture = 1;
            }
            // For example, 6 years gives 6 × 45 / 100000 = 0.0027. Zero or negative years count as
            // 1 here, and the low-N case halves it.
            double ark = (yearsInPasture * 45) / 100000;
            if (lowNitrogenLevels)
            {
                ark = ark / 2;
            }
            // Starting mineral N depends on the crop of the prior land use.
            double n0 = GetNitrogenModelInitialMineralisation();
            MonthDataDouble pastureAddedNitrogen = new MonthDataDouble();
            double deficit = 0;
            double irrigationInNitrogen = 0;
            double fn = 0;
            double uptake = 0;
            double nfixation = 0;
            double fertiliserN = 0;
            double rn = 0;
            double residueN = 0;
            double otherOrganicN = 0;
            double effluentN = 0;
            double volatilisation = 0;
            double dn = 0;
            double leachN = 0;
            double qn = 0;
            double availableN = 0;
            double finalSoilMineralNitrogen = 0;
            double soilMineralN = 0;
            double potI = 0;
            double effectOfCultivation = GetPotasiumIncorporated(this.CropManager.PriorUsageOfLand.CultivationPractice);
            double irrigationConcentration = IrrigationManager.GetNitrogenConcentration();
            int yearNum = 0;
            MonthEnum monthNum = MonthEnum.January;
            CropLandUsage previousLand = CropManager.PriorUsageOfLand;
            CropFertiliserManagement fertiliserManager = FertiliserManager as CropFertiliserManagement;
            YearDataNutrient effluentSolidWastesOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effluentLiquidWastesOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient winteringPadWastewaterOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effluentImportedLiquidsForPigsOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effluentImportedLiquidsForCowsOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effluentImportedSolidWastesOverMonth = new YearDataNutrient(CropYearData.CROP_YEARS);

            // Copies the same twelve-month effluent pattern into every crop year, so effluent
            // decomposition is counted in each year.
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                int year = land.Year;
                MonthEnum month = land.Month;

                effluentSolidWastesOverMonth[year][month].Copy(_effluent.SolidsOverMonth[month]);
                effluentLiquidWastesOverMonth[year][month].Copy(_effluent.LiquidsOverMonth[month]);
                winteringPadWastewaterOverMonth[year][month].Copy(_effluent.WinteringPadLiquidsOverMonth[month]);
                effluentImportedLiquidsForPigsOverMonth[year][month].Copy(_effluent.ImportedPigOverMonth[month]);
                effluentImportedLiquidsForCowsOverMonth[year][month].Copy(_effluent.ImportedDairyOverMonth[month]);
                effluentImportedSolidWastesOverMonth[year][month].Copy(_effluent.SolidsImportedOverMonth[month]);
            }

            // The first land month and the prior use start with the cultivation effect of the
            // prior practice. Later months take theirs from the month before.
            CropManager.LandManagement.Get(1).EffectOfCultivation = effectOfCultivation;
            previousLand.EffectOfCultivation = effectOfCultivation;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                yearNum = land.Year;
                monthNum = land.Month;
                // Soil moisture as a fraction of field capacity, capped at 1. It scales
                // mineralisation, residue decomposition and denitrification.
                potI = _soilMoisture[yearNum][monthNum] / _soilWater.FieldCapacity;
                if (potI > 1)
                    potI = 1;
                double fTemp = Climate.GetFTemp(Climate.MonthlyTemperature[monthNum]);
                irrigationInNitrogen = IrrigationData.CalculateNutrientConcentration(_waterIrrigation[yearNum][monthNum], irrigationConcentration);
                // Mineralisation of soil organic matter. It decays exponentially with months since
                // cultivation towards a floor and is scaled by moisture and temperature.
                fn = ks5000 * (ark * ((BlockModelHelper.SOM_A * Math.Exp(-BlockModelHelper.SOM_B * land.MonthsAfterCropCultivation)) + BlockModelHelper.SOM_XO)) * potI * fTemp;
                uptake = CropManager.Uptake[yearNum][monthNum][NutrientEnum.N].Value;
                fertiliserN = FertiliserManager.AnalysisOfNitrogen.Get(yearNum, monthNum).Sum();
                if (land.CropUsed == CropSeqNumEnum.Grazedpasture)
                {
                    // Grazed pasture fixation is based on the estimated annual pasture yield.
                    // Irrigation N plus mineralised N count as inputs that reduce it.
                    nfixation = CalculateNitrogenFixation(land.CropUsed, monthNum, fertiliserN, irrigationInNitrogen + fn, 0, _estimatedPastureYield);
                }
                else if (land.CropUsed == CropSeqNumEnum.TurnipsBulb || land.CropUsed == CropSeqNumEnum.Regrowthseedclover)
                {
                    // These two crops fix 80% of their monthly N uptake.
                    nfixation = uptake * 0.8;
                }
                else
                {
                    // Other crops fix in proportion to this month's rise in their share of total
                    // uptake.
                    nfixation = CalculateNitrogenFixation(land.CropUsed, monthNum, fertiliserN, irrigationInNitrogen, land.ProportionOfTotalUptake - previousLand.ProportionOfTotalUptake, 0);
                }

                if (nfixation > 0 && uptake < nfixation)
                {
                    // Constrain N fixation so that it can't exceed the plant's uptake.
                    nfixation = uptake;
                }
                // Rain N is spread evenly, a twelfth per month.
                rn = Budget.RainNutrients[NutrientEnum.N].Value / 12;
                if (!CropManager.IsFinalMonthOfAssessment(land))
                {
                    // The next month's cultivation effect is set from this month's practice. It is
                    // skipped in the final month, which has no next month.
                    CropManager.LandManagement.Next(land).EffectOfCultivation = GetPotasiumIncorporated(land.CultivationPractice);
                }

                fertiliserN += _otherInOrganicN[yearNum][monthNum];
                // Residue from the prior land use decomposes every month. The loop below adds the
                // residue and organic decomposition of every month up to and including this one.
                residueN = CalculateResidualDecompositionNitrogenModel(land, CropManager.LandManagement.PriorLandUsage, fTemp, potI);
                otherOrganicN = 0;
                effluentN = 0;

                foreach (CropLandUsage item in CropManager.LandManagement)
                {
                    if (item.Index > land.Index)
                    {
                        break;
                    }
                    int itemYear = item.Year;
                    MonthEnum itemMonth = item.Month;
                    // Each call takes decomposed nutrients out of that month's residual pools, so
                    // residues shrink month by month as the outer loop advances.
                    residueN += CalculateResidualDecompositionNitrogenModel(land, item, fTemp, potI);
                    // Other organic N and all six effluent streams decompose using the same
                    // parameter, 0.5, from every month so far.
                    otherOrganicN += CalculateOrganicDecomposition(NutrientEnum.N, _koOther[itemYear][itemMonth], 0.5, _otherOrganicN[itemYear][itemMonth]);
                    effluentN += CalculateOrganicDecomposition(NutrientEnum.N, solidNContent, 0.5,
                        effluentSolidWastesOverMonth[itemYear][itemMonth])
                        + CalculateOrganicDecomposition(NutrientEnum.N, solidImportedNContent, 0.5,
                        effluentImportedSolidWastesOverMonth[itemYear][itemMonth])
                        + CalculateOrganicDecomposition(NutrientEnum.N, liquidNContent, 0.5,
                        effluentLiquidWastesOverMonth[itemYear][itemMonth])
                        + CalculateOrganicDecomposition(NutrientEnum.N, liquidNContent, 0.5,
                        winteringPadWastewaterOverMonth[itemYear][itemMonth])
                        + CalculateOrganicDecomposition(NutrientEnum.N, liquidImportedNContent, 0.5,
                        effluentImportedLiquidsForCowsOverMonth[itemYear][itemMonth])
                        + CalculateOrganicDecomposition(NutrientEnum.N, liquidImportedNContent, 0.5,
                        effluentImportedLiquidsForPigsOverMonth[itemYear][itemMonth]);
                    // Adds each month's remaining residual root and stover N into the current
                    // month's chart point.
                    NPoolsReport.GetSeries("ResidualRoot", land.Year).AddToPoint(land.Month, item.ResidualRootNutrients[NutrientEnum.N].Value);
                    NPoolsReport.GetSeries("ResidualStover", land.Year).AddToPoint(land.Month, item.ResidualStoverNutrients[NutrientEnum.N].Value);
                }

                effluentN += _effluent.InOrganicN[monthNum];

                volatilisation = 0;
                // Volatilisation is worked out separately for surface and incorporated fertiliser
                // N. Cloning stops MinusEquals from changing the stored analysis.
                if (fertiliserN > 0)
                {
                    var analysis = fertiliserManager.AnalysisOfNitrogen.Get(yearNum, monthNum).Clone();
                    var analysisOfIncorporated = new NutrientProductTypeNutrientAnalysisNAnalysis();
                    analysisOfIncorporated.Copy(fertiliserManager.AnalysisOfIncorporatedNitrogen.Get(yearNum, monthNum));

                    volatilisation = FertiliserManager.CalculateNitrogenVolatility(
                        analysis.MinusEquals(analysisOfIncorporated),
                        Climate.MonthlyTemperature[monthNum],
                        GetSoilData(SoilDataEnum.soiSand),
                        _soilMoisture[yearNum][monthNum],
                        _soilWater.FieldCapacity,
                        Climate.MonthlyRainFall[monthNum] / CalendarHelper.DaysInMonth(monthNum), _kCover[yearNum][monthNum], false);
                    volatilisation += FertiliserManager.CalculateNitrogenVolatility(analysisOfIncorporated, Climate.MonthlyTemperature[monthNum],
                        GetSoilData(SoilDataEnum.soiSand), _soilMoisture[yearNum][monthNum], _soilWater.FieldCapacity,
                        Climate.MonthlyRainFall[monthNum] / CalendarHelper.DaysInMonth(monthNum), _kCover[yearNum][monthNum], true);
                }

                double plantStressThreshold = 0.8;
                // Denitrification starts only above 80% of field capacity. For example, a ratio of
                // 0.9 gives (0.9 − 0.8) / 0.2 = 0.5 of the full rate.
                dn = n0 * BlockModelHelper.DENIT_A * Math.Max((potI - plantStressThreshold) / (1 - plantStressThreshold), 0) * (fTemp * 0.5);
                // The leaching fraction grows with drainage relative to available water and is
                // capped at 0.7.
                qn = claySubsoil * Math.Pow(_waterDrainage[yearNum][monthNum] / _soilWater.PotentialAvailableWater, BlockModelHelper.LEACH_B);
                if (qn > 0.7)
                    qn = 0.7;
                availableN = n0 + fertiliserN + irrigationInNitrogen + residueN + fn + rn + otherOrganicN + effluentN - volatilisation - dn - uptake;
                if (availableN > 0)
                {
                    leachN = availableN * qn;
                }
                else
                {
                    // When the month has no surplus N, leaching is a tenth of the fraction applied
                    // to a smaller pool made of starting, fertiliser, residue and effluent N less
                    // volatilisation.
                    leachN = qn * (n0 + fertiliserN + residueN + effluentN - volatilisation) * 0.1;
                }

                finalSoilMineralNitrogen = n0 + fertiliserN + otherOrganicN + irrigationInNitrogen + residueN + fn + nfixation + rn + effluentN - volatilisation - dn - leachN;
                // The deficit is the uptake the soil cannot supply and is counted as extra
                // mineralisation. For example, 20 available against 30 uptake gives a deficit of
                // 10 and a pool of 0.
                deficit = Math.Max(0, uptake - finalSoilMineralNitrogen);
                soilMineralN = n0 + deficit + fertiliserN + otherOrganicN + irrigationInNitrogen + residueN + fn + nfixation + rn + effluentN - volatilisation - dn - leachN - uptake;
                // Pools below 0.001 are set to zero, and the shortfall is moved into the deficit.
                if (soilMineralN < 0.001)
                {
                    deficit -= soilMineralN;
                    soilMineralN = 0;
                }
                n0 = soilMineralN;

                ChangeInNPoolsReport.GetSeries("Fertiliser", yearNum).AddPoint(monthNum, fertiliserN + otherOrganicN);
                ChangeInNPoolsReport.GetSeries("Irrigation", yearNum).AddPoint(monthNum, irrigationInNitrogen);
                ChangeInNPoolsReport.GetSeries("SoilOrganicMatter", yearNum).AddPoint(monthNum, fn);
                ChangeInNPoolsReport.GetSeries("Residue", yearNum).AddPoint(monthNum, residueN);
                ChangeInNPoolsReport.GetSeries("Uptake", yearNum).AddPoint(monthNum, uptake);
                ChangeInNPoolsReport.GetSeries("Volatilisation", yearNum).AddPoint(monthNum, volatilisation);
                ChangeInNPoolsReport.GetSeries("Denitrification", yearNum).AddPoint(monthNum, dn);
                ChangeInNPoolsReport.GetSeries("Leaching", yearNum).AddPoint(monthNum, leachN);
                ChangeInNPoolsReport.GetSeries("Deficit", yearNum).AddPoint(monthNum, deficit);
                ChangeInNPoolsReport.GetSeries("Atmosphere", yearNum).AddPoint(monthNum, nfixation + rn);

                NPoolsReport.GetSeries("SoilMineralN", yearNum).AddPoint(monthNum, soilMineralN);
                NPoolsReport.GetSeries("Plant", yearNum).AddPoint(monthNum, CropManager.TotalNitrogenUptake[yearNum][monthNum]);
                previousLand = land;
                // Stored for every year and month; the greenhouse gas steps read the Base year.
                _fertiliserNitrogenVolitisation[land.Year][land.Month] = volatilisation;
                if (CropManager.IsCurrentAssessmentYear(land.Year))
                {
                    Budget.NitrogenFixation[NutrientEnum.N].Value += nfixation;
                    Budget.Mineralisation[NutrientEnum.N].Value += fn + deficit;
                    Budget.ProductOut[NutrientEnum.N].Value += _product[yearNum][land.Month][NutrientEnum.N].Value;
                    Budget.AmmoniaVolatilisation[NutrientEnum.N].Value += volatilisation;
                    Budget.Denitrification[NutrientEnum.N].Value += dn;
                    Budget.LeachOut[NutrientEnum.N].Value += leachN;
                    _totalNitrogenStorage += deficit;
                    pastureAddedNitrogen[land.Month] = fertiliserN + otherOrganicN + irrigationInNitrogen + rn + effluentN - volatilisation;
                }
                // At the final month, the inorganic N change is the assessment year's ending pool
                // minus the other years' ending pools.
                if (land.Month == CropManager.LandManagement.FinalMonth)
                {
                    if (CropManager.IsCurrentAssessmentYear(land.Year))
                    {
                        Budget.InOrganicChanged[NutrientEnum.N].Value += soilMineralN;
                    }
                    else
                    {
                        Budget.InOrganicChanged[NutrientEnum.N].Value -= soilMineralN;
                    }
                }
            }

            MonthDataDouble monUrineN = new MonthDataDouble();
            MonthDataDouble monUrineK = new MonthDataDouble();
            foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
            {
                monUrineN[item] = _animalUrine[CropManager.IndexOfAssessmentYear][item][NutrientEnum.N].Value;
                monUrineK[item] = _animalUrine[CropManager.IndexOfAssessmentYear][item][NutrientEnum.K].Value;
            }
            // Urine losses use this block's assessment-year urine, the clay subsoil leaching
            // factor and the N added in each month.
            CalculateUrineLeaching(monUrineN, monUrineK, claySubsoil, pastureAddedNitrogen);
            Budget.PlantChange[NutrientEnum.N].Value = CropManager.AssessmentEndPlantNutrients[NutrientEnum.N].Value -
                    CropManager.AssessmentStartPlantNutrients[NutrientEnum.N].Value +
                    CropManager.Uptake[CropManager.IndexOfFirstYearData][CropManager.LandManagement.FinalMonth][NutrientEnum.N].Value;
            Budget.StoverChange[NutrientEnum.N].Value = _endStoverNutrients[NutrientEnum.N].Value - _startStoverNutrients[NutrientEnum.N].Value;
        }

        /// <summary>
        /// Builds each month's land usage from the month before: it copies that state, then applies
        /// harvest, sowing, cultivation, grazing and defoliation rules. The uptake proportions and
        /// defoliation adjustments are worked out after the whole sequence exists.
        /// </summary>
        protected void Initialise()
        {
            CalculatePreCropUsage();
            CropLandUsage prevLand = CropManager.PriorUsageOfLand;
            MonthEnum month = MonthEnum.January;
            foreach (CropLandUsage land in this.CropManager.LandManagement)
            {
                month = land.Month;
                // Copying first means any field a rule below leaves alone keeps the previous
                // month's value.
                land.Copy(prevLand);
                if (land.Index > 1)
                {
                    // After a defoliation, turnip crops continue as the matching regrowth crop.
                    if (prevLand.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                    {
                        if (land.CropUsed == CropSeqNumEnum.TurnipsBulb)
                        {
                            land.CropUsed = CropSeqNumEnum.Regrowthseedclover;
                        }
                        else if (land.CropUsed == CropSeqNumEnum.TurnipsLeafy)
                        {
                            land.CropUsed = CropSeqNumEnum.Regrowthseedryegrass;
                        }

                        // When the crop manager allows harvest of the previous month, sowing
                        // restarts with no uptake. Only turnip and regrowth crops keep their crop;
                        // any other becomes no uptake.
                        if (this.CropManager.IsCropHarvestAllowed(prevLand))
                        {
                            land.MonthsAfterCropSowen = 0;
                            land.NoUptake = true;
                            switch (land.CropUsed)
                            {
                                case CropSeqNumEnum.TurnipsBulb:
                                case CropSeqNumEnum.TurnipsLeafy:
                                case CropSeqNumEnum.Regrowthseedclover:
                                case CropSeqNumEnum.Regrowthseedryegrass:
                                    //No Change
                                    break;
                                default:
                                    land.CropUsed = CropSeqNumEnum.Nocropuptake;
                                    break;
                            }
                        }
                    }
                    // A final harvest or crop harvest in the previous month leaves this month with
                    // no uptake and a restart of sowing.
                    if (prevLand.CropDetail.CropDefoliationGrazing.FinalHarvest ||
                        prevLand.CropDetail.ManagementOption == CropManagementEnum.Cropharvest)
                    {
                        land.CropUsed = CropSeqNumEnum.Nocropuptake;
                        land.MonthsAfterCropSowen = 0;
                        land.NoUptake = true;
                    }
                }
                // A sown month restarts the sowing and cultivation counts at 1 and takes the
                // crop's sequence number and tillage. A no-uptake crop is set to rotavated.
                if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                {
                    land.MonthsAfterCropSowen = 1;
                    land.MonthsAfterCropCultivation = 1;
                    land.CropUsed = land.CropDetail.Crop.CropSeqNumber;
                    if (land.CropUsed == CropSeqNumEnum.Nocropuptake || land.CropUsed == CropSeqNumEnum.Nocropuptake ||
                        land.CropUsed == CropSeqNumEnum.Nocropuptake)
                    {
                        land.CultivationPractice = TillagesEnum.Rotavated;
                    }
                    else
                    {
                        land.CultivationPractice = land.CropDetail.Crop.CultivationPractice;
                    }
                    land.NoUptake = false;
                }
                else if (land.CropDetail.ManagementOption == CropManagementEnum.Cultivation)
                {
                    land.MonthsAfterCropSowen = 0;
                    land.MonthsAfterCropCultivation = 1;
                    land.CropUsed = CropSeqNumEnum.Bareground;
                    land.CultivationPractice = TillagesEnum.Rotavated;
                    land.NoUptake = true;
                }
                if (land.CropDetail.ManagementOption != CropManagementEnum.Undefined)
                {
                    land.IsFarmAnimalGrazed = IsFarmAnimalGrazingPasture(land);
                }
                // Grazing enterprises are rebuilt for months grazed by farm animals. When neither
                // this nor the previous month was grazed, the list is emptied.
                if (IsFarmAnimalGrazingPasture(land))
                {
                    land.EnterprisesGrazing = CreateEnterpriseGrazingOnBlock(land);
                }
                else if (!prevLand.IsFarmAnimalGrazed)
                {
                    land.EnterprisesGrazing = new EnterpriseOnBlockManagement();
                }

                land.CalculateThermalTime(this.Climate.MonthlyTemperature[month], prevLand);

                if (land.CropUsed != CropSeqNumEnum.Undefined)
                {
                    if (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                    {
                        // Defoliation thermal time starts only for crops allowed to be defoliated
                        // that are in the pasture category or are turnips.
                        bool isWinterFeed = (CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_AllowDefol) > 0);
                        if (isWinterFeed)
                        {
                            CropCategoriesEnum category = Utils.GetEnum<CropCategoriesEnum>(
                                CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_Category).Round());
                            if (category == CropCategoriesEnum.Pasture || land.CropUsed == CropSeqNumEnum.TurnipsBulb ||
                                land.CropUsed == CropSeqNumEnum.TurnipsLeafy)
                            {
                                land.DefoliationThermalTime = this.Climate.MonthlyTemperature[month];
                                double temp = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_T_Maturity) * 0.7;
                                // The share left after defoliation is set against 70% of the
                                // thermal time to maturity, with a floor of 0.001. For example,
                                // maturity 1000 and thermal time 350 give (700 − 350) / 700 = 0.5.
                                land.DefoliationProportionLeft = Math.Max((temp - land.ThermalTime) / temp, 0.001);
                            }
                        }
                    }
                    else if (land.CropDetail.CropDefoliationGrazing.FinalHarvest ||
                        new CropManagementEnum[] {
                            CropManagementEnum.Cropsown,
                            CropManagementEnum.Cultivation,
                            CropManagementEnum.Cropharvest,
                            CropManagementEnum.Defoliation}.Contains(land.CropDetail.ManagementOption))
                    {
                        // Harvests and the listed management options reset defoliation tracking to
                        // zero.
                        land.DefoliationThermalTime = 0;
                        land.DefoliationProportionLeft = 0;
                    }
                    else if (land.CropDetail.ManagementOption != CropManagementEnum.Undefined &&
                        prevLand.DefoliationThermalTime > 0)
                    {
                        // In other defined months, an ongoing defoliation keeps adding this
                        // month's temperature and keeps the previous share left.
                        land.DefoliationThermalTime = prevLand.DefoliationThermalTime + this.Climate.MonthlyTemperature[month];
                        land.DefoliationProportionLeft = prevLand.DefoliationProportionLeft;
                    }
                }

                bool isWinter = (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation
                    || land.CropDetail.ManagementOption == CropManagementEnum.Defoliation);

                // A final harvest always marks final defoliation. Otherwise the final assessment
                // month is marked when it is a defoliation month.
                if (land.CropDetail.CropDefoliationGrazing.FinalHarvest)
                {
                    land.IsFinalDefoliation = true;
                }
                else if (CropManager.IsFinalMonthOfAssessment(land))
                {
                    land.IsFinalDefoliation = isWinter;
                }
                else if (isWinter)
                {
                    // For other defoliation months, final defoliation is marked when the next
                    // month is sown or is another defoliation.
                    CropLandUsage nextLand = CropManager.LandManagement.Next(land);
                    bool isFinalGraze = (nextLand.CropDetail.ManagementOption == CropManagementEnum.Cropsown
                        || land.CropDetail.ManagementOption == CropManagementEnum.Defoliation);
                    if (isFinalGraze)
                    {
                        land.IsFinalDefoliation = (nextLand.CropDetail.ManagementOption == CropManagementEnum.Cropsown
                            || nextLand.CropDetail.ManagementOption == CropManagementEnum.Defoliation);
                    }
                }
                prevLand = land;
            }
            CropManager.CalculateProportionOfTotalUptake();
            CropManager.CalculateDefoliatonAdjustments();
        }

        protected override CompositeNutrient CalculateNutrientRunOff(double slopeEffect, double stockRatio)
        {
            // Crop blocks ignore the caller's slope and stock factors and always use 1.5 and 1.
            return base.CalculateNutrientRunOff(1.5, 1);
        }

        protected override void ApplyBalanceOfNutrients()
        {
            ApplyBalanceOfNutrients(0.85, -0.04);
        }

        protected override void ApplyIrrigationIn()
        {
            // Block-specific and computer-default sources take the manager's concentrations. Other
            // sources use the standard concentration for that source.
            if (IrrigationManager.Source == IrrSourceEnum.Blockspecific || IrrigationManager.Source == IrrSourceEnum.Computerdefault)
            {
                this.Budget.IrrigationConcentration.Copy(IrrigationManager.NutrientConcentrations);
            }
            else
            {
                this.Budget.IrrigationConcentration.Copy(IrrigationData.GetDefaultConcentration(IrrigationManager.Source));
            }
            foreach (NutrientEnum key in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Irrigation nutrients come from the total irrigation depth set by the water
                // balance, so ApplyWaterBalance must run first.
                Budget.IrrigationIn[key].Value = IrrigationData.CalculateNutrientConcentration(Budget.TotalIrrigation,
                    Budget.IrrigationConcentration[key].Value);
            }

            ApplyIrrigationInWashed();
        }

        protected override void ApplyImmobilisation()
        {
            // Phosphorus immobilisation is soil P plus fertiliser P, times the anion storage
            // capacity times 0.0007. For example, a capacity of 50 gives a factor of 0.035.
            double claySubsoil = Soil.AnionStorageCapcity * 0.0007;
            Budget.Immobilisation[NutrientEnum.P].Value = (SoilModel.CalculatePhosphorus(Soil.Tests.OlsenP, Soil) +
                    Budget.FertiliserNutrients[NutrientEnum.P].Value) * claySubsoil;
        }

        protected override void ApplySlowReleaseIn()
        {
            // Every nutrient's slow release uses the same potassium total, made of soil K from the
            // QTK test plus fertiliser K.
            double kTotal = SoilModel.CalculatePotassium(Soil.Tests.QTK) + Budget.FertiliserNutrients[NutrientEnum.K].Value;
            foreach (var nutrient in Budget.SlowReleaseIn)
            {
                nutrient.Value.Value = CalculateSlowReleaseIn(nutrient.Key, kTotal);
            }
        }

        protected override double GetKCover(MonthEnum month)
        {
            // Without a year, the cover comes from the assessment year.
            return GetKCover(CropManager.IndexOfAssessmentYear, month);
        }

        protected double GetKCover(int year, MonthEnum month)
        {
            return _kCover[year][month];
        }

        /// <summary>
        /// Canopy cover for a land month. Young cut-and-carry and no-uptake land ramp from 0.3 to
        /// 0.7 to 1, turnips and regrowth drop to 0.7 while defoliated, grazed pasture is 1, and
        /// other crops follow a thermal-time curve.
        /// </summary>
        protected double GetKCover(CropLandUsage land)
        {
            if (land.CropUsed == CropSeqNumEnum.Cutandcarry)
            {
                if (land.MonthsAfterCropSowen == 1)
                {
                    return 0.3;
                }
                else if (land.MonthsAfterCropSowen == 2 || land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                {
                    return 0.7;
                }
                else
                {
                    return 1;
                }
            }
            else if (land.CropUsed == CropSeqNumEnum.TurnipsBulb || land.CropUsed == CropSeqNumEnum.TurnipsLeafy ||
                land.CropUsed == CropSeqNumEnum.Regrowthseedclover || land.CropUsed == CropSeqNumEnum.Regrowthseedryegrass)
            {
                if (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                {
                    return 0.7;
                }
                else
                {
                    return 1;
                }
            }
            else if (land.CropUsed == CropSeqNumEnum.Grazedpasture)
            {
                return 1;
            }
            else if (land.CropUsed == CropSeqNumEnum.Nocropuptake ||
                land.CropUsed == CropSeqNumEnum.Nocropuptake || land.CropUsed == CropSeqNumEnum.Nocropuptake)
            {
                if (land.MonthsAfterCropSowen == 1)
                {
                    return 0.3;
                }
                else if (land.MonthsAfterCropSowen == 2)
                {
                    return 0.7;
                }
                else
                {
                    return 1;
                }
            }

            // After defoliation, regrowth follows the same curve on defoliation thermal time. The
            // senescence and maturity points are shifted back by the thermal time already reached,
            // and the midpoint is cut to a quarter.
            if (land.DefoliationThermalTime > 0)
            {
                double a = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_T_Senescence);
                double b = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_T_Maturity);
                if (land.DefoliationThermalTime < a - land.ThermalTime)
                {
                    double x0 = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_a_Cover) / (1 + Math.Exp(-(land.DefoliationThermalTime -
                        (CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_Xo_Cover) * 0.25)) / CropData.GetCropData(
                        land.CropUsed, CropDataEnum.Crop_b_Cover)));
                    return Math.Max(x0, 0);
                }
                else if (land.DefoliationThermalTime < b - land.ThermalTime)
                {
                    double x0 = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_a_Cover) - ((land.DefoliationThermalTime - a + land.ThermalTime) / (b - a));
                    return Math.Max(x0, 0);
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                double a = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_T_Senescence);
                double b = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_T_Maturity);
                // Cover rises on a logistic curve until senescence, then falls in a straight line
                // to maturity and is zero after it. For example, cover 1, senescence 800, maturity
                // 1200 and thermal time 1000 give 1 − 200/400 = 0.5.
                if (land.ThermalTime < a)
                {
                    double x0 = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_a_Cover) / (1 +
                        Math.Exp(-(land.ThermalTime - CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_Xo_Cover)) / CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_b_Cover)));
                    return Math.Max(x0, 0);
                }
                else if (land.ThermalTime < b)
                {
                    double x0 = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_a_Cover) - ((land.ThermalTime - a) / (b - a));
                    return Math.Max(x0, 0);
                }
                else
                {
                    return 0;
                }
            }
        }

        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
        {
            // An undefined depth to stones defaults to Item13m, and the default is written back
            // into the soil description.
            this.Soil.Description.DepthToStones = this.Soil.Description.DepthToStones == DepthLayersEnum.Undefined ? DepthLayersEnum.Item13m : this.Soil.Description.DepthToStones;
            depth = this.Soil.Description.DepthToStones;
            soilLayers = SoilData.SOIL_LAYERS;
        }

        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            CropLandUsage land = CropManager.LandManagement.Get(CropManager.IndexOfAssessmentYear, month);
            return (land.CropDetail.IrrigationMethod == IrrigationMethodEnum.Floodborderdyke)
                ? true : false;
        }

        protected override void ApplyFertiliser()
        {
            int year = 0;
            FertiliserCropApplicationRuleType rule = null;
            // Crop application rules apply in the year their crop is grown. Any other rule applies
            // to the base year.
            foreach (var item in FertiliserManager.RuleApplication)
            {
                rule = item as FertiliserCropApplicationRuleType;
                if (rule != null)
                {
                    year = CropManager.FindYearOfAssessment(rule.CropID);
                }
                else
                {
                    year = CropYearData.BASE_YEAR;
                }
                CalculateFertiliserNutrients(item, year, 1);
            }
            Budget.FertiliserNutrients[NutrientEnum.H].Value += FertiliserManager.FactorImportedFertiliserAndGetAcidity();
            double orgN;
            // Each month's _koOther is divided by that month's other organic N where the N is
            // positive. Months without organic N keep their value.
            for (year = 0; year < CropYearData.CROP_YEARS; year++)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    orgN = _otherOrganicN[year][month][NutrientEnum.N].Value;
                    if (orgN > 0)
                    {
                        _koOther[year][month] = _koOther[year][month] / orgN;
                    }
                }
            }
        }

        protected override void ApplyWaterBalance()
        {
            ApplyWaterBalance(false);
        }

        /// <summary>
        /// Sets cover and rooting depth for every land month, turns the rooting depth into
        /// plant-available water, then runs the daily water balance. The pasture form uses full
        /// cover and 0.6 rooting everywhere.
        /// </summary>
        protected void ApplyWaterBalance(bool forPasture)
        {
            // Totals are cleared because CalculateWaterRunOff adds into them.
            Budget.TotalDrainage = 0;
            Budget.TotalIrrigation = 0;
            var defaultCropRoot = 0.0;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (forPasture)
                {
                    _kCover[land.Year][land.Month] = 1;
                    defaultCropRoot = 0.6;
                }
                else
                {
                    _kCover[land.Year][land.Month] = GetKCover(land);
                    if (land.CropUsed == CropSeqNumEnum.Grazedpasture ||
                    land.CropUsed == CropSeqNumEnum.Regrowthseedclover || land.CropUsed == CropSeqNumEnum.Regrowthseedryegrass ||
                    land.CropUsed == CropSeqNumEnum.Cutandcarry)
                    {
                        // Pasture-like crops root to 0.18, then 0.42, then 0.6 over their first
                        // months after sowing.
                        if (land.MonthsAfterCropSowen == 1)
                        {
                            defaultCropRoot = 0.18;
                        }
                        else if (land.MonthsAfterCropSowen == 2)
                        {
                            defaultCropRoot = 0.42;
                        }
                        else
                        {
                            defaultCropRoot = 0.6;
                        }
                    }
                    else
                    {
                        double rdp = CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_Max_RDepth);
                        double et = rdp / 0.015;
                        if (et > 0)
                        {
                            // Other crops root at 0.015 per unit of thermal time, capped at their
                            // maximum root depth. For example, a maximum of 1.2 and thermal time
                            // 40 gives 0.6.
                            defaultCropRoot = rdp * (land.ThermalTime / et);
                            defaultCropRoot = Math.Min(defaultCropRoot, rdp);
                        }
                        else
                        {
                            defaultCropRoot = 0;
                        }
                    }
                }
                // Rooting depth is turned into 0.1 layers, clamped between 1 and 15. For example,
                // 0.6 gives 6 and 0.04 rounds to 0, which becomes 1.
                int layer = (defaultCropRoot / 0.1).Round();
                if (layer > 15)
                {
                    layer = 15;
                }
                else if (layer < 1)
                {
                    layer = 1;
                }
                land.PotentialAvailableWaterInRoots = _soilWater.GetPotentialAvailableWaterToLayer(layer);
            }
            WaterRunOff = CalculateWaterRunOff();
        }

        protected override void ApplyNitrogenModel()
        {
            // Years in pasture are capped at 10, so the mineralisation constant reaches at most
            // 5000.
            double yearsInPasture = (_block.YearsInPasture > 10) ? 10 : _block.YearsInPasture;
            ApplyNitrogenModel(yearsInPasture, Soil.Description.DepthToStones, false);
        }

        /// <summary>
        /// Fixation potential less 20% of fertiliser and irrigation N, never below zero. For
        /// example, a pasture yield of 10000 with a monthly share of 0.1 gives 9.75, and 20 kg
        /// fertiliser N brings it down to 5.75.
        /// </summary>
        protected double CalculateNitrogenFixation(CropSeqNumEnum cropIndex, MonthEnum month, double fertiliser,
            double irrigation, double proporationOfCrop, double annualPastureYield)
        {
            double totalInputs = 0.2 * (fertiliser + irrigation);
            double nAccumulated = 0;
            if (cropIndex == CropSeqNumEnum.Grazedpasture)
            {
                nAccumulated = annualPastureYield * 0.15 * 0.065 * BlockModelHelper.GetProportionOfNitrogenFixation(month);
            }
            else if (proporationOfCrop > 0 && proporationOfCrop < 1)
            {
                nAccumulated = CropData.GetCropData(cropIndex, CropDataEnum.Crop_Nfixation) * proporationOfCrop;
            }
            else
            {
                nAccumulated = 0;
            }
            double potentialN = nAccumulated - totalInputs;
            if (potentialN < 0)
            {
                potentialN = 0;
            }
            return potentialN;
        }

        /// <summary>
        /// Crop blocks add nitrogen fixation inside ApplyNitrogenModel, so this override does
        /// nothing.
        /// </summary>
        protected override void ApplyNitrogenFixation()
        {
        }

        protected override double CalculateBalanceOfNutrient(NutrientEnum key)
        {
            return Budget.CalculateBalanceOfNutrient(key);
        }

        protected void GetSoilTest(SoilTestsType test, AnimalTypesEnum animal)
        {
            // Dairy defaults are chosen only when the animal type is female cattle.
            // Convert.ToInt32 rounds halves to the nearest even integer.
            CompositeNutrient test1 = GetDefaultSoilTestNutrients(animal == AnimalTypesEnum.Femalecattle);
            test.OlsenP = Convert.ToInt32(test1[NutrientEnum.P].Value);
            test.QTCa = Convert.ToInt32(test1[NutrientEnum.Ca].Value);
            test.QTK = Convert.ToInt32(test1[NutrientEnum.K].Value);
            test.QTMg = Convert.ToInt32(test1[NutrientEnum.Mg].Value);
            test.QTNa = Convert.ToInt32(test1[NutrientEnum.Na].Value);
            test.QTSO4 = Convert.ToInt32(test1[NutrientEnum.S].Value);
        }

        /// <summary>
        /// Builds the block's enterprise list from the prior grazing and the latest assessment
        /// months. Shares of an enterprise that appears more than once are added together, then all
        /// are scaled to 100 and registered with the farm.
        /// </summary>
        protected virtual void CreateAnimalsOnEntepriseManager()
        {
            EnterpriseManager.Clear();
            EnterpriseManager.AddRange(CreateEnterpriseGrazingOnBlock(CropManager.PriorUsageOfLand));
            foreach (CropLandUsage land in CropManager.LandManagement.GetLatestAssessment())
            {
                var onBlock = CreateEnterpriseGrazingOnBlock(land);
                if (onBlock.IsNotEmpty())
                {
                    foreach (var item in onBlock)
                    {
                        if (!EnterpriseManager.IsEnterpriseOnBlock(item.Enterprise.Id))
                        {
                            EnterpriseManager.Add(item);
                        }
                        else
                        {
                            // For example, an enterprise at 50% in two months and another at 100%
                            // in one month total 100 and 100, so each ends at 50%.
                            EnterpriseManager.Single(p => p.Enterprise.Id == item.Enterprise.Id).PercentageOfPastureConsumed += item.PercentageOfPastureConsumed;
                        }
                    }
                }
            }
            double total = EnterpriseManager.Sum(p => p.PercentageOfPastureConsumed);
            foreach (var item in EnterpriseManager)
            {
                item.PercentageOfPastureConsumed = total > 0 ? ((item.PercentageOfPastureConsumed / total) * 100) : item.PercentageOfPastureConsumed;
            }
            foreach (var item in EnterpriseManager)
            {
                FarmManager.AnimalsOnBlock.Add(item);
            }
        }

        protected virtual EnterpriseOnBlockManagement CreateEnterpriseGrazingOnBlock(CropLandUsage land)
        {
            // The prior land use always takes the pre-crop grazing list, whatever list is passed
            // in.
            Func<List<CropGrazedByEnterpriseType>, EnterpriseOnBlockManagement> onBlockFunction =
                (grazing) =>
                {
                    if (land.IsDefinedForPriorUsage)
                    {
                        grazing = this._block.CropPriorGrazing.ListOfCropGrazedByEnterprises;
                    }
                    if (grazing.IsNotEmpty())
                    {
                        return CreateAnimalsOnBlock(grazing);
                    }
                    return new EnterpriseOnBlockManagement();
                };

            // Grazed crops use the crop's grazing list and defoliation months use the defoliation
            // list. Any other month has no grazing enterprises.
            if (land.IsCropGrazed())
            {
                return onBlockFunction(land.CropDetail.Crop.AnimalGrazingPasture.ListOfCropGrazedByEnterprises);
            }
            else if (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
            {
                return onBlockFunction(land.CropDetail.CropDefoliationGrazing.ListOfCropGrazedByEnterprises);
            }
            return new EnterpriseOnBlockManagement();
        }

        protected virtual EnterpriseOnBlockManagement CreateAnimalsOnBlockPriorGrazing()
        {
            // With the farm-ratio option, every farm enterprise is added at 0%, and
            // GetPercentageOfStockUnitsOnFarm supplies the shares later.
            if (_block.CropPriorGrazing.PriorFarmRatio)
            {
                return CreateAnimalsOnBlock(FarmManager.Enterprises.Select(p => new CropGrazedByEnterpriseType { Enterprise = p.UnderlyingType, EnterpriseID = p.Id, GrazedPercentage = 0 }).ToList());
            }
            else
            {
                return CreateAnimalsOnBlock(_block.CropPriorGrazing.ListOfCropGrazedByEnterprises);
            }
        }

        protected EnterpriseOnBlockManagement CreateAnimalsOnBlock(List<CropGrazedByEnterpriseType> cropGrazedByEnterprise)
        {
            EnterpriseOnBlockManagement result = new EnterpriseOnBlockManagement();
            foreach (var item in cropGrazedByEnterprise)
            {
                EnterpriseOnBlock block = EnterpriseOnBlockFactory.Create(this, FarmManager.Enterprises.Find(item.EnterpriseID), null, item.GrazedPercentage);
                // The factory may return null for an entry, which is then skipped.
                if (block != null)
                {
                    result.Add(block);
                }
            }
            return result;
        }

        /// <summary>
        /// Clears the accumulators that the crop manager fills through the Add methods of this
        /// class. Without the reset, a second call in one calculation would double them.
        /// </summary>
        protected virtual void ApplyCropManagement()
        {
            _animalProduct = new CompositeNutrient();
            _soilNutrients = new YearDataNutrient(CropYearData.CROP_YEARS);
            _residualRemoved = new YearDataNutrient(CropYearData.CROP_YEARS);
            SeedWeightDefault = 0;
            RegrassArea = 0;
            _ghgMethane = 0;
            _ghgResidueN20 = 0;
            for (int year = 0; year < CropYearData.CROP_YEARS; year++)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    _animalUrine[year][month].Zero();
                    _product[year][month].Zero();
                }
            }
            // The crop manager receives the current water arrays, so the water balance must run
            // before this method.
            CropManager.ApplyCropManagement(_waterTranspirationLoss, _waterEvaporationLoss, _soilMoisture, _soilWater);
        }

        protected override void CreatePastureOtherValues(BlockOtherValuesReportType report)
        {
            report.AddValue("FieldCapacityLucerne", "Field capacity (mm to 150cm)", _soilWater.FieldCapacity.Round().ToString("0"));
            report.AddValue("WiltingPointLucerne", "Wilting point (mm to 150 cm)", _soilWater.WiltingPoint.Round().ToString("0"));
            report.AddValue("AWCLucerne", "AWC (mm to 150 cm)", (_soilWater.FieldCapacity - _soilWater.WiltingPoint).Round().ToString("0"));
        }

        protected override void SetUpLineCharts(int years)
        {
            base.SetUpLineCharts(years);
            for (int i = CropYearData.BASE_YEAR; i < years; i++)
            {
                // These series names are the keys ApplyNitrogenModel passes to GetSeries, so a
                // name changed here must also be changed there.
                NPoolsReport.AddSeries(new LineChartSeriesReportType("Plant", "Plant N", i) { LineColor = System.Drawing.Color.Blue });
                NPoolsReport.AddSeries(new LineChartSeriesReportType("ResidualRoot", "Residue root N", i) { LineColor = System.Drawing.Color.MediumSlateBlue });
                NPoolsReport.AddSeries(new LineChartSeriesReportType("ResidualStover", "Residue stover N", i) { LineColor = System.Drawing.Color.DarkRed });
            }
        }

        protected virtual double GetNitrogenModelInitialMineralisation()
        {
            CropLandUsage land = CropManager.PriorUsageOfLand;
            // Returns 10 for grazed pasture and both regrowth crops, 30 for Maizemedium, and 15
            // for everything else.
            if (land.CropUsed == CropSeqNumEnum.Grazedpasture || land.CropUsed == CropSeqNumEnum.Regrowthseedclover ||
                land.CropUsed == CropSeqNumEnum.Regrowthseedryegrass)
                return 10;
            else if (land.CropUsed == CropSeqNumEnum.Maizemedium)
                return 30;
            else if (land.CropUsed == CropSeqNumEnum.Regrowthseedclover)
                return 20;
            else
                return 15;
        }

        /// <summary>
        /// Calculates the amount of nutrients decomposed from the residul nutrients
        /// </summary>
        /// <param name="land">The land</param>
        /// <param name="nutrient">The nutrient to calculate</param>
        /// <param name="soilWaterContents">The soil water contents</param>
        /// <param name="temperature">The temperature</param>
        /// <returns>The decomposed nutrients</returns>
        private double CalculateResidualDecomposition(CropLandUsage land, NutrientEnum nutrient, double soilWaterContents, double temperature)
        {
            double root = 0;
            double stover = 0;
            double effectOfCultivation = land.EffectOfCultivation;

            // N, P and S in roots decay by the root rate times soil water times temperature, and
            // in stover by the stover rate times the cultivation effect. Other nutrients lose half
            // their pool on each call.
            if (nutrient == NutrientEnum.N || nutrient == NutrientEnum.P || nutrient == NutrientEnum.S)
            {
                root = land.ResidualRootNutrients[nutrient].Value * land.KoRoots * soilWaterContents * temperature;
                stover = land.ResidualStoverNutrients[nutrient].Value * land.KoStover * effectOfCultivation;
            }
            else
            {
                root = land.ResidualRootNutrients[nutrient].Value * 0.5;
                stover = land.ResidualStoverNutrients[nutrient].Value * 0.5;
            }
            // If the computed loss is larger than the pool, the returned amount is cut to what was
            // there. For example, a pool of 10 with a loss of 12 returns 10 and leaves 0.
            land.ResidualRootNutrients[nutrient].Value -= root;
            if (land.ResidualRootNutrients[nutrient].Value < 0)
            {
                root += land.ResidualRootNutrients[nutrient].Value;
                land.ResidualRootNutrients[nutrient].Value = 0;
            }
            land.ResidualStoverNutrients[nutrient].Value -= stover;
            if (land.ResidualStoverNutrients[nutrient].Value < 0)
            {
                stover += land.ResidualStoverNutrients[nutrient].Value;
                land.ResidualStoverNutrients[nutrient].Value = 0;
            }
            return root + stover;
        }

        /// <summary>
        /// Cultivation effect on stover decomposition: 1 for rotavated, 0.5 for ploughed or
        /// topsoiled, 0 otherwise.
        /// </summary>
        private double GetPotasiumIncorporated(TillagesEnum tillages)
        {
            switch (tillages)
            {
                case TillagesEnum.Rotavated:
                    return 1;
                case TillagesEnum.Ploughed:
                case TillagesEnum.Topsoiled:
                    return 0.5;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Averages soil test values over the assessment year, using the most recently sown crop's
        /// entered or typical values, or farm defaults when no crop value applies.
        /// </summary>
        private void CalculateSoilTests()
        {
            CropSeqNumEnum lastActiveCrop = CropManager.PriorUsageOfLand.CropUsed;
            bool fromYear;
            double op = 0, qc = 0, ca = 0, mg = 0, na = 0, so = 0;
            SoilTestsType test = null;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                fromYear = CropManager.IsCurrentAssessmentYear(land.Year);
                if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                    lastActiveCrop = land.CropUsed;
                if (fromYear)
                {
                    test = new SoilTestsType();
                    // Crop values apply only after a crop other than grazed pasture or bare ground
                    // was sown. Zero entries fall back to the crop's typical value, with Na
                    // defaulting to 8 and SO4 to 15.
                    if (lastActiveCrop > 0 && lastActiveCrop != CropSeqNumEnum.Grazedpasture &&
                        lastActiveCrop != CropSeqNumEnum.Bareground)
                    {
                        test.OlsenP = (land.CropDetail.Crop.OlsenP == 0) ? Convert.ToInt32(CropData.GetCropData(lastActiveCrop,
                            CropDataEnum.Crop_typOlsenP)) : land.CropDetail.Crop.OlsenP;
                        test.QTK = (land.CropDetail.Crop.QTK == 0) ? Convert.ToInt32(CropData.GetCropData(lastActiveCrop,
                            CropDataEnum.Crop_typQTK)) : land.CropDetail.Crop.QTK;
                        test.QTCa = (land.CropDetail.Crop.QTCa == 0) ? Convert.ToInt32(CropData.GetCropData(lastActiveCrop,
                            CropDataEnum.Crop_typQTCa)) : land.CropDetail.Crop.QTCa;
                        test.QTMg = (land.CropDetail.Crop.QTMg == 0) ? Convert.ToInt32(CropData.GetCropData(lastActiveCrop,
                            CropDataEnum.Crop_typQTmg)) : land.CropDetail.Crop.QTMg;
                        test.QTNa = (land.CropDetail.Crop.QTNa == 0) ? 8 : land.CropDetail.Crop.QTNa;
                        test.QTSO4 = 15;
                    }
                    // A zero Olsen P means no crop value applied, so all tests are taken from the
                    // defaults for the prior grazing animal type.
                    if (test.OlsenP == 0)
                    {
                        GetSoilTest(test, _block.CropPriorGrazing.AnimalType);
                    }
                    op = op + test.OlsenP;
                    qc = qc + test.QTK;
                    ca = ca + test.QTCa;
                    mg = mg + test.QTMg;
                    na = na + test.QTNa;
                    so = so + test.QTSO4;
                }
            }
            // The totals are divided by 12, one per month of the assessment year.
            Soil.Tests.OlsenP = op / 12;
            Soil.Tests.QTK = qc / 12;
            Soil.Tests.QTCa = ca / 12;
            Soil.Tests.QTMg = mg / 12;
            Soil.Tests.QTNa = na / 12;
        }

        private void CalculateMineralisation()
        {
            // P and S mineralise at 10% of N, which includes the deficit from the nitrogen model.
            // For example, 120 kg N gives 12 of each; the other nutrients are zero.
            Budget.Mineralisation[NutrientEnum.P].Value = Budget.Mineralisation[NutrientEnum.N].Value * 0.1;
            Budget.Mineralisation[NutrientEnum.K].Value = 0;
            Budget.Mineralisation[NutrientEnum.S].Value = Budget.Mineralisation[NutrientEnum.N].Value * 0.1;
            Budget.Mineralisation[NutrientEnum.Ca].Value = 0;
            Budget.Mineralisation[NutrientEnum.Mg].Value = 0;
            Budget.Mineralisation[NutrientEnum.Na].Value = 0;
        }

        private void ApplyResidualRemoved()
        {
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                Budget.Residuals.PlusEquals(_residualRemoved[this.CropManager.IndexOfAssessmentYear][month]);
            }
        }

        /// <summary>
        /// Works out urine N and K losses in two parts: urine from enterprises moving over the
        /// block, and urine recorded directly on the crop. Each feeds the budget, the saved-N
        /// figures and the reports.
        /// </summary>
        private void CalculateUrineLeaching(MonthDataDouble monUrineN, MonthDataDouble monUrineK, double leaching, MonthDataDouble pastureAddedNitrogen)
        {
            var totVolatisation = 0.0;
            var totDenitrification = 0.0;
            var totLeachingN = 0.0;
            var urineVolatisation = 0.0;
            var urineDentrification = 0.0;
            var urineLeaching = 0.0;
            var model = new UrineModel(this.FarmManager);
            // Potassium loss factor from soil K (QTK converted) plus fertiliser K and the block's
            // leach potential.
            double Q12 = (Soil.Tests.QTK * SoilData.QTK_Conv) + Budget.FertiliserNutrients[NutrientEnum.K].Value;
            double K0L12 = CalculatePotassiumLeachPotential();
            double K_loss = BlockModelHelper.CalculatePotassiumLossFactor(this.Soil, K0L12, Q12, false);
            var monthlyPotassiumLoss = 0.0;

            var mnUptake = this.GetUrineUptakeFactors(this.Climate.MonthlyTemperature);
            MonthDataDouble monWaterNeed = new MonthDataDouble();
            MonthData<bool> isGrazed = new MonthData<bool>();
            var monWaterFrac = new MonthDataDouble();
            var fTemp = new MonthDataDouble();
            var Nhold = 110.0;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (!CropManager.IsCurrentAssessmentYear(land.Year)) continue;
                var month = land.Month;
                monWaterNeed[month] += (_waterTranspirationLoss.Base[month] + _waterEvaporationLoss.Base[month]);
                isGrazed[month] = this.FarmManager.IsGrazingPasture(this.EnterpriseManager, month);
                monWaterFrac = _waterDrainage.Base;
                fTemp[month] = Climate.GetFTemp(Climate.MonthlyTemperature[month]);
                if (!CropManager.IsCropFromPasture(land))
                {
                    if (!new CropSeqNumEnum[] { CropSeqNumEnum.Grazedpasture, CropSeqNumEnum.Cutandcarry, CropSeqNumEnum.Regrowthseedclover, CropSeqNumEnum.Regrowthseedryegrass }.Contains(land.CropUsed))
                    {
                        // For months of crops not from pasture, other than pasture-like crops, the
                        // urine uptake factor is the crop's N uptake times 1.4 over 110. For
                        // example, an uptake of 22 gives 0.28.
                        mnUptake[month] = this.CropManager.Uptake[land.Year][land.Month][NutrientEnum.N].Value * 1.4 / Nhold;
                    }
                }
            }

            var usage = new BlockUrineNitrogenLeachingReportType { BlockID = this.ID };
            // Gets or creates the urine report entry for an enterprise, so each enterprise has one
            // entry per block.
            Func<int, UrineNitrogenLeachingType> getUrineNitrogenLeaching = (enterpriseId) =>
            {
                var r = usage.UrineReport.SingleOrDefault(p => p.EnterpriseID == enterpriseId);
                if (r == null)
                {
                    r = new UrineNitrogenLeachingType { EnterpriseID = enterpriseId };
                    usage.UrineReport.Add(r);
                }
                return r;
            };

            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                var month = land.Month;
                isGrazed[month] = isGrazed[month] || IsAnimalGrazingPasture(land);
                if (!CropManager.IsCurrentAssessmentYear(land.Year))
                {
                    continue;
                }

                foreach (BlockEnterprise enterprise in this.EnterpriseMovement)
                {
                    var urineReport = getUrineNitrogenLeaching(enterprise.Enterprise.Id);
                    urineReport.WaterMovement.Add(new MonthValueType { Month = month, Number = monWaterFrac[month] });
                    urineReport.Uptake.Add(new MonthValueType { Month = month, Number = mnUptake[month] });

                    var nLoad = enterprise.UrineDeposited[month][NutrientEnum.N].Value;
                    var kLoad = enterprise.UrineDeposited[month][NutrientEnum.K].Value;
                    // Enterprises with no urine N or K this month add no losses, after their water
                    // and uptake points have been recorded.
                    if ((nLoad <= 0) && (kLoad <= 0))
                    {
                        continue;
                    }

                    if (kLoad > 0)
                    {
                        double K_loss2 = enterprise.Enterprise.PotassiumLossFactorFromUrine;
                        if (this.Budget.TotalDrainage > 0)
                        {
                            // K loss follows each month's share of annual drainage. For example,
                            // 10 kg K with factors 0.1 and 0.5 in a month with 50 of 200 mm
                            // drainage gives 0.125.
                            monthlyPotassiumLoss += kLoad * K_loss * K_loss2 * _waterDrainage[land.Year][land.Month] / this.Budget.TotalDrainage;
                        }
                    }

                    if (nLoad > 0)
                    {
                        var args = new UrineModel.EnterpriseNitrogenLossFactorArgs();
                        model.GetNitrogenLossForEnterprise(enterprise.Enterprise, enterprise.Enterprise.PercentageOfMale,
                            args);
                        args.SetLeachingFactor(enterprise.Enterprise);
                        var e = this.EnterpriseManager.SingleOrDefault(p => p.Enterprise.Id == enterprise.Enterprise.Id);

                        double dclefm = 0.0,
                            dcdefm = 0.0;
                        // DCD effects apply only when the enterprise is also in the block's
                        // grazing list; otherwise they are zero.
                        if (e != null)
                        {
                            dclefm = e.DCDLeaching[month];
                            dcdefm = e.DCDN20[month];
                        }

                        model.GetMonthUrineNitrogenLosses(land.Month, this.Climate, this._soilWater, this._soilMoisture.Base,
                            nLoad, dclefm, dcdefm, args, Budget.TotalIrrigation > 0,
                            BlockModelHelper.CalculateDenitrificationPuggingFactorTime(this, land.Month, this.FarmManager.IsGrazingPasture(this.EnterpriseManager, month)),
                            Soil.Settings.NImmobilisationPotential, GreenhouseGasEmissions.EmissionFactors.Denitrication[month], pastureAddedNitrogen, fTemp, mnUptake, monWaterFrac,
                            monWaterNeed, Climate.MonthlyPET, ref urineVolatisation, ref urineDentrification, ref urineLeaching,
                            ref totVolatisation, ref totDenitrification, ref totLeachingN);

                        // The totals come back through the ref arguments of the urine model and
                        // are added to the budget.
                        Budget.UrineVolatisation[NutrientEnum.N].Value += totVolatisation;
                        Budget.UrineDenitrification[NutrientEnum.N].Value += totDenitrification;
                        Budget.UrineLeachOut[NutrientEnum.N].Value += totLeachingN;
                        this.NitrogenSaved.Volatisation += urineVolatisation;
                        this.NitrogenSaved.Dentrification += urineDentrification;
                        this.NitrogenSaved.Leaching += urineLeaching;

                        urineReport.NitrogenAdded.Add(new MonthValueType { Month = month, Number = nLoad });
                        urineReport.NitrogenLeached.Add(new MonthValueType { Month = month, Number = totLeachingN });
                    }
                }

                if (monUrineN[land.Month] > 0)
                {
                    var totalN = 0.0;
                    var type = AnimalTypesEnum.Undefined;
                    // The animal type for crop urine follows the pre-crop grazing after grazed
                    // pasture, the crop's grazing when sown, or the defoliation grazing otherwise.
                    if ((this.CropManager.LandManagement.Previous(land).CropUsed == CropSeqNumEnum.Grazedpasture) &&
                        (land.CropUsed != CropSeqNumEnum.Nocropuptake))
                    {
                        type = ((ArableCropBlockType)this.Block).CropPriorGrazing.AnimalType;
                    }
                    else if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                    {
                        type = land.CropDetail.Crop.AnimalGrazingPasture.AnimalType;
                    }
                    else
                    {
                        type = land.CropDetail.CropDefoliationGrazing.AnimalType;
                    }

                    LivestockEnterprise enterpriseBase = null;
                    if (type == AnimalTypesEnum.Malecattle)
                    {
                        // For male cattle, a beef enterprise with 100% males is built. Female
                        // cattle use a default beef enterprise and anything else uses sheep.
                        totalN = 100;
                        enterpriseBase = new BeefEnterprise(new BeefEnterpriseType { MalePercentage = (int)totalN });
                    }
                    else if (type == AnimalTypesEnum.Femalecattle)
                    {
                        enterpriseBase = new BeefEnterprise();
                    }
                    else
                    {
                        enterpriseBase = new SheepEnterprise();
                    }

                    var nLoading = monUrineN[land.Month];
                    var kLoading = monUrineK[land.Month];
                    if (kLoading > 0)
                    {
                        double K_loss2 = enterpriseBase.PotassiumLossFactorFromUrine;
                        if (this.Budget.TotalDrainage > 0)
                        {
                            monthlyPotassiumLoss += kLoading * K_loss * K_loss2 * (_waterDrainage[land.Year][land.Month] / this.Budget.TotalDrainage);
                        }
                    }
                    var args = new UrineModel.EnterpriseNitrogenLossFactorArgs();
                    args.SetLeachingFactor(enterpriseBase);
                    model.GetNitrogenLossForEnterprise(enterpriseBase, totalN, args);
                    model.GetMonthUrineNitrogenLosses(land.Month, Climate, _soilWater, _soilMoisture[land.Year],
                        nLoading, 0, 0, args, Budget.TotalIrrigation > 0,
                        BlockModelHelper.CalculateDenitrificationPuggingFactorTime(this, land.Month, this.FarmManager.IsGrazingPasture(this.EnterpriseManager, month)),
                        Soil.Settings.NImmobilisationPotential, GreenhouseGasEmissions.EmissionFactors.Denitrication[month], pastureAddedNitrogen, fTemp, mnUptake, monWaterFrac, monWaterNeed,
                        Climate.MonthlyPET, ref urineVolatisation, ref urineDentrification, ref urineLeaching,
                        ref totVolatisation, ref totDenitrification, ref totLeachingN);

                    Budget.UrineVolatisation[NutrientEnum.N].Value += totVolatisation;
                    Budget.UrineDenitrification[NutrientEnum.N].Value += totDenitrification;
                    Budget.UrineLeachOut[NutrientEnum.N].Value += totLeachingN;
                    this.NitrogenSaved.Volatisation += urineVolatisation;
                    this.NitrogenSaved.Dentrification += urineDentrification;
                    this.NitrogenSaved.Leaching += urineLeaching;
                }
                ChangeInNPoolsReport.GetSeries("Volatilisation", CropYearData.CROP_YEARS - 1).AddToPoint(month, totVolatisation);
                ChangeInNPoolsReport.GetSeries("Denitrification", CropYearData.CROP_YEARS - 1).AddToPoint(month, totDenitrification);
                ChangeInNPoolsReport.GetSeries("Leaching", CropYearData.CROP_YEARS - 1).AddToPoint(month, totLeachingN);
            }

            // Total urine K loss is the sum over all months, and Ca loss is set at 0.786 times the
            // urine N leached.
            Budget.UrineLeachOut[NutrientEnum.K].Value = monthlyPotassiumLoss;
            Budget.UrineLeachOut[NutrientEnum.Ca].Value = Budget.UrineLeachOut[NutrientEnum.N].Value * 0.786;
        }

        /// <summary>
        /// Fills in shares only when the given enterprises total zero: by each farm enterprise's
        /// share of energy demand, else by share of stock units, else a single sheep enterprise at
        /// 100.
        /// </summary>
        private void GetPercentageOfStockUnitsOnFarm(MonthEnum month, List<EnterpriseOnBlock> animals)
        {
            var total = animals.Sum(p => p.PercentageOfPastureConsumed);
            if (total == 0)
            {
                var demand = FarmManager.Enterprises.Sum(p => p.MEIntake.Requirements[month]);
                if (demand > 0)
                {
                    if (animals.IsEmpty())
                    {
                        double percentage = 0;
                        foreach (var item in FarmManager.Enterprises)
                        {
                            // For example, demands of 300 and 100 give 75% and 25%. Enterprises
                            // with zero demand are not added.
                            percentage = (item.MEIntake.Requirements[month] / demand) * 100;
                            if (percentage > 0)
                            {
                                animals.Add(EnterpriseOnBlockFactory.Create(this, item, null, percentage));
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in animals)
                        {
                            item.PercentageOfPastureConsumed = ((item.Enterprise.MEIntake.Requirements[month] / demand) * 100);
                        }
                    }
                }
                else
                {
                    total = FarmManager.Enterprises.GetTotalStockUnits();
                    if (total > 0)
                    {
                        foreach (var item in FarmManager.Enterprises)
                        {
                            // Stock units set shares for existing entries and add the missing
                            // ones.
                            var percentage = ((item.RSU / total) * 100);
                            var found = animals.SingleOrDefault(p => p.Enterprise.Id == item.Id);
                            if (found == null)
                            {
                                animals.Add(EnterpriseOnBlockFactory.Create(this, item, null, percentage));
                            }
                            else
                            {
                                found.PercentageOfPastureConsumed = percentage;
                            }
                        }
                    }
                    else if (animals.IsEmpty())
                    {
                        animals.Add(EnterpriseOnBlockFactory.Create(this, new SheepEnterprise(), null, 100));
                    }
                }
            }
        }

        /// <summary>
        /// Decomposes all nutrients of the given earlier month's residues and returns only the N.
        /// At the final month it also records the residue that remains as start or end stock.
        /// </summary>
        private double CalculateResidualDecompositionNitrogenModel(CropLandUsage land, CropLandUsage previous, double temperature, double soilWaterContents)
        {
            double totalN = 0;
            double effectOfCultivation = 0;

            // In the first month after cultivation, the earlier month's cultivation effect is
            // raised to this practice's effect if that is larger, and never lowered.
            if (land.MonthsAfterCropCultivation == 1)
            {
                effectOfCultivation = GetPotasiumIncorporated(land.CultivationPractice);
                if (effectOfCultivation > previous.EffectOfCultivation)
                {
                    previous.EffectOfCultivation = effectOfCultivation;
                }
            }
            foreach (NutrientEnum key in System.Enum.GetValues(typeof(NutrientEnum)))
            {
                double nutrients = CalculateResidualDecomposition(previous, key, soilWaterContents, temperature);
                if (key == NutrientEnum.N)
                {
                    totalN += nutrients;
                }

                if (land.Month == CropManager.LandManagement.FinalMonth)
                {
                    double state = previous.ResidualRootNutrients[key].Value + previous.ResidualStoverNutrients[key].Value;
                    // Residues remaining at the final month of the first data year are the start
                    // stock; later years give the end stock.
                    if (land.Year == CropManager.IndexOfFirstYearData)
                    {
                        _startStoverNutrients[key].Value += state;
                    }
                    else
                    {
                        _endStoverNutrients[key].Value += state;
                    }
                }
            }

            return totalN;
        }

        protected override void CalculatePhosphorusLossFactor(EffluentLossArgs args, EffluentLossArgs moleArgs)
        {
            // Crop blocks double the water and fertiliser runoff factors before the base
            // phosphorus loss calculation.
            args.WaterRunOffFactor = 2;
            args.FertiliserRunOfFactor = 2;
            base.CalculatePhosphorusLossFactor(args, moleArgs);
        }

        private void ApplyGreenHouseGasEnergy(double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
        {
            this.FarmManager.GreenhouseGas.BlockGreenHouseEmissionsFertiliser(this);
            this.FarmManager.GreenhouseGas.BlockGreenhouseEmissionsOther(this, mmIrrigationCentre, mmIrrigationRotorainer,
                mmIrrigationKline);
            var n20Factor = GreenhouseGasEmissions.EmissionFactors.FactorN20.GetAsProportion();
            // Urine and fertiliser N2O use the farm N2O factor; the fertiliser part also takes the
            // base year's volatilisation.
            ApplyGreenHouseGasNitrogenUrine(GreenhouseGasEmissions.EmissionFactors.FactorN20);
            ApplyGreenHouseGasNitrogenFertiliser(GreenhouseGasEmissions.EmissionFactors.FactorN20, _fertiliserNitrogenVolitisation.Base);
        }

        /// <summary>
        /// Crop spray CO2 for the assessment year. Crops in the dormant list add a twelfth of their
        /// annual figure each month, and a sown month adds the full figure. For example, 30 per ha
        /// over 10 ha gives 25 per dormant month and 300 per sowing.
        /// </summary>
        private void ApplyGreenhouseGasCropSpay()
        {
            bool isDormant = false;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (CropManager.IsCurrentAssessmentYear(land.Year))
                {
                    isDormant = new CropSeqNumEnum[] { CropSeqNumEnum.Nocropuptake, CropSeqNumEnum.Grazedpasture, CropSeqNumEnum.Cutandcarry,
                        CropSeqNumEnum.TurnipsBulb, CropSeqNumEnum.TurnipsLeafy, CropSeqNumEnum.Regrowthseedclover, CropSeqNumEnum.Regrowthseedryegrass }.Contains(land.CropUsed);
                    if (isDormant)
                    {
                        this.GreenhouseGasEmissions.ChemSpray += CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_CO2Spray) * Area / 12;
                    }
                    else if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                    {
                        this.GreenhouseGasEmissions.ChemSpray += CropData.GetCropData(land.CropUsed, CropDataEnum.Crop_CO2Spray) * Area;
                    }
                }
            }
        }

        /// <summary>
        /// Spreads yield emissions over sources in proportion. When the total is zero, all of it is
        /// put on the Crop source.
        /// </summary>
        private void ApplyGreenHouseGasCropSource()
        {
            var sum =  this.CropManager.YieldEmissionsGHG.GetTotal();
            if (sum > 0)
            {
                this.CropManager.YieldEmissionsGHG.ProportionOver(sum);
            }
            else
            {
                this.CropManager.YieldEmissionsGHG.GhGSource[GhGSourceEnum.Crop] = 1;
            }
        }

        /// <summary>
        /// Adds 35 diesel per sown assessment month. A defoliation month adds 25 when its method is
        /// undefined, but only for the first defoliation after each sowing, or the first before any
        /// sowing.
        /// </summary>
        private void ApplyGreenHouseGasEnergyFuelUsage()
        {
            double dieselUsed = -1;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (CropManager.IsCurrentAssessmentYear(land.Year))
                {
                    if (land.CropDetail.ManagementOption == CropManagementEnum.Cropsown)
                    {
                        this.GreenhouseGasEmissions.DieselUsage += 35;
                        dieselUsed = 35;
                    }
                    if (dieselUsed != 0)
                    {
                        if (land.CropDetail.ManagementOption == CropManagementEnum.Defoliation ||
                            land.CropDetail.ManagementOption == CropManagementEnum.Defoliation)
                        {
                            if (land.CropDetail.CropDefoliationGrazing.DefoliationMethod == DefoliationMethodEnum.Undefined)
                            {
                                this.GreenhouseGasEmissions.DieselUsage += 25;
                            }
                            dieselUsed = 0;
                        }
                    }
                }
            }
        }

        private void ApplyGreenHouseGasOrganic(int year, MonthEnum month)
        {
            // Organic emissions apply only when soil carbon is above 10 and the given month is
            // grazed pasture.
            if (this.Soil.Carbon > 10 && CanApplyGreenHouseGasOrganic(year, month))
            {
                FarmManager.GreenhouseGas.BlockGreenhouseEmissionsCropOrganic(this, this.Area);
            }
        }

        private void ApplyGreenHouseGasResidue()
        {
            var n20 = _ghgResidueN20;
            var methane = _ghgMethane;
            FarmManager.GreenhouseGas.BlockGreenhouseEmissionsCropResidue(this, n20, methane, Area);
        }

        protected virtual bool CanApplyGreenHouseGasOrganic(int year, MonthEnum month)
        {
            CropLandUsage land = CropManager.LandManagement.Get(year, month);
            return (land.CropUsed == CropSeqNumEnum.Grazedpasture);
        }

        /// <summary>
        /// Daily soil water balance over every day of every crop year. It fills the monthly water
        /// arrays and the daily runoff, drainage and rainfall series, tops up irrigation to
        /// scheduled rates, and returns the assessment year's surface runoff.
        /// </summary>
        protected double CalculateWaterRunOff()
        {
            // All monthly water arrays are replaced, so values from an earlier run do not carry
            // over.
            _soilMoisture = new CropYearData();
            _waterDrainage = new CropYearData();
            _waterIrrigation = new CropYearData();
            _waterEvaporationLoss = new CropYearData();
            _waterTranspirationLoss = new CropYearData();

            double fieldCapacity150Cm = 1.75 * _soilWater.FieldCapacity;
            var dailySoilMoisture = new double[CropYearData.CROP_YEAR_DAYS];
            double TAW = this._soilWater.FieldCapacity - this._soilWater.WiltingPoint;

            double surfaceRunOffLoss = 0;
            double drainageLoss = 0;
            double transpirationLoss = 0;
            double totalCalculatedRain = 0;
            double totalRain = 0;
            double totalIrrigation = 0;
            var monthlyIrrigation = new CropYearData();
            var monthlyOutwashLoss = new CropYearData();
            var monthlyExtraDrainage = new CropYearData();
            int rainCategory = MetOfficeData.GetRainCategory(Climate);
            double fcb = this.Soil.GetHydroGamma();
            double AWCD = 3 * this._soilWater.FieldCapacity / 4;
            double weFilled = 1.0 / ((1 + ((1 * _soilWater.FieldCapacity - AWCD) / (0.5 * _soilWater.FieldCapacity + Math.Abs(1 * _soilWater.FieldCapacity - AWCD))))/2);
            double conOC = 1 / (AWCD / (AWCD + fcb * _soilWater.FieldCapacity));

            // Saturated conductivity falls with clay content. For example, 20% clay gives about 53
            // before the soil, slope, compaction and drainage factors.
            double ws90 = 90.54 * Math.Exp(-0.0267 * this.Soil.Clay);
            double ksat = ws90 * weFilled * conOC;
            ksat = ksat * SlopeData.GetKsrf(this.Topography);
            if (this.Soil.Description.IsCompacted)
            {
                ksat = ksat * 0.8;
            }
            if (this.Soil.Drainage.ProportionDrained > 0)
            {
                // Artificial drainage raises ksat by four times the drained share. For example,
                // 0.5 drained triples it.
                ksat = ksat + (ksat * 4 * this.Soil.Drainage.ProportionDrained);
            }

            double K0 = this.Soil.GetPotassiumDrainageSaturation(this.GetCurrentProfileDrainageClass());
            double etadjs = MetOfficeData.GetPETAdjustment(Climate);
            double forcastedRain = 0;
            double evaporationFactor = GetEvaportationFactor(MonthEnumEnumerator.Previous(CropManager.LandManagement.FinalMonth));
            // Soil water at the start of the run is set from the evaporation factor of the month
            // before the final month.
            AWCD = ((_soilWater.FieldCapacity - _soilWater.WiltingPoint) * evaporationFactor) + _soilWater.WiltingPoint;
            var evaporationLayerWater = _soilWater.GetAtLayer(0);
            double availableEvaporation = evaporationLayerWater.FieldCapacity * GetEvaportationFactor(CropManager.LandManagement.FinalMonth);
            var availableWaterInRoots = CropManager.LandManagement.First().PotentialAvailableWaterInRoots;
            double transpirationThreshold = _soilWater.WiltingPoint * availableWaterInRoots / TAW;
            double limitedAvailableWater = transpirationThreshold + (AWCD - _soilWater.WiltingPoint) / TAW * availableWaterInRoots;
            double fieldWaterContentDepth075 = availableWaterInRoots * 0.5;
            double dayRain = 0, dayRain150 = 0, snowFall = 0, rootDepthChange = 0;
            double dailyIrrigation = 0, extraDrainage = 0, outwash = 0, forecastedIrrigation = 0;
            int noDayOfWholeYear = 0;
            double noDayOfTemp = 0;
            int monStart = 0;
            CropLandUsage prevLand = CropManager.PriorUsageOfLand;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                monStart = DataConstants.MonthStartDays[land.Month] - 1;
                // Daily series are laid out with the highest crop year index first, and lower
                // years follow in blocks of DaysInYear.
                noDayOfWholeYear = (CropYearData.CROP_YEARS - land.Year - 1) * DataConstants.DaysInYear;
                noDayOfTemp = CalendarHelper.DaysInMonth(land.Month);
                dayRain = MetOfficeData.GetMonthlyRainAdjustment(land.Month, rainCategory, Climate.MonthlyRainFall[land.Month]);

                // As roots deepen, the water the plant can reach grows by AWCD times the root
                // change over total available water, and the transpiration limits move with it.
                if (land.Index > 1)
                {
                    availableWaterInRoots = land.PotentialAvailableWaterInRoots;
                    rootDepthChange = availableWaterInRoots - prevLand.PotentialAvailableWaterInRoots;
                    limitedAvailableWater += AWCD * rootDepthChange / TAW;
                    transpirationThreshold = _soilWater.WiltingPoint * availableWaterInRoots / TAW;
                    fieldWaterContentDepth075 = availableWaterInRoots * 0.5;
                }
                prevLand = land;
                for (int i = 0; i < noDayOfTemp; i++)
                {
                    forcastedRain = MetOfficeData.GetForecastedRainFall(monStart, rainCategory, 1);
                    dayRain150 = forcastedRain * dayRain;
                    snowFall = Climate.SnowFall[land.Month] / noDayOfTemp;
                    // Irrigation for the day is sized from field capacity, current soil water and
                    // the day's rain and snow, and may cause extra drainage and outwash.
                    if (IrrigationManager.IsIrrigationAppliedOnMonth(land.Year, land.Month))
                    {
                        var irrigation = GetIrrigation(land.Year, land.Month);
                        forecastedIrrigation = irrigation.GetForecastedRainFall(monStart, rainCategory, 2);
                        dailyIrrigation = DailyIrrigation(irrigation, _soilWater.FieldCapacity, AWCD, TAW,
                            dayRain150 + snowFall + forecastedIrrigation, monthlyIrrigation[land.Year][land.Month]);
                        extraDrainage = GetExtraDrainageAndOutWash(irrigation, dailyIrrigation, ref outwash);
                    }
                    else
                    {
                        extraDrainage = 0;
                        outwash = 0;
                        dailyIrrigation = 0;
                    }
                    monthlyIrrigation[land.Year][land.Month] += dailyIrrigation;

                    double dayWaterIn = dayRain150 + dailyIrrigation + snowFall;

                    var pet = MetOfficeData.GetDailyPET(monStart, Climate, dayWaterIn) * etadjs;
                    var cover = GetKCover(land.Year, land.Month);
                    // Soil evaporation is zero on any day with rain, snow or irrigation. It is
                    // also capped by water held in the surface layer.
                    var evaporation = GetAvailableEvaporation(pet, dayWaterIn, cover);
                    evaporation = Math.Min(availableEvaporation, evaporation);
                    var transpiration = pet * cover * GetTranspirationReduction(limitedAvailableWater, transpirationThreshold,
                        fieldWaterContentDepth075);
                    totalCalculatedRain = evaporation + transpiration;
                    var waterRunOff = 0.0;
                    var drainageRunOff = 0.0;
                    // This call updates AWCD, the soil water carried to the next day, through its
                    // ref argument, and returns the day's runoff and drainage.
                    MetOfficeData.GetDailyWater(dayWaterIn, pet, ksat, fcb, this._soilWater.FieldCapacity,
                        this._soilWater.WiltingPoint, fieldCapacity150Cm, K0 * 1000, PugOccurenceEnum.Rare, land.Month, totalCalculatedRain,
                        ref waterRunOff, ref drainageRunOff, ref AWCD);

                    var rootWaterFactor = land.PotentialAvailableWaterInRoots / TAW * 1.4;
                    availableEvaporation += dayWaterIn - evaporation - transpiration * rootWaterFactor - waterRunOff;
                    availableEvaporation = Math.Min(availableEvaporation, evaporationLayerWater.FieldCapacity);
                    limitedAvailableWater += dayWaterIn - evaporation - transpiration - waterRunOff;
                    // The water the plant can reach is kept between the transpiration threshold
                    // and that threshold plus the root-zone water.
                    if (limitedAvailableWater > transpirationThreshold + land.PotentialAvailableWaterInRoots)
                    {
                        limitedAvailableWater = transpirationThreshold + land.PotentialAvailableWaterInRoots;
                    }
                    if (limitedAvailableWater < transpirationThreshold)
                    {
                        limitedAvailableWater = transpirationThreshold;
                    }
                    SurfaceRunOff[monStart + noDayOfWholeYear] = waterRunOff;
                    DrainageRunOff[monStart + noDayOfWholeYear] = drainageRunOff;
                    DailyRainFall[monStart + noDayOfWholeYear] = dayRain150;
                    dailySoilMoisture[monStart + noDayOfWholeYear] = AWCD / _soilWater.SMmax;

                    // Only the assessment year adds to the rain, runoff, drainage, transpiration
                    // and irrigation totals.
                    if (CropManager.IsCurrentAssessmentYear(land.Year))
                    {
                        totalRain = totalRain + dayRain150;
                        surfaceRunOffLoss += waterRunOff;
                        drainageLoss += drainageRunOff;
                        transpirationLoss += transpiration + evaporation;
                        totalIrrigation += dailyIrrigation;
                    }

                    _soilMoisture[land.Year][land.Month] += AWCD;
                    _waterDrainage[land.Year][land.Month] += drainageRunOff;
                    _waterIrrigation[land.Year][land.Month] += dailyIrrigation;
                    _waterTranspirationLoss[land.Year][land.Month] += transpiration;
                    _waterEvaporationLoss[land.Year][land.Month] += evaporation;
                    monthlyOutwashLoss[land.Year][land.Month] += outwash;
                    monthlyExtraDrainage[land.Year][land.Month] += extraDrainage;
                    monStart++;
                }
            }

            OutWashLoss = 0;
            double irrigationRateCalculated = totalIrrigation;
            Budget.TotalIrrigation = totalIrrigation;
            Budget.TotalDrainage = drainageLoss;
            double rate;
            double waterMaxYear = 0;
            MonthEnum irrigationMonthNum = MonthEnum.January;
            int irrigationYearNum = 0;

            foreach (CropLandUsage land in this.CropManager.LandManagement)
            {
                irrigationMonthNum = land.Month;
                irrigationYearNum = land.Year;
                // Turns the summed daily soil water into a monthly mean.
                _soilMoisture[irrigationYearNum][irrigationMonthNum] = _soilMoisture[irrigationYearNum][irrigationMonthNum] / CalendarHelper.DaysInMonth(irrigationMonthNum);
                if (IrrigationManager.IsIrrigationAppliedOnMonth(land.Year, irrigationMonthNum))
                {
                    Action<double> action = (r) =>
                    {
                        double t1 = monthlyOutwashLoss[irrigationYearNum][irrigationMonthNum] + monthlyExtraDrainage[irrigationYearNum][irrigationMonthNum];
                        double t7 = r + monthlyExtraDrainage[irrigationYearNum][irrigationMonthNum];
                        if (CropManager.IsCurrentAssessmentYear(irrigationYearNum))
                        {
                            this.Budget.TotalIrrigation += r + t1;
                            irrigationRateCalculated = irrigationRateCalculated + t1;
                            this.Budget.TotalDrainage = Budget.TotalDrainage + t7;
                            this.OutWashLoss += monthlyOutwashLoss[irrigationYearNum][irrigationMonthNum];
                        }
                        _waterIrrigation[irrigationYearNum][irrigationMonthNum] += r + t1;
                        _waterDrainage[irrigationYearNum][irrigationMonthNum] += t7;
                    };
                    waterMaxYear = 0;
                    var irrigation = GetIrrigation(irrigationYearNum, irrigationMonthNum) as BlockIrrigationData;
                    // If scheduled irrigation less outwash is more than the modelled irrigation,
                    // the difference is added as top-up, along with outwash and extra drainage. A
                    // month with no rate but a method adds only outwash and extra drainage.
                    if (irrigation.Rate > 0)
                    {
                        rate = irrigation.Rate - monthlyOutwashLoss[irrigationYearNum][irrigationMonthNum];
                        if (rate > monthlyIrrigation[land.Year][irrigationMonthNum])
                        {
                            waterMaxYear = rate - monthlyIrrigation[land.Year][irrigationMonthNum];
                        }
                        action(waterMaxYear);
                    }
                    else if (irrigation.Method != IrrigationMethodEnum.None)
                    {
                        action(waterMaxYear);
                    }
                }
            }

            // Actual evapotranspiration is water in minus drainage, runoff and outwash, rounded.
            Budget.TotalAET = (totalRain + Budget.TotalIrrigation + Climate.SnowFall.Sum()
                - (Budget.TotalDrainage + surfaceRunOffLoss + OutWashLoss)).Round();
            // A negative result is taken out of drainage. For example, drainage 400 and a result
            // of −40 scale monthly drainage by 0.9, giving 360 and a result of 0.
            if (Budget.TotalAET < 0)
            {
                foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
                {
                    _waterDrainage.Base[item] = _waterDrainage.Base[item] * ((Budget.TotalDrainage + Budget.TotalAET) / Budget.TotalDrainage);
                }
                Budget.TotalDrainage += Budget.TotalAET;
                Budget.TotalAET = 0;
            }
            GetDenitrate(dailySoilMoisture, _wFPS);
            // The excess is the sum of the top-ups to scheduled rates in the assessment year.
            ExcessIrrigation = Budget.TotalIrrigation - irrigationRateCalculated;
            return surfaceRunOffLoss;
        }

        protected double GetAvailableEvaporation(double eTP, double dailyIn, double cover)
        {
            return dailyIn > 0 ? 0 : eTP * (1 - cover);
        }

        protected virtual void SetAreaUsedAfterCalculation(double area)
        {
            this.Area = area;
        }

        /// <summary>
        /// Comments are added to the block only when there is at least one. The drainage
        /// concentration reads the finalised budget report, so FinaliseBudget must run first.
        /// </summary>
        protected virtual void AddCommentsReports()
        {
            BlockCommentsReportType report = new BlockCommentsReportType();
            CreateAndAddIrrigationComments();
            CreateAndAddEffluentNitrogenBlockComments(report);
            double regionReportUrinCon = GetDrainageCommentReportConcentration();
            CreateAndAddNitrogenRootLossesComments(report, regionReportUrinCon);
            AddChangeSoilTest(report);
            if (report.Comments.Any())
            {
                Block.ListOfReports.Add(report);
            }
        }

        protected virtual void AddChangeSoilTest(BlockCommentsReportType report)
        {
            CompositeNutrient soilTestPerBlockHA = new CompositeNutrient();
            // Single throws InvalidOperationException unless the block has exactly one nutrient
            // budget report.
            var reports = this.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
            var changeInOrganic = reports.Report.ChangeInPools.InOrganicSoilPool.ListOfNutrients;
            soilTestPerBlockHA[NutrientEnum.P].Value = changeInOrganic.Get(NutrientEnum.P).Value;
            soilTestPerBlockHA[NutrientEnum.K].Value = changeInOrganic.Get(NutrientEnum.K).Value;
            soilTestPerBlockHA[NutrientEnum.Mg].Value = changeInOrganic.Get(NutrientEnum.Mg).Value;
            // P, K and Mg changes in the inorganic soil pool go to the soil test comments, with 15
            // passed along.
            CreateAndAddChangeInSoilComments(report, soilTestPerBlockHA, 15);
        }

        protected override bool HasDeer()
        {
            return this.EnterpriseManager.OfType<DeerEnterpriseOnBlock>().Where(p => p.PercentageOfPastureConsumed > 0).Any();
        }

        /// <summary>
        /// Leaching N plus urine N per mm of drainage. For example, 30 plus 10 over 400 mm gives
        /// 0.1, and it is 0 when there is no drainage.
        /// </summary>
        private double GetDrainageCommentReportConcentration()
        {
            double result = 0;
            if (Budget.TotalDrainage > 0)
            {
                var report = this.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
                double drainNCont1 = report.Report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value;
                double urineDrainN = report.Report.NutrientsRemoved.Water.Urine.ListOfNutrients.Get(NutrientEnum.N).Value;
                result = (drainNCont1 + urineDrainN) / Budget.TotalDrainage;
            }
            return result;
        }

        /// <summary>
        /// Stops at the first land usage the crop manager rejects and throws its message.
        /// </summary>
        private void PreValidation()
        {
            string message = string.Empty;
            foreach (CropLandUsage land in CropManager.LandManagement)
            {
                if (!CropManager.IsLandUsageAllowed(land, out message))
                {
                    throw new TalbeVioInvalidDataException(message);
                }
            }
        }

        private void AddOtherValuesReport()
        {
            BlockOtherValuesReportType report = new BlockOtherValuesReportType();
            CreateIrrigationOtherValues(report);
            CreatePastureOtherValues(report);
            CreateFertiliserOtherValues(report);
            Block.ListOfReports.Add(report);
        }

        /// <summary>
        /// Each pastoral block receives the crop's distributed supplement nutrients divided by the
        /// total pastoral area. For example, 500 kg N over 250 ha adds 2 per block.
        /// </summary>
        private void DistributeNutrientsOverPastoral()
        {
            if (FarmManager.AreaOfPastoral > 0)
            {
                foreach (NutrientEnum item in System.Enum.GetValues(typeof(NutrientEnum)))
                {
                    foreach (var block in FarmManager.Blocks)
                    {
                        if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                        {
                            block.Budget.SupplementAddedFromCrop[item].Value += CropManager.SupplementDistributedToBlocks[item].Value / FarmManager.AreaOfPastoral;
                        }
                    }
                }
            }
        }
    }
}
