/*
 * Models the replacement stock of a dairy enterprise. It works out the replacements' RSU in one of
 * two ways: from monthly stock reconciliation entries, or as a fixed share of the herd RSU. It
 * also supplies the per-animal constants that the LivestockEnterprise base reads through
 * overrides: nutrient contents, clover proportions, pasture mass, slope transfer and urine
 * leaching factors. The owning DairyEnterpriseType's specification method and replacement grazing
 * option decide which RSU path LoadStockUnits takes. HasAnimals combines the replacement type's
 * own specification method with the owner's grazing option.
 */
using Lorrora;
using System;
using System.Collections.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;
using System.Linq;


namespace TalbeVio.Enterprise.Dairy
{
    internal class DairyReplacementEnterprise : LivestockEnterprise
    {
        public const int NonGrazingMetabolicRequirementsYears = 2;

        /// <summary>
        /// Replacement-specific settings; Id, DCDInhibitorApplied and the stock reconciliation list
        /// are all read from here.
        /// </summary>
        private DairyReplacementEnterpriseType _underlyingType;
        /// <summary>
        /// Parent dairy enterprise; its specification method and peak cow settings choose how
        /// LoadStockUnits derives RSU.
        /// </summary>
        private DairyEnterpriseType _owner;
        private ExcretaTransferFactor _excretaTransfer;
        private YearData _nonGrazingMetabolicRequirements;

        /// <summary>
        /// Per-animal nutrient contents in the order labelled beside each value, shared by every
        /// instance and read by GetAnimalNutrients.
        /// </summary>
        private static CompositeNutrient _animalNutrients =
            CompositeNutrient.Create(new[]
                                          {
                                              3.26       //Nitrogen
                                              , .8       //Phosphorus
                                              , .22      //Potassium
                                              , .39      //Sulphur
                                              , 1.64     //Calcium
                                              , .04      //Magnesium
                                              , .09      //Sodium
                                              , 0.0     //Iron
                                          });

        /// <summary>
        /// Only these four slopes have entries, so GetSlopeTransfer throws KeyNotFoundException for
        /// any other SlopeEnum value.
        /// </summary>
        private static Dictionary<SlopeEnum, double> _slopeTransfer =
                new Dictionary<SlopeEnum, double>
                    {
                        { SlopeEnum.Flat, .05},
                        { SlopeEnum.Rolling, .15},
                        { SlopeEnum.Easyhill, .25},
                        { SlopeEnum.Steephill, .50},
                    };
        #region Readonly & Static Properties
        public override string ToString()
        {
            return "DairyReplacement";
        }
        public override LivestockEnterpriseType UnderlyingType
        {
            get
            {
                return _underlyingType;
            }
        }

        public DairyEnterpriseType Owner
        {
            get
            {
                return _owner;
            }
        }

        public override bool DCDInhibitorApplied
        {
            get { return _underlyingType.DCDInhibitorApplied;}
        }
        public override int Id
        {
            get { return this.UnderlyingType.ID; }
        }
        public override double PotassiumLossFactorFromUrine
        {
            get { return 0.85; }
        }
        /// <summary>
        /// Created on the first read and the same instance returned afterwards, so changes made
        /// through the property persist.
        /// </summary>
        public override ExcretaTransferFactor ExcretaTransfer
        {
            get
            {
                if (_excretaTransfer == null)
                {
                    _excretaTransfer = new ExcretaTransferFactor();
                }
                return _excretaTransfer;
            }
        }

        #endregion

        public double LiveWeightDistanceOut { get; set; }
        public double LiveWeightDistanceReturn { get; set; }
        public override double RSUPerAnimal
        {
            get
            {
                return 4.0;
            }
        }

        public YearData NonGrazingMetabolicRequirements
        {
            get { return _nonGrazingMetabolicRequirements; }
            set { _nonGrazingMetabolicRequirements = value; }
        }
        
