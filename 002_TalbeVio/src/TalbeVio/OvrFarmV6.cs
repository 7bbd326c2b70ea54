/*
 * Holds one farm's input data as a flat set of properties, plus sub-objects and lists for related
 * data, and a few helpers that read the monthly schedules stored as text. The integer constants
 * Dairy, Sheep, Beef, Deer and Other are animal-type codes. GetPadMonGrazeOff uses the code to
 * pick which per-species graze-off string to parse. Getpadmonvec turns such a string into a 2×12
 * grid of Doubles, and GetAnimalFed turns a string into 12 integers; both go through
 * Utils.SpecialSplit30. The Use* methods combine plain settings with those parsed grids to answer
 * whether a practice is in use at all. The helpers keep no state of their own: each call re-parses
 * the string and overwrites the array the caller passes in.
 */
using System;
using System.Collections.Generic;

namespace TalbeVio
{
 internal class OvrFarmV6
 {
  /// <summary>
  /// Animal-type codes compared against the animaltype argument of GetPadMonGrazeOff and
  /// UseGrazeOff. Other (4) has no branch there, so those methods give 0 or false for it, as for
  /// any other unknown code.
  /// </summary>
  public const Int32 Beef = 2;
  public const Int32 Dairy = 0;
  public const Int32 Other = 4;
  public const Int32 Sheep = 1;
  public const Int32 Deer = 3;
  /// <summary>
  /// Starts as an empty list, so code that iterates it needs no null check unless the field is
  /// reassigned.
  /// </summary>
  public List<OvrBlockV6> Blocks = new List<OvrBlockV6>();
  public String Address1 { get; set; }

  public String Address2 { get; set; }

  public String Address3 { get; set; }

  public Int32 AntlerIn { get; set; }

  public Int32 GoatMilkYield { get; set; }

  public Boolean ApplyGrazeOffAll_beef { get; set; }

  public Boolean ApplyGrazeOffAll_dairy { get; set; }

  public Boolean ApplyGrazeOffAll_deer { get; set; }

  public Boolean ApplyGrazeOffAll_sheep { get; set; }

  public String AssessmentYear { get; set; }

  public Int32 Cadustratedairy { get; set; }

  public Int32 Cadustratenondairy { get; set; }

  public Int32 CalvingHerdPercent { get; set; }

  public Int32 CalvingHerdPercent2 { get; set; }

  public Int32 CalvingHerdPercent3 { get; set; }

  public Int32 Caratedairy { get; set; }

  public Int32 Caratenondairy { get; set; }

  public String CaseName { get; set; }

  public Int32 Caweekdairy { get; set; }

  public Int32 Caweeknondairy { get; set; }

  public String ClientName { get; set; }

  public String PropertyName { get; set; }

  public String Company1 { get; set; }

  public String Company2 { get; set; }

  public String Consultant { get; set; }

  public Int32 CowBreed { get; set; }

  public Int32 DairyReplaceFate { get; set; }

  public Int32 DairyReplacement { get; set; }

  public Int32 DairyWeight { get; set; }

  public Int32 ExpressEffluentArea { get; set; }

  public Boolean ExpressMode { get; set; }

  public Boolean Expressyearlings { get; set; }

  public Int32 FDELiquidDisposal { get; set; }

  public Int32 FDEPondFrequency { get; set; }

  public Boolean FDESolidSeparation { get; set; }

  public Int32 FDEeffmethod { get; set; }

  public Int32 FDEpondsludge { get; set; }

  public Int32 FDEsoliddisposal { get; set; }

  public Int32 FDESepSolidStorage { get; set; }

  public Int32 FDESepSolidStorageTime { get; set; }

  public Int32 FarmType { get; set; }

  public Int32 Fat { get; set; }

  /// <summary>
  /// The FeedPad*_dairy settings are read together by UseFeedPad. Any integer above zero, a
  /// FeedPadtime_dairy above zero, or either boolean set to true marks the feed pad as used.
  /// </summary>
  public Int32 FeedPadManureMethod_dairy { get; set; }

  public Boolean FeedPadScrapToFDE_dairy { get; set; }

  public Int32 FeedPadSolidDisposalMethod_dairy { get; set; }

  public Boolean FeedPadSolidSeparation_dairy { get; set; }

  public Int32 FeedPadSolidStorageMethod_dairy { get; set; }

  public Int32 FeedPadTimeStorage_dairy { get; set; }

  public Int32 FeedPadprop_dairy { get; set; }

