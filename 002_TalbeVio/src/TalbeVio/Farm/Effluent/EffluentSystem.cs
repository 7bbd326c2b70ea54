/*
 * Works out where a farm's dairy and imported effluent nutrients go: to sprayed or solid-receiving
 * blocks, to exports, to a stream from a two-pond system, or into the enterprise's greenhouse-gas
 * dung pools. It then turns the per-block shares into phosphorus and run-off losses.
 * CalculateAreasCovered, CalculateAreaEffluentCovered, CalculateWinteringPadCoveredArea and
 * AddImportedEffluentArea add receiving areas into private totals. Validate and ApplyEffluentAdded
 * read those totals, so the area methods must run first. CalculateEffluentDistribution must fill
 * the shared Distribution before ApplyEffluentAdded divides it among blocks. Nothing in the class
 * resets the area totals, Distribution or the export accumulators, so repeated calls add to them
 * again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Reports;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Farm.Structures;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Model;

namespace TalbeVio.Farm.Effluent
{
    internal class EffluentSystem
    {
        #region attributes

        /// <summary>
        /// Source of blocks, animals on structures, enterprises and piggery effluent.
        /// CalculateHoldingPond also reads the farm's EffluentSystem through it, rather than this
        /// instance.
        /// </summary>
        private FarmManagement _farmManager;

        /// <summary>
        /// Receiving areas for imported effluent. The liquid areas are summed in
        /// CalculateAreasCovered as block area times GetEffluentArea(). The solid areas come from
        /// AddImportedEffluentArea. ApplyEffluentAdded divides each source's nutrients by the
        /// matching area.
        /// </summary>
        private double _areaOfImportedDairyLiquids;
        private double _areaOfImportedPigSeperatedSolids;
        private double _areaOfImportedPigLiquids;
        private double _areaOfImportedPigSolids;

        /// <summary>
        /// Wintering pad receiving areas. The liquid area is block area times effluent area; the
        /// sludge and solids areas count a block's area once for every solid application naming
        /// that source.
        /// </summary>
        private double _areaOfWinteringPadEffluent;
        private double _areaOfWinteringPadPondSludge;
        private double _areaOfWinteringPadSolids;

        /// <summary>
        /// Both count a block's area once for each matching solid application, so two applications
        /// on a 10 ha block add 20.
        /// </summary>
        private double _areaOfHoldingPondSeperatedSolids;
        private double _areaOfFeedPadSolids;

        /// <summary>
        /// Area receiving loafing/standoff pad solids, counted the same way as the other
        /// solid-source areas.
        /// </summary>
        private double _areaofLoafingPad;

        /// <summary>
        /// Month-weighted areas: each receiving block adds its area once for every month it takes
        /// effluent. Each monthly share in SetLiquidEffluentAdded divides by these totals, so the
        /// monthly shares add back up to the whole amount sprayed.
        /// </summary>
        private double _areaOfPaddockEffluentMonthTotal;
        private double _areaOfWinteringPadEffluentMonthTotal;

        /// <summary>
        /// Farm-wide pool of sprayed, separated-solid and sludge nutrients, filled per enterprise
        /// by CalculateEffluentDistribution and shared out to blocks by ApplyEffluentAdded.
        /// </summary>
        private EffluentDistribution _distribution;

        /// <summary>
        /// Yearly nutrient totals. Exported liquids and exported solids grow in
        /// CalculateEffluentDistribution; imported liquids are set from outside through
        /// ImportedLiquids.
        /// </summary>
        private CompositeNutrient _importDairyLiq;
        private CompositeNutrient _exportedLiquids;
        private CompositeNutrient _solids;
        private CompositeNutrient _exportedSolids;

        /// <summary>
        /// N effluent imported from a source outside the farm
        /// </summary>
        private MonthDataDouble _importDairyLiqN;

        /// <summary>
        /// Monthly lactation ratios for cows and goats. Without a monthly schedule, a month with a
        /// non-zero ratio counts as a spraying month for dairy liquid.
        /// </summary>
        private MonthDataDouble _ratiolactation;
        private MonthDataDouble _ratioLactationGoats;

        /// <summary>
        /// Holding-pond effluent that is not kept as sludge in a two-pond system, added up per
        /// nutrient.
        /// </summary>
        private CompositeNutrient _pondToStream;
        /// <summary>
        /// Exported liquid N per month, added to for each enterprise whose liquids are exported.
        /// </summary>
        private MonthDataDouble _exportedNitrogenLiquids;

        /// <summary>
        /// Multiplier on effluent P run-off, chosen by application depth in the private
        /// CalculatePhosphorusLoss. For example, Item12mm gives 0.40, so a deep Item24mm
        /// application loses two and a half times as much for the same P.
        /// </summary>
        private static Dictionary<EffluentAppRatesEnum, double> _depthFactorOfP = new Dictionary<EffluentAppRatesEnum, double>()
                                                                           {
                                                                               { EffluentAppRatesEnum.Lowapplicationmethod, .20 },
                                                                               { EffluentAppRatesEnum.Item12mm, .40 },
                                                                               { EffluentAppRatesEnum.Item1224mm, .70 },
                                                                               { EffluentAppRatesEnum.Item24mm, 1 }
                                                                           };

        /// <summary>
        /// Fixed nutrient makeup per factory effluent source. GetEffluentSourceData hands out
        /// clones, so callers can change what they get without altering this shared table.
        /// </summary>
        private static Dictionary<FactoryEffluentEnum, CompositeNutrient> _effluentSourceData = new Dictionary<FactoryEffluentEnum, CompositeNutrient>()
                                                                                                   {
                                                                                                       { FactoryEffluentEnum.Lacticacidwhey, CompositeNutrient.Create(0.14, 0.065, 0.15, 0.015, 0.125, 0.01, 0.043, 0)},
                                                                                                       { FactoryEffluentEnum.Sulphuricacidwhey, CompositeNutrient.Create(0.13, 0.063, 0.15, 0.088, 0.105, 0.01, 0.038, 0)},
                                                                                                       { FactoryEffluentEnum.Cheesewhey, CompositeNutrient.Create(0.15, 0.04, 0.15, 0.015, 0.048, 0.01, 0.055, 0)},
                                                                                                   };

        #endregion

        #region Properties

        /// <summary>
        /// Returns how effluent manure is being handled for the farm
        /// </summary>
        public EffluentDisposalEnum EffluentDisposal { get; private set; }

        /// <summary>
        /// Returns where to solid separation has been set up
        /// </summary>
        public bool SolidSeparation { get; private set; }

        /// <summary>
        /// Returns where to solids are applied to blocks, exported offfarm, roadside applied or added to the stack
        /// </summary>
        /// <remarks>
        /// Solid separator data split the water across the paddocks compared to direct applied or added to a stack.
        /// </remarks>
        public SeparatedSolidsDisposalMethodEnum SeparatedSolidsDisposal { get; private set; }
        /// <summary>
        /// Gets how the pond sludge is to be disposed, exported as solids, applied to blocks, roadside or added to s stack
        /// </summary>
        /// <remarks>
        /// Pond sludge, exported as solids or applied to a block 
        /// </remarks>
        public SeparatedSolidsDisposalMethodEnum PondsSolidsDisposal { get; private set; }

        /// <summary>
        /// Gets the pond frequency.
        /// </summary>
        public int PondFrequency { get; private set; }

        /// <summary>
        /// Decides whether holding-pond liquid is sprayed on blocks or exported. It also sets the
        /// pond spray method in CalculateHoldingPond and the GHG dung pool at the P step.
        /// </summary>
        public LiquidEffluentDisposalMethodEnum LiquidEffluentDisposal { get; private set; }

        /// <summary>
        /// Gets how the effluent is stored on farm
        /// </summary>
        public EffluentStorageMethodEnum EffluentStorageMethod { get; private set; }

        /// <summary>
        /// A value above zero turns on stack losses for separated solids and adds a dung storage
        /// time for the separated share.
        /// </summary>
        public int TimeInStorage { get; private set; }

        /// <summary>
        /// The only input to IsEffluentAppliedOnBlocks. Each block spraying dairy liquid adds its
        /// area times GetEffluentArea().
        /// </summary>
        public double AreaOfPaddockEffluent { get; private set; }
        /// <summary>
        /// Counts block area once per pond-sludge solid application. ApplyEffluentAdded divides
        /// sludge nutrients by this value.
        /// </summary>
        public double AreaOfPondSludge { get; private set; }
        /// <summary>
        /// Summed for blocks taking dairy liquid, wintering pad liquid or both; a block taking both
        /// adds its area once.
        /// </summary>
        public double AreaOfLiquidEffluent { get; private set; }
        /// <summary>
        /// Added to by AddImportedEffluentArea for fertilisers flagged as imported dairy solids;
        /// divides ImportedSolids in ApplyEffluentAdded.
        /// </summary>
        public double AreaOfImportedDairySolids { get; private set; }

        public EffluentDistribution Distribution
        {
            get
            {
                // Created on first read, so callers never receive null and every reader shares the
                // same instance.
                if (_distribution == null)
                {
                    _distribution = new EffluentDistribution();
                }

                return _distribution;
            }
        }

        /// <summary>
        /// The setter replaces the whole composite. Reads go through CompositeNutrient.InstanceOf
        /// on the backing field.
        /// </summary>
        public CompositeNutrient ImportedLiquids
        {
            get { return CompositeNutrient.InstanceOf(ref _importDairyLiq); }
            set { _importDairyLiq = value; }
        }

        public CompositeNutrient ExportedLiquids
        {
            get { return CompositeNutrient.InstanceOf(ref _exportedLiquids); }
        }

        public CompositeNutrient ImportedSolids
        {
            get { return CompositeNutrient.InstanceOf(ref _solids); }
        }

        public CompositeNutrient ExportedSolids
        {
            get { return CompositeNutrient.InstanceOf(ref _exportedSolids); }
        }

        /// <summary>
        /// Monthly imported dairy N. ApplyEffluentAdded shares it to blocks, and also uses its
        /// ratio to the yearly ImportedLiquids N to spread imported P over the months.
        /// </summary>
        public MonthDataDouble ImportedLiquidsOverMonth
        {
            get { return _importDairyLiqN ?? (_importDairyLiqN = new MonthDataDouble(0)); }
            set { _importDairyLiqN = value; }
        }

        /// <summary>
        /// Starts at zero in every month when nothing has been assigned, so without assigned ratios
        /// no month counts as lactating.
        /// </summary>
        public MonthDataDouble RatioLactation
        {
            get { return _ratiolactation ?? (_ratiolactation = new MonthDataDouble(0)); }
            set { _ratiolactation = value; }
        }

        public MonthDataDouble RatioLactationGoats
        {
            get { return _ratioLactationGoats ?? (_ratioLactationGoats = new MonthDataDouble(0)); }
            set { _ratioLactationGoats = value; }
        }

        public CompositeNutrient PondToStream
        {
            get { return CompositeNutrient.InstanceOf(ref _pondToStream); }
        }

        /// <summary>
        /// Filled month by month in CalculateEffluentDistribution, and only for N.
        /// </summary>
        public MonthDataDouble ExportedNitrogenInLiquids
        {
            get { return _exportedNitrogenLiquids ?? (_exportedNitrogenLiquids = new MonthDataDouble()); }
        }

        #endregion

        #region constructors

        /// <summary>
        /// Creates a new Effluent System.
        /// </summary>
        public EffluentSystem(FarmManagement farmManager)
            : this(new FarmDairyEffluentSystemType(), farmManager)
        {
        }

        /// <summary>
        /// Copies the disposal, storage, pond and separation settings from the system type once.
        /// Later changes to that object do not reach this instance.
        /// </summary>
        public EffluentSystem(FarmDairyEffluentSystemType system, FarmManagement farmManager)
        {
            _farmManager = farmManager;

            EffluentDisposal = system.EffluentDisposal;
            EffluentStorageMethod = system.EffluentStorageMethod;
            LiquidEffluentDisposal = system.LiquidEffluentDisposal;
            PondFrequency = system.PondFrequency;
            PondsSolidsDisposal = system.PondsSolidsDisposal;
            SeparatedSolidsDisposal = system.SeparatedSolidsDisposal;
            SolidSeparation = system.SolidSeparation;
            TimeInStorage = system.TimeInStorage;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Used to validate the data is valid before running of the model.
        /// </summary>
        public void Validate()
        {
            // Each check throws a TalbeVioValidationException on its first problem, so only one
            // error is reported per call. The area fields must already be filled, or every "Spread
            // on selected blocks" choice fails.
            ValidateLiquidEffluentAppliedOnBlocks();
            ValidateLiquidEffluentAppliedOnWinteringPads();
            ValidateLiquidEffluentAppliedOnFeedPad();
            ValidateLiquidEffluentAppliedOnStandOff();
        }

        /// <summary>
        /// For every feed pad spreading solids on selected blocks, solid-receiving blocks and a
        /// pastoral block must both exist.
        /// </summary>
        private void ValidateLiquidEffluentAppliedOnFeedPad()
        {
            foreach (var p in _farmManager.AnimalsOnStructure.GetByStructure<Feedpad>())
            {
                var padInfo = p.Structure as Feedpad;

                if (padInfo.FeedPadSolidDisposalMethod == SolidDisposalMethodEnum.Spreadonselectedblocks)
                {
                    // This area is only above zero when some block lists a "Solids from feed pad"
                    // solid application.
                    if (_areaOfFeedPadSolids <= 0)
                    {
                        var msg = string.Format("Solids disposal from feeding pads was selected as Spread selected blocks but blocks to apply liquid effluent to have not been selected");
                        throw new TalbeVioValidationException(msg);
                    }

                    // Even with receiving blocks chosen, this choice also needs at least one
                    // pastoral block on the farm.
                    if (!_farmManager.IsBlockOnFarm(BlockTypeEnum.Pastoral))
                    {
                        string msg = string.Format("Solids disposal from feeding pads was selected as Spread over pastoral blocks but there are no pastoral blocks on the farm");
                        throw new TalbeVioValidationException(msg);
                    }

                }
            }
        }

        /// <summary>
        /// Same two checks as for feed pads, applied to standoff pad sawdust disposal and the
        /// loafing pad solid area.
        /// </summary>
        private void ValidateLiquidEffluentAppliedOnStandOff()
        {
            foreach (var p in _farmManager.AnimalsOnStructure.GetByStructure<StandoffPad>())
            {
                var padInfo = p.Structure as StandoffPad;

                if (padInfo.SawDustDisposal == SolidDisposalMethodEnum.Spreadonselectedblocks)
                {
                    if (_areaofLoafingPad <= 0)
                    {
                        var msg = string.Format("Solids disposal from winter loafing/standoff pads was selected as Spread selected blocks but blocks to apply liquid effluent to have not been selected");
                        throw new TalbeVioValidationException(msg);
                    }

                    if (!_farmManager.IsBlockOnFarm(BlockTypeEnum.Pastoral))
                    {
                        string msg = string.Format("Solids disposal from winter loafing/standoff pads was selected as Spread over pastoral blocks but there are no pastoral blocks on the farm to receive the effluent");
                        throw new TalbeVioValidationException(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Checks each wintering pad in turn: spray treatments need liquid-receiving blocks, adding
        /// to the farm dairy effluent system needs a dairy enterprise, and spreading sludge or
        /// solids needs blocks for that source.
        /// </summary>
        private void ValidateLiquidEffluentAppliedOnWinteringPads()
        {
            foreach (var p in _farmManager.AnimalsOnStructure.GetByStructure<WinteringPad>())
            {
                var padInfo = p.Structure as WinteringPad;

                // Only these four treatments spray the liquid, so only they need a wintering pad
                // liquid area.
                if (padInfo.LiquidTreatment == WinPadEffTreatEnum.Sprayfromsump
                    || padInfo.LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayinginfrequently
                    || padInfo.LiquidTreatment == WinPadEffTreatEnum.HoldingpondSprayregularly
                    || padInfo.LiquidTreatment == WinPadEffTreatEnum.HoldingpondStirsprayregularly)
                {
                    if (_areaOfWinteringPadEffluent <= 0)
                    {
                        var msg = string.Format("Liquid effluent disposal for wintering pads/barns or animal shelters was selected as Spread selected blocks but blocks to apply liquid effluent to have not been selected");
                        throw new TalbeVioValidationException(msg);
                    }
                }

                // Adding pad effluent to the farm dairy effluent system needs a DairyEnterprise on
                // the farm.
                if (padInfo.AddedFDE && _farmManager.GetEnterprise<DairyEnterprise>() == null)
                {
                    string msg = string.Format("Effluent has been selected to be added to farm dairy effluent system but none exists.  Either select a treatment method, or add in dairy numbers and a effluent treatment system");
                    throw new TalbeVioValidationException(msg);
                }

                // Needs blocks with a "Pond solids sludge wintering pad" solid application.
                if (padInfo.Pondslurry == SolidDisposalMethodEnum.Spreadonselectedblocks && _areaOfWinteringPadPondSludge <= 0)
                {
                    var msg = string.Format("Pond sludge disposal for wintering pads/barns or animal shelters was selected as Spread selected blocks but blocks to apply seperated solids to have not been specified");
                    throw new TalbeVioValidationException(msg);
                }

                // Spreading pad solids needs both a solid-receiving area for this source and a
                // pastoral block.
                if (padInfo.SolidDisposal == SolidDisposalMethodEnum.Spreadonselectedblocks)
                {
                    if (_areaOfWinteringPadSolids <= 0)
                    {
                        var msg = string.Format("Solids disposal from wintering pad/animal shelter was selected as Spread selected blocks but blocks to apply seperated solids to have not been specified");
                        throw new TalbeVioValidationException(msg);
                    }

                    if (!_farmManager.IsBlockOnFarm(BlockTypeEnum.Pastoral))
                    {
                        string msg = string.Format("Solids disposal from wintering pad/animal shelter was selected as Spread selected blocks but there are no pastoral blocks on the farm to receive the effluent");
                        throw new TalbeVioValidationException(msg);
                    }
                }
            }
        }

        /// <summary>
        /// Checks that the chosen disposal system matches the blocks set up to receive effluent.
        /// </summary>
        private void ValidateLiquidEffluentAppliedOnBlocks()
        {
            // Spraying from the sump needs at least one block taking dairy liquid.
            if (EffluentDisposal == EffluentDisposalEnum.Sprayfromsump)
            {
                if (!IsEffluentAppliedOnBlocks())
                {
                    string msg = string.Format("The effluent disposal system was set as [{0}] on the 'Farm dairy effluent system' data but no blocks to receive farm dairy effluent have been set",
                                               EffluentDisposal);
                    throw new TalbeVioValidationException(msg);
                }

            }
            else if (EffluentDisposal == EffluentDisposalEnum.Holdingpond)
            {
                // An exported-liquid holding pond needs no receiving blocks, so all of these
                // checks are skipped for it.
                if (LiquidEffluentDisposal != LiquidEffluentDisposalMethodEnum.Liquidexported)
                {
                    // The else-if chain keeps only the first problem found. For example, with no
                    // spray blocks, a missing sludge area goes unreported until the spray blocks
                    // are added.
                    var reason = string.Empty;

                    if (!IsEffluentAppliedOnBlocks())
                    {
                        reason = string.Format("A holding pond liquid disposal system that required spray effluent blocks was set up on the 'Farm dairy effluent system' data but no blocks to receive farm dairy effluent have been set.");
                    }
                    else if (PondsSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks
                        && PondFrequency == 1 && AreaOfPondSludge <= 0)
                    {
                        // The sludge area is only checked when PondFrequency is exactly 1.
                        reason = string.Format("Pond sludge disposal for holding ponds was selected as Spread selected blocks but blocks to apply pond sludge to have not been specified.");
                    }
                    else if (SeparatedSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks
                        && _areaOfHoldingPondSeperatedSolids <= 0)
                    {
                        reason = string.Format("Separated solids from holding ponds was selected as Spread on selected blocks but blocks to apply separated solids to have not been selected.");
                    }

                    // An empty reason means every check passed; otherwise a pointer to the data
                    // pane is appended before throwing.
                    if (!string.IsNullOrEmpty(reason))
                    {
                        reason += "  See the 'Farm dairy effluent system' data pane or select a block in the Block effluent page";
                        throw new TalbeVioValidationException(reason);
                    }
                }
            }
            else
            {

                // Any other disposal system with spray blocks set up is only accepted when
                // LiquidEffluentDisposal says the liquid is exported.
                if (IsEffluentAppliedOnBlocks())
                {
                    if (LiquidEffluentDisposal != LiquidEffluentDisposalMethodEnum.Liquidexported)
                    {
                        string msg = string.Format("Blocks to receive effluent have been setup but the effluent disposal system method is not {0} or {1} which is required for spray effluent blocks",
                                                  EffluentDisposalEnum.Sprayfromsump, EffluentDisposalEnum.Holdingpond);
                        throw new TalbeVioValidationException(msg);
                    }
                }

                // A two-pond system spreading sludge at PondFrequency 1 needs a pond sludge area.
                if (EffluentDisposal == EffluentDisposalEnum.Item2ponddischarge &&
                    PondsSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Spreadonselectedblocks &&
                    PondFrequency == 1 && AreaOfPondSludge <= 0)
                {
                    string msg = string.Format("Pond sludge disposal for 2 pond system ponds was selected as Spread selected blocks but blocks to apply pond sludge to have not been specified");
                    throw new TalbeVioValidationException(msg);
                }
            }
        }

        /// <summary>
        /// Determines whether any effluent is applied to blocks based on option's selected.
        /// This is an estimate
        /// </summary>
        /// <returns>A 'true' is returned if farm dairy effluent is applied to block; otherwise 'false'.</returns>
        public bool IsEffluentAppliedOnBlocks()
        {
            // Looks only at dairy liquid spray area. Wintering pad liquid, imported effluent and
            // solids do not make this true.
            return AreaOfPaddockEffluent > 0;
        }

        /// <summary>
        /// Returns null when no disposal system is set. Otherwise it lists the method and, unless
        /// everything is exported, the sludge, separation and liquid settings that apply to that
        /// method.
        /// </summary>
        public ParametersSectionReportType CreateParameterReport()
        {
            if (EffluentDisposal != EffluentDisposalEnum.Undefined)
            {
                var parameterData = new ParameterReportBuilder();

                parameterData.NewSection("Farm dairy effluent disposal system");
                parameterData.CreateItem("Effluent disposal method", EffluentDisposal);

                if (EffluentDisposal != EffluentDisposalEnum.Allexported)
                {
                    // Only pond-based systems produce sludge, so the sludge method is listed just
                    // for them.
                    if (EffluentDisposal == EffluentDisposalEnum.Holdingpond || EffluentDisposal == EffluentDisposalEnum.Item2ponddischarge)
                    {
                        parameterData.CreateItem("Pond sludge disposal method", PondsSolidsDisposal);
                    }

                    // The separation item is reported together with PondsSolidsDisposal.
                    parameterData.CreateItem("Solid separation and disposal", SolidSeparation, PondsSolidsDisposal);

                    if (EffluentDisposal == EffluentDisposalEnum.Holdingpond)
                    {
                        parameterData.CreateItem("Liquid disposal method", LiquidEffluentDisposal);
                    }
                }

                return parameterData.CurrentSection;
            }

            return null;
        }

        /// <summary>
        /// Builds a new composite on each call, so callers may change the result freely.
        /// </summary>
        public CompositeNutrient CreateDefaultLiquidEffluent()
        {
            return CompositeNutrient.Create(150, 20, 120, 25, 17, 14, 12, 0);
        }

        /// <summary>
        /// Adds up P run-off from solids over the year. Each month with solid P contributes P ×
        /// 0.01 × runOffPropensity × slopeFactor, times 7 in a high-risk month. The total loss and
        /// its soluble, mole-drained part go to storeResults as (total, mole).
        /// </summary>
        public void CalculatePhosphorusLossSolids(MonthData<bool> highRiskMonth, double runOffPropensity, double slopeFactor, SoilData soil, double proportionDrained, MonthDataNutrient monthlySolids, Action<double, double> storeResults)
        {
            //Calculate P export

            // For Pastures: Only the soluble P in solids have been used
            // The relationship between Olsen P and soluble P is P sol = (1.25*Prop drained - 0.1) x Olsen P 

            double solublePInSolids = 0;
            double referenceSoilLossFactor = 0.01;//0.01kg/ha
            double moleFactor;
            double monthAdjuster;
            double monthAdjustedSoilLossFactor;
            double totalSolidsP;
            double totalPLoss = 0;
            double totalMoleLoss = 0;


            // Only moled soils get a soluble share; with any other soil the mole loss is zero.
            if (soil.IsMoled())
            {
                // For example, proportionDrained 0.5 gives 1.25 × 0.5 − 0.1 = 0.525.
                solublePInSolids = 1.25 * proportionDrained - 0.1;
            }

            // Drainage below 0.08 would make the share negative, so it is floored at zero.
            solublePInSolids = Math.Max(solublePInSolids, 0);
            monthAdjustedSoilLossFactor = referenceSoilLossFactor * runOffPropensity * slopeFactor;

            // Example: 20 kg solid P in a high-risk month with runOffPropensity and slopeFactor of
            // 1 gives 20 × 0.01 × 7 = 1.4 total loss. With a soluble share of 0.525 that gives
            // 0.735 mole loss.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                totalSolidsP = monthlySolids[month][NutrientEnum.P].Value;

                // Months without solid P add nothing, whatever their risk.
                if (totalSolidsP > 0)
                {
                    if (highRiskMonth[month])
                    {
                        monthAdjuster = 7;
                    }
                    else
                    {
                        monthAdjuster = 1;
                    }

                    moleFactor = totalSolidsP * monthAdjustedSoilLossFactor * monthAdjuster;

                    totalPLoss += moleFactor;
                    totalMoleLoss += moleFactor * solublePInSolids;
                }
            }

            // Results go back through the callback rather than a return value.
            storeResults(totalPLoss, totalMoleLoss);
        }

        public void CalculatePhosphorusLoss(EffluentApplication application, MonthData<bool> highRiskMonth, double runOffPropensity, double slopeFactor, double proportionDrained, SoilData soil, LiquidEffluentDisposalMethodEnum treatmentMethod, EffluentLossArgs loss, EffluentLossArgs moleLoss, EffluentOutputDataArgs args)
        {
            // Each applied liquid source gets its own loss from its own monthly N/P series. The
            // mole loss for that source is added into the matching moleLoss field by reference,
            // not reset first.
            if (application.DairyLiquid)
            {
                loss.Liquids = CalculatePhosphorusLoss(application, args.LiquidsOverMonth, highRiskMonth, runOffPropensity, slopeFactor, proportionDrained, soil, treatmentMethod, ref moleLoss.Liquids);
            }

            if(application.WinteringPadLiquid)
            {
                loss.LiquidsWinteringPad = CalculatePhosphorusLoss(application, args.WinteringPadLiquidsOverMonth, highRiskMonth, runOffPropensity, slopeFactor, proportionDrained, soil, treatmentMethod, ref moleLoss.LiquidsWinteringPad);
            }

            if (application.DairyImported)
            {
                loss.DairyImports = CalculatePhosphorusLoss(application, args.ImportedDairyOverMonth, highRiskMonth, runOffPropensity, slopeFactor, proportionDrained, soil, treatmentMethod, ref moleLoss.DairyImports);
            }

            if (application.PigImported)
            {
                loss.PigImports = CalculatePhosphorusLoss(application, args.ImportedPigOverMonth, highRiskMonth, runOffPropensity, slopeFactor, proportionDrained, soil, treatmentMethod, ref moleLoss.PigImports);
            }
        }

        /// <summary>
        /// Works out one block's share of every effluent source. The four composites and the
        /// monthly N/P series in args are zeroed first and then rebuilt. Liquids are shared by the
        /// month-weighted or imported areas. Part of the liquid N is moved into InOrganicN. Solids
        /// are added once per solid application. Finally H is negated and fixed concentrations are
        /// set.
        /// </summary>
        public void ApplyEffluentAdded(double blockArea, EffluentApplication application, CompositeNutrient effluentLiquid, CompositeNutrient effluentSolid,
                                        CompositeNutrient importedLiquid, CompositeNutrient importedSolid, EffluentOutputDataArgs args)
        {
            // Clears every nutrient, so the totals below start from zero and earlier calls on the
            // same objects leave nothing behind.
            foreach (var nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                effluentLiquid[(NutrientEnum)nutrient].Value = 0;
                effluentSolid[(NutrientEnum)nutrient].Value = 0;
                importedLiquid[(NutrientEnum)nutrient].Value = 0;
                importedSolid[(NutrientEnum)nutrient].Value = 0;
            }

            // Only N, P and InOrganicN are cleared per month, because only those monthly values
            // are written below.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                args.LiquidsOverMonth[month][NutrientEnum.N].Value = 0;
                args.LiquidsOverMonth[month][NutrientEnum.P].Value = 0;
                args.WinteringPadLiquidsOverMonth[month][NutrientEnum.N].Value = 0;
                args.WinteringPadLiquidsOverMonth[month][NutrientEnum.P].Value = 0;
                args.SolidsOverMonth[month][NutrientEnum.N].Value = 0;
                args.SolidsOverMonth[month][NutrientEnum.P].Value = 0;
                args.InOrganicN[month] = 0;
                args.ImportedDairyOverMonth[month][NutrientEnum.N].Value = 0;
                args.ImportedDairyOverMonth[month][NutrientEnum.P].Value = 0;
                args.ImportedPigOverMonth[month][NutrientEnum.N].Value = 0;
                args.ImportedPigOverMonth[month][NutrientEnum.P].Value = 0;
                args.SolidsImportedOverMonth[month][NutrientEnum.N].Value = 0;
                args.SolidsImportedOverMonth[month][NutrientEnum.P].Value = 0;
            }

            // These structures are read before the solids loop so the solid sources can draw on
            // them.
            var winteringPads = _farmManager.AnimalsOnStructure.GetByStructure<WinteringPad>();
            var feedPad = _farmManager.FeedPad;
            var standOff = _farmManager.StandOffPad;

            if (application.DairyLiquid)
            {
                // Dairy liquid comes from the farm-wide Distribution pool.
                Func<NutrientEnum, double> getSprayedOnBlocks = (nutrient) => Distribution.SprayedOnBlocks[nutrient].Value;

                // With a monthly schedule only the listed months get a share. Otherwise every
                // month with lactating cows or goats does, which matches how
                // CalculateAreaEffluentCovered counted the months.
                if (application.UseMonthlyApplication())
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        if (application.MonthsApplied.Exists((p) => p == month))
                        {
                            SetLiquidEffluentAdded(month, blockArea, getSprayedOnBlocks, _areaOfPaddockEffluentMonthTotal, effluentLiquid, args.LiquidsOverMonth);
                        }
                    }
                }
                else
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        var cowsLactating = RatioLactation[month];
                        var goatsLactating = RatioLactationGoats[month];

                        // A month where both lactation ratios add to zero is not a spraying month.
                        if (!Utils.IsZero(cowsLactating + goatsLactating))
                        {
                            SetLiquidEffluentAdded(month, blockArea, getSprayedOnBlocks, _areaOfPaddockEffluentMonthTotal, effluentLiquid, args.LiquidsOverMonth);
                        }
                    }
                }
            }

            if (application.WinteringPadLiquid)
            {
                // Wintering pad liquid is the sum of sprayed-on-blocks amounts over all wintering
                // pads.
                Func<NutrientEnum, double> getSprayedOnBlocks = (nutrient) => winteringPads.Sum(p => p.Structure.Effluent.SprayedOnBlocks[nutrient].Value);
                Func<MonthEnum, bool> match = null;

                if (application.UseMonthlyApplication())
                {
                    match = (month) => application.MonthsApplied.Exists(p => p == month);
                }
                else
                {
                    // Without a schedule, a month counts when the wintering pads deposited any P
                    // that month, matching CalculateWinteringPadCoveredArea.
                    match = (month) => winteringPads.Sum(p => p.EffluentDepositedOverMonth[month][NutrientEnum.P].Value) > 0;
                }

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    if (match(month))
                    {
                        SetLiquidEffluentAdded(month, blockArea, getSprayedOnBlocks, _areaOfWinteringPadEffluentMonthTotal, effluentLiquid, args.WinteringPadLiquidsOverMonth);
                    }
                }
            }

            if (application.DairyImported)
            {
                foreach (var nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // The block's share of the yearly import is blockArea / total imported-dairy
                    // area. For example, 5 ha of a 20 ha total receives a quarter.
                    importedLiquid[(NutrientEnum)nutrient].Value += ImportedLiquids[(NutrientEnum)nutrient].Value * blockArea / _areaOfImportedDairyLiquids;
                }

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    args.ImportedDairyOverMonth[month][NutrientEnum.N].Value = ImportedLiquidsOverMonth[month] * blockArea / _areaOfImportedDairyLiquids;
                    // P follows the month's share of yearly N. With yearly P 100, yearly N 500,
                    // month N 50 and a 5 of 20 ha share: 100 × 5/20 × 50/500 = 2.5.
                    args.ImportedDairyOverMonth[month][NutrientEnum.P].Value = ImportedLiquids[NutrientEnum.P].Value * blockArea / _areaOfImportedDairyLiquids * (ImportedLiquidsOverMonth[month] / ImportedLiquids[NutrientEnum.N].Value);
                }
            }

            // Piggery liquids are added to the same importedLiquid composite as dairy imports.
            if (application.PigImported)
            {
                foreach (var nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    importedLiquid[(NutrientEnum)nutrient].Value += _farmManager.PiggeryEffluent.LiquidsImported[(NutrientEnum)nutrient].Value * blockArea / _areaOfImportedPigLiquids;
                }

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Pig imports have no monthly series, so the block's yearly share is split
                    // evenly over 12 months.
                    args.ImportedPigOverMonth[month][NutrientEnum.N].Value = _farmManager.PiggeryEffluent.LiquidsImported[NutrientEnum.N].Value * blockArea / 12 / _areaOfImportedPigLiquids;
                    args.ImportedPigOverMonth[month][NutrientEnum.P].Value = _farmManager.PiggeryEffluent.LiquidsImported[NutrientEnum.P].Value * blockArea / 12 / _areaOfImportedPigLiquids;
                }
            }

            // Takes part of each source's monthly N out into InOrganicN. For dairy, wintering pad
            // and imported dairy, 0.19 goes to InOrganicN and 0.81 stays. For pig, 0.4 goes and
            // 0.6 stays. So 200 N becomes 38 + 162 and 100 pig N becomes 40 + 60, with nothing
            // lost.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // This must run before the multiplications below, since it reads the unreduced N.
                args.InOrganicN[month] = (args.LiquidsOverMonth[month][NutrientEnum.N].Value +
                                          args.WinteringPadLiquidsOverMonth[month][NutrientEnum.N].Value +
                                          args.ImportedDairyOverMonth[month][NutrientEnum.N].Value) * 0.19 +
                                         args.ImportedPigOverMonth[month][NutrientEnum.N].Value * (1 - 0.6);

                args.LiquidsOverMonth[month][NutrientEnum.N].Value *= 0.81;
                args.WinteringPadLiquidsOverMonth[month][NutrientEnum.N].Value *= 0.81;
                args.ImportedDairyOverMonth[month][NutrientEnum.N].Value *= 0.81;
                args.ImportedPigOverMonth[month][NutrientEnum.N].Value *= 0.6;
            }

            // Reset for each nutrient of each solid application. A block listing one source twice
            // therefore receives that source twice, matching how its area was counted twice.
            var distributionSolids = 0d;

            foreach (var solids in application.SolidApplications)
            {
                foreach (var k in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Pad sludge and pad solids selectors, summed over all wintering pads for the
                    // current nutrient.
                    Func<EnterpriseOnStructure, double> effluentSolids = (p) => p.Structure.Effluent.PondSludge[(NutrientEnum)k].Value;
                    Func<EnterpriseOnStructure, double> sprayedSolids = (p) => p.Structure.Effluent.Solids[(NutrientEnum)k].Value;

                    var nutrient = (NutrientEnum)k;

                    distributionSolids = 0;

                    // Effluent solids
                    switch (solids.SolidEffluentSource)
                    {
                        // The first switch covers on-farm solids; the imported sources fall to its
                        // default and add zero here.
                        case SolidEffluentSourceEnum.Pondsolidssludge:
                            // Sludge per unit area is multiplied by PondFrequency. For example,
                            // 300 N over 30 area units at frequency 2 gives 20.
                            distributionSolids = (Distribution.PondSludge[nutrient].Value / AreaOfPondSludge) * PondFrequency;
                            break;
                        case SolidEffluentSourceEnum.Holdingpondseparatedsolids:
                            // Each on-farm source adds its pool divided by that source's counted
                            // area. This is a per-area amount, not multiplied by blockArea as the
                            // liquids are.
                            distributionSolids = distributionSolids + Distribution.Solids[nutrient].Value / _areaOfHoldingPondSeperatedSolids;
                            break;
                        case SolidEffluentSourceEnum.Pondsolidssludgewinteringpad:
                            distributionSolids = distributionSolids + winteringPads.Sum(effluentSolids) / _areaOfWinteringPadPondSludge;
                            break;
                        case SolidEffluentSourceEnum.Solidsfromfeedpad:
                            // A feed pad or standoff source with no such structure on the farm
                            // stops the run with TalbeVioInvalidDataException.
                            if (feedPad == null)
                            {
                                throw new TalbeVioInvalidDataException("A Feed pad has been selected as an effluent source but no Wintering Pads are defined on the farm");
                            }

                            distributionSolids = distributionSolids + feedPad.Effluent.Solids[nutrient].Value / _areaOfFeedPadSolids;
                            break;
                        case SolidEffluentSourceEnum.Solidsfromwinteringpad:
                            distributionSolids = distributionSolids + winteringPads.Sum(sprayedSolids) / _areaOfWinteringPadSolids;
                            break;
                        case SolidEffluentSourceEnum.Solidsfromloafingpad:
                            if (standOff == null)
                            {
                                throw new TalbeVioInvalidDataException("A StandOff pad has been selected as an effluent source but no Wintering Pads are defined on the farm");
                            }

                            distributionSolids = distributionSolids + standOff.Effluent.Solids[nutrient].Value / _areaofLoafingPad;
                            break;
                        default:
                            distributionSolids = 0;
                            break;
                    }

                    // Yearly solids get every nutrient; the monthly series only tracks N and P, in
                    // the month named by the application.
                    effluentSolid[nutrient].Value += distributionSolids;

                    if ((nutrient == NutrientEnum.N) || (nutrient == NutrientEnum.P))
                    {
                        args.SolidsOverMonth[solids.Month][nutrient].Value += distributionSolids;
                    }

                    // Imported solids
                    switch (solids.SolidEffluentSource)
                    {
                        // The second switch covers imported solids; on-farm sources fall to its
                        // default and add zero.
                        case SolidEffluentSourceEnum.Importeddairyeffluent:
                            distributionSolids = ImportedSolids[nutrient].Value / AreaOfImportedDairySolids;
                            break;
                        case SolidEffluentSourceEnum.ImportedpiggeryeffluentScreened:
                            distributionSolids = _farmManager.PiggeryEffluent.SolidsSeperation[nutrient].Value / _areaOfImportedPigSeperatedSolids;
                            break;
                        case SolidEffluentSourceEnum.ImportedpiggeryeffluentPond:
                            distributionSolids = _farmManager.PiggeryEffluent.SolidsImported[nutrient].Value / _areaOfImportedPigSolids;
                            break;
                        default:
                            distributionSolids = 0;
                            break;
                    }

                    // Imported solid amounts are kept apart from on-farm solids, both for the year
                    // and by month.
                    importedSolid[nutrient].Value += distributionSolids;

                    if ((nutrient == NutrientEnum.N) || (nutrient == NutrientEnum.P))
                    {
                        args.SolidsImportedOverMonth[solids.Month][nutrient].Value += distributionSolids;
                    }
                }
            }

            //because N and P go to load and others don't have to be negative
            effluentLiquid[NutrientEnum.H].Value = -effluentLiquid[NutrientEnum.H].Value;
            effluentSolid[NutrientEnum.H].Value = -effluentSolid[NutrientEnum.H].Value;
            importedLiquid[NutrientEnum.H].Value = -importedLiquid[NutrientEnum.H].Value;
            importedSolid[NutrientEnum.H].Value = -importedSolid[NutrientEnum.H].Value;

            #region outputs

            // Fixed output concentrations, the same for every block and run.
            args.LiquidConcentration = 0.021;
            args.SolidConcentration = 0.032;
            args.LiquidImportedConcentration = 0.021;
            args.SolidImportedConcentration = 0.032;

            #endregion
        }

        /// <summary>
        /// Returns an empty composite for None or Userdefined, and a clone of the table entry for
        /// any other source. A value not in the table makes the dictionary indexer throw
        /// KeyNotFoundException.
        /// </summary>
        public static CompositeNutrient GetEffluentSourceData(FactoryEffluentEnum source)
        {
            if (source == FactoryEffluentEnum.None || source == FactoryEffluentEnum.Userdefined)
            {
                return new CompositeNutrient();
            }

            return _effluentSourceData[source].Clone();
        }

        /// <summary>
        /// Scales every nutrient of each effluent budget by that budget's P loss ratio. For
        /// example, liquid P applied 10 with a loss of 0.5 gives a ratio of 0.05, so 100 N adds 5 N
        /// of run-off. Budgets without P are skipped, which also avoids dividing by zero.
        /// </summary>
        public CompositeNutrient CalculateEffluentRunOff(BaseBlock block, EffluentLossArgs args)
        {
            var nutrientRunOff = new CompositeNutrient();
            double ratio = 0;

            //if there is phosphorus in the liquids block data
            if (block.Budget.EffluentLiquid[NutrientEnum.P].Value > 0)
            {
                // Dairy liquid and wintering pad liquid losses share one ratio, because the block
                // budget holds them together.
                ratio = (args.Liquids + args.LiquidsWinteringPad) / block.Budget.EffluentLiquid[NutrientEnum.P].Value;
                AddRunOffEffluent(nutrientRunOff, block.Budget.EffluentLiquid, ratio);
            }

            //if there is phosphorus in the imported dairy block data
            if (block.Budget.EffluentImportedLiquids[NutrientEnum.P].Value > 0)
            {
                // Dairy and pig imports likewise share one ratio against the imported liquids
                // budget.
                ratio = (args.DairyImports + args.PigImports) / block.Budget.EffluentImportedLiquids[NutrientEnum.P].Value;
                AddRunOffEffluent(nutrientRunOff, block.Budget.EffluentImportedLiquids, ratio);
            }

            //if there is phosphorus in the solids block data
            if (block.Budget.EffluentSolid[NutrientEnum.P].Value > 0)
            {
                ratio = args.Solids / block.Budget.EffluentSolid[NutrientEnum.P].Value;
                AddRunOffEffluent(nutrientRunOff, block.Budget.EffluentSolid, ratio);
            }

            //if there is phosphorus in the imported solids block data
            if (block.Budget.EffluentImportedSolid[NutrientEnum.P].Value > 0)
            {
                ratio = args.Solids / block.Budget.EffluentImportedSolid[NutrientEnum.P].Value;

                // A ratio of zero would add nothing anyway; this guard only skips that call.
                if (ratio > 0)
                {
                    AddRunOffEffluent(nutrientRunOff, block.Budget.EffluentImportedSolid, ratio);
                }
            }

            // A new composite each call, holding the summed run-off of every budget that had P.
            return nutrientRunOff;
        }

        /// <summary>
        /// One fertiliser can carry several flags, in which case its area is added to each matching
        /// imported-solids total. Repeat calls keep adding.
        /// </summary>
        public void AddImportedEffluentArea(OrganicFertiliserType fertiliser, double area)
        {
            if (fertiliser.PigSolidpond)
            {
                _areaOfImportedPigSolids += area;
            }

            if (fertiliser.PigSolidseparation)
            {
                _areaOfImportedPigSeperatedSolids += area;
            }

            if (fertiliser.DairyImpSolid)
            {
                AreaOfImportedDairySolids += area;
            }

        }

        /// <summary>
        /// Calculates the area of the blocks of land that receive effluent
        /// </summary>
        public void CalculateAreaEffluentCovered()
        {
            // Every dairy-liquid block adds its area times effluent area once for each receiving
            // month. For example, 10 ha fully covered and applied in 6 months adds 60. Running
            // this again adds the areas a second time.
            foreach (var blockOfLand in _farmManager.Blocks)
            {
                if (blockOfLand.EffluentApplied.DairyLiquid)
                {
                    var sprayArea = GetBlockEffluentArea(blockOfLand);

                    if(blockOfLand.EffluentApplied.UseMonthlyApplication())
                    {
                        // Scheduled blocks count their listed months, whatever the lactation
                        // ratios say.
                        _areaOfPaddockEffluentMonthTotal += blockOfLand.Area * sprayArea * blockOfLand.EffluentApplied.MonthsApplied.Count();
                    }
                    else
                    {
                        // Unscheduled blocks count each month where the cow and goat lactation
                        // ratios together are above zero.
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            var cowsLactating = RatioLactation[month];
                            var goatsLactating = RatioLactationGoats[month];

                            if ((cowsLactating + goatsLactating) > 0)
                            {
                                _areaOfPaddockEffluentMonthTotal += blockOfLand.Area * sprayArea;
                            }
                        }
                    }
                }
            }
        }

        public void CalculateWinteringPadCoveredArea()
        {
            foreach (var blockOfLand in _farmManager.Blocks)
            {
                if (blockOfLand.EffluentApplied.WinteringPadLiquid)
                {
                    var sprayArea = GetBlockEffluentArea(blockOfLand);

                    if (blockOfLand.EffluentApplied.UseMonthlyApplication())
                    {
                        // Scheduled blocks count their listed months, as for dairy liquid.
                        _areaOfWinteringPadEffluentMonthTotal += blockOfLand.Area * sprayArea * blockOfLand.EffluentApplied.MonthsApplied.Count();
                    }
                    else
                    {
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            Func<EnterpriseOnStructure, double> effluentDeposit = (p) => p.EffluentDepositedOverMonth[month][NutrientEnum.P].Value;
                            // Unscheduled blocks count a month when any enterprise on a wintering
                            // pad deposited P that month, summed over all of them.
                            var monthDepositOnWinteringPad = _farmManager.GetEnterpriseOnStructure<WinteringPad>().Sum(effluentDeposit);

                            if (monthDepositOnWinteringPad > 0)
                            {
                                _areaOfWinteringPadEffluentMonthTotal += blockOfLand.Area * sprayArea;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates blocks area covered by effluent
        /// </summary>
        public void CalculateAreasCovered()
        {
            // Adds each block's share to every liquid and solid receiving area, then lets the
            // block record effluent area for its fertiliser rules.
            double effluentArea = 0;

            foreach (var blockOfLand in _farmManager.Blocks)
            {
                // The same effluent-area value serves each liquid source on the block.
                effluentArea = blockOfLand.GetEffluentArea();

                if (blockOfLand.EffluentApplied.DairyLiquid)
                {
                    AreaOfPaddockEffluent += blockOfLand.Area * effluentArea;
                }

                if (blockOfLand.EffluentApplied.WinteringPadLiquid)
                {
                    _areaOfWinteringPadEffluent += blockOfLand.Area * effluentArea;
                }

                if (blockOfLand.EffluentApplied.DairyImported)
                {
                    _areaOfImportedDairyLiquids += blockOfLand.Area * effluentArea;
                }

                if (blockOfLand.EffluentApplied.PigImported)
                {
                    _areaOfImportedPigLiquids += blockOfLand.Area * effluentArea;
                }

                // Counted once per block even when the block takes both dairy and wintering pad
                // liquid.
                if (blockOfLand.EffluentApplied.DairyLiquid || blockOfLand.EffluentApplied.WinteringPadLiquid)
                {
                    AreaOfLiquidEffluent += blockOfLand.Area * effluentArea;
                }

                // Solid areas ignore effluent area: a block adds its whole area for each solid
                // application of the source, and zero when it has none.
                AreaOfPondSludge += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Pondsolidssludge);
                _areaOfHoldingPondSeperatedSolids += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Holdingpondseparatedsolids);
                _areaOfWinteringPadSolids += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Solidsfromwinteringpad);
                _areaOfWinteringPadPondSludge += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Pondsolidssludgewinteringpad);
                _areaOfFeedPadSolids += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Solidsfromfeedpad);
                _areaofLoafingPad += GetSolidEffluentArea(blockOfLand, SolidEffluentSourceEnum.Solidsfromloafingpad);

                // Every fertiliser rule on the block is passed to the block's own area assignment.
                foreach (FertiliserApplicationRuleType rule in blockOfLand.FertiliserManager.RuleApplication)
                {
                    blockOfLand.AssignFertiliserAppliedEffluentArea(rule);
                }
            }
        }

        /// <summary>
        /// For one enterprise, sends each nutrient through the disposal system and adds it to
        /// Distribution, the export totals or PondToStream. At the P step it also shares the
        /// enterprise's dung among its GHG pools. The N step writes a shed-loss result back into
        /// enterprise.NutrientToEffluent, so a second call on the same enterprise applies that loss
        /// again.
        /// </summary>
        public void CalculateEffluentDistribution(LivestockEnterprise enterprise)
        {
            double holdingPondEffluent = 0;
            double seperatedSolidsOut = 0;
            double pondSludgeOut = 0;
            double liquid = 0;
            double unutilisedFeed = 0;
            double monthFraction = 0;
            double totalInMonth = 0;
            double timeInStorage;
            double nitrogenToAdd;
            double solidNitrogenToAdd = 0;

            // Used only for stack losses on separated solids.
            EffluentStorageLeaching storageLeaching = new EffluentStorageLeaching(enterprise);

            // Nothing is distributed for an enterprise with no N reaching effluent from the shed
            // or any pad.
            if (enterprise.NutrientToEffluent[NutrientEnum.N].Value +
                enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.N].Value +
                enterprise.Effluent.FromWinteringPad.Liquids[NutrientEnum.N].Value +
                enterprise.Effluent.FromStandOff.Liquids[NutrientEnum.N].Value > 0)
            {
                var feedpads = _farmManager.GetEnterpriseOnStructure<Feedpad>(enterprise.Id);
                var infeedpads = _farmManager.GetEnterpriseOnStructure<InShedFeed>(enterprise.Id);
                var wintringPads = _farmManager.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id);
                var standoffs = _farmManager.GetEnterpriseOnStructure<StandoffPad>(enterprise.Id);

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Feed not used in sheds or on feed pads is added to the effluent of every
                    // disposal system.
                    Func<EnterpriseOnStructure, double> getUnUtilisedInShedFeed = (p) => p.UnUtilised[nutrient].Value;
                    Func<EnterpriseOnStructure, double> getUnUtilisedFeedPad = (p) => p.UnUtilised[nutrient].Value;

                    unutilisedFeed = infeedpads.Sum(getUnUtilisedInShedFeed) +
                                     feedpads.Sum(getUnUtilisedFeedPad);

                    totalInMonth = 0;

                    // The shed N loss is stored back on the enterprise. The later farm-wide N
                    // totals therefore see the reduced value for this enterprise.
                    if (nutrient == NutrientEnum.N)
                    {
                        enterprise.NutrientToEffluent[NutrientEnum.N].Value = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise, NitrogenLossAtmosphericStructureEnum.Lshed, enterprise.NutrientToEffluent[NutrientEnum.N].Value);
                    }

                    // Combined shed and pad liquids entering the disposal system for this
                    // nutrient.
                    holdingPondEffluent = enterprise.NutrientToEffluent[nutrient].Value +
                                          enterprise.Effluent.FromFeedPad.Liquids[nutrient].Value +
                                          enterprise.Effluent.FromWinteringPad.Liquids[nutrient].Value +
                                          enterprise.Effluent.FromStandOff.Liquids[nutrient].Value;

                    // Sump spraying: N loses its spray share, and everything, unused feed
                    // included, goes to the blocks.
                    if (EffluentDisposal == EffluentDisposalEnum.Sprayfromsump)
                    {
                        if (nutrient == NutrientEnum.N)
                        {
                            holdingPondEffluent = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise, NitrogenLossAtmosphericStructureEnum.Lspray, holdingPondEffluent);
                        }

                        Distribution.SprayedOnBlocks[nutrient].Value += holdingPondEffluent + unutilisedFeed;
                    }
                    else if (EffluentDisposal == EffluentDisposalEnum.Item2ponddischarge)
                    {
                        if (nutrient == NutrientEnum.N)
                        {
                            holdingPondEffluent = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise, NitrogenLossAtmosphericStructureEnum.Lpond, holdingPondEffluent);
                        }

                        // Unused feed joins the pond before the sludge split.
                        holdingPondEffluent = holdingPondEffluent + unutilisedFeed;

                        // For example, 100 kg in with a sludge ratio of 0.2 gives 20 sludge, and
                        // 80 goes to the stream.
                        pondSludgeOut = holdingPondEffluent * HoldingPondEffluent.GetSludgeLongRatio(nutrient);
                        PondToStream[nutrient].Value += holdingPondEffluent - pondSludgeOut;

                        if (nutrient == NutrientEnum.N)
                        {
                            // The sludge N loss is applied after the stream share is fixed, so it
                            // does not change what reaches the stream.
                            pondSludgeOut = EffluentDistributionModel.CalculateNitrogenLossOff(enterprise, NitrogenLossAtmosphericStructureEnum.Lsludge, pondSludgeOut);
                        }

                        // Sludge is either exported or kept for spreading; it never does both.
                        if (PondsSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Otherexported)
                        {
                            ExportedSolids[nutrient].Value += pondSludgeOut;
                        }
                        else
                        {
                            Distribution.PondSludge[nutrient].Value += pondSludgeOut;
                        }
                    }
                    else if (EffluentDisposal == EffluentDisposalEnum.Holdingpond)
                    {
                        // Separation takes GetSeperatedSolidRatio of the pond input before the
                        // pond itself is modelled.
                        if (SolidSeparation)
                        {
                            seperatedSolidsOut = holdingPondEffluent * Distribution.GetSeperatedSolidRatio(nutrient);

                            holdingPondEffluent = holdingPondEffluent - seperatedSolidsOut;

                            // Unused feed is moved into the separated solids and zeroed. This
                            // keeps it out of the pond model and the liquid export below.
                            seperatedSolidsOut = seperatedSolidsOut + unutilisedFeed;
                            unutilisedFeed = 0;

                            // Storage losses apply only when solids are stored. Any method other
                            // than Open, including Covered, is passed on as NoStorage.
                            if (TimeInStorage > 0)
                            {
                                var storageMethod = StackStorageMethodEnum.NoStorage;

                                if (EffluentStorageMethod == EffluentStorageMethodEnum.Open)
                                {
                                    storageMethod = StackStorageMethodEnum.Open;
                                }

                                seperatedSolidsOut = storageLeaching.GetStackLossAndAddNitrogenLossFactors(nutrient, TimeInStorage, storageMethod, seperatedSolidsOut);
                            }

                            if (SeparatedSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Otherexported)
                            {
                                ExportedSolids[nutrient].Value += seperatedSolidsOut;
                            }
                            else
                            {
                                Distribution.Solids[nutrient].Value += seperatedSolidsOut;
                            }
                        }

                        // Returns the pond's liquid and sludge for this nutrient through the ref
                        // arguments, using the spray method from the farm's effluent system.
                        CalculateHoldingPond(enterprise, nutrient, holdingPondEffluent, unutilisedFeed, ref liquid, ref pondSludgeOut);

                        if (LiquidEffluentDisposal == LiquidEffluentDisposalMethodEnum.Liquidexported)
                        {
                            // Here unutilisedFeed is zero if separation ran above; otherwise it
                            // goes out with the liquid.
                            ExportedLiquids[nutrient].Value += liquid + unutilisedFeed;

                            if (nutrient == NutrientEnum.N)
                            {
                                totalInMonth = 0;

                                // The total covers every enterprise on the farm, while the monthly
                                // weights below come only from this enterprise's structures and
                                // Distribution.
                                foreach (var e in _farmManager.Enterprises)
                                {
                                    totalInMonth += e.NutrientToEffluent[nutrient].Value + e.Effluent.FromFeedPad.Liquids[nutrient].Value + e.Effluent.FromWinteringPad.Liquids[nutrient].Value + e.Effluent.FromStandOff.Liquids[nutrient].Value;
                                }

                                if (totalInMonth > 0)
                                {
                                    monthFraction = 0;

                                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                                    {
                                        Func<EnterpriseOnStructure, double> getCalvingFR = (p) => p.Structure.Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value;
                                        Func<EnterpriseOnStructure, double> getFeedPadFR = (p) => p.Structure.Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value;
                                        Func<EnterpriseOnStructure, double> getStandFR = (p) => p.Structure.Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value;

                                        monthFraction = wintringPads.Sum(getCalvingFR) +
                                                        feedpads.Sum(getFeedPadFR) +
                                                        standoffs.Sum(getStandFR);

                                        monthFraction += Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value;

                                        // Example: 100 N exported, a month weight of 20 and a
                                        // total of 400 add 5 to that month.
                                        ExportedNitrogenInLiquids[month] += (liquid + unutilisedFeed) * monthFraction / totalInMonth;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Pond liquid that is not exported is added to the spray pool for
                            // blocks.
                            Distribution.SprayedOnBlocks[nutrient].Value += liquid;
                        }

                        if (PondsSolidsDisposal == SeparatedSolidsDisposalMethodEnum.Otherexported)
                        {
                            ExportedSolids[nutrient].Value += pondSludgeOut;
                        }
                        else
                        {
                            Distribution.PondSludge[nutrient].Value += pondSludgeOut;
                        }
                    }
                    else
                    {
                        // All other systems export the whole liquid stream, unused feed included.
                        ExportedLiquids[nutrient].Value += holdingPondEffluent + unutilisedFeed;

                        totalInMonth = 0;

                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            // Computed for every nutrient, but only the N branch below reads it.
                            // It draws on the farm's FeedPad monthly liquids.
                            totalInMonth += Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value + _farmManager.FeedPad.Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value;
                        }

                        if (nutrient == NutrientEnum.N)
                        {
                            monthFraction = 0;
                            double feedPadFraction = 0;

                            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                            {
                                Func<EnterpriseOnStructure, double> getFeedPadFR = (p) => p.Structure.Effluent.LiquidsOverMonth[month][NutrientEnum.N].Value;

                                monthFraction = Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value;
                                feedPadFraction = Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value + feedpads.Sum(getFeedPadFR);

                                // Adds the month's Distribution N plus unused feed weighted by
                                // that month's Distribution and feed pad N against the total.
                                ExportedNitrogenInLiquids[month] += (monthFraction + unutilisedFeed * feedPadFraction / totalInMonth);
                            }
                        }
                    }

                    // Runs once per enterprise at the P step. It reads that step's
                    // holdingPondEffluent and pondSludgeOut, so the P ratios decide how dung is
                    // shared.
                    if (nutrient == NutrientEnum.P)
                    {
                        // Dung reaching effluent plus the liquid stream from this enterprise's
                        // animals on structures.
                        nitrogenToAdd = enterprise.DungToEffluent + _farmManager.AnimalsOnStructure.Where(p => p.Enterprise == enterprise).Sum(p => p.LiquidStreamEffluent);

                        if (EffluentDisposal == EffluentDisposalEnum.Sprayfromsump)
                        {
                            enterprise.GHGDung.Paddock += nitrogenToAdd;
                        }
                        if (EffluentDisposal == EffluentDisposalEnum.Item2ponddischarge)
                        {
                            enterprise.GHGDung.Anaerobic += nitrogenToAdd;
                            // Sludge's share of dung follows sludge P over pond P. For example, 50
                            // dung with 3 of 12 P in sludge puts 12.5 into Slurry, unless sludge
                            // is exported.
                            pondSludgeOut = (nitrogenToAdd * pondSludgeOut / holdingPondEffluent); 

                            if (PondsSolidsDisposal != SeparatedSolidsDisposalMethodEnum.Otherexported)
                            {
                                enterprise.GHGDung.Slurry += pondSludgeOut;
                            }
                        }
                        else if (EffluentDisposal == EffluentDisposalEnum.Holdingpond)
                        {
                            if (SolidSeparation)
                            {
                                // The separated share of dung uses the P separation ratio, and its
                                // storage time is added to the enterprise.
                                solidNitrogenToAdd = nitrogenToAdd * Distribution.GetSeperatedSolidRatio(NutrientEnum.P);
                                timeInStorage = EffluentDistributionModel.GetDungStorageTime(TimeInStorage, solidNitrogenToAdd, EffluentStorageMethod == EffluentStorageMethodEnum.Covered);
                                enterprise.GHGDung.StorageTime += timeInStorage;
                            }

                            // Here holdingPondEffluent is the pond P after separation was removed.
                            pondSludgeOut = (nitrogenToAdd * pondSludgeOut / holdingPondEffluent);
                            // What is left goes to a liquid pool. For example, 100 dung less 30
                            // separated and 20 sludge leaves 50.
                            nitrogenToAdd = nitrogenToAdd - solidNitrogenToAdd - pondSludgeOut;

                            if (nitrogenToAdd > 0)
                            {
                                // The three spray methods send the rest to the short holding-pond
                                // pool; any other liquid method sends it to Anaerobic.
                                if (LiquidEffluentDisposal == LiquidEffluentDisposalMethodEnum.Stirsprayregularly ||
                                    LiquidEffluentDisposal == LiquidEffluentDisposalMethodEnum.Sprayinfrequently ||
                                    LiquidEffluentDisposal == LiquidEffluentDisposalMethodEnum.Sprayregularly)
                                {
                                    enterprise.GHGDung.HoldingPondShort += nitrogenToAdd;
                                }
                                else
                                {
                                    enterprise.GHGDung.Anaerobic += nitrogenToAdd;
                                }
                            }

                            // Exported solids and sludge are left out of the paddock and slurry
                            // pools.
                            if (SeparatedSolidsDisposal != SeparatedSolidsDisposalMethodEnum.Otherexported)
                            {
                                enterprise.GHGDung.Paddock += solidNitrogenToAdd;
                            }

                            if (PondsSolidsDisposal != SeparatedSolidsDisposalMethodEnum.Otherexported)
                            {
                                enterprise.GHGDung.Slurry += pondSludgeOut;
                            }
                        }
                    }
                }
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Counts matching solid applications on the block, times the whole block area. Zero
        /// applications give zero.
        /// </summary>
        private double GetSolidEffluentArea(BaseBlock blockOfLand, SolidEffluentSourceEnum source)
        {
            return blockOfLand.EffluentApplied.SolidApplications.Count(p => p.SolidEffluentSource == source) * blockOfLand.Area;
        }

        private double GetBlockEffluentArea(BaseBlock blockOfLand)
        {
            return blockOfLand.GetEffluentArea();
        }

        /// <summary>
        /// Settings and Distribution come from _farmManager.EffluentSystem, not from this instance.
        /// </summary>
        private void CalculateHoldingPond(LivestockEnterprise enterprise, NutrientEnum nutrient, double nutrientApplied, double unutilisedFeed, ref double liquid, ref double pondSludge)
        {
            EffluentSystem effluentSystem = _farmManager.EffluentSystem;
            HoldingPondEffluent holdingPond = new HoldingPondEffluent(enterprise, effluentSystem.Distribution);

            // Stirsprayregularly and Sprayinfrequently both map to Regularly, and Sprayregularly
            // maps to StirredAndSprayedRegularly. Other values leave Sprayed unassigned here.
            switch (effluentSystem.LiquidEffluentDisposal)
            {
                case LiquidEffluentDisposalMethodEnum.Stirsprayregularly:
                case LiquidEffluentDisposalMethodEnum.Sprayinfrequently:
                    holdingPond.Sprayed = HoldingPondEffluent.SprayMethod.Regularly;
                    break;

                case LiquidEffluentDisposalMethodEnum.Sprayregularly:
                    holdingPond.Sprayed = HoldingPondEffluent.SprayMethod.StirredAndSprayedRegularly;
                    break;
            }

            // Must run before Liquid and PondSludge are read back.
            holdingPond.CalculateEffluentMovement(nutrient, nutrientApplied, unutilisedFeed);

            liquid = holdingPond.Liquid;
            pondSludge = holdingPond.PondSludge;
        }

        /// <summary>
        /// Yearly P run-off from one liquid source. Each month with P adds P × depth × treatment ×
        /// management × runOffPropensity × slope × (7 if high-risk, else 1) × 0.1. The mole loss
        /// uses the same product times the soluble share, without the 0.1, and is added to the ref
        /// argument.
        /// </summary>
        private double CalculatePhosphorusLoss(EffluentApplication application, MonthDataNutrient effluentP, MonthData<bool> highRiskMonth, double runOffPropensity, double slopFactor, double proportionDrained, SoilData soil, LiquidEffluentDisposalMethodEnum treatmentMethod, ref double effluentMoleLoss)
        {
            double totalEffluentPLoss = 0d;

            // Same soluble share as for solids: only moled soils, floored at zero.
            double solublePInSolids = 0d;

            if (soil.IsMoled())
            {
                solublePInSolids = 1.25 * proportionDrained - 0.1;
            }

            solublePInSolids = Math.Max(solublePInSolids, 0);

            // Looked up by the block's application depth. A depth not in the table makes the
            // indexer throw.
            double depthAdjuster = _depthFactorOfP[application.ApplicationDepth];

            // Sprayregularly and Undefined scale the loss by 0.7; every other method,
            // Sprayinfrequently included, keeps 1.0.
            double treatment = 1.0;

            if (treatmentMethod == LiquidEffluentDisposalMethodEnum.Sprayinfrequently)
            {
                treatment = 1.0;
            }
            else if (treatmentMethod == LiquidEffluentDisposalMethodEnum.Sprayregularly)
            {
                treatment = 0.7;
            }
            else if (treatmentMethod == LiquidEffluentDisposalMethodEnum.Undefined)
            {
                treatment = 0.7;
            }

            // Active management cuts the loss to 0.4 of its value.
            double managementFactor = 1;

            if(application.ActiveManagement)
            {
                managementFactor = 0.4;
            }

            // Example: Item12mm (0.4) × 0.7 × 0.4 with runOffPropensity and slope of 1 gives
            // 0.112. Ten P in a high-risk month then makes 7.84, so 0.784 is added to the loss.
            double monthlyAdjuster = depthAdjuster * treatment * managementFactor * runOffPropensity * slopFactor;
            double monthAdjuster = 0d;
            double moleFactor = 0d;

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                if (effluentP[month][NutrientEnum.P].Value > 0)
                {
                    if (highRiskMonth[month])
                    {
                        monthAdjuster = 7;
                    }
                    else
                    {
                        monthAdjuster = 1;
                    }

                    moleFactor = effluentP[month][NutrientEnum.P].Value * monthlyAdjuster * monthAdjuster;

                    totalEffluentPLoss += moleFactor * 0.1;
                    // Accumulates into the caller's field, so any value already there is kept and
                    // added to.
                    effluentMoleLoss += effluentP[month][NutrientEnum.P].Value * monthlyAdjuster * monthAdjuster * solublePInSolids;
                }
            }

            return totalEffluentPLoss;
        }

        /// <summary>
        /// Adds each nutrient of source times ratio onto target, so several budgets can add into
        /// one run-off total.
        /// </summary>
        private void AddRunOffEffluent(CompositeNutrient target, CompositeNutrient source, double ratio)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                target[nutrient].Value += source[nutrient].Value * ratio;
            }
        }

        /// <summary>
        /// Gives a block one month's share of a liquid pool: blockArea / totalAreaApplied. Calling
        /// it for each receiving month adds up to the block's full share. For example, 1200 N, a 10
        /// ha block and a 60 month-weighted total give 200 per month and 1200 over 6 months.
        /// </summary>
        private void SetLiquidEffluentAdded(MonthEnum month, double blockArea, Func<NutrientEnum, double> getSprayedOnBlocks, double totalAreaApplied, CompositeNutrient effluent, MonthDataNutrient monthlyEffluent)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // The yearly composite adds up over months with +=.
                effluent[nutrient].Value += getSprayedOnBlocks(nutrient) * blockArea / totalAreaApplied;
            }

            // The monthly N and P are assigned rather than added, because each month is visited
            // only once per source.
            monthlyEffluent[month][NutrientEnum.N].Value = getSprayedOnBlocks(NutrientEnum.N) * blockArea / totalAreaApplied;
            monthlyEffluent[month][NutrientEnum.P].Value = getSprayedOnBlocks(NutrientEnum.P) * blockArea / totalAreaApplied;
        }

        #endregion

    }
}
