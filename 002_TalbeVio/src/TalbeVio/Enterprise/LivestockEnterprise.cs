using System;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Supplements;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Farm;
using TalbeVio.Farm.Effluent;
using TalbeVio.GreenhouseGasAndEnergy;

namespace TalbeVio.Enterprise
{
    /// <summary>
    /// Base livestock enterprise definition
    /// NOTE: All LivestockEnterprise types are intended to be immutable, do not extend with mutable properties
    /// unless you know what you're doing
    /// </summary>
    internal abstract class LivestockEnterprise
    {
        /// <summary>
        /// Enterprise identifier
        /// </summary>
        public abstract int Id { get; }

        /// <summary>
        /// If the DCD Inhibitor is applied in this enterprise type (EntID 8)
        /// </summary>
        public abstract bool DCDInhibitorApplied { get; }

        /// <summary>
        /// Schema enterprise equivalent
        /// </summary>
        public abstract LivestockEnterpriseType UnderlyingType { get; }

        public int Order
        {
            // Ordering follows the schema type, so enterprises sort the same way as their schema
            // equivalents.
            get { return UnderlyingType.Order; }
        }

        /// <summary>
        /// Return the name of the type
        /// </summary>
        /// <returns>Enterprise enum string</returns>
        public override string ToString()
        {
            return UnderlyingType.ToString();
        }

        /// <summary>
        /// Get the correct metebolic requirements container
        /// for this enterprise type.
        /// </summary>
        /// <param name="farmManager"></param>
        /// <returns>An initialised metabolic requirements container</returns>
        public abstract MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager);

        /// <summary>
        /// Get the defined herbage grown for the given slope.
        /// </summary>
        /// <param name="slope">topography</param>
        /// <returns>Expected herbage mass</returns>
        public abstract double GetPastureMass(SlopeEnum slope);

        /// <summary>
        /// Get the proportion of clover in herbage for the given clover level
        /// </summary>
        /// <param name="cloverLevel">Clover Level</param>
        /// <returns>Enterprise specific clower level</returns>
        public abstract double GetCloverProportion(CloverLevelsEnum cloverLevel);

        public abstract double PotassiumLossFactorFromUrine { get; }

        /// <summary>
        /// Stock units per animal for this enterprise
        /// </summary>
        public abstract double RSUPerAnimal { get; }

        /// <summary>
        /// Get the enterprise specific slope transfer factor based
        /// on the given topography
        /// </summary>
        /// <param name="topography">given slope</param>
        /// <returns>slope transfer factor</returns>
        public abstract double GetSlopeTransfer(SlopeEnum topography);

        /// <summary>
        /// Load this enterprise with its defined stock units
        /// </summary>
        /// <param name="rsu"></param>
        public abstract void LoadStockUnits(double rsu);

        /// <summary>
        /// Gets the enterprise specific green house gas emission factors
        /// per stocking level.
        /// </summary>
        public LiveStockEnterpriseGHGEmissionFactors GreenhouseGasEmissionFactors { get; protected set; }

        private Lazy<LiveStockEnterpriseGrazingOff> _grazingOff = new Lazy<LiveStockEnterpriseGrazingOff>();
        /// <summary>
        /// Provides access to grazing information for this enterprise
        /// </summary>
        public LiveStockEnterpriseGrazingOff GrazingOff
        {
            get { return _grazingOff.Value; }
        }
        public virtual double PercentageOfMale
        {
            get
            {
                // An unset value reads as zero and is then stored, so later reads return the same
                // value without checking again.
                if (!_percentageOfMale.HasValue)
                {
                    _percentageOfMale = 0;
                }
                return _percentageOfMale.Value;
            }
            set
            {
                _percentageOfMale = value;
            }
        }
        private double? _percentageOfMale;

        /// <summary>
        /// The number of animals reared by this enterprise
        /// </summary>
        public int NumberReared { get; set; }
        /// <summary>
        /// The actual rsu used by this enterprise
        /// </summary>
        public double RSU { get; set; }
        /// <summary>
        /// The average slope across this enterprises grazing land
        /// </summary>
        public SlopeEnum AverageSlope { get; set; }

        /// <summary>
        /// The pasture intake of this enterprise
        /// </summary>
        public double PastureIntake
        {
            get { return _pastureIntake; }
            set { _pastureIntake = value; }
        }
        private double _pastureIntake;

