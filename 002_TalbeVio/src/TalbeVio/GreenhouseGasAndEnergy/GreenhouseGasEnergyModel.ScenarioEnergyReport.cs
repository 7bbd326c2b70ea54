/*
 * Turns the model's per-category energy tallies into per-area figures on a scenario energy report.
 * Each category's collected values are summed, divided by the farm manager's Area and added to the
 * matching report field. Grouped subtotals are then rounded, and an overall Total is written. The
 * figures come only from the energy fields and the enterprises' emission records, so those must be
 * filled before the report is set.
 */
using System.Linq;
using TalbeVio;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy;

internal partial class GreenhouseGasEnergyModel
{
	/// <summary>
	/// Every category field uses +=, so the report keeps whatever it already held and calling this
	/// twice on one report doubles those figures. Every division assumes a nonzero Area.
	/// </summary>
	private void SetScenarioEnergyReport(ScenarioEnergyReportType scenarioEnergyReport)
	{
		// Collection-backed categories sum each entry's Value and then divide by Area. For
		// example, electricity entries of 1200 and 800 on an Area of 40 add 50 to Electrical.
		scenarioEnergyReport.Emissions.Electrical += _electricityEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Fuel += _fuelEnergy.Sum(p => p.Value) / _farmManager.Area;
		// Energy for animals brought in is not tallied in the model's own fields but read from
		// each enterprise's emission record and totalled across enterprises.
		scenarioEnergyReport.Emissions.FuelAnimalTransportBrought += _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) / _farmManager.Area;
		// Dairy replacement transport energy is a single scalar rather than a collection, so it is
		// divided directly with no Sum.
		scenarioEnergyReport.Emissions.FuelAnimalTransportDairyReplacements += _fuelAnimalTransportDairyRepEnergy / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelAnimalTransportWinterOff += _fuelAnimalTransportWinteroffEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserNManufacturing += _fertiliserNEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserNTransport += _fuelFertNTransportEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadNFertiliser += _fertSpreadEnergyNFertiliser.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Fertiliser += _fertiliserEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserTransport += _fuelFertTransportEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadFertiliser += _fertSpreadEnergyFertiliser.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Lime += _limeEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserLimeTransport += _fuelFertLimeTransportEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadLime += _fertSpreadEnergyLime.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelFertiliserOtherTransport += _fuelFertOtherTransportEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FertiliserSpreadFertiliserOther += _fertSpreadEnergyFertiliserOther.Sum(p => p.Value) / _farmManager.Area;
		// Imported supplement energy, like transport of brought animals, is taken from the
		// enterprises rather than from a field of this model.
		scenarioEnergyReport.Emissions.SupplementImported += _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.SupplementsImported.Energy) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelSuppInTransport += _fuelSupplementImportedTransportEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelMakeSupplement += _fuelMakeSupplementEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.FuelSupplementFeeding += _fuelSupplementFeedingEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.AnimalHealth += _animalHealthEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.RefrigerateLoss += _refrigerateLossEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Plastic += _plasticEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalParasite += _chemicalParasiteEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalSprays += _chemicalSpraysEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.ChemicalOther += _chemicalOtherEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Regrassing += _regrassingEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Other += _otherEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.Replacement += _replacementEnergy.Sum(p => p.Value) / _farmManager.Area;
		scenarioEnergyReport.Emissions.WinterOff += _winterOffEnergy.Sum(p => p.Value) / _farmManager.Area;
		// Replacement, WinterOff and Capital are reported individually but appear in none of the
		// subtotals below nor in Total.
		scenarioEnergyReport.Emissions.Capital += _capitalEnergy.Sum(p => p.Value) / _farmManager.Area;
		// Each subtotal adds the already per-area parts and rounds only the result, while the
		// individual lines above stay unrounded. For example, parts of 1.004, 2.004 and 3.004 give
		// 6.012 before rounding, even if each part alone would round lower.
		scenarioEnergyReport.Emissions.NitrogenFertiliserTotal += TalbeVioExtensions.Round(_fertiliserNEnergy.Sum(p => p.Value) / _farmManager.Area + _fuelFertNTransportEnergy.Sum(p => p.Value) / _farmManager.Area + _fertSpreadEnergyNFertiliser.Sum(p => p.Value) / _farmManager.Area);
		// Groups the non-nitrogen fertiliser with its transport and spreading, plus the
		// other-fertiliser transport and spreading.
		scenarioEnergyReport.Emissions.FertiliserAndOrganicInputsTotal += TalbeVioExtensions.Round(_fertiliserEnergy.Sum(p => p.Value) / _farmManager.Area + _fuelFertTransportEnergy.Sum(p => p.Value) / _farmManager.Area + _fertSpreadEnergyFertiliser.Sum(p => p.Value) / _farmManager.Area + _fuelFertOtherTransportEnergy.Sum(p => p.Value) / _farmManager.Area + _fertSpreadEnergyFertiliserOther.Sum(p => p.Value) / _farmManager.Area);
		scenarioEnergyReport.Emissions.LimeTotal += TalbeVioExtensions.Round(_limeEnergy.Sum(p => p.Value) / _farmManager.Area + _fuelFertLimeTransportEnergy.Sum(p => p.Value) / _farmManager.Area + _fertSpreadEnergyLime.Sum(p => p.Value) / _farmManager.Area);
		// Supplement subtotal joins the enterprise-sourced imported supplement energy with the
		// model's transport, making and feeding fuel.
		scenarioEnergyReport.Emissions.SupplementsTotal += TalbeVioExtensions.Round(_farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.SupplementsImported.Energy) / _farmManager.Area + _fuelSupplementImportedTransportEnergy.Sum(p => p.Value) / _farmManager.Area + _fuelMakeSupplementEnergy.Sum(p => p.Value) / _farmManager.Area + _fuelSupplementFeedingEnergy.Sum(p => p.Value) / _farmManager.Area);
		// Animal transport subtotal combines the enterprise-sourced brought-in figure, the dairy
		// replacement scalar and the winter-off transport collection.
		scenarioEnergyReport.Emissions.AnimalTransportTotal += TalbeVioExtensions.Round(_farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) / _farmManager.Area + _fuelAnimalTransportDairyRepEnergy / _farmManager.Area + _fuelAnimalTransportWinteroffEnergy.Sum(p => p.Value) / _farmManager.Area);
		// Other subtotal gathers animal health, refrigeration loss, plastic, the three chemical
		// categories, regrassing and other energy.
		scenarioEnergyReport.Emissions.OtherTotal += TalbeVioExtensions.Round(_animalHealthEnergy.Sum(p => p.Value) / _farmManager.Area + _refrigerateLossEnergy.Sum(p => p.Value) / _farmManager.Area + _plasticEnergy.Sum(p => p.Value) / _farmManager.Area + _chemicalParasiteEnergy.Sum(p => p.Value) / _farmManager.Area + _chemicalSpraysEnergy.Sum(p => p.Value) / _farmManager.Area + _chemicalOtherEnergy.Sum(p => p.Value) / _farmManager.Area + _regrassingEnergy.Sum(p => p.Value) / _farmManager.Area + _otherEnergy.Sum(p => p.Value) / _farmManager.Area);
		// Unlike every other field here, Total is assigned, so it reflects only this call even
		// where the other fields have accumulated. It adds the raw sums of electricity, fuel and
		// every category in the subtotals, then divides by Area once before rounding. It can
		// therefore differ slightly from the sum of the rounded subtotals.
		scenarioEnergyReport.Emissions.Total = (double)TalbeVioExtensions.Round((_electricityEnergy.Sum(p => p.Value) + _fuelEnergy.Sum(p => p.Value) + _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.FuelTransportBrought.Energy) + _fuelAnimalTransportDairyRepEnergy + _fuelAnimalTransportWinteroffEnergy.Sum(p => p.Value) + _fertiliserNEnergy.Sum(p => p.Value) + _fuelFertNTransportEnergy.Sum(p => p.Value) + _fertSpreadEnergyNFertiliser.Sum(p => p.Value) + _fertiliserEnergy.Sum(p => p.Value) + _fuelFertTransportEnergy.Sum(p => p.Value) + _fertSpreadEnergyFertiliser.Sum(p => p.Value) + _limeEnergy.Sum(p => p.Value) + _fuelFertLimeTransportEnergy.Sum(p => p.Value) + _fertSpreadEnergyLime.Sum(p => p.Value) + _fuelFertOtherTransportEnergy.Sum(p => p.Value) + _fertSpreadEnergyFertiliserOther.Sum(p => p.Value) + _farmManager.Enterprises.Sum(p => p.GreenhouseGasEmissions.SupplementsImported.Energy) + _fuelSupplementImportedTransportEnergy.Sum(p => p.Value) + _fuelMakeSupplementEnergy.Sum(p => p.Value) + _fuelSupplementFeedingEnergy.Sum(p => p.Value) + _animalHealthEnergy.Sum(p => p.Value) + _refrigerateLossEnergy.Sum(p => p.Value) + _plasticEnergy.Sum(p => p.Value) + _chemicalParasiteEnergy.Sum(p => p.Value) + _chemicalSpraysEnergy.Sum(p => p.Value) + _chemicalOtherEnergy.Sum(p => p.Value) + _regrassingEnergy.Sum(p => p.Value) + _otherEnergy.Sum(p => p.Value)) / _farmManager.Area);
	}
}
