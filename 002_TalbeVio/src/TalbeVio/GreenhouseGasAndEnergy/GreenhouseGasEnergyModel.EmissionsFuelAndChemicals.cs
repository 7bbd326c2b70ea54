/*
 * Computes a farm's greenhouse gas and energy figures: methane from effluent, enteric methane,
 * nitrous oxide, CO2 from nitrogen fertiliser and lime dissolution, and the CO2 and energy
 * embodied in electricity, fuel, transport distances, drenches and farm chemicals. Most methods
 * fill collections indexed by GhGSourceEnum, spreading a farm or block quantity across sources by
 * each block's Source shares or by the farm-wide _ghgSourceFarm shares, while some results go onto
 * each enterprise's GreenhouseGasEmissions. Some methods clear their collections before summing
 * and others add onto what is there, so call order and repeat calls matter: EmbodiedFuel assigns
 * the fuel totals that EmbodiedFuelMisc then adds to. Where the user has entered footprint
 * figures, they replace or rescale defaults built from enterprises and blocks.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    /// <summary>
    /// Model for calculation of Green House Gas and Energy
    /// </summary>
    internal partial class GreenhouseGasEnergyModel
    {
        #region Calculations

        /// <summary>
        /// Methane from effluent calculations
        /// </summary>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private void MethaneEffluent()
        {
            double dungEmissionFactor;

            // First pass: for each enterprise, the five dung pathways are summed and added onto
            // MethaneEffluent, so any value already held there is kept. The pond emptying
            // frequency is one farm-wide setting from the scenario's dairy effluent system, shared
            // by every enterprise.
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                dungEmissionFactor = ent.GreenhouseGasEmissionFactors.MethaneDung;
                ent.GreenhouseGasEmissions.MethaneEffluent +=
                    MethaneEffluent2pond(ent.GHGDung.Anaerobic) +
                    MethaneEffluentSlurry(
                        ent.GHGDung.Slurry,
                        _farmManager.Scenario.Management.FarmDairyEffluentSystem.PondFrequency,
                        dungEmissionFactor) +
                    MethaneEffluentHoldingPond(ent.GHGDung.HoldingPondShort, dungEmissionFactor) +
                    MethaneEffluentSameAsPaddock(ent.GHGDung.Paddock, dungEmissionFactor) +
                    MethaneEffluentStorage(ent.GHGDung.StorageTime, dungEmissionFactor);
            }

            // Second pass: the same imported pig effluent amount is computed for every enterprise
            // and scaled by that enterprise's Emissions value. Imported solids and separated
            // solids are summed into the solid argument, so both carry the tenfold solid weighting
            // in MethaneEffluentImported.
            TalbeVio.Farm.Effluent.PigEffluent effluentPig = _farmManager.PiggeryEffluent;
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                ent.GreenhouseGasEmissions.MethaneEffluent +=
                   MethaneEffluentImported(
                        effluentPig.LiquidsImported[NutrientEnum.N].Value,
                        effluentPig.SolidsImported[NutrientEnum.N].Value + effluentPig.SolidsSeperation[NutrientEnum.N].Value) * ent.GreenhouseGasEmissions.Emissions;
            }
        }

        /// <summary>
        /// Methane from effluent to pond calculations
        /// </summary>
        /// <param name="dung2pond"></param>
        /// <returns>Methane from effluent to pond</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluent2pond(double dung2pond)
        {
            // The anaerobic amount is scaled by a fixed chain of constants and does not use the
            // dung emission factor. Example: 10000 gives 10000*90/10000 = 90, then 90/4.6 ≈
            // 19.565, then *2*3.27 ≈ 127.96.
            return ((dung2pond * 90 / 10000) / 4.6) * 2 * 3.27;
        }

        /// <summary>
        /// Methane from effluent slurry calculations
        /// </summary>
        /// <param name="dungSlurries"></param>
        /// <param name="frequencyEmptyingPond"></param>
        /// <param name="dungEmissionFactor"></param>
        /// <returns>Methane from effluent slurry</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluentSlurry(double dungSlurries, int frequencyEmptyingPond, double dungEmissionFactor)
        {
            // Frequencies from 6 upward give zero. Below 6, the result is scaled by (6 -
            // frequency)/5, so 1 gives the full amount and each step up removes a fifth.
            if (frequencyEmptyingPond < 6)
            {
                // Example: 1000 slurry, factor 2, frequency 3 gives 1000*2/1000 = 2, *43 = 86,
                // *(6-3)/5 = 51.6. With frequency 1 the same inputs give 86.
                return dungSlurries * dungEmissionFactor / 1000 * 43 * (6 - frequencyEmptyingPond) / 5;
            }

            return 0;
        }

        /// <summary>
        /// Methane from effluent holding pond calculations
        /// </summary>
        /// <param name="dungHoldingPond"></param>
        /// <param name="dungEmissionFactor"></param>
        /// <returns>Methane from effluent holding pond</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluentHoldingPond(double dungHoldingPond, double dungEmissionFactor)
        {
            // Same formula as the paddock and storage pathways: amount times emission factor over
            // 1000. Example: 5000 with factor 2 gives 10.
            return dungHoldingPond * dungEmissionFactor / 1000;
        }

        /// <summary>
        /// Methane from effluent same as paddock calculations
        /// </summary>
        /// <param name="dungSameAsPaddock"></param>
        /// <param name="dungEmissionFactor"></param>
        /// <returns>Methane from effluent same as paddock</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluentSameAsPaddock(double dungSameAsPaddock, double dungEmissionFactor)
        {
            // Identical in form to MethaneEffluentHoldingPond; only the dung amount passed in
            // differs.
            return dungSameAsPaddock * dungEmissionFactor / 1000;
        }

        /// <summary>
        /// Methane from effluent storage calculations
        /// </summary>
        /// <param name="dungStoretime"></param>
        /// <param name="dungEmissionFactor"></param>
        /// <returns>Methane from effluent storage</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluentStorage(double dungStoretime, double dungEmissionFactor)
        {
            // The dung amount passed in is the enterprise's StorageTime dung quantity; the same
            // amount-times-factor-over-1000 rule applies.
            return dungStoretime * dungEmissionFactor / 1000;
        }

        /// <summary>
        /// Methane from effluent imported calculations
        /// </summary>
        /// <param name="importedPigSlurryN"></param>
        /// <param name="importedPigSolidN"></param>
        /// <returns>Methane from effluent imported</returns>
        /// <remarks>GHG CH4 Effluentt CO2 KgCO2/a = 51</remarks>
        private double MethaneEffluentImported(double importedPigSlurryN, double importedPigSolidN)
        {
            // Solid N is weighted ten times slurry N. Example: slurry N 100 and solid N 20 give
            // 0.1071 + 0.2142 = 0.3213.
            return importedPigSlurryN * 1.071 / 1000 + importedPigSolidN * 10 * 1.071 / 1000;
        }

        /// <summary>
        /// Methane from enteric calculations
        /// </summary>
        /// <remarks>GHG CH4 Enteric CO2 KgCO2/a = 50</remarks>
        private void MethaneEnteric()
        {
            // Enteric methane is computed entirely by each enterprise; this method only visits
            // every enterprise once per call.
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                 ent.MethaneEnteric();
            }
        }

        /// <summary>
        /// Nitrous oxide calculations
        /// </summary>
        /// <remarks>GHG N2O</remarks>
        private void NitrousOxide()
        {
            // Runs the three nitrous oxide parts in turn. Each writes to its own target: the
            // enterprise effluent totals, _n20EmissionsFertiliser and _n20EmissionsIndirect.
            NitrousOxideEffluent();
            NitrousOxideFertiliser();
            NitrousOxideIndirect();
        }

        /// <summary>
        /// Nitrous oxide - Effluent calculations
        /// </summary>
        /// <remarks>GHG N20 Effluent= 49</remarks>
        private void NitrousOxideEffluent()
        {
            TalbeVio.Farm.Effluent.EffluentAtmosphericLoss effluentAtmosphericLoss;

            foreach (var ent in _farmManager.Enterprises)
            {
                // For each enterprise, the N2O losses of every atmospheric structure value are
                // added onto N20EmissionsEffluent. Nothing is cleared first, so the total builds
                // on what the field already holds.
                foreach (TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum structure in (TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum[])Enum.GetValues(typeof(TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum)))
                {
                    effluentAtmosphericLoss = ent.GetEffluentNitrogenAtmosphericLosses();
                    ent.GreenhouseGasEmissions.N20EmissionsEffluent += effluentAtmosphericLoss.GetValue(structure, TalbeVio.Farm.Effluent.NitrogenLossAtmosphericTypesEnum.AtN2O);
                }
            }
        }

        /// <summary>
        /// Nitrous oxide - Fertiliser calculations
        /// </summary>
        /// <remarks>GHG N20 EmissionsFert = 52</remarks>
        private void NitrousOxideFertiliser()
        {
            // Each block's fertiliser N2O plus its organic fertiliser NitrateOxide is split across
            // sources by the block's Source shares and added on. This collection is not reset
            // here, unlike the indirect and dissolution collections.
            foreach (var block in _farmManager.Blocks)
            {
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    _n20EmissionsFertiliser[source] += (block.GreenhouseGasN2OFertiliser + block.Budget.FertiliserOrganicBudget.NitrateOxide) * block.GreenhouseGasEmissions.Source[source];
            }
        }

        /// <summary>
        /// Nitrous oxide - Indirect calculations
        /// </summary>
        /// <remarks>GHG N20 EmissionsIndirect = 54</remarks>
        private void NitrousOxideIndirect()
        {
            // The indirect totals are cleared first, so each call rebuilds them from blocks and
            // enterprises rather than adding to an earlier result.
            foreach (GhGSourceEnum source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                _n20EmissionsIndirect[source] = 0;

            // Block indirect N2O is spread by the block's Source shares. Example: 10 with Dairy
            // share 0.7 and Sheep share 0.3 adds 7 to Dairy and 3 to Sheep.
            foreach (var block in _farmManager.Blocks)
            {
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    _n20EmissionsIndirect[source] += block.GreenhouseGasEmissions.N2OInDirect * block.GreenhouseGasEmissions.Source[source];
            }

            //assign the effluent losses
            double effluentNH3Losses;
            TalbeVio.Farm.Effluent.EffluentAtmosphericLoss effluentAtmosphericLosses;

            effluentNH3Losses = 0;
            // Enterprise effluent losses are then charged to the single source each enterprise
            // maps to. Enterprises that map to the same source add into one slot.
            foreach (var ent in _farmManager.Enterprises)
            {
                foreach (TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum structure in (TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum[])Enum.GetValues(typeof(TalbeVio.Farm.Effluent.NitrogenLossAtmosphericStructureEnum)))
                {
                    effluentAtmosphericLosses = ent.GetEffluentNitrogenAtmosphericLosses();
                    // effluentNH3Losses holds only the current structure's volatilised N; it is
                    // multiplied by the volatilisation factor and added before the next structure
                    // replaces it.
                    effluentNH3Losses = effluentAtmosphericLosses.GetValue(structure, TalbeVio.Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atvolat);
                    _n20EmissionsIndirect[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] +=
                        effluentNH3Losses * _farmManager.GreenHouseGasEmissionFactors.N20IndirectFertiliserVolatisation;
                }

                // After every structure has been visited, the enterprise's nitrogen leaching,
                // summed over all loss sources, is charged once at the leaching factor.
                _n20EmissionsIndirect[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] +=
                    ent.NutrientLossesBySource.GetLossFromAllSources(ProcessLossEnum.Leaching, NutrientEnum.N) *
                     _farmManager.GreenHouseGasEmissionFactors.N20IndirectFertiliserLeaching;              
            }
        }

        /// <summary>
        /// Dissolution of CO2 from nitrogen fertiliser and lime calculations
        /// </summary>
        /// <remarks>GHG CO2 Nfert KgCO2/a = 68, GHG CO2 Lime KgCO2/a = 69</remarks>
        private void CO2Dissolution()
        {
            // Both dissolution collections are zeroed for every source, so the block loop below
            // gives a fresh total on each call.
            foreach (GhGSourceEnum source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _dissolutionCO2NFert[source] = 0;
                _dissolutionCO2Lime[source] = 0;
            }

            foreach(var block in _farmManager.Blocks)
            {
                // Only positive block values are spread, so blocks with zero or negative
                // dissolution CO2 add nothing. N fertiliser and lime are checked separately, so a
                // block can add to one collection and not the other.
                if (block.GreenhouseGasEmissions.DissolutionCO2NFert > 0)
                {
                    foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                        _dissolutionCO2NFert[source] += block.GreenhouseGasEmissions.DissolutionCO2NFert * block.GreenhouseGasEmissions.Source[source];
                }

                if (block.GreenhouseGasEmissions.DissolutionCO2Lime > 0)
                {
                    foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                        _dissolutionCO2Lime[source] += block.GreenhouseGasEmissions.DissolutionCO2Lime * block.GreenhouseGasEmissions.Source[source];
                }
            }
        }

        /// <summary>
        /// Embodied CO2 electricity calculations
        /// </summary>
        /// <remarks>GHG CO2 Electricity KgCO2/a = 57</remarks>
        private void EmbodiedElectricity()
        {
            double electricity = 0;
            double defaultElectricityTotal = 0;

            // Defaults are always built from enterprises and blocks, even when the user has
            // entered usage, because the user figure is split across sources in the same
            // proportions as the defaults.
            var defaultElectricity = new GhGSourceDataDouble();
            ElectricityDefault(defaultElectricity);
            double electricityInputs = ElectricityInputs();

            // With entered usage above zero, each source gets the entered amount times its share
            // of the default total. Example: input 6750, Dairy default 3000 and Sheep default 1000
            // give Dairy 5062.5 and Sheep 1687.5, before the CO2 and energy factors are applied.
            if (electricityInputs > 0)
            {
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    defaultElectricityTotal += defaultElectricity[source];

                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    electricity = electricityInputs * defaultElectricity[source] / defaultElectricityTotal;
                    _electricityCO2[source] = electricity * _farmManager.GreenHouseGasEmissionFactors.Electricity.CO2;
                    _electricityEnergy[source] = electricity * _farmManager.GreenHouseGasEmissionFactors.Electricity.Energy;
                }
            }
            else
            {
                // With no usage entered, or a value of zero or less, the defaults themselves are
                // the electricity amounts per source.
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    _electricityCO2[source] = defaultElectricity[source] * _farmManager.GreenHouseGasEmissionFactors.Electricity.CO2;
                    _electricityEnergy[source] = defaultElectricity[source] * _farmManager.GreenHouseGasEmissionFactors.Electricity.Energy;
                }
            }
        }

        /// <summary>
        /// Default embodied CO2 electricity calculations
        /// </summary>
        /// <param name="defaultElectricity"></param>
        /// <remarks>GHG CO2 Electricity KgCO2/a = 57</remarks>
        private void ElectricityDefault(GhGSourceDataDouble defaultElectricity)
        {
            // The default for dairy is the dairy electricity factor times the milker count of the
            // first DairyEnterprise found; any later dairy enterprise is not counted.
            if (_farmManager.Enterprises.Exists(p => p is Enterprise.Dairy.DairyEnterprise))
            {
                defaultElectricity[GhGSourceEnum.Dairy] =
                    _farmManager.GreenHouseGasEmissionFactors.CO2DairyElectricity * _farmManager.Enterprises.OfType<Enterprise.Dairy.DairyEnterprise>().First().NumberMilkers;
            }
            // Dairy goats use the same dairy factor but divide the milker count by 8. Example: 400
            // goat milkers are charged as 50 at the dairy rate.
            if (_farmManager.Enterprises.Exists(p => p is Enterprise.DairyGoat.DairyGoatEnterprise))
            {
                defaultElectricity[GhGSourceEnum.DairyGoats] =
                    _farmManager.GreenHouseGasEmissionFactors.CO2DairyElectricity * 
                    _farmManager.Enterprises.OfType<Enterprise.DairyGoat.DairyGoatEnterprise>().First().NumberMilkers / 8;
            }

            // Enterprises whose exact type is not DairyEnterprise get the non-dairy factor times
            // RSU. The value is assigned, so each source keeps the last enterprise written to it.
            foreach (var enterprise in _farmManager.Enterprises.Where(p => p.GetType() != typeof(TalbeVio.Enterprise.Dairy.DairyEnterprise)))
            {
                defaultElectricity[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] =
                    _farmManager.GreenHouseGasEmissionFactors.CO2NonDairyElectricity * enterprise.RSU;
            }

            // Block electricity above zero is spread by each block's Source shares and added on
            // top of the enterprise defaults.
            foreach (var block in _farmManager.Blocks)
            {
                if (block.GreenhouseGasEmissions.Electricity > 0)
                {
                    foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                        defaultElectricity[source] += block.GreenhouseGasEmissions.Electricity * block.GreenhouseGasEmissions.Source[source];
                }
            }
        }

        /// <summary>
        /// Embodied CO2 electricity calculations
        /// </summary>
        /// <returns>electricity inputs</returns>
        /// <remarks>GHG CO2 Electricity KgCO2/a = 57</remarks>
        private double ElectricityInputs()
        {
            // The entered annual kWh figure is returned as it stands unless its coverage is All.
            // In that case a share is taken off that depends on how much of the source area is
            // dairy or dairy goats.
            double electricityInput = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Electricity.Usage_kWhayr;
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Electricity.UsageCoverage == TalbeVio.Schema.GHGElectricityUsageCoverageEnum.All)
            {
                // (GHG Breakdown!DM55+GHG Breakdown!DN55)/SUM(GHG Breakdown!DM55:DN55)
                double proportionDairy = (_ghgSourceArea[GhGSourceEnum.Dairy] + _ghgSourceArea[GhGSourceEnum.DairyGoats]) / _ghgSourceArea.Sum(p => p.Value);
                // The removed share runs from 25% when the area is all dairy to 40% when none is.
                // Example: 10000 kWh with a dairy proportion of 0.5 removes 10000*(0.125+0.2) =
                // 3250, leaving 6750.
                electricityInput -= electricityInput * (0.25 * proportionDairy + 0.4 * (1 - proportionDairy));
            }
            return electricityInput;
        }

        /// <summary>
        /// Embodied CO2 and energy fuel calculations
        /// </summary>
        /// <remarks>GHG CO2 Fuel KgCO2/a = 59, GHG GJ Fuel GJ/a = 60</remarks>
        private void EmbodiedFuel()
        {
            double oil = 0,
                defaultDieselTotal = 0,
                defaultPetrolTotal = 0,
                fuelDiesel = 0,
                fuelTotal = 0;

            // Diesel and petrol defaults are filled by every block and enterprise through
            // FuelDefault. They give the per-source split used whether or not the user entered
            // fuel figures.
            var defaultDiesel = new GhGSourceDataDouble();
            var petrolDefault = new GhGSourceDataDouble();
            FuelDefault(defaultDiesel, petrolDefault);

            TalbeVio.Farm.GreenHouseGas.GreenHouseGasData footprint = _farmManager.GreenHouseGasEmissionFactors;
            TalbeVio.Schema.GHGFootprintFuelUsageType footprintUsage = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage;
            // Contracted crop-service fuel is counted as diesel, so it follows the diesel split
            // and attracts diesel oil.
            fuelTotal = footprintUsage.Diesel_ltyr;
            fuelTotal += FuelDieselContracting();

            // Any entered diesel, contracted fuel, petrol or aviation fuel switches to the
            // entered-figures branch. In that branch petrol that was not entered counts as zero
            // rather than falling back to its default.
            if ((fuelTotal + footprintUsage.Petrol_ltyr + footprintUsage.AviationFuel_ltyr) > 0)
            {
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    defaultDieselTotal += defaultDiesel[source];
                    defaultPetrolTotal += petrolDefault[source];
                }

                // Each entered fuel is shared across sources by that source's fraction of the
                // default diesel or petrol total. Aviation fuel has no default of its own and
                // follows the diesel split.
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // Oil is added as 1% of the diesel volume, via GetOil, and is split by the
                    // same diesel shares. Example: 1000 L diesel with a Dairy share of 0.5 charges
                    // 500 L diesel and 5 L oil to Dairy.
                    fuelDiesel = fuelTotal * defaultDiesel[source] / defaultDieselTotal * footprint.Diesel.CO2
                        + GetOil(fuelTotal, 0) * footprint.OilCO2 * defaultDiesel[source] / defaultDieselTotal;
                    double fuelPetrol = footprintUsage.Petrol_ltyr * petrolDefault[source] / defaultPetrolTotal * footprint.Petrol.CO2
                        + GetOil(0, footprintUsage.Petrol_ltyr) * footprint.OilCO2 * petrolDefault[source] / defaultPetrolTotal;
                    double fuelAVGas = footprintUsage.AviationFuel_ltyr * footprint.AviationCO2 * defaultDiesel[source] / defaultDieselTotal;
                    _fuelCO2[source] = fuelDiesel + fuelPetrol + fuelAVGas;

                    // Energy repeats the CO2 calculation with the energy factors. fuelDiesel is
                    // reused for the energy value once _fuelCO2 has been stored.
                    fuelDiesel = fuelTotal * defaultDiesel[source] / defaultDieselTotal * footprint.Diesel.Energy
                         + GetOil(fuelTotal, 0) * footprint.OilEnergy * defaultDiesel[source] / defaultDieselTotal;
                    double fuelPetrol2 = footprintUsage.Petrol_ltyr * petrolDefault[source] / defaultPetrolTotal * footprint.Petrol.Energy
                        + GetOil(0, footprintUsage.Petrol_ltyr) * footprint.OilEnergy * petrolDefault[source] / defaultPetrolTotal;
                    fuelAVGas = footprintUsage.AviationFuel_ltyr * footprint.AviationEnergy * defaultDiesel[source] / defaultDieselTotal;
                    _fuelEnergy[source] = fuelDiesel + fuelPetrol2 + fuelAVGas;
                }
            }
            else
            {
                // With no fuel entered, each source's default diesel and petrol are used directly.
                // Oil is 1% of their sum, charged at the oil factors.
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    oil = GetOil(defaultDiesel[source], petrolDefault[source]);

                    _fuelCO2[source] = defaultDiesel[source] * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2
                        + petrolDefault[source] * _farmManager.GreenHouseGasEmissionFactors.Petrol.CO2
                        + oil * _farmManager.GreenHouseGasEmissionFactors.OilCO2;

                    _fuelEnergy[source] = defaultDiesel[source] * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy
                        + petrolDefault[source] * _farmManager.GreenHouseGasEmissionFactors.Petrol.Energy
                        + oil * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
                }
            }
        }

        /// <summary>
        /// Embodied CO2 and energy fuel miscellaneous calculations
        /// </summary>
        /// <remarks>GHG CO2 Fuel KgCO2/a = 59, GHG GJ Fuel GJ/a = 60</remarks>
        private void EmbodiedFuelMisc()
        {
            // Truck freight in km-tonnes is priced per truck class, with the large-truck class
            // using the kmT factors. The totals are split by _ghgSourceFarm and added onto the
            // fuel totals, so EmbodiedFuel must already have assigned them.
            double fuelCO2 = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.LargeTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.kmT_CO2
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.MediumTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.MediumTruck_kmT_CO2
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.MediumSmallTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.MediumSmallTruck_kmT_CO2
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.SmallTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.SmallTruck_kmT_CO2;

            double fuelEnergy = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.LargeTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.kmT_Energy
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.MediumTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.MediumTruck_kmT_Energy
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.MediumSmallTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.MediumSmallTruck_kmT_Energy
                + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.SmallTruck_kmT * _farmManager.GreenHouseGasEmissionFactors.SmallTruck_kmT_Energy;

            // Energy is added only when the CO2 total is positive, so energy entered without a
            // matching CO2 result adds nothing.
            if (fuelCO2 > 0)
            {
                foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    _fuelCO2[source] += (fuelCO2 * _ghgSourceFarm[source]);
                    _fuelEnergy[source] += (fuelEnergy * _ghgSourceFarm[source]);
                }
            }
        }

        /// <summary>
        /// Fuel default
        /// </summary>
        /// <param name="dieselDefault"></param>
        /// <param name="petrolDefault"></param>
        /// <remarks>GHG CO2 Fuel KgCO2/a = 59, GHG GJ Fuel GJ/a = 60</remarks>
        private void FuelDefault(GhGSourceDataDouble dieselDefault, GhGSourceDataDouble petrolDefault)
        {
            // Blocks write into the two default collections first and enterprises second. The same
            // collection instances are shared between them and with the caller.
            foreach (var block in _farmManager.Blocks)
            {
                block.FuelDefault(dieselDefault, petrolDefault);
            }

            foreach (var ent in _farmManager.Enterprises)
            {
                ent.FuelDefault(dieselDefault, petrolDefault);
            }
        }

        /// <summary>
        /// Oil calculation
        /// </summary>
        /// <param name="diesel"></param>
        /// <param name="petrol"></param>
        /// <returns></returns>
        private double GetOil(double diesel, double petrol)
        {
            // Oil is 1% of the combined volume. Example: 1000 L diesel and 200 L petrol give 12 L.
            return (diesel + petrol) * 0.01;
        }

        /// <summary>
        /// FuelDieselContracting calculation
        /// </summary>
        /// <returns></returns>
        private double FuelDieselContracting()
        {
            // Sums FuelUsed over every crop service entry; an empty list gives 0.
            return _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.ListOfCropServices.Sum(p => p.FuelUsed);
        }

        /// <summary>
        /// Get Distance - Fertiliser
        /// </summary>
        /// <remarks>GHG FP N Distance: % = 400</remarks>
        private void GetDistanceFertiliser()
        {
            TalbeVio.Schema.GHGFootprintFuelTransportType transport = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport;
            // An organic material distance of exactly 0 falls back to 30; any other value,
            // including a negative one, is kept.
            _organicDistance = transport.OrganicMaterial == 0 ? 30 : transport.OrganicMaterial;

            // Defaults are chosen by the first land class holding more than half the area, checked
            // in order: flat, hard hill, easy hill. When none is over half, the last branch
            // applies. The three proportion fields must already be set for the current farm.
            if (_proportionAreaFlat > 0.5)
            {
                _fertDistance = 145D;
                _limeDistance = 89D;
            }
            else if (_proportionAreaHardHill > 0.5)
            {
                // Regions ordered at or before WaikatoCoromandel in RegionEnum take the first
                // distance, and later regions the second. This relies on the enum's declared
                // order.
                if (_farmManager.Scenario.Region <= TalbeVio.Schema.RegionEnum.WaikatoCoromandel)
                {
                    _fertDistance = 202D;
                    _limeDistance = 202D;
                }
                else
                {
                    _fertDistance = 242D;
                    _limeDistance = 242D;
                }
            }
            else if (_proportionAreaEasyHill > 0.5)
            {
                if (_farmManager.Scenario.Region <= TalbeVio.Schema.RegionEnum.WaikatoCoromandel)
                {
                    _fertDistance = 149D;
                    _limeDistance = 149D;
                }
                else
                {
                    _fertDistance = 139D;
                    _limeDistance = 139D;
                }
            }
            else
            {
                if (_farmManager.Scenario.Region <= TalbeVio.Schema.RegionEnum.WaikatoCoromandel)
                {
                    _fertDistance = 130D;
                    _limeDistance = 130D;
                }
                else
                {
                    _fertDistance = 88D;
                    _limeDistance = 88D;
                }
            }

            // Entered fertiliser and lime distances replace the defaults only when above zero, so
            // zero or negative entries keep the land-class default.
            _fertDistance = transport.Fertiliser > 0 ? transport.Fertiliser : _fertDistance;
            _limeDistance = transport.Lime > 0 ? transport.Lime : _limeDistance;
        }

        /// <summary>
        /// Get Distance - Supplement
        /// </summary>
        /// <remarks>GHG FP N Distance: % = 408, GHG FP N Distance: % = 409</remarks>
        private void GetDistanceSupplement()
        {
            TalbeVio.Schema.GHGFootprintFuelTransportType transport = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Fuel.Transport;
            // Entered distances of exactly 0 fall back to 30 for hay and silage and 40 for other
            // supplements.
            _distanceSupplementsHaySilage = transport.HaySilages == 0 ? 30 : transport.HaySilages;
            _distanceSupplementsOther = transport.OtherSupplements == 0 ? 40 : transport.OtherSupplements;
        }

        /// <summary>
        /// Embodied animal health calculation
        /// </summary>
        /// <remarks>GHG CO2 Drench KgCO2/a = 100, GHG GJ Drench GJ/a = 101</remarks>
        private void EmbodiedAnimalHealth()
        {
            // Every source is zeroed first, so sources without an enterprise end at 0 rather than
            // keeping an earlier result.
            foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _animalHealthCO2[source] = 0D;
                _animalHealthEnergy[source] = 0D;
            }

            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                // Drench Mg, Na and Ca are charged at the fertiliser MgOxide, fertiliser Na and
                // lime factors. The result is assigned, so where two enterprises map to one source
                // the later one is kept.
                _animalHealthCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] =
                    ent.AnalysisDrench[NutrientEnum.Mg].Value * _farmManager.GreenHouseGasEmissionFactors.CO2FertMg[NutrientMgTypeEnum.MgOxide]
                    + ent.AnalysisDrench[NutrientEnum.Na].Value * _farmManager.GreenHouseGasEmissionFactors.CO2FertNa
                    + ent.AnalysisDrench[NutrientEnum.Ca].Value * _farmManager.GreenHouseGasEmissionFactors.LimeCO2;

                _animalHealthEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] =
                    ent.AnalysisDrench[NutrientEnum.Mg].Value * _farmManager.GreenHouseGasEmissionFactors.EnergyFertMg[NutrientMgTypeEnum.MgOxide]
                    + ent.AnalysisDrench[NutrientEnum.Na].Value * _farmManager.GreenHouseGasEmissionFactors.EnergyFertNa
                    + ent.AnalysisDrench[NutrientEnum.Ca].Value * _farmManager.GreenHouseGasEmissionFactors.LimeEnergy;
            }
        }

        /// <summary>
        /// Embodied chemical other calculation
        /// </summary>
        /// <remarks>GHG CO2 Agchem KgCO2/a = 104, GHG CO2 Agchem KgCO2/a = 105</remarks>
        private void EmbodiedChemicalOther()
        {
            // The three inputs are integers, but each is multiplied by double constants below, so
            // all results are computed in double arithmetic.
            int acids = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.Acids;
            int otherChemicals = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.OtherChemicals;
            int animalRemedies = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.AnimalRemedies;

            foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                _chemicalOtherCO2[source] = 0;
                _chemicalOtherEnergy[source] = 0;
            }

            // Acids are charged to the Dairy source only, at acids*0.3 for CO2 and acids*5 for
            // energy. This happens before the enterprise loop, whether or not a dairy enterprise
            // exists.
            _chemicalOtherCO2[GhGSourceEnum.Dairy] = acids * 0.5 * 0.6;
            _chemicalOtherEnergy[GhGSourceEnum.Dairy] = acids * 0.5 * 10;
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                GhGSourceEnum source = GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent);

                // Other chemicals are charged to each enterprise's source by its farm share: 6.5
                // CO2 and 110 energy per unit. Example: 500 units with a share of 0.8 add 2600
                // CO2.
                _chemicalOtherCO2[source] += (otherChemicals * 0.5 * 13 * _ghgSourceFarm[source]);
                _chemicalOtherEnergy[source] += (otherChemicals * 0.5 * 220 * _ghgSourceFarm[source]);

                // The milking top-up is considered only for an enterprise mapped to Dairy, and
                // only when a DairyEnterprise exists. The milker count comes from the first one
                // found.
                if (source == GhGSourceEnum.Dairy && TalbeVio.Schema.TalbeVioSchemaExtension.IsNotEmpty(_farmManager.Enterprises.OfType<TalbeVio.Enterprise.Dairy.DairyEnterprise>()))
                {
                    double ghgMilkingEffort = 0;
                    double milkingHeads = _farmManager.Enterprises.OfType<TalbeVio.Enterprise.Dairy.DairyEnterprise>().FirstOrDefault().NumberMilkers;
                    // If Dairy has no chemical CO2 yet, the default milking use of 3.5 per milker
                    // is charged in full. Otherwise only the gap between that default and the
                    // estimated use is charged. That estimate counts acids once.
                    if (Utils.IsZero(_chemicalOtherCO2[source]))
                    {
                        ghgMilkingEffort = 3.5 * milkingHeads;
                    }
                    else
                    {
                        // Example for the gap: 400 milkers give 1400. With acids 200, other
                        // chemicals 500 and Emissions 0.8, the estimate is 600 and the gap 800,
                        // which adds 800*6.5*0.8 = 4160 CO2.
                        double estimatedChemicalUse = acids + otherChemicals * ent.GreenhouseGasEmissions.Emissions;
                        if (estimatedChemicalUse < 3.5 * milkingHeads)
                        {
                            ghgMilkingEffort = 3.5 * milkingHeads - estimatedChemicalUse;
                        }
                    }

                    if (ghgMilkingEffort > 0)
                    {
                        // The top-up uses the same 6.5 CO2 and 110 energy per unit rates as the
                        // other chemicals, scaled by the enterprise's Emissions value.
                        _chemicalOtherCO2[source] += (ghgMilkingEffort * 0.5 * 13 * ent.GreenhouseGasEmissions.Emissions);
                        _chemicalOtherEnergy[source] += (ghgMilkingEffort * 0.5 * 220 * ent.GreenhouseGasEmissions.Emissions);
                    }
                }

                // Animal remedies are charged to every enterprise, at the same rates, scaled by
                // that enterprise's Emissions value rather than by the farm share.
                _chemicalOtherCO2[source] += (animalRemedies * 0.5 * 13 * ent.GreenhouseGasEmissions.Emissions);
                _chemicalOtherEnergy[source] += (animalRemedies * 0.5 * 220 * ent.GreenhouseGasEmissions.Emissions);
            }
        }

        /// <summary>
        /// Embodied chemical and parasite control calculation
        /// </summary>
        /// <remarks>GHG CO2 Control KgCO2/a = 112, GHG GJ Control GJ/a = 113</remarks>
        private void EmbodiedChemicalParasiteControl()
        {
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                // RSU is divided by RSUPerAnimal and multiplied by the species factor. Example:
                // 1000 RSU at 8 RSU per animal gives 125 times the factor. The values are
                // assigned, and sources with no enterprise are not touched.
                _chemicalParasiteCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] = ent.RSU / ent.RSUPerAnimal * _farmManager.GreenHouseGasEmissionFactors.ParasiteCO2[ent.UnderlyingType.Species];
                _chemicalParasiteEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent)] = ent.RSU / ent.RSUPerAnimal * _farmManager.GreenHouseGasEmissionFactors.ParasiteEnergy[ent.UnderlyingType.Species];
            }
        }

        /// <summary>
        /// Embodied chemical sprays calculation
        /// </summary>
        /// <remarks>GHG CO2 Spray KgCO2/a = 116, GHG GJ Spray GJ/a = 118</remarks>
        private void EmbodiedChemicalSprays()
        {
            // Spray CO2 is zeroed before summing. Energy needs no clearing because the final loop
            // assigns it for every source.
            _chemicalSpraysCO2.Zero();
            foreach (var block in _farmManager.Blocks)
            {
                // Pastoral, fodder and cropping blocks spread their spray CO2 by their Source
                // shares.
                if (block.TypeOfBlock == TalbeVio.Schema.BlockTypeEnum.Fodder || block.TypeOfBlock == TalbeVio.Schema.BlockTypeEnum.Pastoral
                    || block.TypeOfBlock == TalbeVio.Schema.BlockTypeEnum.Cropping)
                {
                    foreach (var source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                        _chemicalSpraysCO2[source] += block.GreenhouseGasEmissions.ChemSpray * block.GreenhouseGasEmissions.Source[source];
                }
                else if (block.TypeOfBlock == TalbeVio.Schema.BlockTypeEnum.FruitCrop)
                {
                    // A fruit crop block is cast to FruitBlock, and its spray CO2 goes wholly to
                    // Hort.
                    var fruitBlock = (TalbeVio.Farm.Block.ObjectModel.Horticultural.FruitBlock)block;

                    _chemicalSpraysCO2[GhGSourceEnum.Hort] += fruitBlock.BlockChemicalSprayCO2;
                }
                else
                {
                    // Any other block type takes its spray CO2 from each enterprise attached to
                    // the block, charged to that enterprise's source.
                    foreach (var ent in block.EnterpriseManager)
                    {
                        _chemicalSpraysCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent.Enterprise)] += ent.BlockChemicalSprayCO2;
                    }
                }
            }

            // In order that 0 generates 0 instead of a high Number
            foreach (GhGSourceEnum source in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Energy is a straight line in CO2. Example: 10 gives 10*28.823 - 1.0295 =
                // 287.2005, while 0 gives -1.0295, which the next line raises to 0.
                _chemicalSpraysEnergy[source] = _chemicalSpraysCO2[source] * 28.823 - 1.0295;
                _chemicalSpraysEnergy[source] = Math.Max(_chemicalSpraysEnergy[source], 0);
            }
        }

        #endregion
    }
}