  public Double FeedPadtime_dairy { get; set; }

  /// <summary>
  /// The GrazeoffAutumnHard, Grazeoffmonthoff, Grazeoffmonthreturn and Grazeoffprop properties come
  /// in _beef, _dairy, _deer and _sheep sets. UseGrazeOff(Int32) passes one set, chosen by animal
  /// type, into the five-argument UseGrazeOff.
  /// </summary>
  public Boolean GrazeoffAutumnHard_beef { get; set; }

  public Boolean GrazeoffAutumnHard_dairy { get; set; }

  public Boolean GrazeoffAutumnHard_deer { get; set; }

  public Boolean GrazeoffAutumnHard_sheep { get; set; }

  /// <summary>
  /// UseGrazeOff treats a month-off/month-return pair of (0, 0) or (3, 3) as no graze-off; any
  /// other pair counts as graze-off being used.
  /// </summary>
  public Int32 Grazeoffmonthoff_beef { get; set; }

  public Int32 Grazeoffmonthoff_dairy { get; set; }

  public Int32 Grazeoffmonthoff_deer { get; set; }

  public Int32 Grazeoffmonthoff_sheep { get; set; }

  public Int32 Grazeoffmonthreturn_beef { get; set; }

  public Int32 Grazeoffmonthreturn_dairy { get; set; }

  public Int32 Grazeoffmonthreturn_deer { get; set; }

  public Int32 Grazeoffmonthreturn_sheep { get; set; }

  public Int32 Grazeoffprop_beef { get; set; }

  public Int32 Grazeoffprop_dairy { get; set; }

  public Int32 Grazeoffprop_deer { get; set; }

  public Int32 Grazeoffprop_sheep { get; set; }

  public Int32 ImpDairyAppMethod { get; set; }

  public String ImpDairyBlocksAppliedst { get; set; }

  public String ImpDairyFile { get; set; }

  public Int32 ImpDairyPercentEff { get; set; }

  public String ImportDairyLiqNst { get; set; }

  public String ImportDairyLiqst { get; set; }

  public Boolean DairyImportLiquid { get; set; }

  public String ImportDairySolidst { get; set; }

  public Boolean DairyImportSolid { get; set; }

  public Int32 InShedprop_dairy { get; set; }

  public Int32 InShedprop_dairygoats { get; set; }

  public Int32 LactLen { get; set; }

  public Int32 Midcarvday { get; set; }

  public Int32 Midcarvday2 { get; set; }

  public Int32 Midcarvday3 { get; set; }

  public Int32 Midcarvmonth { get; set; }

  public Int32 Midcarvmonth2 { get; set; }

  public Int32 Midcarvmonth3 { get; set; }

  public Int32 MilkSolids { get; set; }

  public Int32 MilkYield { get; set; }

  public Int32 NearestTown { get; set; }

  public String Notes { get; set; }

  public String NotesAnalysis { get; set; }

  public Int32 OADmilk { get; set; }

  public Int32 Other1 { get; set; }

  public Int32 Other2 { get; set; }

  public Int32 Other3 { get; set; }

  public Int32 Other4 { get; set; }

  public Int32 Other5 { get; set; }

  public Int32 Other6 { get; set; }

  public Int32 Other7 { get; set; }

  public Int32 PigNumber1 { get; set; }

  public Int32 PigNumber2 { get; set; }

  public Int32 PigNumber3 { get; set; }

  public Int32 PigNumber4 { get; set; }

  public Int32 PigNumber5 { get; set; }

  public Int32 PigNumber6 { get; set; }

  public Int32 PigNumber7 { get; set; }

  public Boolean PigSeparation { get; set; }

  public Boolean PigImportLiquid { get; set; }

  public Boolean PigPond { get; set; }

  public Int32 PigTreatMethod { get; set; }

  public String Ref_Number { get; set; }

  public String PropertyTitles { get; set; }

  public Int32 Region { get; set; }

  public Int32 RelProdMethod { get; set; }

  public Int32 ReleaseYear { get; set; }

  public String SAdvContracting { get; set; }

  public Int32 SRBeef { get; set; }

  public Int32 SRDairy { get; set; }

  public Int32 SRDeer { get; set; }

  public Int32 SRSheep { get; set; }

  public Boolean ConstantPeak { get; set; }

  /// <summary>
  /// The Standoff*_dairy settings are read together by UseStandOff. A positive integer or a true
  /// boolean among them marks the stand-off as used.
  /// </summary>
  public Int32 StandoffPadSurface_dairy { get; set; }

