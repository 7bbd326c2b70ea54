/*
 * Runs the greenhouse gas and energy calculation for one farm and writes the results into the
 * scenario, energy, source, footprint-unit and product reports. The constructor stores the farm
 * manager, which every later step reads scenarios, blocks and enterprises from. GHGandEnergyReport
 * is the single driver. It first sets up sources and areas, then runs the on-farm emission steps,
 * the off-farm embodied steps and the energy-use steps. Last, it fills each report from the
 * running totals. The many private fields are accumulators those steps share, one per emission or
 * energy category, mostly keyed by GhGSourceEnum. _ghgSourceData and _energySourceData hold the
 * per-source totals that the two report methods in this file read.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Other;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    /// <summary>
    /// Will calculate Greenhouse Gas emission and energy use
    /// References
    /// Some from Farm Planning Efficiency Gas Baseline 2010
    /// Country Specific Default emissions factors
    /// </summary>
    internal partial class GreenhouseGasEnergyModel
    {
        #region Make and Composition of Supplement Fed

        /// <summary>
        /// Dry matter of made supplement consumed, nested by block and then by livestock
        /// enterprise. The getter creates an empty dictionary on first use, so callers can add
        /// entries without creating it themselves.
        /// </summary>
        public Dictionary<BaseBlock, Dictionary<LivestockEnterprise, double>> SupplementMadeDryMatterConsumed
        {
            get
            {
                // Assigning null through the setter is allowed; the next read replaces it with a
                // fresh empty dictionary, so a reader never receives null.
                if (_supplementMadeDryMatterConsumed == null)
                {
                    _supplementMadeDryMatterConsumed = new Dictionary<BaseBlock, Dictionary<LivestockEnterprise, double>>();
                }
                return _supplementMadeDryMatterConsumed;
            }
            set { _supplementMadeDryMatterConsumed = value; }
        }

        #endregion

        #region Greenhouse Gas Report

        /// <summary>
        ///     Usage data for reporting to ScenarioGreenhouseGasReport Model
        /// </summary>
        #region Capital Emissions

        /// <summary>
        ///     Capital Emissions related to the Farm Blocks.
        ///     Have not got data on how to allocate these to a particular farm ??
        ///     Would we expect capital to make up a lot of the total emissions in this module?
        ///     Not Currently used
        /// </summary>
        private GhGSourceDataDouble _capitalCO2 = new GhGSourceDataDouble();
        /// <summary>
        /// Capital energy is held per source in the same holder type as the CO2 figure above, so
        /// the two can be read with the same GhGSourceEnum key.
        /// </summary>
        private GhGSourceDataDouble _capitalEnergy = new GhGSourceDataDouble();
        private GhGSourceDataDouble _capitalIrrigationCO2 = new GhGSourceDataDouble();
        private GhGSourceDataDouble _capitalIrrigationEnergy = new GhGSourceDataDouble();
        /// <summary>
        /// Race capital figures are keyed by a plain int rather than by GhGSourceEnum, unlike the
        /// other capital holders.
        /// </summary>
        private Dictionary<int, double> _capitalRaceCO2 = new Dictionary<int, double>();
        private Dictionary<int, double> _capitalRaceEnergy = new Dictionary<int, double>();

        #endregion

        #region Emmisions purchased supplement

        /// <summary>
        /// Holder for purchased supplement, indexed by source in the same way as the scenario
        /// totals further down.
        /// </summary>
        private GhGSourceDataDouble _supplementGhGSource = new GhGSourceDataDouble();

        #endregion

        #region Usage allocated by Ghg Source

        /// <summary>
        /// Usage is held twice, once per farm source and once per area source, so a step can pick
        /// whichever split it allocates by.
        /// </summary>
        private GhGSourceDataDouble _ghgSourceFarm = new GhGSourceDataDouble();
        private GhGSourceDataDouble _ghgSourceArea = new GhGSourceDataDouble();

        #endregion

        #region Methane

        private GhGSourceDataDouble _methaneCrop = new GhGSourceDataDouble();

        #endregion

        #region Nitrous Oxide

        /// <summary>
        /// N2O from crops is the only accumulator that ZeroGreenhouseGasValues resets.
        /// </summary>
        private GhGSourceDataDouble _n2OCrop = new GhGSourceDataDouble();
        private GhGSourceDataDouble _n20EmissionsFertiliser = new GhGSourceDataDouble();
        private GhGSourceDataDouble _n20EmissionsIndirect = new GhGSourceDataDouble();

        #endregion

        #region Electricity Use Data

        private GhGSourceDataDouble _electricityCO2 = new GhGSourceDataDouble();
        private GhGSourceDataDouble _electricityEnergy = new GhGSourceDataDouble();

        #endregion

        #region Fuel Use Data

        private GhGSourceDataDouble _fuelCO2 = new GhGSourceDataDouble();
        private GhGSourceDataDouble _fuelEnergy = new GhGSourceDataDouble();

        #endregion

        #region Co2 - Dissolution

        private GhGSourceDataDouble _dissolutionCO2NFert = new GhGSourceDataDouble();

        private GhGSourceDataDouble _dissolutionCO2Lime = new GhGSourceDataDouble();

        #endregion

        #region Animal Health

        /// <summary>
        /// Plain dictionaries like this start empty, so a source has an entry only after some step
        /// adds one.
        /// </summary>
        private Dictionary<GhGSourceEnum, double> _animalHealthCO2 = new Dictionary<GhGSourceEnum, double>();

        private Dictionary<GhGSourceEnum, double> _animalHealthEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Chemical Off Farm Other

        private Dictionary<GhGSourceEnum, double> _chemicalOtherCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _chemicalOtherEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Chemical Parasite

        private GhGSourceDataDouble _chemicalParasiteEnergy = new GhGSourceDataDouble();

        private GhGSourceDataDouble _chemicalParasiteCO2 = new GhGSourceDataDouble();

        #endregion

        #region Chemical On Farm Weed/Fungi Sprays

        private GhGSourceDataDouble _chemicalSpraysCO2 = new GhGSourceDataDouble();

        /// <summary>
        /// Spray CO2 uses the source holder type while spray energy uses a plain dictionary, so the
        /// two are not filled or read in the same way.
        /// </summary>
        private Dictionary<GhGSourceEnum, double> _chemicalSpraysEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Fertiliser Off Farm - embodied in supply

        /// <summary>
        /// Fertiliser supply is split into general and nitrogen fertiliser, each with its own CO2
        /// and energy dictionary.
        /// </summary>
        private Dictionary<GhGSourceEnum, double> _fertiliserCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertiliserEnergy = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertiliserNCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertiliserNEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Fertiliser Spread On Farm Fuel

        /// <summary>
        /// Spreading fuel is kept separately for fertiliser, other fertiliser, lime and nitrogen
        /// fertiliser. Other-fertiliser energy, at 162, is the only one held in the source holder
        /// type rather than a dictionary.
        /// </summary>
        private Dictionary<GhGSourceEnum, double> _fertSpreadCO2Fertiliser = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertSpreadCO2FertiliserOther = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertSpreadCO2Lime = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertSpreadCO2NFertiliser = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertSpreadEnergyFertiliser = new Dictionary<GhGSourceEnum, double>();
        private GhGSourceDataDouble _fertSpreadEnergyFertiliserOther = new GhGSourceDataDouble();
        private Dictionary<GhGSourceEnum, double> _fertSpreadEnergyLime = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fertSpreadEnergyNFertiliser = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Fertiliser Transport Fuel

        /// <summary>
        /// Transport fuel uses the same four-way split as spreading: nitrogen, general, lime and
        /// other fertiliser.
        /// </summary>
        private Dictionary<GhGSourceEnum, double> _fuelFertNTransportCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertNTransportEnergy = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertTransportCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertTransportEnergy = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertLimeTransportCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertLimeTransportEnergy = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertOtherTransportCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelFertOtherTransportEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Fuel Animal Transport

        /// <summary>
        /// Animal transport is recorded only for winter-off movements.
        /// </summary>
        private GhGSourceDataDouble _fuelAnimalTransportWinteroffCO2 = new GhGSourceDataDouble();
        private GhGSourceDataDouble _fuelAnimalTransportWinteroffEnergy = new GhGSourceDataDouble();

        #endregion

        #region Lime

        private Dictionary<GhGSourceEnum, double> _limeCO2 = new Dictionary<GhGSourceEnum, double>();

        private Dictionary<GhGSourceEnum, double> _limeEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Refrigerate Loss

        private GhGSourceDataDouble _refrigerateLossCO2 = new GhGSourceDataDouble();

        private GhGSourceDataDouble _refrigerateLossEnergy = new GhGSourceDataDouble();

        #endregion

        #region Plastic Loss

        private GhGSourceDataDouble _plasticCO2 = new GhGSourceDataDouble();

        private GhGSourceDataDouble _plasticEnergy = new GhGSourceDataDouble();

        #endregion

        #region Regrassing

        private Dictionary<GhGSourceEnum, double> _regrassingCO2 = new Dictionary<GhGSourceEnum, double>();

        private Dictionary<GhGSourceEnum, double> _regrassingEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Misc Other

        private Dictionary<GhGSourceEnum, double> _otherCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _otherEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Supplement - Winter off fodder

        private Dictionary<GhGSourceEnum, double> _winterOffCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _winterOffEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Pasture Feed - Dairy replacements

        private Dictionary<GhGSourceEnum, double> _replacementCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _replacementEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Supplement Fuel - Feeding

        private Dictionary<GhGSourceEnum, double> _fuelSupplementFeedingCO2 = new Dictionary<GhGSourceEnum, double>();

        private Dictionary<GhGSourceEnum, double> _fuelSupplementFeedingEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Supplement Fuel - Making

        private Dictionary<GhGSourceEnum, double> _fuelMakeSupplementCO2 = new Dictionary<GhGSourceEnum, double>();

        private Dictionary<GhGSourceEnum, double> _fuelMakeSupplementEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Supplement Fuel - Imported Transport

        private Dictionary<GhGSourceEnum, double> _fuelSupplementImportedTransportCO2 = new Dictionary<GhGSourceEnum, double>();
        private Dictionary<GhGSourceEnum, double> _fuelSupplementImportedTransportEnergy = new Dictionary<GhGSourceEnum, double>();

        #endregion

        #region Meat Trade

        /// <summary>
        /// Product, animal raise, meat breed and meat trade use a different holder type from every
        /// other category in this file.
        /// </summary>
        private GhGSourceDataCO2EnergyData _product = new GhGSourceDataCO2EnergyData();

        private GhGSourceDataCO2EnergyData _animalRaise = new GhGSourceDataCO2EnergyData();

        private GhGSourceDataCO2EnergyData _meatBreed = new GhGSourceDataCO2EnergyData();

        private GhGSourceDataCO2EnergyData _meatTrade = new GhGSourceDataCO2EnergyData();

        #endregion

        #endregion

        /// <summary>
        ///     Tractor Powered Implement Mass in Kilograms
        /// </summary>
        private Dictionary<string, double> _tractorPoweredImplementMass = new Dictionary<string, double>
        {
            {"Mower", 500},
            {"ForageHarvester", 400},
            {"SilageWagon", 1600},
            {"BaleFeeder", 500},
            {"FrontEndLoader", 500},
            {"FertiliserSpreader", 200},
            {"Sprayer", 100},
            {"HayRake", 500},
            {"HayBaler", 2000},
            {"Plough", 500},
            {"Discs", 500},
            {"Cultivator", 1000},
            {"Harrows", 2000},
            {"Roller", 1500},
            {"Drill", 200},
            {"Trailer", 1000},
            {"PostRammer", 1500},
            {"GraderBlade", 1500}
        };


        #region SCENARIO

        /// <summary>
        /// Final greenhouse gas total per source, read by SetAnalysisSourceReport and
        /// SetFootprintUnitsReport through GhGSourceEnum indexing.
        /// </summary>
        private GhGSourceDataDouble _ghgSourceData = new GhGSourceDataDouble();
        /// <summary>
        /// Final energy total per source, read alongside _ghgSourceData with the same keys.
        /// </summary>
        private GhGSourceDataDouble _energySourceData = new GhGSourceDataDouble();

        #endregion

        /// <summary>
        /// The farm manager is assigned before Initialise runs, so it is already set when
        /// Initialise is called.
        /// </summary>
        public GreenhouseGasEnergyModel(FarmManagement farmManager)
        {
            _farmManager = farmManager;
            Initialise();
        }

        /// <summary>
        /// Resets only the crop N2O accumulator; every other field in this file keeps whatever
        /// value it already holds.
        /// </summary>
        public void ZeroGreenhouseGasValues()
        {
            _n2OCrop.Zero();
        }

        /// <summary>
        /// Runs the whole calculation in a fixed order and fills the five report objects passed in.
        /// The per-source totals come from the calculation steps, so the report setters at the end
        /// must stay after all of them. Calling it again does not clear the accumulators here,
        /// apart from whatever the called steps reset themselves.
        /// </summary>
        public void GHGandEnergyReport
        (
            ScenarioGreenhouseGasReportType scenarioGreenhouseGasReport,
            ScenarioEnergyReportType scenarioEnergyReport,
            AnalysisGHGSourceReportType analysisSourceReport,
            AnalysisGHGProductReportType analysisProductReport,
            AnalysisFootprintUnitsReportType scenarioFootprintUnitsReport)
        {
            //SET UP GHG SOURCES
            SetBlockGhGSource();

            // Farm-level sources are set after the block sources and before the enterprise and
            // plastic sources. Keep this order when adding a setup step.
            SetGhGSourcesFarm();

            SetGhGSourcesEnterprise();

            SetGhGSourcesPlastic();

            // Areas are set last of the setup steps, after every source has been assigned.
            SetGhGAreas();

            //GREENHOUSE GAS CALCULATIONS
            //GREENHOUSE GAS EMISSIONS
            #region ON FARM

            MethaneDung();
            // Dung, effluent and enteric methane, then N2O and CO2 dissolution, form the on-farm
            // emission group.
            MethaneEffluent();
            MethaneEnteric();
            NitrousOxide();
            CO2Dissolution();

            // on farm energy and NPKS manufacture emissions
            EmbodiedElectricity();
            EmbodiedFuel();

            // True when any one of petrol, diesel or aviation fuel usage is above zero. For
            // example, 0 petrol, 0 diesel and 120 aviation litres per year gives true, while all
            // three at 0 gives false. It is set before the supplement and fertiliser fuel steps
            // that follow.
            _useFuel = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.Petrol_ltyr > 0
                       || _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.Diesel_ltyr > 0
                       || _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.AviationFuel_ltyr > 0;

            #region Supplements
            EmbodiedFuelSupplementFeeding();

            EmbodiedFuelSupplementMaking();

            // Each distance lookup sits directly before the matching transport fuel step:
            // supplement distance before imported transport, fertiliser distance before fertiliser
            // transport, and animal transport distance before animal transport fuel. Keep each
            // pair in that order.
            GetDistanceSupplement();

            EmbodiedFuelSupplementImportedTransport();

            #endregion



            // Fertiliser Spreading Embodied in Usage ??
            EmbodiedFuelFertiliserSpread();

            GetDistanceFertiliser();

            EmbodiedFuelFertiliserTransport();

            // The animal transport default distance is taken from the farm manager's region and
            // scenario.
            GetDistanceAnimalTransportDefault(_farmManager.Region, _farmManager.Scenario);

            EmbodiedFuelAnimalTransport();

    #endregion

    #region OFF FARM
            // Off-farm group: embodied supplement input, fertiliser, lime, animal health,
            // refrigeration, plastic and chemicals. These run after all the on-farm steps above.
            EmbodiedSupplementInput();

            EmbodiedFertiliser();

            EmbodiedLime();

            EmbodiedAnimalHealth();

            EmbodiedRefrigerateLoss();
            EmbodiedPlasticLoss();
            EmbodiedChemicalParasiteControl();
            EmbodiedChemicalSprays();
            // Allocate                                                       ??
            EmbodiedChemicalOther();
            // Included in embodiedsupplement/feed ??
            EmbodiedRegrassing();
            //Included in embodiedsupplement/feed  ??
            EmbodiedOther();

            // Winter-off pasture dry matter is handled before dairy replacement pasture dry
            // matter.
            EmbodiedPastureDryMatterWinterOff();
            // Allocate to DryMatter Source ??

            EmbodiedPastureDryMatterDairyReplacement();
    #endregion



            #region ENERGY USE

            // Capital emissions embodied in capital per hectare : need to allocate
            EmbodiedCapital(_areaEnterprises);

            //for usage embodied calculations, allocate FUEL by time ratio of enterprise 
            SetUpFarmFuelUse();

            // Fuel added to any use on farm ??
            EmbodiedFuelMisc();

            // embodied resource is for: Lime, other chemical, supplement(*?),
            // regrassing, deergrowth, winteroff, other, sheepgrowth, cashcropin ??

            #endregion


            SetScenarioGreenhouseGasReport(scenarioGreenhouseGasReport);

            // The report setters run only after every emission and energy step has finished, so
            // they see complete totals.
            SetScenarioEnergyReport(scenarioEnergyReport);

            SetAnalysisSourceReport(analysisSourceReport);

            SetFootprintUnitsReport(scenarioFootprintUnitsReport);

            // SetUpProduct runs after the source and footprint reports and directly before the
            // product report that follows it.
            SetUpProduct();

            SetAnalysisProductReport(analysisProductReport);
        }

        /// <summary>
        /// Copies per-source CO2 and energy totals into the source report for each enterprise type
        /// the farm has. The type tests run in order and only the first match writes for a given
        /// enterprise. An enterprise type that is absent leaves its report fields as they were.
        /// OtherEnterprise maps to the Other source and OtherAnimals fields.
        /// </summary>
        private void SetAnalysisSourceReport(AnalysisGHGSourceReportType analysisSourceReport)
        {
            foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                if (enterprise is DairyEnterprise)
                {
                    analysisSourceReport.C02.Dairy = _ghgSourceData[GhGSourceEnum.Dairy];
                    analysisSourceReport.Energy.Dairy = _energySourceData[GhGSourceEnum.Dairy];
                }
                else if (enterprise is DairyReplacementEnterprise)
                {
                    analysisSourceReport.C02.DairyReplacements = _ghgSourceData[GhGSourceEnum.DairyReplacements];
                    analysisSourceReport.Energy.DairyReplacements = _energySourceData[GhGSourceEnum.DairyReplacements];
                }
                else if (enterprise is SheepEnterprise)
                {
                    analysisSourceReport.C02.Sheep = _ghgSourceData[GhGSourceEnum.Sheep];
                    analysisSourceReport.Energy.Sheep = _energySourceData[GhGSourceEnum.Sheep];
                }
                else if (enterprise is BeefEnterprise)
                {
                    analysisSourceReport.C02.Beef = _ghgSourceData[GhGSourceEnum.Beef];
                    analysisSourceReport.Energy.Beef = _energySourceData[GhGSourceEnum.Beef];
                }
                else if (enterprise is DeerEnterprise)
                {
                    analysisSourceReport.C02.Deer = _ghgSourceData[GhGSourceEnum.Deer];
                    analysisSourceReport.Energy.Deer = _energySourceData[GhGSourceEnum.Deer];
                }
                else if (enterprise is DairyGoatEnterprise)
                {
                    analysisSourceReport.C02.DairyGoats = _ghgSourceData[GhGSourceEnum.DairyGoats];
                    analysisSourceReport.Energy.DairyGoats = _energySourceData[GhGSourceEnum.DairyGoats];
                }
                else if (enterprise is OtherEnterprise)
                {
                    analysisSourceReport.C02.OtherAnimals = _ghgSourceData[GhGSourceEnum.Other];
                    analysisSourceReport.Energy.OtherAnimals = _energySourceData[GhGSourceEnum.Other];
                }
            }

            // Horticulture, crop and export totals are written whatever enterprises or blocks
            // exist. Hort goes to FruitCrop, Crop to Vegetable and Export to ExportedSupplement.
            analysisSourceReport.C02.FruitCrop = _ghgSourceData[GhGSourceEnum.Hort];
            analysisSourceReport.Energy.FruitCrop = _energySourceData[GhGSourceEnum.Hort];
            analysisSourceReport.C02.Vegetable = _ghgSourceData[GhGSourceEnum.Crop];
            analysisSourceReport.Energy.Vegetable = _energySourceData[GhGSourceEnum.Crop];

            analysisSourceReport.C02.ExportedSupplement = _ghgSourceData[GhGSourceEnum.Export];
            analysisSourceReport.Energy.ExportedSupplement = _energySourceData[GhGSourceEnum.Export];
        }

        /// <summary>
        /// Turns the per-source totals into per-unit figures. Dairy is divided by milkers, other
        /// livestock by RSU, fruit by fruit block area, vegetables by non-fodder cropping area, and
        /// exported supplement by exported dry matter. Every division is guarded by a check that
        /// its divisor is above zero. When a divisor is zero or less, the matching report fields
        /// are left untouched rather than set to zero.
        /// </summary>
        private void SetFootprintUnitsReport(AnalysisFootprintUnitsReportType analysisFootprintUnitsReport)
        {
            // Allocation by enterprise: Dairy, Livestock, Horticulural, Crops, Sales ??
            double product = _farmManager.Blocks.Sum(d => d.DryMatterExported);
            // Fruit output is the summed Area of fruit blocks; crop output sums AreaCropping but
            // leaves out fodder crop blocks.
            double fruitingOutput = _farmManager.Blocks.OfType<FruitBlock>().Sum(d => d.Area);
            double cropOutput = _farmManager.Blocks.OfType<CropBlock>().Where(d => !(d is FodderCropBlock)).Sum(d => d.AreaCropping);

            foreach (Enterprise.LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                if (enterprise is DairyEnterprise)
                {
                    var replacementOutputLivestock = _farmManager.Enterprises.OfType<DairyReplacementEnterprise>().FirstOrDefault();           

                    // Dairy replacement emissions and energy are added to dairy and divided by the
                    // milking herd. For example, 300000 dairy plus 50000 replacement over 350
                    // milkers gives 1000. A replacement enterprise has no branch of its own here,
                    // so its totals appear only inside the dairy figure.
                    if (((DairyEnterprise)enterprise).NumberMilkers > 0)
                    {
                        analysisFootprintUnitsReport.C02.Dairy = ((_ghgSourceData[GhGSourceEnum.Dairy] + _ghgSourceData[GhGSourceEnum.DairyReplacements]) / ((DairyEnterprise)enterprise).NumberMilkers).Round();

                        analysisFootprintUnitsReport.Energy.Dairy = ((_energySourceData[GhGSourceEnum.Dairy] + _energySourceData[GhGSourceEnum.DairyReplacements]) /
                              ((DairyEnterprise)enterprise).NumberMilkers).Round();
                    }
                }
                else
                {
                    // Non-dairy livestock are divided by their own RSU. An enterprise with RSU of
                    // zero or less writes nothing, which also avoids a division by zero.
                    if (enterprise.RSU > 0)
                    {
                        if (enterprise is SheepEnterprise)
                        {
                            analysisFootprintUnitsReport.C02.Sheep = ((_ghgSourceData[GhGSourceEnum.Sheep]) / enterprise.RSU).Round();
                            analysisFootprintUnitsReport.Energy.Sheep = ((_energySourceData[GhGSourceEnum.Sheep]) / enterprise.RSU).Round();
                        }
                        else if (enterprise is BeefEnterprise)
                        {
                            analysisFootprintUnitsReport.C02.Beef = ((_ghgSourceData[GhGSourceEnum.Beef]) / enterprise.RSU).Round();
                            analysisFootprintUnitsReport.Energy.Beef = ((_energySourceData[GhGSourceEnum.Beef]) / enterprise.RSU).Round();
                        }
                        else if (enterprise is DairyGoatEnterprise)
                        {
                            analysisFootprintUnitsReport.C02.DairyGoats = ((_ghgSourceData[GhGSourceEnum.DairyGoats]) / enterprise.RSU).Round();
                            analysisFootprintUnitsReport.Energy.DairyGoats = ((_energySourceData[GhGSourceEnum.DairyGoats]) / enterprise.RSU).Round();
                        }
                        else if (enterprise is DeerEnterprise)
                        {
                            analysisFootprintUnitsReport.C02.Deer = ((_ghgSourceData[GhGSourceEnum.Deer]) / enterprise.RSU).Round();
                            analysisFootprintUnitsReport.Energy.Deer = ((_energySourceData[GhGSourceEnum.Deer]) / enterprise.RSU).Round();
                        }
                        else if (enterprise is OtherEnterprise)
                        {
                            analysisFootprintUnitsReport.C02.OtherAnimals = ((_ghgSourceData[GhGSourceEnum.Other]) / enterprise.RSU).Round();
                            analysisFootprintUnitsReport.Energy.OtherAnimals = ((_energySourceData[GhGSourceEnum.Other]) / enterprise.RSU).Round();
                        }
                    }
                }
            }

            // Fruit and vegetable figures are per unit of area, not per unit of product, and use
            // the default Round.
            if (fruitingOutput > 0)
            {
                analysisFootprintUnitsReport.C02.FruitCrop = ((_ghgSourceData[GhGSourceEnum.Hort]) / fruitingOutput).Round();
                analysisFootprintUnitsReport.Energy.FruitCrop = ((_energySourceData[GhGSourceEnum.Hort]) / fruitingOutput).Round();
            }

            if (cropOutput > 0)
            {
                analysisFootprintUnitsReport.C02.Vegetable = ((_ghgSourceData[GhGSourceEnum.Crop]) / cropOutput).Round();
                analysisFootprintUnitsReport.Energy.Vegetable = ((_energySourceData[GhGSourceEnum.Crop]) / cropOutput).Round();
            }

            if (product > 0)
            {
                // Exported supplement is per unit of exported dry matter, rounded to 2 places for
                // CO2 and 1 for energy, unlike the default Round used above. For example, 1234.5
                // over 500 gives 2.469, which is written as 2.47.
                analysisFootprintUnitsReport.C02.ExportedSupplement = (_ghgSourceData[GhGSourceEnum.Export] / product).Round(2);
                analysisFootprintUnitsReport.Energy.ExportedSupplement = (_energySourceData[GhGSourceEnum.Export] / product).Round(1);
            }
        }
    }
}