        /// <summary>
        /// Accounts for all nutrient losses by source
        /// </summary>
        public NutrientLossProcess NutrientLossesBySource
        {
            get
            {
                // Created on first read so callers can always add losses without a null check;
                // there is no setter, so it is only ever replaced from inside this class.
                if (_nutrientLossBySources == null)
                    _nutrientLossBySources = new NutrientLossProcess();
                return _nutrientLossBySources;
            }

        }
        /// <summary>
        /// Account for instances where not all instances are cleared, we need to clear all
        /// </summary>
        private NutrientLossProcess _nutrientLossBySources;

        
        private CompositeNutrient _nutrientToLane;
        /// <summary>
        /// Amount of nutrient being transferred to adjoining lanes
        /// </summary>
        public CompositeNutrient NutrientToLane
        {
            get
            {
                if (_nutrientToLane == null)
                    _nutrientToLane = new CompositeNutrient();
                return _nutrientToLane;
            }
            set { _nutrientToLane = value; }
        }

        /// <summary>
        /// Weight of product produced
        /// </summary>
        public double Product { get; set; }
        private CompositeNutrient _product;
        /// <summary>
        /// Nutrients lost as product (indirectly measured from number of animals farmed)
        /// </summary>
        public CompositeNutrient ProductNutrientsRemoved { get { return CompositeNutrient.InstanceOf(ref _product); } }

        private CompositeNutrient _productNutrientsRemovedNonDistributed;
        /// <summary>
        /// Products removed non distributed
        /// </summary>
        public CompositeNutrient ProductNutrientsRemovedNonDistributed
        {
            get
            {
                if (_productNutrientsRemovedNonDistributed == null)
                    _productNutrientsRemovedNonDistributed = new CompositeNutrient();
                return _productNutrientsRemovedNonDistributed;
            }
            set { _productNutrientsRemovedNonDistributed = value; }
        }

        private CompositeNutrient _totalProductLoss;
        /// <summary>
        /// Total product nutrients lost to water
        /// </summary>
        public CompositeNutrient TotalProductLoss
        {
            get
            {
                if (_totalProductLoss == null)
                    _totalProductLoss = new CompositeNutrient();
                return _totalProductLoss;
            }
            set { _totalProductLoss = value; }
        }

        private CompositeNutrient _totalNutrientIntake;
        /// <summary>
        /// Total nutrient intake
        /// </summary>
        public CompositeNutrient TotalNutrientIntake
        {
            get
            {
                if (_totalNutrientIntake == null)
                    _totalNutrientIntake = new CompositeNutrient();
                return _totalNutrientIntake;
            }
            set { _totalNutrientIntake = value; }
        }

        private Lazy<LiveStockWeightTransfer> _liveWeightTransfered = new Lazy<LiveStockWeightTransfer>();
        /// <summary>
        /// Live stock weight transfer statistics
        /// </summary>
        public LiveStockWeightTransfer LiveWeightTransfered
        {
            get { return _liveWeightTransfered.Value; }
        }

        private Lazy<LiveStockWeightTransfer> _liveWeightTravelled = new Lazy<LiveStockWeightTransfer>();
        /// <summary>
        /// Live stock weight transfer statistics
        /// </summary>
        public LiveStockWeightTransfer LiveWeightDistance
        {
            get { return _liveWeightTravelled.Value; }
        }

        private double _liveWeightOnFarm;
        /// <summary>
        /// Animal stock weight on farm
        /// </summary>
        public double LiveWeightOnFarm
        {
            get
            {
                return _liveWeightOnFarm;
            }
            set
            {
                _liveWeightOnFarm = value;
            }
        }

        private double _liveWeightOnFarmBreeding;
        /// <summary>
        /// Live weight of animals kept for breeding on the farm
        /// </summary>
        public double LiveWeightOnFarmBreeding
        {
            get
            {
                return _liveWeightOnFarmBreeding;
            }
            set 
            {
                _liveWeightOnFarmBreeding = value;
            }
        }
        /// <summary>
        /// Amount of crop consumed in pasture
        /// </summary>
        public double CropWeightDigested { get; set; }

        public double CropWeightDigestedDryMatter { get; set; }