  public Int32 StandoffSawdust_dairy { get; set; }

  public Boolean StandoffScraped_dairy { get; set; }

  public Int32 StandoffSolidStore_dairy { get; set; }

  public Int32 StandoffTimeStore_dairy { get; set; }

  public Boolean Standofflined_dairy { get; set; }

  public Int32 Standoffprop_dairy { get; set; }

  public Int32 Standofftimeday_dairy { get; set; }

  public Int32 Standofftimemonth_dairy { get; set; }

  public Int32 StorageLoss1 { get; set; }

  public Int32 StorageLoss2 { get; set; }

  public Int32 StorageLoss3 { get; set; }

  public Int32 StorageLoss4 { get; set; }

  public Double TotalFarmArea { get; set; }

  public Int32 diesel { get; set; }

  public Int32 Aviation { get; set; }

  public Boolean UpdateStockRatios { get; set; }

  public Int32 UtilInBin1 { get; set; }

  public Int32 UtilInBin2 { get; set; }

  public Int32 UtilInBin3 { get; set; }

  public Int32 UtilInBin4 { get; set; }

  public Int32 UtilInPaddock1 { get; set; }

  public Int32 UtilInPaddock2 { get; set; }

  public Int32 UtilInPaddock3 { get; set; }

  public Int32 UtilInPaddock4 { get; set; }

  public Int32 VelvetIn { get; set; }

  public string VersionNumber { get; set; }

  public String WetAquitardst { get; set; }

  public String WetBlockRatiost { get; set; }

  public String WetCatchAreast { get; set; }

  public String WetConditionst { get; set; }

  public String WetConvergencest { get; set; }

  public String WetEffAreast { get; set; }

  public String WetTypest { get; set; }

  public String WetoffFarmTypest { get; set; }

  public Int32 WoolIn { get; set; }

  public Int32 dryday { get; set; }

  public Int32 dryday2 { get; set; }

  public Int32 dryday3 { get; set; }

  public Int32 drymonth { get; set; }

  public Int32 drymonth2 { get; set; }

  public Int32 drymonth3 { get; set; }

  public Int32 electricity { get; set; }

  public Int32 unitelectricity { get; set; }

  public Int32 petrol { get; set; }

  public Int32 propmale { get; set; }

  public String publicName { get; set; }

  public String publicTitles { get; set; }

  public Int32 Nadustratedairy { get; set; }

  public Int32 Naratedairy { get; set; }

  public Int32 Naweekdairy { get; set; }

  public Int32 TotalLimeFlourdairy { get; set; }

  public Int32 TotalMgCldairy { get; set; }

  public Int32 TotalMgOdairy { get; set; }

  public Int32 TotalMgSO4dairy { get; set; }

  public Int32 TotalSaltdairy { get; set; }

  public Int32 TotalPdairy { get; set; }

  public Int32 Mgdustratedairy { get; set; }

  public Int32 Mgratedairy { get; set; }

  public Int32 Mgsourcedairy { get; set; }

  public Int32 Mgweekdairy { get; set; }

  /// <summary>
  /// Each salt_&lt;stock&gt;&lt;n&gt; group holds a Name, a Wt and one Double each for Ca, Cl, K,
  /// Mg, N, Na, P and S. The same layout repeats for entries 1 and 2 of dairy, beef, sheep, deer,
  /// other, dairyrep and dairygoat, next to matching saltblockrate/saltblocktype integers and
  /// Total* integers.
  /// </summary>
  public Double salt_dairy1Ca { get; set; }

  public Double salt_dairy1Cl { get; set; }

  public Double salt_dairy1K { get; set; }

  public Double salt_dairy1Mg { get; set; }

  public Double salt_dairy1N { get; set; }

  public Double salt_dairy1Na { get; set; }

  public String salt_dairy1Name { get; set; }

  public Double salt_dairy1P { get; set; }

  public Double salt_dairy1S { get; set; }

  public Double salt_dairy1Wt { get; set; }

  public Double salt_dairy2Ca { get; set; }

  public Double salt_dairy2Cl { get; set; }

  public Double salt_dairy2K { get; set; }

  public Double salt_dairy2Mg { get; set; }

  public Double salt_dairy2N { get; set; }

  public Double salt_dairy2Na { get; set; }

  public String salt_dairy2Name { get; set; }

  public Double salt_dairy2P { get; set; }

  public Double salt_dairy2S { get; set; }

