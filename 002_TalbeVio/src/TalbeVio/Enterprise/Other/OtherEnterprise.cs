/*
 * Models a livestock enterprise made of goats, camelids, horses and user-defined stock, wrapping
 * an OtherStockEnterpriseType schema object and a set of greenhouse gas emission factors. Stock
 * units are counted as head number times per-head RSU: LoadStockUnits sums all four lists into
 * RSU, while the Get...StockUnits methods total one group from whatever schema object is passed
 * in. Fixed tables supply the monthly distribution for metabolic requirements, pasture mass,
 * clover proportion, slope transfer and animal nutrient content. Enteric methane is built from
 * four dry matter intake properties, which ResetDryMatterIntake zeroes, so a group whose intake
 * has not been set adds nothing.
 */
using System.Collections.Generic;
using TalbeVio.Schema;


namespace TalbeVio.Enterprise.Other
{
	class OtherEnterprise : LivestockEnterprise
	{
        public override int Id
		{
			// Read through UnderlyingType each time, so it follows the wrapped schema object
			// rather than a stored copy.
			get { return this.UnderlyingType.ID; }
		}
        OtherStockEnterpriseType _underlyingType;
        public override TalbeVio.Schema.LivestockEnterpriseType UnderlyingType
        {
            get { return _underlyingType; }

        }

        public override bool DCDInhibitorApplied
        {
            get
            {
                return _underlyingType.DCDInhibitorApplied;
            }
        }
		/// <summary>
		/// Twelve monthly fractions passed to the metabolic requirement model in
		/// CreateMetabolicRequirements.
		/// </summary>
		private static Generic.Calendar.MonthDataDouble _otherDistribution = new Generic.Calendar.MonthDataDouble(
			0.082543869, 0.091709693, 0.092105515, 0.086270707, 0.074617302, 0.083115836, 0.062899683, 0.090541699,
			0.097717512, 0.085458972, 0.075690136, 0.077329075);
		/// <summary>
		/// Looked up by GetSlopeTransfer; a slope value without an entry here makes the dictionary
		/// indexer throw KeyNotFoundException.
		/// </summary>
		private static Dictionary<SlopeEnum, double> _slopeTransfer = new Dictionary<SlopeEnum, double>()
		{
            { SlopeEnum.Flat, 0.05 },
            { SlopeEnum.Easyhill, 0.15 },
            { SlopeEnum.Rolling, 0.25 },
            { SlopeEnum.Steephill, 0.5 }

		};
		/// <summary>
		/// Shared, fixed nutrient composition read by GetAnimalNutrients for every instance.
		/// </summary>
		private static TalbeVio.Nutrients.CompositeNutrient _animalNutrients = TalbeVio.Nutrients.CompositeNutrient.Create(3.4, 0.7, 0.23, 0.40, 1.44, 0.04, 0.1, 0.0);

        public override double PotassiumLossFactorFromUrine
        {
            get { return 0.75; }
        }

		public double DMIntakeGoats { get; set; }
		/// <summary>
		/// DMIntake is another name for DMIntakeGoats: setting it overwrites the goat intake only.
		/// </summary>
		public double DMIntake
		{
			get { return DMIntakeGoats; }
			set { DMIntakeGoats = value; }
		}
		public double DMIntakeCamelids { get; set; }
		public double DMIntakeHorses { get; set; }
		public double DMIntakeOther { get; set; }
		public override double RSUPerAnimal
		{
			get { return 1.4;  }
		}

		/// <summary>
		/// Chains to the full constructor with new, empty schema and emission factor objects.
		/// </summary>
		public OtherEnterprise() : this(new OtherStockEnterpriseType(), new GreenHouseGasEmissionFactorsType())
		{
		}

        public OtherEnterprise(OtherStockEnterpriseType enterprise)
            : this(enterprise, new GreenHouseGasEmissionFactorsType())
        { }
        public OtherEnterprise(OtherStockEnterpriseType typeOfEnterprise, GreenHouseGasEmissionFactorsType emissionFactors)
        {
            _underlyingType = typeOfEnterprise;
            // The factors are wrapped as OtherGreenHouseGasEmissionFactors because MethaneEnteric
            // casts GreenhouseGasEmissionFactors back to that type.
            GreenhouseGasEmissionFactors = new OtherGreenHouseGasEmissionFactors(emissionFactors);
        }

        public override MetabolicRequirements CreateMetabolicRequirements(TalbeVio.Farm.FarmManagement farmManager)
        {
            return new OtherMetabolicRequirementBasicRSU(farmManager, this, _otherDistribution);

        }