        private Lazy<MonthDataDouble> _digestability = new Lazy<MonthDataDouble>();
        /// <summary>
        /// Values for digestability by month
        /// </summary>
        public MonthDataDouble Digestability
        {
            get
            {
                return _digestability.Value;
            }
        }


        private MonthDataDouble _metabolicEnergy;
        /// <summary>
        /// Metabolic energy required (optionally winter off)
        /// </summary>
        public MonthDataDouble MetabolicEnergy
        {
            get
            {
                if(_metabolicEnergy==null)
                    _metabolicEnergy=new MonthDataDouble();
                return _metabolicEnergy;
            }
            set { _metabolicEnergy = value; }
        }

        private MonthDataDouble _meRequirementsWinterOff;
        /// <summary>
        /// Metabolic Energy Requirements for winter off
        /// </summary>
        public MonthDataDouble MERequirementsWinterOff
        {
            get
            {
                if(_meRequirementsWinterOff==null)
                    _meRequirementsWinterOff=new MonthDataDouble();
                return _meRequirementsWinterOff;
            }
            set { _meRequirementsWinterOff = value; }
        }

        private MetabolicEnergyIntake _meIntake= new MetabolicEnergyIntake();
        /// <summary>
        /// Metabolic Energy Values for intake
        /// </summary>
        public MetabolicEnergyIntake MEIntake
        {
            get
            {
                return _meIntake;
            }
        }

        private Lazy<SupplementDistribution> _supplementConsumed = new Lazy<SupplementDistribution>();
        /// <summary>
        /// Supplements consumed
        /// </summary>
        public SupplementDistribution SupplementConsumed
        {
            get
            {
                return _supplementConsumed.Value;
            }
        }

        private CompositeNutrient _analysisDrench;
        public CompositeNutrient AnalysisDrench
        {
            get
            {
                if(_analysisDrench==null)
                    _analysisDrench=new CompositeNutrient();
                return _analysisDrench;
            }
            set { _analysisDrench = value;}
        }
        /// <summary>
        /// Weight of supplementary feed added
        /// </summary>
        public double SupplementsAddedWeightDigested { get; set; }
        /// <summary>
        /// Weight of supplementary feed removed
        /// </summary>
        public double SupplementsRemovedWeightDigested { get; set; }
        /// <summary>
        /// Weight of supplementary feed stored
        /// </summary>
        public double SupplementStoredWeightDigested { get; set; }
        /// <summary>
        /// Seasonal pasture dry matter intake
        /// </summary>
        private MonthDataDouble _pastureDryMatterIntake;
        /// <summary>
        /// Seasonal pasture dry matter intake
        /// </summary>
        public MonthDataDouble PastureDryMatterIntake
        {
            get
            {
                if (_pastureDryMatterIntake == null)
                    _pastureDryMatterIntake = new MonthDataDouble();
                return _pastureDryMatterIntake;
            }
            set { _pastureDryMatterIntake=value; }
        }

        /// <summary>
        /// Animal dry matter intake
        /// </summary>
        private MonthDataDouble _animalDMIntake;
        /// <summary>
        /// Animal dry matter intake
        /// </summary>
        public MonthDataDouble AnimalDMIntake
        {
            get
            {
                if (_animalDMIntake == null)
                    _animalDMIntake = new MonthDataDouble();
                return _animalDMIntake;
            }
            set { _animalDMIntake = value; }
        }

        /// <summary>
        /// Provides access to animals urine
        /// </summary>
        private MonthDataNutrient _urine;
        /// <summary>
        /// Provides access to animals urine
        /// </summary>
        public MonthDataNutrient Urine
        {
            get
            {
                if (_urine == null)
                    _urine = new MonthDataNutrient();
                return _urine;
            }
            set
            {
                _urine = value;
            }
        }

        private MonthDataNutrient _dung;
        /// <summary>
        /// Provides access to animals dung
        /// </summary>
        public MonthDataNutrient Dung
        {
            get
            {
                if (_dung == null)
                    _dung = new MonthDataNutrient();
                return _dung;
            }
            set { _dung = value; }
        }

        private EffluentDistributionSource _effluent;
        /// <summary>
        /// Effluent distribution information used from dairy shed
        /// </summary>
        public EffluentDistributionSource Effluent
        {
            get
            {
                if (_effluent == null)
                    _effluent = new EffluentDistributionSource();
                return _effluent;
            }
            set { _effluent = value; }
        }

