/*
 * Supplies the block-specific steps that the base block's budget process and
 * PastoralBlock.Calculate call. These cover water balance, irrigation, fertiliser volatilisation,
 * N fixation, the monthly soil N model, immobilisation, the nutrient balance, pasture N
 * concentration and soil water layers. The monthly N model simulates CROP_YEARS years of inputs,
 * uptake, residue decay, denitrification and leaching, and writes to Budget only the base year,
 * weighted by area share. CalculateBalanceOfNutrient gathers every input and output term, so it
 * both closes the N balance in BalanceNitrogen and acts as the target function for the maintenance
 * search. Several methods read fields that other steps fill first, such as _transferToCamp,
 * _minChangeC, _pastureNitrogenFixation and _drainage300.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Farm.Block.Irrigation;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Generic;
using TalbeVio.Reports;


namespace TalbeVio.Farm.Block.ObjectModel.Pastoral
{
    partial class PastoralBlock
    {
        /// <summary>
        /// The nutrients moved to camps are taken out of the P, K and Mg soil changes on a copy, so
        /// the base comments describe only the change on the block itself while the caller's values
        /// stay as they were.
        /// </summary>
        protected override void CreateAndAddChangeInSoilComments(BlockCommentsReportType report, CompositeNutrient nutrientChanges, double samplingDepth)
        {
            CompositeNutrient changes = nutrientChanges.Clone();
            changes[NutrientEnum.P].Value -= _transferToCamp[NutrientEnum.P].Value;
            changes[NutrientEnum.K].Value -= _transferToCamp[NutrientEnum.K].Value;
            changes[NutrientEnum.Mg].Value -= _transferToCamp[NutrientEnum.Mg].Value;
            base.CreateAndAddChangeInSoilComments(report, changes, samplingDepth);
        }

        protected override MonthDataDouble GetDairyFactoryIrrigation()
        {
            // Irrigation from the dairy factory is taken from the fertiliser manager for this
            // block.
            return FertiliserManager.GetDairyFactoryIrrigation(this);
        }

        protected override bool HasDeer()
        {
            // Returns true only when at least one deer enterprise on the block eats some pasture.
            // Deer that eat no pasture do not count.
            return EnterpriseManager.OfType<DeerEnterpriseOnBlock>().Where(p => p.PercentageOfPastureConsumed > 0).Any();
        }

        protected void ApplyProductOut()
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Replaces, rather than adds to, each nutrient's product-out value with the
                // enterprise manager's total.
                Budget.ProductOut[nutrient].Value = EnterpriseManager.ProductOut[nutrient].Value;
            }
        }

        protected override void ApplySlowReleaseIn()
        {
            // Calling this always throws. Calculate and CalculateMaintenance set SlowReleaseIn
            // directly, one nutrient at a time.
            throw new NotImplementedException("Slow Release is done on a nutrient by nutrient basis in Calculate()");
        }

        protected override void ApplyBalanceOfNutrients()
        {
            // Passes this block type's fixed arguments to the base overload.
            ApplyBalanceOfNutrients(0.75, -0.03);
        }

        protected override void BalanceNitrogen(double balance)
        {
            // A higher immobilisation potential cuts urine N leaching and denitrification to 80%.
            // Those are outputs, so the balance has to be worked out again before it is used
            // below.
            if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                Budget.UrineLeachOut[NutrientEnum.N].Value *= 0.8;
                Budget.UrineDenitrification[NutrientEnum.N].Value *= 0.8;
                balance = CalculateBalanceOfNutrient(NutrientEnum.N);
            }
            if (Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.None)
            {
                ZeroImmobilisationForNitrogenPasture();
            }
            else
            {
                // A deficit normally raises fixation by half of it. For example, balance -20 with
                // fixation 100 gives fixation 110. When the deficit is larger than fixation,
                // fixation is halved instead.
                if (balance < 0)
                {
                    if (-balance > Budget.NitrogenFixation[NutrientEnum.N].Value)
                    {
                        Budget.NitrogenFixation[NutrientEnum.N].Value *= 0.5;
                    }
                    else
                    {
                        Budget.NitrogenFixation[NutrientEnum.N].Value -= 0.5 * balance;
                    }
                    balance = CalculateBalanceOfNutrient(NutrientEnum.N);
                }
                // Whatever balance remains is booked as immobilisation, which is an output. This
                // brings the N balance to zero.
                Budget.Immobilisation[NutrientEnum.N].Value += balance;
            }
        }

        protected void ApplyFertiliserVolatisation()
        {
            double factor = 0;
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Rain plus snow divided by the days in the month gives the mean daily
                // precipitation that the volatility calculation uses.
                factor = (Climate.MonthlyRainFall[month] + Climate.SnowFall[month]) / CalendarHelper.DaysInMonth(month);
                Budget.FertiliserNVolatisation[month] = FertiliserManager.CalculateNitrogenVolatility(FertiliserManager.AnalysisOfNitrogen.Get(month), Climate.MonthlyTemperature[month], GetSoilData(SoilDataEnum.soiSand), kq[month], _soilWater.FieldCapacity, factor, 0.8, false);
            }
        }

        protected override void ApplyWaterBalance()
        {
            // Drainage and irrigation totals start each run at 0. ApplyIrrigationIn only acts once
            // TotalIrrigation is above 0.
            Budget.TotalDrainage = 0;
            Budget.TotalIrrigation = 0;
        }


        /// <summary>
        /// Runs a monthly soil water store, bounded by half the wilting point and half the field
        /// capacity, over CROP_YEARS repeated years. Drainage in each month is whatever would lift
        /// the store above its upper bound. Later years overwrite earlier ones, so the result and
        /// _drainage300 hold the final year's values. Calculate relies on _drainage300 for the DCD
        /// factors.
        /// </summary>
        protected TalbeVio.Generic.Calendar.MonthDataDouble CropWaterModel()
        {
            var drainages = new MonthDataDouble();

            MonthDataDouble snowFall = Climate.SnowFall;

            double psit = 0;
            double rag = 0;
            double matrix = 0;

            double sit = _soilWater.WiltingPoint / 2;
            double sf = _soilWater.FieldCapacity / 2;
            // The store starts part way between its bounds, set by December's evaporation factor.
            double rate = GetEvaportationFactor(MonthEnum.December);
            double ase = sit + rate * (sf - sit);
            double mvar = 0;
            double asmc = 0;
            // sfsit is max-min soil water content.
            double sfsit = sf - sit;

            for (int yr = 0; yr < CropYearData.CROP_YEARS; yr++)
            {
                foreach (MonthEnum mth in MonthEnumEnumerator.GetValues())
                {
                    // This block's GetKCover returns 1. That makes matrix at most 0, so all rain,
                    // snow and kp water is counted in rag.
                    mvar = GetKCover(mth);

                    rate = GetEvaportationFactor(mth);

                    asmc = ase - sit;

                    // The water the store can give up is clamped to 0 .. (sf - sit).
                    if (asmc > sfsit)
                    {
                        asmc = sfsit;
                    }
                    else if (asmc < 0)
                    {
                        asmc = 0;
                    }

                    matrix = Math.Min(Climate.MonthlyPET[mth] * rate, (kp[mth] + Climate.MonthlyRainFall[mth] + snowFall[mth]) * (1 - mvar));
                    rag = Math.Min(Climate.MonthlyPET[mth], (asmc + (kp[mth] + Climate.MonthlyRainFall[mth] + snowFall[mth]) * mvar));

                    // Drainage is the water left above the upper bound sf after uptake and runoff,
                    // and never less than 0.
                    _drainage300[mth] = Math.Max(ase + kp[mth] + Climate.MonthlyRainFall[mth] + snowFall[mth] - rag - matrix - RunOff[mth] - sf, 0);

                    psit = ase + kp[mth] + Climate.MonthlyRainFall[mth] - rag - matrix - RunOff[mth] - _drainage300[mth];

                    // The store never falls below its lower bound.
                    if (psit < sit)
                    {
                        psit = sit;
                    }

                    drainages[mth] = _drainage300[mth];

                    ase = psit;
                }
            }
            return drainages;
        }

        protected override void ApplyNitrogenModel()
        {
            double ratio = 0;
            // The monthly added-N series is rebuilt on every call. The N model adds its base-year
            // values into it, and the urine model reads it afterwards.
            _pastureAddedNitrogen = new MonthDataDouble();
            if (IsEffluentApplied())
            {
                // Run first for the non-effluent area
                if (EffluentApplied.AreaEffluent < 100)
                {
                    // Each run is weighted by its share of the block area. For example, with 30%
                    // under effluent, the first run uses a weight of 0.7 without effluent and the
                    // second uses 0.3 with effluent. Budget values are added, not assigned, so the
                    // two weighted runs sum to one block total.
                    ratio = 1 - (EffluentApplied.AreaEffluent / 100);
                    NitrogenSaved.Leaching += ApplyNitrogenModelAndGetSavings(ratio, false);
                }
                // Run the second set of calculations for area with effluent
                ratio = EffluentApplied.AreaEffluent / 100;
                NitrogenSaved.Leaching += ApplyNitrogenModelAndGetSavings(ratio, true);
            }
            else
            {
                ratio = 1;
                NitrogenSaved.Leaching += ApplyNitrogenModelAndGetSavings(ratio, false);
            }
        }

        private double ApplyNitrogenModelAndGetSavings(double ratio, bool hasEffluent)
        {
            // Effluent concentrations are scaled by 10 before they are used as decomposition
            // rates.
            double conLiq = 10 * _effluent.LiquidConcentration;
            double conSol = 10 * _effluent.SolidConcentration;
            double conLiqImp = 10 * _effluent.LiquidImportedConcentration;
            double conSolImp = 10 * _effluent.SolidImportedConcentration;

            DepthLayersEnum stoneDepth = DepthLayersEnum.Undefined;
            int soilLayers = 0;
            GetStoneDepthAndLayers(ref stoneDepth, ref soilLayers);

            double leachingFromSoil = CalculateLeachingFromSoil(Soil.ClaySubSoil, Soil.GetSoilDepth(stoneDepth), Soil.Description.TextureGroup);
            // This scales with pasture production relative to 15000. For example, 12000 gives
            // 0.0036.
            double liqSolid = 0.0045 * DryMatterPastureProduction / 15000;

            double moleno = 5000;
            // soilMineralN is the starting mineral N pool. Each month it is replaced by that
            // month's closing pool, which is never below 10.
            double soilMineralN = 50;
            double pcover = 0.2 * BlockModelHelper.GetOtherRootNutrientFactor(NutrientEnum.N);
            double cn = 0.2;
            double zsurface = 0.08349999999999999;
            double cotherr = 0.5;

            double n = IrrigationManager.GetNitrogenConcentration();

            // A larger rratio moves more N into immobilisation. Example: 9000 gives 0.4, which
            // becomes 0.6 when the potential is Higher. It is 0 when production exceeds 15000 or
            // the potential is None.
            double rratio = 1 - (DryMatterPastureProduction / 15000);
            if (rratio < 0 || this.Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.None)
            {
                rratio = 0;
            }

            if (this.Soil.Settings.NImmobilisationPotential == NImmobPotentialEnum.Higher)
            {
                rratio = rratio + 0.2;
            }

            // Slot 0 holds the January dung deposit before the run. Slots 1..CROP_YEARS*12 hold
            // each simulated month's deposit, indexed by the running month counter.
            var dung = new double[(CropYearData.CROP_YEARS * 12) + 1];

            dung[0] = EnterpriseMovement.Sum(p => p.DungDeposited[MonthEnum.January][NutrientEnum.N].Value);

            double somN = 0, dis = 0, dri = 0, counini = 0, ws = 0, kl = 0, km = 0, deficit = 0, leach = 0, denit = 0, volatilised = 0, immobilised = 0,
                 ps = 0, ra = 0, sc = 0, vm = 0, cca = 0, ccl = 0, cant = 0, bfm = _soilWater.PotentialAvailableWater, bir = 0, dcdSaved = 0,
                 cldun = 0, cldeu = 0, denFactor = 0;
            int counter = 0;
            CropYearData rootResidue = new CropYearData();
            CropYearData pastureResidue = new CropYearData();
            YearDataNutrient otherOrgan = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effSolid = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effLiqu = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effWintering = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effPiggery = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effDairy = new YearDataNutrient(CropYearData.CROP_YEARS);
            YearDataNutrient effSolidImported = new YearDataNutrient(CropYearData.CROP_YEARS);

            // Every simulated year receives the same monthly organic and effluent inputs, so each
            // year starts from the same source amounts.
            for (int t = CropYearData.CROP_YEARS - 1; t >= 0; t--)
            {
                otherOrgan[t].Copy(this._otherOrganicN[t].Clone());
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    effSolid[t][month].Copy(_effluent.SolidsOverMonth[month]);
                    effLiqu[t][month].Copy(_effluent.LiquidsOverMonth[month]);
                    effWintering[t][month].Copy(_effluent.WinteringPadLiquidsOverMonth[month]);
                    effPiggery[t][month].Copy(_effluent.ImportedPigOverMonth[month]);
                    effDairy[t][month].Copy(_effluent.ImportedDairyOverMonth[month]);
                    effSolidImported[t][month].Copy(_effluent.SolidsImportedOverMonth[month]);
                }
            }

            // Years are walked from last to first, and counter counts the months run so far. Only
            // the year equal to YearData.BASE_YEAR writes to Budget.
            for (int year = CropYearData.CROP_YEARS - 1; year >= 0; year--)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    counter++;

                    // A soil wetness ratio capped at 1 and a temperature factor. Together they
                    // scale every decomposition, mineralisation and denitrification rate below.
                    dis = Math.Min(kq[month] / _soilWater.FieldCapacity, 1);
                    dri = Climate.GetFTemp(Climate.MonthlyTemperature[month]);

                    counini = FertiliserManager.AnalysisOfNitrogen.Get(month).Sum();
                    counini += _otherInOrganicN.Base[month];

                    cca = ccl = 0;
                    int counter2 = 0;
                    double rateSol = conSol * dri * dis;
                    double rateSolImp = conSolImp * dri * dis;
                    double rateLiq = conLiq * dri * dis;
                    double rateLiqImp = conLiqImp * dri * dis;
                    // Decomposition is summed only over the first counter monthly slots, so inputs
                    // from months not yet simulated add nothing. Solid effluent is always
                    // included, but liquid, wintering pad and imported liquid effluent only count
                    // on the effluent area.
                    for (int i = 0; i <= CropYearData.CROP_YEARS - 1; i++)
                    {
                        foreach (MonthEnum monthin in MonthEnumEnumerator.GetValues())
                        {
                            counter2++;
                            if (counter2 <= counter)
                            {
                                cca += CalculateOrganicDecomposition(NutrientEnum.N, _koOther[i][monthin], 0.5, otherOrgan[i][monthin]);
                                ccl += CalculateOrganicDecomposition(NutrientEnum.N, rateSol, 0.5, effSolid[i][monthin]) + CalculateOrganicDecomposition(NutrientEnum.N, rateSolImp, 0.5, effSolidImported[i][monthin]);
                                if (hasEffluent)
                                {
                                    ccl += CalculateOrganicDecomposition(NutrientEnum.N, rateLiq, 0.5, effLiqu[i][monthin]) + CalculateOrganicDecomposition(NutrientEnum.N, rateLiq, 0.5, effWintering[i][monthin]) + CalculateOrganicDecomposition(NutrientEnum.N, rateLiqImp, 0.5, effPiggery[i][monthin]) + CalculateOrganicDecomposition(NutrientEnum.N, rateLiqImp, 0.5, effDairy[i][monthin]);
                                }
                            }
                        }
                    }
                    cant = hasEffluent ? _effluent.InOrganicN[month] : 0;
                    ws = IrrigationData.CalculateNutrientConcentration(kp[month], n);

                    double mineralisationRate = liqSolid * (1 * Math.Exp(-24) + 0.5);
                    somN = moleno * mineralisationRate * dis * dri;
                    // Mineralisation from soil organic matter falls as the mineral pool grows and
                    // stops once the pool reaches 100. For example, a pool of 50 halves it.
                    somN *= Math.Max(0, 1 - soilMineralN / 100);

                    //vm is N uptake by pasture
                    vm = DryMatterPastureProduction * 0.9 * _pastureNitrogenConcentration[month] / 100 * 1.3 * _pastureProportionPerMonth[month];

                    ps = _pastureNitrogenFixation[month];
                    vm = FactorForHardGrazing(month, vm);

                    sc = Budget.RainNutrients[NutrientEnum.N].Value / 12;
                    ra = 0;
                    // This month's uptake leaves residues of 30% for pasture and 10% for roots,
                    // and later months decay them.
                    pastureResidue[year][month] = vm * 0.3;
                    rootResidue[year][month] = vm * 0.1;

                    dung[counter] = EnterpriseMovement.Sum(p => p.DungDeposited[month][NutrientEnum.N].Value);
                    immobilised = EnterpriseMovement.Sum(p => p.DungDeposited[month][NutrientEnum.N].Value) * 0.3 + counini * (0.25 + ((1 - rratio) * 0.1)) + ccl * (0.35 + ((1 - rratio) * 0.15)) + vm * 0.102 * rratio;

                    double dcrop = 0;
                    double dcow = 0;
                    counter2 = 0;

                    // Residue and dung from earlier months (counter2 below counter, so the current
                    // month is excluded) decay at rates scaled by wetness and temperature. Slot
                    // 0's dung decays once per month. Each pool is clamped at zero, and the
                    // release is trimmed to match. For example, a pool of 5 with a decay of 6
                    // releases 5 and ends at 0.
                    for (int t = CropYearData.CROP_YEARS - 1; t >= 0; t--)
                    {
                        if (counter2 == 0)
                        {
                            bir = dung[0] * zsurface * dis * dri;
                            dung[0] -= bir;
                            if (dung[0] < 0)
                            {
                                bir += dung[0];
                                dung[0] = 0;
                            }
                            ra += bir;
                        }
                        foreach (MonthEnum monthin in MonthEnumEnumerator.GetValues())
                        {
                            counter2++;
                            if (counter2 < counter)
                            {
                                dcrop = pastureResidue[t][monthin] * pcover * dis * dri;
                                dcow = rootResidue[t][monthin] * cn * dis * dri * cotherr;
                                bir = dung[counter2] * zsurface * dis * dri;

                                pastureResidue[t][monthin] -= dcrop;
                                if (pastureResidue[t][monthin] < 0)
                                {
                                    dcrop += pastureResidue[t][monthin];
                                    pastureResidue[t][monthin] = 0;
                                }
                                rootResidue[t][monthin] -= dcow;
                                if (rootResidue[t][monthin] < 0)
                                {
                                    dcow += rootResidue[t][monthin];
                                    rootResidue[t][monthin] = 0;
                                }
                                dung[counter2] -= bir;
                                if (dung[counter2] < 0)
                                {
                                    bir += dung[counter2];
                                    dung[counter2] = 0;
                                }
                                ra += dcrop + dcow + bir;
                            }
                        }
                    }

                    volatilised = Budget.FertiliserNVolatisation[month];

                    denFactor = CalculateDenitrificationPuggingFactorTime(month);
                    // Wetness counts only the part of the ratio above DENIT_B, rescaled to 0..1
                    // and then scaled by the pugging factor. At dis = 1 it equals the pugging
                    // factor.
                    double wetness = Math.Max((dis - BlockModelHelper.DENIT_B) / (1 - BlockModelHelper.DENIT_B), 0) * denFactor;
                    denit = soilMineralN * BlockModelHelper.DENIT_A * wetness * (dri * 0.5);

                    dcdSaved = 0;
                    // In months with DCD, denitrification is reduced by RDCD percent times 1.1.
                    if (FertiliserManager.RDCD[month] > 0)
                    {
                        dcdSaved += denit * FertiliserManager.RDCD[month] * 1.1 / 100;
                        cldun += dcdSaved;
                        denit = Math.Max(0, denit - dcdSaved);
                    }

                    // Net mineral N available this month: the opening pool plus every input, minus
                    // gaseous losses, uptake and immobilisation.
                    double available = soilMineralN + counini + cca + ws + ra + somN + sc + ccl + cant + ps - volatilised - denit - vm - immobilised - dcdSaved;

                    // The leaching fraction depends on next month's drainage relative to the
                    // available water. A steeper exponent is used once this month's drainage
                    // exceeds it, and the fraction is capped at 0.7.
                    double exponent = kr[month] / bfm > 1 ? BlockModelHelper.LEACH_B_HIGH : BlockModelHelper.LEACH_B;
                    double leachFraction = leachingFromSoil * Math.Pow(kr[MonthEnumEnumerator.Next(month)] / bfm, exponent);
                    leachFraction = Math.Min(leachFraction, 0.7);

                    // Half of last month's deficit is set against this month's N, and only the
                    // part above 8 can leach. For example, available 30 and deficit 4 give a
                    // surplus of 28, so 20 × fraction leaches.
                    double surplus = available - 0.5 * deficit;
                    if (surplus > 8)
                    {
                        leach = (surplus - 8) * leachFraction;
                    }
                    else
                    {
                        leach = 0;
                    }

                    // Leaching never falls below a tenth of the fraction applied to this month's
                    // new N inputs.
                    double minLeach = leachFraction * (counini + cca + ws + sc + ccl + cant - volatilised) * 0.1;
                    if (minLeach < 0)
                    {
                        minLeach = 0;
                    }
                    if (leach < minLeach)
                    {
                        leach = minLeach;
                    }

                    dcdSaved = 0;
                    if (FertiliserManager.RDCD[month] > 0)
                    {
                        // cldeu adds up the DCD leaching saving over every simulated month, and
                        // the method returns it.
                        cldeu += leach * FertiliserManager.RDCD[month] / 100;
                        leach *= 1 - (FertiliserManager.RDCD[month] / 100);
                        dcdSaved = cldeu;
                    }

                    // The deficit becomes the positive shortfall when available N minus leaching
                    // is negative, and 0 otherwise.
                    deficit = available - leach;
                    if (deficit > 0)
                    {
                        deficit = 0;
                    }
                    else
                    {
                        deficit = -deficit;
                    }

                    // The closing pool is available minus leaching, with the shortfall added back
                    // and the carried deficit kl taken off.
                    km = Math.Max(available - leach + deficit - kl, 0);

                    if (year == YearData.BASE_YEAR)
                    {
                        Budget.Denitrification[NutrientEnum.N].Value += denit * ratio;
                        Budget.AmmoniaVolatilisation[NutrientEnum.N].Value += volatilised * ratio;
                        Budget.LeachOut[NutrientEnum.N].Value += leach * ratio;
                        // Only the fertiliser and effluent parts of immobilisation are booked to
                        // the budget. The dung and uptake terms affect only the monthly pool.
                        Budget.Immobilisation[NutrientEnum.N].Value += (counini * (0.25 + ((1 - rratio) * 0.1)) + ccl * (0.35 + ((1 - rratio) * 0.15))) * ratio;
                        _pastureAddedNitrogen[month] += (counini + cca + ws + sc + ccl + cant - volatilised) * ratio;
                    }

                    soilMineralN = Math.Max(km, 10);
                    // At most 20 of the deficit carries into next month.
                    kl = Math.Min(deficit, 20);

                    //Charts
                    ChangeInNPoolsReport.GetSeries("Fertiliser").AddPoint(month, counini + cca);
                    // This series combines irrigation N with liquid and solid effluent N, so
                    // SetUpLineCharts renames the second series.
                    ChangeInNPoolsReport.GetSeries("Irrigation").AddPoint(month, ws + cant + ccl);
                    ChangeInNPoolsReport.GetSeries("SoilOrganicMatter").AddPoint(month, somN * ratio);
                    ChangeInNPoolsReport.GetSeries("Residue").AddPoint(month, ra * ratio);
                    ChangeInNPoolsReport.GetSeries("Uptake").AddPoint(month, vm * ratio);
                    ChangeInNPoolsReport.GetSeries("Volatilisation").AddPoint(month, volatilised * ratio);
                    ChangeInNPoolsReport.GetSeries("Denitrification").AddPoint(month, denit * ratio);
                    ChangeInNPoolsReport.GetSeries("Leaching").AddPoint(month, leach * ratio);
                    ChangeInNPoolsReport.GetSeries("Deficit").AddPoint(month, deficit * ratio);
                    ChangeInNPoolsReport.GetSeries("Atmosphere").AddPoint(month, (ps + sc) * ratio);
                    NPoolsReport.GetSeries("SoilMineralN").AddPoint(month, km * ratio);
                }
            }

            /*Prevents the model from assuming huge drops in N leaching as a result of no reserve N.*/
            if (Budget.LeachOut[NutrientEnum.N].Value < 2)
            {
                Budget.LeachOut[NutrientEnum.N].Value = 2;
            }

            // Returns the cumulative DCD leaching saving.
            return cldeu;
        }

        protected override void ApplyNitrogenFixation()
        {
            // Both the dry matter removed as supplement and the dry matter produced count as
            // pasture used when fixation is worked out.
            double pastureUsed = SupplementRemoval.DryMatterRemoved + DryMatterPastureProduction;
            _pastureNitrogenFixation = CalculateNitrogenFixation(pastureUsed, GetCloverContent(), _waterTranspirationLoss);
        }

        protected override void ApplyIrrigationIn()
        {
            if (Budget.TotalIrrigation > 0)
            {
                // Block-specific and computer-default sources use the manager's concentrations.
                // Every other source takes the default table for that source.
                if (IrrigationManager.Source == IrrSourceEnum.Blockspecific || IrrigationManager.Source == IrrSourceEnum.Computerdefault)
                {
                    Budget.IrrigationConcentration.Copy(IrrigationManager.NutrientConcentrations);
                }
                else
                {
                    Budget.IrrigationConcentration.Copy(IrrigationData.GetDefaultConcentration(IrrigationManager.Source));
                }

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    Budget.IrrigationIn[nutrient].Value = IrrigationData.CalculateNutrientConcentration(Budget.TotalIrrigation, Budget.IrrigationConcentration[nutrient].Value);
                }
                ApplyIrrigationInWashed();
            }
        }

        protected override void ApplyImmobilisation()
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                ApplyImmobilisation(nutrient);
            }
        }

        /// <summary>
        /// Immobilisation for P and S is set to at least the amount tied to N immobilisation, so
        /// each reads whatever Immobilisation[N] holds when it runs.
        /// </summary>
        protected void ApplyImmobilisation(NutrientEnum nutrient)
        {
            double min = 0;
            if (nutrient == NutrientEnum.N)
            {
                // The N floor is a tenth of the carbon change. For example, _minChangeC = 250
                // gives at least 25.
                min = _minChangeC / 10;
                if (Budget.Immobilisation[NutrientEnum.N].Value < min)
                {
                    Budget.Immobilisation[NutrientEnum.N].Value = min;
                }
            }
            else if (nutrient == NutrientEnum.P)
            {
                // Adsorption is the soil P pool plus P fertiliser, scaled by anion storage
                // capacity. pr is the P loss left after adsorption and leaching, and it has a
                // lower floor.
                double pa = 0.0007 * Soil.AnionStorageCapcity;
                double pac = SoilModel.CalculatePhosphorus(Soil.Tests.OlsenP, Soil) + Budget.FertiliserNutrients[NutrientEnum.P].Value;
                Budget.Adsorption[NutrientEnum.P].Value = pac * pa;
                double pr = pac * GetSoilData(SoilDataEnum.soiPloss) - Budget.Adsorption[NutrientEnum.P].Value - Budget.LeachOut[NutrientEnum.P].Value;
                min = _minChangeC / 10 * 0.1;
                if (pr < min)
                {
                    pr = min;
                }
                // Riparian P removal is spread over the block area before it is compared with the
                // N-linked P.
                double pra = pr + _riparian.Budget.PhosphorusRemoved / Area;
                double pb = Budget.Immobilisation[NutrientEnum.N].Value * BlockModelHelper.OM_NP;
                Budget.Immobilisation[NutrientEnum.P].Value = Math.Max(pb, pra);
            }
            else if (nutrient == NutrientEnum.S)
            {
                // S immobilisation is built from the S in all dung deposited in every month,
                // through CalculateDeltaPeso, with the same kind of floor as P.
                double manmin = EnterpriseMovement.Sum(p => p.DungDeposited.Sum(nut => nut.Value[NutrientEnum.S].Value)) / 0.03;
                double pes = CalculateDeltaPeso(manmin);
                min = _minChangeC / 10 * 0.1;
                if (pes < min)
                {
                    pes = min;
                }

                double osr = pes;
                double mint = Budget.Immobilisation[NutrientEnum.N].Value * BlockModelHelper.OM_NS;
                Budget.Immobilisation[NutrientEnum.S].Value = Math.Max(mint, osr);
            }
        }

        /// <summary>
        /// Returns inputs minus outputs for one nutrient, so a positive value is a surplus. The
        /// maintenance search drives this value to zero by changing only FertiliserNutrients.
        /// </summary>
        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            double availablePool = Budget.FertiliserNutrients[nutrient].Value + Budget.FertiliserNutrientsLime[nutrient].Value + Budget.FertiliserOrganicBudget.Other[nutrient].Value +
                                 Budget.FertiliserOrganicBudget.GetImportedDairy(nutrient) + Budget.FertiliserOrganicBudget.GetImportedPiggery(nutrient) +
                                 Budget.DCDApplication[nutrient].Value + Budget.RainNutrients[nutrient].Value + Budget.NitrogenFixation[nutrient].Value + Budget.IrrigationIn[nutrient].Value +
                                 Budget.SlowReleaseIn[nutrient].Value + Budget.EffluentLiquid[nutrient].Value + Budget.EffluentSolid[nutrient].Value + Budget.EffluentImportedLiquids[nutrient].Value +
                                 Budget.EffluentImportedSolid[nutrient].Value + Budget.SupplementDrenches[nutrient].Value + Budget.SupplementImported[nutrient].Value + Budget.SupplementStored[nutrient].Value + Budget.SupplementAdded[nutrient].Value;

            // Organic fertiliser denitrification is added for every nutrient, its volatilisation
            // (a nitrogen amount) only for N.
            double outs = Budget.ProductOut[nutrient].Value + Budget.SupplementRemoved[nutrient].Value + Budget.AmmoniaVolatilisation[nutrient].Value + Budget.Denitrification[nutrient].Value + Budget.FertiliserOrganicBudget.Dentrification + Budget.FertiliserOrganicBudget.VolatisationOf(nutrient) +
                          Budget.LeachOut[nutrient].Value + Budget.WaterRunOff[nutrient].Value + Budget.Drainage[nutrient].Value + Budget.Immobilisation[nutrient].Value + Budget.IrrigationOutWashed[nutrient].Value + Budget.InOrganicChanged[nutrient].Value + Budget.Adsorption[nutrient].Value + Budget.LimeDissolution[nutrient].Value + GetNetPastureNutrientTransfer(nutrient) +
                          ExcretaTransferToStream[nutrient].Value + _transferToCamp[nutrient].Value;

            // Urine losses count as outputs only for the nutrients the urine model fills:
            // volatilisation, denitrification and leaching for N, and leaching for K, Ca and H.
            if (nutrient == NutrientEnum.N)
            {
                outs += Budget.UrineVolatisation[NutrientEnum.N].Value + Budget.UrineDenitrification[NutrientEnum.N].Value + Budget.UrineLeachOut[NutrientEnum.N].Value;
            }
            else if (nutrient == NutrientEnum.K)
            {
                outs += Budget.UrineLeachOut[NutrientEnum.K].Value;
            }
            else if (nutrient == NutrientEnum.Ca)
            {
                outs += Budget.UrineLeachOut[NutrientEnum.Ca].Value;
            }
            else if (nutrient == NutrientEnum.H)
            {
                outs += Budget.UrineLeachOut[NutrientEnum.H].Value;
            }

            return (availablePool - outs);
        }

        protected CompositeNutrient CalculatePastureNutrientConcentration(CompositeNutrient liquidEffluent, ref MonthDataDouble nitrogenConcentation)
        {
            // Clover N is adjusted only away from Medium, the level the base concentration already
            // assumes, and never for lucerne.
            var result = CalculatePastureNutrientConcentration(Pasture.NitrogenConcentrationPercentage, liquidEffluent, ref nitrogenConcentation, GetCloverContent(), GetCurrentProfileDrainageClass());
            if (TypeOfPastureApplied != PastureTypeEnum.Lucerne && CloverLevel != CloverLevelsEnum.Medium)
            {
                double nitrogen = 0;
                double cloverIncrease = 0;
                foreach (EnterpriseOnBlock enterprise in EnterpriseManager)
                {
                    // Each enterprise adds the change in clover proportion times its share of
                    // pasture eaten times (5 - pasture N). Example: 0.3 vs 0.2 clover, 50% eaten
                    // and pasture N 3.5 give 0.075. Below Medium the addition is negative.
                    cloverIncrease = enterprise.Enterprise.GetCloverProportion(CloverLevel) - enterprise.Enterprise.GetCloverProportion(CloverLevelsEnum.Medium);
                    cloverIncrease *= enterprise.PercentageOfPastureConsumed / 100 * (5 - result[NutrientEnum.N].Value);
                    nitrogen += cloverIncrease;
                }
                result[NutrientEnum.N].Value += nitrogen;
                // The same total goes into the yearly N figure and into each month of the caller's
                // N series.
                nitrogenConcentation.PlusEquals(nitrogen);
            }
            return result;
        }

        protected override double GetKCover(MonthEnum month)
        {
            return 1;
        }

        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
        {
            // Lucerne uses every soil layer, while other pasture uses 6.
            if (this.TypeOfPastureApplied == PastureTypeEnum.Lucerne)
            {
                soilLayers = SoilData.SOIL_LAYERS;
            }
            else
            {
                soilLayers = 6;
            }

            // A missing stone depth defaults to Item0608m. With 6 layers, any depth past the
            // fourth enum value is also limited to Item0608m.
            if (Soil.Description.DepthToStones == DepthLayersEnum.Undefined)
            {
                depth = DepthLayersEnum.Item0608m;
            }
            else if (soilLayers == 6 && ((int)Soil.Description.DepthToStones) > 4)
            {
                depth = DepthLayersEnum.Item0608m;
            }
            else
            {
                depth = Soil.Description.DepthToStones;
            }
        }

        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            // True only when irrigation is applied in that month and its method is border dyke.
            return (IrrigationManager.IsIrrigationAppliedOnMonth(month) && IrrigationManager.GetIrrigation(month).IsBorderDykeApplied());
        }

        protected override SoilWaterContentArgs CalculateTopSoilWaterContentsLayers()
        {
            SoilWaterContentArgs soilArgs = new SoilWaterContentArgs();
            // A positive advanced field capacity means the user supplied the water contents, so
            // they replace the base calculation.
            if (Soil.AdvancedSoilType.FieldCapacity > 0)
            {
                soilArgs.FieldCapacity = Soil.AdvancedSoilType.FieldCapacity;
                soilArgs.WiltingPoint = Soil.AdvancedSoilType.WiltingPoint;
                soilArgs.SMmax = Soil.AdvancedSoilType.Saturation;
                return soilArgs;
            }
            else
            {
                return base.CalculateTopSoilWaterContentsLayers();
            }
        }

        protected override SoilWaterContentArgs CalculateSubSoilWaterContentsLayer()
        {
            SoilWaterContentArgs soilArgs = new SoilWaterContentArgs();
            // The same advanced override applies to the subsoil, using the same three values as
            // the topsoil.
            if (Soil.AdvancedSoilType.FieldCapacity > 0)
            {
                soilArgs.FieldCapacity = Soil.AdvancedSoilType.FieldCapacity;
                soilArgs.WiltingPoint = Soil.AdvancedSoilType.WiltingPoint;
                soilArgs.SMmax = Soil.AdvancedSoilType.Saturation;
                return soilArgs;
            }
            else
            {
                return base.CalculateSubSoilWaterContentsLayer();
            }
        }

        protected override void SetUpLineCharts(int years)
        {
            base.SetUpLineCharts(years);
            // Renames the second series, because the N model plots effluent N together with
            // irrigation N.
            this.ChangeInNPoolsReport.ListOfSeries[1].LegendText = "Irrigation and effluent";
        }
    }
}
