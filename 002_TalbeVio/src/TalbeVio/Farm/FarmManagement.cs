/*
 * Coordinates the nutrient calculation for one farm scenario. It holds the farm's blocks and
 * livestock enterprises and their links to blocks and structures, and drives them through a fixed
 * order of validation, distribution and budgeting steps. PreCalculate must run before Calculate,
 * because it builds the effluent system, irrigation and piggery effluent that later steps read,
 * and it trims pastoral block areas for fodder-crop rotation. Calculate first settles stock units
 * and feed energy. It then runs the enterprise model that spreads intake, dung, urine and effluent
 * over blocks, calculates each block, applies wetland and riparian removal, and finalises the
 * budget and reports. Several areas and sub-models are computed on first read and cached for the
 * life of the object, so they reflect the blocks and scenario at that moment.
 */
using TalbeVio.Analysis;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Block.ObjectModel.CutAndCarry;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Farm.Block.ObjectModel.Other;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.GreenHouseGas;
using TalbeVio.Farm.Structures;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Supplements;
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Farm
{
    /// <summary>
    /// Holds mutable state shared by all the calculation steps: block and enterprise lists,
    /// enterprise-on-block and enterprise-on-structure links, the farm budget and lazily built
    /// sub-models. Most private steps read what earlier ones wrote, so their order matters.
    /// </summary>
    internal class FarmManagement
    {
        /// <summary>
        /// Callback signature for passing engine messages out; Inform invokes it only when a
        /// handler was given to the constructor.
        /// </summary>
        public delegate void RaiseInformation(EngineInformation info);

        /// <summary>
        /// Returns the feed pad from the first enterprise-on-structure record that has one, or a
        /// new Feedpad bound to this farm when there is none. Either result is cached on first
        /// read, so structures added to AnimalsOnStructure afterwards are not picked up.
        /// </summary>
        public Structures.Feedpad FeedPad
        {
            get
            {
                if (_feedpad == null)
                {
                    _feedpad = GetStructure<Structures.Feedpad>() ??
                               new Structures.Feedpad(this);
                }
                return _feedpad;
            }
        }
        /// <summary>
        /// Same lookup-or-create and caching as FeedPad, for the stand-off pad.
        /// </summary>
        public Structures.StandoffPad StandOffPad
        {
            get
            {
                if (_standOff == null)
                {
                    _standOff = GetStructure<Structures.StandoffPad>() ??
                                new Structures.StandoffPad(this);
                }
                return _standOff;
            }
        }
        /// <summary>
        /// Farm-level budget created with the object and never replaced; wetland totals, supplement
        /// losses and the final report are written into it by the calculation steps.
        /// </summary>
        public FarmNutrientBudget Budget
        {
            get { return _budget; }
        }
        /// <summary>
        /// Effective farm area in hectares, computed once and cached. A positive scenario total is
        /// used as given. Otherwise the non-fodder block areas are summed, and each pastoral block
        /// adds an extra share of its own area: 1.5% when the dairy conditions below hold, else 1%
        /// unless the block carries merino sheep. Example: one 100 ha pastoral block grazed only by
        /// dairy gives 101.5; with a single non-dairy, non-merino enterprise it gives 101; with
        /// merino sheep it stays at 100.
        /// </summary>
        public double Area
        {
            get
            {
                if (_area == null)
                {
                    if (_scenario.TotalFarmArea > 0)
                    {
                        _area = _scenario.TotalFarmArea;
                    }
                    else
                    {
                        _area = 0;

                        // Farm-wide flags, looked up once before the loop and reused for every
                        // pastoral block's 1.5% test.
                        var dairyEnterpriseExists = GetEnterprise<DairyEnterprise>() != null;
                        var dairyReplacementOnFarm = GetEnterprise<DairyReplacementEnterprise>() != null;

                        foreach (var block in Blocks)
                        {
                            if (block.TypeOfBlock != BlockTypeEnum.Fodder)
                            {
                                _area += block.Block.Area_ha;
                            }

                            if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                            {
                                // SingleOrDefault throws if a block lists more than one dairy
                                // record.
                                var dairyEnterprise2 = block.EnterpriseManager.SingleOrDefault(p => p.Enterprise is DairyEnterprise);

                                var dairyEnterpriseCount = false;
                                var dairyOnBlock = false;
                                if(dairyEnterprise2 != null)
                                {
                                    //Can be the case when a lane is being used
                                    dairyEnterpriseCount = block.EnterpriseManager.Count() == 1;
                                    // Dairy counts as on the block when it takes a positive share
                                    // of the block's pasture, or when it is the block's only
                                    // enterprise even with a zero share.
                                    dairyOnBlock =   (dairyEnterprise2.UnderlyingType.PercenBlockPastureProd > 0 || dairyEnterpriseCount);
                                }
                                var aloneOnFarm = Blocks.Count() == 1;
                                var enterpriseOnFarm = Enterprises.Count() == 1;
                                var updateRatios = Scenario.Resources.AnimalDistribution.UpdateStockRatios;

                                // These farm-wide conditions give the 1.5% share only when a dairy
                                // enterprise exists: one block on the farm, one enterprise, or
                                // stock ratios being recomputed from stock units.
                                var updateGroundCover = dairyEnterpriseExists && (aloneOnFarm || enterpriseOnFarm || updateRatios);
                                // Exactly two enterprises that are dairy and dairy replacements
                                // also qualifies.
                                var twoStocking = Enterprises.Count() == 2 && dairyEnterpriseExists && dairyReplacementOnFarm;

                                if (dairyOnBlock || updateGroundCover || twoStocking)
                                {
                                    _area += block.Block.Area_ha * 0.015;
                                }

                                else if(!BlockHasMerino(block))
                                {
                                    // Blocks carrying merino sheep add no extra share at all.
                                    _area += block.Block.Area_ha * 0.01;
                                }
                            }
                        }
                    }
                }
                return _area.Value;
            }
        }
        /// <summary>
        /// Used by Area and HasLanesOnFarm; false for a block with no sheep records.
        /// </summary>
        public bool BlockHasMerino(BaseBlock block)
        {
            //we have a compliance rule that a merino block cannot be grown on the same block as a Non-Merino block. This means any sheep on a block will be merino (if it has merino), and the merino area is always area of block
            return block.EnterpriseManager.OfType<SheepEnterpriseOnBlock>().Any(p => p.UnderlyingType.IsMerino);
        }
        /// <summary>
        /// Area of fodder crop blocks that can potentially rotate through the farm. 
        /// </summary>
        public double AreaOfFodderCrops
        {
            get
            {
                if (_areaOfFodderCrops == null)
                {
                    // Sum of every FodderCropBlock's Area, cached on first read; zero when there
                    // are none.
                    _areaOfFodderCrops = Blocks.OfType<FodderCropBlock>().
                                        Sum(pT => pT.Area);
                }

                return _areaOfFodderCrops.Value;
            }
        }
        /// <summary>
        /// Total nominal area (Area_ha) of pastoral blocks that have fodder crops rotating through
        /// them, cached on first read. Because it reads Area_ha rather than the adjustable Area and
        /// is cached, AdjustPastoralAreaForFodderCrop can shrink block areas without moving this
        /// denominator mid-loop.
        /// </summary>
        public double AreaOfPastoralFodder
        {
            get
            {
                if (_areaOfPastoralFodder == null)
                {
                    _areaOfPastoralFodder = 0;
                    // The foreach cast requires every Pastoral-typed block to be a PastoralBlock;
                    // any other class raises InvalidCastException.
                    foreach (PastoralBlock pastoralBlock in this.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                    {
                        var pasture = ((PastoralBlockType)pastoralBlock.Block).PastureBlockType;
                        if (pastoralBlock.FodderCropRotatesThrough)
                        {
                            _areaOfPastoralFodder += pastoralBlock.Block.Area_ha;
                        }
                    }
                }
                return _areaOfPastoralFodder.Value;
            }
        }
        /// <summary>
        /// Not cached, and it reads each block's working Area, so after PreCalculate it already
        /// excludes the fodder share taken off rotation blocks.
        /// </summary>
        public double AreaOfPastoral
        {
            get
            {
                return Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral).Sum(pT => pT.Area);
            }
        }
        public OverseerAnalysisTypeScenario Scenario
        {
            get { return _scenario; }
        }
        /// <summary>
        /// Scenario management section; the piggery and imported-nutrient rules are read from here.
        /// </summary>
        public OverseerAnalysisTypeScenarioManagement Policies
        {
            get { return _scenario.Management; }
        }
        public NitrateInhibitorType NitrateInhibitor { get { return Scenario.Resources.NitrateInhibitor; } }

        /// <summary>
        /// Must be assigned before block calculations read it; reading it while unset throws
        /// InvalidOperationException instead of returning null.
        /// </summary>
        public GeographicRegion Region
        {
            get
            {
                if (_region == null)
                {
                    throw new InvalidOperationException("Region IS NULL!  A valid supported region must be specified in order to perform block calculations.");
                }
                return _region;
            }
            set { _region = value; }
        }
        /// <summary>
        /// Null until CreateEffluentManagement runs inside PreCalculate; Calculate dereferences it,
        /// so PreCalculate has to come first.
        /// </summary>
        public EffluentSystem EffluentSystem
        {
            get { return _effluentSystem; }
        }
        /// <summary>
        /// Throws until CreatePiggeryManagement has assigned the pig effluent, which PreCalculate
        /// does.
        /// </summary>
        public PigEffluent PiggeryEffluent
        {
            get
            {
                if (_pigEffluent == null)
                {
                    throw new NotImplementedException(
                        "Ensure this property is being set.  Once it has been or identified where it needs to be set removed this statement");
                }
                return _pigEffluent;
            }
        }
        /// <summary>
        /// Built on first use with a back-reference to this farm; later calls reuse the same
        /// instance.
        /// </summary>
        public SupplementsModel Supplements
        {
            get
            {
                if (_supplements == null)
                {
                    _supplements = new SupplementsModel(this);
                }
                return _supplements;
            }
        }
        public AnalysisReportSettings ReportingOptions
        {
            get { return _reportingOptions; }
        }
        /// <summary>
        /// Built lazily like Supplements; Calculate zeroes its values when the farm has no
        /// enterprises.
        /// </summary>
        public GreenhouseGasEnergyModel GreenhouseGas
        {
            get
            {
                if (_greenhouseGas == null)
                {
                    _greenhouseGas = new GreenhouseGasEnergyModel(this);
                }
                return _greenhouseGas;
            }
        }
        /// <summary>
        /// Emission factors wrapped from the scenario management section on first read and cached.
        /// </summary>
        public GreenHouseGasData GreenHouseGasEmissionFactors
        {
            get
            {
                if (_greenHouseGasEmissionFactors == null)
                {
                    _greenHouseGasEmissionFactors =
                        new GreenHouseGasData(_scenario.Management.GreenHouseGasEmissionFactors);
                }
                return _greenHouseGasEmissionFactors;
            }
        }
        /// <summary>
        /// The six FuelOnFarm properties pass the scenario's fuel usage settings through unchanged,
        /// one per farm activity, with no caching.
        /// </summary>
        public int FuelOnFarmSupplement
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.SupplementMaking;
            }
        }
        public int FuelOnFarmN
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.FertiliserNitrogenSpreading;
            }
        }
        public int FuelOnFarmFert
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.FertiliserOtherSpreading;
            }
        }
        public int FuelOnFarmLime
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.LimeSpreading;
            }
        }
        public int FuelOnFarmAnimals
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.AnimalTransport;
            }
        }
        public int FuelOnFarmOrganic
        {
            get
            {
                return Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.OrganicMaterialSpreading;
            }
        }

        /// <summary>
        /// Builds empty reporting options and an empty scenario and passes no information handler.
        /// </summary>
        public FarmManagement() : this(new OverseerAnalysisTypeReportingOptions(), new OverseerAnalysisTypeScenario())
        {
        }
        /// <summary>
        /// Passes a null handler, so messages sent through Inform are dropped.
        /// </summary>
        public FarmManagement(OverseerAnalysisTypeReportingOptions reportingOptions, OverseerAnalysisTypeScenario scenario)
            : this(reportingOptions, scenario, null)
        {

        }

        #region fields
        /// <summary>
        /// Reporting settings wrapped from the options given to the constructor.
        /// </summary>
        private AnalysisReportSettings _reportingOptions;
        private OverseerAnalysisTypeScenario _scenario;
        /// <summary>
        /// Optional callback; may be null.
        /// </summary>
        private RaiseInformation _infoHandler;

        private Structures.Feedpad _feedpad;
        private Structures.StandoffPad _standOff;

        private FarmNutrientBudget _budget = new FarmNutrientBudget();

        /// <summary>
        /// Nullable caches: null means not yet computed, and once set they are never cleared.
        /// </summary>
        private double? _area;
        private double? _areaOfFodderCrops;
        private double? _areaOfPastoralFodder;
        private GeographicRegion _region;
        private EffluentSystem _effluentSystem;
        private PigEffluent _pigEffluent;
        private SupplementsModel _supplements;
        /// <summary>
        /// Created in the constructor from the scenario; used for supplement feed timing, pasture
        /// intake and animal placement checks.
        /// </summary>
        private PastureDryMatterModel _pastureDryMatter;
        private GreenhouseGasEnergyModel _greenhouseGas;
        private GreenHouseGasData _greenHouseGasEmissionFactors;
        #endregion

        /// <summary>
        /// Public collections filled by the caller before PreCalculate.
        /// AdjustPercentageConsumedForFodderCrop adds each record it creates both to AnimalsOnBlock
        /// and to the block's own EnterpriseManager, keeping the two views in step.
        /// </summary>
        public List<BaseBlock> Blocks = new List<BaseBlock>();
        public LivestockEnterpriseManagement Enterprises = new LivestockEnterpriseManagement();
        public EnterpriseOnStructureManagement AnimalsOnStructure = new EnterpriseOnStructureManagement();
        public EnterpriseOnBlockManagement AnimalsOnBlock = new EnterpriseOnBlockManagement();

        /// <summary>
        /// Stores the handler and scenario, wraps the reporting options, and builds the pasture
        /// dry-matter model, which keeps a reference back to this farm.
        /// </summary>
        public FarmManagement(OverseerAnalysisTypeReportingOptions reportingOptions, OverseerAnalysisTypeScenario scenario, RaiseInformation infoHandler)
        {
            _infoHandler = infoHandler;    
            _scenario = scenario;
            _reportingOptions = new AnalysisReportSettings(reportingOptions);
            _pastureDryMatter = new PastureDryMatterModel(this, scenario);
        }

        /// <summary>
        /// Prepares the farm and must run once before Calculate. Validation comes first, so area
        /// and fodder-crop errors throw before any block area is changed. The per-block
        /// PreCalculate runs last, after areas, irrigation, effluent and piggery data are in place.
        /// </summary>
        public void PreCalculate()
        {
            ValidateSchemaData();
            AdjustPastoralAreaForFodderCrop();
            CreateIrrigationManagement();
            CreateEffluentManagement();
            CreatePiggeryManagement();
            // Lane transfer is factored in once here, before any excreta distribution.
            CalculateEnterpriseLaneTransfer();
            if (Enterprises.IsNotEmpty())
            {
                //There must be livestock to be able to do this section
                CalculatePercentageOfPastureConsumed();
            }

            foreach (var baseBlock in Blocks)
            {
                baseBlock.PreCalculate();
            }
        }
        /// <summary>
        /// Runs the full calculation after PreCalculate. Stock units and feed energy are worked out
        /// even with no enterprises. With livestock, the enterprise model spreads intake and
        /// excreta over blocks; without it, greenhouse gas values are zeroed and only supplement
        /// dry matter and block pasture concentrations are prepared.
        /// </summary>
        public void Calculate()
        {
            CalculateEnterpriseMetabolicAndStockUnits();
            if (Enterprises.Any()) //only run livestock calcs if there are enterprises.
            {
                ValidateStockunits();
                ValidateEnterpriseProducts();
                CalculateEnterpriseModel();
            }
            else
            {
                GreenhouseGas.ZeroGreenhouseGasValues();
                Supplements.CalculateDryMatter(_scenario);
                CalculateBlockPastureConcentrations(true); //calculate the block concentrations may because of the lack of uptake of nutrients from animals
            }
            PerformBlockCalculations();
            // The natural-wetland budget is returned separately, while wetland-block removal goes
            // into Budget.WetlandBudget; the report step receives both.
            var wetlandBudget = ApplyWetLandRemoval();
            ApplyRiparianRemoval();
            FinaliseBudget();
            FarmReports.Create(this, Budget.WetlandBudget, wetlandBudget);
        }
        /// <summary>
        /// Settles pasture shares, supplement dry matter and metabolic energy. It then repeats the
        /// energy and requirement steps once if shares or supplements were reapplied or pasture
        /// quality was user-supplied. SetSupplementFeedTiming is called both before and after the
        /// requirements model, so timing is recomputed once requirements exist.
        /// </summary>
        public void CalculateEnterpriseMetabolicAndStockUnits()
        {
            bool percentageOfPastureConsumedUpdated = false;
            // Returns true whenever one of its share-setting branches ran, not only when a value
            // actually changed.
            percentageOfPastureConsumedUpdated = CalculatePercentageOfPastureConsumed();
            ValidateAnimalsWinteringPadAndGrazing();
            _pastureDryMatter.SetSupplementFeedTiming();
            var supplementsUpdated = Supplements.CalculateDryMatter(_scenario);
            CalculateMetabolicEnergyAndDigestion();
            new MetabolicRequirementsModel().Calculate(this);
            _pastureDryMatter.SetSupplementFeedTiming();
            // Needs the effluent system built by PreCalculate.
            _effluentSystem.CalculateAreaEffluentCovered();
            _pastureDryMatter.ValidateAnimalsAllocatedOnFarmStructure();
            _pastureDryMatter.ValidateAnimalPlacementTimingOnBlocks();
            ValidateCropDistribution();
            // Shares are recomputed after the placement and crop checks, and only if a
            // share-setting branch applied the first time.
            if (percentageOfPastureConsumedUpdated)
            {
                percentageOfPastureConsumedUpdated = CalculatePercentageOfPastureConsumed();
            }

            // The OR keeps the flag true; the call is made for the recalculated dry matter.
            if (supplementsUpdated)
            {
                supplementsUpdated |= Supplements.CalculateDryMatter(_scenario);
            }
            // User-supplied pasture quality forces the second pass even when nothing else was
            // reapplied.
            var runAgain = HasUserSuppliedPastureQualityData();
            if (percentageOfPastureConsumedUpdated || supplementsUpdated || runAgain)
            {
                //something has changed, will need to run the calculations again, otherwise no point running it again.
                CalculateMetabolicEnergyAndDigestion();
                new MetabolicRequirementsModel().Calculate(this);
                _pastureDryMatter.SetSupplementFeedTiming();
                CalculatePercentageOfPastureConsumed();
            }
            // Consumption checks run after the final pass, and only on non-fodder blocks where
            // animals eat pasture.
            foreach (var block in Blocks)
            {
                if (block.HasAnimalsEatingPasture && block.TypeOfBlock != BlockTypeEnum.Fodder)
                {
                    block.EnterpriseManager.PastureConsumedValidation();
                }
            }
        }
        /// <summary>
        /// False when the enterprise is entirely on a pads-only wintering regime that month (see
        /// IsOffFarmWinterGrazing); otherwise true if any block reports the enterprise present in
        /// that month.
        /// </summary>
        public bool IsEnterpriseOnBlockThisMonth(LivestockEnterprise enterprise, MonthEnum month)
        {
            //Wintering pad animal dung deposited on feed pad does not count as been on block
            if(IsOffFarmWinterGrazing (enterprise, month))
            {
                return false;
            }
            return Blocks.Any(p => p.IsEntepriseOnBlockOnMonth(enterprise.Id, month));
        }
        /// <summary>
        /// Applies the same pads-only rule, then defers to the record's own monthly grazing flag.
        /// </summary>
        public bool IsGrazingPastureOnMonth(EnterpriseOnBlock enterprise, MonthEnum month)
        {
            //Wintering pad animal dung deposited on feed pad does not count as been on block
            var grazingOffWinterPad = IsOffFarmWinterGrazing(enterprise.Enterprise, month);
            if(grazingOffWinterPad)
            {
                return false;
            }
            return enterprise.IsGrazingOnMonth(month);
        }

        /// <summary>
        /// True as soon as any record in the manager is grazing pasture that month; false for an
        /// empty manager.
        /// </summary>
        public bool IsGrazingPasture(EnterpriseOnBlockManagement enterpriseManager, MonthEnum month)
        {
            foreach (var enterprise in enterpriseManager)
            {
                if (IsGrazingPastureOnMonth(enterprise, month))
                {
                    return true;
                }
            }
            return false;
        }        

        /// <summary>
        /// Forwards engine messages to the handler, or drops them when none was given.
        /// </summary>
        public void Inform(EngineInformation info)
        {
            if (_infoHandler != null)
            {
                _infoHandler(info);
            }
        }

        /// <summary>
        /// True when the farm has a dairy enterprise, or failing that when at least one pastoral
        /// block carries no merino sheep. False with no dairy and either no pastoral blocks or
        /// merino on every one.
        /// </summary>
        public bool HasLanesOnFarm()
        {
            var dairyExists = Enterprises.OfType<DairyEnterprise>().Any();
            if (!dairyExists)
            {
                foreach (var pastoralBlock in GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                {
                    if(!BlockHasMerino(pastoralBlock))
                    {
                        dairyExists = true;
                        break; //there are blocks that support lanes
                    }
                }
            }
            return dairyExists;
        }

        /// <summary>
        /// Null when no enterprise has the id; SingleOrDefault throws InvalidOperationException if
        /// the id appears twice.
        /// </summary>
        public LivestockEnterprise GetEnterprise(int enterpriseId)
        {
            return Enterprises.SingleOrDefault(p => p.Id == enterpriseId);
        }

        /// <summary>
        /// Null when the farm has no enterprise of type T; throws if it has more than one.
        /// </summary>
        public T GetEnterprise<T>()
            where T : LivestockEnterprise
        {
            return Enterprises.OfType<T>().SingleOrDefault();
        }
        /// <summary>
        /// Structure from the first enterprise-on-structure record of type T, or null when there is
        /// none; later records of the same type are ignored.
        /// </summary>
        public T GetStructure<T>() where T : PhysicalStructure
        {
            var structures = AnimalsOnStructure.GetByStructure<T>();
            return structures.Any() ? structures.First().Structure as T : null;
        }
        /// <summary>
        /// Thin lookups over AnimalsOnStructure, filtered by structure type, enterprise id, or
        /// both.
        /// </summary>
        public IEnumerable<EnterpriseOnStructure> GetEnterpriseOnStructure<T>() where T : PhysicalStructure
        {
            return AnimalsOnStructure.GetByStructure<T>();
        }
        public IEnumerable<EnterpriseOnStructure> GetEnterpriseOnStructure(int enterpriseID)
        {
            return AnimalsOnStructure.GetByEnterprise(enterpriseID);
        }
        public IEnumerable<EnterpriseOnStructure> GetEnterpriseOnStructure<T>(int enterpriseId) where T : PhysicalStructure
        {
            return AnimalsOnStructure.GetByStructure<T>(enterpriseId);
        }
        /// <summary>
        /// True if any block has the given type.
        /// </summary>
        public bool IsBlockOnFarm(BlockTypeEnum typeOfBlock)
        {
            return Blocks.Exists(p => p.TypeOfBlock == typeOfBlock);
        }
        /// <summary>
        /// Deferred Where over Blocks: the filter is re-run on each enumeration, so blocks added
        /// later are included.
        /// </summary>
        public IEnumerable<BaseBlock> GetBlocksOnFarm(BlockTypeEnum blockType)
        {
            return Blocks.Where(record => record.TypeOfBlock == blockType);
        }

        /// <summary>
        /// Clears each enterprise's cut-and-carry and crop-grazed-in-situ consumption so that
        /// values left from earlier steps don't carry into block calculations. Each block is then
        /// calculated in list order.
        /// </summary>
        private void PerformBlockCalculations()
        {
            // Resets one component's dry matter, energy and nutrients to zero.
            Action<SupplementComponent> resetConsumedComponent = component =>
             {
                 component.DryMatter = 0;
                 component.MetabolizableEnergy = 0;
                 component.Nutrients.Zero();
             };

            //In Block Systems, the supplements are placed on block and not brought home 
            foreach (var livestockEnterprise in Enterprises)
            {
                var dmConsumed = livestockEnterprise.SupplementConsumed;

                // Wet weights are annual totals, so they are cleared once per enterprise rather
                // than per month.
                dmConsumed.OnFeedPad.FromCropCutAndCarry.WetWeight = 0;
                dmConsumed.OnBlocks.FromCropCutAndCarry.WetWeight = 0;

                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    resetConsumedComponent(dmConsumed.InShed.FromCropCutAndCarry.Monthly[month]);
                    resetConsumedComponent(dmConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month]);
                    resetConsumedComponent(dmConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month]);
                    resetConsumedComponent(dmConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month]);

                    foreach (var cropGrazedInSitu in dmConsumed.CropGrazedInSitu)
                    {
                        resetConsumedComponent(cropGrazedInSitu.Value);
                    }
                }
            }

             
            foreach (var block in Blocks)
            {
                block.Calculate();
            }
        }
        /// <summary>
        /// Spreads livestock intake and excreta over blocks in a fixed order: pasture intake and
        /// distribution checks, concentrations before effluent, inter-block pasture and intake,
        /// supplement nutrients, product removal, dung nutrients and effluent movement. When liquid
        /// effluent covers any area, concentrations are recomputed with effluent counted and the
        /// dung and effluent steps rerun; under the automated relative-yield method, intake is
        /// redistributed too. Urine and dung deposition, stream transfer and drench follow.
        /// </summary>
        private void CalculateEnterpriseModel()
        {
            _pastureDryMatter.CalculatePastureIntake();
            ValidatePastureSupplementDistribution();
            ValidatePastureSupplementDistributionPerMonth();
            CalculateBlockPastureConcentrations(false);  //Calculate the block concentrations now that all supplements and DM from block has been calculated
            // The same inter-block instance is reused for the effluent rerun and the final
            // distribution steps below.
            var interBlockModel = new InterBlockModel(this, _scenario);
            interBlockModel.InterBlockDMpasture();
            ValidateBlockPastureDryMatter();
            CalculateEnterpriseDefaultGrazingPeriod();
            interBlockModel.DistributeAnimalIntake();
            interBlockModel.DistributeBlockSetConsumeMon();
            Supplements.CalculateNutrients(_scenario);
            ValidateLeftOverPadDistribution();
            ApplyEnterpriseProductsRemoved();

            // Built with the inter-block model and rerun below when effluent changes pasture
            // concentrations.
            var nutrientDistributionModel = new NutrientDistributionModel(this, interBlockModel);
            nutrientDistributionModel.DistributionNutrientDung();

            var effluentDistribution = new EffluentDistributionModel(this);
            effluentDistribution.EffluentMovement();

            //How much effluent is applied to pasture which will influence the yield. True Yes, false No.
            _effluentSystem.CalculateWinteringPadCoveredArea();
            if (EffluentSystem.AreaOfLiquidEffluent > 0)
            {
                CalculateBlockPastureConcentrations(true);
                //Requires undistributed pasture and requires pasture nutrient concentration
                if (Scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Relativeyieldfromsoilfertiliserinputs)
                {
                    //distribution is automated
                    interBlockModel.InterBlockDMpasture();
                    CalculateEnterpriseDefaultGrazingPeriod();
                    interBlockModel.DistributeAnimalIntake();
                    interBlockModel.DistributeBlockSetConsumeMon();
                    // Re-Apply Product Nutrient removed
                    ApplyEnterpriseProductsRemoved();
                }
                //recalculate the distribution and movement of nutrients
                nutrientDistributionModel.DistributionNutrientDung();
                effluentDistribution.EffluentMovement();
            }
            // Runs once, after any effluent rerun.
            interBlockModel.DistributeBlockUrineDung();
            interBlockModel.DistributeBlockUrineDungFromCropToPastoral();
            // Must follow urine and dung distribution: it moves part of each enterprise's
            // deposited dung and urine into the block's stream transfer.
            ApplyBlockToStreamTransfer();
            interBlockModel.DistributeProductDrench();
        }

        /// <summary>
        ///  Needs to be done before the Enterprise/Block Model is created
        /// </summary>
        private void CalculateEnterpriseDefaultGrazingPeriod()
        {
            foreach (PastoralBlock block in GetBlocksOnFarm(BlockTypeEnum.Pastoral))
            {
                block.CalculateEnterpriseDefaultGrazingPeriod();
            }
        }
        /// <summary>
        /// Sets each enterprise's monthly ME and digestibility to the average of its grazed blocks'
        /// pasture quality, weighted by block area times the enterprise's pasture share on that
        /// block. Example: 10 ha at 100% with ME 11 and 20 ha at 50% with ME 10 give weights of 10
        /// and 10, so ME is (110 + 100) / 20 = 10.5. Months with no grazed block stay at zero.
        /// </summary>
        private void CalculateMetabolicEnergyAndDigestion()
        {
            // Zeroed first because the loop below accumulates with += and the method runs more
            // than once per calculation.
            foreach (var enterprise in Enterprises)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    enterprise.MetabolicEnergy[month] = 0;
                    enterprise.Digestability[month] = 0;
                }
            }

            double blockTotalArea = 0;
            double blockArea = 0;

            foreach (var enterprise in Enterprises)
            {
                // Deferred query, re-filtered on each month's loop; it matches records by
                // enterprise id.
                var enterprisesOnBlocks = from record in AnimalsOnBlock
                                          where record.Enterprise.Id == enterprise.Id
                                          select record;

                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    blockTotalArea = 0;
                    foreach (var enterpriseOnBlock in enterprisesOnBlocks)
                    {
                        // Pads-only wintering months, and months when the record is not grazing,
                        // add nothing.
                        if(!IsGrazingPastureOnMonth(enterpriseOnBlock, month))
                        {
                            continue;
                        }
                        blockArea = enterpriseOnBlock.Block.Area * enterpriseOnBlock.PercentageOfPastureConsumed / 100;
                        blockTotalArea += blockArea;
                        var pasturequality = enterpriseOnBlock.Block.GetPastureQuality(month);
                        enterpriseOnBlock.Enterprise.MetabolicEnergy[month] +=
                            pasturequality.ME * blockArea;
                        enterpriseOnBlock.Enterprise.Digestability[month] +=
                            pasturequality.Digestibility * blockArea;
                    }
                    // Guards against division by zero; the sums are left at zero.
                    if (blockTotalArea > 0)
                    {
                        enterprise.MetabolicEnergy[month] /= blockTotalArea;
                        enterprise.Digestability[month] /= blockTotalArea;
                    }
                }

            }
        }

        /// <summary>
        /// The enterprise test and the block test are independent, so any user-supplied enterprise
        /// plus any pastoral block with advanced pasture quality returns true.
        /// </summary>
        private bool HasUserSuppliedPastureQualityData()
        {
            //Since ME is always calculated which sets the enterprise ME by month variable. We need to recalcuate
            //if the user has supplied advanced pasture quality data

            //user supplied target weight or weight change option means the enterprise ME is always calculated and there is
            //no point recalculating

            //intake options will not be factored here either because if the values are user supplied then it will
            //always be calculated

            var enterpriseAdvancedPastureQuality = Enterprises.Any(p => p.UnderlyingType.SpecificationMethod == SpecificationMethodEnum.UserSupplied);
            if (enterpriseAdvancedPastureQuality)
            {
                //At least 1 leteistock enterprise is using the user supplied MEIntake option.
                return Blocks.OfType<PastoralBlock>().Any(p => p.HasAdvancedPastureQuality());
            }
            return false;
        }
        /// <summary>
        /// For each enterprise allowed to transfer on each pastoral block, moves a share of its
        /// deposited dung and a third of that share of its urine into the block's excreta-to-stream
        /// total, by month and nutrient. Example: ratio 0.3 with dung 90 and urine 60 moves 27 and
        /// 6, leaving 63 and 54 and adding 33 to the stream.
        /// </summary>
        private void ApplyBlockToStreamTransfer()
        {
            foreach (PastoralBlock block in GetBlocksOnFarm(BlockTypeEnum.Pastoral))
            {
                //If this is being done then we are modelling the scenario that the animals deposits the nutrients particulary because they are using
                //a stream crossing.  Some animals have been observed doing this and this Transfer to Stream option caters for this behavour.
                foreach (var enterprise in block.EnterpriseManager)
                {
                    //We also use the total Manures transfer to stream report as a valid gate to perform this transfer.
                    if (!enterprise.IsTransferToStreamAllowed())
                    {
                        continue;
                    }

                    var transferRatio = enterprise.CalculateTransferToStreamRatio();
                    double transferTostream = 0;
                    double recycled = 0;
                    var enterpriseMovement = block.EnterpriseMovement.GetAndAddIfEmpty(enterprise.Block, enterprise.Enterprise);

                    foreach (NutrientEnum nutrientType in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        foreach (var month in MonthEnumEnumerator.GetValues())
                        {
                            recycled = enterpriseMovement.UrineDeposited[month][nutrientType].Value * transferRatio / 3;
                            transferTostream = enterpriseMovement.DungDeposited[month][nutrientType].Value * transferRatio;
                            //We remove the ratio after it has recycled and before it's transfered to streams.
                            enterpriseMovement.DungDeposited[month][nutrientType].Value -= transferTostream;
                            enterpriseMovement.UrineDeposited[month][nutrientType].Value -= recycled;
                            block.ExcretaTransferToStream[nutrientType].Value += transferTostream + recycled;
                        }
                    }
                }

            }
        }
        /// <summary>
        /// Natural wetlands are summed into a fresh budget that is returned. Wetland blocks add
        /// their removal into the farm budget's wetland entry, whose nitrogen load and removal are
        /// zeroed first so that earlier values do not carry over.
        /// </summary>
        private WetLandNutrientBudget ApplyWetLandRemoval()
        {
            var budget  = new WetLandNutrientBudget ();

            //Natural Wetland
            foreach (var wetLand in _scenario.Resources.ListOfNaturalWetlands)
            {
                var wetlandBudget = WetLandModel.Calculate(this, wetLand);
                budget.PlusEquals(wetlandBudget);
            }

            Budget.WetlandBudget.NitrogenLoad = 0;
            Budget.WetlandBudget.NitrogenRemoved = 0;
            //Wetland Block
            foreach (var block in Blocks)
            {
                // Blocks that are not WetLandBlock give null from the as-cast and are skipped.
                var wetlandBlock = block as WetLandBlock;
                if (wetlandBlock != null)
                {
                    Budget.WetlandBudget.PlusEquals(wetlandBlock.CalculateRemoval());
                }
            }

            return budget;
        }
        /// <summary>
        /// Each riparian block removes nutrients from every block flagged as a source of riparian
        /// runoff, so a source is processed once per riparian block.
        /// </summary>
        private void ApplyRiparianRemoval()
        {
            var riparian = from record in Blocks
                           where record.TypeOfBlock == BlockTypeEnum.Riparian
                           select record as RiparianBlock;


            foreach (var block in riparian)
            {
                foreach (var runoffBlock in Blocks)
                {
                    if (runoffBlock.IsSourceOfRiparianRunOff)
                    {
                        block.CalculateRemoval(runoffBlock);
                    }
                }
            }
        }
        /// <summary>
        /// Applies each enterprise's product nutrient removal one nutrient at a time. Acidity (H)
        /// goes instead through ApplyEnterpriseProductsRemovedAcidity, which resets and recomputes
        /// H for all enterprises from block data.
        /// </summary>
        private void ApplyEnterpriseProductsRemoved()
        {
            foreach (var enterprise in Enterprises)
            {
                foreach (NutrientEnum nutrientEnum in Enum.GetValues(typeof(NutrientEnum)))
                {
                    if (nutrientEnum == NutrientEnum.H)
                    {
                        ApplyEnterpriseProductsRemovedAcidity();
                    }
                    else
                    {
                        enterprise.ApplyProductNutrientsRemoved(nutrientEnum);
                    }
                }
            }
        }
        /// <summary>
        /// Resets every enterprise's H removal. Then, for each block, it derives a product value
        /// from the block's H concentration, pasture consumed per hectare and area, and passes it
        /// to each enterprise on the block with that enterprise's pasture share. Example:
        /// concentration 2, 10,000 kg/ha consumed and 10 ha give -(0.15 × 2 / 100) × 10,000 × 10 =
        /// -300.
        /// </summary>
        private void ApplyEnterpriseProductsRemovedAcidity()
        {
            foreach (var enterprise in Enterprises)
            {
                enterprise.ProductNutrientsRemoved[NutrientEnum.H].Value = 0;
            }
            foreach (var block in Blocks)
            {
                //Recalculate the amount of pasture eaten concentration
                //1000kg/ha/day * -0.15 MOLH+/1000kgDM * Percent Ac/100 * Pasture eaten in block becomes 
                //  pasture eaten is in kg/ha or an average kg/ha over the block
                var product = -(0.15 * block.PastureNutrientConcentration[NutrientEnum.H].Value / 100) * block.PastureConsumed * block.Area;
                //Pasture eaten here would be in kg/ha
                foreach (var enterprise in block.EnterpriseManager)
                {
                    enterprise.Enterprise.ApplyProductNutrientsRemovedAcidity(product, enterprise.PercentageOfPastureConsumed);
                }
            }
        }
        /// <summary>
        /// Sets each enterprise's share of pasture on grazed blocks. With stock ratios updated or
        /// one grazed block, shares follow stock units: RSU 600 and 400 give 60% and 40% on each
        /// grazed non-fodder, non-cropping block, and blocks without pasture-eating animals get 0;
        /// with zero total stock units nothing is set. A single-enterprise scenario gets 100% per
        /// grazed pasture block. Otherwise existing shares stand and false is returned. Fodder-crop
        /// shares are then adjusted when both fodder areas are positive.
        /// </summary>
        private bool CalculatePercentageOfPastureConsumed()
        {
            bool changed = true;
            var updateStockRatios = _scenario.Resources.AnimalDistribution.UpdateStockRatios;
            if (updateStockRatios || Scenario.IsSingleGrazedBlockScenario())
            {
                var totalRSU = Enterprises.GetTotalStockUnits();
                var updatedEnterprises = Enterprises.ToKeyValuePair();
                if (totalRSU > 0)
                {
                    foreach (var enterprise in Enterprises)
                    {
                        updatedEnterprises[enterprise.Id] = (enterprise.RSU / totalRSU) * 100;
                    }
                    foreach (var block in Blocks)
                    {
                        if (block.HasAnimalsEatingPasture)
                        {
                            if (block.TypeOfBlock != BlockTypeEnum.Fodder && block.TypeOfBlock != BlockTypeEnum.Cropping)
                            {
                                foreach (var enterpriseOnBlock in block.EnterpriseManager)
                                {
                                    enterpriseOnBlock.PercentageOfPastureConsumed =
                                        (enterpriseOnBlock.Enterprise.RSU / totalRSU) * 100;
                                }
                            }
                        }
                        else
                        {
                            block.EnterpriseManager.ForEach(p => p.PercentageOfPastureConsumed = 0);
                        }
                    }
                }
            }
            else if (Scenario.IsSingleEnterpriseScenario()) //Single Enterprise (more Lactating cows dairy replacements)
            {
                foreach (var enterpriseOnBlock in AnimalsOnBlock)
                {
                    if (enterpriseOnBlock.Block.HasAnimalsEatingPasture && enterpriseOnBlock.Block.TypeOfBlock != BlockTypeEnum.Fodder && enterpriseOnBlock.Block.TypeOfBlock != BlockTypeEnum.Cropping)
                    {
                        enterpriseOnBlock.PercentageOfPastureConsumed = 100;
                    }
                }
            }
            else
            {
                changed = false;
            }

            //Re-open farms do not have the total pasture consumed equal 100
            if (AreaOfFodderCrops > 0 && AreaOfPastoralFodder > 0)
            {
                //Important, the Percent Consumed for fodder enterprises are only 'correct' when fodder crops
                //represent a proportion of the pastoral block and do not represent the entire area of a block
                //eg A pasture/fodder rotation block vs a lactating cow set stocking type
                AdjustPercentageConsumedForFodderCrop();
            }

            return changed;
        }
        /// <summary>
        /// Gives fodder blocks shares in proportion to each enterprise's share-weighted area across
        /// rotation pastoral blocks. Example: A at 60% on a 30 ha block scores 1800; B at 40% there
        /// and 100% on a 20 ha block scores 1200 + 2000 = 3200. The total is 5000, so A gets 36%
        /// and B 64% on each fodder block. Empty fodder blocks get new records; populated ones only
        /// have matching records updated.
        /// </summary>
        private void AdjustPercentageConsumedForFodderCrop()
        {
            // Deferred query: it re-reads AnimalsOnBlock on each enumeration, including the Sum
            // below and each pass of the nested loops.
            var enterprisesPercentageAdjusted = from record in AnimalsOnBlock
                                                where record.Block.TypeOfBlock == BlockTypeEnum.Pastoral &&
                                                      record.Block.FodderCropRotatesThrough
                                                group record by record.Enterprise
                                                    into g
                                                    select new
                                                               {
                                                                   Enterprise = g.Key,
                                                                   PercentagePastureConsumed = g.Sum(p => p.PercentageOfPastureConsumed * p.Block.Area)
                                                               };

            var totalPastureConsumedPercentage = enterprisesPercentageAdjusted.Sum(p => p.PercentagePastureConsumed);
            // With a zero total nothing changes, which also avoids dividing by it.
            if (totalPastureConsumedPercentage > 0)
            {
                foreach (var block in this.GetBlocksOnFarm(BlockTypeEnum.Fodder))
                {
                    if (block.EnterpriseManager.IsEmpty())
                    {
                        //Not been populated           
                        var enterpriseOnBlockRecords = new EnterpriseOnBlockManagement();

                        foreach (var livestockEnterprise in Enterprises)
                        {
                            foreach (var fodderProportion in enterprisesPercentageAdjusted)
                            {
                                if (livestockEnterprise.Id == fodderProportion.Enterprise.Id)
                                {
                                    var eb = EnterpriseOnBlockFactory.Create(block, fodderProportion.Enterprise);

                                    // When the factory returns null, that enterprise gets no
                                    // record on this block.
                                    if (eb != null)
                                    {
                                        eb.PercentageOfPastureConsumed =
                                            (fodderProportion.PercentagePastureConsumed / totalPastureConsumedPercentage) * 100;

                                        block.EnterpriseManager.Add(eb);
                                        enterpriseOnBlockRecords.Add(eb);
                                    }
                                }
                            }
                        }
                        // New records are added to AnimalsOnBlock only after the deferred query
                        // has been walked, so the collection it reads does not change
                        // mid-enumeration; being on fodder blocks, they would not pass its
                        // pastoral filter anyway.
                        foreach (var enterpriseOnBlock in enterpriseOnBlockRecords)
                        {
                            AnimalsOnBlock.Add(enterpriseOnBlock);
                        }

                    }

                    else
                    {
                        //We have a percentages and we can reuse it
                        foreach (var componentEnterprise in enterprisesPercentageAdjusted)
                        {
                            var record = block.EnterpriseManager.Where(p => p.Enterprise.Id == componentEnterprise.Enterprise.Id).SingleOrDefault();

                            if (record != null)
                            {
                                record.PercentageOfPastureConsumed = (componentEnterprise.PercentagePastureConsumed /
                                    totalPastureConsumedPercentage) * 100;
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// Applies lane transfer only to enterprises whose excreta are affected by lanes, and only
        /// when HasLanesOnFarm is true; that check is re-evaluated for each such enterprise.
        /// </summary>
        private void CalculateEnterpriseLaneTransfer()
        {
            foreach (var livestockEnterprise in Enterprises)
            {
                if (livestockEnterprise.ExcretaTransfer.IsEffectedByLanes && HasLanesOnFarm())
                {
                    livestockEnterprise.ExcretaTransfer.FactorInLaneTransfer();
                }
            }
        }
        /// <summary>
        ///  Complex annual nutrient concentrations in pasture isn't calculated until after the individual block DM has been determined and distributed, so this needs to be calculated again once this is done. 
        /// </summary>
        private void CalculateBlockPastureConcentrations(bool effluentDistributed)
        {
            // May run twice per calculation, first before and then after effluent, so every
            // supplement nutrient total that later steps accumulate is zeroed first. This covers
            // farm budget losses, storage and compost figures, block supplement added and removed,
            // pastoral leftovers, and each enterprise's farm-grown and leftover nutrients by
            // location and month.
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                Budget.SilageStackLeachOut[nutrient].Value = 0;
                Budget.StorageSupplementRemovalLoss[nutrient].Value = 0;
                Budget.SupplementRemoved.Nutrients[nutrient].Value = 0;
                Budget.SupplementStored.Nutrients[nutrient].Value = 0;
                Budget.Composted.SupplementComposted[nutrient].Value = 0;
                Budget.CompostedFromBlocks.SupplementComposted[nutrient].Value = 0;
                Budget.CompostedFromBlocks.SupplementNutrientReexported[nutrient].Value = 0;
                foreach (var block in Blocks)
                {
                    block.Budget.SupplementAdded[nutrient].Value = 0;
                    block.Budget.SupplementRemoved[nutrient].Value = 0;
                }
                foreach (var pastoral in Blocks.OfType<PastoralBlock>())
                {
                    pastoral.SupplementFromBlockLeftOverNutrients[nutrient].Value = 0;
                }
                foreach (var supplementConsumed in Enterprises.Select(p => p.SupplementConsumed))
                {
                    supplementConsumed.OnWinteringPad.FromBlocks.Nutrients[nutrient].Value = 0;
                    supplementConsumed.OnWinteringPad.FromBlocks.UnUtilisedNutrients[nutrient].Value = 0;
                    supplementConsumed.InShed.FromBlocks.Nutrients[nutrient].Value = 0;
                    supplementConsumed.InShed.FromBlocks.UnUtilisedNutrients[nutrient].Value = 0;
                    supplementConsumed.OnFeedPad.FromBlocks.Nutrients[nutrient].Value = 0;
                    supplementConsumed.OnFeedPad.FromBlocks.UnUtilisedNutrients[nutrient].Value = 0;
                    supplementConsumed.OnBlocks.FromBlocks.Nutrients[nutrient].Value = 0;
                    supplementConsumed.OnWinteringPad.FromBlockLeftOvers.UnUtilisedNutrients[nutrient].Value = 0;
                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        supplementConsumed.OnWinteringPad.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient]
                            .Value = 0;
                        supplementConsumed.OnBlocks.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient].Value = 0;
                        supplementConsumed.OnBlocks.FromBlocks.Monthly[month].Nutrients[nutrient].Value = 0;
                    }
                }
            }

            // Only pastoral, cut-and-carry and fruit blocks are recalculated here, with the flag
            // saying whether effluent is already distributed; the casts require the block type to
            // match its class.
            foreach (var block in Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral)
                {
                    ((PastoralBlock) block).CalculateRelativeYield(_scenario.Management, effluentDistributed);
                }
                else if (block.TypeOfBlock == BlockTypeEnum.CutAndCarry)
                {
                    ((CutCarryBlock) block).CalculatePastureRemovedConcentration(_scenario.Management,
                        effluentDistributed);
                }
                else if (block.TypeOfBlock == BlockTypeEnum.FruitCrop)
                {
                    ((FruitBlock)block).PrepareFruitBlock(effluentDistributed);
                }
            }
        }
        /// <summary>
        /// Each block builds its own irrigation setup during PreCalculate.
        /// </summary>
        private void CreateIrrigationManagement()
        {
            foreach (var block in Blocks)
            {
                block.CreateIrrigationManagement();
            }
        }
        /// <summary>
        /// Builds the effluent system from the scenario's dairy effluent settings and computes
        /// covered areas. It then adds nutrients from every annual imported-nutrient rule and
        /// volumes from every by-month rule, and validates last, once all imports are added.
        /// </summary>
        private void CreateEffluentManagement()
        {
            _effluentSystem = new EffluentSystem(Policies.FarmDairyEffluentSystem, this);
            _effluentSystem.CalculateAreasCovered();

            var rules = from record in _scenario.Management.ListOfOtherManagementRules
                        where record is ImportedNutrientRuleType
                        select record;

            foreach (ImportedNutrientRuleType rule in rules)
            {
                _effluentSystem.ImportedLiquids.PlusEquals(rule.ListOfNutrients);
            }

            var rulesByMonth = from record in _scenario.Management.ListOfOtherManagementRules
                               where record is ImportedNutrientByMonthRuleType
                               select record;

            foreach (ImportedNutrientByMonthRuleType rule in rulesByMonth)
            {
                foreach (var month in rule.ListOfMonths)
                {
                    if (month.Month != MonthEnum.Undefined)
                    {
                        // Entries with MonthEnum.Undefined are ignored. Monthly imported volumes from
                        // several rules add together.
                        _effluentSystem.ImportedLiquidsOverMonth[month.Month] += month.Number;
                    }
                }
            }

            _effluentSystem.Validate();
        }
        /// <summary>
        /// Appends the finalised report to the scenario's report list, so each call adds one more
        /// report.
        /// </summary>
        private void FinaliseBudget()
        {
            var report = Budget.Finalise(this);

            Scenario.ListOfScenarioReports.Add(report);
        }
        /// <summary>
        /// For each enterprise and month, throws when crop cut-and-carry fed on a wintering pad, on
        /// a feed pad or in the shed meets a record for that structure with a zero share that
        /// month.
        /// </summary>
        private void ValidateCropDistribution()
        {
            foreach (var enterprise in Enterprises)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    if (IsNotOnStructureDuringCropRotations<WinteringPad>(enterprise, month,
                        source => source.OnWinteringPad.FromCropCutAndCarry))
                    {
                        throw new TalbeVioValidationException(string.Format(
                            "Crop has been fed in the milking shed in {0} but {1} feeding in the milking shed is not occuring in this month",
                            month, enterprise));
                    }
                    if (IsNotOnStructureDuringCropRotations<Feedpad>(enterprise, month,
                        source => source.OnFeedPad.FromCropCutAndCarry))
                    {
                        throw new TalbeVioValidationException(
                            string.Format(
                                "Crop has been fed on feed pad in {0} but {1} animals are not present on the feed pad in this month",
                                month, enterprise));
                    }
                    if (IsNotOnStructureDuringCropRotations<InShedFeed>(enterprise, month,
                        source => source.InShed.FromCropCutAndCarry))
                    {
                        throw new TalbeVioValidationException(
                            string.Format(
                                "Crop has been fed on wintering pad/animal in {0} but {1} animals are not present on the wintering pad/animal in this month",
                                month, enterprise));
                    }
                }
            }
        }

        /// <summary>
        /// True when the selected crop dry matter is positive and any of the enterprise's records
        /// for structure T has a zero share in the month. The dry matter is an annual total, so the
        /// check fires in every zero-share month; an enterprise with no record for T never fails.
        /// </summary>
        private bool IsNotOnStructureDuringCropRotations<T>(LivestockEnterprise enterprise, MonthEnum month, Func<SupplementDistribution, SupplementComponentNonUtilised> getDryMatter) where T : StockPad
        {
            var structures = AnimalsOnStructure.GetByStructure<T>(enterprise.Id);

            foreach (var eosr in structures)
            {
                if (getDryMatter(enterprise.SupplementConsumed).DryMatter > 0 && eosr.PercentageOfEnterprise[month] == 0)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Requires at least one pastoral, fruit, cropping, cut-and-carry or tree-and-scrub block,
        /// then checks fodder areas; an empty block list fails the first check.
        /// </summary>
        private void ValidateSchemaData()
        {
            bool pastoralExists = false;
            //All farm must have at least 1 pastral block
            foreach (var block in Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Pastoral ||
                    block.TypeOfBlock == BlockTypeEnum.FruitCrop ||
                    block.TypeOfBlock == BlockTypeEnum.Cropping ||
                    block.TypeOfBlock == BlockTypeEnum.CutAndCarry ||
                    block.TypeOfBlock == BlockTypeEnum.TreeAndScrub)
                {
                    pastoralExists = true;
                    break;
                }
            }

            if (!pastoralExists)
            {
                throw new TalbeVioValidationException(string.Empty,
                    "Farms must have at least 1 block whose type is Pastoral, Fruit crop, Crop, Cut & Carry or Tree & Scrub");
            }

            ValidateFodderCropAreas();
        }
        /// <summary>
        /// Stock units are checked against pastoral working area plus fodder area; after
        /// PreCalculate, the pastoral part already excludes the fodder share.
        /// </summary>
        private void ValidateStockunits()
        {
            var area = AreaOfPastoral + AreaOfFodderCrops;
            
            Enterprises.ValidateStockunits(area);
        }
        private void ValidateEnterpriseProducts()
        {
            foreach (var enterprise in Enterprises)
            {
                enterprise.ValidateProduct();
            }
        }
        /// <summary>
        /// Feed timings are fractions that should sum to 1. Imported supplements fed on blocks only
        /// need a non-zero timing when dry matter is present. Farm-grown ones also need their total
        /// between 0.99 and 1.01, so 0.98 fails and 1.005 passes. A zero total with zero dry matter
        /// passes.
        /// </summary>
        private void ValidatePastureSupplementDistribution()
        {
            foreach (var enterprise in Enterprises)
            {
                //It is impossible to have dry matter imported on farm but not have the time distributions enabled
                var result = enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming.Sum();
                if (result.AlmostEquals(0) && enterprise.SupplementConsumed.OnBlocks.Imported.DryMatter > 0)
                {
                    throw new TalbeVioInvalidDataException(string.Format("Supplements have been brought in and fed on the block but no monthly distribution has been for enterprise {0}", enterprise));
                }
                //Supplement consumed wither in block or paddock or on farm/shed can undergo the block standoff.  But do to the sequence of operations can only rationalise those that are specified in the block.
                //The rest that goes thru the paddock is done in later calculations.  Hence we are checking that if 100% is specified then it can be rationalised.
                //Less than a 100% percentage means somewhere in the equation some supplement is missing and so the calculation cannot continue because it is assumed that someone has done and 
                //done it correctly.
                result = enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming.Sum();
                if (result.AlmostEquals(0) && enterprise.SupplementConsumed.OnBlocks.FromBlocks.DryMatter > 0)
                {
                    throw new TalbeVioInvalidDataException(string.Format("Farm-grown supplements have been fed on the block but no monthly distribution has been for enterprise {0}", enterprise));
                }
                if (result > 0 && (result < 0.99 || result > 1.01))
                {
                    throw new TalbeVioInvalidDataException(string.Format("The distribution for farm-grown supplements does not add up to 100% for for enterprise {0}", enterprise));
                }   
            }
        }
        /// <summary>
        /// For each month, sums all nutrient values of leftovers from pads and from blocks. It
        /// throws when any are present while the enterprise is on no wintering pad (first loop) or
        /// on no block (second loop) that month.
        /// </summary>
        private void ValidateLeftOverPadDistribution()
        {
            foreach (var enterprise in Enterprises)
            {
                //We check this differently because Enterprises can be on multiple
                //wintering pad/animal shelter during a given month.
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    double dm = 0;
                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        dm += enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value +
                                              enterprise.SupplementConsumed.OnWinteringPad.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient].Value;
                    }

                    // AlmostEquals treats a share that is zero up to rounding as no presence on a
                    // pad.
                    if (dm > 0 && AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id).AlmostEquals(0))
                    {
                        var msg  = "Dairy goat leftovers from the wintering pad/animal shelter are been left to {0} in {1} but the enterprise is not on a wintering pad/animal shelter at this time";
                        throw new TalbeVioInvalidDataException(string.Format(msg, enterprise, month));
                    }
                }
                //We check this differently because Enterprises can be on multiple
                //blocks during a given month.

                foreach (var month in MonthEnumEnumerator.GetValues())
                {

                    double dm = 0;
                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        dm += enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value +
                                     enterprise.SupplementConsumed.OnBlocks.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient].Value;
                    }

                    if (dm > 0 && !IsEnterpriseOnBlockThisMonth(enterprise, month))
                    {
                        var record = "Dairy goat leftovers from the wintering pad/animal shelter are been left to {0} in {1} but the enterprise is not on blocks at this time";
                        throw new TalbeVioInvalidDataException(string.Format(record, enterprise, month));
                    }
                }
            }
        }

        /// <summary>
        /// Each block checks its own pasture dry matter; the first failure throws.
        /// </summary>
        private void ValidateBlockPastureDryMatter()
        {
            Blocks.ForEach(p => p.ValidatePastureDryMatter());
        }

        /// <summary>
        /// Makes two checks per enterprise and month. In a month with no ME requirement, any timed
        /// imported or farm-grown supplement energy, or any crop energy, throws. In a month when
        /// the enterprise is on no block, any timed imported, farm-grown or stored dry matter, or
        /// any crop cut-and-carry dry matter, throws. Crop cut-and-carry values are annual totals
        /// not split by timing, so a positive amount fails every such month.
        /// </summary>
        private void ValidatePastureSupplementDistributionPerMonth()
        {
            // Monthly amount is the annual value times that month's timing fraction, e.g. 12,000 ×
            // 0.1 = 1,200.
            Func<SupplementComponentNonUtilised, MonthEnum, double> getMEConsumedInMonth = (source, month) => source.MetabolizableEnergy * source.FeedTiming[month];

            Func<SupplementComponentNonUtilised, MonthEnum, double> getDMCOnsumedInMonth = (source, month) => source.DryMatter * source.FeedTiming[month];

            foreach (var enterprise in Enterprises)
            {
                var livestockEnterpriseSupplementFeedTimings = enterprise.SupplementConsumed.OnBlocks;
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    if (enterprise.MEIntake.Requirements[month] == 0)
                    {
                        if (getMEConsumedInMonth(livestockEnterpriseSupplementFeedTimings.Imported, month) > 0)
                        {
                            throw new TalbeVioInvalidDataException(string.Format("Brought in supplements are declared as been fed to enterprise {0} on {1} but there are no animals as specified for that month.  Please check the timing distributions.", enterprise, month));
                        }
                        if (getMEConsumedInMonth(livestockEnterpriseSupplementFeedTimings.FromBlocks, month) > 0)
                        {
                            throw new TalbeVioInvalidDataException(string.Format("Farm-grown in supplements are declared as been fed to enterprise {0} on {1} but there are no animals as specified for that month.  Please check the timing distributions.", enterprise, month));
                        }
                        var cropGrazedInSitu = enterprise.SupplementConsumed.CropGrazedInSitu;
                        var meCropGrazedInSitu =
                            cropGrazedInSitu[month].MetabolizableEnergy +
                            livestockEnterpriseSupplementFeedTimings.FromCropCutAndCarry.MetabolizableEnergy;

                        if (meCropGrazedInSitu > 0)
                        {
                            throw new TalbeVioInvalidDataException(string.Format("Crop is being fed to enterprise {0} on {1} but there are no animals as specified for that month.  Please check crop defoliation timings.", enterprise, month));
                        }

                    }

                    //Not having Livestock on the block and also having Brought in supplements and farm-grown supplements will result in a calculation error because the energy can never be met
                    //Checking here for the enterprise level in case the user may have livestock on other blocks
                    if (!IsEnterpriseOnBlockThisMonth(enterprise, month))
                    {

                        if (getDMCOnsumedInMonth(livestockEnterpriseSupplementFeedTimings.Imported, month) > 0)
                        {
                            var record = "Brought in supplements are declared as been fed to {0}  on blocks through the supplement block feeding or timing options but  these animals are not present on block as indicated in the Monthly grazing options  for {1}.  They will be present on crops.  Please check supplement feeding timings and Monthly grazing options.";
                            throw new TalbeVioInvalidDataException(string.Format(record, enterprise, month));
                        }
                        if (getDMCOnsumedInMonth(livestockEnterpriseSupplementFeedTimings.FromBlocks, month) > 0)
                        {
                            var record = "Farm-grown supplements are declared as been fed to {0}  on paddocks through the supplement block feeding or timing options but  these animals are not present on block as indicated in the Monthly grazing options  for {1}.  They will be present on crops.  Please check supplement feeding timings and Monthly grazing options.";
                            throw new TalbeVioInvalidDataException(string.Format(record, enterprise, month));
                        }
                        if (getDMCOnsumedInMonth(livestockEnterpriseSupplementFeedTimings.FromStorage, month) > 0)
                        {
                            var record = "Stored supplements are declared as been fed to {0}  on paddocks through the supplement block feeding or timing options but  these animals are not present on block as indicated in the Monthly grazing options  for {1}.  They will be present on crops.  Please check supplement feeding timings and Monthly grazing options.";
                            throw new TalbeVioInvalidDataException(string.Format(record, enterprise, month));
                        }

                        if (livestockEnterpriseSupplementFeedTimings.FromCropCutAndCarry.DryMatter > 0)
                        {
                            var record = "Crop is being fed to {0} but these animals are not present on any block via Monthly grazing options  for {1}.  Please check Crop defoliation timings and Monthly grazing options.";
                            throw new TalbeVioInvalidDataException(string.Format(record, enterprise, month));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fodder blocks and rotation pastoral blocks must both exist or both be absent, and fodder
        /// area may be at most a quarter of rotation area: 10 ha against 40 ha passes, 11 ha fails.
        /// With both zero the ratio is NaN, the comparison is false and nothing throws.
        /// </summary>
        private void ValidateFodderCropAreas()
        {
            if (AreaOfFodderCrops > 0 && AreaOfPastoralFodder == 0)
            {
                throw new TalbeVioValidationException(
                    string.Empty, "A fodder crop block has been set up but no pastoral blocks through which a fodder crop can rotate has been specified");
            }
            if (AreaOfFodderCrops == 0 && AreaOfPastoralFodder > 0)
            {
                throw new TalbeVioValidationException(
                    string.Empty, "The option to allow fodder crops to rotate through pastoral blocks has been selected but no fodder crops are defined");
            }
            if (AreaOfFodderCrops / AreaOfPastoralFodder > 0.25)
            {
                throw new TalbeVioValidationException(
                    string.Empty, "Fodder crop block area cannot be greater than 25% of pastoral block area that has fodder crops rotating through them");
            }
        }

        /// <summary>
        /// Animals are on the Wintering Pad/Animal Shelter while they are grazing but not criss-crossed in the dairy shed.  Hence animals not on block will prevent this systems.
        /// This validation checks both place because if there is other production systems on the farm and the wintering pad is used there, the system will run as normal
        /// </summary>
        private void ValidateAnimalsWinteringPadAndGrazing()
        {
            // Any positive time on a wintering pad in a month when the enterprise is on no block
            // throws; the message reports that time in hours.
            foreach (var structure in AnimalsOnStructure.GetByStructure<WinteringPad>())
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    if (structure.PercentageOfTime[month] > 0 && !IsEnterpriseOnBlockThisMonth(structure.Enterprise, month))
                    {
                        var record = "{0} are on winteringpad/animal shelters and are grazing for {1} {2}.  However these animals are not present on pastoral, crop or fruit blocks in {3}";
                        var time = structure.PercentageOfTime[month];
                        record = string.Format(record, structure.Enterprise, time, time.AlmostEquals(1) ? "hour" : "hours", month);
                        throw new TalbeVioValidationException(record);
                    }
                }
            }
        }

        /// <summary>
        /// Shrinks each rotation pastoral block's working Area by its share of fodder area, rounded
        /// to one decimal. Example: 10 ha of fodder, 50 ha of rotation blocks and a 30 ha block
        /// give 10 × 30 / 50 = 6, so Area drops by 6. Area_ha is untouched, so later blocks' shares
        /// are unaffected. It subtracts on every call; PreCalculate calls it once.
        /// </summary>
        private void AdjustPastoralAreaForFodderCrop()
        {
            foreach (PastoralBlock block in GetBlocksOnFarm(BlockTypeEnum.Pastoral))
            {
                var pastoralBlockType = block.Block as PastoralBlockType;
                if (block.FodderCropRotatesThrough)
                {
                    block.Area -= (AreaOfFodderCrops * pastoralBlockType.Area_ha / AreaOfPastoralFodder).Round(1);
                }
            }
        }

        /// <summary>
        /// Yields the wintering pad share of each of the enterprise's records whose rule uses the
        /// given regime, then a trailing zero, so the sequence is never empty.
        /// </summary>
        private IEnumerable<double> GetWinteringPadGrazingOffPercentage(LivestockEnterprise enterprise, WinPadFeedingRegimeEnum regime, MonthEnum month)
        {
            foreach (var onStructure in GetEnterpriseOnStructure<WinteringPad>(enterprise.Id))
            {
                var rule = onStructure.Rule as WinteringPadRuleType;
                if (rule != null && rule.FeedingRegime == regime)
                {
                    yield return onStructure.PercentageOfEnterprise[month];
                }
            }
            yield return 0;
        }
        /// <summary>
        /// True when the enterprise's pads-only wintering shares add to 100 or more in the month,
        /// e.g. two pads at 60 and 40; callers then treat the enterprise as off blocks.
        /// </summary>
        private bool IsOffFarmWinterGrazing(LivestockEnterprise enterprise, MonthEnum month)
        {
            return GetWinteringPadGrazingOffPercentage(enterprise, WinPadFeedingRegimeEnum.SupplementedOnPadsOnly, month).Sum() >= 100;
        }





        /// <summary>
        /// Builds pig effluent from each piggery rule with a non-default treatment method. Per
        /// nutrient, the total is head count times per-animal value summed over seven classes, less
        /// 10% for N: 10 head at 2 plus 100 at 3 gives 320, or 288 for N. Pond methods split the
        /// total into liquid (× slurry fraction) and settled (the rest); the second also adds
        /// imported solids, halved for N. Rule flags pick the outputs written, and plain assignment
        /// lets a later rule replace an earlier one.
        /// </summary>
        public virtual void CreatePiggeryManagement()
        {
            _pigEffluent = new PigEffluent();
            var rules = from record in Policies.ListOfOtherManagementRules
                        where record is EffluentFromPiggeryRuleType
                        select record as EffluentFromPiggeryRuleType;
            foreach (var rule in rules)
            {
                if (rule.PigTreatmentMethod != default(PigTreatmentMethodEnum))
                {
                    double number, settlement, importedNumber;
                    double totalValue = 0;
                    foreach (NutrientEnum nutrientType in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        totalValue = rule.Boars * _boars[nutrientType].Value
                                    + rule.Baconers * _baconers[nutrientType].Value
                                    + rule.DrySows * _drySows[nutrientType].Value
                                    + rule.Gilts * _gilts[nutrientType].Value
                                    + rule.LactatingSows * _lactatingSows[nutrientType].Value
                                    + rule.Porkers * _porkers[nutrientType].Value
                                    + rule.Weaners * _weaners[nutrientType].Value;
                        if (nutrientType == NutrientEnum.N)
                        {
                            totalValue -= (totalValue * (0.1));
                        }

                        importedNumber = 0;
                        number = 0;
                        if (rule.PigTreatmentMethod == PigTreatmentMethodEnum.Ponds2weeks)
                        {
                            number = totalValue * _screenedSlurry[nutrientType].Value;
                            settlement = totalValue * (1 - _screenedSlurry[nutrientType].Value);
                        }
                        else if (rule.PigTreatmentMethod == PigTreatmentMethodEnum.Ponds2weeks1)
                        {
                            number = totalValue * _screenedSlurry[nutrientType].Value;
                            settlement = totalValue * (1 - _screenedSlurry[nutrientType].Value);
                            importedNumber = totalValue * (_screenedSlurry[nutrientType].Value - _screenedPond[nutrientType].Value);
                            if (nutrientType == NutrientEnum.N)
                            {
                                importedNumber *= 0.5;
                            }
                        }
                        else
                        {
                            // Any other treatment method yields zero liquid, settled and imported
                            // amounts.
                            settlement = 0;
                        }
                        
                        if (rule.PigImportedLiquid)
                        {
                            _pigEffluent.LiquidsImported[nutrientType].Value = number;
                        }
                        if (rule.PigSeparation)
                        {
                            _pigEffluent.SolidsSeperation[nutrientType].Value = settlement;
                        }
                        if (rule.PigPond)
                        {
                            _pigEffluent.SolidsImported[nutrientType].Value = importedNumber;
                        }
                    }
                    // H is then overwritten from P for each enabled output: liquid and separated
                    // solids at P × -0.23 × 3 (P of 100 gives -69), and imported solids at P ×
                    // -0.105 (giving -10.5).
                    if (rule.PigImportedLiquid)
                    {
                        _pigEffluent.LiquidsImported[NutrientEnum.H].Value = _pigEffluent.LiquidsImported[NutrientEnum.P].Value * -0.23 * 3;
                    }
                    if (rule.PigSeparation)
                    {
                        _pigEffluent.SolidsSeperation[NutrientEnum.H].Value = _pigEffluent.SolidsSeperation[NutrientEnum.P].Value * -0.23 * 3;
                    }
                    if (rule.PigPond)
                    {
                        _pigEffluent.SolidsImported[NutrientEnum.H].Value = _pigEffluent.SolidsImported[NutrientEnum.P].Value * -0.105;
                    }
                }
            }
        }

        #region static

        /// <summary>
        /// Per-animal nutrient values for each pig class, one per NutrientEnum member in the order
        /// CompositeNutrient.Create takes them; CreatePiggeryManagement multiplies them by the
        /// rule's head counts.
        /// </summary>
        private static readonly CompositeNutrient _boars = CompositeNutrient.Create(15, 5.3, 3.8, 5.3, 6.7, 1, 1, 0);
        private static readonly CompositeNutrient _drySows = CompositeNutrient.Create(13.9, 5.2, 3.7, 5.2, 6.2, 0.9, 0.9, 0);
        private static readonly CompositeNutrient _gilts = CompositeNutrient.Create(12, 4.6, 4, 4.6, 5.4, 0.8, 0.8, 0);
        private static readonly CompositeNutrient _lactatingSows = CompositeNutrient.Create(50, 13, 11, 13, 22.5, 3.4, 3.3, 0);
        private static readonly CompositeNutrient _weaners = CompositeNutrient.Create(3.9, 1.1, 1.1, 1.1, 1.8, 0.3, 0.3, 0);
        private static readonly CompositeNutrient _porkers = CompositeNutrient.Create(9.6, 3, 6.3, 3, 4.3, 0.6, 0.6, 0);
        private static readonly CompositeNutrient _baconers = CompositeNutrient.Create(15.8, 5.1, 4.1, 5.1, 7.1, 1.1, 1, 0);
        private static readonly CompositeNutrient _seperationRatio = CompositeNutrient.Create(0.05, 0.09, 0, 0.05, 0, 0, 0, 0);
        private static readonly Dictionary<PigTreatmentMethodEnum, CompositeNutrient> _settleRatio = new Dictionary<PigTreatmentMethodEnum, CompositeNutrient>
        {
            {PigTreatmentMethodEnum.Fromsump, CompositeNutrient.Create(0,0,0,0,0,0,0,0)},
            {PigTreatmentMethodEnum.Ponds2weeks, CompositeNutrient.Create(0.08, 0.45, 0, 0.25, 0, 0, 0, 0)},
            {PigTreatmentMethodEnum.Ponds2weeks1, CompositeNutrient.Create(0.16, 0.9, 0, 0.5, 0, 0, 0, 0)}
        };
        /// <summary>
        /// Per-nutrient fractions for the pond methods: the slurry fraction splits liquid from
        /// settled, and slurry minus pond gives the imported-solids share, e.g. 0.7 - 0.3 = 0.4.
        /// </summary>
        private static readonly CompositeNutrient _screenedSlurry = CompositeNutrient.Create(0.71, 0.43, 0.89, 0.7, 0.57, 0.65, 0.7, 0.5);
        private static readonly CompositeNutrient _screenedPond = CompositeNutrient.Create(0.24, 0.21, 0.71, 0.3, 0.14, 0.4, 0.6, 0.4);
        #endregion
    }
}
