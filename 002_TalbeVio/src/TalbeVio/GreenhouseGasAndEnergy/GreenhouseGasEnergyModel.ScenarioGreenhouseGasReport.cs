/*
 * Builds a scenario's greenhouse gas report by turning farm-wide emission amounts into per-area
 * figures and adding them into the report passed in. Methane and N2O come partly from each
 * enterprise's GreenhouseGasEmissions and partly from per-source collections held on the model,
 * summed over Value, and are scaled to CO2 equivalents with factors from
 * _farmManager.GreenHouseGasEmissionFactors. CO2 sources are added one field each, then grouped
 * into rounded subtotals and a rounded Emissions.Total. The overall Total combines methane, N2O
 * and CO2, and the method ends by calling two further total-setting methods on the same instance.
 */
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Schema;
using System.Windows;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// The report is changed in place. Most fields grow with +=, so whatever the report already
        /// holds is kept and added to, while Emissions.Total and Total are overwritten with =.
        /// Every figure is divided by _farmManager.Area, which gives values per unit of area.
        /// </summary>
        private void SetScenarioGreenhouseGasReport(ScenarioGreenhouseGasReportType scenarioGreenhouseGasReport)
        {
            // Because the loop variable is declared as LivestockEnterprise, foreach casts every
            // item of Enterprises to that type, and an item of another type throws
            // InvalidCastException. Each call appends one entry per enterprise, so a second call
            // on the same report lists every enterprise again.
            foreach (LivestockEnterprise livestockEnterprise in _farmManager.Enterprises)
            {
                // Example: MethaneEnteric 200, a methane potential of 25 and an Area of 100 give
                // 200 * 25 / 100 = 50 before rounding. The name is the string form of
                // UnderlyingType.
                scenarioGreenhouseGasReport.EnterpriseEntericMethaneEmissions.Add(
                    new EnterpriseValueReportType()
                        {
                            EnterpriseID = livestockEnterprise.Id,
                            EnterpriseName = livestockEnterprise.UnderlyingType.ToString(),
                            Value =(double) (livestockEnterprise.GreenhouseGasEmissions.MethaneEnteric *
                                   _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane/
                                   _farmManager.Area).Round()
                        });
            }
            // This is the same conversion as the per-enterprise values, but summed over all
            // enterprises and not rounded, so the rounded entries need not add up exactly to this
            // total.
            scenarioGreenhouseGasReport.EntericMethaneTotal +=
                _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.MethaneEnteric) *
                _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane / _farmManager.Area;
            // Dung and effluent methane are summed once here and reused for the two report fields
            // below.
            double methaneDung = _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.MethaneDung);
            double methaneEffluent = _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.MethaneEffluent);
            // Each methane source is weighted by the methane potential and then divided by area.
            // With dung 40, a potential of 25 and an area of 100, this adds 10.
            scenarioGreenhouseGasReport.DungMethane += methaneDung*
                                                       _farmManager.GreenHouseGasEmissionFactors.
                                                           GlobalWarmingPotentialIPCCMethane/_farmManager.Area;
            scenarioGreenhouseGasReport.EffluentMethane += methaneEffluent*
                                                           _farmManager.GreenHouseGasEmissionFactors.
                                                               GlobalWarmingPotentialIPCCMethane/_farmManager.Area;
            // The enteric part is recomputed from the enterprises, but the dung and effluent parts
            // are read back from the report fields after the += above. Any amount those fields
            // held before this call therefore also enters MethaneTotal. Enteric 50, dung 10 and
            // effluent 5 per area add 65 after rounding.
            scenarioGreenhouseGasReport.MethaneTotal +=
                (double)(_farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.MethaneEnteric * _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCMethane)/_farmManager.Area + scenarioGreenhouseGasReport.DungMethane + scenarioGreenhouseGasReport.EffluentMethane).Round();
            // Excreta and effluent N2O come from the enterprises, while fertiliser, indirect and
            // crop N2O come from the model's own collections.
            double n20EmissionsExcreta = _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.N20EmissionsExcreta);
            double n20EmissionsEffluent = _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.N20EmissionsEffluent);

            double n20EmissionsFert = _n20EmissionsFertiliser.Sum(p => p.Value);
            double n20EmissionsIndirect = _n20EmissionsIndirect.Sum(p => p.Value);
            // One multiplier, the N2O warming potential times N2ONconv, scales every N2O source,
            // so all five per-source fields below are converted alike.
            double n20Multiplier = _farmManager.GreenHouseGasEmissionFactors.GlobalWarmingPotentialIPCCN20*N2ONconv;
            scenarioGreenhouseGasReport.N20EmissionsExcreta += n20EmissionsExcreta * n20Multiplier/_farmManager.Area;
            scenarioGreenhouseGasReport.N20EmissionsEffluent += n20EmissionsEffluent * n20Multiplier/_farmManager.Area;
            scenarioGreenhouseGasReport.N20EmissionsFert += n20EmissionsFert * n20Multiplier/_farmManager.Area;
            scenarioGreenhouseGasReport.N20EmissionsInDirect += n20EmissionsIndirect * n20Multiplier/_farmManager.Area;
            // Crop N2O goes only into its own field. It is not part of N20Total below, nor of the
            // overall Total.
            scenarioGreenhouseGasReport.GHGN2OCrop +=_n2OCrop.Sum(p=>p.Value)*n20Multiplier/_farmManager.Area;
            // This sums the four raw source amounts per area without n20Multiplier, so it sits on
            // a different scale from the per-source fields. It is rounded with Round(1) rather
            // than the plain Round() used elsewhere.
            scenarioGreenhouseGasReport.N20Total +=
                ((n20EmissionsExcreta + n20EmissionsEffluent + n20EmissionsFert + n20EmissionsIndirect)/_farmManager.Area).Round(1);

           // From here on, each CO2 source collection is summed and divided by area into its own
           // Emissions field. Those accumulated fields are what Emissions.Total adds up further
           // down.
           scenarioGreenhouseGasReport.Emissions.Electrical +=  _electricityCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Fuel += _fuelCO2.Sum(p => p.Value)/_farmManager.Area;
           // Brought-in animal transport is read from each enterprise. Dairy replacement transport
           // below is a single value on the model rather than a collection, so it needs no Sum.
           scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportBrought +=
               _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.FuelTransportBrought.CO2) / _farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportDairyReplacements+=
               _fuelAnimalTransportDairyRepCO2/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportWinterOff+=
               _fuelAnimalTransportWinteroffCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserNManufacturing+=
               _fertiliserNCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserNDissolution+=
               _dissolutionCO2NFert.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelFertiliserNTransport+=
               _fuelFertNTransportCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserSpreadNFertiliser+=
               _fertSpreadCO2NFertiliser.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Fertiliser+=
               _fertiliserCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelFertiliserTransport+=
               _fuelFertTransportCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserSpreadFertiliser+=
               _fertSpreadCO2Fertiliser.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Lime+=
               _limeCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.DissolutionLime+=
               _dissolutionCO2Lime.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelFertiliserLimeTransport+=
               _fuelFertLimeTransportCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserSpreadLime+=
               _fertSpreadCO2Lime.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelFertiliserOtherTransport+=
               _fuelFertOtherTransportCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FertiliserSpreadFertiliserOther+=
               _fertSpreadCO2FertiliserOther.Sum(p=>p.Value)/_farmManager.Area;
           // Imported supplement CO2 is taken from each enterprise's SupplementsImported rather
           // than from a model collection, and it is reused in SupplementsTotal.
           scenarioGreenhouseGasReport.Emissions.SupplementImported+=
               _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.SupplementsImported.CO2) / _farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelSuppInTransport+=
               _fuelSupplementImportedTransportCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelMakeSupplement+=
               _fuelMakeSupplementCO2.Sum(p => p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.FuelSupplementFeeding+=
               _fuelSupplementFeedingCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.AnimalHealth+=
               _animalHealthCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.RefrigerateLoss+=
               _refrigerateLossCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Plastic+=
               _plasticCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.ChemicalParasite+=
               _chemicalParasiteCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.ChemicalSprays+=
               _chemicalSpraysCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.ChemicalOther+=
               _chemicalOtherCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Regrassing+=
               _regrassingCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Other+=
               _otherCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Replacement+=
               _replacementCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.WinterOff+=
               _winterOffCO2.Sum(p=>p.Value)/_farmManager.Area;
           scenarioGreenhouseGasReport.Emissions.Capital+=
               _capitalCO2.Sum(p=>p.Value)/_farmManager.Area;
           // The group subtotals are built from the raw sums of this call, not from the
           // accumulated Emissions fields, so they leave out values the report held beforehand.
           // Example: manufacture 300, dissolution 100, transport 50 and spreading 50 over an area
           // of 100 give 5.
           scenarioGreenhouseGasReport.Emissions.NitrogenFertiliserTotal +=
               ((_fertiliserNCO2.Sum(p => p.Value) + _dissolutionCO2NFert.Sum(p => p.Value) + _fuelFertNTransportCO2.Sum(p => p.Value) + _fertSpreadCO2NFertiliser.Sum(p => p.Value)) / _farmManager.Area).Round();
           scenarioGreenhouseGasReport.Emissions.FertiliserAndOrganicInputsTotal +=
               ((_fertiliserCO2.Sum(p => p.Value) + _fuelFertTransportCO2.Sum(p => p.Value) +
                 _fertSpreadCO2Fertiliser.Sum(p => p.Value) + _fuelFertOtherTransportCO2.Sum(p => p.Value) +
                 _fertSpreadCO2FertiliserOther.Sum(p => p.Value)) / _farmManager.Area).Round();
           scenarioGreenhouseGasReport.Emissions.LimeTotal +=
               ((_limeCO2.Sum(p => p.Value) + _dissolutionCO2Lime.Sum(p => p.Value) +
                 _fuelFertLimeTransportCO2.Sum(p => p.Value) + _fertSpreadCO2Lime.Sum(p => p.Value)) / _farmManager.Area)
                   .Round();
           scenarioGreenhouseGasReport.Emissions.SupplementsTotal +=
               ((_farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.SupplementsImported.CO2) +
                 _fuelSupplementImportedTransportCO2.Sum(p => p.Value) + _fuelMakeSupplementCO2.Sum(p => p.Value) +
                 _fuelSupplementFeedingCO2.Sum(p => p.Value)) / _farmManager.Area).Round();

            // Each of the three parts is divided by area before adding, which gives the same sum
            // as dividing once.
            scenarioGreenhouseGasReport.Emissions.AnimalTransportTotal +=
                ((_farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.FuelTransportBrought.CO2) /
                  _farmManager.Area) + (_fuelAnimalTransportDairyRepCO2 / _farmManager.Area) +
                 _fuelAnimalTransportWinteroffCO2.Sum(p => p.Value) / _farmManager.Area).Round();
            // This group covers animal health, refrigerant loss, plastic, the three chemical
            // sources, regrassing and other.
            scenarioGreenhouseGasReport.Emissions.OtherTotal +=
           ((_animalHealthCO2.Sum(p => p.Value) +
                _refrigerateLossCO2.Sum(p => p.Value) + _plasticCO2.Sum(p => p.Value) +
                _chemicalParasiteCO2.Sum(p => p.Value) + _chemicalSpraysCO2.Sum(p => p.Value) +
                _chemicalOtherCO2.Sum(p => p.Value) + _regrassingCO2.Sum(p => p.Value) + _otherCO2.Sum(p => p.Value)) / _farmManager.Area).Round();

            // This is assigned from the accumulated per-source fields. Replacement, WinterOff and
            // Capital are not among the fields added, so they appear in the report but not in this
            // total or in the overall Total.
            scenarioGreenhouseGasReport.Emissions.Total =
                (double)((scenarioGreenhouseGasReport.Emissions.Electrical + scenarioGreenhouseGasReport.Emissions.Fuel +
                  scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportBrought +
                  scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportDairyReplacements +
                  scenarioGreenhouseGasReport.Emissions.FuelAnimalTransportWinterOff +
                  scenarioGreenhouseGasReport.Emissions.FertiliserNManufacturing +
                  scenarioGreenhouseGasReport.Emissions.FertiliserNDissolution +
                  scenarioGreenhouseGasReport.Emissions.FuelFertiliserNTransport +
                  scenarioGreenhouseGasReport.Emissions.FertiliserSpreadNFertiliser +
                  scenarioGreenhouseGasReport.Emissions.Fertiliser +
                  scenarioGreenhouseGasReport.Emissions.FuelFertiliserTransport +
                  scenarioGreenhouseGasReport.Emissions.FertiliserSpreadFertiliser +
                  scenarioGreenhouseGasReport.Emissions.Lime + scenarioGreenhouseGasReport.Emissions.DissolutionLime +
                  scenarioGreenhouseGasReport.Emissions.FuelFertiliserLimeTransport +
                  scenarioGreenhouseGasReport.Emissions.FertiliserSpreadLime +
                  scenarioGreenhouseGasReport.Emissions.FuelFertiliserOtherTransport +
                  scenarioGreenhouseGasReport.Emissions.FertiliserSpreadFertiliserOther +
                  scenarioGreenhouseGasReport.Emissions.SupplementImported +
                  scenarioGreenhouseGasReport.Emissions.FuelSuppInTransport +
                  scenarioGreenhouseGasReport.Emissions.FuelMakeSupplement +
                  scenarioGreenhouseGasReport.Emissions.FuelSupplementFeeding +
                  scenarioGreenhouseGasReport.Emissions.AnimalHealth +
                  scenarioGreenhouseGasReport.Emissions.RefrigerateLoss +
                  scenarioGreenhouseGasReport.Emissions.Plastic +
                  scenarioGreenhouseGasReport.Emissions.ChemicalParasite +
                  scenarioGreenhouseGasReport.Emissions.ChemicalSprays +
                  scenarioGreenhouseGasReport.Emissions.ChemicalOther +
                  scenarioGreenhouseGasReport.Emissions.Regrassing + scenarioGreenhouseGasReport.Emissions.Other)).Round();
            // This is assigned from the methane total, the per-source N2O fields (CO2-equivalent,
            // unlike N20Total) and Emissions.Total as they stand after all the accumulation above.
            // It must stay after the methane, N2O and Emissions.Total steps, or it will pick up
            // stale values.
            scenarioGreenhouseGasReport.Total =
                scenarioGreenhouseGasReport.MethaneTotal + scenarioGreenhouseGasReport.N20EmissionsExcreta +
                scenarioGreenhouseGasReport.N20EmissionsEffluent + scenarioGreenhouseGasReport.N20EmissionsFert +
                scenarioGreenhouseGasReport.N20EmissionsInDirect + scenarioGreenhouseGasReport.Emissions.Total;


           // Both calls run after the report has been filled, and neither receives this report as
           // an argument.
           SetGhGSourceCO2Totals();
           SetGhGSourceEnergyTotals();
        }
    }
}
