/*
 * Holds the settings of one block record as a flat set of auto-properties, followed by collection
 * fields for its monthly and per-application records. None of the members carry logic or
 * validation. Scalar values keep the language defaults (0, false, null for strings) until
 * something assigns them, while the collections and sub-objects are created together with the
 * instance.
 */
using System.Collections.Generic;

namespace TalbeVio
{
    internal class OvrBlockV6
    {
        /// <summary>
        /// Name and the version members are plain values with no format checks. VersionNumber is
        /// text, while versioncode and ReleaseYear are integers.
        /// </summary>
        public string Name { get; set; }
        public int versioncode { get; set; }
        public int ReleaseYear { get; set; }
        public string VersionNumber { get; set; }
        /// <summary>
        /// Area is a double, while other area members further down, such as AreaEffluent,
        /// AreaCultivated, CultivatedArea, HeadlandArea and OtherArea, are ints and so hold whole
        /// numbers only.
        /// </summary>
        public double Area { get; set; }
        public int BlockType { get; set; }
        public double RelProduct { get; set; }
        public int PastureBlockType { get; set; }
        public int topography { get; set; }
        public int Coast { get; set; }
        /// <summary>
        /// Yes/no settings are bools defaulting to false. Coded choices such as Coast or RainSeason
        /// are ints defaulting to 0, so an unset code and a code of 0 cannot be told apart.
        /// </summary>
        public bool PastureCultivated { get; set; }
        public int Rain { get; set; }
        public double MeanTemp { get; set; }
        public int RainSeason { get; set; }
        public int AnnualPET { get; set; }
        public int PET { get; set; }
        public int PETseason { get; set; }
        public double Latitude { get; set; }
        public int Altitude { get; set; }
        public int ExpressIrr { get; set; }
        public bool LiquidEffluentBlock { get; set; }
        public int effapprate { get; set; }
        public bool EffActiveManagement { get; set; }
        public bool BlockEffWPliquid { get; set; }
        public int effapprateWP { get; set; }
        public bool EffImportDairy { get; set; }
        public bool EffImportPig { get; set; }
        public int effapprateImportDairy { get; set; }
        public int AreaEffluent { get; set; }
        /// <summary>
        /// SMonEffApp is kept as a string, unlike the numeric effluent settings around it, and this
        /// class does not parse whatever it contains.
        /// </summary>
        public string SMonEffApp { get; set; }
        public double DrEffectiveArea { get; set; }
        public int DrCondition { get; set; }
        /// <summary>
        /// The rip-prefixed members form one group. ripCatchArea is the only double,
        /// Ripconditionbypass is a bool, and RipBlockContributionst is held as text.
        /// </summary>
        public double ripCatchArea { get; set; }
        public int ripSurfaceDrain { get; set; }
        public int ripRunoffPass { get; set; }
        public int ripLengthPond { get; set; }
        public int ripStripAge { get; set; }
        public int ripPathLength { get; set; }
        public int ripCondition { get; set; }
        public int ripValleyWidth { get; set; }
        public int ripStripLength { get; set; }
        public int ripRunoffChannels { get; set; }
        public int ripDryChannels { get; set; }
        public int RipEntry { get; set; }
        public bool Ripconditionbypass { get; set; }
        public string RipBlockContributionst { get; set; }
        /// <summary>
        /// The Wet-prefixed group follows the same pattern, with WetEffArea as the only double and
        /// WetBlockRatiost kept as a string.
        /// </summary>
        public double WetEffArea { get; set; }
        public int WetCatchArea { get; set; }
        public int WetConvergence { get; set; }
        public int WetType { get; set; }
        public int WetAquitard { get; set; }
        public int WetCondition { get; set; }
        public string WetBlockRatiost { get; set; }
        public int WetOffFarmType { get; set; }
        /// <summary>
        /// Each StockType flag pairs by suffix with a StockUnit integer below it (Dairy, Sheep,
        /// Beef, Deer, DairyGoats, Other, DairyRep). Nothing here keeps a pair consistent, so a
        /// false flag can sit beside a non-zero count.
        /// </summary>
        public bool StockTypeDairy { get; set; }
        public bool StockTypeSheep { get; set; }
        public bool StockTypeBeef { get; set; }
        public bool StockTypeDeer { get; set; }
        public bool StockTypeDairyGoats { get; set; }
        public bool StockTypeOther { get; set; }
        public bool StockTypeDairyRep { get; set; }
        public int StockUnitDairy { get; set; }
        public int StockUnitSheep { get; set; }
        public int StockUnitBeef { get; set; }
        public int StockUnitDeer { get; set; }
        public int StockUnitDairyGoats { get; set; }
        public int StockUnitOther { get; set; }
        public int StockUnitDairyRep { get; set; }
        public bool Merino { get; set; }
        public bool FinishingBeef { get; set; }
        public bool FinishingDeer { get; set; }
        public bool StreamAccess { get; set; }
        public bool DeerWallow { get; set; }
        public bool DeerPace { get; set; }
        public int pasturetype { get; set; }
        public int Cloverlevel { get; set; }
        public int utilisation { get; set; }
        public double pastureN { get; set; }
        public bool HighSupplementRemoval { get; set; }
        public int NumberGrazings { get; set; }
        public int NumberGrazingsAut { get; set; }
        public int Soilgroup { get; set; }
        public int Soilorder { get; set; }
        public int Soiltype { get; set; }
        public int Topsoiltexture { get; set; }
        public bool TopStony { get; set; }
        public bool TopCompacted { get; set; }
        public int DepthToStones { get; set; }
        public int TextureGroup { get; set; }
        public int ParentMaterial { get; set; }
        public int ProfileDrainageClass { get; set; }
        public bool WaterTablePresent { get; set; }
        public int Hydrophobicity { get; set; }
        public int DrainageMethod { get; set; }
        public int PugOccurrence { get; set; }
        public int PropDrained { get; set; }
        public int DepthToDrain { get; set; }
        public int DrainSpace { get; set; }
        public int Olsenp { get; set; }
        public int QtK { get; set; }
        public int QTCa { get; set; }
        public int QTMg { get; set; }
        public int QTna { get; set; }
        /// <summary>
        /// KreserveTest and KleachingPot are doubles, while the neighbouring test values are ints,
        /// so fractional readings survive only in those two.
        /// </summary>
        public double KreserveTest { get; set; }
        public int PESo { get; set; }
        public int TotalStest { get; set; }
        public int QTSO4 { get; set; }
        public double KleachingPot { get; set; }
        public int Kres { get; set; }
        public int NImmobPotential { get; set; }
        public int BD { get; set; }
        public double pH { get; set; }
        public int OMstatus { get; set; }
        public int OMChange { get; set; }
        /// <summary>
        /// OMChange is an int, while OMchange1 and OMchange2 are doubles. The names differ only in
        /// case and suffix, so mapping fields by name must match them exactly.
        /// </summary>
        public double OMchange1 { get; set; }
        public double OMchange2 { get; set; }
        public int OMchangeyears { get; set; }
        public int Ctype { get; set; }
        public double structinteg { get; set; }
        public int AEC { get; set; }
        public int clay { get; set; }
        public double carbon { get; set; }
        public int SMwp { get; set; }
        public int SMfc { get; set; }
        public int SMmax { get; set; }
        public int Subclay { get; set; }
        /// <summary>
        /// The typ-prefixed members hold a separate set of values with their own typIndex and
        /// typName. Nothing in this class links them to the similarly named members above.
        /// </summary>
        public int typIndex { get; set; }
        public string typName { get; set; }
        public int typorder { get; set; }
        public int typgroup { get; set; }
        public int typASC { get; set; }
        public int typBD { get; set; }
        public int typclay { get; set; }
        public double typcarbon { get; set; }
        public double typStruct { get; set; }
        public double typkc { get; set; }
        public double typhydroclass { get; set; }
        public double typDrainClass { get; set; }
        /// <summary>
        /// irrsource and irrunits are int codes. The following irrconc doubles cover N, P, K, S,
        /// Ca, Mg and Na, in the same order CompositeNutrient.Create uses.
        /// </summary>
        public int irrsource { get; set; }
        public int irrunits { get; set; }
        public double irrconcN { get; set; }
        public double irrconcP { get; set; }
        public double irrconcK { get; set; }
        public double irrconcS { get; set; }
        public double irrconcCa { get; set; }
        public double irrconcMg { get; set; }
        public double irrconcNa { get; set; }
        public double FodderRotationArea { get; set; }
        public bool LowNMinPasture { get; set; }
        public int People { get; set; }
        public int SewageDisposal { get; set; }
        public int AreaCultivated { get; set; }
        public int BushType { get; set; }
        public int HortSystem { get; set; }
        public double ProductYield { get; set; }
        public int Reject { get; set; }
        public int FruitAge { get; set; }
        public int Understorey { get; set; }
        public int Prunings { get; set; }
        public bool Cult_Est { get; set; }
        public bool HortAnimals { get; set; }
        public int HortAnimalSource { get; set; }
        public int HortAnimalType { get; set; }
        public int HortSpray1 { get; set; }
        public int HortSpray2 { get; set; }
        public int HortSpray3 { get; set; }
        public bool BandedNfert { get; set; }
        public int CultivatedArea { get; set; }
        public int HeadlandArea { get; set; }
        public int OtherArea { get; set; }
        public int FinalMonth { get; set; }
        public int YIP { get; set; }
        public int PreCrop { get; set; }
        /// <summary>
        /// The Prior members repeat the stock-unit breakdown of the StockUnit group as ints, with
        /// PriorFarmRatio as a flag.
        /// </summary>
        public int PriorAnimalSource { get; set; }
        public int PriorAnimalType { get; set; }
        public bool PriorFarmRatio { get; set; }
        public int PriorSUdairy { get; set; }
        public int PriorSUdairyrep { get; set; }
        public int PriorSUsheep { get; set; }
        public int PriorSUbeef { get; set; }
        public int PriorSUdeer { get; set; }
        public int PriorSUother { get; set; }
        public int PriorSUDairyGoats { get; set; }

        /// <summary>
        /// These are public fields rather than properties and are created with the object, so a new
        /// block starts with empty lists instead of nulls, and a reader can add to them directly.
        /// </summary>
        public List<OvrBlockMonthV6> BlockMonths = new List<OvrBlockMonthV6>();
        public List<OvrCropBlockMonthV6> CropBlockMonths = new List<OvrCropBlockMonthV6>();
        public List<OvrHortBlockMonthV6> HortBlockMonths = new List<OvrHortBlockMonthV6>();
        public List<OvrMonthFertInputV6> BlockFertInputMonths = new List<OvrMonthFertInputV6>();
        public List<OvrSolidEffAppV6> SolidEffApps = new List<OvrSolidEffAppV6>();
        /// <summary>
        /// LimeV6, FertListV6 and DCD are single objects rather than lists, one of each per block,
        /// each built by its parameterless constructor when the block is created.
        /// </summary>
        public OvrLimeV6 LimeV6 = new OvrLimeV6();
        public OvrFertListV6 FertListV6 = new OvrFertListV6();
        public List<OvrBlockSuppRemovedV6> BlockSupplements = new List<OvrBlockSuppRemovedV6>();
        public OvrDCDV6 DCD = new OvrDCDV6();
    }
}