  public Double salt_dairy2Wt { get; set; }

  public Int32 saltblockrate_dairy1 { get; set; }

  public Int32 saltblockrate_dairy2 { get; set; }

  public Int32 saltblocktype_dairy1 { get; set; }

  public Int32 saltblocktype_dairy2 { get; set; }

  public Int32 saltblockrate_beef1 { get; set; }

  public Int32 saltblockrate_beef2 { get; set; }

  public Int32 saltblocktype_beef1 { get; set; }

  public Int32 saltblocktype_beef2 { get; set; }

  public Int32 TotalLimeFlourbeef { get; set; }

  public Int32 TotalMgClbeef { get; set; }

  public Int32 TotalMgObeef { get; set; }

  public Int32 TotalMgSO4beef { get; set; }

  public Int32 TotalSaltbeef { get; set; }

  public Int32 TotalPbeef { get; set; }

  public Double salt_beef1Ca { get; set; }

  public Double salt_beef1Cl { get; set; }

  public Double salt_beef1K { get; set; }

  public Double salt_beef1Mg { get; set; }

  public Double salt_beef1N { get; set; }

  public Double salt_beef1Na { get; set; }

  public String salt_beef1Name { get; set; }

  public Double salt_beef1P { get; set; }

  public Double salt_beef1S { get; set; }

  public Double salt_beef1Wt { get; set; }

  public Double salt_beef2Ca { get; set; }

  public Double salt_beef2Cl { get; set; }

  public Double salt_beef2K { get; set; }

  public Double salt_beef2Mg { get; set; }

  public Double salt_beef2N { get; set; }

  public Double salt_beef2Na { get; set; }

  public String salt_beef2Name { get; set; }

  public Double salt_beef2P { get; set; }

  public Double salt_beef2S { get; set; }

  public Double salt_beef2Wt { get; set; }

  public Int32 saltblockrate_sheep1 { get; set; }

  public Int32 saltblockrate_sheep2 { get; set; }

  public Int32 saltblocktype_sheep1 { get; set; }

  public Int32 saltblocktype_sheep2 { get; set; }

  public Int32 TotalLimeFloursheep { get; set; }

  public Int32 TotalMgClsheep { get; set; }

  public Int32 TotalMgOsheep { get; set; }

  public Int32 TotalMgSO4sheep { get; set; }

  public Int32 TotalSaltsheep { get; set; }

  public Int32 TotalPsheep { get; set; }

  public Double salt_sheep1Ca { get; set; }

  public Double salt_sheep1Cl { get; set; }

  public Double salt_sheep1K { get; set; }

  public Double salt_sheep1Mg { get; set; }

  public Double salt_sheep1N { get; set; }

  public Double salt_sheep1Na { get; set; }

  public String salt_sheep1Name { get; set; }

  public Double salt_sheep1P { get; set; }

  public Double salt_sheep1S { get; set; }

  public Double salt_sheep1Wt { get; set; }

  public Double salt_sheep2Ca { get; set; }

  public Double salt_sheep2Cl { get; set; }

  public Double salt_sheep2K { get; set; }

  public Double salt_sheep2Mg { get; set; }

  public Double salt_sheep2N { get; set; }

  public Double salt_sheep2Na { get; set; }

  public String salt_sheep2Name { get; set; }

  public Double salt_sheep2P { get; set; }

  public Double salt_sheep2S { get; set; }

  public Double salt_sheep2Wt { get; set; }

  public Int32 saltblockrate_deer1 { get; set; }

  public Int32 saltblockrate_deer2 { get; set; }

  public Int32 saltblocktype_deer1 { get; set; }

  public Int32 saltblocktype_deer2 { get; set; }

  public Int32 TotalLimeFlourdeer { get; set; }

  public Int32 TotalMgCldeer { get; set; }

  public Int32 TotalMgOdeer { get; set; }

  public Int32 TotalMgSO4deer { get; set; }

  public Int32 TotalSaltdeer { get; set; }

  public Int32 TotalPdeer { get; set; }

  public Double salt_deer1Ca { get; set; }

  public Double salt_deer1Cl { get; set; }

  public Double salt_deer1K { get; set; }

  public Double salt_deer1Mg { get; set; }

  public Double salt_deer1N { get; set; }

  public Double salt_deer1Na { get; set; }

  public String salt_deer1Name { get; set; }

  public Double salt_deer1P { get; set; }

  public Double salt_deer1S { get; set; }

  public Double salt_deer1Wt { get; set; }