        public virtual ExcretaTransferFactor ExcretaTransfer
        {
            get
            {
                return _excretaTransfer;
            }
        }

        /// <summary>
        /// Excreta from this base type is always affected by lanes; kinds that behave differently
        /// override the property.
        /// </summary>
        private ExcretaTransferFactor _excretaTransfer = new ExcretaTransferFactor
        {
            IsEffectedByLanes = true
        };

        private Lazy<CompositeNutrient> _nutrientToEffluent = new Lazy<CompositeNutrient>();
        /// <summary>
        /// The amount of excreta removed as effluent
        /// </summary>
        public CompositeNutrient NutrientToEffluent
        {
            get { return _nutrientToEffluent.Value; }
        }

        /// <summary>
        /// The amount of dung removed as effluent (could be autocalculated, stored so we don't double calculate)
        /// </summary>
        public double DungToEffluent { get; set; }

        /// <summary>
        /// The amount of dung excreta to lane
        /// </summary>
        public double DungToLane { get; set; }

        private GreenHouseGasDung _ghgDung = new GreenHouseGasDung();
        public GreenHouseGasDung GHGDung
        {
            get { return _ghgDung; }
        }

        /// <summary>
        /// Amount of Dung Deposited on Pasture Dry Matter
        /// </summary>
        public double DungDepositedDryMatter
        {
            get { return _dungDepositedDryMatter; }
            set { _dungDepositedDryMatter = value; }
        }

        private double _dungDepositedDryMatter;        

        private EffluentAtmosphericLoss _effluentNitrogenLosses = new EffluentAtmosphericLoss();
        private GreenhouseGas _greenhouseGasEmissions = new GreenhouseGas();

        /// <summary>
        /// The greenhouse gas emissions from this live stock enterprise
        /// </summary>
        public GreenhouseGas GreenhouseGasEmissions
        {
            get
            {
                // The field is set when declared, so this check only matters if it is later set to
                // null from inside the class.
                if (_greenhouseGasEmissions == null)
                    _greenhouseGasEmissions = new GreenhouseGas();
                return _greenhouseGasEmissions;
            }
        }


        /// <summary>
        /// This does nothing in the base; kinds with product limits override it.
        /// </summary>
        public virtual void ValidateProduct()
        {
            
        }

        /// <summary>
        /// Only live weight, breeding requirement and winter-off figures are cleared here; intake,
        /// excreta and nutrient containers keep their values until replaced.
        /// </summary>
        public virtual void ClearAnyMetabolicCalculatedValues()
        {
            LiveWeightTransfered.Zero();
            LiveWeightDistance.Zero();
            // Both on-farm weights are zeroed together because product removal reads
            // LiveWeightOnFarm and would otherwise carry a previous run's weight.
            LiveWeightOnFarm = LiveWeightOnFarmBreeding = 0;
            // A new container replaces the old one rather than zeroing it, so any caller still
            // holding the earlier instance keeps the old figures.
            MERequirementsWinterOff=new MonthDataDouble();
            MEIntake.BreedingRequirements = 0;
        }

        public virtual void LoadStockUnits()
        {
            // Loading with zero stock units is the default when no figure is supplied; each
            // livestock kind decides what zero means.
            LoadStockUnits(0d);
        }

        /// <summary>
        /// The base passes the leach loss through unchanged; kinds with their own urine behaviour
        /// override it.
        /// </summary>
        public virtual double CalculateUrineLeachLoss(double leachLoss)
        {
            return leachLoss;
        }

        public virtual void ReCalculateRSU()
        {
            // Stock units are derived from summed monthly energy requirement at 6000 per unit,
            // e.g. a yearly requirement of 30000 gives an RSU of 5. An empty requirement set gives
            // zero.
            RSU = MEIntake.Requirements.Sum() / 6000d;
        }

        /// <summary>
        /// The base always reports animals present; kinds that can be empty override it.
        /// </summary>
        public virtual bool HasAnimals()
        {
            return true;
        }

        public virtual double GetDairyMilkerRSUEquivalent()
        {
            // A new dairy enterprise is built only to read its per-animal stock units, so the
            // result expresses this enterprise's stock units as an equivalent number of dairy
            // milkers.
            return RSU / new DairyEnterprise().RSUPerAnimal;
        }

