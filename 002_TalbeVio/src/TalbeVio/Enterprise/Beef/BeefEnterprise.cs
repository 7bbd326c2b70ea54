using System;
using System.Collections.Generic;
using System.Linq;

using TalbeVio.Schema;
using TalbeVio;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Nutrients;

namespace TalbeVio.Enterprise.Beef
{
    /// <summary>
    /// Beef Enterprise object , that is beef enterprise allows creation of metabolic requirement and provides lots of 
    /// utility functions
    /// </summary>
    internal partial class BeefEnterprise : LivestockEnterprise
    {
        private BeefEnterpriseType _underlyingType;

        /// <summary>
        /// The underlying type of the beef enterprise
        /// </summary>
        public override LivestockEnterpriseType UnderlyingType { get { return _underlyingType; } }


        public override bool DCDInhibitorApplied
        {
            get
            {
                return _underlyingType.DCDInhibitorApplied;
            }
        }


        public override double PotassiumLossFactorFromUrine
        {
            get 
            {
                // PercentageOfMale is 0 to 100, so it is divided by 100 for the blend below.
                double urinePotassiumProportion = PercentageOfMale;
                const double MALE_POTASSIUM_LOSS_RATE = 0.85;
                const double FEMALE_POTASSIUM_LOSS_RATE = 0.75;
                // Blends the two rates by sex share; note the 0.85 term is weighted by the
                // non-male share, so at 40 percent male it gives 0.85*0.6 + 0.75*0.4 = 0.81.
                return MALE_POTASSIUM_LOSS_RATE * (1 - urinePotassiumProportion / 100) + FEMALE_POTASSIUM_LOSS_RATE * urinePotassiumProportion / 100; 
            }
        }

        /// <summary>
        /// The underlying id of the enterprise
        /// </summary>
        public override int Id
        {
            get { return _underlyingType.ID; }
        }

        /// <summary>
        /// Monthly weights used only by the RSU-based requirements path.
        /// </summary>
        private static MonthDataDouble _beefDistribution = new MonthDataDouble(new double[] { 0.098678666, 0.097303304, 0.087617663, 0.07981017, 0.074020299, 0.073672426, 0.04598804, 0.044432888, 0.094480725, 0.100495464, 0.100050225, 0.10345013 });

        /// <summary>
        /// Indexed by slope; a slope with no entry throws KeyNotFoundException in GetSlopeTransfer.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>() { { SlopeEnum.Flat, 0.05 }, { SlopeEnum.Rolling, 0.15 }, { SlopeEnum.Easyhill, 0.24 }, { SlopeEnum.Steephill, 0.48 } };

        private static CompositeNutrient _animalNutrients = CompositeNutrient.Create(3.26,0.8,0.22,0.39,1.64,0.04,0.09,0);