  public Double salt_deer2Ca { get; set; }

  public Double salt_deer2Cl { get; set; }

  public Double salt_deer2K { get; set; }

  public Double salt_deer2Mg { get; set; }

  public Double salt_deer2N { get; set; }

  public Double salt_deer2Na { get; set; }

  public String salt_deer2Name { get; set; }

  public Double salt_deer2P { get; set; }

  public Double salt_deer2S { get; set; }

  public Double salt_deer2Wt { get; set; }

  public Int32 saltblockrate_other1 { get; set; }

  public Int32 saltblockrate_other2 { get; set; }

  public Int32 saltblocktype_other1 { get; set; }

  public Int32 saltblocktype_other2 { get; set; }

  public Int32 TotalLimeFlourother { get; set; }

  public Int32 TotalMgClother { get; set; }

  public Int32 TotalMgOother { get; set; }

  public Int32 TotalMgSO4other { get; set; }

  public Int32 TotalSaltother { get; set; }

  public Int32 TotalPother { get; set; }

  public Double salt_other1Ca { get; set; }

  public Double salt_other1Cl { get; set; }

  public Double salt_other1K { get; set; }

  public Double salt_other1Mg { get; set; }

  public Double salt_other1N { get; set; }

  public Double salt_other1Na { get; set; }

  public String salt_other1Name { get; set; }

  public Double salt_other1P { get; set; }

  public Double salt_other1S { get; set; }

  public Double salt_other1Wt { get; set; }

  public Double salt_other2Ca { get; set; }

  public Double salt_other2Cl { get; set; }

  public Double salt_other2K { get; set; }

  public Double salt_other2Mg { get; set; }

  public Double salt_other2N { get; set; }

  public Double salt_other2Na { get; set; }

  public String salt_other2Name { get; set; }

  public Double salt_other2P { get; set; }

  public Double salt_other2S { get; set; }

  public Double salt_other2Wt { get; set; }

  public Int32 saltblockrate_dairyrep1 { get; set; }

  public Int32 saltblockrate_dairyrep2 { get; set; }

  public Int32 saltblocktype_dairyrep1 { get; set; }

  public Int32 saltblocktype_dairyrep2 { get; set; }

  public Int32 TotalLimeFlourdairyrep { get; set; }

  public Int32 TotalMgCldairyrep { get; set; }

  public Int32 TotalMgOdairyrep { get; set; }

  public Int32 TotalMgSO4dairyrep { get; set; }

  public Int32 TotalSaltdairyrep { get; set; }

  public Int32 TotalPdairyrep { get; set; }

  public Double salt_dairyrep1Ca { get; set; }

  public Double salt_dairyrep1Cl { get; set; }

  public Double salt_dairyrep1K { get; set; }

  public Double salt_dairyrep1Mg { get; set; }

  public Double salt_dairyrep1N { get; set; }

  public Double salt_dairyrep1Na { get; set; }

  public String salt_dairyrep1Name { get; set; }

  public Double salt_dairyrep1P { get; set; }

  public Double salt_dairyrep1S { get; set; }

  public Double salt_dairyrep1Wt { get; set; }

  public Double salt_dairyrep2Ca { get; set; }

  public Double salt_dairyrep2Cl { get; set; }

  public Double salt_dairyrep2K { get; set; }

  public Double salt_dairyrep2Mg { get; set; }

  public Double salt_dairyrep2N { get; set; }

  public Double salt_dairyrep2Na { get; set; }

  public String salt_dairyrep2Name { get; set; }

  public Double salt_dairyrep2P { get; set; }

  public Double salt_dairyrep2S { get; set; }

  public Double salt_dairyrep2Wt { get; set; }

  public Int32 saltblockrate_dairygoat1 { get; set; }

  public Int32 saltblockrate_dairygoat2 { get; set; }

  public Int32 saltblocktype_dairygoat1 { get; set; }

  public Int32 saltblocktype_dairygoat2 { get; set; }

  public Int32 TotalLimeFlourdairygoat { get; set; }

  public Int32 TotalMgCldairygoat { get; set; }

  public Int32 TotalMgOdairygoat { get; set; }

  public Int32 TotalMgSO4dairygoat { get; set; }

  public Int32 TotalSaltdairygoat { get; set; }

  public Int32 TotalPdairygoat { get; set; }

  public Double salt_dairygoat1Ca { get; set; }

  public Double salt_dairygoat1Cl { get; set; }

  public Double salt_dairygoat1K { get; set; }

