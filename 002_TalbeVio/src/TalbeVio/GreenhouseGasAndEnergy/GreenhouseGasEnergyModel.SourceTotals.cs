/*
 * Builds two per-source totals for the farm: CO2-equivalent emissions in _ghgSourceData and energy
 * in _energySourceData, both keyed by GhGSourceEnum. Each total starts with per-enterprise
 * livestock figures, then adds the per-source component maps for every enum value, and finally
 * adds the single dairy replacement transport figure to Dairy. Both methods add with += onto
 * existing entries, so the component maps must be filled and the totals set to their starting
 * values before either method runs.
 */
using System;
using TalbeVio.Enterprise;
using TalbeVio.Farm;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    internal partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        ///     Calculates and saves the co2 totals per GhG source for all sources
        /// </summary>
        private void SetGhGSourceCO2Totals()
        {
            // Several enterprises can map to the same source, so their contributions add together
            // under one key.
            foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                // Methane and N2O amounts become CO2-equivalent by multiplying by their
                // warming-potential factors, and N2O terms are also scaled by N2ONconv. For
                // example, enteric 10, dung 2 and effluent 1 with a methane factor of 25 give
                // (10+2+1)×25 = 325. Imported supplement CO2 is already CO2 and is added unscaled.
                _ghgSourceData[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] +=
                    enterprise.GreenhouseGasEmissions.MethaneEnteric*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane +
                    enterprise.GreenhouseGasEmissions.MethaneDung*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane +
                    enterprise.GreenhouseGasEmissions.MethaneEffluent*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane +
                    enterprise.GreenhouseGasEmissions.N20EmissionsExcreta*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv +
                    enterprise.GreenhouseGasEmissions.N20EmissionsEffluent*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv +
                    enterprise.GreenhouseGasEmissions.SupplementsImported.CO2;
            }

            // The loop visits every enum value, so every component map indexed below must hold an
            // entry for each GhGSourceEnum member.
            foreach (GhGSourceEnum ghGSource in Enum.GetValues(typeof (GhGSourceEnum)))
            {
                // Fertiliser, indirect and crop N2O use the same N2O factor and N2ONconv
                // conversion as the enterprise excreta and effluent terms above.
                _ghgSourceData[ghGSource] +=
                    _n20EmissionsFertiliser[ghGSource]*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv +
                    _n20EmissionsIndirect[ghGSource]*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv +
                    _n2OCrop[ghGSource]*
                    _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv;

                // These fertiliser, lime and electricity terms are already CO2 values and are
                // summed without conversion.
                _ghgSourceData[ghGSource] +=
                    _electricityCO2[ghGSource] +
                    _fuelCO2[ghGSource] +
                    _fuelAnimalTransportWinteroffCO2[ghGSource] +
                    _fertiliserNCO2[ghGSource] +
                    _dissolutionCO2NFert[ghGSource] +
                    _fuelFertNTransportCO2[ghGSource] +
                    _fertSpreadCO2NFertiliser[ghGSource] +
                    _fertiliserCO2[ghGSource] +
                    _fuelFertTransportCO2[ghGSource] +
                    _fertSpreadCO2Fertiliser[ghGSource] +
                    _limeCO2[ghGSource] +
                    _dissolutionCO2Lime[ghGSource] +
                    _fuelFertLimeTransportCO2[ghGSource] +
                    _fertSpreadCO2Lime[ghGSource];

                // The sum is split across several += statements, but the additions are still
                // cumulative, so the result matches one combined expression.
                _ghgSourceData[ghGSource] +=
                    _fuelFertOtherTransportCO2[ghGSource] +
                    _fertSpreadCO2FertiliserOther[ghGSource] +
                    _fuelMakeSupplementCO2[ghGSource] +
                    _fuelSupplementFeedingCO2[ghGSource] +
                    _animalHealthCO2[ghGSource] +
                    _refrigerateLossCO2[ghGSource] +
                    _plasticCO2[ghGSource] +
                    _chemicalParasiteCO2[ghGSource] +
                    _chemicalSpraysCO2[ghGSource] +
                    _chemicalOtherCO2[ghGSource];

                // After this step, each source's total covers all of its per-source CO2
                // components.
                _ghgSourceData[ghGSource] +=
                    _otherCO2[ghGSource] +
                    _replacementCO2[ghGSource] +
                    _winterOffCO2[ghGSource];
            }
            // The dairy replacement transport CO2 is a single value rather than a per-source map,
            // so it is added once, outside the loop, and counted only under Dairy.
            _ghgSourceData[GhGSourceEnum.Dairy] += _fuelAnimalTransportDairyRepCO2;
        }

        /// <summary>
        ///     Calculates and saves the energy totals per GhG source for all sources
        /// </summary>
        private void SetGhGSourceEnergyTotals()
        {
            // Imported supplements are the only enterprise-level energy input, because the methane
            // and N2O figures are emissions with no energy equivalent.
            foreach (LivestockEnterprise enterprise in _farmManager.Enterprises)
            {
                _energySourceData[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] +=
                    enterprise.GreenhouseGasEmissions.SupplementsImported.Energy;
            }

            foreach (GhGSourceEnum ghGSource in Enum.GetValues(typeof (GhGSourceEnum)))
            {
                // Unlike the CO2 total, this sum has no dissolution or N2O terms, because those
                // add CO2 only.
                _energySourceData[ghGSource] +=
                    _electricityEnergy[ghGSource] +
                    _fuelEnergy[ghGSource] +
                    _fuelAnimalTransportWinteroffEnergy[ghGSource] +
                    _fertiliserNEnergy[ghGSource] +
                    _fuelFertNTransportEnergy[ghGSource] +
                    _fertSpreadEnergyNFertiliser[ghGSource] +
                    _fertiliserEnergy[ghGSource] +
                    _fuelFertTransportEnergy[ghGSource] +
                    _fertSpreadEnergyFertiliser[ghGSource] +
                    _limeEnergy[ghGSource] +
                    _fuelFertLimeTransportEnergy[ghGSource] +
                    _fertSpreadEnergyLime[ghGSource] +
                    _fuelFertOtherTransportEnergy[ghGSource] +
                    _fertSpreadEnergyFertiliserOther[ghGSource] +
                    _fuelMakeSupplementEnergy[ghGSource] +
                    _fuelSupplementFeedingEnergy[ghGSource] +
                    _animalHealthEnergy[ghGSource] +
                    _refrigerateLossEnergy[ghGSource] +
                    _plasticEnergy[ghGSource] +
                    _chemicalParasiteEnergy[ghGSource] +
                    _chemicalSpraysEnergy[ghGSource] +
                    _chemicalOtherEnergy[ghGSource] +
                    _otherEnergy[ghGSource] +
                    _replacementEnergy[ghGSource] +
                    _winterOffEnergy[ghGSource];
            }
            // Dairy replacement transport energy mirrors the CO2 case: it is one value, added only
            // to Dairy after the per-source loop.
            _energySourceData[GhGSourceEnum.Dairy] += _fuelAnimalTransportDairyRepEnergy;
        }
    }
}
