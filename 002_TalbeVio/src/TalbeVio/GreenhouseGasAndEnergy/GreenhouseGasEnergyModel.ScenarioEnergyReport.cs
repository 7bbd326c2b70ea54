using System.Collections.Generic;
using System.Linq;
using TalbeVio;
using TalbeVio.Enterprise;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy;

internal partial class GreenhouseGasEnergyModel
{
	/// <summary>
	/// Converts each energy source to a per-hectare figure by dividing its summed value by
	/// _farmManager.Area, and adds it to the report. Every line except Total uses +=, so the report
	/// must start at zero, and calling this twice on the same report doubles those fields. An empty
	/// source dictionary sums to 0 and adds nothing. Every division is a floating-point division,
	/// so a zero Area gives Infinity or NaN rather than an exception.
	/// </summary>
	private void SetScenarioEnergyReport(ScenarioEnergyReportType scenarioEnergyReport)
	{
		// Detail fields accumulate unrounded; only the category subtotals and Total below are
		// rounded.
		scenarioEnergyReport.Emissions.Electrical += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_electricityEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Fuel += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		// This comes from each livestock enterprise's own emissions, not from a dictionary field
		// on this model. Lines 57 and 60 must sum the same property so the subtotal and Total
		// agree.
		scenarioEnergyReport.Emissions.FuelAnimalTransportBrought += _farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) / _farmManager.Area;
		// This is a single value, not a dictionary, so it is divided directly with no Sum.
		scenarioEnergyReport.Emissions.FuelAnimalTransportDairyReplacements += _fuelAnimalTransportDairyRepEnergy / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelAnimalTransportWinterOff += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelAnimalTransportWinteroffEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserNManufacturing += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserNEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserNTransport += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertNTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadNFertiliser += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyNFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Fertiliser += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserTransport += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadFertiliser += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Lime += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_limeEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserLimeTransport += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertLimeTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadLime += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyLime).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserOtherTransport += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertOtherTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadFertiliserOther += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliserOther).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		// This is also taken per enterprise. SupplementsTotal and Total repeat this Sum, so a
		// change here must be made there too.
		scenarioEnergyReport.Emissions.SupplementImported += _farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.SupplementsImported.Energy) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelSuppInTransport += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementImportedTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelMakeSupplement += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelMakeSupplementEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelSupplementFeeding += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementFeedingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.AnimalHealth += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_animalHealthEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.RefrigerateLoss += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_refrigerateLossEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Plastic += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_plasticEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalParasite += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalParasiteEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalSprays += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalSpraysEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalOther += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalOtherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Regrassing += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_regrassingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Other += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_otherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		// Replacement, WinterOff and Capital are reported per hectare but are not part of any
		// subtotal below or of Total.
		scenarioEnergyReport.Emissions.Replacement += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_replacementEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.WinterOff += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_winterOffEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Capital += ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_capitalEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area;
		EmissionsReportType emissions = scenarioEnergyReport.Emissions;
		// The nitrogen subtotal is manufacture + transport + spreading for N fertiliser, the same
		// three sources as lines 23 to 25. It is rounded once after adding, so it can differ from
		// the sum of the three unrounded detail fields in the last digit.
		emissions.NitrogenFertiliserTotal += TalbeVioExtensions.Round(((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserNEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertNTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyNFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		EmissionsReportType emissions2 = scenarioEnergyReport.Emissions;
		// This combines the fertiliser sources (lines 26 to 28) with the other-fertiliser
		// transport and spreading (lines 32 and 33). Those two other-fertiliser sources have no
		// subtotal of their own.
		emissions2.FertiliserAndOrganicInputsTotal += TalbeVioExtensions.Round(((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertOtherTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliserOther).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		EmissionsReportType emissions3 = scenarioEnergyReport.Emissions;
		// The lime subtotal is the lime source plus its transport and spreading, matching lines 29
		// to 31.
		emissions3.LimeTotal += TalbeVioExtensions.Round(((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_limeEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertLimeTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyLime).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		EmissionsReportType emissions4 = scenarioEnergyReport.Emissions;
		// The supplements subtotal is imported supplements plus import transport, making and
		// feeding, matching lines 34 to 37.
		emissions4.SupplementsTotal += TalbeVioExtensions.Round(_farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.SupplementsImported.Energy) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementImportedTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelMakeSupplementEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementFeedingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		// The animal transport subtotal adds the enterprise transport, the single
		// dairy-replacement value and the winter-off transport, matching lines 20 to 22.
		scenarioEnergyReport.Emissions.AnimalTransportTotal += TalbeVioExtensions.Round(_farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) / _farmManager.Area + _fuelAnimalTransportDairyRepEnergy / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelAnimalTransportWinteroffEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		EmissionsReportType emissions5 = scenarioEnergyReport.Emissions;
		// The other subtotal covers animal health, refrigeration loss, plastic, the three chemical
		// sources, regrassing and other, matching lines 38 to 45.
		emissions5.OtherTotal += TalbeVioExtensions.Round(((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_animalHealthEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_refrigerateLossEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_plasticEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalParasiteEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalSpraysEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalOtherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_regrassingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_otherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) / _farmManager.Area);
		// Total is assigned, not added, so a repeated call overwrites it while the other fields
		// keep accumulating. It adds the raw sources first and divides by Area once. The result
		// therefore covers exactly the sources of the six subtotals plus electricity and fuel.
		// Because each subtotal is rounded separately, adding the subtotals can differ from this
		// Total. For example, if Round keeps whole numbers, two subtotals of 1.4 round to 1 each,
		// giving 2, while their combined 2.8 rounds to 3.
		scenarioEnergyReport.Emissions.Total = (double)TalbeVioExtensions.Round((((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_electricityEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + _farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) + _fuelAnimalTransportDairyRepEnergy + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelAnimalTransportWinteroffEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserNEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertNTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyNFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertiliserEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliser).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_limeEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertLimeTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyLime).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelFertOtherTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fertSpreadEnergyFertiliserOther).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + _farmManager.Enterprises.Sum((LivestockEnterprise p) => p.GreenhouseGasEmissions.SupplementsImported.Energy) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementImportedTransportEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelMakeSupplementEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_fuelSupplementFeedingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_animalHealthEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_refrigerateLossEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_plasticEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalParasiteEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalSpraysEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_chemicalOtherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_regrassingEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value) + ((IEnumerable<KeyValuePair<GhGSourceEnum, double>>)_otherEnergy).Sum((KeyValuePair<GhGSourceEnum, double> p) => p.Value)) / _farmManager.Area);
	}
}