  public Double salt_dairygoat1Mg { get; set; }

  public Double salt_dairygoat1N { get; set; }

  public Double salt_dairygoat1Na { get; set; }

  public String salt_dairygoat1Name { get; set; }

  public Double salt_dairygoat1P { get; set; }

  public Double salt_dairygoat1S { get; set; }

  public Double salt_dairygoat1Wt { get; set; }

  public Double salt_dairygoat2Ca { get; set; }

  public Double salt_dairygoat2Cl { get; set; }

  public Double salt_dairygoat2K { get; set; }

  public Double salt_dairygoat2Mg { get; set; }

  public Double salt_dairygoat2N { get; set; }

  public Double salt_dairygoat2Na { get; set; }

  public String salt_dairygoat2Name { get; set; }

  public Double salt_dairygoat2P { get; set; }

  public Double salt_dairygoat2S { get; set; }

  public Double salt_dairygoat2Wt { get; set; }

  public String sanimalfedBeef { get; set; }

  public String sanimalfedDairy { get; set; }

  public String sanimalfedDeer { get; set; }

  public String sanimalfedSheep { get; set; }

  public String sanimalfedsuppinBeef { get; set; }

  public String sanimalfedsuppinDairy { get; set; }

  public String sanimalfedsuppinDeer { get; set; }

  public String sanimalfedsuppinSheep { get; set; }

  /// <summary>
  /// spadmonFeedPadDairy, spadmonStandoffDairy and the four spadmongrazeoff strings are parsed by
  /// Getpadmonvec. Only a string that splits into exactly 24 items yields values; any other string
  /// reads as all zeros.
  /// </summary>
  public String spadmonFeedPadDairy { get; set; }

  public String spadmonInShedDairy { get; set; }

  public String spadmonInShedDairygoats { get; set; }

  public String spadmonStandoffDairy { get; set; }

  public String spadmongrazeoffBeef { get; set; }

  public String spadmongrazeoffDairy { get; set; }

  public String spadmongrazeoffDeer { get; set; }

  public String spadmongrazeoffSheep { get; set; }

  /// <summary>
  /// These sub-objects are created with the farm, so callers can use them straight away without a
  /// null check.
  /// </summary>
  public OvrFarmSuppV6 FarmSupp = new OvrFarmSuppV6();

  /// <summary>
  /// Unlike the neighbouring sub-objects, this one is not created here, so it stays null until
  /// something assigns it.
  /// </summary>
  public OvrGHGEmissionFactorsV6 GHGEmissionFactors;

  public OvrOtherStockV6 OtherStock = new OvrOtherStockV6();

  public OvrReportSettingsV6 ReportSettings = new OvrReportSettingsV6();

  public OvrSUCalcV6 SUCalc = new OvrSUCalcV6();

  public OvrScenarioSettingsV6 ScenarioSettings = new OvrScenarioSettingsV6();

  public OvrSoilTestDBV6 SoilTestDB = new OvrSoilTestDBV6();

  public OvrStockReconV6 StockRecon = new OvrStockReconV6();

  public OvrSupStoredV6 SupStored = new OvrSupStoredV6();

  /// <summary>
  /// WinterPads, like MonthStockReconcil below, starts as an empty list rather than null.
  /// </summary>
  public List<OvrWinterPadV6> WinterPads = new List<OvrWinterPadV6>();

  public Int32 versioncode { get; set; }

  public OvrDCDV6 DCD = new OvrDCDV6();

  public List<OvrMonthStockReconcilV6> MonthStockReconcil = new List<OvrMonthStockReconcilV6>();

  public OvrLeftOverV6 LeftOver = new OvrLeftOverV6();

  public OvrPastLeftOverV6 PastLeftOver = new OvrPastLeftOverV6();

