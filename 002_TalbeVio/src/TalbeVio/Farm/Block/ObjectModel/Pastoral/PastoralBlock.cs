/*
 * Models one pastoral block. It is built from a PastoralBlockType; PreCalculate then sets the
 * water totals, fertiliser, rain nutrients and charts, and Calculate runs the yearly nutrient
 * budget. Calculate follows a fixed order: effluent, irrigation and runoff, the water model,
 * pasture growth, N fixation, product out and pasture concentrations. After that it handles, per
 * nutrient, slow release, transfer, the N model, leaching and immobilisation, followed by urine
 * losses, acidity, balancing, greenhouse gases and reports. Every step reads and writes the shared
 * Budget and block fields, so the order matters. Last, a nested MaintenanceModel searches
 * fertiliser rates through CalculateMaintenance, and the comment and effluent reports built after
 * it read its results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Geographic;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Reports;
using TalbeVio.Model;
using TalbeVio.Enterprise.Dairy;

namespace TalbeVio.Farm.Block.ObjectModel.Pastoral
{
    partial class PastoralBlock : BaseBlock
    {
        #region Private Variables

        /// <summary>
        /// Created inside Calculate. CalculateMaintenance, AddEffluentCostToReport and the comment
        /// builders all read it, so none of them can run before Calculate.
        /// </summary>
        private MaintenanceModel _maintenanceModel;
        private RiparianModel _riparian;
        private DCDModel _dcd;
        /// <summary>
        /// Set by CalculateMinChangeC during the N step of Calculate. Read by ApplyImmobilisation
        /// and ApplyAcidityLosses.
        /// </summary>
        private double _minChangeC;
        private double _totalPotentialEvapoTranspiration;
        private PastoralNutrientBudget _budget;
        private PastoralBlockType _block;

        private MonthDataDouble _wfps = new MonthDataDouble();
        private MonthDataDouble _waterTranspirationLoss = new MonthDataDouble();
        private MonthDataDouble _pastureNitrogenFixation = new MonthDataDouble();
        /// <summary>
        /// Filled by SetTransferToCamp and taken out in the balance and in the soil-change
        /// comments. It is replaced, not added to, on each fill.
        /// </summary>
        private CompositeNutrient _transferToCamp = new CompositeNutrient();
        private CompositeNutrient _transferedToStream;
        /// <summary>
        /// Monthly base-year N added to the soil by the N model, weighted by area share. It is
        /// passed to the urine model.
        /// </summary>
        private MonthDataDouble _pastureAddedNitrogen = new MonthDataDouble();
        /// <summary>
        /// Carbon change values for each organic matter status. CalculateMinChangeC uses them when
        /// no measured change or rate is given.
        /// </summary>
        private Dictionary<OMStatusEnum, double> _changeOM = new Dictionary<OMStatusEnum, double>() { { OMStatusEnum.Largedecrease, -500 }, { OMStatusEnum.Smalldecrease, -250 }, { OMStatusEnum.Nochange, 0 }, { OMStatusEnum.Smallincrease, 250 }, { OMStatusEnum.Largeincrease, 500 } };

        private CompositeNutrient _supplementLeftOverNutrients;
        private CompositeNutrient _supplementFromBlockLeftOverNutrients;
        /// <summary>
        /// The monthly drainage written by CropWaterModel, holding the final simulated year's
        /// values.
        /// </summary>
        private MonthDataDouble _drainage300 = new MonthDataDouble();

        #endregion

        #region Public Properties

        /// <summary>
        /// A missing pasture gives a new empty PastureType on each read, without storing it.
        /// TypeOfPastureApplied, by contrast, stores one.
        /// </summary>
        PastureType Pasture
        {
            get
            {
                if (_block.Pasture == null)
                {
                    return new PastureType();
                }
                return _block.Pasture;
            }
        }

        public CloverLevelsEnum CloverLevel { get; private set; }

        public override BlockNutrientBudget Budget
        {
            get
            {
                if (_budget == null)
                {
                    _budget = new PastoralNutrientBudget(this);
                }
                return _budget;
            }
        }

        #endregion

        #region Constructor

        public PastoralBlock(PastoralBlockType block, FarmManagement analysis)
            : base(analysis)
        {
            // _block is set first, because the Topography property passed to ClimateData below
            // reads it.
            _block = block;
            this.Area = block.Area_ha;
            // Soil is built only when the block has soil data, so later soil-based steps assume it
            // was present.
            if (_block.Soil != null)
            {
                Soil = new SoilData(
                _block.Soil, 
                new SoilDrainage(block.SoilDrainage, _block.Soil.SoilDescription.SoilGroup, _block.Soil.SoilDescription.SoilOrder), 
                _block.AdvSoil);
            }
            Region = analysis.Region;
            Climate = new ClimateData(_block.Climate, analysis.Region, DistanceFromCoast, Topography);
            // Other items
            _riparian = new RiparianModel(_block.GrassFilterStrip);
            _dcd = new DCDModel(this, FarmManager.Scenario.Resources);

            // An unspecified clover level falls back to Medium, which is the level that triggers
            // no clover N adjustment.
            CloverLevel = _block.Pasture.CloverLevelsSpecified ?
                _block.Pasture.CloverLevels : 
                CloverLevelsEnum.Medium;
        }
        #endregion

        public override ParametersSectionItemReportType CreateParameterReport()
        {
            PastoralParameterReport report = new PastoralParameterReport(this);
            return report.CreateReport(string.Empty);
        }
        public override CompositeNutrient GetDefaultSoilTestNutrients(bool hasDairy)
        {
            CompositeNutrient nutrients = new CompositeNutrient();
            // Default soil tests come from the soil group and differ between dairy and non-dairy
            // blocks.
            if (hasDairy)
            {
                nutrients = SoilModel.GetSoilTestForDairy(this.Soil.Description.SoilGroup);
            }
            else
            {
                nutrients = SoilModel.GetSoilTestForNonDairy(this.Soil.Description.SoilGroup);
            }
            return nutrients;
        }


        #region PUBLIC - Properties
        public override TalbeVio.Schema.BlockTypeEnum TypeOfBlock
        {
            get
            {
                return TalbeVio.Schema.BlockTypeEnum.Pastoral;
            }
        }

        public override TalbeVio.Schema.SlopeEnum Topography
        {
            get
            {
                return _block.Topography;
            }
        }
        public override TalbeVio.Schema.BlockType Block
        {
            get
            {
                return _block;
            }
        }

        public override bool HasAnimalsEatingPasture
        {
            get
            {
                // True whenever any enterprise is on the block, whatever share of pasture it eats.
                return EnterpriseManager.Any();
            }
        }

        public override PastureTypeEnum TypeOfPastureApplied
        {
            get
            {
                if (_block.Pasture == null)
                {
                    _block.Pasture = new PastureType();
                }
                return _block.Pasture.PastureCategory;
            }
        }
        public override double GetPastureUtilisation()
        {
            return EnterpriseManager.GetPastureUtilisation(Pasture.PastureUtilisationPercentage);
        }
        public CompositeNutrient ExcretaTransferToStream
        {
            get
            {
                return CompositeNutrient.InstanceOf(ref _transferedToStream);
            }
        }
        public override bool FodderCropRotatesThrough
        {
            get
            {
                return _block.PastureBlockType == PastureBlockTypeEnum.Foddercropfallowarearotatesthroughthisblock;
            }
        }

        public CompositeNutrient SupplementLeftOverNutrients
        {
            get
            {
                if (_supplementLeftOverNutrients == null)
                {
                    _supplementLeftOverNutrients = new CompositeNutrient();
                }
                return _supplementLeftOverNutrients;
            }
            set
            {
                _supplementLeftOverNutrients = value;
            }
        }

        public CompositeNutrient SupplementFromBlockLeftOverNutrients
        {
            get
            {
                if (_supplementFromBlockLeftOverNutrients == null)
                {
                    _supplementFromBlockLeftOverNutrients = new CompositeNutrient();
                }
                return _supplementFromBlockLeftOverNutrients;
            }
            set
            {
                _supplementFromBlockLeftOverNutrients = value;
            }
        }

        public MonthDataDouble Drainage300
        {
            get { return _drainage300; }
            set { _drainage300 = value; }
        }
        #endregion

        #region PUBLIC - Functions

        /// <summary>
        /// Gives enterprises reduced grazing shares in the early months when much of the pasture is
        /// cut for supplement. It only acts when no grazing months are set, some dry matter is
        /// removed, and the farm has more than one block.
        /// </summary>
        public void CalculateEnterpriseDefaultGrazingPeriod()
        {
            SetPastureGrazingProportions();
            if (_block.ListOfMonthsAnimalsGraze.IsEmpty() && SupplementRemoval.DryMatterRemoved > 0 && FarmManager.Blocks.Count() > 1)
            {
                // The share of pasture grazed rather than removed. For example, 10000 produced and
                // 4000 removed give 0.6. Below 0.7 the months are reworked.
                double proportionGrazed = (DryMatterPastureProduction - SupplementRemoval.DryMatterRemoved) / DryMatterPastureProduction;
                if (proportionGrazed < 0.7)
                {
                    ApplyEffluentIn();
                    MonthDataDouble pastureYield = CalculatePastureYield(TypeOfPastureApplied, _waterTranspirationLoss, GetCloverContent());
                    double cumulativeProduction = 0;
                    MonthEnum month = MonthEnum.September;
                    double totalYield = pastureYield.Sum();
                    // The loop runs once per month, starting in September. It moves month forward
                    // itself and adds that month's share of yearly production, based on monthly
                    // yield.
                    foreach (object value in MonthEnumEnumerator.GetValues())
                    {
                        cumulativeProduction += DryMatterPastureProduction * pastureYield[month] / totalYield;
                        foreach (EnterpriseOnBlock enterprise in EnterpriseManager.GetEnterprisesGrazingPasture())
                        {
                            if (FarmManager.IsGrazingPastureOnMonth(enterprise, month))
                            {
                                // Until the running production passes what was removed, grazing is
                                // reduced. Example: a share of 0.6 gives 0.75 × 0.4 - 0.025 =
                                // 0.275, and a share below 0.3 gives a flat 0.2. After that the
                                // share is 1.
                                if (cumulativeProduction < SupplementRemoval.DryMatterRemoved)
                                {
                                    if (proportionGrazed < 0.3)
                                    {
                                        enterprise.MonthGrazedProportion[month] = 0.2;
                                    }
                                    else
                                    {
                                        enterprise.MonthGrazedProportion[month] = 0.75 * (1 - proportionGrazed) - 0.025;
                                    }
                                }
                                else
                                {
                                    enterprise.MonthGrazedProportion[month] = 1;
                                }
                            }
                        }
                        month = MonthEnumEnumerator.Next(month);
                    }
                }
            }
        }

        public override bool IsGrazingOnMonth(int enterpriseId, MonthEnum month)
        {
            bool isGrazing = true;
            // An enterprise with no listed months counts as grazing in every month. Once any month
            // is listed, only the listed months count.
            List<AnimalsOnBlockMonthType> grazingMonths = _block.ListOfMonthsAnimalsGraze.Where(p => p.EnterpriseID == enterpriseId).ToList();
            if (grazingMonths.IsNotEmpty())
            {
                isGrazing = grazingMonths.Any(p => p.Month == month);
            }
            return isGrazing;
        }

        public override PastureQualMonthType GetPastureQuality(MonthEnum month)
        {
            // Advanced monthly quality takes precedence. A month missing from the list gets a new
            // empty entry, and duplicate entries for a month make SingleOrDefault throw.
            if (Pasture.AdvPastureQuality.ListOfMonths.Any())
            {
                return Pasture.AdvPastureQuality.ListOfMonths.SingleOrDefault(p => p.Month == month) ?? new PastureQualMonthType();
            }
            if (Pasture.PastureCategory == PastureTypeEnum.Undefined)
            {
                return base.GetPastureQuality(month);
            }
            return GetPastureQuality(Pasture.PastureCategory, month);
        }

        /// <summary>
        /// Must calculate effluent prior to this function from manageable systems
        /// </summary>
        public double CalculateRelativeYield(OverseerAnalysisTypeScenarioManagement management, bool effluentDistributed)
        {
            // Runoff and irrigation inputs are refreshed here, because the relative yield may be
            // requested before Calculate has run.
            double drainageIndex = GetProportionOfDrainage();
            WaterRunOff = CalculateWaterRunOff(drainageIndex, _waterTranspirationLoss); 
            ApplyIrrigationIn();
            CompositeNutrient liquid = new CompositeNutrient();
            if (IsEffluentApplied())
            {
                // With distributed effluent, the block's own liquid effluent budget is used.
                // Otherwise a default liquid effluent stands in for it.
                if (effluentDistributed)
                {
                    ApplyEffluentIn();
                    liquid = Budget.EffluentLiquid;
                }
                else
                {
                    liquid = EffluentSystem.CreateDefaultLiquidEffluent();
                }
            }
            
            // Updates the block's pasture concentrations and monthly N concentration series, which
            // supplement distribution and later maintenance requirements read.
            PastureNutrientConcentration = CalculatePastureNutrientConcentration(liquid, ref _pastureNitrogenConcentration);
            SupplementRemoval.DistributeNutrients(this, PastureNutrientConcentration, Budget.FertiliserNutrients[NutrientEnum.K].Value, management);
            RelativeYield = PlantModel.CalculateRelativeYield(this, CreateSolubleFertiliser(liquid, true), new CompositeNutrient());
            return RelativeYield;
        }

        /// <summary>
        /// This is the target function for the maintenance search. It sets a trial fertiliser rate,
        /// recomputes the terms that depend on it, and returns the nutrient balance. Only
        /// FertiliserNutrients and EffluentLiquid are restored afterwards. Slow release, transfers,
        /// leaching and immobilisation keep the values from the last trial.
        /// </summary>
        public double CalculateMaintenance(NutrientEnum nutrient, double fertiliser, bool omitEffluent)
        {
            double currentFertiliser = Budget.FertiliserNutrients[nutrient].Value;
            double currentEffluent = Budget.EffluentLiquid[nutrient].Value;
            // The soil change is zeroed, so the returned balance is measured against no change in
            // soil nutrients. Calculate saves and restores InOrganicChanged around the whole
            // maintenance pass.
            Budget.InOrganicChanged[nutrient].Value = 0;
            Budget.FertiliserNutrients[nutrient].Value = fertiliser;
            if (omitEffluent)
            {
                Budget.EffluentLiquid[nutrient].Value = 0;
            }
            // Soil K plus net K inputs sets slow-release K. Because this reads K fertiliser, it
            // follows the trial rate when K is searched.
            double potassium = SoilModel.CalculatePotassium(Soil.Tests.QTK) + Budget.FertiliserNutrients[NutrientEnum.K].Value + Budget.IrrigationIn[NutrientEnum.K].Value - Budget.IrrigationOutWashed[NutrientEnum.K].Value;
            Budget.SlowReleaseIn[nutrient].Value = CalculateSlowReleaseIn(nutrient, potassium);
            double requirement = 1;
            if (nutrient == NutrientEnum.K || nutrient == NutrientEnum.P || nutrient == NutrientEnum.S || nutrient == NutrientEnum.Mg)
            {
                int months = 0;
                CompositeNutrient limeAdded = new CompositeNutrient();
                GetPastureLimeArguments(ref months, limeAdded);
                double concentration = PlantModel.GetNutrientMaintenanceConcentration(
                    this, SoilModel.CalculateSoilNutrients(Soil), nutrient, limeAdded, months);
                SupplementRemoval.DistributeNutrientsForMaintenance(this, concentration, Budget.FertiliserNutrients[NutrientEnum.K].Value, nutrient);
                // Pasture uptake is scaled by how far the maintenance concentration differs from
                // the current one, and by the diet factor. Example: 2.4 / 3.0 × 0.8 = 0.64. This
                // needs PastureNutrientConcentration set and the maintenance model's diet factor
                // already calculated.
                requirement = concentration / (PastureNutrientConcentration[nutrient].Value) * _maintenanceModel.MaintenanceDietFactor;
            }
            NutrientTransfer.ApplyPastureNutrientTransfer(nutrient, requirement);
            SetTransferToCamp(requirement);
            ApplyLeachOut(nutrient, EnterpriseManager.IsEnterpriseOnBlock<DairyEnterprise>(), true);
            ApplyImmobilisation(nutrient);

            double balance = CalculateBalanceOfNutrient(nutrient);
            if (nutrient == NutrientEnum.K)
            {
                // K slow release is adjusted to the first balance and the balance is then worked
                // out again, so the search sees the adjusted release.
                Budget.SlowReleaseIn[nutrient].Value = AdjustSlowReleaseOfPotassium(balance, Budget.SlowReleaseIn[nutrient].Value);
                balance = CalculateBalanceOfNutrient(nutrient);
            }

            // Very small balances are snapped to exactly zero, so the search can stop on an exact
            // zero.
            if (Math.Abs(balance) < 0.0001)
            {
                balance = 0;
            }

            Budget.FertiliserNutrients[nutrient].Value = currentFertiliser;
            Budget.EffluentLiquid[nutrient].Value = currentEffluent;
            // Acidity losses depend on the N flows, so they are redone after the trial values are
            // restored.
            if (nutrient == NutrientEnum.H)
            {
                ApplyAcidityLosses();
            }
            // The fodder crop factors multiply the budget every time they are applied, so each
            // trial scales N losses and fixation again.
            AdjustForFodderCrop(nutrient);
            return balance;
        }

        public void AddEffluentCostToReport(BlockEffluentReportComparisonType report)
        {
            _maintenanceModel.AddEffluentCostToReport(report);
        }


        /// <summary>
        /// Water totals are zeroed before fertiliser and rain nutrients are applied.
        /// SetUpLineCharts prepares a single year of chart points.
        /// </summary>
        public override void PreCalculate()
        {
            CalculateSoilWaterCapacity();
            ApplyWaterBalance();
            ApplyFertiliser();
            CalculateRainNutrients(Budget.RainNutrients);
            SetUpLineCharts(1);
        }

        public override void Calculate()
        {
            ApplyEffluentIn();
            ApplyIrrigationOutWashed();
            double drainageIndex = GetProportionOfDrainage();
            WaterRunOff = CalculateWaterRunOff(drainageIndex, _waterTranspirationLoss);
            ApplyIrrigationIn();
            ApplyFertiliserVolatisation();
            // Fills _drainage300, which the DCD factors use below. Its return value is not needed
            // here.
            CropWaterModel();
            // Water balance total: rain plus irrigation minus drainage and runoff.
            _totalPotentialEvapoTranspiration = Climate.MeanAnnualRainFall + Budget.TotalIrrigation - Budget.TotalDrainage - WaterRunOff;
            // Monthly pasture proportions are used by the N model to spread uptake over the year.
            CalculateMonthlyPastureProportion(_pastureProportionPerMonth, _waterTranspirationLoss, GetCloverContent());
            ApplySupplementBudgetAdjustments();
            // Fixation has to be set before the N model, which reads it month by month.
            ApplyNitrogenFixation();
            ApplyProductOut();
            PastureNutrientConcentration = CalculatePastureNutrientConcentration(Budget.EffluentLiquid, ref  _pastureNitrogenConcentration);
            _dcd.SetDCDBlockFactors(kq, _drainage300, Climate.MonthlyTemperature);
            ApplyNutrientRunOff(); // Required by self, but must be in this order due to P additions based on P lost to run off (phosphorusRemoved)

            if (HasRiparianStrip())
            {
                _riparian.Calculate(this);
                // The strip's P removal is spread over the block area and taken off runoff P.
                Budget.WaterRunOff[NutrientEnum.P].Value -= _riparian.Budget.PhosphorusRemoved / Area;
            }

            // Slow-release K is based on K before any maintenance trial. It is computed once and
            // used for every nutrient in the loop.
            double potassium = SoilModel.CalculatePotassium(Soil.Tests.QTK) + Budget.FertiliserNutrients[NutrientEnum.K].Value + Budget.IrrigationIn[NutrientEnum.K].Value - Budget.IrrigationOutWashed[NutrientEnum.K].Value;

            NutrientTransfer.SaveUnTransfered();

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                Budget.SlowReleaseIn[nutrient].Value = CalculateSlowReleaseIn(nutrient, potassium);
                NutrientTransfer.ApplyPastureNutrientTransfer(nutrient, 1);
                // The N model runs only once, in the N pass. _minChangeC is then set, in time for
                // the N immobilisation floor in the same pass.
                if (nutrient == NutrientEnum.N)
                {
                    ApplyNitrogenModel();
                    CalculateMinChangeC();
                }

                ApplyLeachOut(nutrient, EnterpriseManager.IsEnterpriseOnBlock<DairyEnterprise>(), true);
                ApplyImmobilisation(nutrient);
                AdjustForFodderCrop(nutrient);
            }

            {
                // Urine losses come after the nutrient loop, because they use the added-N series
                // and the leaching inputs the loop produced.
                var urineReport = CalculateUrineLeaching();

                ApplyAcidityLosses();
                // Balancing runs after the urine and acidity terms are in, so that the N balance
                // it closes includes them.
                ApplyBalanceOfNutrients();

                // Adds the nutrient budget report, which the drainage and comment code later find
                // with Single.
                FinaliseBudget(urineReport);

                ApplyGreenhouseGasEnergy();

                {
                    var otherValuesReport = AddOtherValuesReport();
                    // The drainage split runs after the budget report is finalised, moving
                    // leaching into the drainage budget for the wetland figures.
                    SetDrainageSystem();
                    SetDrainageOtherValuesReport(otherValuesReport);
                    CreateEffluentTargetReportPreMaintenance(Budget.EffluentLiquid);
                    {
                        // The maintenance search zeroes InOrganicChanged on every trial. It is
                        // restored from this copy afterwards, so reports show the real soil
                        // change.
                        var currentInorganic = new CompositeNutrient(Budget.InOrganicChanged);
                        // Calculate transfer to camps ratio and store it
                        SetTransferToCamp();
                        _maintenanceModel = new MaintenanceModel(this);
                        _maintenanceModel.Calculate();
                        // Revert the in organic budget
                        Budget.InOrganicChanged.Copy(currentInorganic);
                        // Needs the maintenance report added by the maintenance pass, and the
                        // effluent report added above whenever effluent N is above 0.
                        CreateAndFinishPostMaintenanceReports(Budget.EffluentLiquid);
                        AddCommentsReport();
                        AddLineChartReports();
                    }
                }
            }
        }

        public override IrrigationManagement CreateIrrigationManagement()
        {
            return CreateIrrigationManagement(_block.IrrNutConcs);
        }

        public override BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved)
        {
            // The caller receives the grass strip's P removal. The value from the base report is
            // discarded.
            pRemoved = _riparian.Budget.PhosphorusRemoved;
            double farmPRemoved = 0;
            return base.CreateBlockPhosphorusReport(out farmPRemoved);
        }

        public bool HasAdvancedPastureQuality()
        {
            // True only when some month has a positive digestibility or ME value.
            return _block.Pasture.AdvPastureQuality.ListOfMonths.Any(p => p.Digestibility > 0 || p.ME > 0);
        }
        #endregion

        public override double GetEffluentArea()
        {
            // Percent of the block under effluent, returned as a fraction. For example, 25 gives
            // 0.25.
            return (EffluentApplied.AreaEffluent / 100.0);
        }

        public override void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            FuelDefaultUpdate(dieselDefault, petrolDefault);
        }

        public override void ValidatePastureDryMatter()
        {
            // Blocks producing under 200 kg DM/ha stop the run before the base checks are applied.
            if (DryMatterPastureProduction < 200)
            {
                string message = string.Format("Minimum pasture production on a pastoral block is 200 kg DM/ha for {0}.  Check animal numbers or block area", Name);
                throw new TalbeVioValidationException(message);
            }
            base.ValidatePastureDryMatter();
        }

        public override void BlockEmbodiedChemicalSpray()
        {
            foreach (EnterpriseOnBlock enterprise in EnterpriseManager)
            {
                enterprise.ApplyChemicalSprayCO2(FarmManager.GreenHouseGasEmissionFactors);
            }
        }

        #region PRIVATE - Functions

        private void FinaliseBudget(BlockUrineNitrogenLeachingReportType urineReport)
        {
            var nutrientBudgetReport = Budget.Finalise();
            _block.ListOfReports.Add(nutrientBudgetReport);
            _block.ListOfReports.Add(urineReport);
        }
        /// <summary>
        /// Used when immobilisation potential is None. It closes the N balance by changing fixation
        /// and losses instead of immobilisation.
        /// </summary>
        private void ZeroImmobilisationForNitrogenPasture()
        {
            double balance = CalculateBalanceOfNutrient(NutrientEnum.N);
            if (balance < 0)
            {
                // A deficit is covered by raising fixation by the same amount, which brings the
                // balance to zero.
                Budget.NitrogenFixation[NutrientEnum.N].Value -= balance;
            }
            else
            {
                // A surplus first raises leaching by 20% and denitrification by 10%, and the
                // balance is worked out again.
                Budget.LeachOut[NutrientEnum.N].Value *= 1.20;
                Budget.Denitrification[NutrientEnum.N].Value *= 1.10;
                balance = CalculateBalanceOfNutrient(NutrientEnum.N);
                // If the surplus still exceeds fixation minus 10, fixation falls to 10 and the
                // rest is split between leaching and denitrification in proportion to their
                // current size. Example: surplus 50, fixation 40, leaching 30, denitrification 10
                // give fixation 10, leaching 45 and denitrification 15.
                if (balance > (Budget.NitrogenFixation[NutrientEnum.N].Value - 10))
                {
                    balance -= (Budget.NitrogenFixation[NutrientEnum.N].Value - 10);
                    Budget.NitrogenFixation[NutrientEnum.N].Value = 10;
                    double propDenitrification = Budget.Denitrification[NutrientEnum.N].Value / (Budget.LeachOut[NutrientEnum.N].Value + Budget.Denitrification[NutrientEnum.N].Value);
                    Budget.LeachOut[NutrientEnum.N].Value += balance * (1 - propDenitrification);
                    Budget.Denitrification[NutrientEnum.N].Value += balance * propDenitrification;
                }
                else
                {
                    Budget.NitrogenFixation[NutrientEnum.N].Value -= balance;
                }
            }
        }

        /// <summary>
        /// Chooses the carbon change in this order: a measured change over years, a given rate, the
        /// organic matter status table, and finally a default set by immobilisation potential (0,
        /// 100 or 250).
        /// </summary>
        private void CalculateMinChangeC()
        {
            if (Soil.AdvancedSoilType.CMeasurementMethod != CMeasurementMethodEnum.None && Soil.AdvancedSoilType.OMStatus != OMStatusEnum.None && Soil.AdvancedSoilType.NumYearsChange > 0)
            {
                _minChangeC = GetChangeInC();
            }
            else if (Soil.AdvancedSoilType.ROCOfC != 0)
            {
                _minChangeC = Soil.AdvancedSoilType.ROCOfC;
            }
            else if (Soil.AdvancedSoilType.OMStatus != OMStatusEnum.None && Soil.AdvancedSoilType.OMStatus != OMStatusEnum.Nochange)
            {
                _minChangeC = _changeOM[Soil.AdvancedSoilType.OMStatus];
            }
            else if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.None)
            {
                _minChangeC = 0;
            }
            else if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                _minChangeC = 250;
            }
            else if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Standard)
            {
                _minChangeC = 100;
            }
            else
            {
                _minChangeC = 0;
            }
        }

        private double GetCloverContent()
        {
            return EnterpriseManager.GetCloverContent(CloverLevel);
        }

        private double GetChangeInC()
        {
            if (Soil.AdvancedSoilType.NumYearsChange > 0)
            {
                // A bulk density conversion applied to every carbon change method below.
                double bd = (0.075 * Math.Pow(10, 4) * Soil.BulkDensity);
                double change = ((Soil.AdvancedSoilType.FinalCContent - Soil.AdvancedSoilType.InitialCContent) / Soil.AdvancedSoilType.NumYearsChange);
                // Total C values are used as given. Values in kg/kg soil are divided by 100 first.
                // Any other method uses a factor chosen by soil group.
                if (Soil.AdvancedSoilType.CMeasurementMethod == CMeasurementMethodEnum.TotalC)
                {
                    return change * bd;
                }
                if (Soil.AdvancedSoilType.CMeasurementMethod == CMeasurementMethodEnum.TotalCkgkgsoil)
                {
                    return change / 100 * bd;
                }

                if (Soil.Description.SoilGroup == SoilGroupEnum.Volcanic)
                {
                    return (0.0021 * (Soil.AdvancedSoilType.FinalCContent - Soil.AdvancedSoilType.InitialCContent) / 100) * bd;
                }
                if (Soil.Description.SoilGroup == SoilGroupEnum.Pumice || Soil.Description.SoilGroup == SoilGroupEnum.Podzol || Soil.Description.SoilGroup == SoilGroupEnum.Peat)
                {
                    return (0.00135 * (Soil.AdvancedSoilType.FinalCContent - Soil.AdvancedSoilType.InitialCContent) / 100) * bd;
                }
                return (0.0027 * (Soil.AdvancedSoilType.FinalCContent - Soil.AdvancedSoilType.InitialCContent) / 100) * bd;
            }
            return 0;
        }

        /// <summary>
        /// Sums the S-linked organic returns from ungrazed and grazed pasture, dung and effluent,
        /// and subtracts a term based on the soil's PESo.
        /// </summary>
        private double CalculateDeltaPeso(double dryMatterDung)
        {
            double diluent = (Budget.EffluentLiquid[NutrientEnum.S].Value + Budget.EffluentImportedLiquids[NutrientEnum.S].Value) / 0.03;
            double solids = (Budget.EffluentSolid[NutrientEnum.S].Value + Budget.EffluentImportedSolid[NutrientEnum.S].Value) / 0.03;
            double humus = DryMatterPastureProduction * (1 - GetPastureUtilisation()) * 0.00114 + DryMatterPastureProduction * 0.3 * 0.00114 + dryMatterDung * 0.00228 + diluent * 0.00114 + solids * 0.00228;
            return humus - Soil.GetPESo() * 0.03 * 0.75 / 0.012;
        }

        /// <summary>
        /// Adjusts monthly N uptake only from April to July, by 0.1 times the share of pasture
        /// eaten by hard-grazing enterprises. The adjustment is subtracted in April and May and
        /// added in June and July. Example: 60 of 100 percent hard grazed gives ±0.06.
        /// </summary>
        double FactorForHardGrazing(MonthEnum month, double uptake)
        {
            double result = uptake;
            double hardGrazing = 0;
            double totalGrazing = 0;
            if (month == MonthEnum.April || month == MonthEnum.May || month == MonthEnum.June || month == MonthEnum.July)
            {
                foreach (EnterpriseOnBlock enterpriseInBlock in EnterpriseManager)
                {
                    if (FarmManager.IsGrazingPastureOnMonth(enterpriseInBlock, month))
                    {
                        totalGrazing += enterpriseInBlock.PercentageOfPastureConsumed;
                        if (enterpriseInBlock.Enterprise.GrazingOff.IsHardGrazing)
                        {
                            hardGrazing += enterpriseInBlock.PercentageOfPastureConsumed;
                        }
                    }
                }
                if (totalGrazing > 0)
                {
                    double factor = 0.1 * hardGrazing / totalGrazing;
                    result += (month == MonthEnum.April || month == MonthEnum.May) ? -factor : factor;
                }
            }
            return result;
        }

        private void AdjustForFodderCrop(NutrientEnum nutrient)
        {
            // Applies when the farm has a fodder block or this pasture is cultivated.
            bool hasFodderCrop = FarmManager.IsBlockOnFarm(BlockTypeEnum.Fodder) || _block.PastureCultivated;
            if (hasFodderCrop)
            {
                if (nutrient == NutrientEnum.N)
                {
                    double n = 3; //Assume that native pastures that can fit fodder crop in are only able to fit a fodder crop in 3 years in 6 (Normal pastures are 5 years out of 6)
                    if (!_block.PastureCultivated)
                    {
                        // n is the pastoral fodder area divided by the fodder crop area, rounded
                        // and capped at 5. For example, 50 ha of fodder in 200 ha gives 4.
                        n = ((1 / (FarmManager.AreaOfFodderCrops / FarmManager.AreaOfPastoralFodder)).Round());
                        if (n > 5) n = 5;
                    }
                    // The losses are multiplied by (0.94n + 6 - n) / n. For example, n = 5 gives
                    // 1.14 and n = 3 gives 1.94. Fixation uses 1.2 instead of 0.94, so n = 5 gives
                    // 1.4.
                    double proportionOfYear = ((0.94 * n + (6 - n)) / n);
                    Budget.LeachOut[NutrientEnum.N].Value *= (1 - (1 - proportionOfYear));
                    Budget.Denitrification[NutrientEnum.N].Value *= (1 - (1 - proportionOfYear));
                    Budget.UrineDenitrification[NutrientEnum.N].Value *= (1 - (1 - proportionOfYear));
                    Budget.UrineLeachOut[NutrientEnum.N].Value *= (1 - (1 - proportionOfYear));
                    double fixationYear = ((1.2 * n + (6 - n)) / n);
                    Budget.NitrogenFixation[NutrientEnum.N].Value *= (1 - (1 - fixationYear));
                }
                else if (nutrient == NutrientEnum.P)
                {
                    // P and S each get a fixed extra 2 of immobilisation.
                    Budget.Immobilisation[NutrientEnum.P].Value += 2;
                }
                else if (nutrient == NutrientEnum.S)
                {
                    Budget.Immobilisation[NutrientEnum.S].Value += 2;
                }
            }
        }

        /// <summary>
        /// Works out urine N, K and Ca losses month by month for each enterprise, adds them into
        /// the budget and the N-saved totals, and builds a per-enterprise report of water, N added,
        /// N leached, uptake and moisture.
        /// </summary>
        private BlockUrineNitrogenLeachingReportType CalculateUrineLeaching()
        {
            double dMaxVolN = 0, dMaxDenitN = 0, kwetMonthMultiplier = 0;
            double volatilisation = 0, denitrification = 0, leachout = 0;

            BlockUrineNitrogenLeachingReportType report = new BlockUrineNitrogenLeachingReportType() { BlockID = this.ID };
            // Soil K plus K fertiliser sets the K loss factor that scales urine K leaching.
            double potassium = Soil.Tests.QTK * SoilData.QTK_Conv + Budget.FertiliserNutrients[NutrientEnum.K].Value;
            double leachPotential = this.CalculatePotassiumLeachPotential();
            double potassiumLossFactor = BlockModelHelper.CalculatePotassiumLossFactor(Soil, leachPotential, potassium, IsBorderDykeApplied());

            MonthDataDouble kydd = new MonthDataDouble();
            MonthDataDouble monthRain = new MonthDataDouble();
            MonthDataDouble dMaxPotN = GetUrineUptakeFactors(Climate.MonthlyTemperature);

            // Calculate kydd i.e temperature adjustment factor
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Monthly water available to move urine N: kp water plus rain minus transpiration,
                // floored at 0.
                monthRain[month] = Math.Max(0, kp[month] + Climate.MonthlyRainFall[month] - _waterTranspirationLoss[month]);
                kydd[month] = Climate.GetFTemp(Climate.MonthlyTemperature[month]);
            }

            var urineModel = new UrineModel(FarmManager);
            var enterpriseArgs = new UrineModel.EnterpriseNitrogenLossFactorArgs();
            foreach (EnterpriseOnBlock enterpriseOnBlock in EnterpriseManager)
            {
                UrineNitrogenLeachingType report2 = new UrineNitrogenLeachingType() { EnterpriseID = enterpriseOnBlock.Enterprise.Id };

                urineModel.GetNitrogenLossForEnterprise(enterpriseOnBlock.Enterprise, enterpriseOnBlock.Enterprise.PercentageOfMale, enterpriseArgs);
                double urinePotassiumLossFactor = enterpriseOnBlock.Enterprise.PotassiumLossFactorFromUrine;
                enterpriseArgs.SetLeachingFactor(enterpriseOnBlock.Enterprise);
                var movement = EnterpriseMovement.GetAndAddIfEmpty(enterpriseOnBlock);
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Months without urine N skip the loss model. In those months the loss
                    // variables keep their last values, and leachout is still written to the
                    // report.
                    if (movement.UrineDeposited[month][NutrientEnum.N].Value > 0)
                    {
                        urineModel.GetMonthUrineNitrogenLosses(
                            month,
                            Climate,
                            _soilWater,
                            kq,
                            movement.UrineDeposited[month][NutrientEnum.N].Value,
                            enterpriseOnBlock.DCDLeaching[month],
                            enterpriseOnBlock.DCDN20[month],
                            enterpriseArgs,
                            Budget.TotalIrrigation > 0,
                            CalculateDenitrificationPuggingFactorTime(month),
                            Soil.Settings.NImmobilisationPotential,
                            GreenhouseGasEmissions.EmissionFactors.Denitrication[month],
                            _pastureAddedNitrogen,
                            kydd,
                            dMaxPotN,
                            kr,
                            _waterTranspirationLoss,
                            Climate.MonthlyPET,
                            ref dMaxVolN,
                            ref dMaxDenitN,
                            ref kwetMonthMultiplier,
                            ref volatilisation,
                            ref denitrification,
                            ref leachout);
                        Budget.UrineVolatisation[NutrientEnum.N].Value += volatilisation;
                        Budget.UrineDenitrification[NutrientEnum.N].Value += denitrification;
                        Budget.UrineLeachOut[NutrientEnum.N].Value += leachout;
                        NitrogenSaved.Volatisation += dMaxVolN;
                        NitrogenSaved.Dentrification += dMaxDenitN;
                        NitrogenSaved.Leaching += kwetMonthMultiplier;
                        Budget.UrineLeachOut[NutrientEnum.K].Value += movement.UrineDeposited[month][NutrientEnum.K].Value * potassiumLossFactor * urinePotassiumLossFactor;
                    }
                    report2.WaterMovement.Add(new MonthValueType() { Month = month, Number = kr[month] });
                    report2.NitrogenAdded.Add(new MonthValueType() { Month = month, Number = movement.UrineDeposited[month][NutrientEnum.N].Value });
                    report2.NitrogenLeached.Add(new MonthValueType() { Month = month, Number = leachout });
                    report2.Uptake.Add(new MonthValueType() { Month = month, Number = dMaxPotN[month] });
                    report2.Moisture.Add(new MonthValueType() { Month = month, Number = (_waterTranspirationLoss[month] / Climate.MonthlyPET[month]) });
                }
                report.UrineReport.Add(report2);
            }

            // Urine N leaching and denitrification are raised 20% when the potential is explicitly
            // set to None, and cut to 85% when it is Higher.
            if (Soil.Settings.NImmobilisationPotentialSpecified && Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.None)
            {
                Budget.UrineLeachOut[NutrientEnum.N].Value *= 1.2;
                Budget.UrineDenitrification[NutrientEnum.N].Value *= 1.2;
            }
            else if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                Budget.UrineLeachOut[NutrientEnum.N].Value *= 0.85;
                Budget.UrineDenitrification[NutrientEnum.N].Value *= 0.85;
            }

            // Urine Ca leaching is set as a fixed proportion of urine N leaching, so it has to
            // follow all the N adjustments above.
            Budget.UrineLeachOut[NutrientEnum.Ca].Value = Budget.UrineLeachOut[NutrientEnum.N].Value * 0.786;

            return report;
        }

        private double GetSoilpH()
        {
            return Soil.GetSoilpH(BlockModelHelper.IsDairyOnBlock(this));
        }

        /// <summary>
        /// Derives the H (acidity) terms for denitrification, leaching, urine leaching, fixation
        /// and immobilisation. Each comes from the matching N flow, weighted by acid-forming and
        /// acid-consuming N sources relative to total N input.
        /// </summary>
        private void ApplyAcidityLosses()
        {
            var clovers = GetNetPastureNutrientTransfer(NutrientEnum.N);

            double nitrogenAcid = FertiliserManager.AnalysisOfNitrogen.Sum(p => p.Value.N_DAP_Conc);
            double nitrogenConversion = FertiliserManager.AnalysisOfNitrogen.Sum(p => p.Value.N_NO3_Conc);
            double nitrogenToNitrification = FertiliserManager.AnalysisOfNitrogen.Sum(p => p.Value.N_OtherNH4_Conc);
            double inOrganicInEffluent = _otherInOrganicN.Base.Sum(p => p.Value);
            double nitrogenImportedPig = _effluent.ImportedPigOverMonth.Sum(p => p.Value[NutrientEnum.N].Value);
            double nitrogenImportedDairy = _effluent.ImportedDairyOverMonth.Sum(p => p.Value[NutrientEnum.N].Value);
            NutrientEnum type = NutrientEnum.N;
            double totalNitrogenInput = Budget.FertiliserNutrients[type].Value +
                 Budget.FertiliserNutrientsLime[type].Value +
                 Budget.FertiliserOrganicBudget.Other[type].Value +
                 Budget.RainNutrients[type].Value +
                 Budget.NitrogenFixation[type].Value +
                 Budget.IrrigationIn[type].Value +
                 Budget.SlowReleaseIn[type].Value +
                 Budget.SupplementAdded[type].Value +
                 Budget.SupplementImported[type].Value +
                 Budget.SupplementStored[type].Value +
                 Budget.SupplementDrenches[type].Value +
                 Budget.EffluentLiquid[type].Value +
                 Budget.EffluentSolid[type].Value +
                 Budget.EffluentImportedLiquids[type].Value +
                 Budget.EffluentImportedSolid[type].Value +
                 nitrogenImportedDairy + nitrogenImportedPig +
                 clovers;
            // Negative immobilisation, meaning N released from organic matter, is counted as an
            // extra N input.
            if (Budget.Immobilisation[NutrientEnum.N].Value < 0)
            {
                totalNitrogenInput -= Budget.Immobilisation[NutrientEnum.N].Value;
            }
            double fertiliserAcidity = nitrogenToNitrification + nitrogenAcid;
            double inputsAcidity = 0.178 * clovers +
                 0.178 * Budget.EffluentLiquid[NutrientEnum.N].Value +
                 0.05 * Budget.EffluentSolid[NutrientEnum.N].Value +
                 0.178 * nitrogenImportedDairy +
                 0.3 * nitrogenImportedPig +
                 inOrganicInEffluent +
                 0.5 * Budget.IrrigationIn[NutrientEnum.N].Value;
            double outputsAcidity = nitrogenConversion +
                 0.007 * clovers +
                 0.007 * Budget.EffluentLiquid[NutrientEnum.N].Value +
                 0.006 * Budget.EffluentSolid[NutrientEnum.N].Value +
                 0.007 * nitrogenImportedDairy +
                 0.3 * nitrogenImportedPig +
                 0.5 * Budget.IrrigationIn[NutrientEnum.N].Value + 2;
            Budget.Denitrification[NutrientEnum.H].Value = -0.07 * Budget.Denitrification[NutrientEnum.N].Value * inputsAcidity / totalNitrogenInput +
                                                              -0.07 * Budget.Denitrification[NutrientEnum.N].Value * fertiliserAcidity / totalNitrogenInput +
                                                              0.07 * Budget.Denitrification[NutrientEnum.N].Value * outputsAcidity / totalNitrogenInput;
            Budget.LeachOut[NutrientEnum.H].Value = -0.07 * Budget.LeachOut[NutrientEnum.N].Value * inputsAcidity / totalNitrogenInput +
                                                       -0.14 * Budget.LeachOut[NutrientEnum.N].Value * fertiliserAcidity / totalNitrogenInput;
            Budget.UrineLeachOut[NutrientEnum.H].Value = -0.07 * Budget.UrineLeachOut[NutrientEnum.N].Value;
            Budget.NitrogenFixation[NutrientEnum.H].Value = 0.07 * Budget.NitrogenFixation[NutrientEnum.N].Value * Budget.LeachOut[NutrientEnum.N].Value / totalNitrogenInput;
            // The sign of N immobilisation decides which H term it changes: release adjusts
            // leaching H, while net immobilisation sets immobilisation H.
            if (this.Budget.Immobilisation[NutrientEnum.N].Value < 0)
            {
                Budget.LeachOut[NutrientEnum.H].Value = Budget.LeachOut[NutrientEnum.H].Value - 0.7 * Budget.LeachOut[NutrientEnum.N].Value * this.Budget.Immobilisation[NutrientEnum.N].Value / totalNitrogenInput;
            }
            else if (this.Budget.Immobilisation[NutrientEnum.N].Value > 0)
            {
                Budget.Immobilisation[NutrientEnum.H].Value = -0.07 * this.Budget.Immobilisation[NutrientEnum.N].Value * inputsAcidity / totalNitrogenInput + 0.07 * this.Budget.Immobilisation[NutrientEnum.N].Value * outputsAcidity / totalNitrogenInput;
            }

            // The carbon change adds an H term that grows with soil pH above 3.
            Budget.Immobilisation[NutrientEnum.H].Value -= _minChangeC * 0.00035 * (GetSoilpH() - 3);
        }

        private void SetDrainageSystem()
        {
            SetBlockDrainageBudget();
        }

        private void SetDrainageOtherValuesReport(BlockOtherValuesReportType otherValuesReport)
        {
            var blockReport = this.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
            var removed = blockReport.Report.NutrientsRemoved.Water;
            double n = removed.Leaching.GetValue(NutrientEnum.N) + removed.Urine.GetValue(NutrientEnum.N);
            // N leached in drainage water per unit of drainage, which is 0 when there is no
            // drainage. The wetland removal fraction derived from it is capped at 0.9.
            double drainageConcentration = Budget.TotalDrainage.AlmostEquals(0) ? 0 : n / Budget.TotalDrainage;
            double nKWET = WetLandModel.GetDrainageNitrogenRemoved(this, drainageConcentration);
            double drainageRemoval = n.AlmostEquals(0) ? 0 : nKWET / n;
            if (drainageRemoval > 0.9)
            {
                drainageRemoval = 0.9;
            }

            double n2 = Budget.Drainage[NutrientEnum.N].Value;
            double n3 = n2 * drainageRemoval;
            // Farm wetland totals are in kg for the whole block. For example, drainage N of 20
            // kg/ha at 0.5 removal over 10 ha adds 100 removed and 200 load.
            FarmManager.Budget.WetlandBudget.FarmNitrogenRemoved += n3 * this.Block.Area_ha;
            FarmManager.Budget.WetlandBudget.FarmNitrogenLoad += n2 * this.Block.Area_ha;
            FarmManager.Budget.WetlandBudget.NitrogenRemoved += n3 * this.Block.Area_ha;
            FarmManager.Budget.WetlandBudget.NitrogenLoad += n2 * this.Block.Area_ha;

            otherValuesReport.AddValue("ArtificialWetlandEfficiency", "Artifical wetland: Efficiency (%)", (drainageRemoval * 100).Round());
            otherValuesReport.AddValue("ArtificialWetlandRemoved", "Artifical wetland: N removed (kg N/ha/yr)", n3.Round());

            string comment = "Nutrient budget does not include any inputs or outputs of nutrients from drainage or runoff entering or leaving the artifical wetland area.  The amount of N lost to the atmosphere is shown in the output report for this block, and is included in the total N lost from wetlands shown in the N report";
            // The wetland comment is added on every call, whether or not any N was removed.
            this.AddComment(comment);
        }

        private void SetBlockDrainageBudget()
        {
            // A drainage proportion of 0 leaves leaching unchanged.
            double proportion = this.GetProportionOfDrainage();
            if (proportion > 0)
            {
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    AddAndRemoveNutrients(this.Budget.Drainage, this.Budget.LeachOut, nutrient, proportion);
                }
                // Urine leaching is split only for the four nutrients the urine and acidity steps
                // fill.
                AddAndRemoveNutrients(this.Budget.Drainage, this.Budget.UrineLeachOut, NutrientEnum.N, proportion);
                AddAndRemoveNutrients(this.Budget.Drainage, this.Budget.UrineLeachOut, NutrientEnum.K, proportion);
                AddAndRemoveNutrients(this.Budget.Drainage, this.Budget.UrineLeachOut, NutrientEnum.Ca, proportion);
                AddAndRemoveNutrients(this.Budget.Drainage, this.Budget.UrineLeachOut, NutrientEnum.H, proportion);
            }
        }

        private void AddAndRemoveNutrients(CompositeNutrient target, CompositeNutrient source, NutrientEnum nutrient, double proportion)
        {
            // Moves a share from source to target while keeping their sum. For example, 30 at 0.4
            // gives 12 to the target and leaves 18.
            target[nutrient].Value += source[nutrient].Value * proportion;
            source[nutrient].Value *= (1 - proportion);
        }

        private void SetTransferToCamp(double? adjustment = null)
        {
            // The maintenance search passes its requirement ratio as the adjustment, so the
            // transfer follows trial uptake. Calculate passes none, which keeps the ratio as is.
            double ratio = this.EnterpriseManager.CalculateTransferToCampRatio(this.IsBorderDykeApplied());
            ratio *= adjustment ?? 1;
            double collected, deposited, dungTotal, urineTotal;
            _transferToCamp = new CompositeNutrient();
            foreach (BlockEnterprise movement in this.EnterpriseMovement)
            {
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    dungTotal = movement.DungDeposited.Sum((KeyValuePair<MonthEnum, CompositeNutrient> p) => p.Value[nutrient].Value);
                    // The same ratio is applied to yearly dung and urine. For example, ratio 0.1,
                    // adjustment 0.8, dung 100 and urine 200 give 24.
                    collected = dungTotal * ratio;
                    urineTotal = movement.UrineDeposited.Sum((KeyValuePair<MonthEnum, CompositeNutrient> p) => p.Value[nutrient].Value);
                    deposited = urineTotal * ratio;
                    _transferToCamp[nutrient].Value += collected + deposited;
                }
            }
        }

        private void ApplyGreenhouseGasEnergy()
        {
            // Irrigation water depth is summed by method: border dyke goes to tca and big gun to
            // sprinkler. sro stays 0.
            double sprinkler = 0, tca = 0, sro = 0;
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                if (IrrigationManager.IsIrrigationAppliedOnMonth(month))
                {
                    var irrigation = (BlockIrrigationData)IrrigationManager.GetIrrigation(month);
                    if (irrigation.Method == IrrigationMethodEnum.Floodborderdyke)
                    {
                        tca += kp[month];
                    }
                    else if (irrigation.Method == IrrigationMethodEnum.Biggunrotorainer)
                    {
                        sprinkler += kp[month];
                    }

                }
            }
            FarmManager.GreenhouseGas.BlockGreenHouseEmissionsFertiliser(this);
            FarmManager.GreenhouseGas.BlockGreenhouseEmissionsOther(this, sprinkler, tca, sro);

            ApplyGreenHouseGasNitrogenUrine(GreenhouseGasEmissions.EmissionFactors.FactorN20);
            ApplyGreenHouseGasNitrogenFertiliser(GreenhouseGasEmissions.EmissionFactors.FactorN20, this.Budget.FertiliserNVolatisation);

            // Indirect N2O uses the N that leaves through drainage or excreta to stream, plus the
            // year's fertiliser N volatilised.
            GreenhouseEmissionsIndirect(
                Budget.Drainage[NutrientEnum.N].Value + ExcretaTransferToStream[NutrientEnum.N].Value,
                Budget.FertiliserNVolatisation.Sum()
                );
        }

        private double CalculateDenitrificationPuggingFactorTime(MonthEnum month)
        {
            return BlockModelHelper.CalculateDenitrificationPuggingFactorTime(this, month, FarmManager.IsGrazingPasture(EnterpriseManager, month));
        }

        private bool HasRiparianStrip()
        {
            return this._block.GrassFilterStrip.HasValues();
        }

        private void ApplySupplementBudgetAdjustments()
        {
            // The H sign of removed supplement is flipped each time this runs, so it must run only
            // once per Calculate.
            Budget.SupplementRemoved[NutrientEnum.H].Value = -(Budget.SupplementRemoved[NutrientEnum.H].Value);
            Budget.SupplementAdded.PlusEquals(Budget.SupplementAddedFromCrop);
            Budget.SupplementImported.PlusEquals(this.SupplementLeftOverNutrients).PlusEquals(this.SupplementFromBlockLeftOverNutrients);
        }
        private BlockOtherValuesReportType AddOtherValuesReport()
        {
            BlockOtherValuesReportType report = new BlockOtherValuesReportType();
            report.AddValue("PastoralBlockRelativeYield", "Relative yield (from soil tests & fertiliser)", (RelativeYield * 100).Round().ToString("0"));
            // Utilisation is reported only when the user gave no percentage, meaning the value was
            // calculated.
            if (Pasture.PastureUtilisationPercentage == 0)
            {
                report.AddValue("PastoralBlockPastureUtilisation", "Pasture utilisation (%)", (GetPastureUtilisation() * 100).Round().ToString("0"));
            }
            CreateIrrigationOtherValues(report);
            CreatePastureOtherValues(report);
            _dcd.CreateDCDOtherValues(report);
            CreateRiparianOtherValues(report);
            CreateFertiliserOtherValues(report);
            this.Block.ListOfReports.Add(report);
            return report;
        }

        private void CreateRiparianOtherValues(BlockOtherValuesReportType report)
        {
            _riparian.CreateRiparianOtherValues(report);
            if (HasRiparianStrip())
            {
                // Relabels the strip's P removal row when the block has a strip.
                var item = report.Values.SingleOrDefault(d => d.Key.Equals("PRemovedByStrip"));
                if (item != null)
                {
                    item.Name = "P remove by grass filter strip (kg P)";
                }
            }

        }

        private void CreateEffluentTargetReportPreMaintenance(CompositeNutrient effluent)
        {
            // An existing effluent report is reused, and a new one is only added when effluent N
            // or K is above 0.
            BlockEffluentReportType report = this.Block.ListOfReports.SingleOrDefault(p => p is BlockEffluentReportType) as BlockEffluentReportType;
            bool createReport = false;
            if (report == null)
            {
                report = new BlockEffluentReportType { BlockID = this.ID };
            }
            if (effluent[NutrientEnum.N].Value > 0)
            {
                createReport = true;
                // Effluent rates are scaled so that N meets the target rate. For example, target
                // 150 with effluent N 300 gives 0.5, so effluent K of 200 corresponds to 100.
                double effluentTargetRateN = FarmManager.ReportingOptions.TargetNRateEffluent_kghaYr / effluent[NutrientEnum.N].Value;
                report.Nitrogen150kg.CorrespondingRate.Potassium = (effluent[NutrientEnum.K].Value * effluentTargetRateN).Round();
                report.Nitrogen150kg.CorrespondingRate.Phosphorus = (effluent[NutrientEnum.P].Value * effluentTargetRateN).Round();
            }

            if (effluent[NutrientEnum.K].Value > 0)
            {
                createReport = true;
                report.PotassiumMaintenance.CorrespondingRate.Nitrogen = (effluent[NutrientEnum.N].Value).Round();
                report.PotassiumMaintenance.CorrespondingRate.Phosphorus = (effluent[NutrientEnum.P].Value).Round();
                // FertiliserRequiredP holds effluent K until CreateAndFinishPostMaintenanceReports
                // uses it as the divisor for its scaling factor.
                report.PotassiumMaintenance.FertiliserRequiredP = (effluent[NutrientEnum.K].Value).Round();
                // Scaled so that effluent K equals 100. For example, K 200 gives a rate of 0.5.
                double rate = 100.0 / effluent[NutrientEnum.K].Value;
                report.Potassium100Kg.CorrespondingRate.Nitrogen = (effluent[NutrientEnum.N].Value * rate).Round();
                report.Potassium100Kg.CorrespondingRate.Phosphorus = (effluent[NutrientEnum.P].Value * rate).Round();
            }
            if (createReport)
            {
                this.Block.ListOfReports.Add(report);
            }
        }

        private void CreateAndFinishPostMaintenanceReports(CompositeNutrient effluent)
        {
            // Single requires exactly one maintenance report, which the maintenance pass adds on
            // every Calculate.
            var m = this.Block.ListOfReports.Single(p => p is BlockMaintenanceNutrientBudgetReportType) as BlockMaintenanceNutrientBudgetReportType;
            if (effluent[NutrientEnum.N].Value > 0)
            {
                var effluentReport = this.Block.ListOfReports.Single(p => p is BlockEffluentReportType) as BlockEffluentReportType;
                double scalingFactor = 1.0;
                double maintenanceK = m.FertiliserNutrients.ListOfNutrients.Get(NutrientEnum.K).Value;
                double maintenanceP = m.FertiliserNutrients.ListOfNutrients.Get(NutrientEnum.P).Value;
                effluentReport.Nitrogen150kg.MaintenanceRate.Phosphorus = maintenanceP.Round();
                effluentReport.Nitrogen150kg.MaintenanceRate.Potassium = maintenanceK.Round();
                // The fertiliser still needed is maintenance minus what effluent at the target N
                // rate supplies, floored at 0.
                effluentReport.Nitrogen150kg.FertiliserRequired.Potassium = Math.Max(0, (maintenanceK - effluentReport.Nitrogen150kg.CorrespondingRate.Potassium).Round());
                effluentReport.Nitrogen150kg.FertiliserRequired.Phosphorus = Math.Max(0, (maintenanceP - effluentReport.Nitrogen150kg.CorrespondingRate.Phosphorus).Round());
                if (effluentReport.PotassiumMaintenance.FertiliserRequiredP > 0)
                {
                    // Scales effluent to the maintenance K rate. For example, maintenance K 60
                    // with effluent K 120 gives 0.5.
                    scalingFactor = maintenanceK / effluentReport.PotassiumMaintenance.FertiliserRequiredP;
                }
                double nitrogenConcentration = m.EffluentNutrients.ListOfNutrients.Get(NutrientEnum.N).Value;
                double phosphorusConcentration = m.EffluentNutrients.ListOfNutrients.Get(NutrientEnum.P).Value;
                effluentReport.PotassiumMaintenance.CorrespondingRate.Nitrogen = (nitrogenConcentration * scalingFactor).Round();
                effluentReport.PotassiumMaintenance.CorrespondingRate.Phosphorus = (phosphorusConcentration * scalingFactor).Round();
                effluentReport.PotassiumMaintenance.MaintenanceRateP = maintenanceP.Round();
                effluentReport.PotassiumMaintenance.FertiliserRequiredP = (maintenanceP - effluentReport.PotassiumMaintenance.CorrespondingRate.Phosphorus).Round();
                effluentReport.Potassium100Kg.MaintenanceRateP = maintenanceP.Round();
                effluentReport.Potassium100Kg.FertiliserRequiredP = Math.Max(0, (maintenanceP - effluentReport.Potassium100Kg.CorrespondingRate.Phosphorus).Round());
            }
            var relativeYieldReport = CreateRelativeYieldReport(_block.ReportingOptions.RelativeYieldReportOptions, m);
            this.Block.ListOfReports.Add(relativeYieldReport);
        }

        private BlockRelativeYieldReportType CreateRelativeYieldReport(RelativeYieldReportingOptions reportingOptions, BlockMaintenanceNutrientBudgetReportType maintenanceReport)
        {
            BlockRelativeYieldReportType report = new BlockRelativeYieldReportType();
            CreateRelativeYieldReportItem(report.CurrentFertiliser, Soil.Tests, Budget.FertiliserNutrients);
            // Relative yield is calculated for three cases: current fertiliser, the user's
            // nominated fertiliser list, and, when the soil is described, two maintenance cases.
            CreateRelativeYieldReportItem(report.SpecifiedFertiliser, Soil.Tests, new CompositeNutrient(reportingOptions.NominatedFertiliserList));

            if (this.Soil.Description.SoilOrder != SoilOrderEnum.NotSet || this.Soil.Description.SoilGroup != SoilGroupEnum.NotSet)
            {
                SoilTestsType soilTest = new SoilTestsType();
                // The soil tests are copied, so changing Olsen P for these cases leaves the
                // block's tests as they were.
                soilTest.Copy(Soil.Tests);

                CompositeNutrient fertilserAdded = new CompositeNutrient(maintenanceReport.FertiliserNutrients.ListOfNutrients);

                if (reportingOptions.YearsNoPhosphorusApplied > 0)
                {
                    // Olsen P decays each year by maintenance P divided by the rounded P change
                    // factor, capped at 0.3. For example, P 15 with a factor of 100 gives 0.15, so
                    // Olsen P 30 over 2 years becomes about 21.7.
                    double value = fertilserAdded[NutrientEnum.P].Value / (GetSoilData(SoilDataEnum.soiPchange).Round());
                    if (value > 0.3)
                    {
                        value = 0.3;
                    }
                    soilTest.OlsenP = this.Soil.Tests.OlsenP * Math.Pow(1 - value, reportingOptions.YearsNoPhosphorusApplied);
                }
                fertilserAdded[NutrientEnum.P].Value = 0;
                CreateRelativeYieldReportItem(report.NoPhosphorusAtMaintenance, soilTest, fertilserAdded);

                reportingOptions.MaintenanceApplication.AdditionalPhosphorusDressing = true;
                if (reportingOptions.MaintenanceApplication.AdditionalPhosphorusDressing)
                {
                    fertilserAdded = new CompositeNutrient(maintenanceReport.FertiliserNutrients.ListOfNutrients);
                    double years = 0;
                    if (reportingOptions.MaintenanceApplication.RateOfChange_kgPha > 0)
                    {
                        // Olsen P is raised by the amount divided by the rate of change. Without a
                        // positive rate it stays unchanged.
                        years = (double)reportingOptions.MaintenanceApplication.Amount_kgPha / (double)reportingOptions.MaintenanceApplication.RateOfChange_kgPha;
                    }
                    soilTest.OlsenP = Soil.Tests.OlsenP + years;
                    CreateRelativeYieldReportItem(report.MaintenanceApplied, soilTest, fertilserAdded);
                }
            }
            return report;
        }

        private void CreateRelativeYieldReportItem(RYNutrientBudgetLineType reportItem, SoilTestsType soilTest, CompositeNutrient fertiliserAdded)
        {
            BlockModelHelper.CreateRelativeYieldReportItem(this, reportItem, soilTest, fertiliserAdded);
        }

        /// <summary>
        /// Builds the block comments. Several helpers add their own reports, while the others write
        /// into one shared report that is added only if it holds a comment.
        /// </summary>
        private void AddCommentsReport()
        {
            double influenceDrainage = 0;
            if (this.Topography == SlopeEnum.Flat || this.Topography == SlopeEnum.Flat)
            {
                influenceDrainage = 0;
            }
            else
            {
                if (Budget.TotalDrainage == 0)
                {
                    influenceDrainage = 0;
                }
                else
                {
                    BlockNutrientBudgetReportType report = this.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
                    // N leached in water (leaching plus urine) per unit of drainage, times 100. It
                    // is passed on as the drainage concentration.
                    influenceDrainage = (report.Report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value + report.Report.NutrientsRemoved.Water.Urine.ListOfNutrients.Get(NutrientEnum.N).Value) / Budget.TotalDrainage * 100;
                }
            }

            // The maintenance model's comments come first and always produce their own report.
            _maintenanceModel.CreateCommentsReport();
            BlockCommentsReportType comments = new BlockCommentsReportType();
            CreateAndAddIrrigationComments();
            CreateAndAddEffluentBlockComments();
            CreateAndAddChangeInOrganicComments(comments);
            CreateAndAddGrassFilterComments(comments);
            CreateAndAddChangeInSoilComments(comments, Budget.InOrganicChanged, 7.5);
            CreateAndAddNitrogenPastureComments(comments, influenceDrainage);
            CreateAndAddPhosphorusComments();
            CreateAndAddPotassiumSupplementComments(comments);
            CreateAndAddSoilComments(comments);
            if (comments.Comments.Any())
            {
                Block.ListOfReports.Add(comments);
            }
        }

        private void CreateAndAddGrassFilterComments(BlockCommentsReportType report)
        {
            if (HasRiparianStrip())
            {
                AddComment(report, "The P runoff value shown in the nutrient budget includes a reduction due to P removed by the grass filter strip");
            }
        }

        private void CreateAndAddEffluentBlockComments()
        {
            double effluentImportedSolids = Budget.EffluentImportedLiquids[NutrientEnum.N].Value + Budget.EffluentImportedSolid[NutrientEnum.N].Value;
            double fertiliserImportedEffluent = Budget.FertiliserOrganicBudget.GetImportedDairy(NutrientEnum.N) + Budget.FertiliserOrganicBudget.GetImportedPiggery(NutrientEnum.N);
            double effluentApplied = Budget.EffluentLiquid[NutrientEnum.N].Value + Budget.EffluentSolid[NutrientEnum.N].Value;
            // Runs only when any effluent N, applied or imported, reaches the block.
            if (effluentApplied + effluentImportedSolids + fertiliserImportedEffluent > 0)
            {
                BlockCommentsReportType comments = new BlockCommentsReportType();
                CreateAndAddEffluentNitrogenBlockComments(comments);
                // Soil P change converted by the P change factor. Below -1.5 the comment suggests
                // the maintenance P rate. It checks a rising P change above 5 under N fertiliser
                // before the plain excess above 1.5.
                double changeInP = Budget.InOrganicChanged[NutrientEnum.P].Value / GetSoilData(SoilDataEnum.soiPchange);
                if (changeInP < -1.5)
                {
                    // The suggested P rate comes from the maintenance fertiliser budget, even when
                    // the P search failed.
                    int fertiliserP = _maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value.Round();
                    AddComment(comments, string.Format("Effluent P insufficient for pasture requirements.  Consider appyling P fertiliser at {0} kg P/ha/yr to maintain soil P status.", fertiliserP));
                }
                else if (Budget.FertiliserNutrients[NutrientEnum.N].Value > 0 && Budget.InOrganicChanged[NutrientEnum.P].Value > 5)
                {
                    AddComment(comments, "Excess P being applied as fertiliser and imported effluent.  Consider reducing fertiliser P applications to the effluent blocks.");
                }
                else if (changeInP > 1.5)
                {
                    AddComment(comments, "Excess P being applied as effluent and fertiliser.  Consider increasing the size of the effluent block, or removing supplements from the block.");
                }

                var rating = GetPhosphorusLossEffluentRating(Budget.PhosphorusEffluentLoss + Budget.PhosphorusEffluentMoleLoss);
                if (rating == RunOffStatusEnum.High || rating == RunOffStatusEnum.Extreme)
                {
                    AddComment(comments, "Potential P loss from effluent is high.  Check effluent area is large enough. Consider reducing the rate at which effluent is applied or applying effluent in safer months.");
                }

                double netPotassium = Budget.EffluentLiquid[NutrientEnum.K].Value + Budget.EffluentSolid[NutrientEnum.K].Value + Budget.EffluentImportedSolid[NutrientEnum.K].Value
                    + Budget.EffluentImportedSolid[NutrientEnum.K].Value - Budget.ProductOut[NutrientEnum.K].Value;
                // Comments when effluent K exceeds product removal by more than 90, and adds a
                // fertiliser note when K fertiliser is applied.
                if (netPotassium > 90)
                {
                    StringBuilder builder = new StringBuilder();
                    builder.Append("Effluent K rate are 90 kg more than product removal, which is normally more K than is required for pasture growth.  ");
                    builder.Append("Consider increasing the area effluent is applied to or pasture analysis to check K status.  ");
                    if (Budget.FertiliserNutrients[NutrientEnum.K].Value > 0)
                    {
                        builder.Append("Also consider not applying K fertiliser or imported effluent to the effluent block. ");
                    }
                    builder.Append("Note that high K levels can reduce Ca and Mg absorption by animals and increase the risk of hypocalcaemia and hypomagnesaemia (grass staggers).");
                    AddComment(comments, builder.ToString());
                }

                if (comments.Comments.Any())
                {
                    // The effluent note goes in front of the other comments, and only when there
                    // is at least one of them.
                    comments.Comments.Insert(0, new CommentType() { Comment = "* Maintenance nutrient requirements for this block take account of nutrients added in effluent.  " });
                    Block.ListOfReports.Add(comments);
                }
            }
        }

        private void CreateAndAddSoilComments(BlockCommentsReportType report)
        {
            if (Budget.InOrganicChanged[NutrientEnum.Mg].Value < -5)
            {
                AddComment(report, "Soil Mg status is slowly declining.  Mg containing fertiliser will eventually be needed to maintain current production.");
            }

            bool isDairyOnBlock = BlockModelHelper.IsDairyOnBlock(this);
            // On dairy blocks, a QTMg below 8 adds both Mg comments, and a value from 8 up to 20
            // adds only the second.
            if (isDairyOnBlock && Soil.Tests.QTMg < 8)
            {
                AddComment(report, "Low soil Mg test indicates that Mg may be limiting pasture production.  Apply fertiliser Mg or dolomite.");
            }

            if (isDairyOnBlock && Soil.Tests.QTMg < 20)
            {
                AddComment(report, "Low Mg availability in spring may induce hypomagnesaemia or limit milk production.  Use Mg dusting and/or drenching.");
            }

            if (Budget.InOrganicChanged[NutrientEnum.Na].Value < -5)
            {
                AddComment(report, "Soil Na status is slowly declining.  Check pasture Na status, especially on pumice soil, to ascertain need for Na supplementation.");
            }
            // The acidifying comment appears only when no lime Ca is applied. It shows the
            // maintenance lime figure unrounded.
            if (Budget.InOrganicChanged[NutrientEnum.H].Value > 0.2 && Budget.FertiliserNutrientsLime[NutrientEnum.Ca].Value == 0)
            {
                string lime = this._maintenanceModel.Budget.Fertiliser[NutrientEnum.H].Value.ToString();
                string message = string.Format("Soil is slowly acidifying and would be neutralised by a maintenance lime application of {0} kg/ha/yr pure lime.  Review soil pH and lime requirement.", lime);
                AddComment(report, message);
            }


            if (Soil.GetSoilpH(isDairyOnBlock) > 6 && _maintenanceModel.Budget.Fertiliser[NutrientEnum.H].Value > 100)
            {
                AddComment(report, "Applying maintenance lime to soils with pH > 6.0 can lead to trace element deficiencies.  Please check with a consultant first");
            }
        }

        private void CreateAndAddPotassiumSupplementComments(BlockCommentsReportType report)
        {
            // Net K from supplements, counted only when soil K is rising and K fertiliser is
            // applied.
            double netPotassium = this.Budget.SupplementImported[NutrientEnum.K].Value + this.Budget.SupplementStored[NutrientEnum.K].Value + this.Budget.SupplementRemoved[NutrientEnum.K].Value + this.Budget.SupplementDrenches[NutrientEnum.K].Value;
            if (Budget.InOrganicChanged[NutrientEnum.K].Value > 0 && Budget.FertiliserNutrients[NutrientEnum.K].Value > 0 && netPotassium > 10)
            {
                AddComment(report, "K input as supplements is contributing to increased soil K.  Consider reducing other K inputs (see maintenance fertiliser requirements).");
            }
        }

        private void CreateAndAddPhosphorusComments()
        {
            BlockCommentsReportType report = new BlockCommentsReportType();
            //Olsen P
            var boundaries = SoilData.GetOlsenPU(Soil.Description.SoilGroup);
            // Total P inputs for the first test include fertiliser, applied and imported effluent,
            // and imported organic fertiliser P.
            double effluentP = Budget.EffluentImportedSolid[NutrientEnum.P].Value + Budget.EffluentImportedLiquids[NutrientEnum.P].Value;
            double inorganicOut = Budget.FertiliserOrganicBudget.GetImported()[NutrientEnum.P].Value;
            double pInputTotal = Budget.FertiliserNutrients[NutrientEnum.P].Value + Budget.EffluentLiquid[NutrientEnum.P].Value + Budget.EffluentSolid[NutrientEnum.P].Value + effluentP + inorganicOut;

            // Only the first matching high Olsen P case adds a comment: total inputs more than 10
            // over maintenance, fertiliser plus imported liquid more than 10 over, or fertiliser
            // above half of maintenance.
            if ((this.Soil.Tests.OlsenP > boundaries && pInputTotal > this._maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value + 10))
            {
                string message = "Total P inputs of fertiliser and on-farm effluent ({0} kg P/ha/yr) should be lower than maintenance P ({1} kg P/ha/yr) when Olsen P ({2}) is above that required for near maximum pasture production ({3}).  Note that on high producing dairy farms, target Olsen P levels are higher.";
                message = string.Format(message, pInputTotal.Round(), this._maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value.Round(), this.Soil.Tests.OlsenP, boundaries);
                AddComment(report, message);
            }
            else if (this.Soil.Tests.OlsenP > boundaries && (Budget.FertiliserNutrients[NutrientEnum.P].Value + Budget.EffluentImportedLiquids[NutrientEnum.P].Value) > _maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value + 10)
            {
                string message = "Total P inputs of fertiliser and imported effluent ({0}  kg P/ha/yr)should be lower than maintenance P ({1} kg P/ha/yr) when Olsen P ({2}) is above that required for near maximum pasture production ({3}).  Note that on high producing dairy farms, target Olsen P levels are higher.";
                message = string.Format(message, Budget.FertiliserNutrients[NutrientEnum.P].Value + Budget.EffluentImportedLiquids[NutrientEnum.P].Value, _maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value, this.Soil.Tests.OlsenP, boundaries);
                AddComment(report, message);
            }
            else if (this.Soil.Tests.OlsenP > boundaries && Budget.FertiliserNutrients[NutrientEnum.P].Value > _maintenanceModel.Budget.Fertiliser[NutrientEnum.P].Value * 0.5)
            {
                string message = "Olsen P ({0}) is above that required for near maximum pasture production ({1}).  See a consultant about reducing fertiliser P inputs.  Note that on high producing dairy farms, target Olsen P levels are higher.";
                message = string.Format(message, this.Soil.Tests.OlsenP, boundaries);
                AddComment(report, message);
            }

            var rating = GetPhosphorusLossEffluentRating(Budget.PhosphorusSoilLoss + Budget.PhosphorusSoilMoleLoss);
            bool isSoilPLossHigh = rating == RunOffStatusEnum.High || rating == RunOffStatusEnum.Extreme;
            if (isSoilPLossHigh)
            {
                AddComment(report, "Soil P loss status is high. Check Olsen P levels are within economic optimum levels.  ");
            }

            double totalPLoss = Budget.PhosphorusSoilLoss + Budget.PhosphorusFertiliserLoss + Budget.PhosphorusEffluentLoss + Budget.PhosphorusSoilMoleLoss + Budget.PhosphorusEffluentMoleLoss;
            StringBuilder builder = new StringBuilder();
            // Text about fertiliser P loss is gathered here, but it is only emitted inside the
            // high soil P loss branch below, together with that branch's text.
            if (Budget.PhosphorusFertiliserLoss > 0.2)
            {
                if (Budget.PhosphorusFertiliserLoss > 1.5 || Budget.PhosphorusFertiliserLoss / totalPLoss < 0.1)
                {
                    builder.Append("Fertiliser P loss is greater than 10% of total P loss and 1.5 kg P/ha/yr - this is outside the range of data available for New Zealand and P loss data should be used with caution.  ");
                }
                else if (Budget.PhosphorusFertiliserLoss < 1.5 && Budget.PhosphorusFertiliserLoss / totalPLoss > 0.1)
                {
                    builder.Append("Fertiliser P loss is greater than 10% of total P loss - this is outside the range of data available for New Zealand and P loss data should be used with caution.  ");
                }
                else
                {
                    builder.Append("Fertiliser P loss is greater than 10% of total P loss and 1.5 kg P/ha/yr - this is outside the range of data available for New Zealand and P loss data should be used with caution.  ");
                }
            }
            if (isSoilPLossHigh)
            {
                if (IsBorderDykeApplied())
                {
                    builder.Append("Potential P loss from fertiliser is high. Losses under border dyke irrigation can be high, particularly if fertiliser is applied within 3 weeks of irrigation.  ");
                    builder.Append("Check fertiliser rates are not too high.  If P is applied in high risk months consider alternative months of application or changing the form of P.");
                }
                else
                {
                    builder.Append("Potential P loss from fertiliser is high.  Check fertiliser rates are not too high. If P is applied in high risk months consider alternative months of application or changing the form of P.");
                }

                AddComment(report, builder.ToString());
            }
            if (report.Comments.Any())
            {
                Block.ListOfReports.Add(report);
            }
        }

        private void CreateAndAddNitrogenPastureComments(BlockCommentsReportType report, double drainageConcentration)
        {
            CreateAndAddNitrogenRootLossesComments(report, drainageConcentration);
            // Compares the clover level enum with Medium by value, so levels ordered below Medium
            // count as low clover.
            if (this.CloverLevel < CloverLevelsEnum.Medium && Budget.Immobilisation[NutrientEnum.N].Value < 0)
            {
                report.Comments.Add(new CommentType()
                    { Comment =
                            "Low clover growth and N fixation is depleting soil N status.  Review farm system or increase N input from clover, fertiliser or supplements."
                    });
            }
            // Uses the value AddCommentsReport derived from N leached per drainage.
            if (this.Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Higher && drainageConcentration > 9)
            {
                report.Comments.Add(new CommentType()
                    { Comment =
                            "Typically, N immobilisation status will move to the standard condition over time.   As this occurs, N leaching and N concentrations in drainage will increase.  The block N concentrations suggests that when this occurs, concentrations in drainage could exceed drinking water standards."
                        });
            }
            if (this.Budget.SupplementRemoved[NutrientEnum.N].Value > 50)
            {
                report.Comments.Add(new CommentType() { Comment = "High N removal in supplement sold. Model assumes this is replaced from increased clover growth and N fixation. If clover growth is not strong, review management and adequacy of N inputs." });
            }
        }
        #endregion

        /// <summary>
        /// The pastoral budget checks the balance of every nutrient and reports excreta sent to
        /// streams as water drainage.
        /// </summary>
        internal class PastoralNutrientBudget : BlockNutrientBudget
        {
            public PastoralNutrientBudget(PastoralBlock block)
                : base(block)
            {
            }

            public override void ValidateBalancingOfNutrients()
            {
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    OnNutrientBalanceValidation(nutrient);
                }
            }

            protected override void ApplyWaterRemoved()
            {
                var block = this._block as PastoralBlock;
                // Excreta transfer to stream is added into the drainage line of the water removed
                // report before the base step runs.
                NutrientBudgetReportHelper.PlusEquals(_budget.Report.NutrientsRemoved.Water.Drainage, block.ExcretaTransferToStream);
                base.ApplyWaterRemoved();
            }
        }

    }
}