        /// <summary>
        /// Adds Number times RSU over all four stock lists and stores the total in RSU; for example
        /// 10 goats at 0.8 plus 2 horses at 6 give 8 + 12 = 20.
        /// </summary>
        public override void LoadStockUnits(double rsu)
        {
            double totalStockUnits = 0.0;
            foreach (var inputItem in _underlyingType.ListOfGoats)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            foreach (var inputItem in _underlyingType.ListOfCamelids)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            foreach (var inputItem in _underlyingType.ListOfHorses)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            foreach (var inputItem in _underlyingType.ListOfUserDefinedStock)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            this.RSU = totalStockUnits;
        }
        public double GetGoatStockUnits(TalbeVio.Schema.LivestockEnterpriseType source)
        {
            // The as cast yields null for a source that is not OtherStockEnterpriseType, and the
            // loop below then throws NullReferenceException; the same holds in the three methods
            // that follow.
            var otherStock = source as OtherStockEnterpriseType;
            double totalStockUnits = 0.0;
            foreach (var inputItem in otherStock.ListOfGoats)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            return totalStockUnits;
        }
        public double GetCamelidStockUnits(TalbeVio.Schema.LivestockEnterpriseType source)
        {

            var otherStock = source as OtherStockEnterpriseType;
            double totalStockUnits = 0.0;
            foreach (var inputItem in otherStock.ListOfCamelids)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            return totalStockUnits;
        }
        public double GetHorsesStockUnits(TalbeVio.Schema.LivestockEnterpriseType source)
        {

            var otherStock = source as OtherStockEnterpriseType;
            double totalStockUnits = 0.0;
            foreach (var inputItem in otherStock.ListOfHorses)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            return totalStockUnits;
        }
        public double GetOtherStockUnits(TalbeVio.Schema.LivestockEnterpriseType source)
        {

            var otherStock = source as OtherStockEnterpriseType;
            double totalStockUnits = 0.0;
            foreach (var inputItem in otherStock.ListOfUserDefinedStock)
            {
                totalStockUnits += inputItem.Number * inputItem.RSU;
            }
            return totalStockUnits;
        }

		public override double GetPastureMass(SlopeEnum slope)
		{

            // Indexed by the enum's integer value: 0 gives 1.8 and 3 gives 1.2, and any value
            // outside 0 to 3 throws IndexOutOfRangeException.
            double[] _pastureMass = new double[] { 1.8, 1.5, 1.4, 1.2 };
            return _pastureMass[(int)slope];

		}
		public override double GetCloverProportion(CloverLevelsEnum cloverLevel)
		{
			
            // Proportions rise with the level from 0.03 to 0.3; an enum value not listed throws
            // NotSupportedException.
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
					throw new System.NotSupportedException("The CloverLevel [" + cloverLevel + "] is not supported ");
			}
		}

		public override double GetSlopeTransfer(SlopeEnum topography)
		{
			return _slopeTransfer[topography];
		}

        public override void ReCalculateRSU()
        {
        }

		public override void MethaneEnteric()
		{
			// Direct cast, so it throws InvalidCastException if GreenhouseGasEmissionFactors was
			// replaced with another type after construction.
			var gha = (OtherGreenHouseGasEmissionFactors)GreenhouseGasEmissionFactors;
			
				// Each term is divided by 1000 on its own. Goats, camelids, horses and user-defined
				// stock each use their stored dry matter intake.
				GreenhouseGasEmissions.MethaneEnteric =
                    DMIntakeGoats* gha.MethaneDMIGoats / 1000 +
                    DMIntakeCamelids * gha.MethaneDMICamels / 1000 +
                    DMIntakeHorses * gha.MethaneDMIHorses / 1000 +
                    DMIntakeOther * gha.MethaneDMIUserDefined /1000;
		}

		public override void ResetDryMatterIntake()
		{
			// With all four intakes zeroed, MethaneEnteric gives 0 until new intakes are set.
			this.DMIntakeGoats = 0.0;
			this.DMIntakeCamelids = 0.0;
			this.DMIntakeHorses = 0.0;
			this.DMIntakeOther = 0.0;
		}

        protected override double GetAnimalNutrients(TalbeVio.Schema.NutrientEnum nutrient)
        {
            // Looks up the nutrient in the shared composite and returns its Value.
            return _animalNutrients[nutrient].Value;
        }
    }
}