  /// <summary>
  /// Fills animalFedVec from a 12-item string and reports whether the entries add up to more than
  /// zero. The array must hold at least 12 elements, or the zeroing loop throws. For example, if
  /// the split yields eleven "0" items and one "5" at index 2, then animalFedVec[2] becomes 5, the
  /// sum is 5, and the method returns true.
  /// </summary>
  public Boolean GetAnimalFed(String inString, ref Int32[] animalFedVec)
  {
   // inumberArray does two jobs here: first it is the parse target for each item, then it is the
   // running total.
   Int32 inumberArray = 0;
   Int32 num;
   // The vector is zeroed before parsing, so an input that doesn't split into exactly 12 items
   // leaves all zeros, and the method returns false.
   for (num = 0; num < 12; num++)
   {
    animalFedVec[num] = 0;
   }
   List<String> strArrays = Utils.SpecialSplit30(inString);
   // Any count other than 12, including an empty result, skips parsing entirely rather than
   // filling part of the array.
   if (strArrays.Count == 12)
   {
    for (Int32 i = 0; i < 12; i++)
    {
     // When TryParse fails it sets its out value to 0, so an unreadable item is stored as 0 and
     // the other items still load.
     Int32.TryParse(strArrays[i], out inumberArray);
     animalFedVec[i] = inumberArray;
    }
   }
   // The total is reset because the variable still holds the last parsed item. Negative entries
   // can cancel positive ones: {3, -3, 0, …} adds up to 0 and gives false.
   inumberArray = 0;
   for (Int32 j = 0; j < 12; j++)
   {
    inumberArray = inumberArray + animalFedVec[j];
   }
   return inumberArray > 0;
  }

  /// <summary>
  /// Parses the graze-off schedule for one animal type into a new 2×12 grid and returns the single
  /// cell [idx1, idx2]. idx1 must be 0 or 1 and idx2 must be 0 to 11, or the lookup throws. For
  /// example, Beef (2) with idx1 = 1 and idx2 = 0 returns the 13th item of spadmongrazeoffBeef, or
  /// 0 if that string does not split into 24 items.
  /// </summary>
  public Double GetPadMonGrazeOff(Int32 animaltype, Int32 idx1, Int32 idx2)
  {
   Double[,] numArray = new Double[2, 12];
   if (animaltype == Beef)
   {
    Getpadmonvec(this.spadmongrazeoffBeef, ref numArray);
   }
   else if (animaltype == Deer)
   {
    Getpadmonvec(this.spadmongrazeoffDeer, ref numArray);
   }
   else if (animaltype == Sheep)
   {
    Getpadmonvec(this.spadmongrazeoffSheep, ref numArray);
   }
   else
   {
    // Dairy is tested last. Any code outside 0 to 3, Other included, returns 0 before any string
    // is parsed.
    if (animaltype != Dairy)
    {
     return 0;
    }
    Getpadmonvec(this.spadmongrazeoffDairy, ref numArray);
   }
   return numArray[idx1, idx2];
  }

  /// <summary>
  /// Fills the caller's grid with the graze-off schedule for the animal type. The grid must be at
  /// least [2, 12]. On an unknown type it returns false and leaves padmonvec as it was, not zeroed;
  /// UseGrazeOff relies on that false to return early.
  /// </summary>
  public Boolean GetPadMonGrazeOff(Int32 animaltype, ref Double[,] padmonvec)
  {
   if (animaltype == Beef)
   {
    Getpadmonvec(this.spadmongrazeoffBeef, ref padmonvec);
   }
   else if (animaltype == Deer)
   {
    Getpadmonvec(this.spadmongrazeoffDeer, ref padmonvec);
   }
   else if (animaltype == Sheep)
   {
    Getpadmonvec(this.spadmongrazeoffSheep, ref padmonvec);
   }
   else
   {
    if (animaltype != Dairy)
    {
     return false;
    }
    Getpadmonvec(this.spadmongrazeoffDairy, ref padmonvec);
   }
   return true;
  }

  /// <summary>
  /// Turns a 24-item string into two rows of 12. Item k*12+l goes to padmonvec[k, l], so item 14
  /// lands in [1, 2]. The grid is zeroed first, so a null, empty or wrongly sized string leaves it
  /// all zeros.
  /// </summary>
  public void Getpadmonvec(String inString, ref Double[,] padmonvec)
  {
   Double innumber;
   for (Int32 i = 0; i < 2; i++)
   {
    for (Int32 j = 0; j < 12; j++)
    {
     padmonvec[i, j] = 0;
    }
   }
   if (!String.IsNullOrEmpty(inString))
   {
    List<String> strArrays = Utils.SpecialSplit30(inString);
    if (strArrays.Count == 24)
    {
     for (Int32 k = 0; k < 2; k++)
     {
      for (Int32 l = 0; l < 12; l++)
      {
       Int32 i1 = k * 12 + l;
       // Parsing follows the current culture's number format. Unparsable items become 0 through
       // TryParse's out value.
       Double.TryParse(strArrays[i1], out innumber);
       padmonvec[k, l] = innumber;
      }
     }
    }
   }
  }

