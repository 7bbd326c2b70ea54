/*
 * Computes block and enterprise greenhouse-gas and embodied-energy figures: nitrous oxide from
 * excreta and fertiliser, carbon dioxide from lime and urea dissolution and from embodied
 * fertiliser, crop nitrous oxide and methane, and embodied farm capital. Block methods take
 * per-hectare inputs, scale them by area and add them to running totals on the block, on the
 * enterprise, or in the model's crop dictionaries keyed by greenhouse source. EmbodiedCapital
 * builds capital in a fixed order: default or input capital first, then irrigation, pads, races
 * and goat milking, each adding onto the figures set in that first step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Farm.Structures;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    internal partial class GreenhouseGasEnergyModel
    {
        #region Public Methods and Operators

        /// <summary>
        /// The net excreta rate is urine N times its factor plus dung N times its factor, less a
        /// DCD share taken from the urine part only. For example, urine 100 × 0.01 = 1, dung 50 ×
        /// 0.002 = 0.1, and dcdN20 30 removes 0.3, giving 0.8. The net rate is passed back through
        /// nitrateOxideEmissions, and the reduction is the return value.
        /// </summary>
        public double BlockGreenhouseEmissionsExcreta(EnterpriseOnBlock enterpriseOnBlock, double dcdN20, double urineN, double dungN, double efN2OUrine, double efN2ODung, ref double nitrateOxideEmissions)
        {
            var dcdEmissions = 0d;
            var urineEmissions = 0d;
            var dungEmissions = 0d;

            urineEmissions = urineN * efN2OUrine;
            dungEmissions = dungN * efN2ODung;

            // dcdN20 is a percentage. Zero or a negative value leaves the reduction at zero, and
            // dung emissions are never reduced.
            if (dcdN20 > 0)
            {
                dcdEmissions = urineEmissions * (dcdN20 / 100);
            }

            nitrateOxideEmissions = urineEmissions + dungEmissions - dcdEmissions;
            // The enterprise total is added to, not assigned, so it grows with each
            // enterprise-on-block pair passed in. The per-hectare rate is turned into a block
            // total by the block's area.
            enterpriseOnBlock.Enterprise.GreenhouseGasEmissions.N20EmissionsExcreta += nitrateOxideEmissions *
                                                                                       enterpriseOnBlock.Block.Area;
            return dcdEmissions;
        }

        /// <summary>
        /// Volatilised N is subtracted from plain fertiliser N only, and the result is floored at
        /// zero: fertN 50 with volatilisation 60 gives 0. Nitrate and mixed N are weighted at 1.5
        /// and 1.2 times the factor. For example, N 40, NO3 10 and factor 0.01 give 0.4 + 0.15 =
        /// 0.55, and dcdFert 20 removes 0.11, leaving 0.44.
        /// </summary>
        public double BlockGreenhouseEmissionsFertN2O(BaseBlock block, double fertN, double fertNO3, double fertMix,
            double dcdFert, double emissionFactor, double nFertiliserVolatisation, ref double nitrateOxideEmissions)
        {
            double fertEmissions = 0, dcdEmissions = 0;
            var fertiliserN = fertN - nFertiliserVolatisation < 0 ? 0 : fertN - nFertiliserVolatisation;
            fertEmissions = fertiliserN*emissionFactor + fertNO3*emissionFactor*1.5 + fertMix*emissionFactor*1.2;
            if (dcdFert > 0)
            {
                dcdEmissions = fertEmissions*dcdFert/100;
            }
            var type = block.TypeOfBlock;
            nitrateOxideEmissions = fertEmissions - dcdEmissions;
            // The net per-hectare rate times area is added to the block's fertiliser N2O total.
            // The caller receives the DCD reduction, while the net rate goes out through the ref
            // parameter.
            block.GreenhouseGasN2OFertiliser += nitrateOxideEmissions * block.Area;
            return dcdEmissions;
        }

        /// <summary>
        /// Urea N summed over the recent year is divided by 0.46 and multiplied by the urea
        /// dissolution factor, so 46 units of N give 100 × factor. Lime dissolution adds three
        /// terms: budget Ca over 0.40 with the lime factor, then budget Mg and the magnesium-oxide
        /// analysis, each over 0.277 with the dolomite factor.
        /// </summary>
        public void BlockGreenHouseEmissionsFertiliser(BaseBlock block)
        {
            var nitrogenFert = block.FertiliserManager.AnalysisOfNitrogen.SumRecentYear(p => p.Value.N_Urea_Conc);
            var magnesiumAnalysis = block.FertiliserManager.AnalysisOfMagnesium.Get(NutrientMgTypeEnum.MgOxide);
            block.GreenhouseGasEmissions.DissolutionCO2NFert = _farmManager.GreenHouseGasEmissionFactors.CO2DissolutionUrea * (nitrogenFert / 0.46);
            block.GreenhouseGasEmissions.DissolutionCO2Lime =
                (_farmManager.GreenHouseGasEmissionFactors.CO2DissolutionLime *
                 (block.Budget.FertiliserNutrientsLime[NutrientEnum.Ca].Value / 0.40)) +
                (_farmManager.GreenHouseGasEmissionFactors.CO2DissolutionDolomite *
                 (block.Budget.FertiliserNutrientsLime[NutrientEnum.Mg].Value / 0.277)) +
                (_farmManager.GreenHouseGasEmissionFactors.CO2DissolutionDolomite * (magnesiumAnalysis / 0.277));

            // The two dissolution values hold per-hectare figures until these lines scale them to
            // the block. Because they are first assigned rather than added, a rerun recomputes
            // them instead of compounding them.
            block.GreenhouseGasEmissions.DissolutionCO2NFert = block.GreenhouseGasEmissions.DissolutionCO2NFert*block.Area;
            block.GreenhouseGasEmissions.DissolutionCO2Lime = block.GreenhouseGasEmissions.DissolutionCO2Lime * block.Area;

            // BlockEmbodiedFertiliser zeroes and fills its own four fields, so it does not depend
            // on the dissolution values set above.
            BlockEmbodiedFertiliser(block);
        }

        /// <summary>
        /// Embodied fertiliser CO2 and energy are totalled per hectare and then scaled by area.
        /// Nitrogen goes to separate FertN fields, while P, S, Mg, K, Ca and Na share FertCO2 and
        /// FertEnergy. N and P come from monthly analyses per type, S and Mg from yearly analyses
        /// per type, and K, Ca and Na from the block budget.
        /// </summary>
        private void BlockEmbodiedFertiliser(BaseBlock block)
        {
            // The reset lets the method run repeatedly without doubling the totals.
            block.GreenhouseGasEmissions.FertNCO2 = 0;
            block.GreenhouseGasEmissions.FertNEnergy = 0;
            block.GreenhouseGasEmissions.FertCO2 = 0;
            block.GreenhouseGasEmissions.FertEnergy = 0;

            // Each N type is read for every month and priced with that type's factor. A type
            // applied at 10 in two months with a factor of 4 adds 80.
            foreach (NutrientNTypeEnum nutrientN in Enum.GetValues(typeof (NutrientNTypeEnum)))
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    block.GreenhouseGasEmissions.FertNCO2 += block.FertiliserManager.AnalysisOfNitrogen.Get(month, nutrientN)*
                                                             _farmManager.GreenHouseGasEmissionFactors.CO2FertN[
                                                                 nutrientN];
                    block.GreenhouseGasEmissions.FertNEnergy += block.FertiliserManager.AnalysisOfNitrogen.Get(month, nutrientN)*
                                                                _farmManager.GreenHouseGasEmissionFactors.EnergyFertN[
                                                                    nutrientN];
                }
            }

            foreach (NutrientPTypeEnum nutrientP in Enum.GetValues(typeof (NutrientPTypeEnum)))
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    block.GreenhouseGasEmissions.FertCO2 += block.FertiliserManager.AnalysisOfPhosphorus.Get(month, nutrientP)*
                                                            _farmManager.GreenHouseGasEmissionFactors.CO2FertP[
                                                                nutrientP];
                    block.GreenhouseGasEmissions.FertEnergy += block.FertiliserManager.AnalysisOfPhosphorus.Get(month,
                        nutrientP)*
                                                               _farmManager.GreenHouseGasEmissionFactors.EnergyFertP[
                                                                   nutrientP];
                }
            }

            // The sulphur analysis is read once per type with no month, unlike N and P.
            foreach (NutrientSTypeEnum nutrientS in Enum.GetValues(typeof (NutrientSTypeEnum)))
            {
                block.GreenhouseGasEmissions.FertCO2 += block.FertiliserManager.AnalysisOfSulphur.Get(nutrientS)*
                                                        _farmManager.GreenHouseGasEmissionFactors.CO2FertS[nutrientS];
                block.GreenhouseGasEmissions.FertEnergy += block.FertiliserManager.AnalysisOfSulphur.Get(nutrientS)*
                                                           _farmManager.GreenHouseGasEmissionFactors.EnergyFertS[nutrientS];
            }


            foreach (NutrientMgTypeEnum nutrientMg in Enum.GetValues(typeof(NutrientMgTypeEnum)))
            {
                // Magnesium oxide is priced with the lime CO2 and energy factors, and every other
                // magnesium type uses the Mg factor tables.
                if (nutrientMg == NutrientMgTypeEnum.MgOxide)
                {
                    block.GreenhouseGasEmissions.FertCO2 += block.FertiliserManager.AnalysisOfMagnesium.Get(nutrientMg) * _farmManager.GreenHouseGasEmissionFactors.LimeCO2;
                    block.GreenhouseGasEmissions.FertEnergy += block.FertiliserManager.AnalysisOfMagnesium.Get(nutrientMg) * _farmManager.GreenHouseGasEmissionFactors.LimeEnergy;
                }
                else
                {
                    block.GreenhouseGasEmissions.FertCO2 += block.FertiliserManager.AnalysisOfMagnesium.Get(nutrientMg)*
                                                            _farmManager.GreenHouseGasEmissionFactors.CO2FertMg[
                                                                nutrientMg];
                    block.GreenhouseGasEmissions.FertEnergy += block.FertiliserManager.AnalysisOfMagnesium.Get(nutrientMg)*
                                                               _farmManager.GreenHouseGasEmissionFactors.EnergyFertMg[
                                                                   nutrientMg];

                }
            }

            // K, Ca and Na are taken from the budget's fertiliser nutrients, not from the analysis
            // managers, and are added before area scaling.
            block.GreenhouseGasEmissions.FertCO2 += block.Budget.FertiliserNutrients[NutrientEnum.K].Value*_farmManager.GreenHouseGasEmissionFactors.CO2FertK
                                              + block.Budget.FertiliserNutrients[NutrientEnum.Ca].Value*_farmManager.GreenHouseGasEmissionFactors.CO2FertCa
                                              + block.Budget.FertiliserNutrients[NutrientEnum.Na].Value * _farmManager.GreenHouseGasEmissionFactors.CO2FertNa;
            // Area scaling comes after all per-hectare CO2 additions. The energy additions for K,
            // Ca and Na below also come before the energy scaling, so moving them after it would
            // leave them per-hectare.
            block.GreenhouseGasEmissions.FertNCO2 = block.GreenhouseGasEmissions.FertNCO2 * block.Area;
            block.GreenhouseGasEmissions.FertCO2 = block.GreenhouseGasEmissions.FertCO2 * block.Area;
            //FertEnergy
            block.GreenhouseGasEmissions.FertEnergy += block.Budget.FertiliserNutrients[NutrientEnum.K].Value*_farmManager.GreenHouseGasEmissionFactors.EnergyFertK
                                              + block.Budget.FertiliserNutrients[NutrientEnum.Ca].Value*_farmManager.GreenHouseGasEmissionFactors.EnergyFertCa
                                              + block.Budget.FertiliserNutrients[NutrientEnum.Na].Value * _farmManager.GreenHouseGasEmissionFactors.EnergyFertNa;
            block.GreenhouseGasEmissions.FertNEnergy = block.GreenhouseGasEmissions.FertNEnergy * block.Area;
            block.GreenhouseGasEmissions.FertEnergy = block.GreenhouseGasEmissions.FertEnergy * block.Area;
        }

        /// <summary>
        /// Legume N2O is added only when nitrogenFixing is positive, even in the yield-based
        /// branch. With the farm N2O option it is 1% of fixed N (200 → 2). Otherwise it is yield ×
        /// 0.03 × 0.01 (10000 → 3). The result times area goes to the Crop source.
        /// </summary>
        public void BlockGreenhouseEmissionsCropNitrogenFixing(double productYield, double nitrogenFixing, double area)
        {
            double legumeEmissions = 0;
            if (nitrogenFixing > 0)
            {
                if (_farmManager.Scenario.Management.GreenHouseGasEmissionFactors.UseFarmN2O)
                {
                    legumeEmissions = nitrogenFixing*0.01;
                }
                else
                {
                    legumeEmissions = productYield*0.03*0.01;
                }
                _n2OCrop[GhGSourceEnum.Crop] += legumeEmissions * area;
            }
        }

        /// <summary>
        /// Each greenhouse source receives 8 × area × that source's share from the crop's yield
        /// emissions. For example, area 5 and share 0.5 add 20 to that source.
        /// </summary>
        public void BlockGreenhouseEmissionsCropOrganic(CropBlock cropBlock, double area)
        {
            foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _n2OCrop[item] += 8 * area * cropBlock.CropManager.YieldEmissionsGHG.GhGSource[item];
            }
        }

        /// <summary>
        /// Per-hectare residue N2O and methane are spread across sources by each source's share and
        /// scaled by area. For example, a rate of 2, area 10 and share 0.25 add 5 to that source.
        /// </summary>
        public void BlockGreenhouseEmissionsCropResidue(CropBlock block, double cropResidueN2O, double cropResidueMethane, double area)
        {
            foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _n2OCrop[item] += cropResidueN2O * area * block.CropManager.YieldEmissionsGHG.GhGSource[item];
                _methaneCrop[item] += cropResidueMethane*area*block.CropManager.YieldEmissionsGHG.GhGSource[item];
            }
        }

        /// <summary>
        /// Electricity is assigned from the three irrigation depths through the block's own
        /// calculation. Embodied chemical spray is then handled by the block itself.
        /// </summary>
        public void BlockGreenhouseEmissionsOther(BaseBlock block, double mmIrrigationCentre, double mmIrrigationRotorainer, double mmIrrigationKline)
        {
            block.GreenhouseGasEmissions.Electricity = block.GetBlockElectricity(mmIrrigationCentre, mmIrrigationRotorainer, mmIrrigationKline);
            block.BlockEmbodiedChemicalSpray();
        }

        /// <summary>
        /// Retained residue sets only N2O, at 1% of residue N. Burnt residue sets both outputs, and
        /// any other treatment leaves the caller's values untouched. When burnt, N2O is split 90/10
        /// across two factors: residue N 50 gives 0.315 + 0.05 = 0.365. Methane is carbon × 0.9 ×
        /// 0.005 × 1.333.
        /// </summary>
        public void BlockCropResidueEmissions(CropResiduesEnum residueTreatment, CropSeqNumEnum cropSequence, double residueYield, double residueN, ref double cropResidueN2O, ref double cropResiduemethane)
        {
            if (residueTreatment == CropResiduesEnum.Retained)
            {
                cropResidueN2O = (residueN * 0.01);
            }
            else if (residueTreatment == CropResiduesEnum.Burnt)
            {
                var carbonResidue = 0.0;
                // The carbon multiplier is 0.4567 for an undefined sequence, fodder beet and
                // spring ryecorn, and 4.853 for the listed wheat, barley and maize silage
                // sequences. All other sequences use 0.4662.
                if (cropSequence == CropSeqNumEnum.Undefined)
                {
                    carbonResidue = residueYield * 0.4567;
                }
                else if (cropSequence == CropSeqNumEnum.Wheatspring || cropSequence == CropSeqNumEnum.Wheatautumn || cropSequence == CropSeqNumEnum.Barleyspring || cropSequence == CropSeqNumEnum.Maizesilage)
                {
                    carbonResidue = residueYield * 4.853;
                }
                else if (cropSequence == CropSeqNumEnum.FodderBeets || cropSequence == CropSeqNumEnum.Ryecornspring)
                {
                    carbonResidue = residueYield * 0.4567;
                }
                else
                {
                    carbonResidue = residueYield * 0.4662;
                }
                //=B28*Burnt_forest_field_stubble_= 1-Ash_bound_C
                cropResiduemethane = carbonResidue * 0.9 * 0.005 * 1.333;
                //=O40*0.9*NO_EF3PRP_burnt_CPP_perc+O40*0.1*NO_EF3SON_burnt_CPP_perc
                //=residN2ON*0.9*0.007+residN2ON*0.1*0.01
                cropResidueN2O = residueN * 0.9 * 0.007 + residueN * 0.1 * 0.01;
            }
        }

        #endregion Public Methods and Operators

        #region Methods

        /// <summary>
        /// Each enterprise gets zero race entries by id. Each pastoral or cropping block gets a
        /// per-enterprise map for supplement made and consumed.
        /// </summary>
        private void Initialise()
        {
            foreach (var item in _farmManager.Enterprises)
            {
                item.EnterpriseToGhGSource();
                _capitalRaceCO2.Add(item.Id, 0);
                _capitalRaceEnergy.Add(item.Id, 0);
            }

            // Blocks of other types get no entry in SupplementMadeDryMatterConsumed.
            foreach (var item in _farmManager.Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral || p.TypeOfBlock == BlockTypeEnum.Cropping))
            {
                SupplementMadeDryMatterConsumed.Add(item, _farmManager.Enterprises.ToKeyValuePairEnterprise());
            }
        }

        /// <summary>
        /// Returns a new dictionary with one zero entry for each GhGSourceEnum value, so each
        /// caller can add into its own copy.
        /// </summary>
        public static Dictionary<GhGSourceEnum, double> GetGhGSourceKeyValuePair()
        {
            var list = new Dictionary<GhGSourceEnum, double>();
            foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                list.Add(item, 0d);
            }
            return list;
        }

        /// <summary>
        /// Default capital per enterprise is computed first. When UseCapitalDefaults is true, the
        /// input capital totals are split in proportion to those defaults: defaults 300 and 100
        /// with input 800 become 600 and 200. Otherwise the defaults are used directly. Those
        /// assignments must precede CapitalIrrigation, which adds straight into _capitalCO2 and
        /// _capitalEnergy and would otherwise be overwritten.
        /// </summary>
        private void EmbodiedCapital(Dictionary<int, double> enterpriseArea)
        {
            var capitalDefaultCO2 = _farmManager.Enterprises.ToKeyValuePair();

            var capitalDefaultEnergy = _farmManager.Enterprises.ToKeyValuePair();

            var goatmilk = 0d;
            var total = 0d;

            CapitalDefault(enterpriseArea, ref capitalDefaultCO2, ref capitalDefaultEnergy);


            if (UseCapitalDefaults())
            {
                // CapitalInput supplies _capitalCO2In and _capitalEnergyIn, which are used as the
                // totals to split.
                CapitalInput();

                total = capitalDefaultCO2.Sum(p => p.Value);
                foreach (var item in _farmManager.Enterprises)
                {
                    _capitalCO2[item.EnterpriseToGhGSource()] = _capitalCO2In * capitalDefaultCO2[item.Id] / total;
                }

                total = capitalDefaultEnergy.Sum(p => p.Value);
                foreach (var item in _farmManager.Enterprises)
                {
                    _capitalEnergy[item.EnterpriseToGhGSource()] = _capitalEnergyIn * capitalDefaultEnergy[item.Id] / total;
                }
            }
            else
            {
                foreach (var item in _farmManager.Enterprises)
                {
                    _capitalCO2[item.EnterpriseToGhGSource()] = capitalDefaultCO2[item.Id];
                    _capitalEnergy[item.EnterpriseToGhGSource()] = capitalDefaultEnergy[item.Id];
                }
            }



            // Block irrigation is already added inside CapitalIrrigation. This loop folds in the
            // separately held effluent figures for every source.
            CapitalIrrigation();
            foreach (GhGSourceEnum item in Enum.GetValues(typeof (GhGSourceEnum)))
            {
                _capitalCO2[item] += _capitalIrrigationCO2[item];
                _capitalEnergy[item] += _capitalIrrigationEnergy[item];
            }

            // Pad capital is rebuilt per enterprise and then added to each enterprise's source.
            CapitalPadArea();

            foreach (var item in _farmManager.Enterprises)
            {
                _capitalCO2[item.EnterpriseToGhGSource()] += _capitalPadCO2[item.Id];
                _capitalEnergy[item.EnterpriseToGhGSource()] += _capitalPadEnergy[item.Id];
            }


            // Race capital is recomputed from enterprise area and only reaches the dairy
            // enterprise's source.
            CapitalRace(enterpriseArea);

            foreach (var item in _farmManager.Enterprises)
            {
                _capitalCO2[item.EnterpriseToGhGSource()] += _capitalRaceCO2[item.Id];
                _capitalEnergy[item.EnterpriseToGhGSource()] += _capitalRaceEnergy[item.Id];
            }


            // Without a dairy goat enterprise this step is skipped, so the DairyGoats source keeps
            // only the earlier additions.
            if( _farmManager.Enterprises.Exists(p => p is DairyGoatEnterprise))
            {
                goatmilk = CapitalGoatMilkingEnergy();

                _capitalCO2[GhGSourceEnum.DairyGoats] += (goatmilk*0.1);
                // Goat milking CO2 is taken as one tenth of the energy figure returned by
                // CapitalGoatMilkingEnergy, as for the dairy milking plant.
                _capitalEnergy[GhGSourceEnum.DairyGoats] += goatmilk;
            }
        }
        #region  Capital Calculations

        /// <summary>
        /// All race entries are zeroed, then only the first dairy enterprise found gets a value.
        /// CO2 is 11 × area × 12.12 / 30 and energy is 11 × area × 150 / 30, so area 100 gives
        /// about 444.4 and 5500.
        /// </summary>
        private void CapitalRace(Dictionary<int, double> enterpriseArea)
        {
            int enterpriseID;

            foreach (var item in _farmManager.Enterprises)
            {
                _capitalRaceCO2[item.Id] = 0;
                _capitalRaceEnergy[item.Id] = 0;
            }

            if (_farmManager.Enterprises.Exists(p => p is DairyEnterprise))
            {
                enterpriseID = _farmManager.Enterprises.Find(p => p is DairyEnterprise).Id;
                _capitalRaceCO2[enterpriseID] = 11 * enterpriseArea[enterpriseID] * 12.12 / 30;
                _capitalRaceEnergy[enterpriseID] = 11 * enterpriseArea[enterpriseID] * 150 / 30;
            }
        }

        /// <summary>
        /// New per-enterprise pad dictionaries are built on each call. A wintering pad is checked
        /// before a feed pad, so an enterprise on both is counted as wintering. Dairy uses the
        /// first dairy enterprise's milkers, and others use RSU / 8, with wintering multiplied by
        /// 9. For example, 300 milkers wintering give 2700, so energy 2700 × 59 / 30 = 5310 and CO2
        /// 53100.
        /// </summary>
        private void CapitalPadArea()
        {
            _capitalPadCO2 = _farmManager.Enterprises.ToKeyValuePair();
            _capitalPadEnergy = _farmManager.Enterprises.ToKeyValuePair();
            double feedPadOrWinteringPadArea = 0;

            foreach (var enterprise in _farmManager.Enterprises)
            {
                feedPadOrWinteringPadArea = 0;

                if (_farmManager.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id).IsNotEmpty())
                {
                    if (enterprise is DairyEnterprise)
                    {
                        feedPadOrWinteringPadArea += 9 * _farmManager.Enterprises.Where(p => p is DairyEnterprise).Select(p => (DairyEnterprise) p).First().NumberMilkers;
                    }
                    else
                    {
                        feedPadOrWinteringPadArea += ((enterprise.RSU / 8) * 9);
                    }
                }
                else if (_farmManager.GetEnterpriseOnStructure<Feedpad>(enterprise.Id).IsNotEmpty())
                {
                    if (enterprise is DairyEnterprise)
                    {
                        feedPadOrWinteringPadArea += _farmManager.Enterprises.OfType<DairyEnterprise>().First().NumberMilkers;
                    }
                    else
                    {
                        feedPadOrWinteringPadArea += (enterprise.RSU / 8);
                    }
                }

                _capitalPadEnergy[enterprise.Id] = feedPadOrWinteringPadArea*59/30;
                _capitalPadCO2[enterprise.Id] = feedPadOrWinteringPadArea*590/30;
            }
        }

        /// <summary>
        /// Both irrigation dictionaries are zeroed for every source. For each block, embodied
        /// irrigation is split across enterprises by the block's source shares and added directly
        /// to the capital totals. Embodied effluent goes to the Dairy source in the irrigation
        /// dictionaries whatever enterprises the block carries.
        /// </summary>
        private void CapitalIrrigation()
        {
            foreach (GhGSourceEnum item in Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _capitalIrrigationCO2[item] = 0;
                _capitalIrrigationEnergy[item] = 0;
            }

            foreach (var block in _farmManager.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Cropping)
                {
                    var cropBlock = (CropBlock) block;
                    var cropArea = cropBlock.AreaCropping;
                }
                // For example, irrigation CO2 of 1000 on a block where an enterprise's source
                // share is 0.6 adds 600 to that source.
                var embodiedIrrigation = block.GetEmbodiedIrrigation();
                foreach (var item in _farmManager.Enterprises)
                {
                    _capitalCO2[item.EnterpriseToGhGSource()] += embodiedIrrigation.CO2*block.GreenhouseGasEmissions.Source[item.EnterpriseToGhGSource()];
                    _capitalEnergy[item.EnterpriseToGhGSource()] += embodiedIrrigation.Energy * block.GreenhouseGasEmissions.Source[item.EnterpriseToGhGSource()];

                }

                var embodiedEffluent = block.GetEmbodiedEffluent();
                _capitalIrrigationCO2[GhGSourceEnum.Dairy] += embodiedEffluent.CO2;
                _capitalIrrigationEnergy[GhGSourceEnum.Dairy] += embodiedEffluent.Energy;
            }
        }
        
        /// <summary>
        /// Every enterprise must be a LivestockEnterprise, or the foreach cast throws. Dairy
        /// capital per hectare is 3.2 − 0.009 × area, floored at 0.8: area 150 gives 1.85, so CO2
        /// is 1.85 × 1000 × 0.107 × 150 = 29692.5 and energy 277500. Goat capital uses 2 − 0.003 ×
        /// area with the same floor.
        /// </summary>
        private void CapitalDefault(Dictionary<int, double> enterpriseArea, ref Dictionary<int, double> defaultCapitalCO2, ref Dictionary<int, double> defaultCapitalEnergy)
        {
            var totalSheepBeefDeerArea = 0d;
            var defaultCapital = 0d;
            var capitalInput = 0d;

            foreach (LivestockEnterprise item in _farmManager.Enterprises)
            {
                if (!(item is DairyEnterprise) && !(item is DairyGoatEnterprise))
                {
                    totalSheepBeefDeerArea += enterpriseArea[item.Id];
                }
            }

            // Sheep, beef and deer share one rate based on their combined area. An area of 200
            // gives 1.4, and an area of 600 gives 0.2, which the next line raises to 0.5.
            capitalInput = 2 - (0.003 * totalSheepBeefDeerArea);
            capitalInput = capitalInput < 0.5 ? 0.5 : capitalInput;

            //=IF((2-(0.003*WorksheetFunction.SumIf(Block!F$6:F$23,GHG!$D$7,AREA)))>=0.5,2-(0.003*WorksheetFunction.SumIf(Block!F$6:F$23,GHG!$D$7,AREA)),0.5)*1000*0.107*B20

            foreach (LivestockEnterprise item in _farmManager.Enterprises)
            {
                if (item is DairyEnterprise)
                {
                    defaultCapital = 3.2 - (0.009 * enterpriseArea[item.Id]);
                    defaultCapital = defaultCapital < 0.8 ? 0.8 : defaultCapital;
                    //double factor for CO2
                    defaultCapitalCO2[item.Id] = defaultCapital * 1000 * 0.107 * enterpriseArea[item.Id];
                    defaultCapitalEnergy[item.Id] = defaultCapital * 1000 * enterpriseArea[item.Id];
                }
                else if (item is DairyGoatEnterprise)
                {
                    defaultCapital = 2 - (0.003 * enterpriseArea[item.Id]);
                    defaultCapital = defaultCapital < 0.8 ? 0.8 : defaultCapital;
                    defaultCapitalCO2[item.Id] = defaultCapital * 1000 * 0.107 * enterpriseArea[item.Id];
                    defaultCapitalEnergy[item.Id] = defaultCapital*1000*enterpriseArea[item.Id];
                }
                else if (totalSheepBeefDeerArea > 0 )
                {
                    defaultCapitalCO2[item.Id] = (capitalInput * 1000 * 0.107 * enterpriseArea[item.Id]) / totalSheepBeefDeerArea;
                    defaultCapitalEnergy[item.Id] = (capitalInput * 1000 * enterpriseArea[item.Id]) / totalSheepBeefDeerArea;
                }
            }

        }
        #endregion


        #region UseCapitalDefaults

        /// <summary>
        /// Returns true when an internal electric fence is set, reticulated water is set, the
        /// paddock count is positive, or tractor-powered implements are used. A true result makes
        /// EmbodiedCapital split the input capital totals by the default proportions.
        /// </summary>
        private bool UseCapitalDefaults()
        {
            var useCapitalDefaults = false;
            useCapitalDefaults = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.InternalElectricFence
                                 || _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.WaterReticulated
                                 || _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Capital.PaddockCount >
                                    0;
            // TractorPoweredImplementsUsed is evaluated only when none of the three capital
            // settings applies.
            if (useCapitalDefaults == false && TractorPoweredImplementsUsed())
            {
                useCapitalDefaults = true;
            }
            return useCapitalDefaults;
        }
        #endregion
        #endregion Methods
    }
}
