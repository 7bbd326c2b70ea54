/*
 * Converts parts of a version-6 farm record (_farmV6) into the scenario's resource and management
 * lists. It fills _resources with riparian blocks, a sheep stock-reconciliation enterprise and
 * stored supplements, and appends supplement, winter grazing-off and wintering pad rules to
 * _management. Supplement destinations go through two helpers. LoadSupplementDestinationPaddocks
 * builds on-block rules or per-month timing rules.
 * LoadSupplementDestinationStructuresAndNonPaddock links a supplement to a structure found by
 * animal type, or to off-farm or storage rules. Timing rules look up blocks and enterprises by
 * list position, so those lists must already be filled in source order before supplements are
 * converted.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio{
	
	internal partial class OvrConversion{

		#region Resource

		/// <summary>
		/// Assigns _resources from the scenario, so it must run before any loader here that adds to
		/// _resources. RelProdMethod is a 1-based code where 0 or less means not set, so
		/// subtracting one gives the enum index; for example, 2 becomes index 1.
		/// </summary>
		void LoadResources(){
			_resources = _scenario.Resources;
			if (_farmV6.RelProdMethod > 0)
			{
				_resources.AnimalDistribution.RelProdMethod =
					GetEnum<InterAssessEnum>(_farmV6.RelProdMethod - 1);
			}

			_resources.AnimalDistribution.UpdateStockRatios = _farmV6.UpdateStockRatios;
			LoadEnterprises();
			LoadFarm();
			LoadNitrificationInhibitors();
			LoadAnimalHealth();
			LoadNaturalWetlands();
			LoadGreenhouseGasElectricity();
		}

		/// <summary>
		/// Builds a riparian block and its strip feature from a source block and appends it to
		/// _resources.ListOfBlocks. The strip values are copied field by field, with enum fields
		/// converted through GetEnum.
		/// </summary>
		void LoadRiparianBlock(OvrBlockV6 block){
			RiparianBlockType rp = new RiparianBlockType();
			rp.Name = block.Name;

			rp.Area_ha = block.Area;
			_resources.ListOfBlocks.Add(rp);
			rp.RiparianStrip = new RiparianStripFeatureType();
			RiparianStripFeatureType rs = rp.RiparianStrip;

			rs.Area_ha = block.ripCatchArea;
			rs.StripLength = block.ripStripLength;
			rs.PathLength = block.ripPathLength;
			rs.SurfaceDrainagePercentage = block.ripSurfaceDrain;
			rs.StripAge = block.ripStripAge;
			rs.Condition = GetEnum<RiparianConditionEnum>(block.ripCondition);
			rs.RunoffPassPercentage = block.ripRunoffPass;
			rs.PondWaterUpslopePercentage = block.ripLengthPond;
			rs.ValleyWidth = block.ripValleyWidth;
			rs.RunoffChannels = GetEnum<RiparianRunoffEnum>(block.ripRunoffChannels);
			// Negative dry-channel codes are clamped to 0 before the enum lookup.
			rs.DryChannels = GetEnum<RiparianDryChannelsEnum>(Math.Max(block.ripDryChannels, 0));
			rs.ConditionByPass = block.Ripconditionbypass;
			// Entry condition is a 1-based code; 0 or less leaves EntryCondition unset.
			int entryCondition = block.RipEntry;
			if (entryCondition > 0)
				rs.EntryCondition = GetEnum<EntryConditionEnum>(entryCondition - 1);

			// In the contribution list, entry 0 is skipped and entry i maps to BlockID i-1. The
			// loop stops at whichever comes first, _blockNumbers or the list length, and keeps
			// only positive values. Example: "5,20,0,30" with _blockNumbers 3 gives BlockID 0 = 20
			// and BlockID 2 = 30.
			List<int> blockContributions = Utils.CSVToIntList(block.RipBlockContributionst);
			for (int i = 0; i < _blockNumbers + 1 && i < blockContributions.Count(); i++)
			{
				if (i == 0)
					continue;

				int value = blockContributions[i];
				if (value > 0)
				{
					rs.ListOfBlocks.Add(new RiparianBlockContributionTypeItem()
					{
						BlockID = i - 1, Value = value
					});
				}
			}

			// The remainder up to 100 becomes the outside-farm share; in the example above, the
			// total 50 gives 50. When no block contributes, OutsideFarmSourceAmount is left
			// untouched.
			int total = rs.ListOfBlocks.Sum(p => p.Value);
			if (total > 0)
			{
				rs.OutsideFarmSourceAmount = 100 - total;
			}
		}

		/// <summary>
		/// Creates one sheep enterprise from the reconciliation's lambing, weaning, wool and
		/// replacement values, then adds one monthly stock class per animal slot with a positive
		/// number. In GetSheepNumbers, row 0 is the head count, row 1 a 1-based breed code, and
		/// rows 3 to 14 the monthly counts.
		/// </summary>
		void LoadSheepStockRec(){
			SheepEnterpriseType sheepEnt = new SheepEnterpriseType();
			sheepEnt.Species = SpeciesEnum.Sheep;
			sheepEnt.SpecificationMethod = SpecificationMethodEnum.MonthlyStockRec;
			sheepEnt.AnnualWoolYield_kg = _farmV6.WoolIn;
			sheepEnt.ParturitionPercentage = _farmV6.StockRecon.lambingpercent;
			sheepEnt.WeaningWeight_kg = _farmV6.StockRecon.Sheepweanwt;
			sheepEnt.ParturitionDay = _farmV6.StockRecon.lambingday;
			sheepEnt.ParturitionMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.lambingmonth);
			sheepEnt.WeaningDay = _farmV6.StockRecon.Sheepweaningday;
			sheepEnt.WeaningMonth = GetEnum<MonthEnum>(_farmV6.StockRecon.Sheepweaningmonth);
			sheepEnt.ReplacementRate = _farmV6.StockRecon.SheepReplacements;


			LivestockEnterpriseType liEnt = sheepEnt;
			_resources.ListOfEnterprises.Add(liEnt);

			int number = 0;
			int date = 0;
			int month = 0;
			for (int i = 0; i < MaxAnimalNumbers; i++){
				number = _farmV6.StockRecon.GetSheepNumbers(0, i);
				if (number > 0){
					SheepMonthlyStockClassType sheepMonth = new SheepMonthlyStockClassType();
					sheepEnt.ListOfMonthlyStockRecs.Add(sheepMonth);
					sheepMonth.ReproStatus = ReproStatusEnum.None;
					int val = _farmV6.StockRecon.GetSheepNumbers(1, i);
					SheepBreedEnum enumBreed = SheepBreedEnum.Merino;
					// A breed code of 0 or less keeps the Merino default.
					if (val > 0)
						enumBreed = GetEnum<SheepBreedEnum>(val - 1);

					EnterpriseMobArgs enterpriseData = GetMobAttributes(sheepMonth, i, _farmV6.StockRecon.GetSheepNumbers);
					GetSheepValuesFromAnClass(sheepMonth, number, enumBreed, enterpriseData);
					// Rows 3 to 14 map to month numbers 7 to 12 and then 1 to 6. For example, q=3
					// gives 7, q=8 gives 12, q=9 gives 13-12=1 and q=14 gives 6. The variable date
					// holds a count, not a date.
					for (int q = 3; q < 15; q++){
						date = _farmV6.StockRecon.GetSheepNumbers(q, i);
						month = q + 4;
						if (month > 12)
							month -= 12;

						sheepMonth.ListOfMonthNumbers.Add(new MonthNumbersType(){ Month = GetEnum<MonthEnum>(month), Number = date});
					}
				}
			}
		}

		void LoadSignature(){
		}

		#endregion
		#region Management

		/// <summary>
		/// Runs the stock management loaders in this fixed order, each appending its own rules.
		/// </summary>
		void LoadStockManagement(){
			LoadWinterGrazingOff();
			LoadFeedPad();
			LoadWinterStandOff();
			LoadWinteringPads();
			LoadInShedFeeding();
			LoadFDE();
		}

		/// <summary>
		/// Each species loader runs only when the reconciliation holds numbers for that species.
		/// Enterprises are therefore appended in the order dairy, sheep, beef, deer, dairy goat,
		/// skipping absent species.
		/// </summary>
		void LoadStockReconciliation(){
			bool exist = _farmV6.StockRecon.HasDairyNumbers();
			if (exist)
				LoadDairyStockRec();

			exist = _farmV6.StockRecon.HasSheepNumbers();
			if (exist)
				LoadSheepStockRec();

			exist = _farmV6.StockRecon.HasBeefNumbers();
			if (exist)
				LoadBeefStockRec();

			exist = _farmV6.StockRecon.HasDeerNumbers();
			if (exist)
				LoadDeerStockRec();

			exist = _farmV6.StockRecon.HasDairyGoatNumbers();
			if (exist)
				LoadDairyGoatStockRec();
		}

		/// <summary>
		/// Same as the overload below, but then sets the rule's paddock utilisation from
		/// generalType.
		/// </summary>
		FeedSupplementOnBlocksRuleType LoadSupplementDestinationPaddocks(SuppOutBlockCategoryEnum blockCategory, SupplementType supplement, int animalType, List<OvrSupplemenentMonthV6> timing, int generalType, bool monthlyByBlock){
			FeedSupplementOnBlocksRuleType rule = LoadSupplementDestinationPaddocks(blockCategory, supplement, animalType, timing, monthlyByBlock);
			rule.Utilisation = GetSupplementUtilisationInPaddock(generalType);
			return rule;
		}

		/// <summary>
		/// When blockCategory is Notused and timing data exist, the rule carries only the
		/// supplement ID, and per-month timing rules are added for blocks or enterprises depending
		/// on monthlyByBlock. Without timing data, the rule is tied to the enterprise found for
		/// animalType. Any other category maps as follows: EvenlyApplied to AllPastoral, the three
		/// block-specific categories to SpecificBlocks, and anything else to None. Every path adds
		/// the rule to _management and returns it, so the result is never null.
		/// </summary>
		FeedSupplementOnBlocksRuleType LoadSupplementDestinationPaddocks(SuppOutBlockCategoryEnum blockCategory,
			SupplementType supplement, int animalType, List<OvrSupplemenentMonthV6> timing, bool monthlyByBlock){
			FeedSupplementOnBlocksRuleType rule = null;
			if (blockCategory == SuppOutBlockCategoryEnum.Notused){
				if (timing.IsNotEmpty()){
					rule = new FeedSupplementOnBlocksRuleType();
					rule.SupplementID = supplement.ID;
					if (monthlyByBlock){
						// The timing rules are appended before this rule itself, so they precede
						// it in ListOfSupplementManagementRules.
						LoadSupplementTimingForBlocks(timing, supplement.ID);
					}
					else{
						LoadSupplementTimingForEnterprises(timing, supplement.ID);
					}
				}
				else{
					int IDAssociated = 0;
					FindEnterprise(GetEnum<AnimalSystemsEnum>(animalType), out IDAssociated);
					rule = new FeedSupplementOnBlocksRuleType();
					rule.SupplementID = supplement.ID;
					rule.EnterpriseID = IDAssociated;
				}

				_management.ListOfSupplementManagementRules.Add(rule);
			}
			else{
				rule = new FeedSupplementOnBlocksRuleType();
				rule.SupplementID = supplement.ID;
				switch (blockCategory){
					case SuppOutBlockCategoryEnum.EvenlyApplied:
						rule.BlockCategory = SuppBlockCategoryEnum.AllPastoral;
						break;

					case SuppOutBlockCategoryEnum.AllPastoralBlocksButThisBlock:
					case SuppOutBlockCategoryEnum.SpecificBlocks:
					case SuppOutBlockCategoryEnum.ThisBlockOnly:
						rule.BlockCategory = SuppBlockCategoryEnum.SpecificBlocks;
						break;

					default:
						rule.BlockCategory = SuppBlockCategoryEnum.None;
						break;
				}

				_management.ListOfSupplementManagementRules.Add(rule);
			}

			return rule;
		}

		//feed pads, inshed feeding structures, winterpad structures
		void LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum destination, SupplementType supplement,
			int animalType, int generalType){
			// This overload derives bin utilisation from generalType; the next one always uses
			// general type 1.
			SuppUtilBinEnum uBin = GetSupplementUtilisationInBin(generalType);
			LoadSupplementDestinationStructuresAndNonPaddock(destination, supplement, animalType, uBin);
		}

		void LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum destination, SupplementType supplement,
			int animalType){
			SuppUtilBinEnum uBin = GetSupplementUtilisationInBin(1);
			LoadSupplementDestinationStructuresAndNonPaddock(destination, supplement, animalType, uBin);
		}

		/// <summary>
		/// For wintering pad, feed pad and milking shed, FindStructure looks up the structure for
		/// the animal type. structureID starts at 0 and is passed by ref, and the on-structure rule
		/// records the resulting ID. OffFarm and ToStorage add rules holding only the supplement
		/// ID, and any other destination adds nothing.
		/// </summary>
		void LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum destination, SupplementType supplement,
			int animalType, SuppUtilBinEnum utilisation){
			int structureID = 0;
			switch (destination){
				case SupplementDestinationEnum.WinteringPad:
					FindStructure<WinteringPadStructureType, WinteringPadRuleType>(animalType, ref structureID);
					_management.ListOfSupplementManagementRules.Add(new FeedSupplementOnStructureRuleType() { SupplementID = supplement.ID, StructureID = structureID, Utilisation = utilisation });
					break;
				case SupplementDestinationEnum.FeedPad:
					FindStructure<FeedPadStructureType, FeedPadRuleType>(animalType, ref structureID);
					_management.ListOfSupplementManagementRules.Add(new FeedSupplementOnStructureRuleType() { SupplementID = supplement.ID, StructureID = structureID, Utilisation = utilisation });
					break;
				case SupplementDestinationEnum.MilkingShed:
					FindStructure<InShedFeedingSystemType, InShedFeedingRuleType>(animalType, ref structureID);
					_management.ListOfSupplementManagementRules.Add(new FeedSupplementOnStructureRuleType() { SupplementID = supplement.ID, StructureID = structureID, Utilisation = utilisation });
					break;

				case SupplementDestinationEnum.OffFarm:
					_management.ListOfSupplementManagementRules.Add(new RemoveSupplementFromFarmRuleType() { SupplementID = supplement.ID });
					break;

				case SupplementDestinationEnum.ToStorage:
					_management.ListOfSupplementManagementRules.Add(new MoveSupplementToStorageRuleType() { SupplementID = supplement.ID });
					break;
			}
		}

		/// <summary>
		/// Runs the supplement loaders in this order, each appending to
		/// _management.ListOfSupplementManagementRules.
		/// </summary>
		void LoadSupplementManagement(){
			LoadImportedSupplements();
			LoadSupplementsFromLongTermStorage();
			LoadDairyGoatWinteringPadLeftOvers();
			LoadDairyGoatPastoralLeftOvers();
		}

		/// <summary>
		/// Each timing item's position in the list is passed to getID to find the resource it
		/// belongs to. An item whose month values are all "0" produces no rule, but itemNumber
		/// still advances, so positions stay aligned with the resource list. Values run from July
		/// onward via MonthEnumEnumerator.Next, and only positive amounts become month entries.
		/// Convert.ToInt32 throws FormatException on a non-numeric value.
		/// </summary>
		void LoadSupplementTiming<T>(List<OvrSupplemenentMonthV6> timings, int supplementID, Func<int, int> getID) where T : SupplementTimingRuleType{
			int itemNumber = 0;
			foreach (OvrSupplemenentMonthV6 item in timings){ // month has 12 elements
				List<string> supplementMonths = Utils.SpecialSplit30(item.StSupplementMonth);
				if (supplementMonths.Exists(p => p != "0")){
					T rule = Activator.CreateInstance<T>();
					rule.ResourceID = getID(itemNumber);
					rule.SupplementID = supplementID;
					MonthEnum month = MonthEnum.July;
					foreach (string value in supplementMonths){
						int conv = Convert.ToInt32(value);
						if (conv > 0){
							rule.PastureSupplementMonth.Add(new SupplementTimingRuleTypePastureSupplementMonth(){Amount = conv, Month = month});
						}

						month = MonthEnumEnumerator.Next(month);
					}

					_management.ListOfSupplementManagementRules.Add(rule);
				}

				itemNumber++;
			}
		}

		void LoadSupplementTimingForBlocks(List<OvrSupplemenentMonthV6> timings, int supplementID){
			// The item position indexes ListOfBlocks directly. If a timing item with data sits
			// beyond the last block, the List indexer throws ArgumentOutOfRangeException.
			LoadSupplementTiming<SupplementFedOnBlockTimingRuleType>(timings, supplementID,
				(itemNumber) => _resources.ListOfBlocks[itemNumber].ID);
		}

		void LoadSupplementTimingForEnterprises(List<OvrSupplemenentMonthV6> timings, int supplementID){
			// The same positional lookup as for blocks, applied to ListOfEnterprises.
			LoadSupplementTiming<SupplementFedToEnterpriseTimingRuleType>(timings, supplementID,
				(itemNumber) => _resources.ListOfEnterprises[itemNumber].ID);
		}

		/// <summary>
		/// Runs only when a stored supplement exists with a positive SupType. Codes 1, 2 and 3
		/// become Silage, Greenfeeds and Hay; other positive codes keep the enum default. The
		/// supplement and a StoredSupplementRuleType are always added before any destination rule.
		/// </summary>
		void LoadSupplementsFromLongTermStorage(){
			if (_farmV6.SupStored != null && _farmV6.SupStored.SupType > 0){
				OvrSupStoredV6 supStored = _farmV6.SupStored;
				SuppBlockCategoryEnum blockCategory = GetEnum<SuppBlockCategoryEnum>(supStored.BlockCategory);
				GetEnum<SupplementCategoryEnum>(supStored.SupType);
				SupplementCategoryEnum suppType = default(SupplementCategoryEnum);
				switch (supStored.SupType){
					case 1:
						suppType = SupplementCategoryEnum.Silage;
						break;

					case 2:
						suppType = SupplementCategoryEnum.Greenfeeds;
						break;

					case 3:
						suppType = SupplementCategoryEnum.Hay;
						break;
				}

				SupplementType supplement = new SupplementType(){
					Category = suppType, Weight_t = supStored.Amount, EstimationMethod = EstimationMethodEnum.Usedryweight
				};
				_resources.ListOfSupplements.Add(supplement);

				StoredSupplementRuleType storedRule = new StoredSupplementRuleType(){SupplementID = supplement.ID};
				_management.ListOfSupplementManagementRules.Add(storedRule);

				// The block-applied flags are parsed here, but only the paddock branch passes them
				// on.
				List<bool> blockApplied = Utils.CSVToBoolList(supStored.SuppBlockApplied.BlockAppliedst);
				// Destination 1 means paddocks. AllPastoral maps to EvenlyApplied, SpecificBlocks
				// to SpecificBlocks, and anything else stays Notused, which sends
				// LoadSupplementDestinationPaddocks down its timing or enterprise path.
				if (supStored.Destination == 1){
					SuppOutBlockCategoryEnum supplCat = SuppOutBlockCategoryEnum.Notused;
					if (blockCategory == SuppBlockCategoryEnum.AllPastoral){
						supplCat = SuppOutBlockCategoryEnum.EvenlyApplied;
					}
					else if (blockCategory == SuppBlockCategoryEnum.SpecificBlocks){
						supplCat = SuppOutBlockCategoryEnum.SpecificBlocks;
					}

					FeedSupplementOnBlocksRuleType itemRule = LoadSupplementDestinationPaddocks(supplCat, supplement, supStored.Animal,
						supStored.SupplementMonths, supStored.MonSupForBlock);
					// Utilisation is overwritten with the general type 1 value before
					// FixUpSupplementsOnBlockAllocation adjusts the block allocation.
					itemRule.Utilisation = GetSupplementUtilisationInPaddock(1);
					FixUpSupplementsOnBlockAllocation(itemRule, supplCat, 0, blockApplied);
				}
				else{
					// Destinations 2, 3 and 4 are wintering pad, feed pad and milking shed, all
					// using bin utilisation for general type 1. Any other destination code adds no
					// destination rule.
					SuppUtilBinEnum bin = GetSupplementUtilisationInBin(1);
					if (supStored.Destination == 2){
						LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.WinteringPad, supplement, supStored.Animal, bin);
					}
					else if (supStored.Destination == 3){
						LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.FeedPad, supplement,
							supStored.Animal, bin);
					}
					else if (supStored.Destination == 4){
						LoadSupplementDestinationStructuresAndNonPaddock(SupplementDestinationEnum.MilkingShed, supplement,
							supStored.Animal, bin);
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Dairy, sheep, beef and deer are handled alike. If grazing-off is enabled, a matching
		/// enterprise must exist or InvalidDataException is thrown. The rule is added with that
		/// species' autumn-hard flag, and monthly data are attached only when GetPadMonGrazeOff
		/// returns true. The same padmon array is reused for every species.
		/// </summary>
		void LoadWinterGrazingOff(){
			WinterGrazingOffRuleType winter;
			double[,] padmon = new double[2, 12];
			int enterpriseID = 0;
			if (_farmV6.UseGrazeOff(OvrFarmV6.Dairy)){
				if (FindEnterprise(AnimalSystemsEnum.Dairy, out enterpriseID) == false)
					throw new InvalidDataException(
						"OvrConversion::LoadWinterGrazingOff():  Dairy animals are defined for grazing off but no animal is defined on the farm");
				winter = new WinterGrazingOffRuleType();
				winter.EnterpriseID = enterpriseID;
				winter.IsGrazedOutFirst = _farmV6.GrazeoffAutumnHard_dairy;
				_management.ListOfStockManagementRules.Add(winter);
				if (_farmV6.GetPadMonGrazeOff(OvrFarmV6.Dairy, ref padmon))
					LoadWinterMonth(winter, padmon);
			}

			if (_farmV6.UseGrazeOff(OvrFarmV6.Sheep)){
				if (FindEnterprise(AnimalSystemsEnum.Sheep, out enterpriseID) == false)
					throw new InvalidDataException(
						"OvrConversion::LoadWinterGrazingOff():  Sheep animals are defined for grazing off but no animal is defined on the farm");
				winter = new WinterGrazingOffRuleType();
				winter.EnterpriseID = enterpriseID;
				winter.IsGrazedOutFirst = _farmV6.GrazeoffAutumnHard_sheep;
				_management.ListOfStockManagementRules.Add(winter);
				if (_farmV6.GetPadMonGrazeOff(OvrFarmV6.Sheep, ref padmon))
					LoadWinterMonth(winter, padmon);
			}

			if (_farmV6.UseGrazeOff(OvrFarmV6.Beef)){
				if (FindEnterprise(AnimalSystemsEnum.Beef, out enterpriseID) == false)
					throw new InvalidDataException(
						"OvrConversion::LoadWinterGrazingOff():  Beef animals are defined for grazing off but no animal is defined on the farm");
				winter = new WinterGrazingOffRuleType();
				winter.EnterpriseID = enterpriseID;
				winter.IsGrazedOutFirst = _farmV6.GrazeoffAutumnHard_beef;
				_management.ListOfStockManagementRules.Add(winter);
				if (_farmV6.GetPadMonGrazeOff(OvrFarmV6.Beef, ref padmon))
					LoadWinterMonth(winter, padmon);
			}

			if (_farmV6.UseGrazeOff(OvrFarmV6.Deer)){
				if (FindEnterprise(AnimalSystemsEnum.Deer, out enterpriseID) == false)
					throw new InvalidDataException(
						"OvrConversion::LoadWinterGrazingOff():  Deer animals are defined for grazing off but no animal is defined on the farm");
				winter = new WinterGrazingOffRuleType();
				winter.EnterpriseID = enterpriseID;
				winter.IsGrazedOutFirst = _farmV6.GrazeoffAutumnHard_deer;
				_management.ListOfStockManagementRules.Add(winter);
				if (_farmV6.GetPadMonGrazeOff(OvrFarmV6.Deer, ref padmon))
					LoadWinterMonth(winter, padmon);
			}
		}

		/// <summary>
		/// Only row 0 of padmon is read. Column i becomes month number i+1, and months at zero or
		/// below are skipped. For example, padmon[0,5] = 40 gives month 6 with 40 percent of
		/// animals.
		/// </summary>
		void LoadWinterMonth(WinterGrazingOffRuleType grazeOff, double[,] padmon){
			WinterGrazingOffMonthType month;
			for (int i = 0; i < 12; i++){
				if (padmon[0, i] > 0){
					month = new WinterGrazingOffMonthType();
					grazeOff.ListOfWinterGrazingOffMonths.Add(month);
					month.Month = GetEnum<MonthEnum>(i + 1);
					month.PercentOfAnimals = padmon[0, i];
				}
			}
		}

		/// <summary>
		/// The structure and its rule are linked by the structure ID and both are added before
		/// being filled. PadConstruction is a 1-based code, and 0 or less keeps the default.
		/// </summary>
		void LoadWinterPad(OvrWinterPadV6 w){
			WinteringPadRuleType rule = new WinteringPadRuleType();
			WinteringPadStructureType winterPad = new WinteringPadStructureType();
			rule.StructureID = winterPad.ID;
			_resources.ListOfStructures.Add(winterPad);
			_management.ListOfStockManagementRules.Add(rule);

			if (w.PadConstruction > 0){
				winterPad.PadConstruction = Utils.GetEnum<WinPadConstructionEnum>(w.PadConstruction - 1);
			}

			LoadWinterPadCommon(w, rule, winterPad);
			// Covered versus uncovered details are chosen only after the construction type is set;
			// any construction other than the covered one goes to the uncovered loader.
			if (winterPad.PadConstruction == WinPadConstructionEnum.Coveredwinteringpadoranimalshelter){
				LoadCoveredWinterPad(w, winterPad);
			}
			else{
				LoadUnCoveredWinterPad(w, winterPad);
			}
		}

		void LoadWinterPadCommon(OvrWinterPadV6 source, WinteringPadRuleType rule, WinteringPadStructureType winterPad){
			int enterpriseID = 0;
			// animaltype is cast straight to AnimalSystemsEnum, unlike the GetEnum conversions
			// elsewhere, so its numeric values must match that enum.
			FindEnterprise((AnimalSystemsEnum) source.animaltype, out enterpriseID);
			rule.EnterpriseID = enterpriseID;
			if (source.GrazingMethod > 0)
				rule.FeedingRegime = GetEnum<WinPadFeedingRegimeEnum>(source.GrazingMethod - 1);

			rule.IsFarmGrazedOutPrior = source.AutumnHard;
			int[] padmonProp = new int[12];
			double[] padmonTime = new double[12];
			// Month data load only when GetPadmonProp succeeds. Hours are read into a parallel
			// array and taken at the same index as the proportion, and months with a proportion of
			// zero or below are skipped.
			if (source.GetPadmonProp(ref padmonProp, source.sPadmonProp)){
				source.GetPadmonTime(ref padmonTime, source.sPadmonTime);
				WinteringPadMonthType month;
				for (int i = 0; i < 12; i++){
					if (padmonProp[i] > 0){
						month = new WinteringPadMonthType();
						rule.ListOfWinteringPadMonths.Add(month);
						month.Month = GetEnum<MonthEnum>(i + 1);
						month.PercentOfAnimals = padmonProp[i];
						month.HoursGrazing = padmonTime[i];
					}
				}
			}
		}
	}
}