        /// <summary>
        /// Default beef RSU per animal
        /// </summary>
        public override double RSUPerAnimal
        {
            get { return 5; }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeefEnterprise"/> class.
        /// </summary>
        public BeefEnterprise() :
            this(new BeefEnterpriseType())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BeefEnterprise"/> class.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        public BeefEnterprise(BeefEnterpriseType enterprise) :
            this(enterprise, new GreenHouseGasEmissionFactorsType())
        {
        }

        public BeefEnterprise(BeefEnterpriseType typeOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeOfEnterprise;

            // Seeded from input here, then overwritten from ME-weighted sex shares once the
            // reconciliation calculation runs.
            this.PercentageOfMale = _underlyingType.MalePercentage;

            GreenhouseGasEmissionFactors = new BeefGreenHouseGasEmissionFactors(emissionFactors);
        }



        /// <summary>
        /// Creates the metabolic requirements.
        /// </summary>
        /// <param name="farmManager">The farm manager.</param>
        /// <returns></returns>
        public override MetabolicRequirements CreateMetabolicRequirements(FarmManagement farmManager)
        {
            // The Basic method is routed to the reconciliation calculator, and every other method
            // goes to the RSU-distribution calculator.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec)
            {
                return new BeefMetabolicRequirementsReconciliation(farmManager, this);
            }
            return new BeefMetabolicRequirementsBasicRSU(farmManager, this, _beefDistribution);
        }

        /// <summary>
        /// Calculates the urine leach loss.
        /// </summary>
        /// <param name="leachLoss">The leach loss.</param>
        /// <returns></returns>
        public override double CalculateUrineLeachLoss(double leachLoss)
        {
            // The loss rises with the non-male share, e.g. 40 percent male gives leachLoss * 1.6
            // and all male leaves it unchanged.
            return leachLoss * (1 + 1 * (1 - this.PercentageOfMale / 100)); 
        }


        /// <summary>
        /// Loads the animal-equivalent of specified stock units .
        /// </summary>
        /// <param name="rsu">The rsu.</param>
        public override void LoadStockUnits(double rsu)
        {          
            // Under the Basic method the RSU comes from the stock records and the rsu argument is
            // ignored.
            if (_underlyingType.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec) 
            {
                LoadStockUnitsFromStockRec();
            }
            else
            {
                RSU = rsu;
            }
        }

        private void LoadStockUnitsFromStockRec()
        {
            double total = 0;
            int number = 0;
            foreach (BeefMonthlyStockClassType stockInMonthType in _underlyingType.ListOfMonthlyStockRecs)
            { 
                foreach (MonthNumbersType mnt in stockInMonthType.ListOfMonthNumbers)
                {
                    // Only months with positive numbers count, so empty months do not lower the
                    // average.
                    if (mnt.Number > 0)
                    {
                        total += mnt.Number;
                        number++;
                    }
                }
            }

            // Mean positive monthly count per class times the number of classes, e.g. counts 10
            // and 30 over 2 classes give 20 * 2 = 40 animals, or 200 RSU. With no positive month,
            // number is zero and the result is zero.
            total = number > 0 ? (total / number) * _underlyingType.ListOfMonthlyStockRecs.Count() : 0;
            RSU = total * RSUPerAnimal;
        }


        /// <summary>
        /// Gets the pasture mass.
        /// </summary>
        /// <param name="slope">The slope.</param>
        /// <returns></returns>
        public override double GetPastureMass(SlopeEnum slope)
        {
            // Indexed by the slope enum's integer value, so this order must match the enum; a
            // value of 4 or more throws IndexOutOfRangeException.
            double[] pastureMasses = { 2.2, 2.0, 1.9, 1.8 };

            return pastureMasses[(int)slope];
        }

        /// <summary>
        /// Gets the clover proportion.
        /// </summary>
        /// <param name="cloverLevel">The clover level.</param>
        /// <returns></returns>
        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            switch (cloverLevel)
            {
                case (CloverLevelsEnum.Verylow):
                    return 0.04;
                case (CloverLevelsEnum.Low):
                    return 0.09;
                case (CloverLevelsEnum.Medium):
                    return 0.145;
                case (CloverLevelsEnum.High):
                    return 0.225;
                case (CloverLevelsEnum.Veryhigh):
                    return 0.325;
            }
            // Any clover level not listed above is rejected instead of defaulting.
            throw new NotSupportedException("The CloverLevel [" + cloverLevel.ToString() + "] is not supported "); 
        }

        /// <summary>
        /// Gets the slope transfer.
        /// </summary>
        /// <param name="topography">The topography.</param>
        /// <returns></returns>
        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            return _slopeTransfer[topography];
        }

        /// <summary>
        /// Gets the urine leaching factor proportion.
        /// </summary>
        /// <returns></returns>
        public override double GetUrineLeachingFactorProportion()
        {
            // Male share weighted at 0.675 and the rest at 0.8, e.g. 50 percent male gives 0.7375.
            return 0.675 * this.PercentageOfMale / 100 + 0.8 * (1 - this.PercentageOfMale / 100);
        }

        /// <summary>
        /// Gets the animal nutrient content for a nutrient.
        /// </summary>
        /// <param name="nutrient"></param>
        /// <returns></returns>
        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return _animalNutrients[nutrient].Value;
        }
    }
}
