/*
 * Builds the in-memory V6 farm model from a stream of parser events and turns parts of it into
 * schema rules and structures. NewItemHandler receives each event. An event that carries a class
 * name marks the start of an object at an indent level, and the events after it without a class
 * name set properties on that object. The class name recorded one level up decides where a new
 * object is attached or which existing child object is reused. LoadWinterStandOff and
 * LoadWinteringPads read the loaded _farmV6 and add to _management and _resources.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Parsers;
using TalbeVio.Schema;
namespace TalbeVio
{
internal partial class OvrConversion
{
private static readonly int _blockNumbers = 30;
/// <summary>
/// Pairs a text line with a Skip flag. Skip starts as false.
/// </summary>
internal class ProcessedFileContent
{
public ProcessedFileContent(string line)
{
Line = line;
}
public string Line { get; set; }
public bool Skip { get; set; }
}
/// <summary>
/// Runs only when the farm uses stand-off. It creates one rule and one structure, adds each to its
/// list, and links the rule to the structure by ID. If no dairy enterprise is found, EnterpriseID
/// keeps its default.
/// </summary>
private void LoadWinterStandOff()
{
if (_farmV6.UseStandOff())
{
WinterStandOffRuleType standoffRule;
WinterStandOffMonthType winterStandOffMonth;
// Getpadmonvec fills the months array. Row 0 is read as the percent of milking cows and row 1 as
// hours per day. The column is the zero-based month, which is why x + 1 is passed to GetEnum.
var months = new double[2,12];
standoffRule = new WinterStandOffRuleType();
int enterpriseId = 0;
if (FindEnterprise(AnimalSystemsEnum.Dairy, out enterpriseId))
{
standoffRule.EnterpriseID = enterpriseId;
}
_management.ListOfStockManagementRules.Add(standoffRule);
var winterStandoffStructureType = new WinterStandoffStructureType();
_resources.ListOfStructures.Add(winterStandoffStructureType);
standoffRule.StructureID = winterStandoffStructureType.ID;
winterStandoffStructureType.PadSurface = GetEnum<StandOffSurfaceEnum>(_farmV6.StandoffPadSurface_dairy);
winterStandoffStructureType.Lined = _farmV6.Standofflined_dairy;
winterStandoffStructureType.Scraped = _farmV6.StandoffScraped_dairy;
winterStandoffStructureType.SawDustDisposal = GetEnum<SolidDisposalMethodEnum>(_farmV6.StandoffSawdust_dairy);
winterStandoffStructureType.SolidStorage = GetEnum<StackStorageMethodEnum>(_farmV6.StandoffSolidStore_dairy);
winterStandoffStructureType.StorageTime = _farmV6.StandoffTimeStore_dairy;
_farmV6.Getpadmonvec(_farmV6.spadmonStandoffDairy, ref months);
if (_farmV6.Usepadmon(months))
{
for (int x = 0; x < 12; x++)
{
// A month is added only when either value is positive. Convert.ToInt32 rounds halves to even, so
// 50.5 becomes 50.
if (months[0, x] > 0 || months[1, x] > 0)
{
winterStandOffMonth = new WinterStandOffMonthType();
standoffRule.ListOfWinterStandOffMonths.Add(winterStandOffMonth);
winterStandOffMonth.Month = GetEnum<MonthEnum>(x + 1);
winterStandOffMonth.PercentOfMilkingCows = Convert.ToInt32(months[0, x]);
winterStandOffMonth.TimeOnStandOff_hrsDay = months[1, x];
}
}
}
}
}
/// <summary>
/// Pads without values are skipped.
/// </summary>
private void LoadWinteringPads()
{
foreach (var winterPad in _farmV6.WinterPads)
{
if (winterPad.HasValues())
{
LoadWinterPad(winterPad);
}
}
}
/// <summary>
/// This sets _propertyClass even when the class is unknown. Property events for an unknown class
/// then match no case in the switch and are ignored.
/// </summary>
private bool LocateClass(string propertyClass)
{
_propertyClass = propertyClass;
return _classes.Contains(_propertyClass);
}
private void LogMessageToFile(string message)
{
}
/// <summary>
/// Events must arrive in file order. A class event records its name at _levelsArray[indent] and
/// sets newClass. The first property event after it creates or selects the target object. Every
/// property event then loads into the field for the current class.
/// </summary>
private void NewItemHandler(object obj, DfmEventArgs e)
{
string message = string.Empty;
string previousClassLoaded = string.Empty;
// This is the parent class name. At level 0 it stays empty, so none of the parent-specific
// branches match.
if (_currentLevel > 0)
{
previousClassLoaded = _levelsArray[_currentLevel - 1];
}
if (string.IsNullOrEmpty(e.PropertyClass))
{
switch (_propertyClass)
{
case "BlockAppliedV6":
// This reuses the BlockApplied child of the parent. If the parent is not one of the three listed
// classes, _blockAppliedV6 keeps whatever object it held before.
if (newClass)
{
if (previousClassLoaded == "BlockSuppRemovedV6")
{
_blockAppliedV6 = _blockSuppRemovedV6.BlockApplied;
}
else if (previousClassLoaded == "SupStoredV6")
{
_blockAppliedV6 = _supStoredV6.SuppBlockApplied;
}
else if (previousClassLoaded == "FarmSuppItemV6")
{
_blockAppliedV6 = _farmSuppItemV6.BlockApplied;
}
}
LoadObjectProperty(_blockAppliedV6, e.PropertyName, e.PropertyValue);
break;
case "BlockItem":
if (newClass)
{
// Each BlockItem becomes a new entry in the soil test database. Later YearItem events attach to
// the most recent one.
_blockItemV6 = new OvrBlockItemV6();
_farmV6.SoilTestDB.BlockItems.Add(_blockItemV6);
}
LoadObjectProperty(_blockItemV6, e.PropertyName, e.PropertyValue);
break;
case "BlockNamesV6":
if (newClass)
{
if (previousClassLoaded == "BlockSuppRemovedV6")
{
_blockNamesV6 = _blockSuppRemovedV6.BlockNames;
}
else if (previousClassLoaded == "SupStoredV6")
{
_blockNamesV6 = _supStoredV6.SuppBlockNames;
}
else if (previousClassLoaded == "FarmSuppItemV6")
{
_blockNamesV6 = _farmSuppItemV6.BlockNames;
}
}
LoadObjectProperty(_blockNamesV6, e.PropertyName, e.PropertyValue);
break;
case "SupplementMonthV6":
if (newClass)
{
_supplementMonthV6 = new OvrSupplemenentMonthV6();
// A parent other than these two, including an empty one, attaches the month to the current farm
// supplement item, which must already be set.
if (previousClassLoaded.Equals("BlockSuppRemovedV6"))
{
_blockSuppRemovedV6.SupplementMonths.Add(_supplementMonthV6);
}
else if (previousClassLoaded.Equals("SupStoredV6"))
{
_supStoredV6.SupplementMonths.Add(_supplementMonthV6);
}
else
{
_farmSuppItemV6.SupplementMonths.Add(_supplementMonthV6);
}
}
LoadObjectProperty(_supplementMonthV6, e.PropertyName, e.PropertyValue);
break;
case "BlockMonthV6":
if (newClass)
{
_blockMonthV6 = new OvrBlockMonthV6();
_blockV6.BlockMonths.Add(_blockMonthV6);
}
LoadObjectProperty(_blockMonthV6, e.PropertyName, e.PropertyValue);
break;
case "BlockSuppRemovedV6":
if (newClass)
{
_blockSuppRemovedV6 = new OvrBlockSuppRemovedV6();
_blockV6.BlockSupplements.Add(_blockSuppRemovedV6);
}
LoadObjectProperty(_blockSuppRemovedV6, e.PropertyName, e.PropertyValue);
break;
case "BlockV6":
if (newClass)
{
_blockV6 = new OvrBlockV6();
_farmV6.Blocks.Add(_blockV6);
}
LoadObjectProperty(_blockV6, e.PropertyName, e.PropertyValue);
break;
case "CropBlockMonthV6":
if (newClass)
{
_cropBlockMonthV6 = new OvrCropBlockMonthV6();
_blockV6.CropBlockMonths.Add(_cropBlockMonthV6);
}
LoadObjectProperty(_cropBlockMonthV6, e.PropertyName, e.PropertyValue);
break;
case "HortBlockMonthV6":
if (newClass)
{
_hortBlockMonthV6 = new OvrHortBlockMonthV6();
_blockV6.HortBlockMonths.Add(_hortBlockMonthV6);
}
LoadObjectProperty(_hortBlockMonthV6, e.PropertyName, e.PropertyValue);
break;
case "FarmDataV6":
LoadObjectProperty(_farmV6, e.PropertyName, e.PropertyValue);
break;
case "FarmSuppItemV6":
// Under FarmSuppV6 a new item is created. Under any other parent, the scenario settings'
// AddedSupplement is loaded instead, so ScenarioSettingsV6 must have been read earlier.
if (newClass)
{
if (previousClassLoaded == "FarmSuppV6")
{
_farmSuppItemV6 = new OvrFarmSuppItemV6();
_farmV6.FarmSupp.FarmSuppItems.Add(_farmSuppItemV6);
}
else
{
_farmSuppItemV6 = _scenarioSettingsV6.AddedSupplement;
}
}
LoadObjectProperty(_farmSuppItemV6, e.PropertyName, e.PropertyValue);
break;
case "FertFormV6":
if (newClass)
{
// The fertiliser form, soluble, other and FertV6 objects all come from the current
// MonthFertInputV6, so that class must be read before them in the file.
_fertFormV6 = _monthFertInputV6.FertForm;
}
LoadObjectProperty(_fertFormV6, e.PropertyName, e.PropertyValue);
break;
case "FertItemV6":
if (newClass)
{
_fertItemV6 = new OvrFertItemV6();
_fertV6.FertItems.Add(_fertItemV6);
}
LoadObjectProperty(_fertItemV6, e.PropertyName, e.PropertyValue);
break;
case "FertListV6":
if (newClass)
{
_fertListV6 = _blockV6.FertListV6;
}
LoadObjectProperty(_fertListV6, e.PropertyName, e.PropertyValue);
break;
case "FertListItemV6":
if (newClass)
{
_fertListItemV6 = new OvrFertListItemV6();
_fertListV6.FertListItems.Add(_fertListItemV6);
}
LoadObjectProperty(_fertListItemV6, e.PropertyName, e.PropertyValue);
break;
case "FertV6":
if (newClass)
{
_fertV6 = _monthFertInputV6.FertiliserObject;
}
LoadObjectProperty(_fertV6, e.PropertyName, e.PropertyValue);
break;
case "LimeV6":
if (newClass)
{
if (previousClassLoaded == "BlockV6")
{
_limeV6 = _blockV6.LimeV6;
}
else if (previousClassLoaded == "MonthFertInputV6")
{
_limeV6 = _monthFertInputV6.Lime;
}
}
LoadObjectProperty(_limeV6, e.PropertyName, e.PropertyValue);
break;
case "MonthFertInputV6":
if (newClass)
{
_monthFertInputV6 = new OvrMonthFertInputV6();
// A new month input is attached to the block or to the current crop block month, depending on the
// parent.
if (previousClassLoaded == "BlockV6")
{
_blockV6.BlockFertInputMonths.Add(_monthFertInputV6);
}
else if(previousClassLoaded == "CropBlockMonthV6")
{
_cropBlockMonthV6.FertInputMonths.Add(_monthFertInputV6);
}
}
LoadObjectProperty(_monthFertInputV6, e.PropertyName, e.PropertyValue);
break;
case "OtherFertV6":
if (newClass)
{
_otherFertV6 = _monthFertInputV6.OtherFert;
}
LoadObjectProperty(_otherFertV6, e.PropertyName, e.PropertyValue);
break;
case "OtherStockV6":
if (newClass)
{
_otherStockV6 = _farmV6.OtherStock;
}
LoadObjectProperty(_otherStockV6, e.PropertyName, e.PropertyValue);
break;
case "ReportSettingsV6":
LoadObjectProperty(_farmV6.ReportSettings, e.PropertyName, e.PropertyValue);
break;
case "ScenarioSettingsV6":
if (newClass)
{
_scenarioSettingsV6 = _farmV6.ScenarioSettings;
}
LoadObjectProperty(_scenarioSettingsV6, e.PropertyName, e.PropertyValue);
break;
case "SolidEffAppV6":
if (newClass)
{
_solidEffAppV6 = new OvrSolidEffAppV6();
_blockV6.SolidEffApps.Add(_solidEffAppV6);
}
LoadObjectProperty(_solidEffAppV6, e.PropertyName, e.PropertyValue);
break;
case "SolubleFertV6":
if (newClass)
{
_solubleFertV6 = _monthFertInputV6.SolubleFert;
}
LoadObjectProperty(_solubleFertV6, e.PropertyName, e.PropertyValue);
break;
case "StockReconV6":
if (newClass)
{
_stockReconV6 = _farmV6.StockRecon;
}
LoadObjectProperty(_stockReconV6, e.PropertyName, e.PropertyValue);
break;
case "SUCalcV6":
if (newClass)
{
_suCalcV6 = _farmV6.SUCalc;
}
LoadObjectProperty(_suCalcV6, e.PropertyName, e.PropertyValue);
break;
case "SuppCalcItemV6":
if (newClass)
{
if (previousClassLoaded == "BlockSuppRemovedV6")
{
_suppCalcItemV6 = _blockSuppRemovedV6.SuppCalcItem;
}
else if (previousClassLoaded == "FarmSuppItemV6")
{
_suppCalcItemV6 = _farmSuppItemV6.SuppCalcItem;
}
}
LoadObjectProperty(_suppCalcItemV6, e.PropertyName, e.PropertyValue);
break;
case "SupStoredV6":
if (newClass)
{
_supStoredV6 = _farmV6.SupStored;
}
LoadObjectProperty(_supStoredV6, e.PropertyName, e.PropertyValue);
break;
case "WinterPadV6":
if (newClass)
{
_winterPadV6 = new OvrWinterPadV6();
_farmV6.WinterPads.Add(_winterPadV6);
}
LoadObjectProperty(_winterPadV6, e.PropertyName, e.PropertyValue);
break;
case "YearItem":
if (newClass)
{
_yearItemV6 = new OvrYearItemV6();
_blockItemV6.YearItems.Add(_yearItemV6);
}
LoadObjectProperty(_yearItemV6, e.PropertyName, e.PropertyValue);
break;
case "DCDV6":
if (newClass)
{
_dcdV6 = new OvrDCDV6();
// DCD settings go either on the current block or on the farm, depending on which class encloses
// them.
if (previousClassLoaded == "BlockV6")
{
_blockV6.DCD = _dcdV6;
}
else if (previousClassLoaded == "FarmDataV6")
{
_farmV6.DCD = _dcdV6;
}
}
LoadObjectProperty(_dcdV6, e.PropertyName, e.PropertyValue);
break;
case "MonthStockReconcilV6":
if (newClass)
{
_monthStockReconcilV6 = new OvrMonthStockReconcilV6();
_farmV6.MonthStockReconcil.Add(_monthStockReconcilV6);
}
LoadObjectProperty(_monthStockReconcilV6, e.PropertyName, e.PropertyValue);
break;
case "GHGEmissionFactorsV6":
if (newClass)
{
_ghgEmissionFactorsV6 = new OvrGHGEmissionFactorsV6();
_farmV6.GHGEmissionFactors = _ghgEmissionFactorsV6;
}
LoadObjectProperty(_ghgEmissionFactorsV6, e.PropertyName, e.PropertyValue);
break;
case "leftOverV6":
if (newClass)
{
_leftOverV6 = new OvrLeftOverV6();
_farmV6.LeftOver = _leftOverV6;
}
LoadObjectProperty(_leftOverV6, e.PropertyName, e.PropertyValue);
break;
case "PastleftOverV6":
if (newClass)
{
_pastLeftOverV6 = new OvrPastLeftOverV6();
_farmV6.PastLeftOver = _pastLeftOverV6;
}
LoadObjectProperty(_pastLeftOverV6, e.PropertyName, e.PropertyValue);
break;
// Bare string entries carry nothing to load.
case "string":
break;
}
// The flag is cleared after the first property, so the later properties of the same class load
// into the same object instead of creating another.
if (newClass)
{
newClass = false;
}
}
else
{
// A class event also moves _currentLevel, so the parent lookup for the next class uses the level
// just recorded.
_hasClass = LocateClass(e.PropertyClass);
if (_hasClass)
{
newClass = true;
// populate the array
_levelsArray[e.IndentLevel] = e.PropertyClass;
// store the level so we can go back / forwards.
_currentLevel = e.IndentLevel;
message = string.Format("Loading Class={0}, Indent={1}", _propertyClass, e.IndentLevel);
LogMessageToFile(message);
}
else
{
message = string.Format("*** Class={0} not found, Indent={1}", _propertyClass, e.IndentLevel);
LogMessageToFile(message);
}
}
}
private int PreDeterminedEnterpriseCount()
{
return _resources.ListOfEnterprises.Count();
}
/// <summary>
/// An Undefined month adds no rotation entry.
/// </summary>
private void SetApplicationRotation(List<DCDApplicationRotationType> rotations, MonthEnum month, int rotation)
{
if (month == MonthEnum.Undefined)
{
return;
}
var appRotation = new DCDApplicationRotationType();
appRotation.Month = month;
appRotation.RotationLength = rotation;
rotations.Add(appRotation);
}
/// <summary>
/// Returns true when any of the twelve storage-loss or utilisation values differs from its default
/// of 3, 2 or 1. With all defaults the result is false. StorageLoss2 = 4 alone makes it true.
/// </summary>
private bool UseSuppliedStorageSettings()
{
return _farmV6.StorageLoss1 != 3 || _farmV6.StorageLoss2 != 3 || _farmV6.StorageLoss3 != 3 ||
_farmV6.StorageLoss4 != 3 || _farmV6.UtilInPaddock1 != 2 || _farmV6.UtilInPaddock2 != 2 ||
_farmV6.UtilInPaddock3 != 2 || _farmV6.UtilInPaddock4 != 2 || _farmV6.UtilInBin1 != 1 ||
_farmV6.UtilInBin2 != 1 || _farmV6.UtilInBin3 != 1 || _farmV6.UtilInBin4 != 1;
}
/// <summary>
/// Any value other than exactly "0" counts as set, so "00" counts as set.
/// </summary>
private static bool IsTimingValueSet<T>(string p) where T : SupplementTimingRuleType
{
return p != "0";
}
/// <summary>
/// The explicit numbers fix each member's integer value, and XmlEnum gives the serialised names
/// that contain spaces. FindEnterprise is called with Dairy in LoadWinterStandOff.
/// </summary>
private enum AnimalSystemsEnum
{
[XmlEnum("Not used")] Notused = 0,
Dairy = 1,
[XmlEnum("Dairy replacements")] Dairyreplacements = 2,
Sheep = 3,
Beef = 4,
Deer = 5,
DairyGoats = 6,
[XmlEnum("Other non-dairy")] Othernondairy = 7,
}
/// <summary>
/// Numbered categories for where removed supplement is spread, with 0 meaning not used.
/// </summary>
private enum SuppOutBlockCategoryEnum
{
Notused = 0,
EvenlyApplied = 1,
SpecificBlocks = 2,
AllPastoralBlocksButThisBlock = 3,
ThisBlockOnly = 4
}
/// <summary>
/// Numbered destinations for supplement, with 0 meaning undefined.
/// </summary>
private enum SupplementDestinationEnum
{
Undefined = 0,
Paddocks = 1,
WinteringPad = 2,
FeedPad = 3,
MilkingShed = 4,
OffFarm = 5,
ToStorage = 6
}
}
}
