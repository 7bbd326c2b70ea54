/*
 * Fills the CO2 and energy sections of a product report by walking each livestock enterprise on
 * the farm, mapping it to a greenhouse-gas source and copying its figures from four category
 * fields (_product, _animalRaise, _meatBreed, _meatTrade) into the matching species slots. Each
 * figure passes through a zero-if-negative helper and then Round(1) before it is stored.
 * Enterprises whose source is not Dairy, Sheep, Beef, Deer or DairyGoats are skipped, so their
 * report fields stay as they were. The method only reads the four category fields, so their
 * per-enterprise results need to be computed before it is called.
 */
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Schema;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    internal partial class GreenhouseGasEnergyModel
    {
        /// <summary>
        /// Writes into the report object it is given rather than returning a new one, so any field
        /// this method does not assign keeps whatever value the caller left in it.
        /// </summary>
        void SetAnalysisProductReport(AnalysisGHGProductReportType analysisProductReport)
        {
            GhGSourceEnum ghGSource;
            // If two enterprises map to the same source, the later one in the list overwrites the
            // earlier one's values instead of adding to them.
            foreach (LivestockEnterprise ent in _farmManager.Enterprises)
            {
                ghGSource = GreenhouseGasEnergyHelper.EnterpriseToGhGSource(ent);
                // The species decides which report properties are written, and the branches differ
                // in which categories they fill: Dairy and DairyGoats have no meat-trade entry,
                // while Sheep, Beef and Deer have four categories each.
                if (ghGSource == GhGSourceEnum.Dairy)
                {
                    // With the negative clamp, a CO2 result of -4.0 for this enterprise would be
                    // stored as 0 rather than as a negative figure.
                    analysisProductReport.C02.DairyProduct = _product.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.DairyAnimalRaise = _animalRaise.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.DairyMeatBreed = _meatBreed.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);

                    // The energy figures call GetGhGSource again for the same enterprise and pass
                    // the result through the energy-specific clamp, so CO2 and energy are clamped
                    // separately.
                    analysisProductReport.Energy.DairyProduct = _product.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.DairyAnimalRaise = _animalRaise.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.DairyMeatBreed = _meatBreed.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                }
                else if (ghGSource == GhGSourceEnum.Sheep)
                {
                    // The Sheep branch is the first to read _meatTrade, which the dairy branch
                    // does not use.
                    analysisProductReport.C02.SheepProduct = _product.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.SheepAnimalRaise = _animalRaise.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.SheepMeatBreed = _meatBreed.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.SheepMeatTrade = _meatTrade.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);

                    analysisProductReport.Energy.SheepProduct = _product.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.SheepAnimalRaise = _animalRaise.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.SheepMeatBreed = _meatBreed.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.SheepMeatTrade = _meatTrade.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                }
                else if (ghGSource == GhGSourceEnum.Beef)
                {
                    analysisProductReport.C02.BeefProduct = _product.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.BeefAnimalRaise = _animalRaise.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.BeefMeatBreed = _meatBreed.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.BeefMeatTrade = _meatTrade.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);

                    analysisProductReport.Energy.BeefProduct = _product.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.BeefAnimalRaise = _animalRaise.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.BeefMeatBreed = _meatBreed.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.BeefMeatTrade = _meatTrade.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                }
                else if (ghGSource == GhGSourceEnum.Deer)
                {
                    analysisProductReport.C02.DeerProduct = _product.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.DeerAnimalRaise = _animalRaise.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.DeerMeatBreed = _meatBreed.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.DeerMeatTrade = _meatTrade.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);

                    analysisProductReport.Energy.DeerProduct = _product.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.DeerAnimalRaise = _animalRaise.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.DeerMeatBreed = _meatBreed.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.DeerMeatTrade = _meatTrade.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                }
                else if (ghGSource == GhGSourceEnum.DairyGoats)
                {
                    // The DairyGoats source fills the properties named Goats, so the report has a
                    // single goat slot per category.
                    analysisProductReport.C02.GoatsProduct = _product.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.GoatsAnimalRaise = _animalRaise.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);
                    analysisProductReport.C02.GoatsMeatBreed = _meatBreed.GetGhGSource(ent).CO2ZeroIfNegative().Round(1);

                    // As in the other branches, the energy values use the same three categories as
                    // the CO2 lines above, keeping the two sections aligned for this species.
                    analysisProductReport.Energy.GoatsProduct = _product.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.GoatsAnimalRaise = _animalRaise.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                    analysisProductReport.Energy.GoatsMeatBreed = _meatBreed.GetGhGSource(ent).EnergyZeroIfNegative().Round(1);
                }
            }
        }
    }
}