        public EffluentAtmosphericLoss GetEffluentNitrogenAtmosphericLosses()
        {
            return _effluentNitrogenLosses;
        }

        public double GetProductRemoved(NutrientEnum nutrient)
        {
            var productNutrients = GetProductNutrients(nutrient);
            var animalNutrients = GetAnimalNutrients(nutrient);
            // Sold works and sold store weights are in kg live weight and animal nutrients are a
            // percentage, so 2000 kg sold at 2.5 gives 50 kg of nutrient added to the product
            // figure.
            var soldLivestockKgNutrients = (LiveWeightTransfered.SoldWorks + LiveWeightTransfered.SoldStore) * animalNutrients / 100d;
            return productNutrients + soldLivestockKgNutrients;
        }

        public virtual double GetProductLiveWeightNutrientsRemoved(NutrientEnum nutrient)
        {
            return LiveWeightOnFarm * GetAnimalNutrients(nutrient) / 100d;
        }

        public virtual void ApplyProductNutrientsRemoved(NutrientEnum nutrient)
        {
            // Acidity is not derived from product and animal nutrient content; it is built up
            // through ApplyProductNutrientsRemovedAcidity, so a call here for H is rejected.
            if (nutrient == NutrientEnum.H)
                throw new NotImplementedException("Invalid call on nutrient H.  GetProductNutrientsRemovedAcidity() should be used instead");
            
            var productNutrients = GetProductNutrients(nutrient);
            // Live weight held on farm is counted as removed product here, unlike
            // GetProductRemoved, which counts sold stock instead; the two methods are not
            // interchangeable.
            var liveWeightNutrients = LiveWeightOnFarm * GetAnimalNutrients(nutrient) / 100d;
            // This overwrites rather than adds, so calling it twice for the same nutrient gives
            // the same result. The acidity entry is kept separate because it accumulates.
            ProductNutrientsRemoved[nutrient].Value = productNutrients + liveWeightNutrients; 
        }

        public virtual void ApplyProductNutrientsRemovedAcidity(double consumedLoss, double percentageConsumed)
        {
            // This adds to the existing H value, so it must be called once per consumed source
            // after any reset, or the acidity removed is counted twice. With a loss of 10 and 40
            // percent consumed, 4 is added.
            ProductNutrientsRemoved[NutrientEnum.H].Value += consumedLoss * percentageConsumed / 100;
        }

        public virtual double GetUrineLeachingFactorProportion()
        {
            // By default 55 percent of urine counts toward leaching, unless a kind overrides it.
            return 0.55d;
        }

        public virtual double GetNutrientProductLoss(NutrientEnum nutrient, MonthEnum month, EffluentSystem effluentSystem)
        {
            // Product loss is spread over months in proportion to each month's energy requirement,
            // e.g. a 120 kg removal with a month holding a tenth of the yearly requirement gives
            // 12 kg. A yearly requirement of zero divides by zero and yields NaN or infinity.
            return ProductNutrientsRemoved[nutrient].Value * MEIntake.Requirements[month] / MEIntake.Requirements.Sum();
        }

        public virtual void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            // Default fuel use scales with stock units, with diesel at 0.546 and petrol at 0.273
            // per unit, so 100 units adds 54.6 diesel and 27.3 petrol. The values are added into
            // the shared totals for this enterprise's source, so repeated calls accumulate.
            dieselDefault[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this)] += 0.546d * RSU;
            petrolDefault[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(this)] += 0.273d * RSU;
        }

        public virtual void MethaneEnteric()
        {
            // Enteric methane is yearly dry matter intake times the per-intake factor, divided by
            // 1000. It adds to the running total and so must follow a reset of emissions to avoid
            // double counting. The emission factors must be set before this runs or it throws.
            GreenhouseGasEmissions.MethaneEnteric += AnimalDMIntake.Sum()*
                              GreenhouseGasEmissionFactors.MethaneDMI/1000;
        }

        public virtual void ResetDryMatterIntake()
        {
             
        }

        protected virtual double GetProductNutrients(NutrientEnum nutrient)
        {
            // The base has no product or animal nutrient content, so product removal is zero
            // unless a kind overrides these.
            return 0;
        }

        protected virtual double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return 0;
        }
    }
}
