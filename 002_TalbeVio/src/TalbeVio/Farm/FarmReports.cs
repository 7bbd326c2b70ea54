/*
 * Builds the farm-level scenario reports from block, enterprise, effluent, greenhouse gas and
 * wetland results and appends each one to the scenario's report list. Create is the single entry
 * point and runs the builders in a fixed order, because later builders read reports that earlier
 * ones produced, either by return value or by looking them up in ListOfScenarioReports. The farm
 * nutrient budget report, found in the scenario or made empty, supplies the per hectare input and
 * output figures that the nitrogen, phosphorus, comments and other-values builders share. Most
 * results are per hectare values, percentages or preformatted strings stored in report items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic;
using TalbeVio.Model;
using TalbeVio.Enterprise;
using TalbeVio.Schema;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Nutrients;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Block.ObjectModel.Crop;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Farm.Structures;

namespace TalbeVio.Farm
{
	internal static class FarmReports
	{

		/// <summary>
		/// Wetland budgets from both sources are summed into one total. Its farm nitrogen removed
		/// feeds the block nitrogen report, and the whole total feeds the other-values report. The
		/// greenhouse gas report must exist before the nitrogen analysis, because it is fetched
		/// with Single, which throws when none or more than one is present. The block nitrogen
		/// report must exist before the other-values report, which looks it up again for the
		/// wetland figures. The effluent block comparison runs only when the effluent report is not
		/// null.
		/// </summary>
		public static void Create(FarmManagement farmManager, WetLandNutrientBudget wetlands, WetLandNutrientBudget individualWetlands)
		{
			var farmReport = farmManager.Scenario.ListOfScenarioReports.SingleOrDefaultCast<ScenarioNutrientBudgetReportType>() ?? new ScenarioNutrientBudgetReportType();
			var totalWetlands = new WetLandNutrientBudget();
			totalWetlands.PlusEquals(wetlands);
			totalWetlands.PlusEquals(individualWetlands);

			CreateMetabolicReport(farmManager);
			CreateGreenhouseGasAndEnergyReports(farmManager);
			var blockNReport = CreateBlockNitrogenReport(farmManager, farmReport, totalWetlands.FarmNitrogenRemoved);
			var blockPReport = CreateBlockPhosphorusReport(farmManager, farmReport);
			ScenarioEffluentReportType effluentReport = CreateAnalysisEffluentReport(farmManager, farmManager.ReportingOptions.TargetNRateEffluent_kghaYr);

			if (effluentReport != null)
			{
				CompositeNutrient averageEffluent = CalculateAverageEffluentForNonBlocks(farmManager);
				CreateEffluentBlockComparison(farmManager, averageEffluent);
			}

			var ghgReport = farmManager.Scenario.ListOfScenarioReports.OfType<ScenarioGreenhouseGasReportType>().Single();
			var nReport = CreateAnalysisNitrogenReport(farmManager, farmReport, blockNReport, ghgReport);
			var pReport = CreateAnalysisPhosphorusReport(farmManager, farmReport, blockPReport);
			CreateSummaryReport(farmManager, effluentReport, nReport, pReport, ghgReport);
			CreateCommentsReport(farmManager, farmReport.Report);
			CreateOtherValuesReport(farmManager, farmReport.Report, totalWetlands);
		}

		/// <summary>
		/// For each enterprise, adds twelve month entries, one per value of MonthEnumEnumerator,
		/// pairing the monthly metabolic energy requirement with the animal dry matter intake for
		/// the same month, and adds one enterprise report per enterprise.
		/// </summary>
		public static void CreateMetabolicReport(FarmManagement farmManager)
		{
			var scenarioEnterpriseReport = new EnterpriseReportType();

			foreach (var enterprise in farmManager.Enterprises)
			{
				var monthReport = new EnterpriseMonthReportType {EnterpriseID = enterprise.Id};
								
				foreach (var month in MonthEnumEnumerator.GetValues())
				{
					monthReport.MetabolicRequirements.Add(new MonthValueType { Month = month, Number = enterprise.MEIntake.Requirements[month] });

					monthReport.DryMatterConsumed.Add(new MonthValueType { Month = month, Number = enterprise.AnimalDMIntake[month] });
				}

				scenarioEnterpriseReport.ListOfEnterpriseReports.Add(monthReport);
			}

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioEnterpriseReport);
		}

		/// <summary>
		/// Sums TotalLost over every block report, then derives farm totals. Example: water N 20
		/// kg/ha on 100 ha gives 2000 kg; internal irrigation N of 100 makes totalOutput 2100; with
		/// block losses of 1900, OtherSources is 200; with 300 kg removed by wetlands,
		/// TotalFarmOutput is 1800 and FarmLostToWater is 18 kg/ha.
		/// </summary>
		private static ScenarioNitrogenReportType CreateBlockNitrogenReport(FarmManagement farmManager, ScenarioNutrientBudgetReportType farmReport, double totalWetlandNitrogenRemoved)
		{
			double blockTotalNitrogenOutput = 0;

			foreach (BaseBlock block in farmManager.Blocks)
			{
				BlockNitrogenReportType blockReport = block.CreateBlockNitrogenReport();
				blockTotalNitrogenOutput += blockReport.TotalLost;
			}

			var scenarioNutrientReport = new ScenarioNitrogenReportType();

			// The budget value is per hectare, so it is scaled by the farm area to get kilograms;
			// dividing by the area below turns it back into a rate.
			double sourceFromWater = farmReport.Report.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.N).Value * farmManager.Area;
			double totalOutput = sourceFromWater + farmManager.Budget.IrrigationInternal[NutrientEnum.N].Value;

			// TotalLost and LostToWater use the water figure only, while the farm output figures
			// also include internal irrigation N and subtract the wetland removal.
			scenarioNutrientReport.TotalLost = sourceFromWater;
			scenarioNutrientReport.LostToWater = sourceFromWater / farmManager.Area;
			scenarioNutrientReport.OtherSources = totalOutput - blockTotalNitrogenOutput;
			scenarioNutrientReport.Wetlands = totalWetlandNitrogenRemoved;

			scenarioNutrientReport.TotalFarmOutput = totalOutput - totalWetlandNitrogenRemoved;
			scenarioNutrientReport.FarmLostToWater = (totalOutput - totalWetlandNitrogenRemoved) / farmManager.Area;
			scenarioNutrientReport.PondLossIncluded = IsPondLossIncluded(farmReport, NutrientEnum.N);

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioNutrientReport);

			return scenarioNutrientReport;
		}		

		/// <summary>
		/// Follows the same pattern as the nitrogen version. Instead of wetland removal, it
		/// subtracts the riparian amount that each block returns through its out parameter. The
		/// accumulator holds phosphorus block losses despite its name.
		/// </summary>
		private static ScenarioPhosphorusReportType CreateBlockPhosphorusReport(FarmManagement farmManager, ScenarioNutrientBudgetReportType farmReport)
		{
			double blockTotalNitrogenOutput = 0;
			double blockTotalRiparianOutput = 0;

			foreach (BaseBlock block in farmManager.Blocks)
			{
                double riparianOut = 0;

				BlockPhosphorusReportType blockReport = block.CreateBlockPhosphorusReport(out riparianOut);
				blockTotalNitrogenOutput += blockReport.TotalLost;
                blockTotalRiparianOutput += riparianOut;
			}

			var scenarioNutrientReport = new ScenarioPhosphorusReportType();

			double sourceFromWater = farmReport.Report.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.P).Value * farmManager.Area;
			double totalOutput = sourceFromWater + farmManager.Budget.IrrigationInternal[NutrientEnum.P].Value;

			scenarioNutrientReport.TotalLost = sourceFromWater;
			scenarioNutrientReport.LostToWater = sourceFromWater / farmManager.Area;
			scenarioNutrientReport.OtherSources = totalOutput - blockTotalNitrogenOutput;
			scenarioNutrientReport.Riparian = blockTotalRiparianOutput;

			// Example: totalOutput 500 kg and riparian 50 kg give TotalFarmOutput 450; on 90 ha,
			// FarmLostToWater is 5 kg/ha.
			scenarioNutrientReport.TotalFarmOutput = totalOutput - blockTotalRiparianOutput;
			scenarioNutrientReport.FarmLostToWater = (totalOutput - blockTotalRiparianOutput) / farmManager.Area;
			scenarioNutrientReport.PondLossIncluded = IsPondLossIncluded(farmReport, NutrientEnum.P);

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioNutrientReport);

			return scenarioNutrientReport;
		}

		/// <summary>
		/// Builds the phosphorus analysis from the farm budget, the block phosphorus report and the
		/// per-block phosphorus reports stored on each block's report list. All input and output
		/// values are per hectare figures taken from the farm budget.
		/// </summary>
		private static AnalysisPhosphorusReportType CreateAnalysisPhosphorusReport(FarmManagement farmManager, ScenarioNutrientBudgetReportType nutrientBudget, ScenarioPhosphorusReportType pReport)
		{
			var scenarioPReport = new AnalysisPhosphorusReportType();

			scenarioPReport.InputFertiliser = new ReportUnitItemType { Unit = ReportUnitEnum.KgPHaYr, Value = nutrientBudget.Report.NutrientsAdded.Fertiliser.Nutrients.ListOfNutrients.Get(NutrientEnum.P).Value };
			scenarioPReport.InputSupplements = new ReportUnitItemType { Unit = ReportUnitEnum.KgPHaYr, Value = nutrientBudget.Report.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.P).Value };

			double inputTotal = nutrientBudget.Report.GetInputs().Sum(p => p.ListOfNutrients.Get(NutrientEnum.P).Value);
			// Other inputs are all budget inputs minus fertiliser, imported supplements, septic
			// effluent, stored supplements and biological fixation. Change-in-pool inputs are then
			// taken off as well. Example: inputs 60, fertiliser 30, supplements 10, the rest 0,
			// pools 5 gives 15.
			double inputOther = inputTotal
				- nutrientBudget.Report.NutrientsAdded.Fertiliser.Nutrients.ListOfNutrients.Get(NutrientEnum.P).Value
				- nutrientBudget.Report.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.P).Value
				- nutrientBudget.Report.NutrientsAdded.Effluent.Septic.ListOfNutrients.Get(NutrientEnum.P).Value
				- nutrientBudget.Report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Get(NutrientEnum.P).Value
				- nutrientBudget.Report.NutrientsAdded.Atmospheric.Biological.ListOfNutrients.Get(NutrientEnum.P).Value;

			inputOther = inputOther - nutrientBudget.Report.ChangeInPools.GetInputs().Sum(p => p.ListOfNutrients.Get(NutrientEnum.P).Value);

			scenarioPReport.InputOther = new ReportUnitItemType { Unit = ReportUnitEnum.KgPHaYr, Value = inputOther };

			scenarioPReport.LossToWater = new ReportUnitItemType { Unit = ReportUnitEnum.KgPHaYr, Value = pReport.LostToWater };

			double totalPLoss = nutrientBudget.Report.NutrientsRemoved.Water.EffluentToPond.ListOfNutrients.Get(NutrientEnum.P).Value;

			// A fixed range text is attached as the extra value only when P is lost to the
			// effluent pond; otherwise it stays empty.
			string percentage = string.Empty;
			if (totalPLoss > 0)
			{
				percentage = "0.5-0.8";
			}

			scenarioPReport.LossFromEffluentPond = new ReportUnitItemExtendedType { Unit = ReportUnitEnum.KgPHaYr, Value = totalPLoss, ExtraValue = percentage };

			double totalSoilLoss = 0;
			double totalFertiliserLoss = 0;
			double totalEffluentLoss = 0;

			// The risk percentages and the fertiliser warning are set only when at least one
			// pastoral block exists, which also keeps AreaOfPastoral out of use as a divisor when
			// there is none.
			if (farmManager.IsBlockOnFarm(BlockTypeEnum.Pastoral))
			{
				// Counts the area, not the number, of pastoral blocks whose soil, fertiliser or
				// effluent runoff status is Medium or High. Blocks without a phosphorus report are
				// skipped.
				foreach (PastoralBlock pasture in farmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
				{
					BlockPhosphorusReportType report = pasture.Block.ListOfReports.OfType<BlockPhosphorusReportType>().SingleOrDefault();
					if (report != null)
					{
						if (report.Soil == RunOffStatusEnum.Medium || report.Soil == RunOffStatusEnum.High)
						{
							totalSoilLoss = totalSoilLoss + pasture.Area;
						}
						if (report.Fertiliser == RunOffStatusEnum.Medium || report.Fertiliser == RunOffStatusEnum.High)
						{
							totalFertiliserLoss = totalFertiliserLoss + pasture.Area;
						}
						if (report.Effluent == RunOffStatusEnum.Medium || report.Effluent == RunOffStatusEnum.High)
						{
							totalEffluentLoss = totalEffluentLoss + pasture.Area;
						}
					}
				}

				// Unlike the loop above, this loop scans every block type, so a fertiliser warning
				// on any block with a phosphorus report sets the farm flag.
				foreach (BaseBlock pasture in farmManager.Blocks)
				{
					BlockPhosphorusReportType report = pasture.Block.ListOfReports.OfType<BlockPhosphorusReportType>().SingleOrDefault();
					if (report != null && report.FlagFertiliserWarning)
					{
						scenarioPReport.FlagFertiliserWarning = true;
					}
				}

				// Example: 50 ha of medium or high soil risk out of 200 ha pastoral gives 25
				// percent.
				scenarioPReport.SoilLossRisk = new ReportUnitItemType { Unit = ReportUnitEnum.Percent, Value = totalSoilLoss / farmManager.AreaOfPastoral * 100 };
				scenarioPReport.FertiliserLossRisk = new ReportUnitItemType { Unit = ReportUnitEnum.Percent, Value = totalFertiliserLoss / farmManager.AreaOfPastoral * 100 };
				scenarioPReport.EffluentLossRisk = new ReportUnitItemType { Unit = ReportUnitEnum.Percent, Value = totalEffluentLoss / farmManager.AreaOfPastoral * 100 };
			}

			// The surplus starts from total inputs, less change-in-pool inputs, septic effluent
			// and stored supplements. Product, exported supplements and exported effluent are then
			// subtracted as exports. Example: 60 − 5 − 0 − 0 = 55 inputs and 20 exports give a
			// surplus of 35 kg P/ha.
			double pSurplus = inputTotal - nutrientBudget.Report.ChangeInPools.GetInputs().Sum(p => p.ListOfNutrients.Get(NutrientEnum.P).Value)
				- nutrientBudget.Report.NutrientsAdded.Effluent.Septic.ListOfNutrients.Get(NutrientEnum.P).Value 
				- nutrientBudget.Report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Get(NutrientEnum.P).Value;

			double pExports = nutrientBudget.Report.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.P).Value + nutrientBudget.Report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(NutrientEnum.P).Value + nutrientBudget.Report.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.P).Value;

			scenarioPReport.PSurplus.Value = pSurplus - pExports;
			scenarioPReport.PSurplus.Unit = ReportUnitEnum.KgPHaYr;

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioPReport);

			return scenarioPReport;
		}

		/// <summary>
		/// Builds the nitrogen analysis report. It combines the farm budget with the block nitrogen
		/// report's loss rate, the greenhouse gas report's N2O total, and benchmark range texts
		/// that depend on the farm type.
		/// </summary>
		private static AnalysisNitrogenReportType CreateAnalysisNitrogenReport(FarmManagement farmManager, ScenarioNutrientBudgetReportType nutrientBudget, ScenarioNitrogenReportType nitrogenReport, ScenarioGreenhouseGasReportType ghgReport)
		{
			var scenarioNReport = new AnalysisNitrogenReportType();

			string fromWaterPercentage = string.Empty;
			string fromSurplusPercentage = string.Empty;
			string conversionPercentage = string.Empty;
			string fromPondNPercentage = string.Empty;

			// Benchmark range texts are chosen only when there is pastoral area. An explicit
			// benchmark farm type wins; otherwise a dairy enterprise with animals is checked
			// before sheep, beef, deer or dairy goat enterprises. If none match, the texts stay
			// empty.
			if (farmManager.AreaOfPastoral > 0)
			{
				if (farmManager.ReportingOptions.BenchmarkFarmType == FarmTypeForBenchmarkingEnum.DairyFarm)
				{
					fromWaterPercentage = "24-42";
					fromSurplusPercentage = "123-191";
					conversionPercentage = "27-35";
				}
				else if (farmManager.ReportingOptions.BenchmarkFarmType == FarmTypeForBenchmarkingEnum.SheepBeefFarm)
				{
					fromWaterPercentage = "5-20";
					fromSurplusPercentage = "30-80";
					conversionPercentage = "15-25";
				}
				else if (farmManager.Enterprises.OfType<DairyEnterprise>().Any(p => p.HasAnimals()))
				{
					fromWaterPercentage = "24-42";
					fromSurplusPercentage = "123-191";
					conversionPercentage = "27-35";
				}
				else if (farmManager.Enterprises.OfType<SheepEnterprise>().Any(p => p.HasAnimals()) 
					|| farmManager.Enterprises.OfType<BeefEnterprise>().Any(p => p.HasAnimals()) 
					|| farmManager.Enterprises.OfType<DeerEnterprise>().Any(p => p.HasAnimals()) 
					|| farmManager.Enterprises.OfType<DairyGoatEnterprise>().Any(p => p.HasAnimals()))
				{
					fromWaterPercentage = "5-20";
					fromSurplusPercentage = "30-80";
					conversionPercentage = "15-25";
				}
			}

			// The pond range text is set only when the farm budget shows N sent to the effluent
			// pond.
			if (IsPondLossIncluded(nutrientBudget, NutrientEnum.N)) //Check if cow effluent is being included in the farm budget
			{
				fromPondNPercentage = "3-5";
			}

			double nClover = nutrientBudget.Report.NutrientsAdded.Atmospheric.Biological.ListOfNutrients.Get(NutrientEnum.N).Value;
			scenarioNReport.InputClover = new ReportUnitItemType { Unit = ReportUnitEnum.KgNHaYr, Value = nClover };
			double nFertiliser = nutrientBudget.Report.NutrientsAdded.Fertiliser.Nutrients.ListOfNutrients.Get(NutrientEnum.N).Value;
			scenarioNReport.InputFertiliser = new ReportUnitItemType { Unit = ReportUnitEnum.KgNHaYr, Value = nFertiliser };
			// Other inputs are every budget input minus clover fixation and fertiliser N.
			double nOther = nutrientBudget.Report.GetInputs().Sum(p => p.ListOfNutrients.Get(NutrientEnum.N).Value);
			nOther = nOther - nClover - nFertiliser;
			scenarioNReport.InputOther = new ReportUnitItemType { Unit = ReportUnitEnum.KgNHaYr, Value = nOther };
			scenarioNReport.LossToWater = new ReportUnitItemExtendedType { Unit = ReportUnitEnum.KgNHaYr, ExtraValue = fromWaterPercentage, Value = nitrogenReport.LostToWater }; 
			scenarioNReport.LossFromEffluentPond = new ReportUnitItemExtendedType { Unit = ReportUnitEnum.KgNHaYr, ExtraValue = fromPondNPercentage, Value = nutrientBudget.Report.NutrientsRemoved.Water.EffluentToPond.ListOfNutrients.Get(NutrientEnum.N).Value };

			scenarioNReport.N2OEmissions = new ReportUnitItemType { Unit = ReportUnitEnum.KgNHaYr, Value = ghgReport.N20Total };

			// The surplus sums all added N, then removes mineralisation, septic effluent,
			// slow-release N and stored supplements. Exports are supplements removed, product and
			// exported effluent.
			double farmSurplus = nutrientBudget.Report.NutrientsAdded.ToList().Sum(p => p.ListOfNutrients.Get(NutrientEnum.N).Value);
			farmSurplus = farmSurplus - nutrientBudget.Report.ChangeInPools.Organic.Mineralisation.ListOfNutrients.Get(NutrientEnum.N).Value
				- nutrientBudget.Report.NutrientsAdded.Effluent.Septic.ListOfNutrients.Get(NutrientEnum.N).Value
				- nutrientBudget.Report.ChangeInPools.InOrganic.SlowRelease.ListOfNutrients.Get(NutrientEnum.N).Value
				- nutrientBudget.Report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Get(NutrientEnum.N).Value;

			double farmExports = nutrientBudget.Report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(NutrientEnum.N).Value
				+ nutrientBudget.Report.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.N).Value
				+ nutrientBudget.Report.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.N).Value;

			scenarioNReport.PastoralFromSurplus = new ReportUnitItemExtendedType { Unit = ReportUnitEnum.KgNHaYr, ExtraValue = fromSurplusPercentage, Value = farmSurplus - farmExports };
			// Efficiency is exports over surplus, while the reported surplus is surplus minus
			// exports. Example: surplus 200 and exports 50 give 150 kg N/ha and 25 percent.
			double conversionEfficiency = farmExports / farmSurplus;

			scenarioNReport.PastoralConversionEfficency = new ReportUnitItemExtendedType { Unit = ReportUnitEnum.Percent, ExtraValue = conversionPercentage, Value = conversionEfficiency * 100 };

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioNReport);

			return scenarioNReport;
		}		

		/// <summary>
		/// Returns null when no effluent nitrogen is found. In that case nothing is added to the
		/// scenario, and Create and the summary skip the effluent parts.
		/// </summary>
		private static ScenarioEffluentReportType CreateAnalysisEffluentReport(FarmManagement farmManager, int targetEffluentNitrogen)
		{
			double fertiliserNitrogen = 0;
			double otherNitrogen = 0;

			CompositeNutrient effluent = new CompositeNutrient();

			Feedpad feedPad = farmManager.FeedPad;
			StandoffPad standOffPad = farmManager.StandOffPad;

			IEnumerable<EnterpriseOnStructure> winteringPads = farmManager.GetEnterpriseOnStructure<WinteringPad>();

			// Sums the N or K that wintering pads spray onto blocks, across every enterprise and
			// wintering pad pairing.
			Func<NutrientEnum, double> getLandFill = nutrient => winteringPads.Sum(p => p.Structure.Effluent.SprayedOnBlocks[nutrient].Value);

			double effluentNitrogen = 0.0;
			double effluentPotassium = 0.0;
			// Gives kg of a nutrient from all effluent forms on a block: the per hectare rates
			// multiplied by block area.
			Func<BaseBlock, NutrientEnum, double> applyFertiliser = (block, nutrient) => 
			{
				BlockNutrientBudgetReportType report = block.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single();
				NutrientBudgetEffluentAddedType nba = report.Report.NutrientsAdded.Effluent;
				return ((nba.Liquid.ListOfNutrients.Get(nutrient).Value) + (nba.Solids.ListOfNutrients.Get(nutrient).Value) + (nba.ImportedLiquid.ListOfNutrients.Get(nutrient).Value) + (nba.ImportedSolids.ListOfNutrients.Get(nutrient).Value)) * block.Area;
			};

			// Only pastoral blocks are counted, and each must hold exactly one block nutrient
			// budget report, because the lambda uses Single.
			foreach (var block in farmManager.Blocks.Where(p => p.TypeOfBlock == BlockTypeEnum.Pastoral))
			{
				effluentNitrogen += applyFertiliser(block, NutrientEnum.N);
				effluentPotassium += applyFertiliser(block, NutrientEnum.K);
			}

			var scenarioEffluentReport = new ScenarioEffluentReportType();

            // When no block receives effluent N or K, the amounts fall back to what enterprises
            // send to effluent, including feed pad, stand-off and wintering pad liquids.
            if (effluentNitrogen + effluentPotassium == 0)
            {
                foreach (LivestockEnterprise enterprise in farmManager.Enterprises)
                {
                    effluentNitrogen += enterprise.NutrientToEffluent[NutrientEnum.N].Value + enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.N].Value + enterprise.Effluent.FromStandOff.Liquids[NutrientEnum.N].Value + enterprise.Effluent.FromWinteringPad.Liquids[NutrientEnum.N].Value;
                    
                    effluentPotassium += enterprise.NutrientToEffluent[NutrientEnum.K].Value + enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.K].Value + enterprise.Effluent.FromStandOff.Liquids[NutrientEnum.K].Value + enterprise.Effluent.FromWinteringPad.Liquids[NutrientEnum.K].Value;
                }

                double atmLoss = EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lshed, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atvolat) + EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lshed, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atdenit) + EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lshed, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.AtN2O);

                double leachLoss = EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lspray, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atvolat) + EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lspray, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atdenit) + EffluentDistributionModel.NitrogenAtmosphericLossFactors.GetValue(Farm.Effluent.NitrogenLossAtmosphericStructureEnum.Lspray, Farm.Effluent.NitrogenLossAtmosphericTypesEnum.AtN2O);

                // The fallback N is reduced by the summed Lshed and Lspray factors. Example: 1000
                // kg with factor sums 0.2 and 0.1 leaves 1000 − 200 − 100 = 700 kg.
                effluentNitrogen = effluentNitrogen - (effluentNitrogen * atmLoss) - (effluentNitrogen * leachLoss);

                effluent[NutrientEnum.N].Value = effluentNitrogen;
                effluent[NutrientEnum.K].Value = effluentPotassium;
            }

			if (effluentNitrogen > 0)
			{
				double maintenanceKApplied = 0.0;
			    BlockNutrientBudgetReportType nutrientBudget = null;
			    BlockMaintenanceNutrientBudgetReportType maintenanceNutrientBudget = null;

                // With fixed-rate paddock disposal, only maintenance K is gathered. Otherwise,
                // fertiliser and other N are also gathered, but only from blocks that get liquid
                // effluent N.
                if (farmManager.EffluentSystem.EffluentDisposal == EffluentDisposalEnum.EffluentByPaddockFixedRate)
                {
                    foreach (PastoralBlock pasture in farmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
                    {
                        maintenanceNutrientBudget = (BlockMaintenanceNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockMaintenanceNutrientBudgetReportType);
                        maintenanceKApplied += maintenanceNutrientBudget.EffluentNutrients.ListOfNutrients.Get(NutrientEnum.K).Value * pasture.Area;
                    }
                }
                else
                {
			        foreach (PastoralBlock pasture in farmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
			        {
				        nutrientBudget = (BlockNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockNutrientBudgetReportType);
				        NutrientBudgetAddedType nutrientBudgetAdded = nutrientBudget.Report.NutrientsAdded;
				        nutrientBudgetAdded.Use(p => 
				        {
					        if (p.Effluent.Liquid.ListOfNutrients.Get(NutrientEnum.N).Value > 0)
					        {
						        fertiliserNitrogen += p.Fertiliser.Nutrients.ListOfNutrients.Get(NutrientEnum.N).Value * pasture.Area;
						        otherNitrogen += p.Fertiliser.Other.ListOfNutrients.Get(NutrientEnum.N).Value * pasture.Area;
					        }
				        });

				        maintenanceNutrientBudget = (BlockMaintenanceNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockMaintenanceNutrientBudgetReportType);
				        maintenanceKApplied += maintenanceNutrientBudget.EffluentNutrients.ListOfNutrients.Get(NutrientEnum.K).Value * pasture.Area;
			        }
                }
				// Turns the summed maintenance K in kilograms into a per hectare pastoral rate; it
				// stays a total when there is no pastoral area.
				if (farmManager.AreaOfPastoral > 0)
				{
					maintenanceKApplied = maintenanceKApplied / farmManager.AreaOfPastoral;
				}

				scenarioEffluentReport.AreaReceivingLiquid = farmManager.EffluentSystem.AreaOfLiquidEffluent;
				scenarioEffluentReport.PastoralBlockPercentage = farmManager.EffluentSystem.AreaOfLiquidEffluent / farmManager.AreaOfPastoral * 100;

				// Ratios against targets. Example: 300 kg N against a target of 150 gives 2. K is
				// measured against maintenance K and against a fixed 100. The maintenance ratio is
				// reported as 0 unless maintenance K exceeds 0.9.
				scenarioEffluentReport.Achievement150kgN = effluentNitrogen / targetEffluentNitrogen;

                if (maintenanceKApplied > 0.9)
                {
				    scenarioEffluentReport.AchievementMaintenanceK = effluentPotassium / maintenanceKApplied;
                }
                else
                {
                    scenarioEffluentReport.AchievementMaintenanceK = 0.0;
                }
				scenarioEffluentReport.Achievement100kgK = effluentPotassium / 100;

				// From here effluentNitrogen is recalculated as total enterprise effluent N plus
				// wintering pad N sprayed onto blocks. This total is the denominator for the
				// source percentages below.
				effluentNitrogen = farmManager.Enterprises.Sum(enterprise => enterprise.NutrientToEffluent[NutrientEnum.N].Value + enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.N].Value + enterprise.Effluent.FromStandOff.Liquids[NutrientEnum.N].Value + enterprise.Effluent.FromWinteringPad.Liquids[NutrientEnum.N].Value);
				double sheepDairyNitrogen = getLandFill(NutrientEnum.N);
				effluentNitrogen = effluentNitrogen + sheepDairyNitrogen;

				if (effluentNitrogen > 0)
				{
					if (farmManager.EffluentSystem.AreaOfPaddockEffluent > 0)
					{
						// Average applied N is the system's sprayed N plus wintering pad N,
						// divided by the paddock effluent area, and is set only when that area is
						// positive.
						double winteringPadLand = farmManager.EffluentSystem.Distribution.SprayedOnBlocks[NutrientEnum.N].Value + sheepDairyNitrogen;
						scenarioEffluentReport.AverageEffluentApplied = winteringPadLand / farmManager.EffluentSystem.AreaOfPaddockEffluent;
					}

					double effluentWintering = 0.0;
					double effluentFeedpad = 0.0;
					double effluentDairy = 0.0;

					foreach (LivestockEnterprise enterprise in farmManager.Enterprises)
					{
						effluentWintering = effluentWintering + enterprise.Effluent.FromWinteringPad.Liquids[NutrientEnum.N].Value;
						effluentFeedpad = effluentFeedpad + enterprise.Effluent.FromFeedPad.Liquids[NutrientEnum.N].Value;
						effluentDairy = effluentDairy + enterprise.NutrientToEffluent[NutrientEnum.N].Value;
					}

					// These three shares need not add to 100. Stand-off liquids and wintering pad
					// sprayed N are in the denominator, but no share is reported for them.
					scenarioEffluentReport.AverageEffluentDairy = effluentDairy / effluentNitrogen * 100;
					scenarioEffluentReport.AverageEffluentWinteringPad = effluentWintering / effluentNitrogen * 100;
					scenarioEffluentReport.AverageEffluentFeedpad = effluentFeedpad / effluentNitrogen * 100;
				}

				// Fertiliser and other N collected from effluent blocks are averaged over the
				// liquid effluent area. The area flag records whether that division took place.
				if (farmManager.EffluentSystem.AreaOfLiquidEffluent > 0)
				{
					scenarioEffluentReport.AverageFertiliserN = fertiliserNitrogen / farmManager.EffluentSystem.AreaOfLiquidEffluent;
					scenarioEffluentReport.AverageOtherN = otherNitrogen / farmManager.EffluentSystem.AreaOfLiquidEffluent;
					scenarioEffluentReport.HasLiquidEffluentArea = true;
				}
				else
				{
					scenarioEffluentReport.HasLiquidEffluentArea = false;
				}

				farmManager.Scenario.ListOfScenarioReports.Add(scenarioEffluentReport);

				return scenarioEffluentReport;
			}

			return null;
		}

		/// <summary>
		/// Copies report items from the nitrogen and phosphorus analyses into the summary. Effluent
		/// items are set only when an effluent report exists, and total emissions are rounded.
		/// </summary>
		private static ScenarioSummaryReportType CreateSummaryReport(FarmManagement farmManager, ScenarioEffluentReportType effluentReport, AnalysisNitrogenReportType nitrogenReport, AnalysisPhosphorusReportType phosphorusReport, ScenarioGreenhouseGasReportType ghgReport)
		{
			var summaryReport = new ScenarioSummaryReportType();

			summaryReport.NutrientLoss.LossToWaterN = nitrogenReport.LossToWater;
			summaryReport.NutrientLoss.LossToEffluentN = nitrogenReport.LossFromEffluentPond;

			summaryReport.NutrientLoss.LossToWaterP = phosphorusReport.LossToWater;
			summaryReport.NutrientLoss.LossToEffluentP = phosphorusReport.LossFromEffluentPond;

			summaryReport.ProductionEfficiency.FarmSurplusN = nitrogenReport.PastoralFromSurplus;
			summaryReport.ProductionEfficiency.ConversionEfficencyN = nitrogenReport.PastoralConversionEfficency;

			if(effluentReport != null)
			{
				summaryReport.PastoralEffluent.CurrentlyReceiving = new ReportUnitItemType { Unit = ReportUnitEnum.Ha, Value = effluentReport.AreaReceivingLiquid };
				summaryReport.PastoralEffluent.AchieveRequirement150kg = new ReportUnitItemType { Unit = ReportUnitEnum.Ha, Value = effluentReport.Achievement150kgN };
			}

			summaryReport.InventoryBasedEmissions = (double)ghgReport.Total.Round();

			farmManager.Scenario.ListOfScenarioReports.Add(summaryReport);

			return summaryReport;
		}

		/// <summary>
		/// Gives the area-weighted average of the maintenance effluent nutrient rates over pastoral
		/// blocks that receive liquid effluent N. Example: 10 ha at 50 and 30 ha at 90 give (500 +
		/// 2700) / 40 = 80.
		/// </summary>
		private static CompositeNutrient CalculateAverageEffluentForNonBlocks(FarmManagement farmManager)
		{
			CompositeNutrient averageEffluent = new CompositeNutrient();
			double areaTotal = 0;

            BlockNutrientBudgetReportType nutrientBudget = null;
            BlockMaintenanceNutrientBudgetReportType maintenanceNutrientBudget = null;

			foreach (PastoralBlock pasture in farmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
			{
				nutrientBudget = (BlockNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockNutrientBudgetReportType);
				if (nutrientBudget.Report.NutrientsAdded.Effluent.Liquid.ListOfNutrients.Get(NutrientEnum.N).Value > 0)
				{
					areaTotal = areaTotal + pasture.Area;
					maintenanceNutrientBudget = (BlockMaintenanceNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockMaintenanceNutrientBudgetReportType);
					foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
					{
						averageEffluent[nutrient].Value += maintenanceNutrientBudget.EffluentNutrients.ListOfNutrients.Get(nutrient).Value*pasture.Area;
					}
				}
			}

			// Weighted sums are divided by the total qualifying area to give per hectare averages.
			averageEffluent.DivideEquals(areaTotal);

			return averageEffluent;
		}

		/// <summary>
		/// For each pastoral block that has an effluent report, replaces its comparison with a
		/// fresh one. The new comparison holds the non-effluent average, the block's liquid
		/// effluent rate, its maintenance fertiliser rate and the block's effluent cost.
		/// </summary>
		private static void CreateEffluentBlockComparison(FarmManagement farmManager, CompositeNutrient averageEffluent)
		{
            BlockNutrientBudgetReportType nutrientBudget = null;
            BlockMaintenanceNutrientBudgetReportType maintenanceNutrientBudget = null;

			foreach (PastoralBlock pasture in farmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
			{
				BlockEffluentReportType scenarioBlockReport = pasture.Block.ListOfReports.SingleOrDefault(p => p is BlockEffluentReportType) as BlockEffluentReportType;

				if(scenarioBlockReport != null)
				{
					scenarioBlockReport.NutrientComparison = new BlockEffluentReportComparisonType();

					NutrientBudgetReportHelper.PlusEquals(scenarioBlockReport.NutrientComparison.NonEffluentBlockAvg, averageEffluent);

					nutrientBudget = (BlockNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockNutrientBudgetReportType);
					maintenanceNutrientBudget = (BlockMaintenanceNutrientBudgetReportType)pasture.Block.ListOfReports.Single(p => p is BlockMaintenanceNutrientBudgetReportType);

					scenarioBlockReport.NutrientComparison.EffluentRate.ListOfNutrients.Copy(nutrientBudget.Report.NutrientsAdded.Effluent.Liquid.ListOfNutrients);
					scenarioBlockReport.NutrientComparison.MaintenanceRate.ListOfNutrients.Copy(maintenanceNutrientBudget.FertiliserNutrients.ListOfNutrients);
					pasture.AddEffluentCostToReport(scenarioBlockReport.NutrientComparison);
				}
			}
		}

		/// <summary>
		/// The greenhouse gas component fills five empty reports in one call, and they are then
		/// added in a fixed order. Create later fetches the greenhouse gas report from the scenario
		/// list.
		/// </summary>
		private static void CreateGreenhouseGasAndEnergyReports(FarmManagement farmManager)
		{
			var ghgReport = new ScenarioGreenhouseGasReportType();
			var energyReport = new ScenarioEnergyReportType();
			var ghgProductReport = new AnalysisGHGProductReportType();
			var ghgSourceReport = new AnalysisGHGSourceReportType();
			var ghgUnitsReport = new AnalysisFootprintUnitsReportType();

			farmManager.GreenhouseGas.GHGandEnergyReport(ghgReport, energyReport, ghgSourceReport, ghgProductReport, ghgUnitsReport);

			farmManager.Scenario.ListOfScenarioReports.Add(ghgReport);
			farmManager.Scenario.ListOfScenarioReports.Add(energyReport);
			farmManager.Scenario.ListOfScenarioReports.Add(ghgSourceReport);
			farmManager.Scenario.ListOfScenarioReports.Add(ghgProductReport);
			farmManager.Scenario.ListOfScenarioReports.Add(ghgUnitsReport);
		}

		/// <summary>
		/// Builds up to two comment groups: a mineral supplementation warning and a border dyke
		/// outwash note. The report is added to the scenario only when one of them applies.
		/// </summary>
		private static void CreateCommentsReport(FarmManagement farmManager, NutrientBudgetReportType nutrientBudget)
		{
			string comment = string.Empty;
			var commentsReport = new ScenarioCommentsReportType();

			// Adds the heading once, at the first nutrient for which any enterprise's product loss
			// exceeds its intake; break stops repeats for later nutrients.
			foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
			{
				if (farmManager.Enterprises.Exists(p => p.TotalProductLoss[nutrient].Value > p.TotalNutrientIntake[nutrient].Value))
				{
					comment = "Total product loss is greater than nutrient intake for:";
					commentsReport.Comments.Add(new CommentType { Comment = comment });
					break;
				}
			}

			if (commentsReport.Comments.IsNotEmpty())
			{
				// Lists each enterprise and nutrient pair where product loss exceeds intake,
				// indented under the heading.
				foreach (LivestockEnterprise enterprise in farmManager.Enterprises)
				{
					foreach (NutrientEnum nutrients in Enum.GetValues(typeof(NutrientEnum)))
					{
						if (enterprise.TotalProductLoss[nutrients].Value > enterprise.TotalNutrientIntake[nutrients].Value)
						{
							comment = "   " + enterprise + " and nutrient " + Enum.GetName(typeof(NutrientEnum), nutrients);
							commentsReport.Comments.Add(new CommentType { Comment = comment });
						}
					}
				}

				comment = "  This suggests that some mineral supplementation may be needed.  Please consult a vet or animal nutritionist for further advice";
				commentsReport.Comments.Add(new CommentType { Comment = comment });
				farmManager.Scenario.ListOfScenarioReports.Add(commentsReport);
			}

			// Negative farm-level irrigation or dyke outwash values mean recycled outwash input
			// exceeded outwash output over the summed blocks.
			bool flagIrrN = nutrientBudget.NutrientsAdded.Irrigation.ListOfNutrients.Any(p => p.Value < 0);
			bool flagOutN = nutrientBudget.NutrientsRemoved.Water.DykeOutWash.ListOfNutrients.Any(p => p.Value < 0);

			if (flagIrrN || flagOutN)
			{
				comment = "On a farm basis, input from recycled border dyke outwash exceeded outwash outputs when summed over blocks.  This may be caused by errors in block areas or irrgation rates, or due to recycled outwash being diluted when water from other sources.";
				commentsReport.Comments.Add(new CommentType { Comment = comment });
				farmManager.Scenario.ListOfScenarioReports.Add(commentsReport);
			}
		}

		
		/// <summary>
		/// Adds labelled display values keyed by fixed identifiers. Most per area figures use the
		/// grazed area, which is pastoral plus fodder crop area, and each value is rounded and
		/// formatted before storage.
		/// </summary>
		public static void CreateOtherValuesReport(FarmManagement farmManager, NutrientBudgetReportType nutrientBudget, WetLandNutrientBudget individualWetlands)
		{
			var scenarioOtherValues = new ScenarioOtherValuesReportType();
			double areaGrazed = farmManager.AreaOfPastoral + farmManager.AreaOfFodderCrops;

			DairyEnterprise dairy = farmManager.GetEnterprise<DairyEnterprise>();
			DairyGoatEnterprise dairyGoat = farmManager.GetEnterprise<DairyGoatEnterprise>();
			BeefEnterprise beef = farmManager.GetEnterprise<BeefEnterprise>();
			SheepEnterprise sheep = farmManager.GetEnterprise<SheepEnterprise>();
			DeerEnterprise deer = farmManager.GetEnterprise<DeerEnterprise>();

			double dairyMilkSolids = 0.0;

			if (dairy != null)
			{
				// Annual milk solids are kept here for the per cow figure and for the fertiliser
				// cost per kg milk solids below.
				dairyMilkSolids = ((DairyEnterpriseType)dairy.UnderlyingType).AnnualMilkSolidsYield_kgyr;

				if (areaGrazed > 0)
				{
					scenarioOtherValues.AddValue("MilkingHerdSize", "Milking herd size (cows/ha grazed)", (dairy.NumberMilkers / areaGrazed).Round(1).ToString("0.0"));
					scenarioOtherValues.AddValue("MilkSolids", "Milk solids (kg/ha grazed)", (((DairyEnterpriseType)dairy.UnderlyingType).AnnualMilkSolidsYield_kgyr / areaGrazed).Round().ToString("0"));
				}

				scenarioOtherValues.AddValue("MilkProduction", "Milk production per cow (kg milk solids / cow)", (dairyMilkSolids / dairy.NumberMilkers).Round(1).ToString("0.0"));

			}

			if (dairyGoat != null)
			{
				// When no parturition month is set, a note reports July's midday value as the mean
				// kidding month.
				if (((DairyGoatEnterpriseType)dairyGoat.UnderlyingType).ParturitionMonth == MonthEnum.Undefined)
				{
					scenarioOtherValues.AddValue("DairyGoatKiddingMonth", "Dairy goat mean kidding month", string.Format("{0} July", DataConstants.MonthMiddays[MonthEnum.July]));
				}

				if (dairyGoat.GoatMilkSolidsPerAnimalPerMonth > 0)
				{
					scenarioOtherValues.AddValue("DairyGoatProductionRate", "Dairy goat production rate (kg milk solids/animal/month)", dairyGoat.GoatMilkSolidsPerAnimalPerMonth.Round(2).ToString("0.00"));
				}
			}

			if (beef != null)
			{
				// The percent male is reported only when the stored beef input is zero but the
				// enterprise still holds a positive value.
				if (((BeefEnterpriseType)beef.UnderlyingType).MalePercentage == 0 && beef.PercentageOfMale > 0)
				{
					scenarioOtherValues.AddValue("PercentageOfMaleBeefAnimals", "Percent male beef animals", beef.PercentageOfMale.Round().ToString("0"));
				}
			}

			double liveWeightBrought = farmManager.Enterprises.Sum(d => d.LiveWeightTransfered.Brought);
			double liveWeightSold = farmManager.Enterprises.Sum(d => d.LiveWeightTransfered.SoldStore + d.LiveWeightTransfered.SoldWorks);
			double liveWeightOnFarm = farmManager.Enterprises.Sum(d => d.LiveWeightOnFarm);

			if (areaGrazed > 0)
			{
				// The three liveweight rows appear together whenever any stock was bought or sold.
				// Reared liveweight uses the liveweight on farm.
				if (liveWeightBrought > 0 || liveWeightSold > 0)
				{
					scenarioOtherValues.AddValue("LiveweightBrought", "Total liveweight brought (kg/ha grazed)", (liveWeightBrought / areaGrazed).Round().ToString("0"));
					scenarioOtherValues.AddValue("LiveweightReared", "Total liveweight reared (kg/ha grazed)", (liveWeightOnFarm / areaGrazed).Round().ToString("0"));
					scenarioOtherValues.AddValue("LiveweightSold", "Total liveweight sold (kg/ha grazed)", (liveWeightSold / areaGrazed).Round().ToString("0"));
				}
			}

			double fertCost = 0;

			if (farmManager.AreaOfPastoral > 0)
			{
				// Pastoral and fodder crop fertiliser cost is expressed per kg milk solids when
				// dairy produces milk. Otherwise it is expressed per RSU of sheep, beef, deer,
				// dairy goat and other enterprises, and only when that RSU sum is positive.
				fertCost = GetPastoralFertiliserCost(farmManager, nutrientBudget);

				if (fertCost > 0)
				{
					if (dairyMilkSolids > 0)
					{
						scenarioOtherValues.AddValue("FertiliserCostPerKgMilksolids", "$ on fertiliser per kg milk solids", (fertCost / dairyMilkSolids).Round(2).ToString("$0.00"));
					}
					else
					{
						double sumRSU = farmManager.Enterprises.Where(
							   d =>
									d is SheepEnterprise
									|| d is Enterprise.Beef.BeefEnterprise
									|| d is Enterprise.Deer.DeerEnterprise
									|| d is Enterprise.DairyGoat.DairyGoatEnterprise
									|| d is Enterprise.Other.OtherEnterprise).Sum(d => d.RSU);

						if (sumRSU > 0)
						{
							scenarioOtherValues.AddValue("FertiliserCostPerRSU", "$ on fertiliser per RSU", (fertCost / sumRSU).Round(2).ToString("$0.00"));
						}
					}
				}
			}

			// The per hectare cost uses every block and the whole farm area, unlike the pastoral
			// cost above.
			fertCost = GetFarmFertiliserCost(farmManager, nutrientBudget);
			scenarioOtherValues.AddValue("FertiliserCostPerHa", "$ on fertiliser per ha", (fertCost / farmManager.Area).Round(2).ToString("$0.00"));

			// Greenhouse gas allocations to milk, wool and velvet are listed only on farms with
			// pastoral area and only when nonzero.
			if (farmManager.AreaOfPastoral > 0)
			{
				if (dairy != null && dairy.ProductDairyMilk != 0)
				{
					scenarioOtherValues.AddValue("GHGAllocationToMilk", "GHG: Allocation to milk", dairy.ProductDairyMilk.Round(2).ToString("0.00"));
				}

				if (sheep != null)
				{
					if (sheep.ProportionGhGProductWool != 0)
					{
						scenarioOtherValues.AddValue("GHGAllocationToWoolBreeding", "GHG: Allocation to wool - breeding mob", sheep.ProportionGhGProductWool.Round(2).ToString("0.00"));
					}
					if (sheep.ProportionGHGProductWoolTrade != 0)
					{
						scenarioOtherValues.AddValue("GHGAllocationToWoolTrading", "GHG: Allocation to wool - trading mob", sheep.ProportionGHGProductWoolTrade.Round(2).ToString("0.00"));
					}
				}

				if (deer != null && deer.ProportionGhGProductVelvet != 0)
				{
					scenarioOtherValues.AddValue("GHGAllocationToVelvetAndAntlers", "GHG: Allocation to velvet and antlers", deer.ProportionGhGProductVelvet.Round(2).ToString("0.00"));
				}
			}

			// One stocking rate row per enterprise, keyed by species, so each species gives a
			// distinct key.
			foreach (LivestockEnterprise enterprise in farmManager.Enterprises)
			{
				scenarioOtherValues.AddValue("StockingRate" + enterprise.UnderlyingType.Species, enterprise.UnderlyingType + " stock rate (RSU)", enterprise.RSU.Round());
			}

			AddWetlandOtherValuesReport(farmManager, scenarioOtherValues, individualWetlands);

			farmManager.Scenario.ListOfScenarioReports.Add(scenarioOtherValues);
		}

		/// <summary>
		/// Create passes the combined wetland total here. Example: load 500 and farm load 400 give
		/// a 20 percent contribution from outside the farm. Farm removal is also shown against the
		/// farm load and against the block nitrogen report's TotalLost.
		/// </summary>
		private static void AddWetlandOtherValuesReport(FarmManagement farmManager, ScenarioOtherValuesReportType scenarioOtherValues, WetLandNutrientBudget totalWetlands)
		{
			if (totalWetlands.NitrogenLoad > 0)
			{
				scenarioOtherValues.AddValue("WetlandAverageContribution", "Wetlands: average contribution of N outside farm (%)", ((totalWetlands.NitrogenLoad - totalWetlands.FarmNitrogenLoad) / totalWetlands.NitrogenLoad * 100).Round());
				scenarioOtherValues.AddValue("WetlandAverageEfficiency", "Wetlands: average efficiency (%)", (totalWetlands.NitrogenRemoved / totalWetlands.NitrogenLoad * 100).Round());
				scenarioOtherValues.AddValue("WetlandRemovedLeaching", "Wetlands: % farm leach N thru wetland removed (%)", (totalWetlands.FarmNitrogenRemoved / totalWetlands.FarmNitrogenLoad * 100).Round());

				// Relies on CreateBlockNitrogenReport having added the scenario nitrogen report
				// earlier in Create.
				ScenarioNitrogenReportType nReport = farmManager.Scenario.ListOfScenarioReports.SingleOrDefaultCast<ScenarioNitrogenReportType>();

				if (nReport.TotalLost > 0)
				{
					scenarioOtherValues.AddValue("WetlandFarmRemovedLeaching", "Wetlands: % farm leach N removed (%)",
					                             (totalWetlands.FarmNitrogenRemoved / nReport.TotalLost * 100).Round());
				}
			}
		}

		/// <summary>
		/// Sums the block costs over every block on the farm.
		/// </summary>
		private static double GetFarmFertiliserCost(FarmManagement farmManager, NutrientBudgetReportType nutrientBudget)
		{
			double fertCost = 0;
			foreach (var block in farmManager.Blocks)
			{
				fertCost += GetBlockFertiliserCost(block, farmManager, nutrientBudget);
			}

			return fertCost;
		}

		/// <summary>
		/// Same as the farm cost, but limited to pastoral and fodder crop blocks.
		/// </summary>
		private static double GetPastoralFertiliserCost(FarmManagement farmManager, NutrientBudgetReportType nutrientBudget)
		{
			double fertCost = 0;
			foreach (var block in farmManager.Blocks.Where(d => d is PastoralBlock || d is FodderCropBlock))
			{
				fertCost += GetBlockFertiliserCost(block, farmManager, nutrientBudget);
			}
			return fertCost;
		}

		/// <summary>
		/// Uses the farm-level fertiliser nutrient list and not the block's own, so each block's
		/// cost is the same cost-weighted sum scaled by its area. Example: 120 per ha over blocks
		/// of 40 and 60 ha totals 12000.
		/// </summary>
		private static double GetBlockFertiliserCost(BaseBlock block, FarmManagement farmManager, NutrientBudgetReportType nutrientBudget)
		{
			List<NutrientItemType> list = nutrientBudget.NutrientsAdded.Fertiliser.Nutrients.ListOfNutrients;
			double totalcost = farmManager.ReportingOptions.FertiliserCost.Multiply(list).Sum();
			return totalcost * block.Area;
		}

		/// <summary>
		/// Pond loss counts as included when the farm budget sends a positive amount of the
		/// nutrient to the effluent pond.
		/// </summary>
		private static bool IsPondLossIncluded(ScenarioNutrientBudgetReportType farmReport, NutrientEnum nutrient)
		{
			return farmReport.Report.NutrientsRemoved.Water.EffluentToPond.ListOfNutrients.Get(nutrient).Value > 0;
		}
	}
}
