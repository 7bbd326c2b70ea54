/*
 * Models the nutrient, water and greenhouse-gas budget of a fruit-crop block, built from block
 * input data, a produce definition and a management rule. PreCalculate sets up soil water, zeroes
 * the water totals, applies fertiliser and rain nutrients and prepares one-year charts. Calculate
 * then runs a fixed sequence of steps against a lazily created FruitNutrientBudget, and these
 * steps share the private fields set by earlier steps. When the block has a pasture understorey,
 * CalculateDryMatterFromSupplementsProduced and PrepareFruitBlock fill the pasture yield, growth
 * rate and monthly proportions that are read later. Those values feed the monthly soil mineral
 * nitrogen simulation and a companion understorey pastoral block, whose results are blended with
 * the crop's by the crop cover fraction. Frost-protection irrigation adds to the diesel defaults
 * and to the irrigation report.
 */
#region Using Directives
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Enterprise;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Geographic;
using TalbeVio.Enterprise.Deer;
#endregion

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
	/// <summary>
	/// The private fields are filled by the Calculate steps in order and read by later ones. For
	/// example, ApplyImmobilisation uses _prunings_removed from CalculatePruningLoss, and
	/// ApplyNitrogenModel uses _prunings_add, so running a step on its own or out of order reads
	/// stale or zero values.
	/// </summary>
	class FruitBlock : BaseBlock
	{
		/// <summary>
		/// Callback for GetFrostProtectionInformation; returning true stops the month loop,
		/// returning false moves on to the next irrigated month.
		/// </summary>
		public delegate bool DoOnEachFrostProtectionApplication(HorticulturalIrrigationData data);
		/// <summary>
		/// Clover fraction passed to the understorey pasture yield model and to the understorey
		/// nitrogen fixation calculation.
		/// </summary>
		private const double CloverContent = 0.15;

		/// <summary>
		/// Set by CalculateWaterRunOff; while true, GetKCover reports full cover (1) instead of the
		/// crop's monthly cover.
		/// </summary>
		private bool _pastureCovered;
		/// <summary>
		/// Pruning yield from management, set in CalculateYields.
		/// </summary>
		private double _prunings;
		/// <summary>
		/// Part of the prunings taken off the block: 0.8 of _prunings when disposal is Removed,
		/// otherwise 0.
		/// </summary>
		private double _prunings_removed;
		/// <summary>
		/// Nitrogen held in the prunings left on the block; ApplyNitrogenModel releases it month by
		/// month.
		/// </summary>
		private double _prunings_add;
		/// <summary>
		/// Leaf drop from management; used only for P and S immobilisation.
		/// </summary>
		private double _leafDrop;
		/// <summary>
		/// The larger of product + frame + pruning N and yield × produce N uptake; also handed to
		/// the understorey nitrogen model.
		/// </summary>
		private double _annualNitrogenUptake;
		/// <summary>
		/// Annual total of the modelled understorey pasture yield; set to zero when there is no
		/// understorey.
		/// </summary>
		private double _estimatedPastureYield;
		private FruitCropBlockType _block;

		/// <summary>
		/// Created on first access to Budget and kept for the life of the block.
		/// </summary>
		private FruitNutrientBudget _budget;

		#region Ignore

		/// <summary>
		/// Monthly transpiration loss, filled by the base runoff calculation and reused by the
		/// pasture yield model.
		/// </summary>
		private MonthDataDouble _waterTranspirationLoss = new MonthDataDouble();
		/// <summary>
		/// Replaced with a new instance on each CalculateWaterRunOff call and filled through the
		/// ref argument.
		/// </summary>
		private MonthDataDouble _evaporationLoss = new MonthDataDouble();
		/// <summary>
		/// Filled only for base-year months in ApplyNitrogenModel and passed to the understorey
		/// urine calculation.
		/// </summary>
		private MonthDataDouble _addedNitrogen = new MonthDataDouble();
		#endregion

		#region Properties

		/// <summary>
		/// The understorey pasture is always modelled as lucerne when pasture yield is calculated.
		/// </summary>
		public override PastureTypeEnum TypeOfPastureApplied
		{
			get { return PastureTypeEnum.Lucerne; }
		}

		public override BlockTypeEnum TypeOfBlock
		{
			get { return BlockTypeEnum.FruitCrop; }
		}

		/// <summary>
		/// Fruit blocks are flat by definition
		/// </summary>
		public override SlopeEnum Topography
		{
			get { return SlopeEnum.Flat; }
		}

		/// <summary>
		/// Falls back to the standalone generalised animal type when the input leaves the source
		/// unspecified.
		/// </summary>
		public AnimalSourceEnum HortAnimalsSource
		{
			get
			{
				if (!_block.HortAnimalSourceSpecified)
				{
					return AnimalSourceEnum.Standalonegeneralisedanimaltype;
				}
				else
				{
					return _block.HortAnimalSource;
				}
			}
		}

		/// <summary>
		/// Reads as false when the input does not specify banding.
		/// </summary>
		public bool BandedNfert
		{
			get
			{
				if (!_block.BandedNfertSpecified)
				{
					return false;
				}
				else
				{
					return _block.BandedNfert;
				}
			}
		}

		/// <summary>
		/// Produce definition that supplies nutrient percentages, crop cover by month and age, N
		/// uptake profile and typical yield.
		/// </summary>
		public Produce HorticulturalSystem { get; private set; }

		public sealed override BlockType Block { get { return _block; } }

		/// <summary>
		/// True only when animals are enabled, they are integrated with pastoral blocks and at
		/// least one enterprise exists.
		/// </summary>
		public override bool HasAnimalsEatingPasture
		{
			get
			{
                return _block.HortAnimals
					&& _block.HortAnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks
					&& EnterpriseManager.Any();
			}
		}

		public override BlockNutrientBudget Budget
		{
			get { return _budget ?? (_budget = new FruitNutrientBudget(this)); }
		}

		/// <summary>
		/// Gets the fruit management information
		/// </summary>
		public ProduceManagement Management { get; private set; }

		/// <summary>
		/// Fraction of understorey pasture growth left after canopy shading, weighted by monthly
		/// yield and floored at 0.1. It stays at 0 when there is no understorey or the estimated
		/// yield is zero.
		/// </summary>
		public double PastureGrowthRate { get; private set; }

		/// <summary>
		/// Embodied CO2 of chemical sprays, scaled by block area through the produce definition.
		/// </summary>
		public double BlockChemicalSprayCO2
		{
			get { return HorticulturalSystem.GetEmobiedChemicalSpray(Area); }
		}
		#endregion

		/// <summary>
		/// Soil is built only when the input carries soil data. Climate uses the farm region, the
		/// distance from coast and the flat topography. A null management rule throws only after
		/// the base, soil and climate set-up has already run.
		/// </summary>
		public FruitBlock(FruitCropBlockType block, Produce produce, FruitCropManagementRuleType management, FarmManagement analysis)
			: base(analysis)
		{
			HorticulturalSystem = produce;
			_block = block;

			Area = _block.Area_ha;

			if (_block.Soil != null)
			{
				Soil = new SoilData(_block.Soil);
			}

			Region = analysis.Region;
			Climate = new ClimateData(_block.Climate, analysis.Region, DistanceFromCoast, Topography);

			if (management == null)
			{
				throw new NotImplementedException("This Fruit block [" + ID + "] does not have a management option associated with it!");
			}

			Management = new ProduceManagement(produce, management);
		}

		#region Main calculation

		/// <summary>
		/// prepare pre farm calculations
		/// we start the block loss calculations (runoff and drainage) for farm calculations
		/// </summary>
		public override void PreCalculate()
		{
			// Soil water capacity comes first, because the volatilisation, leaching and runoff
			// steps read _soilWater values.
			CalculateSoilWaterCapacity();
			// Zeroes TotalDrainage and TotalIrrigation; the real totals are later copied in from
			// the understorey pastoral block.
			ApplyWaterBalance();
			ApplyFertiliser();
			CalculateRainNutrients(Budget.RainNutrients);
			// One year of chart series; the override also renames the legend of series index 3.
			SetUpLineCharts(1);
		}

		/// <summary>
		/// Actual calculation of nutrients flow for a block
		/// must be called after the block water balance is done
		/// </summary>
		public override void Calculate()
		{
			// Uses the crop's monthly cover rather than full pasture cover.
			WaterRunOff = CalculateWaterRunOff(false);

			// has to be done after the total irrigation has been finalised
			Budget.TotalAET = Climate.MeanAnnualRainFall + Budget.TotalIrrigation - Budget.TotalDrainage - WaterRunOff;

			// Yield, prunings and leaf drop must exist before product out, pruning loss,
			// immobilisation and the nitrogen model use them.
			CalculateYields();
			// Monthly fertiliser N volatilisation is read by the nitrogen model and by the
			// understorey fixation calculation.
			ApplyFertiliserVolatisation();

			ApplySlowReleaseIn();
			ApplySprayUsed();
			ApplyIrrigationIn();
			ApplyProductOut();

			ApplyEffluentIn();
			// Must run before ApplyImmobilisation and ApplyNitrogenModel, which read
			// _prunings_removed and _prunings_add.
			CalculatePruningLoss();
			CalculateNutrientsGain();

			ApplyPastureNutrientTransfer();
			// Reads ProductOut, FrameNutrientGain, PruningLoss and SprayUsed, so it must follow
			// the steps that set them. It adds to Immobilisation, LeachOut and NitrogenFixation.
			ApplyNitrogenModel();
			CalculateMineralisation();
			// Adds to the N immobilisation left by the nitrogen model and uses the fixation it
			// accumulated, so the two must stay in this order.
			ApplyImmobilisation();
			ApplyLeachOut(false, false);
			ApplyNutrientRunOff();

			// Runs the understorey pastoral block, which overwrites the water totals, runoff
			// values and monthly irrigation (kp) and supplies the N2O factors used below.
			var greenhouseFactors = CalculateUnderStoreyAndGetEmissionFactors();
			// Blends crop and understorey values by crop cover; this has to happen before the
			// balance is worked out.
			PrepareBudgetForBalancing();

			ApplyBalanceOfNutrients();

			// Adds the budget report to the block, and AddCommentsReport then reads that report
			// back with Single.
			FinaliseBudget();
			ApplyGreenhouseGasEnergy(greenhouseFactors);
			AddCommentsReport();
			AddOtherValuesReport();
			AddLineChartReports();
		}

		public override ParametersSectionItemReportType CreateParameterReport()
		{
			return new FruitParameterReport(this).CreateReport(string.Empty);
		}

		/// <summary>
		/// Does nothing without an understorey. Otherwise it runs runoff under full pasture cover,
		/// builds a monthly N supply, models the pasture yield and derives PastureGrowthRate and
		/// the monthly pasture proportions.
		/// </summary>
		public void CalculateDryMatterFromSupplementsProduced()
		{
			if (Management.UnderStorey != UnderStoreyEnum.None)
			{
				WaterRunOff = CalculateWaterRunOff(true);

				MonthDataDouble organicN = new MonthDataDouble();
				MonthDataDouble nitrogenBudget = new MonthDataDouble();

				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					organicN[month] = _waterTranspirationLoss[month] + _evaporationLoss[month];
					// Monthly N supply: fertiliser N recorded for this month, plus base-year other
					// inorganic N, plus irrigation N from the month's irrigation depth (kp) and
					// the N concentration.
					nitrogenBudget[month] = FertiliserManager.AnalysisOfNitrogen.Sum(p => p.Key == month ? p.Value.Sum() : 0)
						+ _otherInOrganicN.Base[month] + IrrigationManagement.GetConcentration(kp[month], IrrigationManager.NutrientConcentrations[NutrientEnum.N].Value);
				}

				MonthDataDouble pastureYield = CalculatePastureYield(TypeOfPastureApplied, _waterTranspirationLoss, kq, nitrogenBudget, CloverContent);
				GetUrineUptakeFactors(Climate.MonthlyTemperature);

				_estimatedPastureYield = pastureYield.Sum();
				// Monthly shares of the annual pasture yield, read later by the nitrogen model and
				// the understorey growth calculation.
				_pastureProportionPerMonth = pastureYield.GetAsProportion();
				double cropCoverAtAge = GetCropCoverAtAge();

				PastureGrowthRate = 0;
				if (_estimatedPastureYield > 0)
				{
					foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
					{
						// Under the canopy, pasture is reduced by (1 − KCover); the uncovered area
						// keeps full growth. Example for a 1000 yield month with cover 0.6 and
						// KCover 0.5: 1000×0.5×0.6 + 1000×0.4 = 700, so if every month is alike
						// the rate is 0.7.
						PastureGrowthRate += pastureYield[month] * (1 - HorticulturalSystem.GetKCover(month)) * cropCoverAtAge + pastureYield[month] * (1 - cropCoverAtAge);
					}

					PastureGrowthRate /= _estimatedPastureYield;

					if (PastureGrowthRate < 0.1)
					{
						PastureGrowthRate = 0.1;
					}
				}

				// Must follow the growth rate and proportions, which the grazing set-up can depend
				// on.
				SetPastureGrazingProportions();
			}
		}

		/// <summary>
		/// Without an understorey it zeroes the pasture values so later steps add nothing.
		/// Otherwise the pasture N concentration comes from runoff under full cover, irrigation and
		/// effluent. That effluent is the distributed liquid when effluentDistributed is true, or a
		/// default liquid effluent when it is not.
		/// </summary>
		public void PrepareFruitBlock(bool effluentDistributed)
		{
			if (Management.UnderStorey == UnderStoreyEnum.None)
			{
				_estimatedPastureYield = 0;
				PastureGrowthRate = 0;
				_pastureProportionPerMonth = new MonthDataDouble();
			}
			else
			{
				WaterRunOff = CalculateWaterRunOff(true);
				ApplyIrrigationIn();

				CompositeNutrient effluentLiquid = new CompositeNutrient();

				if (IsEffluentApplied())
				{
					if (effluentDistributed)
					{
						ApplyEffluentIn();
						effluentLiquid = Budget.EffluentLiquid;
					}
					else
					{
						effluentLiquid = EffluentSystem.CreateDefaultLiquidEffluent();
					}
				}

				PastureNutrientConcentration = CalculatePastureNutrientConcentration(effluentLiquid);
			}
		}

		/// <summary>
		/// Explicit monthly grazing records for the enterprise take precedence. Only when there are
		/// none does the decision fall back to pastoral-block presence and canopy cover.
		/// </summary>
		public override bool IsGrazingOnMonth(int enterpriseId, MonthEnum month)
		{
			var records = _block.ListOfMonthsAnimalsGraze.Where(p => p.EnterpriseID == enterpriseId).ToList();

			if (records.IsEmpty())
			{
				bool isGrazingOnPastoral = EnterpriseManager.IsEnterpriseOnBlock(enterpriseId);

				// An enterprise that is not on this block's enterprise list never grazes here.
				if (!isGrazingOnPastoral)
				{
					return false;
				}

				// Checks whether the enterprise appears on any pastoral block of the farm, not on
				// this block.
				bool isGrazingThisBlock = FarmManager.AnimalsOnBlock.Any(p => p.Enterprise.Id == enterpriseId && p.Block.TypeOfBlock == BlockTypeEnum.Pastoral);
				return CanGrazeThisBlock(isGrazingThisBlock, month);
			}

			return records.Any(p => p.Month == month);
		}

		/// <summary>
		/// Returns true when the animals are not on pastoral blocks. Otherwise a month is grazeable
		/// when the pasture fraction 1 − c + c×(1 − K) exceeds 0.6. If no month of the year passes,
		/// every month is allowed. Example: c = 0.8, K = 0.7 gives 0.2 + 0.24 = 0.44, so the month
		/// is refused if another month passes.
		/// </summary>
		private bool CanGrazeThisBlock(bool isGrazingOnPastoral, MonthEnum month)
		{
			if (!isGrazingOnPastoral)
			{
				return true;
			}

			double cropCover = GetCropCoverAtAge();
			Func<MonthEnum, bool> calculateINPasture = delegate(MonthEnum grazedMonth) { return 1 - cropCover + cropCover * (1 - HorticulturalSystem.GetKCover(grazedMonth)) > 0.6; };
			if (calculateINPasture(month))
			{
				return true;
			}
			else
			{
				bool hasSeen = true;
				foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
				{
					if (calculateINPasture(item))
					{
						hasSeen = false;
						break;
					}
				}

				return hasSeen;
			}
		}

		#endregion

		#region Overridden Methods

		public override IrrigationManagement CreateIrrigationManagement()
		{
			return CreateIrrigationManagement(_block.IrrNutConcs);
		}

		/// <summary>
		/// Replaces IrrigationManager and loads frost schedules only from horticultural irrigation
		/// rules whose BlockID matches this block.
		/// </summary>
		protected override IrrigationManagement CreateIrrigationManagement(IrrNutConcsType concentration)
		{
			IrrigationManager = new IrrigationManagement(concentration);

			IEnumerable<ManagementRuleType> managementRule = FarmManager.Policies.ListOfOtherManagementRules.Where(p => p is HortBlockIrrigationManagementRuleType);

			foreach (HortBlockIrrigationManagementRuleType hortIrrigationBlockRule in managementRule)
			{
				if (hortIrrigationBlockRule.BlockID == ID) //only those that are this blocks
				{
					foreach (HortBlockIrrigationMonthType frostSchedule in hortIrrigationBlockRule.ListOfBlockIrrigationMonths.OfType<HortBlockIrrigationMonthType>())
					{
						// A schedule with more frost days than the month has stops the run with a
						// validation exception.
						if (frostSchedule.NumberOfDaysOfFrost > CalendarHelper.DaysInMonth(frostSchedule.Month))
						{
							throw new TalbeVioValidationException(string.Empty, " The number of frost days in " + frostSchedule.Month + " cannot be larger than " + CalendarHelper.DaysInMonth(frostSchedule.Month));
						}

						IrrigationManager.AddIrrigation(frostSchedule.Month, new HorticulturalIrrigationData(frostSchedule));
					}
				}
			}

			return IrrigationManager;
		}

		/// <summary>
		/// Gets the current profile drainage class after projected soil changes.
		/// For fruit blocks, if the Soil Profile Drainage Class is very poorly or poor, the drainage class used
		/// in the model should be imperfectly drained.
		/// </summary>
		public override DrainageClassEnum GetCurrentProfileDrainageClass()
		{
			DrainageClassEnum drainage = base.GetCurrentProfileDrainageClass();

			// Relies on the enum's numeric order, so any class ordered after Imperfect is capped
			// to Imperfect.
			if (drainage > DrainageClassEnum.Imperfect)
			{
				return DrainageClassEnum.Imperfect;
			}

			return drainage;
		}

		public override CompositeNutrient GetDefaultSoilTestNutrients(bool hasDairy)
		{
			// Soil test values start from the produce defaults; S and Na are then replaced by
			// soil-group values, so Soil must be set.
			var result = HorticulturalSystem.GetSoilTestValues();
			result[NutrientEnum.S].Value = SoilModel.GetSoilTestForSulphate(Soil.Description.SoilGroup);
			result[NutrientEnum.Na].Value = SoilModel.GetSoilTestForSodium(Soil.Description.SoilGroup);

			return result;
		}
		#endregion

		#region Extra Methods
		/// <summary>
		/// The callback overwrites result for each irrigated month and stops at the first month
		/// that reports frost protection, so the answer is true when any irrigated month uses it.
		/// </summary>
		public bool FrostProtectionUsed()
		{
			bool result = false;

			GetFrostProtectionInformation(
			delegate(HorticulturalIrrigationData data)
			{
				return result = data.FrostProtectionUsed();
			});

			return result;
		}

		/// <summary>
		/// Visits months in enum order and skips months without irrigation. Each applied irrigation
		/// is cast to HorticulturalIrrigationData, so any other irrigation type throws
		/// InvalidCastException.
		/// </summary>
		public void GetFrostProtectionInformation(DoOnEachFrostProtectionApplication useData)
		{
			foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
			{
				if (IrrigationManager.IsIrrigationAppliedOnMonth(item))
				{
					var data = (HorticulturalIrrigationData)GetIrrigation(item);

					if (useData(data))
					{
						break;
					}
				}
			}
		}

		/// <summary>
		/// Cattle map to a beef enterprise (100 % male for male cattle), and sheep-or-deer maps to
		/// a sheep enterprise. Any other animal type returns null, which callers treat as no
		/// grazing.
		/// </summary>
		public LivestockEnterprise CreateGeneralisedEnterprise()
		{
			LivestockEnterprise enterprise = null;
			if (_block.HortAnimalType == AnimalTypesEnum.Femalecattle || _block.HortAnimalType == AnimalTypesEnum.Malecattle)
			{
				enterprise = new BeefEnterprise();
				if (_block.HortAnimalType == AnimalTypesEnum.Malecattle)
				{
					enterprise.PercentageOfMale = 100;
				}
			}
			else if (_block.HortAnimalType == AnimalTypesEnum.Sheepandordeer)
			{
				enterprise = new SheepEnterprise();
			}

			return enterprise;
		}

		/// <summary>
		/// Counts only deer enterprises that consume some pasture.
		/// </summary>
		protected override bool HasDeer()
		{
			return EnterpriseManager.
				OfType<DeerEnterpriseOnBlock>().
				Where(p => p.PercentageOfPastureConsumed > 0).Any();
		}

		public override double GetBlockElectricity(double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
		{
			// Adds a per-hectare fruit default to the base irrigation electricity. Example: a 3 ha
			// block uses 3 × the default factor.
			double electricity = FarmManager.GreenHouseGasEmissionFactors.CO2FruitDefaultElectricity * Area;
			return electricity + base.GetBlockElectricity(mmIrrigationCentre, mmIrrigationRotorainer, mmIrrigationKline);
		}

		/// <summary>
		/// Crop cover for the current tree age, capped at 1; most blending below uses it and its
		/// complement.
		/// </summary>
		public double GetCropCoverAtAge()
		{
			return Math.Min(HorticulturalSystem.GetCropAreaNoTreeCoverage(Management.TreeAge), 1);
		}

		#endregion

		#region Balance Method
		/// <summary>
		/// For each greenhouse-gas source, adds Area × 162 × the source factor when frost
		/// protection is used. Otherwise it adds Area × 324 × the factor if the region contributes
		/// diesel emissions, and nothing in any other case. Example: a 2 ha frost-protected block
		/// adds 324 × factor.
		/// </summary>
		public override void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
		{
			FuelDefaultUpdate(dieselDefault, petrolDefault);

			foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
			{
				if (FrostProtectionUsed())
				{
					dieselDefault[item] += Area * 162.0 * GreenhouseGasEmissions.Source[item];
				}
				else if (FarmManager.Region.ContributesToGreenHouseGasDieselEmissions())
				{
					dieselDefault[item] += Area * 324.0 * GreenhouseGasEmissions.Source[item];
				}
			}
		}

		#endregion

		#region Private

		/// <summary>
		/// Applies Nitrogen volatisation calculations
		/// </summary>
		protected void ApplyFertiliserVolatisation()
		{
			// Daily rain is the monthly rain divided by the days in the month. Crop cover comes
			// straight from the produce, so the _pastureCovered override does not apply here.
			foreach (MonthEnum item in MonthEnumEnumerator.GetValues())
			{
				Budget.FertiliserNVolatisation[item] = FertiliserManager.CalculateNitrogenVolatility(
					FertiliserManager.AnalysisOfNitrogen.Get(item), Climate.MonthlyTemperature[item], GetSoilData(SoilDataEnum.soiSand),
					kq[item], _soilWater.FieldCapacity, Climate.MonthlyRainFall[item] / CalendarHelper.DaysInMonth(item), HorticulturalSystem.GetKCover(item), false);
			}
		}

		protected double CalculateWaterRunOff(bool pastureCover)
		{
			// Must be set before the base call, because the base calculation reads GetKCover,
			// which checks this flag.
			_pastureCovered = pastureCover;

			_evaporationLoss = new MonthDataDouble();
			return CalculateWaterRunOff(0, _waterTranspirationLoss, ref _evaporationLoss, GetEvaporationLoss);
		}

		protected override void CalculatePhosphorusLossFactor(EffluentLossArgs args, EffluentLossArgs moleArgs)
		{
			// Fixed runoff factor set before the base phosphorus loss calculation runs.
			args.WaterRunOffFactor = 0.5;
			base.CalculatePhosphorusLossFactor(args, moleArgs);
		}

		protected override void ApplySlowReleaseIn()
		{
			// Potassium supply is the soil QTK value plus fertiliser K, so fertiliser must already
			// have been applied.
			double potassium = SoilModel.CalculatePotassium(Soil.Tests.QTK) + Budget.FertiliserNutrients[NutrientEnum.K].Value;
			foreach (var item in Budget.SlowReleaseIn)
			{
				item.Value.Value = CalculateSlowReleaseIn(item.Key, potassium);
			}
		}

		/// <summary>
		/// An undefined stone depth is written back into the soil description as Item13m, changing
		/// the soil data for later steps.
		/// </summary>
		protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
		{
			soilLayers = SoilData.SOIL_LAYERS;

			if (depth == DepthLayersEnum.Undefined)
			{
				Soil.Description.DepthToStones = DepthLayersEnum.Item13m;
			}

			depth = Soil.Description.DepthToStones;
		}

		protected override void ApplyIrrigationIn()
		{
			// Block-specific and computer-default sources use the manager's concentrations; every
			// other source takes that source's default concentration.
			if (IrrigationManager.Source == IrrSourceEnum.Blockspecific || IrrigationManager.Source == IrrSourceEnum.Computerdefault)
			{
				Budget.IrrigationConcentration.Copy(IrrigationManager.NutrientConcentrations);
			}
			else
			{
				Budget.IrrigationConcentration.Copy(IrrigationData.GetDefaultConcentration(IrrigationManager.Source));
			}

			foreach (NutrientEnum item in Enum.GetValues(typeof(NutrientEnum)))
			{
				// Uses whatever TotalIrrigation holds at the time of the call; ApplyNitrogenModel
				// later adds the monthly irrigation N to IrrigationIn[N].
				Budget.IrrigationIn[item].Value = IrrigationData.CalculateNutrientConcentration(Budget.TotalIrrigation, Budget.IrrigationConcentration[item].Value);
			}

			ApplyIrrigationInWashed();
		}

		protected override void ApplyWaterBalance()
		{
			Budget.TotalDrainage = 0;
			Budget.TotalIrrigation = 0;
		}

		/// <summary>
		/// P adsorption is (soil Olsen P + fertiliser P) × 0.0007 × anion storage capacity.
		/// Example: ASC 50 and 100 + 20 give 120 × 0.035 = 4.2. N is added on top of the model's
		/// value, while P and S are overwritten; other nutrients are left as they are.
		/// </summary>
		protected override void ApplyImmobilisation()
		{
			double usuablePruning = _prunings - _prunings_removed;
			double adsorptionP = 0.0007 * Soil.AnionStorageCapcity;
			Budget.Adsorption[NutrientEnum.P].Value = (SoilModel.CalculatePhosphorus(Soil.Tests.OlsenP, Soil) + Budget.FertiliserNutrients[NutrientEnum.P].Value) * adsorptionP;

			foreach (NutrientEnum item in Enum.GetValues(typeof(NutrientEnum)))
			{
                if (item == NutrientEnum.N || item == NutrientEnum.S || item == NutrientEnum.P)
                {
					if (item == NutrientEnum.N)
					{
						// 0.66 of the retained prunings, at the produce's pruned N percent.
						Budget.Immobilisation[item].Value += (0.66 * usuablePruning * HorticulturalSystem.Pruned[item].Value) / 100;
						// 30 % of fertiliser N scaled by the understorey immobilisation factor,
						// never negative; a quarter of N fixation is added next.
						double drainageModifier = Math.Max(Budget.FertiliserNutrients[item].Value * 0.3 * Management.GetUnderStoreyImmobilisation(), 0);
						Budget.Immobilisation[item].Value += drainageModifier + Budget.NitrogenFixation[NutrientEnum.N].Value * 0.25;
					}
					else
					{
						// P and S: 0.66 of retained prunings plus 0.2 of leaf drop, each at its
						// produce percent.
						Budget.Immobilisation[item].Value = (0.66 * usuablePruning * HorticulturalSystem.Pruned[item].Value) / 100 + (0.2 * _leafDrop * HorticulturalSystem.Leaves[item].Value) / 100;
					}
				}
			}
		}

		/// <summary>
		/// Monthly soil mineral N pool simulation over CROP_YEARS crop years, counting down to the
		/// base year. Each month adds fertiliser, irrigation, pruning, soil organic matter,
		/// effluent, litter, rain and fixation N, then removes uptake, volatilisation,
		/// denitrification and leaching. Only base-year months write the budget and the charts.
		/// </summary>
		protected override void ApplyNitrogenModel()
		{
			// Effluent concentrations × 10 are used as decomposition rate inputs below.
			double water_N_liquid = 10 * _effluent.LiquidConcentration;
			double water_N_solid = 10 * _effluent.SolidConcentration;

			double water_N_liquidImported = 10 * _effluent.LiquidImportedConcentration;
			double water_N_solidImported = 10 * _effluent.SolidImportedConcentration;

			double crop_N_utake = Budget.ProductYield * HorticulturalSystem.GetNUpTake();
			_annualNitrogenUptake = Budget.ProductOut[NutrientEnum.N].Value +
				Budget.FrameNutrientGain[NutrientEnum.N].Value + Budget.PruningLoss[NutrientEnum.N].Value;

			// Uptake never falls below the yield-based estimate.
			if (crop_N_utake > _annualNitrogenUptake)
			{
				_annualNitrogenUptake = crop_N_utake;
			}

			DepthLayersEnum depth = Soil.Description.DepthToStones;
			if (Soil.Description.DepthToStones == DepthLayersEnum.Undefined)
			{
				depth = DepthLayersEnum.Item13m;
			}
			double leachingDepth = Soil.GetSoilDepth(depth);

			double clayFactor = CalculateLeachingFromSoil(Soil.ClaySubSoil, leachingDepth, Soil.Description.TextureGroup);

			// Soil organic matter factor: 2, or 6 when the ground was cultivated at establishment.
			double perennialFactor = 2;

			if (Management.IsCultivatedAtEstablishment)
			{
				perennialFactor += 4;
			}

			// Months since the first year, capped at 120. Example: tree age 4 gives 36.
			double age_Perennial = (Management.TreeAge - 1) * 12;
			age_Perennial = Math.Min(age_Perennial, 120);

			// With factor 2: k_Litter = 0.0009 and k_other = 4200. With factor 6: 0.0027 and 4600.
			double k_Litter = perennialFactor * 45 / 100000;
			double k_other = 5000 - (10 - perennialFactor) * 100;

			double n_Fert_Urine = IrrigationManager.GetNitrogenConcentration();

			double nPool_Fert = 0;
			double nPool_Irri = 0;
			// Starting mineral N pool, carried from month to month across all simulated years.
			double nPool_Min = 50;

			double xe;
			double minusSO = 0;
			double up = 0;
			double leach = 0;
			double deficit = 0;
			int monthCount = 0;
			YearDataNutrient monthlyOtherOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyEffluentOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyLiquidOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyWinteringPadLiquidOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyImportedPigOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyImportedDairyOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);
			YearDataNutrient monthlyImportedEffluentOrganicYear = new YearDataNutrient(CropYearData.CROP_YEARS);

			// Every simulated year gets the same monthly effluent inputs and its own year's other
			// organic N.
			for (int yearCount = CropYearData.CROP_YEARS - 1; yearCount >= 0; yearCount--)
			{
				monthlyOtherOrganicYear[yearCount].Copy(_otherOrganicN[yearCount]);
				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					monthlyEffluentOrganicYear[yearCount][month].Copy(_effluent.SolidsOverMonth[month]);
					monthlyLiquidOrganicYear[yearCount][month].Copy(_effluent.LiquidsOverMonth[month]);
					monthlyWinteringPadLiquidOrganicYear[yearCount][month].Copy(_effluent.WinteringPadLiquidsOverMonth[month]);
					monthlyImportedPigOrganicYear[yearCount][month].Copy(_effluent.ImportedPigOverMonth[month]);
					monthlyImportedDairyOrganicYear[yearCount][month].Copy(_effluent.ImportedDairyOverMonth[month]);
					monthlyImportedEffluentOrganicYear[yearCount][month].Copy(_effluent.SolidsImportedOverMonth[month]);
				}
			}

			double cropCoverAtAge = GetCropCoverAtAge();

            double pastureInCrop = FruitUnderStoreyPastoralBlock.GetPastureInCrop(Management.UnderStorey, cropCoverAtAge);
            // Effective understorey pasture: estimated yield × growth rate × the pasture share
            // within the crop.
            double pastureYield = _estimatedPastureYield * PastureGrowthRate * pastureInCrop;
            double natFix = CalculateAnnualUnderStoreyNitrogenFixation(pastureYield);
			// monthCount keeps rising across years, so the decomposition loop below covers every
			// month applied so far.
			for (int yearCount = CropYearData.CROP_YEARS - 1; yearCount >= 0; yearCount--)
			{
				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					monthCount++;

					//Fert
					nPool_Fert = FertiliserManager.AnalysisOfNitrogen.Get(month).Sum();

					//irri
					nPool_Irri = IrrigationData.CalculateNutrientConcentration(kp[month], n_Fert_Urine);

					//up
					up = _annualNitrogenUptake * HorticulturalSystem.GetPropNUptake(month);

                    double nRhizo = 0;
					if (pastureInCrop > 0)
					{
						// Understorey N uptake and root fixation count only when pasture is
						// present in the crop.
						up += pastureYield * _pastureProportionPerMonth[month] * _pastureNitrogenConcentration[month] / 100;
                        nRhizo = natFix * BlockModelHelper.GetProportionOfNitrogenFixation(month);
					}

					// Over the six months from October to March in enum order, foliar spray N is
					// taken off uptake in equal sixths.
					if (month >= MonthEnum.October || month <= MonthEnum.March)
					{
						up -= Budget.SprayUsed[NutrientEnum.N].Value / 6;
					}

					// Soil water relative to field capacity, capped at 1, drives both
					// mineralisation and denitrification.
					double FwCtemp = Math.Min(kq[month] / _soilWater.FieldCapacity, 1);
					double FwCAccum = Climate.GetFTemp(Climate.MonthlyTemperature[month]);
					// Litter factor decays with age: 1.5 × k_Litter at age 0, tending to 0.5 ×
					// k_Litter. Example: 0.0009 × 1.5 × 4200 ≈ 5.67 before the water and
					// temperature factors.
					double Fcstraw = k_Litter * (Math.Exp(-0.2 * age_Perennial) + 0.5);
					double minSO = k_other * Fcstraw * FwCtemp * FwCAccum;

					//prunning
					double prun = _prunings_add * HorticulturalSystem.GetNRelease(month);

					//atmospheric deposition
					double acidC = Budget.RainNutrients[NutrientEnum.N].Value / 12;

					//volitilisation
					double volN = Budget.FertiliserNVolatisation[month];

					//other org
					nPool_Fert += _otherInOrganicN[YearData.BASE_YEAR][month];

					//decomp of litter org
					double nmOrgLitter = 0;
					double nmOrgEffluent = 0;
					int count = 0;
					//litter org
					for (int yearC = CropYearData.CROP_YEARS - 1; yearC >= yearCount; yearC--)
					{
						foreach (MonthEnum monthC in MonthEnumEnumerator.GetValues())
						{
							if (++count > monthCount) break;

							double litter = CalculateOrganicDecomposition(NutrientEnum.N, _koOther[yearC][monthC], 0.5, monthlyOtherOrganicYear[yearC][monthC]);

							nmOrgLitter += litter;

							double decomp = CalculateOrganicDecomposition(NutrientEnum.N, water_N_solid, 0.5, monthlyEffluentOrganicYear[yearC][monthC])
								+ CalculateOrganicDecomposition(NutrientEnum.N, water_N_solidImported, 0.5, monthlyImportedEffluentOrganicYear[yearC][monthC])
								+ CalculateOrganicDecomposition(NutrientEnum.N, water_N_liquid, 0.5, monthlyLiquidOrganicYear[yearC][monthC])
								+ CalculateOrganicDecomposition(NutrientEnum.N, water_N_liquid, 0.5, monthlyWinteringPadLiquidOrganicYear[yearC][monthC])
								+ CalculateOrganicDecomposition(NutrientEnum.N, water_N_liquidImported, 0.5, monthlyImportedDairyOrganicYear[yearC][monthC])
								+ CalculateOrganicDecomposition(NutrientEnum.N, water_N_liquidImported, 0.5, monthlyImportedPigOrganicYear[yearC][monthC]);

							nmOrgEffluent += decomp;
						}
					}

					// Inorganic effluent N for the month is added once, outside the decomposition
					// sum.
					nmOrgEffluent += _effluent.InOrganicN[month];

					// denitrification
					xe = Math.Max(0.05 * (0.8 * (FwCtemp - 1) + FwCtemp), 0);
					minusSO = xe * nPool_Min;

					// Drainage-driven fraction scaled by the clay factor and capped at 0.7.
					double leachPortion = Math.Min(clayFactor * Math.Pow(kr[month] / _soilWater.PotentialAvailableWater, BlockModelHelper.LEACH_B), 0.7);

					//leaching
					leachPortion = leachPortion * (nPool_Min + nPool_Fert + nmOrgLitter + prun + minSO + nmOrgEffluent + nRhizo - volN);
					leach = leachPortion;

					//calculae deficit
					double balance = nPool_Min + nPool_Fert + nmOrgLitter + nPool_Irri + prun + minSO + nmOrgEffluent + nRhizo - volN;
					balance -= minusSO + leach;

					deficit = balance - up;

					// When supply falls short of uptake, leaching is cut to a tenth and the
					// balance is recomputed. Example: balance 20, uptake 30, leach 5 becomes 0.5,
					// giving balance 24.5 and deficit 5.5.
					if (deficit < 0)
					{
						leach *= 0.1;
						balance = nPool_Min + nPool_Fert + nmOrgLitter + nPool_Irri + prun + minSO + nmOrgEffluent + nRhizo - volN - minusSO - leach;
					}
					deficit = Math.Max(0, up - balance);

					// The unmet deficit is added back, so a shortfall does not drain the pool
					// below what it would otherwise hold.
					nPool_Min += nPool_Fert + nmOrgLitter + nPool_Irri + prun + deficit + nmOrgEffluent + minSO + acidC + nRhizo - volN - up - minusSO - leach;
					nPool_Min = Math.Max(0, nPool_Min); //cannot be below zero

					//graphs
					if (yearCount == YearData.BASE_YEAR)
					{
						ChangeInNPoolsReport.GetSeries("Fertiliser").AddPoint(month, nPool_Fert + nmOrgLitter);
						ChangeInNPoolsReport.GetSeries("Irrigation").AddPoint(month, nPool_Irri);
						ChangeInNPoolsReport.GetSeries("SoilOrganicMatter").AddPoint(month, minSO); //(mineralisation)
						ChangeInNPoolsReport.GetSeries("Residue").AddPoint(month, prun);
						ChangeInNPoolsReport.GetSeries("Uptake").AddPoint(month, up);
						ChangeInNPoolsReport.GetSeries("Volatilisation").AddPoint(month, volN);
						ChangeInNPoolsReport.GetSeries("Denitrification").AddPoint(month, minusSO);
						ChangeInNPoolsReport.GetSeries("Leaching").AddPoint(month, leach);
						ChangeInNPoolsReport.GetSeries("Deficit").AddPoint(month, deficit);
						ChangeInNPoolsReport.GetSeries("Atmosphere").AddPoint(month, acidC + nRhizo);

						NPoolsReport.GetSeries("SoilMineralN").AddPoint(month, nPool_Min);

						Budget.IrrigationIn[NutrientEnum.N].Value += nPool_Irri;
						Budget.Immobilisation[NutrientEnum.N].Value += minSO + deficit;
						Budget.Denitrification[NutrientEnum.N].Value += minusSO;
						Budget.LeachOut[NutrientEnum.N].Value += leach;
						Budget.AmmoniaVolatilisation[NutrientEnum.N].Value += volN;
						Budget.NitrogenFixation[NutrientEnum.N].Value += nRhizo;

						_addedNitrogen[month] = nPool_Fert + nmOrgLitter + nPool_Irri + acidC + nmOrgEffluent - volN;
					}
				} //month
			} //year

			// Adds 1 to leached N and then sets a minimum of 4. Example: 2.5 becomes 3.5, then 4.
			Budget.LeachOut[NutrientEnum.N].Value += 1;
			Budget.LeachOut[NutrientEnum.N].Value = Math.Max(Budget.LeachOut[NutrientEnum.N].Value, 4);
		}

		protected override void ApplyBalanceOfNutrients()
		{
			ApplyBalanceOfNutrients(0.75, -0.03);
		}

		/// <summary>
		/// Border-dyke irrigation is never treated as applied on fruit blocks.
		/// </summary>
		protected override bool IsBorderDykeApplied(MonthEnum month)
		{
			return false;
		}

		protected override double GetKCover(MonthEnum month)
		{
			if (_pastureCovered)
			{
				return 1;
			}

			return HorticulturalSystem.GetKCover(month);
		}

		/// <summary>
		/// N fixation is instead accumulated in ApplyNitrogenModel and blended in
		/// PrepareBudgetForBalancing.
		/// </summary>
		protected override void ApplyNitrogenFixation()
		{
		}
		#endregion

		protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
		{
			return Budget.CalculateBalanceOfNutrient(nutrient);
		}

		protected override void CreatePastureOtherValues(BlockOtherValuesReportType report)
		{
			// AWC is field capacity minus wilting point, rounded after subtraction.
			double roundedFc = _soilWater.FieldCapacity.Round();
			double roundedWiltingPoint = _soilWater.WiltingPoint.Round();
			double roundedAwc = (_soilWater.FieldCapacity - _soilWater.WiltingPoint).Round();

			report.AddValue("FieldCapacityLucerne", "Field capacity (mm to 150cm)", roundedFc.ToString("0"));
			report.AddValue("WiltingPointLucerne", "Wilting point (mm to 150 cm)", roundedWiltingPoint.ToString("0"));
			report.AddValue("AWCLucerne", "AWC (mm to 150 cm)", roundedAwc.ToString("0"));
		}

		protected override void CreateIrrigationOtherValues(BlockOtherValuesReportType report)
		{
			base.CreateIrrigationOtherValues(report);

			// Expects the base method to have added exactly one TotalEstimatedIrrigation entry,
			// because the sub-value is attached to it.
			if (IrrigationManager.IsIrrigationCalculated())
			{
				double estimatedFrostIrrigation = GetEstimatedFrostIrrigation();
				if (estimatedFrostIrrigation > 0)
				{
					KeyNameValueReportType totalEstimatedIrrigation = report.Values.SingleOrDefault(d => d.Key == "TotalEstimatedIrrigation");
					totalEstimatedIrrigation.SubValues.Add(new KeyNameValueReportType
						{
							Key = "FrostProtectionIrrigation",
							Name = "Includes frost protection irrigation (mm/yr)",
							Value = estimatedFrostIrrigation.Round().ToString()
						});
				}
			}
		}

        protected override void SetUpLineCharts(int years)
		{
            base.SetUpLineCharts(years);
			ChangeInNPoolsReport.ListOfSeries[3].LegendText = "Residue/compost";
		}

		#region My Private Methods
		/// <summary>
		/// Sums, over irrigated months with frost protection, degrees × hours × days × 3, rounded
		/// per month. Example: 2 × 5 × 4 × 3 = 120. The callback never stops early.
		/// </summary>
		private double GetEstimatedFrostIrrigation()
		{
			double totalFrostIrrigation = 0;

			GetFrostProtectionInformation(
			delegate(HorticulturalIrrigationData data)
			{
				if (data.FrostProtectionUsed())
				{
					totalFrostIrrigation += (data.FrostDegrees * data.FrostHours * data.FrostDays * 3).Round();
				}

				return false; //always continue
			});

			return totalFrostIrrigation;
		}

		/// <summary>
		/// Crop values are weighted by crop cover and understorey totals by the uncovered share.
		/// Example: cover 0.7, crop leaching 20 and pasture leaching 30 give 14 + 9 = 23. The
		/// enterprise product out is then added.
		/// </summary>
		private void PrepareBudgetForBalancing()
		{
			var FruitBudget = Budget as FruitNutrientBudget;

			double cropCoverAtAge = GetCropCoverAtAge();
			// we need to do N first, because we depend on the value of Denitrification and Leachout after we do this step
			Budget.NitrogenFixation[NutrientEnum.N].Value *= cropCoverAtAge;
			Budget.NitrogenFixation[NutrientEnum.N].Value += FruitBudget.UnderstoreyBudget.NitrogenFixation.Sum() * (1 - cropCoverAtAge);

			// Organic fertiliser denitrification is added before the cover weighting, so it is
			// scaled with the crop share.
			Budget.Denitrification.PlusEquals(FruitBudget.FertiliserOrganicBudget.Dentrification);
			Budget.Denitrification[NutrientEnum.N].Value *= cropCoverAtAge;
			Budget.Denitrification[NutrientEnum.N].Value += FruitBudget.UnderstoreyBudget.Denitrification.Sum() * (1 - cropCoverAtAge);

			Budget.LeachOut[NutrientEnum.N].Value *= cropCoverAtAge;
			double valueFromPasture = FruitBudget.UnderstoreyBudget.LeachOut.Sum();
			Budget.LeachOut[NutrientEnum.N].Value += valueFromPasture * (1 - cropCoverAtAge);

			// Ca leaching gains 0.786 × the understorey N leaching on the uncovered share.
			Budget.LeachOut[NutrientEnum.Ca].Value += valueFromPasture * 0.786 * (1 - cropCoverAtAge);

			foreach (NutrientEnum item in Enum.GetValues(typeof(NutrientEnum)))
			{
				Budget.ProductOut[item].Value += EnterpriseManager.ProductOut[item].Value;
			}
		}

		private void ApplyPastureNutrientTransfer()
		{
			// Converts the transfer totals to per-hectare values; calling this twice would divide
			// them again.
			NutrientTransfer.FromBlock.DivideEquals(Area);
			NutrientTransfer.ToBlock.DivideEquals(Area);
			NutrientTransfer.FromWinteringPad.DivideEquals(Area);
			NutrientTransfer.ToWinteringPad.DivideEquals(Area);
		}

		/// <summary>
		/// Spray, pruning loss (also into the removed total) and frame gain are added to the
		/// finalised report before it is stored on the block.
		/// </summary>
		private void FinaliseBudget()
		{
			BlockNutrientBudgetReportType report = Budget.Finalise();
			NutrientBudgetReportHelper.PlusEquals(report.Report.NutrientsAdded.Fertiliser.Spray, Budget.SprayUsed);
			NutrientBudgetReportHelper.PlusEquals(report.Report.NutrientsRemoved.SupplementsAndResidues.Prunings, Budget.PruningLoss, report.Report.NutrientsRemoved.SupplementsAndResidues.Total);
			NutrientBudgetReportHelper.PlusEquals(report.Report.ChangeInPools.CropFrameWork, Budget.FrameNutrientGain);

			_block.ListOfReports.Add(report);
		}

		private void CalculateYields()
		{
			Budget.ProductYield = Management.GetProductYield(Area);
			_prunings = Management.GetPruningYield();
			_leafDrop = Management.GetLeafDroppage();
		}

		private void CalculateMineralisation()
		{
			// 210 N only in the first year of a block cultivated at establishment; P and S get a
			// tenth of that, 21.
			double immobilisedN = Management.TreeAge == 1 && Management.IsCultivatedAtEstablishment
				? 210
				: 0;

			Budget.Mineralisation[NutrientEnum.N].Value = immobilisedN;
			Budget.Mineralisation[NutrientEnum.P].Value = 0.1 * immobilisedN;
			Budget.Mineralisation[NutrientEnum.K].Value = 0;
			Budget.Mineralisation[NutrientEnum.S].Value = 0.1 * immobilisedN;
			Budget.Mineralisation[NutrientEnum.Ca].Value = 0;
			Budget.Mineralisation[NutrientEnum.Mg].Value = 0;
			Budget.Mineralisation[NutrientEnum.Na].Value = 0;
		}

		private void CalculateNutrientsGain()
		{
			double frameNutrientGain = Management.GetFrameGain();
			// Frame gain × frame nutrient percent; nothing is written when the gain is zero or
			// negative.
			if (frameNutrientGain > 0)
			{
				foreach (var item in Budget.FrameNutrientGain)
				{
					item.Value.Value = frameNutrientGain * HorticulturalSystem.Frame[item.Key].Value / 100;
				}
			}
		}

		private void ApplySprayUsed()
		{
			// Example: an ammonium spray of 10 gives N 11.9 and Ca 11.9 × 1.22 ≈ 14.52. Calcium
			// and urea sprays then add N at 2.07 and 3.0 per unit.
			Budget.SprayUsed[NutrientEnum.N].Value = Management.AmmoniumSpray * 1.19;
			Budget.SprayUsed[NutrientEnum.Ca].Value = Management.AmmoniumSpray * 1.19 * 1.22;

			Budget.SprayUsed[NutrientEnum.N].Value += Management.CalciumSpray * 2.07;
			Budget.SprayUsed[NutrientEnum.Ca].Value += Management.CalciumSpray * 2.07 * 0.3;

			Budget.SprayUsed[NutrientEnum.N].Value += Management.UreaSpray * 3.0;
		}

		private void ApplyProductOut()
		{
			double ff = 0;
			foreach (var item in Budget.ProductOut)
			{
				ff = Budget.ProductYield * HorticulturalSystem.Products[item.Key].Value / 100;
				// Any positive yield removes at least 0.51 of each nutrient; a zero yield removes
				// the computed value, which is zero. Example: yield 20 at 2 % gives 0.4, which is
				// raised to 0.51.
				item.Value.Value = Budget.ProductYield > 0 && ff < 0.51 ? 0.51 : ff;
			}
		}
		/// <summary>
		/// Calculates pruning loss.
		/// </summary>
		private void CalculatePruningLoss()
		{
			double propPruningRemoved = 0.8;
			_prunings_removed = 0;
			if (Management.PruningDisposal == PruningDisposalMethodEnum.Removed)
			{
				_prunings_removed = propPruningRemoved * _prunings;
			}
			else
			{
				propPruningRemoved = 0;
			}

			if (_prunings_removed > 0)
			{
				foreach (NutrientEnum item in Enum.GetValues(typeof(NutrientEnum)))
				{
					Budget.PruningLoss[item].Value = _prunings_removed * HorticulturalSystem.Pruned[item].Value / 100.0;
				}
			}
			else
			{
				_prunings_removed = 0;
			}

			_prunings_add = (1.0 - propPruningRemoved) * _prunings * HorticulturalSystem.Pruned[NutrientEnum.N].Value / 100.0;
		}

		private CompositeNutrient CalculatePastureNutrientConcentration(CompositeNutrient liquidEffluent)
		{
			// Unbanded fertiliser passes 0.7; banded passes 0.
			double bandNFertiliser = _block.BandedNfert ? 0 : 0.7;
			double cloverContent = EnterpriseManager.GetCloverContent(CloverLevelsEnum.Medium);
			CompositeNutrient fertApplied = Budget.FertiliserNutrients.Clone().MultiplyEquals(0.7);

			// Fertiliser nutrients are taken at 70 %. The call also fills
			// _pastureNitrogenConcentration by reference for the nitrogen model.
			return CalculatePastureNutrientConcentration(0, liquidEffluent, fertApplied, ref _pastureNitrogenConcentration, cloverContent, GetCurrentProfileDrainageClass(), bandNFertiliser);
		}

		/// <summary>
		/// Uses the modelled understorey growth unless a dry matter production was entered. It
		/// decides the grazing months, then builds and calculates a FruitUnderStoreyPastoralBlock
		/// and copies its water results onto this block. For partial cover it blends the chart
		/// series, adds urine effects when animals are present, and returns the pastoral block's
		/// emission factors.
		/// </summary>
		private BlockGreenHouseGasEmissionFactors CalculateUnderStoreyAndGetEmissionFactors()
		{
			MonthDataDouble pastureGrowthRate = new MonthDataDouble();
			double totalYieldOfDryMatter = 0;
			double nFixation = 0;
			MonthData<bool> canGraze = new MonthData<bool>();
			if (Utils.IsZero(DryMatterPastureProduction))
			{
				if (Management.UnderStorey != UnderStoreyEnum.None)
				{
					foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
					{
						// Monthly growth = estimated yield × growth rate × monthly share.
						pastureGrowthRate[month] = _estimatedPastureYield * PastureGrowthRate * _pastureProportionPerMonth[month];
					}

					totalYieldOfDryMatter = pastureGrowthRate.Sum();

					if (_block.HortAnimals)
					{
						if (_block.HortAnimalSource == AnimalSourceEnum.Integratedwithpastoralblocks)
						{
							foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
							{
								canGraze[month] = FarmManager.IsGrazingPasture(EnterpriseManager, month);
							}
						}
						else
						{
							canGraze = GetGeneralizedGrazing();
						}
					}
				}
			}
			else
			{
				totalYieldOfDryMatter = DryMatterPastureProduction;
				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					canGraze[month] = FarmManager.IsGrazingPasture(EnterpriseManager, month);
					// An entered production is spread over months using the modelled monthly
					// shares.
					pastureGrowthRate[month] = totalYieldOfDryMatter * _pastureProportionPerMonth[month];
				}
			}

			double cropCoverAtAge = GetCropCoverAtAge();
            nFixation = CalculateAnnualUnderStoreyNitrogenFixation(totalYieldOfDryMatter);

            var pastoralBlock = new FruitUnderStoreyPastoralBlock(this, totalYieldOfDryMatter, canGraze);

			// The understorey budget is stored before Calculate so PrepareBudgetForBalancing can
			// read its totals afterwards.
			var budget = pastoralBlock.Budget as BasePastureNutrientBudget;
			(Budget as FruitNutrientBudget).UnderstoreyBudget = budget;
			pastoralBlock.Calculate();

			// Monthly irrigation depths from the pastoral block replace this block's, and
			// ApplyGreenhouseGasEnergy reads them.
			kp.Copy(pastoralBlock.GetWaterIrrigation());

			WaterRunOff = pastoralBlock.WaterRunOff;
			DrainageRunOff = pastoralBlock.DrainageRunOff;
			DailyRainFall = pastoralBlock.DailyRainFall;
			SurfaceRunOff = pastoralBlock.SurfaceRunOff;
			Budget.TotalAET = pastoralBlock.Budget.TotalAET;
			Budget.TotalIrrigation = pastoralBlock.Budget.TotalIrrigation;
			Budget.TotalDrainage = pastoralBlock.Budget.TotalDrainage;

			if (cropCoverAtAge < 1 && cropCoverAtAge < 1)
			{
				// we need to calculate the pasture nitrogen model
				pastoralBlock.CalculateNitrogenModel(_annualNitrogenUptake, nFixation, pastureGrowthRate);

                // Crop points are scaled by cover and pasture points are added at the uncovered
                // share. Example: cover 0.7, crop 10 and pasture 20 give 7 + 6 = 13.
                ChangeInNPoolsReport.GetSeries("SoilOrganicMatter").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                ChangeInNPoolsReport.GetSeries("Deficit").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                ChangeInNPoolsReport.GetSeries("Residue").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                ChangeInNPoolsReport.GetSeries("Uptake").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                ChangeInNPoolsReport.GetSeries("Denitrification").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                ChangeInNPoolsReport.GetSeries("Leaching").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);
                NPoolsReport.GetSeries("SoilMineralN").Points
                    .ForEach(d => d.Y *= cropCoverAtAge);

                // then add the understorey pasture values for the area not covered by the crop
                ChangeInNPoolsReport.GetSeries("SoilOrganicMatter").Points
                    .ForEach(d => d.Y += budget.MineralisationSoilOrganicMatter[d.X] * (1 - cropCoverAtAge));
                ChangeInNPoolsReport.GetSeries("Deficit").Points
                    .ForEach(d => d.Y += budget.Shortage[d.X] * (1 - cropCoverAtAge));
                ChangeInNPoolsReport.GetSeries("Residue").Points
                    .ForEach(d => d.Y += budget.Residue[d.X] * (1 - cropCoverAtAge));
                ChangeInNPoolsReport.GetSeries("Uptake").Points
                    .ForEach(d => d.Y += budget.Uptake[d.X] * (1 - cropCoverAtAge));
                ChangeInNPoolsReport.GetSeries("Denitrification").Points
                    .ForEach(d => d.Y += budget.Denitrification[d.X] * (1 - cropCoverAtAge));
                ChangeInNPoolsReport.GetSeries("Leaching").Points
                    .ForEach(d => d.Y += budget.LeachOut[d.X] * (1 - cropCoverAtAge));
                NPoolsReport.GetSeries("SoilMineralN").Points
                    .ForEach(d => d.Y += budget.Mineralisation[d.X] * (1 - cropCoverAtAge));
            }

			if (_block.HortAnimals)
			{
				bool hasBorderDyke = false;
				foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
				{
					// IsBorderDykeApplied is overridden to return false, so hasBorderDyke stays
					// false here.
					hasBorderDyke = IsBorderDykeApplied(month);
					if (hasBorderDyke)
					{
						break; // if it is used in one month, then I am done
					}
				}

				pastoralBlock.CalculateUrineElements(hasBorderDyke, pastureGrowthRate, _addedNitrogen, Budget.TotalIrrigation);
			}
			return pastoralBlock.GreenhouseGasEmissions.EmissionFactors;
		}

        /// <summary>
        /// When there is no generalised enterprise, the months keep MonthData's default. Otherwise
        /// a pastoral-block enterprise of the same runtime type decides the months through
        /// CanGrazeThisBlock.
        /// </summary>
        private MonthData<bool> GetGeneralizedGrazing()
        {
            MonthData<bool> grazeMonths = new MonthData<bool>();
            var enterprise = CreateGeneralisedEnterprise();
            if (enterprise != null)
            {
				var valueOfEnterprise = FarmManager.AnimalsOnBlock.Where(record => record.Block.TypeOfBlock == BlockTypeEnum.Pastoral
                    && record.Enterprise.GetType().Equals(enterprise.GetType()));

                var isEnterpriseOnBlock = valueOfEnterprise.Any();
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    grazeMonths[month] = CanGrazeThisBlock(isEnterpriseOnBlock, month);
                }
            }

            return grazeMonths;
        }

        /// <summary>
        /// Fixation is zero without an understorey. Otherwise the starting N is fertiliser N −
        /// volatilisation + irrigation N + other inorganic N + effluent inorganic N.
        /// </summary>
        private double CalculateAnnualUnderStoreyNitrogenFixation(double dryMatterYield)
        {
            if (Management.UnderStorey == UnderStoreyEnum.None)
            {
                return 0;
            }

            double urineConcentration = _otherInOrganicN.Base.Sum() + _effluent.InOrganicN.Sum();
            double volitilationLoss = Budget.FertiliserNVolatisation.Sum();
            double initialN_FIBW = Budget.FertiliserNutrients[NutrientEnum.N].Value - volitilationLoss + Budget.IrrigationIn[NutrientEnum.N].Value + urineConcentration;

            return GetPastureNitrogenFixation(dryMatterYield, CloverContent, initialN_FIBW);
        }

		private void ApplyGreenhouseGasEnergy(BlockGreenHouseGasEmissionFactors blockEmissionFactors)
		{
			double microIrrigationWater = 0;
			double centerPivotIrrigationWater = 0;
			double sprinklersIrrigationWater = 0;

			// Drip and under-canopy methods count as micro irrigation, and other defined methods
			// count as sprinklers; months with an undefined method are skipped.
			foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
			{
				if (IrrigationManager.IsIrrigationAppliedOnMonth(month))
				{
					var irrigation = (HorticulturalIrrigationData)IrrigationManager.GetIrrigation(month);
					// this bit if for the energy use in Elec and diesel, for all irrigation events regardless of if they exceed AC or AW value
					if (irrigation.Method != HortIrrigationMethodEnum.Undefined)
					{
						if (irrigation.Method == HortIrrigationMethodEnum.Dripirrigation || irrigation.Method == HortIrrigationMethodEnum.Undercanopy)
						{
							microIrrigationWater += kp[month];
						}
						else
						{
							sprinklersIrrigationWater += kp[month];
						}
					}
				}
			}

			FarmManager.GreenhouseGas.BlockGreenHouseEmissionsFertiliser(this);
			FarmManager.GreenhouseGas.BlockGreenhouseEmissionsOther(this, microIrrigationWater, centerPivotIrrigationWater, sprinklersIrrigationWater);

			// The N2O factor comes from the understorey pastoral block.
			ApplyGreenHouseGasNitrogenUrine(blockEmissionFactors.FactorN20);
			ApplyGreenHouseGasNitrogenFertiliser(blockEmissionFactors.FactorN20, Budget.FertiliserNVolatisation);
			GreenhouseEmissionsIndirect();
		}

		protected void AddCommentsReport()
		{
			BlockCommentsReportType report = new BlockCommentsReportType();
			CreateAndAddIrrigationComments();
			CreateAndAddEffluentNitrogenBlockComments(report);
			CreateAndAddPastureYieldCommentsReport(report);

			const double TopSoilDepth = 15;
			CreateAndAddChangeInSoilComments(report, Budget.InOrganicChanged, TopSoilDepth);

			double percentageOfLeachingFromFert = 0;
			// Percentage of drainage taken by leaching plus urine N. Example: (30 + 10) / 400 ×
			// 100 = 10. It stays at zero when there is no drainage.
			if (Budget.TotalDrainage > 0)
			{
				BlockNutrientBudgetReportType blockReport = Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
				percentageOfLeachingFromFert = (blockReport.Report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value
					+ blockReport.Report.NutrientsRemoved.Water.Urine.ListOfNutrients.Get(NutrientEnum.N).Value)
					/ Budget.TotalDrainage * 100;
			}

			CreateAndAddNitrogenRootLossesComments(report, percentageOfLeachingFromFert);
			CreateAndAddChangeInOrganicComments(report);

			// The comments report is added only when at least one comment was produced.
			if (report.Comments.Any())
			{
				Block.ListOfReports.Add(report);
			}
		}

		private void CreateAndAddPastureYieldCommentsReport(BlockCommentsReportType report)
		{
			// Typical yield is grossed up for rejects. Example: 20 % rejected multiplies it by
			// 100/80 = 1.25.
			double typicalYield = HorticulturalSystem.TypicalYield * HorticulturalSystem.WgtPerUnit * HorticulturalSystem.DMcontent * (100 / (100 - Management.PercentRejected)); ;
			double old = Management.TreeAge / HorticulturalSystem.TimeMat;
			// The maturity ratio is capped at 1 once tree age reaches the produce's time to
			// maturity.
			old = old > 1 ? 1 : old;
			StringBuilder comment = new StringBuilder();
			// Above twice the typical yield gives one warning. Below half of the age-scaled
			// typical yield, for trees older than 2, gives the other.
			if (Budget.ProductYield > 2 * typicalYield)
			{
				comment.Append("Product yield is twice that of a typical yield for this group.  Please check yields.  ");
			}
			else if (Budget.ProductYield < 0.5 * typicalYield * old && Management.TreeAge > 2)
			{
				comment.Append("Product yield is half of that expected typical yield for a crop of this age.  Please check yields.");
			}

			if (comment.Length > 0)
			{
				report.Comments.Add(new CommentType
				{
					Comment = string.Format("{0}The entered yield is {1} T or {2} T/ha.",
					comment.ToString(), Management.ProductYield, (Management.ProductYield / Area).Round(1))
				});
			}
		}

		private void AddOtherValuesReport()
		{
			BlockOtherValuesReportType otherBlockValues = new BlockOtherValuesReportType();

			// Irrigation values come first, so the frost sub-value has its
			// TotalEstimatedIrrigation entry to attach to.
			CreateIrrigationOtherValues(otherBlockValues);

			CreatePastureOtherValues(otherBlockValues);
			CreateFertiliserOtherValues(otherBlockValues);

			Block.ListOfReports.Add(otherBlockValues);
		}
		#endregion
	}
}