  /// <summary>
  /// Reports whether any feed pad setting is active. The monthly grid from spadmonFeedPadDairy is
  /// always parsed up front, even when an earlier test already makes the result true. Values must
  /// be strictly positive to count, so negative settings read as unused.
  /// </summary>
  public Boolean UseFeedPad()
  {
   {
    Double[,] numArray = new Double[2, 12];
    Getpadmonvec(this.spadmonFeedPadDairy, ref numArray);
    return this.FeedPadManureMethod_dairy>0 || this.FeedPadSolidDisposalMethod_dairy>0 || this.FeedPadSolidStorageMethod_dairy>0 || this.FeedPadprop_dairy>0 || this.FeedPadtime_dairy>0 || this.FeedPadTimeStorage_dairy>0 || this.FeedPadSolidSeparation_dairy || this.FeedPadScrapToFDE_dairy || this.Usepadmon(numArray);
   }
  }

  /// <summary>
  /// Returns false right away for codes outside 0 to 3, because GetPadMonGrazeOff rejects them.
  /// Otherwise it passes that species' month pair, autumn flag, proportion (widened to Double) and
  /// parsed grid to the five-argument overload.
  /// </summary>
  public Boolean UseGrazeOff(Int32 animaltype)
  {
   Double[,] numArray = new Double[2, 12];
   if (!GetPadMonGrazeOff(animaltype, ref numArray))
   {
    return false;
   }
   return animaltype == Beef ? this.UseGrazeOff(this.Grazeoffmonthoff_beef, this.Grazeoffmonthreturn_beef, this.GrazeoffAutumnHard_beef, (Double)this.Grazeoffprop_beef, numArray) : (animaltype == Deer ? this.UseGrazeOff(this.Grazeoffmonthoff_deer, this.Grazeoffmonthreturn_deer, this.GrazeoffAutumnHard_deer, (Double)this.Grazeoffprop_deer, numArray) : (animaltype == Sheep ? this.UseGrazeOff(this.Grazeoffmonthoff_sheep, this.Grazeoffmonthreturn_sheep, this.GrazeoffAutumnHard_sheep, (Double)this.Grazeoffprop_sheep, numArray) : (animaltype == Dairy ? this.UseGrazeOff(this.Grazeoffmonthoff_dairy, this.Grazeoffmonthreturn_dairy, this.GrazeoffAutumnHard_dairy, (Double)this.Grazeoffprop_dairy, numArray) : false)));
  }

  /// <summary>
  /// &amp;&amp; binds tighter than ||, so the negation covers both month-pair tests together. For
  /// example, (3, 3) with proportion 0, flag false and an all-zero grid gives false, while (5, 8)
  /// gives true whatever else is set. The proportion test is != 0, so a negative proportion also
  /// counts as in use.
  /// </summary>
  public Boolean UseGrazeOff(Int32 monthoff, Int32 monthreturn, Boolean autumnhard, Double propanimals, Double[,] padmon) =>!(monthoff == 0 && monthreturn == 0 || monthoff == 3 && monthreturn == 3) || propanimals != 0 || autumnhard || this.Usepadmon(padmon);

  /// <summary>
  /// Same pattern as UseFeedPad, but for the stand-off settings and the spadmonStandoffDairy grid.
  /// The grid is parsed before any test runs.
  /// </summary>
  public Boolean UseStandOff()
  {
   {
    Double[,] numArray = new Double[2, 12];
    Getpadmonvec(this.spadmonStandoffDairy, ref numArray);
    return this.StandoffSawdust_dairy>0 || this.StandoffPadSurface_dairy>0 || this.StandoffSolidStore_dairy>0 || this.Standoffprop_dairy>0 || this.Standofftimemonth_dairy>0 || this.Standofftimeday_dairy>0 || this.Standofflined_dairy || this.StandoffScraped_dairy || this.Usepadmon(numArray);
   }
  }

  /// <summary>
  /// Returns false for every farm and reads no fields.
  /// </summary>
  public Boolean UseStockRecon() => false;

  /// <summary>
  /// Scans rows 0 to 1 and columns 0 to 11 and stops at the first strictly positive cell. Zeros and
  /// negatives never count. The array must be at least [2, 12], or the scan throws.
  /// </summary>
  public Boolean Usepadmon(Double[,] padmon)
  {
   for (Int32 i = 0; i < 2; i++)
   {
    for (Int32 j = 0; j < 12; j++)
    {
     if (padmon[i, j] > 0)
     {
      return true;
     }
    }
   }
   return false;
  }
 }
}
