/*
 * Computes the yearly nutrient budget of a flat cut-and-carry block from its soil, climate,
 * irrigation, fertiliser, effluent and harvested dry matter. The constructor turns the block's
 * schema data into area, soil and climate. PreCalculate zeroes the water totals, applies
 * fertiliser and rain nutrients and sets up the charts. Calculate then runs a fixed chain of Apply
 * steps, where later steps read budget fields and monthly arrays that earlier ones filled. At its
 * centre is a month-by-month soil mineral nitrogen pool run across several crop years, whose
 * base-year results feed the budget. The budget, comment and other-values reports are appended to
 * the block's report list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalbeVio;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Effluent;
using TalbeVio.Farm.Geographic;
using TalbeVio.Generic.Calendar;
using TalbeVio.GreenhouseGasAndEnergy;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.CutAndCarry
{
    /// <summary>
    /// Block model whose overrides fix the topography as flat, the canopy cover factor as 1 and the
    /// clover share as 0.15, and replace the shared nitrogen, irrigation, immobilisation and
    /// greenhouse gas steps with cut-and-carry versions.
    /// </summary>
    internal class CutCarryBlock : BaseBlock
    {
        /// <seealso cref="BlockType"/>
        private CutAndCarryBlockType _block = default(CutAndCarryBlockType);

        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.CutAndCarry; }
        }

        public sealed override BlockType Block
        {
            get { return this._block; }
        }

        public override SlopeEnum Topography
        {
            get { return SlopeEnum.Flat; }
        }

        /// <summary>
        /// Reads the crop through a cast of Block back to CutAndCarryBlockType. The layer count
        /// chosen in GetStoneDepthAndLayers depends on this value.
        /// </summary>
        public override PastureTypeEnum TypeOfPastureApplied
        {
            get { return (this.Block as CutAndCarryBlockType).PerennialCrop; }
        }

        /// <summary>
        /// Monthly nitrogen fixation, replaced each run by ApplyNitrogenFixation and read month by
        /// month by ApplyNitrogenModel as atmospheric input, so fixation has to be applied first.
        /// </summary>
        private MonthDataDouble _pastureNitrogenFixation = new MonthDataDouble();

        /// <summary>
        /// Monthly water loss series given to the runoff, pasture proportion and fixation
        /// calculations, which all receive the same instance.
        /// </summary>
        private MonthDataDouble _waterTranspirationLoss = new MonthDataDouble();

        public CutCarryBlock(CutAndCarryBlockType block, FarmManagement farmManager)
            : base(farmManager)
        {
            this._block = block;
            // Area comes from the block's PhysicalStructureType view, in hectares.
            this.Area = ((PhysicalStructureType)this.Block).Area_ha;
            // Soil data is built only when the block carries a soil description. The soil test,
            // stone depth, nitrogen and immobilisation steps all read this.Soil.
            if (this.Block.Soil != null)
            {
                this.Soil = new SoilData(this.Block.Soil);
            }
            // Region is set before the climate is built. The climate also uses DistanceFromCoast
            // and the fixed flat topography.
            this.Region = farmManager.Region;
            this.Climate = new ClimateData(this.Block.Climate, farmManager.Region, this.DistanceFromCoast, this.Topography);
        }

        public override TalbeVio.Reports.ParametersSectionItemReportType CreateParameterReport()
        {
            return new CutAndCarryParameterReport(this).CreateReport(string.Empty);
        }

        /// <summary>
        /// Blends the two soil group test sets as the full dairy values plus half the non-dairy
        /// values. For example, a dairy test of 30 and a non-dairy test of 20 give 30 + 10 = 40.
        /// The hasDairy argument is not used.
        /// </summary>
        public override CompositeNutrient GetDefaultSoilTestNutrients(bool hasDairy)
        {
            var nutrientsDairy = SoilModel.GetSoilTestForDairy(this.Soil.Description.SoilGroup);
            var nutrientsNonDairy = SoilModel.GetSoilTestForNonDairy(this.Soil.Description.SoilGroup).DivideEquals(2.0);
            return nutrientsDairy.PlusEquals(nutrientsNonDairy);
        }

        /// <summary>
        /// Works out runoff, irrigation and effluent inputs, derives the nitrogen concentration of
        /// the removed pasture, and passes it with fertiliser K to the supplement removal. Effluent
        /// stays an empty composite unless effluent is applied to the block.
        /// </summary>
        public void CalculatePastureRemovedConcentration(OverseerAnalysisTypeScenarioManagement management, bool effluentDistributed)
        {
            var proportionOfDrainage = this.GetProportionOfDrainage();
            this.WaterRunOff = this.CalculateWaterRunOff(proportionOfDrainage, this._waterTranspirationLoss);
            this.ApplyIrrigationIn();
            var effluent = new CompositeNutrient();
            if (this.IsEffluentApplied())
            {
                // When effluent is distributed, the block's own liquid effluent budget is applied
                // and used. Otherwise a default liquid effluent from the effluent system stands in
                // for it.
                if (effluentDistributed)
                {
                    this.ApplyEffluentIn();
                    effluent = this.Budget.EffluentLiquid;
                }
                else
                {
                    effluent = this.EffluentSystem.CreateDefaultLiquidEffluent();
                }
            }
            // Monthly pasture proportions are filled by reference inside the concentration call.
            // The clover share is the fixed 0.15, and the drainage class comes from the current
            // soil profile.
            var pastureProportionPerMonth = new MonthDataDouble();
            var pastureRemovedPerHaN = this.CalculatePastureNutrientConcentration(
                0.0, effluent, ref pastureProportionPerMonth, this.GetCloverContent(), this.GetCurrentProfileDrainageClass());

            this.SupplementRemoval.DistributeNutrients(this, pastureRemovedPerHaN, 
                                                    this.Budget.FertiliserNutrients[NutrientEnum.K].Value, management);
        }

        /// <summary>
        /// Order matters here: soil water capacity comes before the water balance, and rain
        /// nutrients are written into Budget.RainNutrients, which the nitrogen model later divides
        /// by 12 for each month. The charts are set up for one year.
        /// </summary>
        public override void PreCalculate()
        {
            this.CalculateSoilWaterCapacity();
            this.ApplyWaterBalance();
            this.ApplyFertiliser();
            this.CalculateRainNutrients(this.Budget.RainNutrients);
            this.SetUpLineCharts(1);
        }

        /// <summary>
        /// Runs the full budget. Effluent and irrigation inputs and fertiliser volatilisation come
        /// before the nitrogen model, which reads them. Pasture proportion and fixation must also
        /// come before it. Slow release follows the irrigation wash steps because it uses their K
        /// values. Immobilisation follows the nitrogen model because it scales P and S from the N
        /// immobilisation the model accumulates. FinaliseBudget must run before the comments, since
        /// the pasture comments look up the budget report it adds.
        /// </summary>
        public override void Calculate()
        {
            var proportionOfDrainage = this.GetProportionOfDrainage();
            this.WaterRunOff = this.CalculateWaterRunOff(proportionOfDrainage, this._waterTranspirationLoss);

            this.ApplyEffluentIn();
            this.ApplyIrrigationIn();
            this.ApplyFertiliserVolatisation();
            this.ApplyIrrigationOutWashed();
            this.CalculateMonthlyPastureProportion(this._pastureProportionPerMonth, this._waterTranspirationLoss, this.GetCloverContent());
            this.ApplyNitrogenFixation();

            this.ApplySlowReleaseIn();
            this.ApplyNitrogenModel();
            this.ApplyLeachOut(false, false);
            this.ApplyNutrientRunOff();
            this.ApplyImmobilisation();
            this.ApplyBalanceOfNutrients();
            this.ApplyGreenhouseGasEnergy();
            this.FinaliseBudget();
            this.AddCommentsReport();
            this.AddOtherValuesReport();
            this.AddLineChartReports();
        }

        /// <summary>
        /// Electricity is the default cut-and-carry factor times the block area, plus whatever the
        /// base method computes from the three irrigation depths.
        /// </summary>
        public override double GetBlockElectricity(double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
        {
            var emissionFactors = this.FarmManager.GreenHouseGasEmissionFactors;
            var emissionsElectricity = emissionFactors.CO2CutCarryDefaultElectricity * this.Area;
            return emissionsElectricity + base.GetBlockElectricity(mmIrrigationCentre, mmIrrigationRotorainer, mmIrrigationKline);
        }

        public override void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            this.FuelDefaultUpdate(dieselDefault, petrolDefault);
        }

        public override IrrigationManagement CreateIrrigationManagement()
        {
            return this.CreateIrrigationManagement(this._block.IrrNutConcs);
        }

        protected override MonthDataDouble GetDairyFactoryIrrigation()
        {
            return this.FertiliserManager.GetDairyFactoryIrrigation(this);
        }

        /// <summary>
        /// A fixed runoff factor of 0.5 is placed on args before the base calculation reads it.
        /// </summary>
        protected override void CalculatePhosphorusLossFactor(EffluentLossArgs args, EffluentLossArgs moleArgs)
        {
            args.WaterRunOffFactor = 0.5;
            base.CalculatePhosphorusLossFactor(args, moleArgs);
        }

        /// <summary>
        /// The block stocking rate is passed to the base sulphur leaching as 0. The other arguments
        /// are passed through unchanged.
        /// </summary>
        protected override double CalculateLeachingOfSulphur(bool isDairy, bool isAnimal, double blockSR, int drainage, int aaec,
                                                   SlopeEnum topography, double rainSInput)
        {
            return base.CalculateLeachingOfSulphur(isDairy, isAnimal, 0, drainage, aaec, topography, rainSInput);
        }

        /// <summary>
        /// Cover factor is 1.0 for every month.
        /// </summary>
        protected override double GetKCover(MonthEnum month)
        {
            return 1.0;
        }

        /// <summary>
        /// Uses the default layer count for ryegrass and white clover and 6 layers for any other
        /// crop. An undefined stone depth becomes the 0.6 to 0.8 m band. With 6 layers, a deeper
        /// setting is capped at that band. The greater-than test relies on the declaration order of
        /// DepthLayersEnum.
        /// </summary>
        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
        {
            soilLayers = this.TypeOfPastureApplied == PastureTypeEnum.Ryegrasswhiteclover ? SoilData.SOIL_LAYERS : 6;
            if (this.Soil.Description.DepthToStones == DepthLayersEnum.Undefined)
            {
                depth = DepthLayersEnum.Item0608m;
                return;
            }
            if (soilLayers == 6 && this.Soil.Description.DepthToStones > DepthLayersEnum.Item0608m ||
                this.Soil.Description.DepthToStones == DepthLayersEnum.Undefined)
            {
                depth = DepthLayersEnum.Item0608m;
                return;
            }
            depth = this.Soil.Description.DepthToStones;
        }

        protected override void ApplyBalanceOfNutrients()
        {
            // Passes this block's two fixed coefficients, 0.75 and -0.03, to the shared balance
            // routine.
            this.ApplyBalanceOfNutrients(0.75, -0.03);
        }

        #region Nitrogen model

        /// <summary>
        /// Simulates soil mineral N month by month across all crop years. Each month adds
        /// fertiliser, organic decomposition, irrigation, soil organic matter mineralisation,
        /// residue release, fixation and rain. It then subtracts volatilisation, denitrification,
        /// drainage loss, the held-back share and plant uptake. The remainder carries into the next
        /// month as finalSoilN.
        /// </summary>
        protected override void ApplyNitrogenModel()
        {
            // Effluent concentrations are multiplied by 10 before they are used as decomposition
            // rates in CalculateOrganicDecomposition.
            var effluent = 10.0 * this._effluent.LiquidConcentration;
            var effluentsolid = 10.0 * this._effluent.SolidConcentration;
            var effluentimportedliquid = 10.0 * this._effluent.LiquidImportedConcentration;
            var effluentimportedsolid = 10.0 * this._effluent.SolidImportedConcentration;

            DepthLayersEnum depth = DepthLayersEnum.Undefined;
            int soilLayers = 0;
            this.GetStoneDepthAndLayers(ref depth, ref soilLayers);

            // Ceiling on the drainage loss coefficient, taken from subsoil clay, soil depth to
            // stones and texture.
            var excessLeachingN = this.CalculateLeachingFromSoil(this.Soil.ClaySubSoil, this.Soil.GetSoilDepth(depth),
                                                             this.Soil.Description.TextureGroup);

            // With swp fixed at 10, sfn = 10 * 45 / 100000 = 0.0045 and fnsw = 5000 - 100 * (10 -
            // 10) = 5000.
            var swp = 10;
            var sfn = (double)swp * 45 / 100000;
            var fnsw = 5000d - (100.0 * (10.0 - (double)swp));

            var decayTime = 120.0;

            // Monthly decay rates for residues. Root residue uses 0.2 times the N root factor,
            // further scaled by moisture and temperature. Stover uses bm * br = 0.2 * 0.5, so it
            // loses 10% of what remains each month.
            var bn = 0.2 * BlockModelHelper.GetOtherRootNutrientFactor(NutrientEnum.N);
            var bm = 0.2;
            var br = 0.5;

            double fertAnalysis;
            double lossDrainage;
            double finalStoverN;
            double finalRootN;
            double kTemp;
            double fc;
            double fertInput = 0;
            double rainInput;
            double lastyearFertAmount;
            double mineraliseN;
            double waterDrainage;
            double plantSubstituted;
            double leachingN;
            double volatCalc;
            double cropCoverFactor;
            // The soil mineral N pool starts at 10 and is carried forward from month to month.
            double finalSoilN = 10;
            double irrefactor;
            double denitrify;
            double plantMissingInput = 0;
            double otherNACTEqns = 0;
            double residueN = 0;
            double rainybacknitrogen = 0;
            double atmosphericN = 0;
            double moistureFactor = 0;
            var residualRootN = new CropYearData();
            var residualStoverN = new CropYearData();
            var yearLooper = 0;
            var otherOrganicN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentSolidN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentLiquidN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentWinterpadN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentPigN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentDairyN = new YearDataNutrient(CropYearData.CROP_YEARS);
            var effluentSolidInN = new YearDataNutrient(CropYearData.CROP_YEARS);

            // Copies every organic and effluent input into per-year working arrays. Each crop year
            // gets the same monthly effluent pattern, so decomposition can be summed over all
            // earlier months of all years.
            for (int year = CropYearData.CROP_YEARS - 1; year >= 0; year--)
            {
                otherOrganicN[year].Copy(this._otherOrganicN[year]);
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    effluentSolidN[year][month].Copy(this._effluent.SolidsOverMonth[month]);
                    effluentLiquidN[year][month].Copy(this._effluent.LiquidsOverMonth[month]);
                    effluentWinterpadN[year][month].Copy(this._effluent.WinteringPadLiquidsOverMonth[month]);
                    effluentPigN[year][month].Copy(this._effluent.ImportedPigOverMonth[month]);
                    effluentDairyN[year][month].Copy(this._effluent.ImportedDairyOverMonth[month]);
                    effluentSolidInN[year][month].Copy(this._effluent.SolidsImportedOverMonth[month]);
                }
            }
            // LeachOut and Immobilisation for N are reset here because the loop below adds
            // base-year months onto them.
            this.Budget.LeachOut[NutrientEnum.N].Value = 0.0;
            this.Budget.Immobilisation[NutrientEnum.N].Value = 0.0;
            // Years run from the last index down to 0, with twelve months each. yearLooper counts
            // months processed, so it marks the current month's position in that order.
            for (int year = CropYearData.CROP_YEARS - 1; year >= 0; year--)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    yearLooper++;
                    // Soil moisture as a fraction of field capacity, capped at 1. It scales
                    // mineralisation, residue decay and denitrification.
                    moistureFactor = Math.Min(this.kq[month] / this._soilWater.FieldCapacity, 1.0);
                    kTemp = this.Climate.GetFTemp(this.Climate.MonthlyTemperature[month]);
                    fertAnalysis = this.FertiliserManager.AnalysisOfNitrogen.Get(month).Sum() 
                        + this._otherInOrganicN[YearData.BASE_YEAR][month];

                    var yearLooper1 = 0;
                    lastyearFertAmount = 0;
                    fertInput = 0;
                    // Re-sums decomposition over every month processed so far, including the
                    // current one. The inner count runs in the same order as the outer loops and
                    // stops once it passes yearLooper. Other organic N goes into
                    // lastyearFertAmount, and all six effluent streams go into fertInput.
                    for (int year1 = CropYearData.CROP_YEARS - 1; year1 >= year; year1--)
                    {
                        foreach (MonthEnum month1 in MonthEnumEnumerator.GetValues())
                        {
                            if (++yearLooper1 <= yearLooper)
                            {
                                lastyearFertAmount += this.CalculateOrganicDecomposition(NutrientEnum.N, this._koOther[year1][month1], 0.5,
                                                                                    otherOrganicN[year1][month1]);
                                fertInput += this.CalculateOrganicDecomposition(NutrientEnum.N, effluentsolid, 0.5, effluentSolidN[year1][month1])
                                    + this.CalculateOrganicDecomposition(NutrientEnum.N, effluentimportedsolid, 0.5, effluentSolidInN[year1][month1])
                                    + this.CalculateOrganicDecomposition(NutrientEnum.N, effluent, 0.5, effluentLiquidN[year1][month1])
                                    + this.CalculateOrganicDecomposition(NutrientEnum.N, effluent, 0.5, effluentWinterpadN[year1][month1])
                                    + this.CalculateOrganicDecomposition(NutrientEnum.N, effluentimportedliquid, 0.5, effluentDairyN[year1][month1])
                                    + this.CalculateOrganicDecomposition(NutrientEnum.N, effluentimportedliquid, 0.5, effluentPigN[year1][month1]);
                            }
                        }
                    }
                    fertInput += this._effluent.InOrganicN[month];
                    // Irrigation N this month, from the month's irrigation amount and the managed
                    // N concentration.
                    irrefactor = IrrigationData.CalculateNutrientConcentration(this.kp[month], this.IrrigationManager.GetNitrogenConcentration());
                    // Mineralisation potential from soil organic matter at a fixed decay time of
                    // 120. It does not change from month to month.
                    mineraliseN = sfn * (BlockModelHelper.SOM_A * Math.Exp(-BlockModelHelper.SOM_B * decayTime) + BlockModelHelper.SOM_XO);

                    // Mineralisation slows as the mineral pool fills and stops at 100. It is cut
                    // further in proportion when less than 8000 of dry matter is removed. For
                    // example, a pool of 40 gives 0.6, and removing 4000 halves that to 0.3.
                    double pete = Math.Max(0, 1 - finalSoilN / 100);
                    if (this.SupplementRemoval.DryMatterRemoved < 8000)
                    {
                        pete *= (this.SupplementRemoval.DryMatterRemoved / 8000d);
                    }
                    finalRootN = fnsw * mineraliseN * moistureFactor * kTemp * pete;

                    // Monthly uptake is 1.3 times the removed N in this month's pasture share.
                    // Root and stover residues receive 0.2 and 0.1 of the same amount. For
                    // example, 200 removed with a 0.1 share gives uptake 26, root 4 and stover 2.
                    plantMissingInput = this.Budget.SupplementRemoved[NutrientEnum.N].Value 
                        * this._pastureProportionPerMonth[month] * 1.3;
                    atmosphericN = this._pastureNitrogenFixation[month];
                    rainybacknitrogen = this.Budget.RainNutrients[NutrientEnum.N].Value / 12;

                    residueN = 0;
                    residualRootN[year][month] = this.Budget.SupplementRemoved[NutrientEnum.N].Value * 
                        this._pastureProportionPerMonth[month] * 0.2;
                    residualStoverN[year][month] = this.Budget.SupplementRemoved[NutrientEnum.N].Value 
                        * this._pastureProportionPerMonth[month] * 0.1;

                    var plantn = plantMissingInput - residualRootN[year][month] - residualStoverN[year][month]
                        - this.Budget.SupplementRemoved[NutrientEnum.N].Value * this._pastureProportionPerMonth[month];
                    this.NPoolsReport.GetSeries("Plant").AddPoint(month, plantn);

                    // otherNACTEqns holds the previous month's fertiliser N. After a month with
                    // fertiliser, 5% of this month's fertiliser is held back. Otherwise 25% is
                    // held back. Then 35% of the decomposed organic input is added. For example,
                    // 40 fertiliser after a fertilised month plus 10 organic gives 2 + 3.5 = 5.5.
                    if (otherNACTEqns > 0)
                    {
                        rainInput = 0.05 * fertAnalysis;
                    }
                    else
                    {
                        rainInput = 0.25 * fertAnalysis;
                    }

                    rainInput = rainInput + fertInput * 0.35;
                    otherNACTEqns = fertAnalysis;
                    var ft = 0.0;
                    var fy = 0.0;
                    // Decays the residue pools of earlier months only: the count stops at
                    // yearLooper - 1, so residues created this month start decaying next month.
                    yearLooper1 = 0;
                    for (int year1 = CropYearData.CROP_YEARS - 1; year1 >= year; year1--)
                    {
                        foreach (MonthEnum m1 in MonthEnumEnumerator.GetValues())
                        {
                            if (++yearLooper1 <= yearLooper - 1)
                            {
                                ft = residualRootN[year1][m1] * bn * moistureFactor * kTemp;
                                fy = residualStoverN[year1][m1] * bm * br;

                                residualRootN[year1][m1] -= ft;
                                // If decay overshoots the pool, the negative remainder is added
                                // back to the release and the pool is set to 0. Released N can
                                // never exceed what was there.
                                if (residualRootN[year1][m1] < 0)
                                {
                                    ft = ft + residualRootN[year1][m1];
                                    residualRootN[year1][m1] = 0;
                                }

                                residualStoverN[year1][m1] -= fy;
                                if (residualStoverN[year1][m1] < 0)
                                {
                                    fy = fy + residualStoverN[year1][m1];
                                    residualStoverN[year1][m1] = 0;
                                }
                                residueN += ft + fy;

                                if (year == YearData.BASE_YEAR)
                                {
                                    this.NPoolsReport.GetSeries("ResidualRoot", year).AddToPoint(month, residualRootN[year1][m1]);
                                    this.NPoolsReport.GetSeries("ResidualStover", year).AddToPoint(month, residualStoverN[year1][m1]);
                                }
                            }
                        }
                    }

                    volatCalc = this.Budget.FertiliserNVolatisation[month];

                    // Denitrification happens only when moisture is above DENIT_B, rising linearly
                    // to full at field capacity. It is proportional to the carried mineral pool
                    // and half the temperature factor.
                    cropCoverFactor = Math.Max((moistureFactor - BlockModelHelper.DENIT_B) / (1.0 - BlockModelHelper.DENIT_B), 0);
                    denitrify = finalSoilN * BlockModelHelper.DENIT_A * cropCoverFactor * (kTemp * 0.5);

                    // The drainage exponent switches to LEACH_B_HIGH when drainage exceeds
                    // potential available water. The resulting loss fraction is capped at 0.7.
                    fc = this.kr[month] / this._soilWater.PotentialAvailableWater > 1 ? BlockModelHelper.LEACH_B_HIGH : BlockModelHelper.LEACH_B;
                    waterDrainage = Math.Min(excessLeachingN 
                        * Math.Pow(this.kr[month] / this._soilWater.PotentialAvailableWater, fc), 0.7);

                    // Drainage loss applies the loss fraction to the net N balance after uptake.
                    // When that balance is zero or negative, it falls back to 10% of the fraction
                    // applied to soil, fertiliser, decomposition and residue N less
                    // volatilisation.
                    lossDrainage = finalSoilN + fertAnalysis + lastyearFertAmount + irrefactor + residueN + finalRootN + 
                        atmosphericN + rainybacknitrogen + fertInput - volatCalc - denitrify - plantMissingInput - rainInput;
                    if (lossDrainage > 0)
                    {
                        lossDrainage *= waterDrainage;
                    }
                    else
                    {
                        lossDrainage = waterDrainage * (finalSoilN + fertAnalysis + lastyearFertAmount + residueN + fertInput - volatCalc) * 0.1;
                    }

                    // leachingN is the N left after all losses but before uptake. Any uptake
                    // beyond it is recorded in plantSubstituted as a deficit met from outside the
                    // pool.
                    leachingN = finalSoilN + fertAnalysis + lastyearFertAmount + irrefactor + residueN + finalRootN + atmosphericN
                        + rainybacknitrogen + fertInput - volatCalc - denitrify - lossDrainage - rainInput;
                    plantSubstituted = Math.Max(0, plantMissingInput - leachingN);

                    finalStoverN = finalSoilN + plantSubstituted + fertAnalysis + lastyearFertAmount + irrefactor + residueN + finalRootN
                        + atmosphericN + rainybacknitrogen + fertInput - volatCalc - denitrify - lossDrainage - plantMissingInput - rainInput;
                    // A pool below 0.001 is zeroed, and any negative amount is moved into the
                    // deficit so the month still balances.
                    if (finalStoverN < 0.001)
                    {
                        plantSubstituted = plantSubstituted - finalStoverN;
                        finalStoverN = 0;
                    }
                    finalSoilN = finalStoverN;

                    // Only the base year's months are added to the annual budget. Immobilisation
                    // gains the held-back share and the deficit, less residue release and
                    // mineralisation.
                    if (year == YearData.BASE_YEAR)
                    {
                        this.Budget.Denitrification[NutrientEnum.N].Value += denitrify;
                        this.Budget.AmmoniaVolatilisation[NutrientEnum.N].Value += volatCalc;
                        this.Budget.LeachOut[NutrientEnum.N].Value += lossDrainage;
                        this.Budget.Immobilisation[NutrientEnum.N].Value += rainInput + plantSubstituted - residueN - finalRootN;
                    }

                    // Leaching is held at a floor of 2, checked once the base year's last month
                    // is added, so the annual total is never below 2.
                    if (year == YearData.BASE_YEAR && month == MonthEnum.December && this.Budget.LeachOut[NutrientEnum.N].Value < 2)
                    {
                        this.Budget.LeachOut[NutrientEnum.N].Value = 2;
                    }

                    // Monthly chart points for each flow into and out of the pool. The Deficit
                    // series is later read by CreateAndAddShortageReport.
                    this.ChangeInNPoolsReport.GetSeries("Fertiliser").AddPoint(month, fertAnalysis + lastyearFertAmount);
                    this.ChangeInNPoolsReport.GetSeries("Irrigation").AddPoint(month, irrefactor);
                    this.ChangeInNPoolsReport.GetSeries("SoilOrganicMatter").AddPoint(month, finalRootN);
                    this.ChangeInNPoolsReport.GetSeries("Residue").AddPoint(month, residueN);
                    this.ChangeInNPoolsReport.GetSeries("Uptake").AddPoint(month, plantMissingInput);
                    this.ChangeInNPoolsReport.GetSeries("Volatilisation").AddPoint(month, volatCalc);
                    this.ChangeInNPoolsReport.GetSeries("Denitrification").AddPoint(month, denitrify);
                    this.ChangeInNPoolsReport.GetSeries("Leaching").AddPoint(month, lossDrainage);
                    this.ChangeInNPoolsReport.GetSeries("Deficit").AddPoint(month, plantSubstituted);
                    this.ChangeInNPoolsReport.GetSeries("Atmosphere").AddPoint(month, atmosphericN + rainybacknitrogen);
                    this.NPoolsReport.GetSeries("SoilMineralN").AddPoint(month, finalSoilN);
                }
            }
        }

        #endregion
        /// <summary>
        /// The short-circuit means GetIrrigation is only asked for months with irrigation.
        /// </summary>
        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            return this.IrrigationManager.IsIrrigationAppliedOnMonth(month) && this.IrrigationManager.GetIrrigation(month).IsBorderDykeApplied();
        }

        /// <summary>
        /// Zeroes drainage and irrigation totals for this block type. ApplyIrrigationIn returns
        /// early and the drainage-based percentage stays 0 while these totals are not positive.
        /// </summary>
        protected override void ApplyWaterBalance()
        {
            this.Budget.TotalDrainage = 0.0;
            this.Budget.TotalIrrigation = 0.0;
        }

        protected override void ApplyIrrigationIn()
        {
            if (this.Budget.TotalIrrigation <= 0.0)
            {
                return;
            }
            // Block-specific and computer-default sources use the manager's own concentrations.
            // Any other source uses its default table.
            if (this.IrrigationManager.Source == IrrSourceEnum.Blockspecific ||
                this.IrrigationManager.Source == IrrSourceEnum.Computerdefault)
            {
                this.Budget.IrrigationConcentration.Copy(this.IrrigationManager.NutrientConcentrations);
            }
            else
            {
                this.Budget.IrrigationConcentration.Copy(IrrigationData.GetDefaultConcentration(this.IrrigationManager.Source));
            }
            // Irrigation input for each nutrient comes from total irrigation and that nutrient's
            // concentration. Washed-in amounts are then applied.
            foreach (NutrientEnum nutrient in Enumerable.OfType<NutrientEnum>(Enum.GetValues(typeof(NutrientEnum))))
            {
                this.Budget.IrrigationIn[nutrient].Value = IrrigationData.CalculateNutrientConcentration(this.Budget.TotalIrrigation,
                                                                                               this.Budget.IrrigationConcentration[nutrient].Value);
            }
            this.ApplyIrrigationInWashed();
        }

        protected override void ApplySlowReleaseIn()
        {
            // K available for slow release is the K derived from the soil QTK test plus fertiliser
            // and irrigation K, less K washed out by irrigation. For example, 100 + 50 + 5 - 2
            // gives 153.
            var finalK = SoilModel.CalculatePotassium(this.Soil.Tests.QTK) + this.Budget.FertiliserNutrients[NutrientEnum.K].Value
                       + this.Budget.IrrigationIn[NutrientEnum.K].Value - this.Budget.IrrigationOutWashed[NutrientEnum.K].Value;
            foreach (KeyValuePair<NutrientEnum, NutrientItemType> nutrient in this.Budget.SlowReleaseIn)
            {
                nutrient.Value.Value = this.CalculateSlowReleaseIn(nutrient.Key, finalK);
            }
        }

        protected override void ApplyNitrogenFixation()
        {
            this._pastureNitrogenFixation = this.CalculateNitrogenFixation(this.SupplementRemoval.DryMatterRemoved, this.GetCloverContent(), this._waterTranspirationLoss);
        }

        protected override void ApplyImmobilisation()
        {
            // P adsorption is soil and fertiliser P times 0.0007 of the anion storage capacity.
            // For example, a capacity of 50 gives a factor of 0.035.
            var bP = this.Soil.AnionStorageCapcity * 0.0007;
            this.Budget.Adsorption[NutrientEnum.P].Value = (SoilModel.CalculatePhosphorus(this.Soil.Tests.OlsenP, this.Soil) + this.Budget.FertiliserNutrients[NutrientEnum.P].Value) * bP;

            // P and S immobilisation each gain 10% of the N immobilisation total from the nitrogen
            // model. For example, 30 of N adds 3 to each.
            var totalImmobilisation = this.Budget.Immobilisation[NutrientEnum.N].Value;

            this.Budget.Immobilisation[NutrientEnum.P].Value += totalImmobilisation * 0.10;
            this.Budget.Immobilisation[NutrientEnum.S].Value += totalImmobilisation * 0.10;
        }        

        /// <summary>
        /// Adds the three residue and plant series that the nitrogen model writes to, one set for
        /// each year from BASE_YEAR up to but not including years.
        /// </summary>
        protected override void SetUpLineCharts(int years)
        {
            base.SetUpLineCharts(years);
            for (var y = YearData.BASE_YEAR; y < years; y++)
            {
                this.NPoolsReport.AddSeries(new LineChartSeriesReportType("Plant", "Plant N", y) { LineColor = System.Drawing.Color.Blue });
                this.NPoolsReport.AddSeries(new LineChartSeriesReportType("ResidualRoot", "Residue root N", y) { LineColor = System.Drawing.Color.MediumSlateBlue });
                this.NPoolsReport.AddSeries(new LineChartSeriesReportType("ResidualStover", "Residue stover N", y) { LineColor = System.Drawing.Color.DarkRed });
            }
        }

        /// <summary>
        /// True when any deer enterprise on the block eats a positive share of the pasture.
        /// </summary>
        protected override bool HasDeer()
        {
            return this.EnterpriseManager.OfType<DeerEnterpriseOnBlock>().Any(p => p.PercentageOfPastureConsumed > 0.0);
        }

        private double GetCloverContent()
        {
            return 0.15;
        }

        /// <summary>
        /// Adds the finalised nutrient budget report first. The pasture production report gets
        /// zeros for its first two values and the rounded dry matter removed for both of its last
        /// two values.
        /// </summary>
        private void FinaliseBudget()
        {
            var report = this.Budget.Finalise();
            this.Block.ListOfReports.Add(report);
            this.CreatePastureProductionReport(0, 0, 
                                               this.SupplementRemoval.DryMatterRemoved.Round(),
                                               this.SupplementRemoval.DryMatterRemoved.Round());
        }

        /// <summary>
        /// Net balance for one nutrient: the sum of every input line in the budget less the sum of
        /// every loss, removal and storage line. A positive result means inputs exceed outputs.
        /// </summary>
        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            var input = this.Budget.FertiliserNutrients[nutrient].Value + this.Budget.FertiliserNutrientsLime[nutrient].Value
                      + this.Budget.FertiliserOrganicBudget.Other[nutrient].Value + this.Budget.FertiliserOrganicBudget.GetImportedDairy(nutrient)
                      + this.Budget.FertiliserOrganicBudget.GetImportedPiggery(nutrient) + this.Budget.RainNutrients[nutrient].Value
                      + this.Budget.NitrogenFixation[nutrient].Value + this.Budget.SlowReleaseIn[nutrient].Value
                      + this.Budget.IrrigationIn[nutrient].Value + this.Budget.EffluentLiquid[nutrient].Value + this.Budget.EffluentSolid[nutrient].Value
                      + this.Budget.EffluentImportedLiquids[nutrient].Value + this.Budget.EffluentImportedSolid[nutrient].Value;

            var output = this.Budget.SupplementRemoved[nutrient].Value + this.Budget.AmmoniaVolatilisation[nutrient].Value
                       + this.Budget.Denitrification[nutrient].Value + this.Budget.FertiliserOrganicBudget.Dentrification
                       + this.Budget.FertiliserOrganicBudget.VolatisationOf(nutrient) + this.Budget.LeachOut[nutrient].Value
                       + this.Budget.WaterRunOff[nutrient].Value + this.Budget.Drainage[nutrient].Value + this.Budget.Immobilisation[nutrient].Value
                       + this.Budget.IrrigationOutWashed[nutrient].Value + this.Budget.Adsorption[nutrient].Value + this.Budget.LimeDissolution[nutrient].Value
                       + this.Budget.InOrganicChanged[nutrient].Value;

            return input - output;
        }       

        private void ApplyGreenhouseGasEnergy()
        {
            double flood = 0;
            double winterFlood = 0;
            double pivo = 0;
            // Sums monthly irrigation amounts by method across irrigated months. Border-dyke
            // flooding goes to winterFlood and centre pivot goes to flood. Each irrigation must be
            // a BlockIrrigationData or the cast throws.
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                if (this.IrrigationManager.IsIrrigationAppliedOnMonth(month))
                {
                    var blockIrr = (BlockIrrigationData)this.IrrigationManager.GetIrrigation(month);
                    if (blockIrr.Method == IrrigationMethodEnum.Floodborderdyke)
                    {
                        winterFlood += this.kp[month];
                    }
                    else if (blockIrr.Method == IrrigationMethodEnum.Centrepivotlateral)
                    {
                        flood += this.kp[month];
                    }
                }
            }

            this.FarmManager.GreenhouseGas.BlockGreenHouseEmissionsFertiliser(this);
            this.FarmManager.GreenhouseGas.BlockGreenhouseEmissionsOther(this, flood, winterFlood, pivo);
            this.ApplyGreenHouseGasNitrogenFertiliser(this.GreenhouseGasEmissions.EmissionFactors.FactorN20, this.Budget.FertiliserNVolatisation);
            this.GreenhouseEmissionsIndirect();
            // Chemical spray emissions grow by 0.5 for each hectare.
            this.GreenhouseGasEmissions.ChemSpray += (0.5 * this.Area);
        }

        private void ApplyFertiliserVolatisation()
        {
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Monthly fertiliser N volatilisation from the N analysis, temperature, sand
                // content, soil water and daily rain. Daily rain is monthly rain over days in the
                // month, for example 93 mm over 31 days gives 3.
                this.Budget.FertiliserNVolatisation[month] = this.FertiliserManager.CalculateNitrogenVolatility(
                    this.FertiliserManager.AnalysisOfNitrogen.Get(month), this.Climate.MonthlyTemperature[month],
                    this.GetSoilData(SoilDataEnum.soiSand), this.kq[month], this._soilWater.FieldCapacity,
                    this.Climate.MonthlyRainFall[month] / CalendarHelper.DaysInMonth(month), 0.8, false);
            }
        }

        private void AddCommentsReport()
        {
            var report = new BlockCommentsReportType();
            this.CreateAndAddEffluentNitrogenBlockComments(report);
            this.CreateAndAddIrrigationComments();
            this.CreateAndAddChangeInSoilComments(report, this.Budget.InOrganicChanged, 7.5);
            this.CreateAndAddShortageReport(report);
            this.CreateAndAddNitrogenPastureComments(report);
	        this.CreateAndAddChangeInOrganicComments(report);
            // The comments report is added only when at least one comment was produced.
            if (report.Comments.Any())
            {
                this.Block.ListOfReports.Add(report);
            }
        }

        private void AddOtherValuesReport()
        {
            var report = new BlockOtherValuesReportType();
            this.CreateIrrigationOtherValues(report);
            this.CreatePastureOtherValues(report);
            this.CreateFertiliserOtherValues(report);
            this.Block.ListOfReports.Add(report);
        }

        /// <summary>
        /// Lists every month whose Deficit chart point is above 10 and adds one warning naming
        /// them. No comment is added when no month qualifies.
        /// </summary>
        private void CreateAndAddShortageReport(BlockCommentsReportType report)
        {
            var monthsWithHighDeficit = new List<String>();
            var series = ((BlockLineChartReportType)this.ChangeInNPoolsReport).GetSeries("Deficit");
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                LineChartPointReportType point = series.GetPoint(month);
                if (point != null && point.Y > 10)
                {
                    monthsWithHighDeficit.Add(month.ToString());
                }
            }

            if (monthsWithHighDeficit.Any())
            {
                var comment = new StringBuilder();

                comment.Append(string.Format("The predicted amount of soil N available for uptake was less than that required for plant uptake for the months {0}",
                                             monthsWithHighDeficit.GetNameListString()));
                comment.Append(@"This indicates that either fertiliser, organic or effluent N inputs have been omitted, or the model has not predicted accurately 
                                 enough the rate of mineralisation of N from the soil organic pool or the timing of growth and N uptake.  Review the results and 
                                 use with caution.");
                this.AddComment(report, comment.ToString());
            }
        }

        /// <summary>
        /// The percentage is leaching plus urine N from the single budget report, divided by total
        /// drainage and multiplied by 100. For example, 20 + 5 over 250 gives 10. Single throws
        /// unless FinaliseBudget has added exactly one such report.
        /// </summary>
        private void CreateAndAddNitrogenPastureComments(BlockCommentsReportType report)
        {
            var percentageNRemoved = 0.0;
            if (this.Budget.TotalDrainage > 0.0)
            {
                var nutrientBudget = this.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
                percentageNRemoved = (nutrientBudget.Report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value 
                                   + nutrientBudget.Report.NutrientsRemoved.Water.Urine.ListOfNutrients.Get(NutrientEnum.N).Value)
                                   / this.Budget.TotalDrainage * 100;
            }
            this.CreateAndAddNitrogenRootLossesComments(report, percentageNRemoved);
        }
    }
}
