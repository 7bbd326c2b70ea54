/*
 * Models a dairy goat livestock enterprise. It wraps a DairyGoatEnterpriseType and works out
 * milker numbers and RSU, either from the monthly stock reconciliation or from annual milk solids.
 * It also supplies goat-specific constants that the LivestockEnterprise base draws on: clover
 * proportion, pasture mass, slope transfer, excreta transfer and nutrient content. The constructor
 * fixes MilkYield and the emission factors from its inputs. NumberMilkers and RSU keep their
 * defaults until LoadStockUnits runs. GetNutrientProductLoss reads ProductNutrientsRemoved and
 * MEIntake, so both must already be filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Farm;
using TalbeVio.Enterprise;
using TalbeVio.Farm.Effluent;
using TalbeVio.GreenhouseGasAndEnergy;

namespace TalbeVio.Enterprise.DairyGoat
{
    class DairyGoatEnterprise : LivestockEnterprise
    {
        #region fields
        /// <summary>
        /// Transfer fraction for each slope class, read by GetSlopeTransfer; a slope missing from
        /// this table makes the lookup throw KeyNotFoundException.
        /// </summary>
        static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>() { 
            { SlopeEnum.Flat, 0.05 }, { SlopeEnum.Rolling, 0.15 },
            { SlopeEnum.Easyhill, 0.25 }, { SlopeEnum.Steephill, 0.5 }
		};
        
		/// <summary>
		/// Per-animal nutrient contents, returned by GetAnimalNutrients through the
		/// CompositeNutrient indexer keyed by NutrientEnum.
		/// </summary>
		static Nutrients.CompositeNutrient _animalNutrients = CompositeNutrient.Create(new Double[] 
			{ 3.40d, 0.7d, 0.23d, 0.4, 1.44d, 0.04d, 0.1d, 0d }); 
		
		/// <summary>
		/// Nutrient fractions per unit of milk; GetProductNutrients scales each one by annual milk
		/// solids times 8.3.
		/// </summary>
		static Nutrients.CompositeNutrient _milkProduct = CompositeNutrient.Create(new Double[] 
			{ 0.0057d, 0.00095d, 0.0014d, 0.0003, 0.0012d, 0.00012d, 0.0004d, 0d }); 
        
		/// <summary>
		/// Backing input data; Id, UnderlyingType, DCDInhibitorApplied and all the stock
		/// calculations read from it.
		/// </summary>
		DairyGoatEnterpriseType _underlyingType;

        #endregion fields

        #region properties

        public override int Id
        {
            get { return _underlyingType.ID; }
        }

        public override LivestockEnterpriseType UnderlyingType
        {
            get { return _underlyingType; }
        }

        public override bool DCDInhibitorApplied { get { return _underlyingType.DCDInhibitorApplied; } }

        /// <summary>
        /// Set by LoadStockUnits: the truncated milker count from the stock rec, or NumberOfRSU on
        /// the other path.
        /// </summary>
        public int NumberMilkers { get; set; }

        public override double PotassiumLossFactorFromUrine { get { return 0.75; } }

        public double ProductMilk { get; set; }

        public int GoatMilkYield { get; set; }

        /// <summary>
        /// Gets/Sets the milk solids per animal per month - not entered by the user, but calculated by the farm manager
        /// </summary>
        public double GoatMilkSolidsPerAnimalPerMonth { get; set; }
        private ExcretaTransferFactor _excretaTransfer;

        public override double RSUPerAnimal { get { return 1.2; } }

        /// <summary>
        /// Created on first read and reused after that, so changes made to the returned object
        /// persist across reads.
        /// </summary>
        public override ExcretaTransferFactor ExcretaTransfer
        {
            get
            {
                if (_excretaTransfer == null)
                { _excretaTransfer = new ExcretaTransferFactor(0d, 0.035d) { IsEffectedByLanes = false }; }
                return _excretaTransfer;
            }
        }

        /// <summary>
        /// Copied once from AnnualMilkSolidsYield_kgyr in the constructor; later edits to the
        /// underlying type do not change it.
        /// </summary>
        public double MilkYield { get; protected set; }

        #endregion properties

        #region constructors

        /// <summary>
        /// Chains to the full constructor with a new DairyGoatEnterpriseType and a new emission
        /// factor set.
        /// </summary>
        public DairyGoatEnterprise() : this(new DairyGoatEnterpriseType()) { }

        public DairyGoatEnterprise(DairyGoatEnterpriseType enterprise)
            : this(enterprise, new GreenHouseGasEmissionFactorsType()) { }
        
        public DairyGoatEnterprise(DairyGoatEnterpriseType typeoOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeoOfEnterprise;
            GreenhouseGasEmissionFactors = new DairyGoatGreenHouseGasEmissionFactors(emissionFactors);
            MilkYield = typeoOfEnterprise.AnnualMilkSolidsYield_kgyr;
        }

        #endregion constructors

        #region Methods

        public override double GetDairyMilkerRSUEquivalent()
        {
            // Converts milkers to dairy-cow milker units by the ratio of this RSUPerAnimal (1.2)
            // to the RSUPerAnimal of a new DairyEnterprise; the result depends on NumberMilkers
            // set by LoadStockUnits.
            return NumberMilkers * RSUPerAnimal / new Enterprise.Dairy.DairyEnterprise().RSUPerAnimal;
        }

        /// <summary>
        /// Gets the maximum herd count in the specified month.
        /// </summary>
        /// <returns>Max number of lactating animals over the year</returns>
        public int GetMaxHerdCount()
        {
            // Only the monthly stock rec method gives a count: the largest monthly number across
            // all classes. Every other case returns 0. Each listed class needs at least one month
            // entry, because LINQ Max throws on an empty sequence.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec
                && _underlyingType.ListOfMonthlyStockRecs.Count() > 0)
            {
                return _underlyingType.ListOfMonthlyStockRecs.Max(p => p.ListOfMonthNumbers.Max(n => n.Number));
            }

            return 0;
        }

        public override MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager)
        { 
            // Reconciliation is the only path; without at least one stock rec under the
            // MonthlyStockRec method the call throws NotImplementedException.
            if(_underlyingType.ListOfMonthlyStockRecs.Count() > 0 
                && UnderlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
                return new DairyGoatMetabolicRequirementsReconciliation(farmManager,this);
            else throw new NotImplementedException("There must be at least one monthly stock reconciliation for Dairy goat enterprises");
        }

        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            // Each of the five clover levels maps to a fixed proportion; any other value throws
            // NotSupportedException.
            switch (cloverLevel)
            {
                case CloverLevelsEnum.Verylow:
                    return 0.03d;
                case CloverLevelsEnum.Low:
                    return 0.08d;
                case CloverLevelsEnum.Medium:
                    return 0.12d;
                case CloverLevelsEnum.High:
                    return 0.20d;
                case CloverLevelsEnum.Veryhigh:
                    return 0.30d;
                default:
                    throw new NotSupportedException("The CloverLevel [" + cloverLevel.ToString() + "] is not supported ");
            }
        }

        public override void LoadStockUnits(double rsu)
        {
            // The stock rec path averages the monthly counts. The other path estimates RSU from
            // annual milk solids: 600 kg gives 600 × 14.3 × 10.5 / 6000 = 15.015.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                LoadStockUnitsFromStockRec();
            }
            else
            {
                RSU =  _underlyingType.AnnualMilkSolidsYield_kgyr * 14.3 * 10.5 /6000;

                NumberMilkers = _underlyingType.NumberOfRSU;
            }
        }

        /// <summary>
        /// Get the Urine leach loss including the interaction with the Effluent system
        /// </summary>
        /// <param name="leachLoss">The leach loss.</param>
        /// <returns></returns>
        public override double CalculateUrineLeachLoss(double leachLoss)
        {
            // The result is exactly twice the given loss; no enterprise data enters it.
            return leachLoss * 2d;
        }


        public override void ApplyProductNutrientsRemovedAcidity(double consumedLoss, double percentageConsumed)
        {

            // The H entry depends only on MilkYield: 500 gives 500 × -0.000054 = -0.027.
            this.ProductNutrientsRemoved[NutrientEnum.H].Value = this.MilkYield * -0.000054d;
        }

        public override double GetPastureMass(SlopeEnum slope)
        {
            // Indexed by the slope's numeric value, so the four entries must line up with
            // SlopeEnum's values; a value outside the array throws IndexOutOfRangeException.
            double[] pastureMass = { 1.8d, 1.5d, 1.4, 1.2d };
            return pastureMass[(int)slope];
        }

        /// <summary>
        /// Get The Transfer factor based on the effluent used 
        /// when sent to other blocks (load balancing)
        /// </summary>
        public override double GetNutrientProductLoss(NutrientEnum nutrient, MonthEnum month, EffluentSystem effluentSystem)
        {
            // The live-weight part of the removal is spread over the months by each month's share
            // of annual ME intake.
            double adjusted = GetProductLiveWeightNutrientsRemoved(nutrient);

            // The milk part (total removal minus live weight) follows the month's share of
            // lactating goats in the effluent system. Both ratios are double divisions, so a zero
            // annual sum gives NaN or infinity rather than an exception.
            double effluentRatio = effluentSystem.RatioLactationGoats[month] / effluentSystem.RatioLactationGoats.Sum(p=>p.Value);

            double intakeRatio = this.MEIntake.Requirements[month] / this.MEIntake.Requirements.Sum(p=>p.Value);

            // Example: total 30, live weight 10, effluent ratio 0.1 and intake ratio 0.05 give (30
            // − 10) × 0.1 + 10 × 0.05 = 2.5.
            return ((this.ProductNutrientsRemoved[nutrient].Value  - this.GetProductLiveWeightNutrientsRemoved(nutrient))* effluentRatio)
                + adjusted * intakeRatio;

        }

        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            return _slopeTransfer[topography];
        }

        #endregion methodsregion methods

        #region private functions

        /// <summary>
        /// Loads the stock units from animal types when in Monthly Specification Method.
        /// Calculate RSU, which for the moment is just when Monthly Specification Method is selected
        /// </summary>
        private void LoadStockUnitsFromStockRec()
        {
            // Only female classes that are pregnant or lactating count. totalMilkers counts those
            // classes, and the other two accumulators sum only their nonzero monthly numbers.
            double milkerCountCumulative = 0;
            int dataCount = 0;
            int totalMilkers = 0;
            foreach (DairyGoatMonthlyStockClassType stockType in _underlyingType.ListOfMonthlyStockRecs)
            {
                if (stockType.Sex == SexEnum.Female)
                {
                    if (stockType.ReproStatus == ReproStatusEnum.Pregnant || stockType.ReproStatus == ReproStatusEnum.Lactating)
                    {
                        totalMilkers += 1;

                        foreach (MonthNumbersType monthCount in stockType.ListOfMonthNumbers)
                        {
                            // Zero months are skipped so they do not pull the average down.
                            if (monthCount.Number > 0)
                            {
                                milkerCountCumulative += monthCount.Number;
                                dataCount++;
                            }
                        }
                    }
                }
            }

            // The mean of the nonzero monthly numbers is multiplied by the number of qualifying
            // classes. Example: one class with months 10 and 20 and one with month 30 give 60 / 3
            // × 2 = 40, so RSU is 40 × 1.2 = 48. With no data both become 0.
            milkerCountCumulative = dataCount > 0 ? milkerCountCumulative / dataCount * totalMilkers : 0;
            // The cast truncates toward zero, but RSU below keeps the fractional count.
            NumberMilkers = (int)milkerCountCumulative;

            RSU = milkerCountCumulative * RSUPerAnimal;

            
        }

        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return _animalNutrients[nutrient].Value;
        }

        protected override double GetProductNutrients(NutrientEnum nutrient)
        {
            // Example: 500 kg of milk solids and the first stored fraction, 0.0057, give 500 × 8.3
            // × 0.0057 = 23.655.
            return _underlyingType.AnnualMilkSolidsYield_kgyr
                * 8.3d * _milkProduct[nutrient].Value;
        }

        #endregion
    }
}