        /// <summary>
        /// Returns false only when the replacements are not entered by monthly stock reconciliation
        /// and the owner grazes them off farm from weaning; every other combination reports
        /// animals.
        /// </summary>
        public override bool HasAnimals()
        {
            if (UnderlyingType.SpecificationMethod != SpecificationMethodEnum.MonthlyStockRec)
            {
                if (Owner.PeakCowNumbers.ReplacementGrazingOption == DairyReplacementGrazingEnum.OffFarmFromWeaning)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Both shorter constructors chain down to the three-argument one, supplying fresh default
        /// type, owner and emission factor objects.
        /// </summary>
        public DairyReplacementEnterprise() 
            : this(new GreenHouseGasEmissionFactorsType())
        {
        }

        public DairyReplacementEnterprise(GreenHouseGasEmissionFactorsType emissionFactors)
            : this(new DairyReplacementEnterpriseType(), new DairyEnterpriseType(), emissionFactors)
        {
        }
        public DairyReplacementEnterprise(DairyReplacementEnterpriseType enterpriseType, DairyEnterpriseType owner, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = enterpriseType;
            _owner = owner;
            GreenhouseGasEmissionFactors = new DairyReplacementGreenHouseGasEmissionFactors(emissionFactors);
        }

        public override void ClearAnyMetabolicCalculatedValues()
        {
            //Clear any calculated fields
            LiveWeightDistanceOut = 0;
            LiveWeightDistanceReturn = 0;

            // Runs after the local distances are zeroed, so the base clears its own calculated
            // values as well.
            base.ClearAnyMetabolicCalculatedValues();
        }

        /// <summary>
        /// With monthly stock reconciliation and at least one entry, RSU comes from the entries and
        /// must end up positive or an exception is thrown. Monthly stock reconciliation with an
        /// empty list matches neither branch, so RSU is left as it was. Under peak cow numbers, RSU
        /// is a share of herdRSU: with herdRSU 1000, off farm from nine months gives 40 and on farm
        /// permanently gives 170. Off farm from weaning, or any other grazing option, leaves RSU
        /// unchanged.
        /// </summary>
        public override void LoadStockUnits(double herdRSU)
        {
            if (_owner.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec
                && _underlyingType.ListOfMonthlyStockRecs.Any())
            {
                LoadStockUnitsFromStockRec();
                if (RSU <= 0)
                {
                    throw new NotImplementedException("Dairy replacements should always exist if they were entered via monthly stock reconciliation");
                }
            }
            else if (_owner.SpecificationMethod == SpecificationMethodEnum.DairyPeakCowNumbers)
            {
                switch (_owner.PeakCowNumbers.ReplacementGrazingOption)
                {
                    case DairyReplacementGrazingEnum.OffFarmFromWeaning:
                        return;
                    case DairyReplacementGrazingEnum.OffFarmFromNineMonths:
                        RSU = herdRSU*.04;
                        break;
                    case DairyReplacementGrazingEnum.OnFarmPermanently:   
                        RSU = herdRSU*.17;
                        break;
                }
            }
        }

        public override MetabolicRequirements CreateMetabolicRequirements(Farm.FarmManagement farmManager)
        {
            return null;
        }

        public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
        {
            switch (cloverLevel)
            {
                case CloverLevelsEnum.Verylow:
                    return 0.05;
                case CloverLevelsEnum.Low:
                    return 0.1;
                case CloverLevelsEnum.Medium:
                    return 0.17;
                case CloverLevelsEnum.High:
                    return 0.25;
                case CloverLevelsEnum.Veryhigh:
                    return 0.35;
                default:
                    throw new System.NotSupportedException("The CloverLevel [" + cloverLevel.ToString() + "] is not supported ");
            }
        }

        public override double GetPastureMass(SlopeEnum slope)
        {
            // Indexed by the slope's underlying integer, so only values 0 to 3 are valid; any
            // other value throws IndexOutOfRangeException.
            double[] mass = new double[] { 2.2, 2.0, 1.9, 1.8 };
            return mass[(int)slope];
        }

        public override double CalculateUrineLeachLoss(double leachLoss)
        {
            return leachLoss * 2.0;
        }

        public override double GetSlopeTransfer(SlopeEnum topography)
        {
            return _slopeTransfer[topography];
        }

        public override double GetUrineLeachingFactorProportion()
        {
            return 1.0;
        }

        /// <summary>
        /// Averages head counts over every class-month with a positive number, then multiplies by
        /// the class count and RSUPerAnimal. Example: class A has 10 and 20 in two months and class
        /// B has 30 in one month, giving a total of 60 over 3 months, an average of 20, times 2
        /// classes = 40, times 4.0 = 160 RSU. Months with zero or negative numbers are ignored in
        /// both the total and the count.
        /// </summary>
        private void LoadStockUnitsFromStockRec()
        {
            int numberOfMonthsWithData = 0;
            int totalNumber = 0;
            int numberOfClasses = 0;

            foreach (var stockClass in _underlyingType.ListOfMonthlyStockRecs)
            {
                numberOfClasses++;
                foreach (var month in stockClass.ListOfMonthNumbers)
                {
                    if (month.Number > 0)
                    {
                        totalNumber += month.Number;
                        numberOfMonthsWithData++;
                    }
                }
            }

            // If no month has stock RSU is set to zero,
            // which the RSU <= 0 check in LoadStockUnits rejects.
            RSU = numberOfMonthsWithData == 0 ? 0 : (((double)totalNumber / (double)numberOfMonthsWithData) * numberOfClasses) * RSUPerAnimal;
        }

        protected override double GetAnimalNutrients(NutrientEnum nutrient)
        {
            return _animalNutrients[nutrient].Value;
        }
    }
}
