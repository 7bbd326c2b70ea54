/*
 * Apportions the nutrients in farm supplements across enterprises, months and pastoral blocks, and
 * turns a supplement description into dry matter amounts and report items.
 * CalculateSupplementNutrientMonth walks the timing rules for one supplement. It sends block-fed
 * rules to CalculateSupplementNutrientMonthBlock and enterprise-fed rules to
 * CalculateSupplementNutrientMonthEnterprise. Both add utilised nutrients to each enterprise's
 * consumed-on-blocks record and per-area amounts to block budgets, and for dairy goats they gather
 * the unutilised part month by month in one MonthDataDouble passed by ref. That monthly leftover
 * total is split among enterprises once, after all timing rules, by
 * DairyGoatLeftOversNutrientsPastureMonth, while GetSupplementFeedingDetails sets instance fields
 * that persist between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Reports;

namespace TalbeVio.Supplements
{
	/// <summary>
	/// Holds the farm being analysed plus state fields that one call writes and later calls on the
	/// same instance can read, so an instance carries results from call to call.
	/// </summary>
	internal class Supplements
	{
		/// <summary>
		/// Farm under analysis; every enterprise, block and scenario lookup in this class goes
		/// through it, either directly or via FarmManager.
		/// </summary>
		protected TalbeVio.Farm.FarmManagement _analysis;

		protected SupplementDB _supplementDatabase = new SupplementDB();

		protected double _unUtilBin;
		/// <summary>
		/// Set by GetSupplementFeedingDetails to true when the supplement's structure or block
		/// feeding rule points to a dairy goat enterprise; when no matching rule is found it keeps
		/// the value from an earlier call.
		/// </summary>
		protected bool _isForDairyGoats;
		/// <summary>
		/// Area over which a block-fed supplement is spread, as worked out by
		/// GetDistributionAreaOfBlocks; only block feeding rules set it, structure feeding leaves
		/// it unchanged.
		/// </summary>
		protected double _areaCovered;

		/// <summary>
		/// 	Just a help variable to access the OverseerAnalysis object
		/// </summary>
		public TalbeVio.Farm.FarmManagement FarmManager
		{
			get { return _analysis; }
		}

		/// <summary>
		/// Only stores the farm reference; no calculation happens until a method is called.
		/// </summary>
		public Supplements(TalbeVio.Farm.FarmManagement analysis)
		{
			_analysis = analysis;
		}

		/// <summary>
		/// Sends the leftover part of a supplement fed on a structure to where the wintering pad
		/// leftover rule says. When leftovers are fed to enterprises, each enterprise's percentage
		/// share is either kept on the pad, spread over months and split into utilised and
		/// unutilised amounts, or carried to pasture, spread by month and added per area to the
		/// blocks that enterprise grazes. Other fates move the whole amount to the goat's
		/// unutilised record, to composted or to re-exported totals. storeNutrientsAgainst and
		/// storeNutrientsAgainstWP choose which record of an enterprise receives amounts.
		/// </summary>
		protected void DairyGoatLeftOversNutrients(OverseerAnalysisTypeScenarioManagement management, double storageLossDefault,
		                                           double supplementNutrient,
		                                           NutrientEnum nutrient, FeedSupplementOnStructureRuleType feedRule,
		                                           SuppUtilBinEnum utilisation, SupplementGeneralTypeEnum supGenType,
		                                           Func<LivestockEnterprise, SupplementComponentNonUtilised> storeNutrientsAgainst,
		                                           Func<LivestockEnterprise, SupplementComponentNonUtilised> storeNutrientsAgainstWP,
		                                           TalbeVio.Farm.SupplementCompostedNutrients composted,
		                                           Func<PastoralBlock, CompositeNutrient> getFromBlockNutrients)
		{
			SupplementUtilisation supUtis = new SupplementUtilisation(management, supGenType);
			// Uses the first wintering pad leftover rule; with none, a newly constructed default
			// rule is used, so Fate and Place take that type's default values.
			LeftOverFeedingWinteringPadRuleType structRule =
				management
				.ListOfStockManagementRules.OfType<LeftOverFeedingWinteringPadRuleType>()
				.DefaultIfEmpty(new LeftOverFeedingWinteringPadRuleType())
				.First();

			if (structRule.Fate == LeftOverFateEnum.FedToEnterprises)
			{
				double storeUtilisedNutrients;
				double storeUtilisedNutrientsWP;
				double utilisationOnPadAnimals;
				double paddockUtilisation = 0;

				// The monthly spread in both branches below comes from the dairy goat enterprise's
				// wintering pad feed timing, whichever enterprise receives the share.
				var dairyGoat = this._analysis.GetEnterprise<DairyGoatEnterprise>();

				// Pad leftovers use the utilisation of the bin chosen by the caller; pasture
				// leftovers use the wire feeder paddock utilisation instead.
				utilisationOnPadAnimals = supUtis.GetBin(utilisation);
				paddockUtilisation = supUtis.GetPaddock(SuppUtilPaddockEnum.WireFeeder);

				foreach (var enterprise in FarmManager.Enterprises)
				{
					// An enterprise without a percentage entry gets a default entry, and the
					// percentage > 0 test below decides whether it gets any share; SingleOrDefault
					// throws if two entries carry the same enterprise id.
					PercentageByEnterpriseType percentageRule = structRule.ListOfPercentageByEnterprise.SingleOrDefault(p => p.EnterpriseID == enterprise.Id) ??
					                                            new PercentageByEnterpriseType();
					var percentage = percentageRule.Percentage / 100.0;

					if (percentage > 0)
					{
						double nutrients;

						// Enterprise share of the leftover: supplementNutrient 40 with Percentage
						// 25 gives 40 × 0.25 = 10.
						nutrients = (supplementNutrient * percentage);

						if (structRule.Place == LeftOverPlaceEnum.WinteringPadOrBarn)
						{
							foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
							{
								double factor = dairyGoat.SupplementConsumed.OnWinteringPad.FeedTiming[month];
								// Utilised part for the month: a share of 10, utilisation 0.8 and
								// a month timing of 0.1 add 10 × 0.8 × 0.1 = 0.8; over all months
								// this totals 10 × 0.8 only when the timing values sum to one.
								storeUtilisedNutrientsWP = nutrients * utilisationOnPadAnimals * factor;
								storeNutrientsAgainstWP(enterprise).Monthly[month].Nutrients[nutrient].Value = storeNutrientsAgainstWP(enterprise).Monthly[month].Nutrients[nutrient].Value + storeUtilisedNutrientsWP;
							}

							// The rest of the share, 10 × (1 − 0.8) = 2 in that example, is
							// recorded once as unutilised on the pad record rather than per month.
							storeNutrientsAgainstWP(enterprise).UnUtilisedNutrients[nutrient].Value = storeNutrientsAgainstWP(enterprise).UnUtilisedNutrients[nutrient].Value + (nutrients * (1.0 - utilisationOnPadAnimals));
						}
						else
						{
							double allMonths = 0;
							foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
							{
								// Holds only the current month's timing value, not a running
								// total.
								allMonths = dairyGoat.SupplementConsumed.OnWinteringPad.FeedTiming[month];
								storeUtilisedNutrients = nutrients *
								                         (paddockUtilisation) *
								                         (allMonths);

								storeNutrientsAgainst(enterprise).Monthly[month].Nutrients[nutrient].Value =
									storeNutrientsAgainst(enterprise).Monthly[month].Nutrients[nutrient].Value + storeUtilisedNutrients;
							}

							// Grazing area of this enterprise: each pastoral block adds its area
							// times the percentage of pasture the enterprise eats there, so a
							// block of 20 at 50% adds 10.
							double totalGoatConsumptionArea = 0;

							foreach (PastoralBlock block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
							{
								var enterpriseInBlock = block.EnterpriseManager;
								var enterpriseOnBlock =
									enterpriseInBlock.Where(p => p.Enterprise.Id == enterprise.Id);
								// Single below throws if the block lists the same enterprise more
								// than once.
								if (enterpriseOnBlock.Any())
								{
									totalGoatConsumptionArea += (block.Area *
									                            enterpriseOnBlock.Single().PercentageOfPastureConsumed /
									                            100.0);
								}
							}

							// Second pass must follow the first, since its divisor is the total
							// computed there; it spreads the share over the grazed blocks by
							// grazed area and converts to a per-area amount. With 10 to spread,
							// total area 40 and a block of 20 grazed at 50%, the block gets 10 ×
							// 10 / 40 / 20 = 0.125. Blocks the enterprise does not graze receive
							// nothing.
							foreach (PastoralBlock block in FarmManager.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
							{
								var enterpriseInBlock = block.EnterpriseManager;
								var enterpriseOnBlock =
									enterpriseInBlock.Where(p => p.Enterprise.Id == enterprise.Id);
								if (enterpriseOnBlock.Any())
								{
									double areaConsumed = (block.Area * enterpriseOnBlock.Single().PercentageOfPastureConsumed / 100.0);

									getFromBlockNutrients(block)[nutrient].Value +=
										(nutrients * areaConsumed) / totalGoatConsumptionArea / block.Area;
								}
							}
						}
					}
				}
			}
			else
			{
				// Fates other than feeding move the whole supplementNutrient amount, with no split
				// between enterprises.
				var dairyGoat = FarmManager.GetEnterprise<DairyGoatEnterprise>();
				// The effluent fate needs a dairy goat enterprise; without one the fate matches
				// neither the composted nor the exported test, so nothing is recorded.
				if (dairyGoat != null && structRule.Fate == LeftOverFateEnum.AddedToEffluentSystem)
				{
					storeNutrientsAgainstWP(dairyGoat).UnUtilisedNutrients[nutrient].Value =
						storeNutrientsAgainstWP(dairyGoat).UnUtilisedNutrients[nutrient].Value + supplementNutrient;
				}
				else if (structRule.Fate == LeftOverFateEnum.Composted)
				{
					composted.SupplementComposted[nutrient].Value = composted.SupplementComposted[nutrient].Value + supplementNutrient;
				}
				else if (structRule.Fate == LeftOverFateEnum.Exported)
				{
					composted.SupplementNutrientReexported[nutrient].Value = composted.SupplementNutrientReexported[nutrient].Value +
					                                                         supplementNutrient;
				}
			}
		}

		/// <summary>
		/// Returns true when any entry in the rule's fed-on list carries the ID of
		/// blockOfLand.Block, the underlying block object.
		/// </summary>
		public bool IsFedOnBlock(BaseBlock blockOfLand, FeedSupplementOnBlocksRuleType supplement)
		{
			foreach (FeedSupplementOnBlocksRuleTypeFedOnBlock fobl in supplement.FedOnBlock)
			{
				if (fobl.BlockID == blockOfLand.Block.ID)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds the rule that feeds this supplement and records whether it feeds dairy goats and,
		/// for block feeding, over what area. Structure feeding rules are tested first, so a
		/// supplement that has both kinds of rule is handled as structure fed.
		/// </summary>
		protected void GetSupplementFeedingDetails(OverseerAnalysisTypeScenarioManagement management, SupplementAmountRuleType supplement)
		{
			//Search feed on structure rules

			if (management.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>().Where(p => p.SupplementID == supplement.SupplementID).IsNotEmpty())
			{
				// Without any structure stock rule there is no way to find the enterprise, so the
				// fields are left as they were.
				if (management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().IsNotEmpty())
				{
					var structureStockMgmtRules = management.ListOfStockManagementRules.OfType<StructureStockManagementRuleType>().ToList();

					//Get the structure stock rules that weren't for a leftover feeding rule - we don't want those.
					var stockRule = structureStockMgmtRules.Except(structureStockMgmtRules.OfType<LeftOverFeedingWinteringPadRuleType>());

					var feedSupplementOnStructureRule =
						management
						.ListOfSupplementManagementRules.OfType<FeedSupplementOnStructureRuleType>()
						.Where(p => p.SupplementID == supplement.SupplementID)
						.First();

					// The first remaining structure stock rule for the feeding rule's structure
					// supplies the enterprise; First throws if no such rule exists.
					var enterprise =
						stockRule
						.Where(p => p.StructureID == feedSupplementOnStructureRule.StructureID)
						.First().Enterprise;

					//Check if the supplement is for dairy goats
					_isForDairyGoats = enterprise.Species == SpeciesEnum.DairyGoat;
				}
			}
			else if (FindFeedSupplementsOnBlocksRules(management.ListOfSupplementManagementRules).Where(p => p.SupplementID == supplement.SupplementID).IsNotEmpty())
			{
				var supplementRules = FindFeedSupplementsOnBlocksRules(management.ListOfSupplementManagementRules);
				var feedSupplementOnBlocksRuleType = supplementRules.Where(p => p.SupplementID == supplement.SupplementID).First();
				// Looks the enterprise up by ID among the farm's enterprises; an ID with no match
				// gives false rather than an error.
				_isForDairyGoats = FarmManager.Enterprises.Exists(p => p.Id == feedSupplementOnBlocksRuleType.EnterpriseID && p.UnderlyingType.Species == SpeciesEnum.DairyGoat);
				// Only block-fed supplements set the covered area.
				_areaCovered = GetDistributionAreaOfBlocks(feedSupplementOnBlocksRuleType);
			}
		}

		/// <summary>
		/// Area over which a block feeding rule spreads its supplement, chosen by block category:
		/// the grazed area of one enterprise, the summed area of named blocks that accept
		/// supplements, or, for any other case, the area of all pastoral blocks.
		/// </summary>
		private double GetDistributionAreaOfBlocks(FeedSupplementOnBlocksRuleType rule)
		{
			double areaOfBlocks = 0;

			// The Animals category with an EnterpriseID of 0 or below is not SpecificBlocks
			// either, so it falls to the last branch and uses all pastoral area.
			if (rule.BlockCategory == SuppBlockCategoryEnum.Animals && rule.EnterpriseID > 0)
			{
				areaOfBlocks = GetEnterpriseSpecificDistributionArea(rule.EnterpriseID);
			}
			else if (rule.BlockCategory == SuppBlockCategoryEnum.SpecificBlocks)
			{
				// Blocks of 10 and 15 that are both named in the rule and accept supplements give
				// 25; a named block that does not accept supplements adds nothing.
				foreach (var baseBlock in FarmManager.Blocks)
				{
					if (baseBlock.IsSupplementApplicable() && IsFedOnBlock(baseBlock, rule))
					{
						areaOfBlocks = areaOfBlocks + baseBlock.Area;
					}
				}
			}
			else
			{
				areaOfBlocks = FarmManager.Blocks
					.Where(b => b.TypeOfBlock == BlockTypeEnum.Pastoral)
					.Select(b => b.Area)
					.Sum();
			}
			return areaOfBlocks;
		}

		/// <summary>
		/// Adds pastoral leftover nutrients to each enterprise's monthly leftover record, scaled by
		/// its percentage on the pastoral leftover rule. Imported or stored supplements go to
		/// FromLeftOvers and take their monthly timing from the goat's Imported or FromStorage
		/// record; otherwise FromBlockLeftOvers is used with FromBlocks timing. suppInSource wins
		/// when both source flags are set.
		/// </summary>
		protected void DairyGoatLeftOversNutrientsPasture(OverseerAnalysisTypeScenarioManagement management,
		                                                  SupplementGeneralTypeEnum generalType,
		                                                  double storageLossDefault, double supplementNutrient, NutrientEnum nutrient,
		                                                  SuppUtilPaddockEnum utilisation, bool suppInSource, bool suppStoreSource)
		{
			SupplementUtilisation supUtis = new SupplementUtilisation(management, generalType);
			// One paddock utilisation value, for the utilisation type the caller passes, is used
			// for every enterprise.
			double unUtilBinValue = supUtis.GetPaddock(utilisation);

			// First pastoral leftover rule, or a default-constructed one when the scenario has
			// none.
			LeftOverFeedingPastoralRuleType structRule = management.ListOfStockManagementRules.Where(
				p => (p) is
				     LeftOverFeedingPastoralRuleType).Select(p => ((LeftOverFeedingPastoralRuleType)p)).DefaultIfEmpty(
				         new LeftOverFeedingPastoralRuleType())
				.First();

			foreach (var enterprise in FarmManager.Enterprises)
			{
				PercentageByEnterpriseType propStructure = structRule.ListOfPercentageByEnterprise
					.Where(p => p.EnterpriseID == enterprise.Id).SingleOrDefault();
				double proportion;
				if (propStructure != null)
				{
					proportion = (propStructure.Percentage / 100.0);
				}
				else
				{
					proportion = 0;
				}

				if (proportion > 0)
				{
					// Timing always comes from the dairy goat enterprise, even when the enterprise
					// receiving the share is a different one.
					var dairyGoat = this._analysis.GetEnterprise<DairyGoatEnterprise>();
					SupplementComponentNonUtilised storeUtilisedNutrients = null;
					SupplementComponentNonUtilised component = null;
					double paddockNutrients;
					// Share of the leftover for this enterprise: 30 with a 50% entry gives 15.
					paddockNutrients = (supplementNutrient) * (proportion);
					if (suppInSource || suppStoreSource)
					{
						storeUtilisedNutrients = enterprise.SupplementConsumed.OnBlocks.FromLeftOvers;
						if (suppInSource)
						{
							component = dairyGoat.SupplementConsumed.OnBlocks.Imported;
						}
						else
						{
							component = dairyGoat.SupplementConsumed.OnBlocks.FromStorage;
						}
					}
					else
					{
						component = dairyGoat.SupplementConsumed.OnBlocks.FromBlocks;
						storeUtilisedNutrients = enterprise.SupplementConsumed.OnBlocks.FromBlockLeftOvers;
					}
					//add leftovers and the goats consumption in with the component
					foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
					{
						// Continuing the example, utilisation 0.8 and a month timing of 0.25 add
						// 15 × 0.8 × 0.25 = 3 for that month.
						storeUtilisedNutrients.Monthly[month].Nutrients[nutrient].Value =
							storeUtilisedNutrients.Monthly[month].Nutrients[nutrient].Value +
							(paddockNutrients * unUtilBinValue * component.FeedTiming[month]);
					}
				}
			}
		}

		/// <summary>
		/// Entry point for one supplement and nutrient: handles every timing rule whose
		/// SupplementID matches, adding fed nutrients per enterprise, month and block while
		/// gathering dairy goat unutilised amounts in unUtilNut. Those monthly leftovers are passed
		/// on once, after the loop, and only when the farm has a dairy goat enterprise and a
		/// pastoral leftover rule with a positive rate.
		/// </summary>
		protected void CalculateSupplementNutrientMonth(SupplementAmountRuleType rule, double supplementNutrient, NutrientEnum nutrient, SuppUtilPaddockEnum paddockUtilsation,
		                                                SupplementUtilisation supplementUtilisation, SupplementComponentNonUtilised storeNutrientsAgainst,
		                                                Func<PastoralBlock, CompositeNutrient> getBlockNutrients)
		{
			var unUtilNut = new MonthDataDouble();
			var factor = 0.0;
			foreach (var supplementTimingRule in FarmManager.Scenario.Management.ListOfSupplementManagementRules.OfType<SupplementTimingRuleType>().Where(p => p.SupplementID == rule.Supplement.ID))
			{
				if (supplementTimingRule is SupplementFedEvenlyOnBlocksTimingRuleType || supplementTimingRule is SupplementFedOnBlockTimingRuleType)
				{
					if (supplementTimingRule is SupplementFedEvenlyOnBlocksTimingRuleType)
					{
						var blocks = _analysis.Blocks.OfType<PastoralBlock>().ToList();
						// The even per-block month split from ProportionEvenlyPastoral, given the
						// number of pastoral blocks, is set on the clone rather than on the rule
						// taken from the scenario.
						var clonedSuppTime = (supplementTimingRule as SupplementFedEvenlyOnBlocksTimingRuleType).Clone();
						clonedSuppTime.PastureSupplementMonth = clonedSuppTime.ProportionEvenlyPastoral(blocks.Count());
						foreach (var block in blocks)
						{
							CalculateSupplementNutrientMonthBlock(rule, supplementNutrient, clonedSuppTime, block, nutrient,
							                                      factor, paddockUtilsation, supplementUtilisation, ref unUtilNut);
						}
					}
					else if (supplementTimingRule is SupplementFedOnBlockTimingRuleType)
					{
						// Fed on one block: the block whose ID equals the rule's ResourceID; First
						// throws if no block has that ID.
						CalculateSupplementNutrientMonthBlock(rule, supplementNutrient, supplementTimingRule,
						                                      _analysis.Blocks.First(p => p.ID == supplementTimingRule.ResourceID), nutrient,
						                                      factor, paddockUtilsation, supplementUtilisation, ref unUtilNut);
					}
				}
				else if (supplementTimingRule is SupplementFedToEnterpriseTimingRuleType)
				{
					// Fed to an enterprise: amounts are spread over the blocks that enterprise
					// grazes.
					CalculateSupplementNutrientMonthEnterprise(rule, supplementNutrient,
					                                           supplementTimingRule, nutrient,
					                                           factor, paddockUtilsation, supplementUtilisation, ref unUtilNut);
				}
			}

			//Left overs from feeding out are handled separately, once for all the timing rules
			if (_analysis.Enterprises.Exists(p=>p is DairyGoatEnterprise))
			{
				// Any pastoral leftover rule with a Rate above zero turns the split on;
				// DairyGoatLeftOversNutrientsPastureMonth itself then uses the first such rule,
				// whatever its rate.
				if (FarmManager.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().Where(p => p.Rate > 0).IsNotEmpty())
				{
					DairyGoatLeftOversNutrientsPastureMonth(unUtilNut, nutrient, storeNutrientsAgainst, getBlockNutrients);
				}
			}
		}

		/// <summary>
		/// Handles one block for one timing rule. The block budget gets the supplement nutrient per
		/// unit area, scaled by the rule's summed month percentages. Each enterprise on the block
		/// then gets, per fed month, its pasture share times paddock utilisation times that month's
		/// percentage. For dairy goats the unutilised counterpart is added to unUtilNut, passed by
		/// ref so totals build up across blocks and rules.
		/// </summary>
		void CalculateSupplementNutrientMonthBlock(SupplementAmountRuleType rule, double supplementNutrient, SupplementTimingRuleType supplementTimingRule,
		                                           BaseBlock block, NutrientEnum nutrient, double factor, SuppUtilPaddockEnum paddockUtilsation,
		                                           SupplementUtilisation supplementUtilisation, ref MonthDataDouble unUtilNut)
		{
			double supplementNutrientMonth;
			supplementNutrientMonth = 0;

			if (block.IsSupplementApplicable())
			{
				// Sum of the month percentages as a fraction, overwriting the incoming factor:
				// months at 30 and 20 give 0.5.
				factor = ((double)supplementTimingRule.PastureSupplementMonth.Sum(p => p.Amount)) / 100.0;

				// 100 on a block of 20 with factor 0.5 gives 100 / 20 × 0.5 = 2.5 per unit area.
				double blockNutrientAmount = supplementNutrient / block.Area * factor;

				GetBlockSupplementNutrients(rule, block)[nutrient].Value += blockNutrientAmount;

				foreach (var blockEnterprise in block.EnterpriseManager)
				{
					// factor is reused from here on as the enterprise's fraction of the pasture
					// eaten on this block.
					factor = blockEnterprise.PercentageOfPastureConsumed / 100.0;

					double paddockUtilisationValue = supplementUtilisation.GetPaddock(blockEnterprise.Enterprise, paddockUtilsation);
					foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
					{
						if (supplementTimingRule.PastureSupplementMonth.Exists(p => p.Month == month))
						{
							// 100 × 0.6 eaten × utilisation 0.8 × a 30% month gives 14.4 for that
							// month.
							double supplementMonthlyFactor = (supplementNutrient * factor * paddockUtilisationValue) *
							                                 (supplementTimingRule.PastureSupplementMonth.First(prop => prop.Month == month).Amount / 100.0);

							supplementNutrientMonth = supplementMonthlyFactor;

							GetSupplementComponentOnBlocks(rule, blockEnterprise.Enterprise).Monthly[month].Nutrients[nutrient].Value += supplementNutrientMonth;

							// The unutilised amount for goats is added in the same fed months, by
							// that month's percentage.
							if (blockEnterprise.Enterprise.UnderlyingType.Species == SpeciesEnum.DairyGoat)
							{
								// GetUnUtilisation receives the utilisation value rather than the
								// enum, and its result replaces utilisation in the same product
								// used for the fed amount.
								unUtilNut[month] = unUtilNut[month] + (supplementNutrient * factor * supplementUtilisation.GetUnUtilisation(paddockUtilisationValue) *
								                                       (supplementTimingRule.PastureSupplementMonth.First(prop => prop.Month == month).Amount / 100.0));
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Handles a timing rule fed to one enterprise. Each fed month with a positive percentage
		/// adds supplement × utilisation × month fraction to the enterprise's consumed record, and
		/// goat unutilised amounts go to unUtilNut. The summed month fraction then drives a
		/// per-area addition to each block the enterprise grazes, weighted by its grazed area
		/// there.
		/// </summary>
		void CalculateSupplementNutrientMonthEnterprise(SupplementAmountRuleType rule, double supplementNutrient, SupplementTimingRuleType supplementTimingRule, NutrientEnum nutrient, double factor,
		                                                SuppUtilPaddockEnum paddockUtilisation, SupplementUtilisation supplementUtilisation, ref MonthDataDouble unUtilNut)
		{
			double totalFactor = 0;
			// The enterprise whose Id equals the rule's ResourceID; First throws if there is none.
			var enterprise = _analysis.Enterprises.Where(p => p.Id == supplementTimingRule.ResourceID).First();
			// Total grazed area of the enterprise over all blocks, used as the divisor for the
			// block split below.
			double areaConsumption = GetSupplementTimingDistributionArea(enterprise.Id);
			totalFactor = 0;
			double paddockUtilisationvalue = supplementUtilisation.GetPaddock(enterprise, paddockUtilisation);
			foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
			{
				if (supplementTimingRule.PastureSupplementMonth.Exists(p => p.Month == month))
				{
					// Month percentage as a fraction, so 25 gives 0.25; months at zero are skipped
					// and add nothing to totalFactor.
					factor = supplementTimingRule.PastureSupplementMonth.First(p => p.Month == month).Amount / 100.0;
					if (factor > 0)
					{
						totalFactor += factor;

						GetSupplementComponentOnBlocks(rule, enterprise).Monthly[month].Nutrients[nutrient].Value += (supplementNutrient * paddockUtilisationvalue * factor);

						if (enterprise.UnderlyingType.Species == SpeciesEnum.DairyGoat)
						{
							unUtilNut[month] = unUtilNut[month] + (supplementNutrient * supplementUtilisation.GetUnUtilisation(paddockUtilisationvalue) * (factor));
						}
					}
				}
			}

			// Nothing reaches block budgets when no fed month had a positive percentage.
			if (totalFactor > 0)
			{
				var nutientStorageFactor = 0.0;

				foreach (var block in _analysis.Blocks.Where(p => p.EnterpriseManager.Where(q => q.Enterprise.Id == enterprise.Id).IsNotEmpty()))
				{
					// 100 × totalFactor 0.5 = 50; a block of 20 grazed at 50% holds 10 of a total
					// grazed area of 40, so it gets 50 × 10 / 40 / 20 = 0.625 per unit area.
					nutientStorageFactor = (supplementNutrient *
					                     totalFactor) *
					                    ((block.Area * (block.EnterpriseManager.Where(p => p.Enterprise.Id == enterprise.Id).First()).PercentageOfPastureConsumed / 100.0) /
					                     areaConsumption) / block.Area;

					GetBlockSupplementNutrients(rule, block)[nutrient].Value += nutientStorageFactor;
				}
			}
		}

		/// <summary>
		/// Splits the monthly dairy goat leftovers gathered in unUtilNut among enterprises by their
		/// percentage on the first pastoral leftover rule, scales them by wire feeder paddock
		/// utilisation, and adds them to each enterprise's FromLeftOvers record. Without a pastoral
		/// leftover rule it does nothing.
		/// </summary>
		protected void DairyGoatLeftOversNutrientsPastureMonth(MonthDataDouble unUtilNut, NutrientEnum nutrient, SupplementComponentNonUtilised storeNutrientsAgainst,
			Func<PastoralBlock, CompositeNutrient> getBlockNutrients)
		{
			double utilisationOnPadAnimals;

			var proportion = 0.0;

			// Utilisation is read with the Other general supplement type, whatever the supplement
			// is.
			SupplementUtilisation supUtis = new SupplementUtilisation(_analysis.Scenario.Management, SupplementGeneralTypeEnum.Other);
			if (_analysis.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().IsNotEmpty())
			{
				utilisationOnPadAnimals = supUtis.GetPaddock(SuppUtilPaddockEnum.WireFeeder);

				var structRule = _analysis.Scenario.Management.ListOfStockManagementRules.OfType<LeftOverFeedingPastoralRuleType>().First();

				foreach (var enterprise in _analysis.Enterprises)
				{
					// An enterprise with no percentage entry on the pastoral leftover rule gets no
					// share. Each enterprise's share goes to its own leftover record.
					proportion = (structRule.ListOfPercentageByEnterprise.SingleOrDefault(p => p.EnterpriseID == enterprise.Id) ?? new PercentageByEnterpriseType()).Percentage / 100.0;

					if (proportion > 0)
					{
						foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
						{
							// A month with 4 left over, utilisation 0.8 and a share of 0.5 adds 4
							// × 0.8 × 0.5 = 1.6.
							enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value += (unUtilNut[month] * (utilisationOnPadAnimals * proportion));
						}
					}
				}
			}
		}

		/// <summary>
		/// Unutilised part of a nutrient amount, counted only for dairy goats: 10 with utilisation
		/// 0.8 gives 2; any other enterprise gives 0.
		/// </summary>
		protected double GetUnUtilisedNutrients(LivestockEnterprise enterprise, double nutrients, double paddockUtilisation)
		{
			if (enterprise is DairyGoatEnterprise)
			{
				return nutrients*(1 - paddockUtilisation);
			}
			return 0;
		}

		/// <summary>
		/// Calculates the amount of DM Supplement
		/// </summary>
		/// <param name="supplement"></param>
		public static double CalculateSupplementAmount(SupplementType supplement, double areaCut)
		{
			// Builds calculator arguments from the supplement and then replaces AreaCut with the
			// caller's value, so the supplement's own AreaCut does not reach the calculation.
			DryMatterAmountCalculator dryMatterAmountCalculator = new DryMatterAmountCalculator();
			var args = Convert(supplement);
			args.AreaCut = areaCut;
			return dryMatterAmountCalculator.Calculate(args);
		}

		/// <summary>
		/// Convenient function to convert from the supplement types in the schema to args of the drying calculator
		/// </summary>
		public static DryMatterAmountArgs Convert(SupplementType supplement)
		{
			// Copies the schema fields one to one, except Category, which is mapped through
			// GetDryMatterEnum, and Weight_t, which becomes Weight.
			return new DryMatterAmountArgs()
			             	{
			             		AreaCut = supplement.AreaCut,
			             		BaleDepth_cm = supplement.BaleDepth_cm,
			             		BaleEquivalents = supplement.BaleEquivalents,
			             		BaleHeight_cm = supplement.BaleHeight_cm,
			             		BaleWidth_cm = supplement.BaleWidth_cm,
			             		IsDryWeight = supplement.IsDryWeight,
			             		NumberCuts = supplement.NumberCuts,
			             		NumberCutsAutumn = supplement.NumberCutsAutumn,
			             		NumberOfBales = supplement.NumberOfBales,
			             		PackagingMethod = supplement.PackagingMethod,
			             		PastureType = supplement.PastureType,
			             		TypeOfDryMatter = GetDryMatterEnum(supplement.Category),
			             		StackContained = supplement.StackContained,
			             		Volume_cubicmetres = supplement.Volume_cubicmetres,
			             		Weight = supplement.Weight_t,
			             		Wilted = supplement.Wilted,
			             	};
		}

		/// <summary>
		/// Gets the corresponding DM enum supplement type
		/// </summary>
		/// <param name="category"></param>
		/// <returns>DM Supplement enum</returns>
		static SupplementTypeDryMatterCalculationEnum GetDryMatterEnum(SupplementCategoryEnum category)
		{
			// The four listed categories pass their names to Utils.GetEnum to get the matching
			// member; every other category is treated as Hay.
			switch (category)
			{
				case SupplementCategoryEnum.DirectFeeding:
				case SupplementCategoryEnum.Hay:
				case SupplementCategoryEnum.Silage:
				case SupplementCategoryEnum.Baleage:
					return Utils.GetEnum<SupplementTypeDryMatterCalculationEnum>(category.ToString());
			}
			return SupplementTypeDryMatterCalculationEnum.Hay;
		}

		/// <summary>
		/// 	Gets the area distribution area
		/// </summary>
		/// <param name="enterpriseId">Id of the enteprise</param>
		/// <returns></returns>
		private double GetEnterpriseSpecificDistributionArea(int enterpriseId)
		{
			// Grazed area of one enterprise on pastoral blocks, each block adding its area times
			// the pasture share; blocks of 10 at 100% and 20 at 50% give 20.
			double consumptionArea = 0;
			foreach (var enterprise in FarmManager.AnimalsOnBlock.Where(p => p.Block.Block.TypeOfBlock == BlockTypeEnum.Pastoral))
			{
				if (enterprise.Enterprise.Id == enterpriseId)
				{
					consumptionArea += enterprise.Block.Area * enterprise.PercentageOfPastureConsumed / 100.0;
				}
			}
			return consumptionArea;
		}

		private double GetSupplementTimingDistributionArea(int enterpriseId)
		{
			// Same sum as GetEnterpriseSpecificDistributionArea, but over blocks of every type
			// rather than only pastoral ones.
			return FarmManager.AnimalsOnBlock.Where(p => p.Enterprise.Id == enterpriseId).Select(p => p.Block.Area * p.PercentageOfPastureConsumed / 100.0).Sum();
		}

		private SupplementComponentNonUtilised GetSupplementComponentOnBlocks(SupplementAmountRuleType rule, LivestockEnterprise enterprise)
		{
			// Chooses the consumed-on-blocks record that matches the supplement's source,
			// imported, stored or harvested; any other rule type throws ArgumentException.
			SupplementComponentNonUtilised component = null;
			if(rule is ImportSupplementRuleType)
			{
				component = enterprise.SupplementConsumed.OnBlocks.Imported;
			}
			else if(rule is StoredSupplementRuleType)
			{
				component = enterprise.SupplementConsumed.OnBlocks.FromStorage;
			}
			else if(rule is HarvestSupplementRuleType)
			{
				component = enterprise.SupplementConsumed.OnBlocks.FromBlocks;
			}
			else
			{
				throw new ArgumentException(String.Format("Only Import, Stored and Harvest SupplementAmountRuleType are handled"));
			}
			return component;
		}

		private CompositeNutrient GetBlockSupplementNutrients(SupplementAmountRuleType rule, BaseBlock block)
		{
			// Block budget counterpart: imported, stored and harvested supplements go to
			// SupplementImported, SupplementStored and SupplementAdded; other rule types throw.
			CompositeNutrient component = null;
			if (rule is ImportSupplementRuleType)
			{
				 component = block.Budget.SupplementImported;
			}
			else if (rule is StoredSupplementRuleType)
			{
				component = block.Budget.SupplementStored;
			}
			else if (rule is HarvestSupplementRuleType)
			{
				component = block.Budget.SupplementAdded;
			}
			else
			{
				throw new ArgumentException(String.Format("Only Import, Stored and Harvest SupplementAmountRuleType are handled"));
			}
			return component;
		}

		protected IEnumerable<T> FindSupplementManagementRuleType<T>(List<SupplementManagementRuleType> listOfSupplementRules, int supplementId) where T: RemoveSupplementFromFarmRuleType
		{
			// Deferred query: it runs when enumerated, so changes made to the list before then
			// show up in the results.
			return listOfSupplementRules.OfType<T>().Where(p => p.SupplementID == supplementId);
		}

		/// <summary>
		/// Find the feedsupplementonblock
		/// </summary>
		/// <param name="listOfSupplementRules"></param>
		public List<FeedSupplementOnBlocksRuleType> FindFeedSupplementsOnBlocksRules(List<SupplementManagementRuleType> listOfSupplementRules)
		{
			// Keeps only block feeding rules; unlike FindSupplementManagementRuleType, ToList
			// takes a snapshot at call time.
			IEnumerable<FeedSupplementOnBlocksRuleType> supplements = listOfSupplementRules.Where(record => record is FeedSupplementOnBlocksRuleType).Select(
				record => record as FeedSupplementOnBlocksRuleType);

			return supplements.ToList();
		}

		/// <summary>
		/// Builds a report section describing a supplement. The amount subsection shows one way of
		/// giving the amount, tested in order: weight, then volume, then bale count, and otherwise
		/// cut details.
		/// </summary>
		protected ParametersSectionReportType CreateSupplementDetailsParameterReport(SupplementType supplement, string title = "Supplement information")
		{
			var paramBuilder = new ParameterReportBuilder();
			paramBuilder.NewSection(title);
			paramBuilder.CreateItem("Conservation type", supplement.Category);
			paramBuilder.CreateItem("Pasture type", supplement.PastureType);
			// The wrapping wording depends on whether the supplement is a silage stack.
			if (supplement.Wrapped)
			{
				if (supplement.SilageStack)
				{
					paramBuilder.CreateItem("Wrapping", "Covered in plastic");
				}
				else
				{
					paramBuilder.CreateItem("Wrapping", "Wrapped in plastic");
				}
			}
			if (supplement.SilageStack)
			{
				if (supplement.StackContained)
				{
					paramBuilder.CreateItem("Silage stack storage", "Stack effluent contained");
				}
				else
				{
					paramBuilder.CreateItem("Silage stack storage", "Stack effluent not contained");
				}
			}
			//If supplement supplied by weight
			var section = paramBuilder.NewSubSection("Supplement amount");
			if (supplement.Weight_t > 0)
			{
				if (supplement.IsDryWeight)
				{
					section.CreateItem("Dry weight basis", "T", supplement.Weight_t);
				}
				else
				{
					section.CreateItem("Fresh weight basis", "T", supplement.Weight_t);
				}
				if (supplement.Category == SupplementCategoryEnum.Silage)
				{
					section.CreateItem("Silage cutting method", supplement.Wilted);
				}
			}
			//If supplement supplied by volume
			else if (supplement.Volume_cubicmetres > 0)
			{
				section.CreateItem("Volume", "m", supplement.Volume_cubicmetres);
				if (!supplement.SilageStack)
				{
					section.CreateItem("Packaging", supplement.PackagingMethod);
				}
			}
			//If supplement supplied by bales
			else if (supplement.NumberOfBales > 0)
			{
				section.CreateItem("Number of bales", "T", supplement.NumberOfBales);
				if (!supplement.SilageStack)
				{
					section.CreateItem("Packaging", supplement.PackagingMethod);
				}
				var baleSizeSection = section.NewSubSection("Bale size");
				// A positive bale equivalents value is shown instead of the dimensions.
				if (supplement.BaleEquivalents > 0)
				{
					baleSizeSection.CreateItem("Standard bale equivalents", supplement.BaleEquivalents);
				}
				else
				{
					// Height 120, width 150 and depth 90 give "H: 120 W: 150 D: 90"; with no depth
					// the width is shown under R, as "H: 120 R: 150".
					string hwdr = "H: " + supplement.BaleHeight_cm;
					if (supplement.BaleDepth_cm > 0)
					{
						hwdr += " W: " + supplement.BaleWidth_cm + " D: " + supplement.BaleDepth_cm;
					}
					else
					{
						hwdr += " R: " + supplement.BaleWidth_cm;
					}
					baleSizeSection.CreateItem("Dimensions", hwdr);
				}
			}
			//If supplement is cut area from
			else
			{
				section.CreateItem("Number of cuts", supplement.NumberCuts);
				// Autumn cuts are shown only for ryegrass/white clover pasture.
				if (supplement.PastureType == PastureTypeEnum.Ryegrasswhiteclover)
				{
					section.CreateItem("Number of cuts in autumn", supplement.NumberCutsAutumn);
				}
				if (supplement.AreaCut > 0)
				{
					section.CreateItem("Area cut taken from", supplement.AreaCut);
				}
			}
			return paramBuilder.CurrentSection;
		}
	}
}
