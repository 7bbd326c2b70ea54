/*
 * Models a sheep livestock enterprise. It provides sheep constants for monthly distribution, slope
 * transfer, pasture mass, clover proportion, and animal and wool nutrient contents. It also picks
 * the reconciliation or basic RSU metabolic calculation, derives RSU, estimates wool production
 * and adds enteric methane. The metabolic calculation fills the public ME, product share and live
 * weight values held here, and ClearAnyMetabolicCalculatedValues resets them. When no annual wool
 * yield is entered, wool production, and so the product nutrients, depend on those metabolic
 * results.
 */
using TalbeVio.Nutrients;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Enterprise.Sheep
{
    using Farm.Block;
    using Farm;
    internal class SheepEnterprise : LivestockEnterprise
    {
        #region Fields

        /// <summary>
        /// Twelve monthly weights, summing to about one, that are passed to the basic RSU
        /// calculation.
        /// </summary>
        private static MonthDataDouble _sheepDistribution = new MonthDataDouble(new[] {
                                                                       8.2543869E-02 ,
                                                                       9.1709693E-02 ,
                                                                       9.2105515E-02 ,
                                                                       8.6270707E-02 ,
                                                                       7.4617302E-02 ,
                                                                       8.3115836E-02 ,
                                                                       6.2899683E-02 ,
                                                                       9.0541699E-02 ,
                                                                       9.7717512E-02 ,
                                                                       8.5458972E-02 ,
                                                                       7.5690136E-02 ,
                                                                       7.7329075E-02 });

        /// <summary>
        /// GetSlopeTransfer indexes this directly, so a slope not listed here throws
        /// KeyNotFoundException.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>
                                                  { { SlopeEnum.Flat,  0.05},
                                                    { SlopeEnum.Rolling, 0.15},
                                                    { SlopeEnum.Easyhill,    0.25},
                                                    { SlopeEnum.Steephill,   0.50} };

        private static CompositeNutrient _animalNutrients = CompositeNutrient.Create(new double[]{3.4, 0.7, 0.23, 0.4, 1.44, 0.04, 0.1,0});

        /// <summary>
        /// Nutrient contents per kilogram of wool; GetProductNutrients multiplies them by the wool
        /// production in kilograms.
        /// </summary>
        private static CompositeNutrient _woolProduct = CompositeNutrient.Create(new double[]{0.132, 0.00016, 0.0022, 0.023, 0.0004, 0.0001, 0.005,0});


        private SheepEnterpriseType _underlyingType;
        /// <summary>
        /// Monthly dry matter intake of young sheep; MethaneEnteric splits total intake into adult
        /// and young shares with it.
        /// </summary>
        private MonthDataDouble _dryMatterIntakeYoungSheep = new MonthDataDouble();
        private MonthDataDouble _metabolicYoung = new MonthDataDouble();
        /// <summary>
        /// Monthly ME of young sheep; GetWoolProduction uses its yearly sum to find the young share
        /// of total ME.
        /// </summary>
        public MonthDataDouble MEYoung = new MonthDataDouble(0);


        #endregion Fields

        #region Custom properties

        public override LivestockEnterpriseType UnderlyingType
        {
            get { return _underlyingType; }
        }

        public override bool DCDInhibitorApplied
        {
            get { return _underlyingType.DCDInhibitorApplied; }
        }

        public override double PotassiumLossFactorFromUrine
        {
            get { return 0.75; }
        }

        public override int Id
        {
            get { return _underlyingType.ID; }
        }

        public MonthDataDouble DMIntakeYoungSheep
        {
            get
            {
                return _dryMatterIntakeYoungSheep;
            }
            set
            {
                 _dryMatterIntakeYoungSheep = value;
            }
        }

        public double MEYoungTrade { get; set; }
        public double ProductMerino { get; set; }
        public double ProductCorrieDale { get; set; }
        public double ProductCrossBreed { get; set; }
        public double LiveWeightSoldLamb { get; set; }
        public double LiveWeightSoldMutton { get; set; }
        public double LiveWeightSoldLambTrade { get; set; }
        public double LiveWeightSoldMuttonTrade { get; set; }
        /// <summary>
        /// Each animal counts as 1.2 RSU; LoadStockUnitsFromStockRec multiplies animal numbers by
        /// this.
        /// </summary>
        public override double RSUPerAnimal
        {
            get { return 1.2; }
        }

        public double ProportionGhGProductWool
        {
            get;
            set;
        }

        public double ProportionGHGProductWoolTrade
        {
            get;
            set;
        }

        #endregion Custom properties

        /// <summary>
        /// The constructors chain down to the last one, defaulting to a new enterprise type and new
        /// emission factors.
        /// </summary>
        public SheepEnterprise()
            : this(new GreenHouseGasEmissionFactorsType())
        {
        }

        public SheepEnterprise(GreenHouseGasEmissionFactorsType emissionFactors)
            : this(new SheepEnterpriseType(), emissionFactors)
        {
        }


        public SheepEnterprise(SheepEnterpriseType typeOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeOfEnterprise;
            // The given factors are wrapped in sheep factors; MethaneEnteric casts back to this
            // type to read the young sheep factor.
            GreenhouseGasEmissionFactors = new SheepGreenHouseGasEmissionFactors(emissionFactors);
        }

        public override void ValidateProduct()
        {
            // For example, 9000 kg of wool on 500 RSU is 18 kg/RSU and throws. A positive yield
            // with zero RSU gives an infinite ratio and also throws.
            if (_underlyingType.AnnualWoolYield_kg / RSU > 15.0)
            {
                throw new TalbeVioValidationException(
                    string.Format("Total wool production for {0} enterprise must be less than 15 kg/RSU", this));
            }
        }

        public override void ClearAnyMetabolicCalculatedValues()
        {
            MEYoungTrade = 0.0;
            LiveWeightSoldLamb = 0.0;
            LiveWeightSoldLambTrade = 0.0;
            LiveWeightSoldMutton = 0.0;
            LiveWeightSoldMuttonTrade = 0.0;

            ProductMerino = 0.0;
            ProductCorrieDale = 0.0;
            ProductCrossBreed = 0.0;
            // The base reset runs after the sheep-specific values are zeroed.
            base.ClearAnyMetabolicCalculatedValues();
        }

        public override MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager)
        {
            // Monthly stock records select the reconciliation calculation; any other specification
            // method gets the basic RSU calculation with the fixed sheep distribution.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
                return new SheepMetabolicRequirementsReconciliation(farmManager, this);
            return new SheepMetabolicRequirementsBasicRSU(farmManager, this, _sheepDistribution);
        }

        public override void LoadStockUnits(double rsu)
        {
            // With monthly stock records the rsu argument is ignored and RSU is derived from the
            // records instead.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
                LoadStockUnitsFromStockRec();
            else
                RSU = rsu;
        }

        private void LoadStockUnitsFromStockRec()
        {
            // we need to fudge some rsu
            double tally = 0.0;
            int count = 0;

            foreach (SheepMonthlyStockClassType t in _underlyingType.ListOfMonthlyStockRecs)
                foreach (MonthNumbersType nt in t.ListOfMonthNumbers)
            {
                // Months with zero or negative numbers are skipped, so the average is taken over
                // stocked months only, pooled across all classes.
                if (nt.Number > 0)
                {
                    tally += nt.Number;
                    count++;
                }
            }

            // If no month has stock, count is zero and the tally stays zero. For example, 100 and
            // 200 in two non-zero months across 2 classes gives 150 × 2 = 300 animals, or 360 RSU.
            tally = count > 0 ? tally / count * _underlyingType.ListOfMonthlyStockRecs.Count() : 0.0;

            RSU = tally * RSUPerAnimal;
        }

        public override double GetPastureMass(SlopeEnum slope)
        {
            double[] mass = new double[] { 1.8, 1.5, 1.4, 1.2 };
            // Indexed by the slope's integer value; a value outside 0 to 3 throws
            // IndexOutOfRangeException.
            return mass[(int)slope];
        }

        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            // Clover levels not listed here throw NotSupportedException.
            switch (cloverLevel)
            {
                case CloverLevelsEnum.Verylow:
                    return 0.03;
                case CloverLevelsEnum.Low:
                    return 0.08;
                case CloverLevelsEnum.Medium:
                    return 0.12;
                case CloverLevelsEnum.High:
                    return 0.2;
                case CloverLevelsEnum.Veryhigh:
                    return 0.3;
                default:
                    throw new NotSupportedException("The CloverLevel [" + cloverLevel + "] is not supported ");
            }
        }

        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            return _slopeTransfer[topography];
        }

        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return _animalNutrients[nutrient].Value;
        }

        protected override double GetProductNutrients(NutrientEnum nutrient)
        {
            return GetWoolProduction() * _woolProduct[nutrient].Value;
        }

        public double GetWoolProduction()
        {
            // An entered annual yield takes priority. Otherwise wool is estimated from the
            // metabolic results, and the estimate is zero when total ME intake or RSU is not
            // positive.
            if (_underlyingType.AnnualWoolYield_kg > 0)
                return _underlyingType.AnnualWoolYield_kg;

            double sum = MEIntake.Requirements.Sum();

            if (sum > 0)
            {
                double propOfMEToYoung = MEYoung.Sum() / sum;

                if (RSU > 0)
                {
                    // The clip rate weights the per-breed rates by the product shares set by the
                    // metabolic calculation. For example, ProductMerino = 1 with the others 0
                    // gives 4.46; with a quarter of ME going to young sheep the rate is 4.46 ×
                    // 0.75 + 4.46 × 0.25 × 0.8 = 4.237, which is then multiplied by RSU.
                    double rateOfWoolClip = 4.83 * ProductCorrieDale + 4.46 * ProductMerino +
                                            5.10 * ProductCrossBreed;
                    double woolproductrate = rateOfWoolClip * (1.0 - propOfMEToYoung) + rateOfWoolClip * propOfMEToYoung * 0.8; // 0.8 improvement for weaners

                    return woolproductrate * RSU;
                }
            }
            return 0.0;
        }

        public override void MethaneEnteric()
        {
            SheepGreenHouseGasEmissionFactors greenHouseGasEmissionFactors = (SheepGreenHouseGasEmissionFactors)GreenhouseGasEmissionFactors;

            // Adult intake is total animal intake minus young sheep intake. Each share is
            // multiplied by its own factor and divided by 1000 for every month, and the results
            // are added to whatever the enteric methane total already holds.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                GreenhouseGasEmissions.MethaneEnteric += (AnimalDMIntake[month] - DMIntakeYoungSheep[month] )* GreenhouseGasEmissionFactors.MethaneDMI / 1000.0;
                GreenhouseGasEmissions.MethaneEnteric += DMIntakeYoungSheep[month] * greenHouseGasEmissionFactors.MethaneYoungSheepDMI / 1000.0;
            }
        }
    }
}
