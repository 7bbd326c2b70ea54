/*
 * Models the pasture understorey beneath a fruit block as a block of its own. Most block-level
 * properties (type, schema block, irrigation manager, climate, soil, coast distance, drainage
 * class) are handed through from the parent FruitBlock. Calculate runs soil water capacity, a
 * water balance that only zeroes the drainage and irrigation totals, and run-off. Two public entry
 * points do the rest. CalculateNitrogenModel fills the pasture nutrient budget month by month over
 * the crop years. CalculateUrineElements builds urine deposits, either from a generalised animal
 * or from the parent's enterprise movements, and adds the resulting N, Ca and K losses into the
 * parent's budget, its saved-nitrogen totals and its N pools report. Most base-class apply steps
 * are overridden to do nothing, so only these calls write the budget.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Generic.Calendar;
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TalbeVio.Farm.Block.ObjectModel.Horticultural
{
    /// <summary>
    /// For blocks that have a pastoral understorey
    /// </summary>
    internal class FruitUnderStoreyPastoralBlock : BaseBlock
    {
        public override BlockTypeEnum TypeOfBlock
        {
            get { return _parent.TypeOfBlock; }
        }

        /// <summary>
        /// Sealed and read from the parent, so the understorey always shares its fruit block's
        /// schema block definition.
        /// </summary>
        public sealed override TalbeVio.Schema.BlockType Block
        {
            get { return _parent.Block; }
        }

        public override BlockNutrientBudget Budget
        {
            get { return _budget; }
        }
        
        /// <summary>
        /// Always Flat, whatever slope the parent block has.
        /// </summary>
        public override SlopeEnum Topography
        {
            get { return TalbeVio.Schema.SlopeEnum.Flat; }
        }


        /// <summary>
        /// The setter discards the value, so the understorey always uses the parent's irrigation
        /// manager.
        /// </summary>
        public override TalbeVio.Farm.Block.Irrigation.IrrigationManagement IrrigationManager
        {
            get { return _parent.IrrigationManager; }
            set { }
        }

        public override TalbeVio.Farm.Geographic.ClimateData Climate
        {
            get { return _parent.Climate; }
        }

        /// <summary>
        /// The setter discards the value; reads return the parent's soil object, so writes through
        /// Soil.Description (as in GetStoneDepthAndLayers) change the parent's soil description
        /// too.
        /// </summary>
        public override TalbeVio.Farm.Block.Soil.SoilData Soil
        {
            get { return _parent.Soil; }
            set {}
        }

        public override int DistanceFromCoast
        {
            get { return _parent.DistanceFromCoast; }
        }

        // Set to zero for now
        private MonthDataDouble _waterTranspirationLoss = new MonthDataDouble();

        /// <summary>
        /// Passed by ref to CalculateWaterRunOff in Calculate, so that call may fill or replace
        /// this series.
        /// </summary>
        private MonthDataDouble _waterEvaporationLoss = new MonthDataDouble();

        /// <summary>
        /// Replaced by the constructor argument. Read by the residue split in ApplyNitrogenModel
        /// and by the denitrification pugging factor in CalculateLeachingLosses.
        /// </summary>
        private MonthData<Boolean> _isAnimalGrazing = new MonthData<Boolean>();

        // The monthly irrigation, soil water content and drainage (mm) of this block's water balance.
        private MonthDataDouble Irrigation => _monthlyIrrigation;
        /// <summary>
        /// Soil water content and drainage come from base-class fields. The nitrogen model uses
        /// them for the water factor and the drained day fraction, and the urine model receives
        /// them as well.
        /// </summary>
        private MonthDataDouble SoilWaterContent => _soilMoisture;
        private MonthDataDouble Drainage => _monthlyDrainage;

        /// <summary>
        /// Returns the series that GetIrrigationApplied turns into irrigation nitrogen.
        /// </summary>
        public MonthDataDouble GetWaterIrrigation()
        {
            return Irrigation;
        }

        // INITALISATION
        // Constructor
        public FruitUnderStoreyPastoralBlock(FruitBlock parent, double dryMatterYield, MonthData<Boolean> animalGrazing)
            : base(parent.FarmManager)
        {
            // Region is copied from the parent, because the understorey is built with only the
            // parent's farm manager.
            this.Region = parent.Region;
            // The budget is created here and exposed through both Budget and GetBudget; every
            // monthly result of the nitrogen model is written into it.
            _budget = new BasePastureNutrientBudget(this);
            _parent = parent;
            _dryMatterYield = dryMatterYield;
            _isAnimalGrazing = animalGrazing;

            // If side banded then the fertiliser is also in the trough
            if (!_parent.BandedNfert)
            {
                // When the parent's N is not banded, the understorey's nitrogen analysis becomes a
                // clone of the parent's, built with factor 0.7. When it is banded, the understorey
                // keeps the analysis its own FertiliserManager already had.
                FertiliserManager.AnalysisOfNitrogen = _parent.FertiliserManager.AnalysisOfNitrogen.Clone(0.7);
            
            }
        }

        /// <summary>
        /// Set up any variables here - assuming you have some sort of dependecy such as in block, 
        /// pasture to pasture and pasture to block. This is broken into two phases to handle
        /// the dependencies.
        /// </summary>
        public override void PreCalculate()
        {
            // Do Nothing
        }

        // CALCULATION BY PHASE
        /// <summary>
        /// Main Calculate method, will be called after the <see cref="PreCalculate"/> sub is invoked from
        /// the overall framework. 
        /// </summary>
        public override void Calculate()
        {
            // Soil Water Balance
            CalculateSoilWaterCapacity();
            // Water capacity is calculated before the balance, and the balance before run-off. The
            // run-off call gets zero as its first argument, the transpiration series, and the
            // evaporation series by ref, with GetEvaporationLoss as the callback for evaporation
            // per month.
            ApplyWaterBalance();

            // Water Run Off
            WaterRunOff = CalculateWaterRunOff(0, _waterTranspirationLoss, ref _waterEvaporationLoss, (m, i, v) => GetEvaporationLoss(m, i, v));

        }

        // RETURN CALC OBJECTS
        public BasePastureNutrientBudget GetBudget()
        {
            return _budget;
        }
        
        /// <summary>
        /// This method applies the original nutrient worksheet onto the block, all of the parms are to be set
        /// before calling this sub. 
        /// </summary>
        /// <param name="annualNitrogenUptake">The annual nitrogen uptake applied to the block by the enterprise(s)</param>
        /// <param name="annualNitrogenFixation">The annual nitrogen fixation of the block</param>
        /// <param name="monthlyDryMatterYield">The amount of monthly dry matter yield by the block</param>
        public void CalculateNitrogenModel(double annualNitrogenUptake, double annualNitrogenFixation, MonthDataDouble monthlyDryMatterYield)
        {
            // The parameterless ApplyNitrogenModel override is empty, so this public wrapper is
            // the only path into the understorey's nitrogen model.
            ApplyNitrogenModel(annualNitrogenUptake, annualNitrogenFixation, monthlyDryMatterYield);
        }

        /// <summary>
        /// Only the generalised-animal path uses dryMatterYieldPerMonth. The other path takes urine
        /// straight from the parent's enterprise movements.
        /// </summary>
        public void CalculateUrineElements(bool hasBorderDyke, MonthDataDouble dryMatterYieldPerMonth, MonthDataDouble pastureAddedNitrogen, double totalIrrigation)
        {
            // The leached ammonic to vulnerablity may be increased with banded fert applied in trough
            List<EnterpriseUrine> depositedUrine = new List<EnterpriseUrine>();

            // Determine what is the source of animals
            if (_parent.HortAnimalsSource == AnimalSourceEnum.Standalonegeneralisedanimaltype)
            {
                // A standalone generalised animal has no recorded urine, so its deposits are
                // estimated from pasture eaten.
                depositedUrine = CalculateUrineDepositedGeneralisedAnimal(dryMatterYieldPerMonth);
            }
            else
            {
                // Any other animal source takes its urine from the enterprises the parent records
                // as moving onto the block.
                depositedUrine = CalculateUrineDepositedOnBlock();
            }

            // Finally we calculate all of the leaching losses from all of the elements, first urine then reminaing
            CalculateLeachingLosses(depositedUrine, pastureAddedNitrogen, hasBorderDyke, totalIrrigation);

        }

        // Static Methods
        private static Dictionary<UnderStoreyEnum, double> _underStoreyCover = new Dictionary<UnderStoreyEnum, double>()
        {
            {UnderStoreyEnum.None, 0}, {UnderStoreyEnum.Mixed, 0.50}, {UnderStoreyEnum.Fullpasture, 0.75}
        };

        /// <summary>
        /// Fraction of pasture that counts as cover for each understorey type. Only None, Mixed and
        /// Fullpasture have entries, so a lookup of any other value throws KeyNotFoundException.
        /// </summary>
        private const double AnnualCloverContent = .15; // to be safe!

        /// <summary>
        /// Set by the constructor; nearly every override and calculation here reads through it.
        /// </summary>
        private FruitBlock _parent = null;
        /// <summary>
        /// Annual dry matter yield, used to scale soil organic matter mineralisation relative to
        /// 15000.
        /// </summary>
        private double _dryMatterYield = 0;
        private BasePastureNutrientBudget _budget = null;

        /// <summary>
        /// Pasture counts only where the understorey cover is larger than the gap the crop leaves.
        /// For example, Mixed (0.5) with crop cover 0.8 leaves a gap of 0.2, so 0.3 is returned.
        /// With crop cover 0.3 the gap is 0.7, so 0 is returned.
        /// </summary>
        public static double GetPastureInCrop(UnderStoreyEnum underStorey, double cropCover)
        {
            // What is the amount of pasture in underStorey 
            double pastureInUnderStorey = _underStoreyCover[underStorey];

            // What is the difference between the two, if there is no pasture in 
            // understorey then 
            double pastureInCrop = (1 - cropCover);

            // How much is pasture
            if (pastureInUnderStorey > pastureInCrop)
            {
                return pastureInUnderStorey - pastureInCrop;
            }

            return 0;
        }

        public override TalbeVio.Schema.DrainageClassEnum GetCurrentProfileDrainageClass()
        {
            return _parent.GetCurrentProfileDrainageClass();
        }

        /// <summary>
        /// Cover factor is 1 in every month for the understorey.
        /// </summary>
        protected override double GetKCover(MonthEnum month)
        {
            return 1;
        }

        /// <summary>
        /// The layer count is always SOIL_LAYERS. An Undefined depth first writes Item13m into the
        /// shared soil description. The returned depth is always the description's value, even when
        /// a defined depth was passed in.
        /// </summary>
        protected override void GetStoneDepthAndLayers(ref TalbeVio.Schema.DepthLayersEnum depth, ref int soilLayers)
        {
            soilLayers = SoilData.SOIL_LAYERS;

            if (depth == DepthLayersEnum.Undefined)
            {
                Soil.Description.DepthToStones = DepthLayersEnum.Item13m;
            }

            depth = Soil.Description.DepthToStones;
        }

        /// <summary>
        /// To model nitrogen uptake & fixation by the understorey into the unit.
        /// </summary>
        /// <param name="annualNitrogenUptake">The annual nitrogen uptake by the trees</param>
        /// <param name="annualNitrogenFixation">The annual nitrogen fixation of the understorey</param>
        /// <param name="monthlyDryMatterYield">The amount of monthly dry matter yield by the block</param>
        protected void ApplyNitrogenModel(double annualNitrogenUptake, double annualNitrogenFixation, MonthDataDouble monthlyDryMatterYield)
        {
            //Set years in pasture based on age of tree
            int yearsInPasture = GetYearsInPasture();
        

            // Soil water and leaching factors
            double LeachFactorEffectOfSoilN = CalculateLeachingFromSoil(Soil.ClaySubSoil, Soil.GetSoilDepth(), Soil.Description.TextureGroup);

            // Determine Nitrogen Uptake from Pasture
            MonthDataDouble nitrogenUptakeFromPasture = GetNitrogenUptakeFromPasture(monthlyDryMatterYield);

            // Determine nitrogen uptake from trees 
            MonthDataDouble nitrogenUptakeFromTrees = GetNitrogenUptakeFromTrees(annualNitrogenUptake, _parent.GetCropCoverAtAge());

            // Temperature and moisture
            MonthDataDouble temperatureByMonth = Climate.MonthlyTemperature;
            // Soil water is divided by field capacity each month, and drainage by potential
            // available water, in the leaching fraction.
            MonthDataDouble soilWaterContentByMonth = SoilWaterContent;
            MonthDataDouble drainageByMonth = Drainage;

            MonthDataDouble fertiliserApplied = GetNitrogenFertiliser();

            // Volatisation
            MonthDataDouble fertiliserVolatisation = GetFertiliserVolatisation();

            // Irrigation applied
            MonthDataDouble irrigationApplied = GetIrrigationApplied();


            // A fixed 1/6 of rain nitrogen per month, so twelve months add up to 2.
            double rains = 1.0 / 6;

            // Mineralisation
            double MineralisationSOM_Owen = yearsInPasture * 45 / 100000.0 * _dryMatterYield / 15000;
            // With 10 years in pasture and a dry matter yield of 15000, Owen gives 10*45/100000 =
            // 0.0045. Devit scales this by the SOM_A*exp(-SOM_B*months)+SOM_XO curve of months
            // since cultivation, which reaches at most 60.
            double MineralisationSOM_Devit = MineralisationSOM_Owen * (BlockModelHelper.SOM_A * Math.Exp(-BlockModelHelper.SOM_B * GetMonthsAfterCultivation()) + BlockModelHelper.SOM_XO);
            // Gives 5000 for 10 years in pasture, 4900 for 9 years and 4100 for 1 year.
            double SOM_Expt = 5000 - (10 - yearsInPasture) * 100;


            // Output fields
            MonthDataDouble mineralisationSoilOrganicMatter = _budget.MineralisationSoilOrganicMatter;
            // Local names for the budget's monthly output series. The balance further down reads
            // these series back through _budget directly.
            MonthDataDouble nitrogenFixation = _budget.NitrogenFixation;
            MonthDataDouble nitrogenUptake = _budget.Uptake;
            MonthDataDouble residueAccumulation = _budget.Residue;
            MonthDataDouble nitrogenIrrigation = _budget.IrrigationIn;
            MonthDataDouble fertiliserNitrogenInput = _budget.FertiliserNutrients;
            MonthDataDouble fertiliserNitrogenVolatisation = _budget.FertiliserNVolatisation;
            MonthDataDouble nitrogenRainFall = _budget.RainNutrients;
            MonthDataDouble denitrification = _budget.Denitrification;
            MonthDataDouble nitrogenLeachOut = _budget.LeachOut;
            MonthDataDouble immobilisation = _budget.Immobilisation;
            MonthDataDouble nitrogenMineralisation = _budget.Mineralisation;
            MonthDataDouble mineralNitrogen = _budget.Shortage;

            // Water Pools
            double proportionDenitrificationDue2Sand = 0.05;
            // Starts at 50 and is replaced at the end of each month by that month's
            // Mineralisation. It carries the mineral N pool from month to month and across crop
            // years, and it also scales denitrification.
            double nitrogenMineralisationKG = 50;

            // Denitrification N loss
            double waterN1 = 0.2 * BlockModelHelper.GetOtherRootNutrientFactor(NutrientEnum.N);
            // The fast residue pool's release rate is scaled by the root nutrient factor for N.
            // The slow pool uses a flat 0.2.
            double waterN2 = 0.2;

            // loss from residue
            double denitrificationFactor = 0.5;

            double nitrogenFromMineralisationOwen;
            double nitrogenFromMineralisationResidue;
            double soilWater = 0;
            double soilWaterFactor = 0;

            // Two years for average of the minius 1 year determination
            CropYearData minusOneYear = new CropYearData();
            // Residue pools for each crop year and month: minusOneYear is the fast pool, released
            // with water and temperature, and minusTwoYear is the slow pool, released at a fixed
            // rate.
            CropYearData minusTwoYear = new CropYearData();

            // Every crop year overwrites the same twelve monthly budget entries, so the budget is
            // left holding the last year's values. Only the residue pools and
            // nitrogenMineralisationKG carry results between years.
            for (int year = 0; year < CropYearData.CROP_YEARS; year++)
            {
                // cycle through all months
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Get Water
                    soilWater = Math.Min(soilWaterContentByMonth[month] / _soilWater.FieldCapacity, 1);
                    // Despite its name, soilWaterFactor holds the climate temperature function for
                    // the month. soilWater is the ratio to field capacity, capped at 1.
                    soilWaterFactor = Climate.GetFTemp(Climate.MonthlyTemperature[month]);

                    // Nitrogen In 
                    fertiliserNitrogenInput[month] = fertiliserApplied[month];
                    fertiliserNitrogenVolatisation[month] = fertiliserVolatisation[month];
                    nitrogenIrrigation[month] = irrigationApplied[month];
                    // SOM mineralisation is SOM_Expt times the Devit rate, scaled by the water
                    // ratio and the temperature factor.
                    mineralisationSoilOrganicMatter[month] = SOM_Expt * MineralisationSOM_Devit * soilWater * soilWaterFactor;

                    // Nitrogen Out
                    double uptake = nitrogenUptakeFromPasture[month];
                    // Total uptake is pasture uptake raised by 30% plus tree uptake.
                    // Immobilisation is 40% of pasture uptake only.
                    nitrogenUptake[month] = (uptake * 1.3) + nitrogenUptakeFromTrees[month];
                    immobilisation[month] = uptake * .4;
                    // The annual fixation is spread over the months by the helper's proportion for
                    // each month.
                    nitrogenFixation[month] = annualNitrogenFixation * BlockModelHelper.GetProportionOfNitrogenFixation(month);
                    nitrogenRainFall[month] = rains;

                    // compute the residue
                    residueAccumulation[month] = 0;
                    // Either way the fast pool gets 30% of pasture uptake. The slow pool gets
                    // 48.9% of uptake in grazed months and the full uptake in other months.
                    if (_isAnimalGrazing[month])
                    {
                        minusOneYear[year][month] = uptake * 0.3;
                        minusTwoYear[year][month] = uptake * 0.489;
                    }
                    else
                    {
                        minusOneYear[year][month] = uptake * 0.3;
                        minusTwoYear[year][month] = uptake * 1;
                    }

                    // Now we need to calcualte minus One year and Minus Two Year, this requires
                    // working our way back to work out how much is being mineralised.
                    nitrogenFromMineralisationOwen = 0;
                    // Residue is reset to 0 for this month just above, and it collects every
                    // release from the pools in the loop below.
                    nitrogenFromMineralisationResidue = 0;
                    // In year 0 only the months that compare lower than the current month are
                    // released. From year 1 onward, year 0's pools are released in all twelve
                    // months, while later years' pools release only months before the current one.
                    // For example, in year 2, March draws down all of year 0, plus January and
                    // February of years 1 and 2.
                    for (int yr = 0; yr <= year; yr++)
                    {
                        // if we are the same year then we must go at least one back, there
                        // is no minus one year. If we are one up from the overall entry point
                        // then we only need to go back one
                        foreach (MonthEnum monthCycle in MonthEnumEnumerator.GetValues())
                        {
                            // going back only applies to the start year
                            if (monthCycle < month || (year > 0 && yr == 0))
                            {
                                // Each pass removes part of what is left, so a pool shrinks every
                                // time it is visited. The slow release is pool*0.2*0.5, so a slow
                                // pool of 10 releases 1 and keeps 9.
                                nitrogenFromMineralisationOwen = minusOneYear[yr][monthCycle] * waterN1 * soilWater * soilWaterFactor;
                                nitrogenFromMineralisationResidue = minusTwoYear[yr][monthCycle] * waterN2 * denitrificationFactor;

                                // mineralised nitrogen
                                minusOneYear[yr][monthCycle] = minusOneYear[yr][monthCycle] - nitrogenFromMineralisationOwen;
                                // If the release is larger than the pool, the overshoot is taken
                                // back off the release and the pool is set to 0, so no more comes
                                // out than the pool held.
                                if (minusOneYear[yr][monthCycle] < 0)
                                {
                                    nitrogenFromMineralisationOwen = nitrogenFromMineralisationOwen + minusOneYear[yr][monthCycle];
                                    minusOneYear[yr][monthCycle] = 0;
                                }

                                // The slow pool gets the same clamp, so the pool never goes
                                // negative.
                                minusTwoYear[yr][monthCycle] = minusTwoYear[yr][monthCycle] - nitrogenFromMineralisationResidue;
                                if (minusTwoYear[yr][monthCycle] < 0)
                                {
                                    nitrogenFromMineralisationResidue = nitrogenFromMineralisationResidue + minusTwoYear[yr][monthCycle];
                                    minusTwoYear[yr][monthCycle] = 0;
                                }
                                // This adds to the current month, not to monthCycle, so releases
                                // from every earlier pool pile up in this month's residue.
                                _budget.Residue[month] = (_budget.Residue[month] + (nitrogenFromMineralisationOwen + nitrogenFromMineralisationResidue));

                            }
                        }
                    }

                    // Denitrification
                    double denitrificationProportion = Math.Max((soilWater - BlockModelHelper.DENIT_B) / (1 - BlockModelHelper.DENIT_B), 0);
                    // The proportion is 0 until soil water passes DENIT_B and rises linearly to 1
                    // at field capacity. It is then applied to 5% of the carried mineral pool and
                    // to half the temperature factor.
                    denitrification[month] = nitrogenMineralisationKG * proportionDenitrificationDue2Sand * denitrificationProportion * (soilWaterFactor / 2);

                    // Nitrogen leached out 
                    // 0.941 coefficient comes from a linear relationship between day fraction drained (x) and exponent to water stress (y)
                    // this was determined from a linear regression where x was known, y was iterated to best fit
                    double dayFractionDrained = Math.Min((LeachFactorEffectOfSoilN * Math.Pow(drainageByMonth[month] / _soilWater.PotentialAvailableWater, BlockModelHelper.LEACH_B)), 0.7);

                    // Net N before leaching: the carried pool plus fertiliser, irrigation,
                    // residue, SOM and rain, minus volatilisation, denitrification, uptake and
                    // immobilisation. Fixation is left out of this sum. The drained day fraction
                    // above is capped at 0.7.
                    _budget.LeachOut[month] = nitrogenMineralisationKG + _budget.FertiliserNutrients[month] + _budget.IrrigationIn[month] + _budget.Residue[month] +
                        _budget.MineralisationSoilOrganicMatter[month] + _budget.RainNutrients[month] - _budget.FertiliserNVolatisation[month] - _budget.Denitrification[month] - _budget.Uptake[month] -
                        _budget.Immobilisation[month];

                    // If we have leaching then carry on otherwise apply a portion
                    if (_budget.LeachOut[month] > 0)
                    {
                        // With a surplus, the fraction of the month that drained sets how much of
                        // it leaches.
                        _budget.LeachOut[month] = _budget.LeachOut[month] * dayFractionDrained;
                    }
                    else // apply a portion
                    {
                        // With no surplus, a small leach is still charged: one tenth of the
                        // fraction times pool, fertiliser and residue less volatilisation. For
                        // example, a fraction of 0.5 and a sum of 60 gives 3.
                        _budget.LeachOut[month] = (dayFractionDrained * (nitrogenMineralisationKG + _budget.FertiliserNutrients[month] + _budget.Residue[month] - _budget.FertiliserNVolatisation[month])) * 0.1;
                    }

                    // Available N does include fixation and subtracts leaching, but not uptake.
                    // The next line sets the shortage to max(uptake - nAvailable - fixation, 0).
                    double nAvailable = nitrogenMineralisationKG + _budget.FertiliserNutrients[month] + _budget.IrrigationIn[month] + _budget.Residue[month] + _budget.MineralisationSoilOrganicMatter[month] + _budget.NitrogenFixation[month] + _budget.RainNutrients[month] - _budget.FertiliserNVolatisation[month] - _budget.Denitrification[month] - _budget.LeachOut[month] - _budget.Immobilisation[month];

                    // Determine the shortage
                    _budget.Shortage[month] = Math.Max(_budget.Uptake[month] - nAvailable - _budget.NitrogenFixation[month], 0);

                    // Determine what is available - this ties into the rest of the calculations
                    _budget.Mineralisation[month] = nitrogenMineralisationKG + _budget.Shortage[month] + _budget.FertiliserNutrients[month] + _budget.IrrigationIn[month] + _budget.Residue[month] + 
                        _budget.MineralisationSoilOrganicMatter[month] + _budget.NitrogenFixation[month] + _budget.RainNutrients[month] - _budget.FertiliserNVolatisation[month] - 
                        _budget.Denitrification[month] - _budget.LeachOut[month] - _budget.Uptake[month] - _budget.Immobilisation[month];

                    // Anything under 0.001, negatives included, is moved into the shortage. For
                    // example, a mineralisation of -4 with a shortage of 2 gives a shortage of 6
                    // and a pool of 0.
                    if (_budget.Mineralisation[month] < 0.001)
                    {
                        _budget.Shortage[month] = _budget.Shortage[month] - _budget.Mineralisation[month];
                        _budget.Mineralisation[month] = 0;
                    }
                    // This month's remaining mineral N becomes the starting pool for the next
                    // month, or for the next crop year after the last month.
                    nitrogenMineralisationKG = _budget.Mineralisation[month];
                }
            }
        }

        /// <summary>
        /// Does the block have a dyke that prevents water run off
        /// </summary>
        /// <param name="month"></param>
        /// <returns></returns>
        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            // The understorey never has a border dyke in any month.
            return false;
        }

        /// <summary>
        /// Apply the water balance, do not override for now until we can establish the water model
        /// </summary>
        protected override void ApplyWaterBalance()
        {
            // Only the totals are zeroed. Because TotalIrrigation is 0 after Calculate, the
            // irrigated flag passed to the urine model is false.
            Budget.TotalDrainage = 0;
            Budget.TotalIrrigation = 0;
        }

        /// <summary>
        /// This and the other empty overrides below stop the base calculation from writing to the
        /// understorey budget.
        /// </summary>
        protected override void ApplyImmobilisation()
        {
            // do nothing
        }

        protected override void ApplyEffluentIn()
        {
            // do nothing
        }

        protected override void ApplyIrrigationIn()
        {
            // do nothing
        }

        protected override void ApplySlowReleaseIn()
        {
            // do nothing
        }

        protected override void ApplyBalanceOfNutrients()
        {
            // do nothing
        }

        /// <summary>
        /// The balance is 0 for every nutrient.
        /// </summary>
        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            return 0;
        }

        protected override void ApplyFertiliser()
        {
            // do nothing
        }

        protected override void ApplyNitrogenFixation()
        {
            // do nothing
        }

        protected override void ApplyNitrogenModel()
        {
            // do nothing: the fruit block runs the understorey's model through CalculateNitrogenModel
        }

        /// <summary>
        /// Tree uptake is counted only over the pasture share under the crop, plus 0.1 for the
        /// spray zone. For example, an annual uptake of 100 with a month's proportion of 0.1, Mixed
        /// understorey and crop cover 0.8 gives 100*0.1*(0.3+0.1) = 4.
        /// </summary>
        private MonthDataDouble GetNitrogenUptakeFromTrees(double annualNitrogenUptake, double cropCover)
        {
            MonthDataDouble growthN = new MonthDataDouble();

            // Account for the pasture in the direct spray zone
            double pastureInCrop = GetPastureInCrop(_parent.Management.UnderStorey, cropCover) + .1;

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                growthN[month] = annualNitrogenUptake * _parent.HorticulturalSystem.GetPropNUptake(month) * pastureInCrop;
            }
            return growthN;
        }

        /// <summary>
        /// Returns 1 with no understorey, 9 if cultivated at establishment and 10 otherwise. These
        /// set both the Owen rate and SOM_Expt.
        /// </summary>
        private int GetYearsInPasture()
        {
            int yearsInPasture = 0;
            if (_parent.Management.UnderStorey == UnderStoreyEnum.None)
            {
                yearsInPasture = 1;
            }
            else if (_parent.Management.IsCultivatedAtEstablishment)
            {
                yearsInPasture = 9;
            }
            else
            {
                yearsInPasture = 10;
            }
            return yearsInPasture;
        }

        /// <summary>
        /// Returns 60 unless the block was cultivated at establishment. In that case it is tree age
        /// in months, capped at 60, so a tree aged 2 gives 24.
        /// </summary>
        private int GetMonthsAfterCultivation()
        {
            int monthsAfterCultivation = 60;
            if (_parent.Management.IsCultivatedAtEstablishment)
            {
                monthsAfterCultivation = Math.Min(_parent.Management.TreeAge * 12, 60);
            }

            return monthsAfterCultivation;
        }

        /// <summary>
        /// Each month's fertiliser N is the sum of the entries in that month's nitrogen analysis.
        /// </summary>
        private MonthDataDouble GetNitrogenFertiliser()
        {
            MonthDataDouble fertiliserApplied = new MonthDataDouble();
            foreach (MonthEnum monthCycle in MonthEnumEnumerator.GetValues())
            {
                fertiliserApplied[monthCycle] = FertiliserManager.AnalysisOfNitrogen.Get(monthCycle).Sum();
            }
            return fertiliserApplied;
        }

        /// <summary>
        /// The manager's nitrogen concentration is read once and applied to each month's irrigation
        /// amount through the static GetConcentration.
        /// </summary>
        private MonthDataDouble GetIrrigationApplied()
        {
            MonthDataDouble irrigationApplied = new MonthDataDouble();
            double concIrrigation = IrrigationManager.GetNitrogenConcentration();
            foreach (MonthEnum monthCycle in MonthEnumEnumerator.GetValues())
            {
                irrigationApplied[monthCycle] = TalbeVio.Farm.Block.Irrigation.IrrigationManagement.GetConcentration(Irrigation[monthCycle], concIrrigation);
            }
            return irrigationApplied;
        }

        /// <summary>
        /// Daily rainfall is monthly rainfall divided by the days in the month. The cover factor
        /// comes from the parent's horticultural system rather than from this block's GetKCover,
        /// which is always 1.
        /// </summary>
        private MonthDataDouble GetFertiliserVolatisation()
        {
            // Volatisation
            MonthDataDouble fertiliserVolatisation = new MonthDataDouble();
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                fertiliserVolatisation[month] = FertiliserManager.CalculateNitrogenVolatility(FertiliserManager.AnalysisOfNitrogen.Get(month), Climate.MonthlyTemperature[month], 
                    GetSoilData(SoilDataEnum.soiSand), SoilWaterContent[month], _soilWater.FieldCapacity, 
                        Climate.MonthlyRainFall[month] / CalendarHelper.DaysInMonth(month), _parent.HorticulturalSystem.GetKCover(month), false);
            }
            return fertiliserVolatisation;
        }

        /// <summary>
        /// Uptake is dry matter times its N percentage. For example, 1000 of dry matter at 3.5%
        /// gives 35.
        /// </summary>
        private MonthDataDouble GetNitrogenUptakeFromPasture(MonthDataDouble monthlyDryMatterYield)
        {
            // Nitrogen Uptake from Pasture 
            MonthDataDouble nitrogenUptakeFromPasture = new MonthDataDouble();
            foreach (MonthEnum monthCycle in MonthEnumEnumerator.GetValues())
            {
                nitrogenUptakeFromPasture[monthCycle] = (monthlyDryMatterYield[monthCycle] * _parent.PastureNitrogenConcentration[monthCycle]) / 100;        
            }
            return nitrogenUptakeFromPasture;
        }



        #region Leaching Calculations

        /// <summary>
        /// Run-off propensity is set on the soil before any urine is modelled. Temperature factors
        /// and urine uptake factors are worked out once for all enterprises. The urine model is
        /// given HardGraze 1 and the monthly denitrification emission proportions.
        /// </summary>
        private UrineModel CalculateLeachingLosses(List<EnterpriseUrine> urineDeposited, MonthDataDouble pastureAddedNitrogen, bool hasBorderDyke, double totalIrrigation)
        {
            double savedVolatisation = 0;
            double savedDenitrification = 0;
            double savedLeaching = 0;
            double urineVolatisation = 0;
            double urineDenitrification = 0;
            double urineLeachOut = 0;
            MonthDataDouble temperatureFactor = new MonthDataDouble();

            Soil.CalculateRunOffPropensity(this, Soil.Drainage.ProportionDrained);

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                temperatureFactor[month] = Climate.GetFTemp(Climate.MonthlyTemperature[month]);
            }

            MonthDataDouble denitrificationProportion = GreenhouseGasEmissions.EmissionFactors.Denitrication.GetAsProportion();
            UrineModel urineModel = new UrineModel(FarmManager, denitrificationProportion);
            UrineModel.EnterpriseNitrogenLossFactorArgs lossFactorArgs = new UrineModel.EnterpriseNitrogenLossFactorArgs() { HardGraze = 1 };
            MonthDataDouble urineUptakeFactors = GetUrineUptakeFactors(Climate.MonthlyTemperature);

            foreach (EnterpriseUrine enterpriseUrine in urineDeposited)
            {
                // The leaching factor is set for each enterprise before its months are run.
                lossFactorArgs.SetLeachingFactor(enterpriseUrine.Enterprise);

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    double urineNitrogen = enterpriseUrine.Nutrients[month][NutrientEnum.N].Value;
                    if (urineNitrogen > 0)
                    {
                        // Only months with positive urine N call the model. Each call fills the
                        // six ref totals, which are then added into the parent.
                        urineModel.GetMonthUrineNitrogenLosses(month, Climate, _soilWater, SoilWaterContent, urineNitrogen, 0, 0, lossFactorArgs, (Budget.TotalIrrigation > 0),
                            BlockModelHelper.CalculateDenitrificationPuggingFactorTime(this, month, _isAnimalGrazing[month]), Soil.Settings.NImmobilisationPotential,
                            GreenhouseGasEmissions.EmissionFactors.Denitrication[month], pastureAddedNitrogen, temperatureFactor, urineUptakeFactors, Drainage,
                            _waterTranspirationLoss, Climate.MonthlyPET, ref savedVolatisation, ref savedDenitrification, ref savedLeaching,
                            ref urineVolatisation, ref urineDenitrification, ref urineLeachOut);

                        // These lines add into the parent's totals instead of replacing them, so
                        // every call adds on top of what is already there.
                        _parent.Budget.UrineVolatisation[NutrientEnum.N].Value += urineVolatisation;
                        _parent.Budget.UrineDenitrification[NutrientEnum.N].Value += urineDenitrification;
                        _parent.Budget.UrineLeachOut[NutrientEnum.N].Value += urineLeachOut;

                        _parent.NitrogenSaved.Volatisation += savedVolatisation;
                        _parent.NitrogenSaved.Dentrification += savedDenitrification;
                        _parent.NitrogenSaved.Leaching += savedLeaching;

                        ((BlockLineChartReportType)_parent.ChangeInNPoolsReport).GetSeries("Volatilisation").AddToPoint(month, urineVolatisation);
                        ((BlockLineChartReportType)_parent.ChangeInNPoolsReport).GetSeries("Denitrification").AddToPoint(month, urineDenitrification);
                        ((BlockLineChartReportType)_parent.ChangeInNPoolsReport).GetSeries("Leaching").AddToPoint(month, urineLeachOut);
                    }
                }
            }

            // Ca urine leaching is overwritten with 0.786 of the parent's whole N urine leach
            // total, not just this call's share. K is added on top.
            _parent.Budget.UrineLeachOut[NutrientEnum.Ca].Value = _parent.Budget.UrineLeachOut[NutrientEnum.N].Value * 0.786;
            _parent.Budget.UrineLeachOut[NutrientEnum.K].Value += CalculateLeachingPotassium(urineDeposited, hasBorderDyke);

            return urineModel;
        }

        /// <summary>
        /// Leaching is 0 when there is no drainage at all. Otherwise each month's urine K is
        /// weighted by that month's share of total drainage, so a month with 25 of 100 drains a
        /// quarter.
        /// </summary>
        private double CalculateLeachingPotassium(List<EnterpriseUrine> depositedUrine, bool hasBorderDyke)
        {
            double totalDrainage = Drainage.Sum();
            if (totalDrainage > 0)
            {
                double potassiumLeached = 0;
                // Available K combines the soil test value, converted by QTK_Conv, with the
                // parent's fertiliser K. The loss factor then comes from this, the leach
                // potential, the soil and the border dyke flag.
                double potassiumAvailable = _parent.Soil.Tests.QTK * SoilData.QTK_Conv + _parent.Budget.FertiliserNutrients[NutrientEnum.K].Value;
                double leachPotential = CalculatePotassiumLeachPotential();
                double lossFactor = BlockModelHelper.CalculatePotassiumLossFactor(Soil, leachPotential, potassiumAvailable, hasBorderDyke);

                foreach (EnterpriseUrine enterpriseUrine in depositedUrine)
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        double urinePotassium = enterpriseUrine.Nutrients[month][NutrientEnum.K].Value;
                        if (urinePotassium > 0)
                        {
                            potassiumLeached += urinePotassium * lossFactor * enterpriseUrine.Enterprise.PotassiumLossFactorFromUrine * Drainage[month] / totalDrainage;
                        }
                    }
                }
                return potassiumLeached;
            }

            return 0;
        }

        /// <summary>
        /// Builds one entry per enterprise in the parent's movements, even when its urine is 0,
        /// copying only N and K.
        /// </summary>
        private List<EnterpriseUrine> CalculateUrineDepositedOnBlock()
        {
            List<EnterpriseUrine> depositedUrine = new List<EnterpriseUrine>();

            foreach (BlockEnterprise blockEnterprise in _parent.EnterpriseMovement)
            {
                EnterpriseUrine enterpriseUrine = new EnterpriseUrine(blockEnterprise.Enterprise);
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    enterpriseUrine.Nutrients[month][NutrientEnum.N].Value = blockEnterprise.UrineDeposited[month][NutrientEnum.N].Value;
                    enterpriseUrine.Nutrients[month][NutrientEnum.K].Value = blockEnterprise.UrineDeposited[month][NutrientEnum.K].Value;
                }
                depositedUrine.Add(enterpriseUrine);
            }

            return depositedUrine;
        }

        private List<EnterpriseUrine> CalculateUrineDepositedGeneralisedAnimal(MonthDataDouble dryMatterYieldPerMonth)
        {
            // A crop cover of 0 is raised to 0.1, so the grazed share becomes (1-K)*0.1 + 0.9.
            double cropCover = _parent.GetCropCoverAtAge();
            if (cropCover == 0)
            {
                cropCover = 0.1;
            }

            LivestockEnterprise enterprise = _parent.CreateGeneralisedEnterprise();
            // Without a generalised enterprise the list is empty, so no urine losses are added.
            if (enterprise == null)
            {
                return new List<EnterpriseUrine>();
            }

            EnterpriseUrine enterpriseUrine = new EnterpriseUrine(enterprise);
            MonthDataDouble grazedProportion = new MonthDataDouble();
            double dryMatterEaten = 0;

            // Proportion of pasture available to the animals
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Animals graze all of the open ground plus the uncovered part under the crop. For
                // example, cover 0.6 with a K cover of 0.5 gives 0.5*0.6 + 0.4 = 0.6.
                grazedProportion[month] = (1 - _parent.HorticulturalSystem.GetKCover(month)) * cropCover + (1 - cropCover);
            }

            // If every month gives 0, a flat 0.1 is used in all months instead.
            if (grazedProportion.Sum() == 0)
            {
                grazedProportion = new MonthDataDouble(0.1);
            }

            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                dryMatterEaten = dryMatterYieldPerMonth[month] * grazedProportion[month];
                // For example, 1000 eaten at 3% N gives 30, of which 0.7 is excreted (21), and
                // 0.73 of that goes to urine (15.33). K uses the same 0.7 but no 0.73 split.
                enterpriseUrine.Nutrients[month][NutrientEnum.N].Value = dryMatterEaten * _parent.PastureNitrogenConcentration[month] / 100 * 0.7 * 0.73;
                enterpriseUrine.Nutrients[month][NutrientEnum.K].Value = dryMatterEaten * _parent.PastureNutrientConcentration[NutrientEnum.K].Value / 100 * 0.7;
            }

            return new List<EnterpriseUrine>() { enterpriseUrine };
        }

        /// <summary>
        /// Holds one enterprise's urine N and K for each month, together with a leaching factor
        /// fixed when the object is constructed.
        /// </summary>
        internal class EnterpriseUrine
        {
            public double LeachingFactor { get; protected set; }
            public LivestockEnterprise Enterprise { get; private set; }
            public MonthDataNutrient Nutrients { get; private set; }

            public EnterpriseUrine(LivestockEnterprise enterprise)
            {
                this.Enterprise = enterprise;
                Nutrients = new MonthDataNutrient();
                SetLeachingFactor();
            }

            private static EnterpriseUrine _null = null;

            /// <summary>
            /// Created on first use and shared after that: a sheep enterprise with its leaching
            /// factor set to 0.
            /// </summary>
            public static EnterpriseUrine Null
            {
                get
                {
                    if (_null == null)
                    {
                        _null = new EnterpriseUrine(new TalbeVio.Enterprise.Sheep.SheepEnterprise());
                        // Special setting, the rest don't matter
                        _null.LeachingFactor = 0;
                    }

                    return _null;
                }
            }

            /// <summary>
            /// Beef blends 0.75 for males with 1 for the rest, so 40% male gives 0.3 + 0.6 = 0.9.
            /// Dairy and dairy replacements get 1, and every other enterprise gets 0.5.
            /// </summary>
            private void SetLeachingFactor()
            {
                // Updated values 15/7/2015 - be under half of normal
                if (Enterprise is TalbeVio.Enterprise.Beef.BeefEnterprise == true)
                {
                    LeachingFactor = ((0.75) * Enterprise.PercentageOfMale / 100.0) + ((1) * (1 - (Enterprise.PercentageOfMale / 100.0)));
                }
                else if (Enterprise is TalbeVio.Enterprise.Dairy.DairyEnterprise == true || Enterprise is TalbeVio.Enterprise.Dairy.DairyReplacementEnterprise == true)
                {
                    LeachingFactor = 1;
                }
                else
                {
                    LeachingFactor = 0.5;
                }
            }

        }
     
        #endregion
    }
}
