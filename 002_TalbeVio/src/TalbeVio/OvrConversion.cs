/*
 * Converts farm input text into the scenario model. XML input is returned unchanged; any other
 * input runs ImportPreOverseer55, then ImportOverseer55 when that succeeds. The constructor gives
 * the raw text to a DfmParser that raises an event for each item it reads, and it resets a
 * conversion log next to the input file. State is shared through fields: the legacy farm record in
 * _farmV6 is read, and the scenario's resources and management objects are written. Helpers scan
 * those lists for enterprises, products, structures and supplements, map legacy integer codes onto
 * current enums, build dairy mobs with calving times, and rewrite imported block positions into
 * block IDs.
 */
#region

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

using TalbeVio.Schema;

#endregion

namespace TalbeVio {

    internal partial class OvrConversion {

        #region Constants
        private const int DEER = 4;
        private const int BEEF = 3;
        private const int SHEEP = 2;
        private const int MaxAnimalNumbers = 30;
        private const int NONDAIRY = 2;
        private const int OTHER = 5;
        private const int DAIRY = 0;
        private const int DAIRY_REPLACEMENTS = 1;
        #endregion

        #region Fields
        private System.Collections.Generic.List<string> _classes = new System.Collections.Generic.List<string>();

        /// <summary>
        /// Sixteen header field names covering client, property, notes and version details.
        /// </summary>
        private string[] _clientData = new[] { "ClientName",
                                               "PropertyName",
                                               "Address1",
                                               "Address2",
                                               "Address3",
                                               "Ref_Number",
                                               "PropertyTitles",
                                               "Consultant",
                                               "Company1",
                                               "Company2",
                                               "Notes",
                                               "NotesAnalysis",
                                               "versioncode",
                                               "ReleaseYear",
                                               "VersionNumber",
                                               "ExpressMode" };
        /// <summary>
        /// Created up front, so LoadFDE, GetCalvingTime and the mob builders can read it without a
        /// null check. Its StockRecon supplies breed codes and class attributes for each column.
        /// </summary>
        private OvrFarmV6 _farmV6 = new OvrFarmV6();
        /// <summary>
        /// Fixed lookup tables with two camelid entries, four goat entries and seven horse entries;
        /// an index past those lengths throws IndexOutOfRangeException.
        /// </summary>
        private double[] _stockunits_camelids = {
                                                    0.8, 1.6
                                                };
        private double[] _stockunits_goats = {
                                                 0.5, 1.1, 0.9, 0.5
                                             };
        private double[] _stockunits_horses = {
                                                  6, 8, 8, 10, 12, 12, 14
                                              };
        private string[] _levelsArray = new string[12];
        private readonly int n_wetlands = 12;
        /// <summary>
        /// Lime material names, 24 entries, beginning with "None" and ending with "User-defined".
        /// </summary>
        private string[] limeArray = new[] { "None",
                                             "Lime (good quality)",
                                             "Dolomite",
                                             "Balfour",
                                             "Browns",
                                             "Dipton",
                                             "Geraldine",
                                             "Greenleaf",
                                             "McDonalds lime",
                                             "Ngarua",
                                             "Supreme",
                                             "Waitomo",
                                             "Websters",
                                             "White rock",
                                             "Victory lime",
                                             "Super agLime",
                                             "Mag agLime",
                                             "Sulphur agLime",
                                             "MagSulphur agLime",
                                             "Pot Super agLime",
                                             "Altrum Lime",
                                             "Altrum BioLime",
                                             "Altrum Limemag",
                                             "User-defined" };

        /// <summary>
        /// Native entry point declared with StdCall and ANSI string marshalling. Output text and
        /// error text come back through the ref string parameters, each paired with a ref int size,
        /// and the call returns a bool.
        /// </summary>
        [DllImport("OvrFileImport.dll",
            CallingConvention = CallingConvention.StdCall,
            CharSet = CharSet.Ansi)]
        public static extern bool ConvertString(string fileContents,
                                                string fileExt,
                                                ref string outputStringBuffer,
                                                ref int outputStringBufferSize,
                                                ref string errorMsgBuffer,
                                                ref int errorMsgBufferSize);


        private OverseerAnalysisType _analysis;
        private OvrBlockAppliedV6 _blockAppliedV6;
        private OvrBlockItemV6 _blockItemV6;
        private OvrBlockMonthV6 _blockMonthV6;
        private OvrBlockNamesV6 _blockNamesV6;
        private OvrBlockSuppRemovedV6 _blockSuppRemovedV6;
        private OvrBlockV6 _blockV6;
        private OvrCropBlockMonthV6 _cropBlockMonthV6;
        private OvrDCDV6 _dcdV6;
        private TalbeVioRequest _engineReq;
        private OvrFarmSuppItemV6 _farmSuppItemV6;
        private OvrFertFormV6 _fertFormV6;
        private OvrFertItemV6 _fertItemV6;
        private OvrFertListItemV6 _fertListItemV6;
        private OvrFertListV6 _fertListV6;
        private OvrFertV6 _fertV6;
        private string _fileName;
        private OvrGHGEmissionFactorsV6 _ghgEmissionFactorsV6;
        private bool _hasClass = false;
        private OvrHortBlockMonthV6 _hortBlockMonthV6;
        private OvrLeftOverV6 _leftOverV6;
        private OvrLimeV6 _limeV6;
        /// <summary>
        /// _management and _resources are null until assigned. LoadFDE,
        /// CreateInShedFeedingForEnteprise, the Find helpers and the block fix-ups dereference them
        /// directly.
        /// </summary>
        private OverseerAnalysisTypeScenarioManagement _management;
        private OvrMonthFertInputV6 _monthFertInputV6;
        private OvrMonthStockReconcilV6 _monthStockReconcilV6;
        private OvrOtherFertV6 _otherFertV6;
        private OvrOtherStockV6 _otherStockV6;
        private OvrPastLeftOverV6 _pastLeftOverV6;
        private string _propertyClass;
        private OverseerAnalysisTypeScenarioResources _resources;
        private OvrSUCalcV6 _suCalcV6;
        private OverseerAnalysisTypeScenario _scenario;
        private OvrScenarioSettingsV6 _scenarioSettingsV6;
        private OvrSolidEffAppV6 _solidEffAppV6;
        private OvrSolubleFertV6 _solubleFertV6;
        private OvrStockReconV6 _stockReconV6;
        private OvrSupStoredV6 _supStoredV6;
        private OvrSuppCalcItemV6 _suppCalcItemV6;
        private OvrSupplemenentMonthV6 _supplementMonthV6;
        private OvrWinterPadV6 _winterPadV6;
        private OvrYearItemV6 _yearItemV6;
        private Parsers.DfmParser _dfmParser;
        private int _currentLevel;
        private string _inputData;
        private string _logFile;
        private string _messages;
        private bool newClass;
        #endregion

        #region Constructors
        #region Public Constructors
        public OvrConversion(string _fileName, string inputData, string messages) {
            this._inputData = inputData;

            // The parser is created and NewItemHandler subscribed before anything else, so every
            // item the parser raises reaches this instance.
            _dfmParser = new Parsers.DfmParser(inputData);
            _dfmParser.NewItem += NewItemHandler;

            this._fileName = _fileName;
            this._messages = messages;

            // A bare file name has an empty directory part, so in that case the log is written to
            // the current working directory.
            this._logFile = Path.Combine(Path.GetDirectoryName(this._fileName), "conversion.log");

            // An earlier log is deleted so that each conversion starts a fresh one.
            if (File.Exists(_logFile)) {
                File.Delete(_logFile);
            }

            LogMessageToFile(string.Format("Converting file: {0}", this._fileName));
        }
        #endregion
        #endregion

        #region Methods
        #region Public Methods
        /// <summary>
        /// The extension test is an exact, case-sensitive match, so "farm.xml" returns the input
        /// untouched while "FARM.XML" goes down the import path. A null or empty extension throws
        /// InvalidDataException. ImportPreOverseer55 runs first and may fill errorMessage;
        /// ImportOverseer55 produces the result only when it returns true, and otherwise the result
        /// is an empty string.
        /// </summary>
        public string ConvertData(ref string errorMessage) {
            var extension = Path.GetExtension(this._fileName);

            if (string.IsNullOrEmpty(extension)) {
                throw new InvalidDataException("The filename [" + this._fileName + "] has an invalid or unknown extension.");
            }

            if (extension.Equals(".xml")) {
                return this._inputData;
            }

            if (this.ImportPreOverseer55(ref errorMessage)) {
                return this.ImportOverseer55();
            }

            return string.Empty;
        }

        /// <summary>
        /// Copies the dairy effluent settings from the legacy farm record onto the scenario's
        /// effluent system. Coded values go through GetEnum, while the separation flag, pond
        /// frequency and storage time are copied as they are. Separated solids and pond sludge both
        /// map to the same disposal-method enum. _management and its FarmDairyEffluentSystem must
        /// be non-null.
        /// </summary>
        public void LoadFDE() {
            this._management.FarmDairyEffluentSystem.EffluentDisposal = GetEnum<EffluentDisposalEnum>(_farmV6.FDEeffmethod);
            this._management.FarmDairyEffluentSystem.SolidSeparation = this._farmV6.FDESolidSeparation;
            this._management.FarmDairyEffluentSystem.SeparatedSolidsDisposal = GetEnum<SeparatedSolidsDisposalMethodEnum>(_farmV6.FDEsoliddisposal);
            this._management.FarmDairyEffluentSystem.PondsSolidsDisposal = GetEnum<SeparatedSolidsDisposalMethodEnum>(_farmV6.FDEpondsludge);
            this._management.FarmDairyEffluentSystem.PondFrequency = this._farmV6.FDEPondFrequency;
            this._management.FarmDairyEffluentSystem.LiquidEffluentDisposal = GetEnum<LiquidEffluentDisposalMethodEnum>(_farmV6.FDELiquidDisposal);
            this._management.FarmDairyEffluentSystem.EffluentStorageMethod = GetEnum<EffluentStorageMethodEnum>(_farmV6.FDESepSolidStorage);
            this._management.FarmDairyEffluentSystem.TimeInStorage = this._farmV6.FDESepSolidStorageTime;
        }

        /// <summary>
        /// Joins continuation lines. A line is appended to the line above it when that line,
        /// ignoring trailing whitespace, ends with "=" or "+". The loop runs from the last line to
        /// the first, so a chain of continuations folds upward: each joined result is written back
        /// into the line above, which becomes the current line on the next pass and can join upward
        /// again. Lines that were merged away are flagged Skip and left out of the output.
        /// </summary>
        public static string PreProcessData(string aValue) {
            string originalValue = string.Empty;
            
            using (StringReader treader = new StringReader(aValue)) {
                List<ProcessedFileContent> linesInFile = new List<ProcessedFileContent>();
                string line = null;

                while (null != (line = treader.ReadLine())) {
                    linesInFile.Add(new ProcessedFileContent(line));
                }

                string current = string.Empty;
                string previous = string.Empty;
                // pchars strips a closing quote, the plus and spaces from the end of the upper
                // line; nchars strips spaces and the opening quote from the start of the lower
                // line.
                char[] pchars = { '\'', '+', ' ' };
                char[] nchars = { '\'', ' ' };
                int last = linesInFile.Count - 1;
                ProcessedFileContent prevLine = null;
                ProcessedFileContent curLine = null;

                for (int i = last; i >= 0; i--) {
                    
                    curLine = linesInFile[i];
                    current = curLine.Line.Trim();

                    // The first line has no line above it, so an empty placeholder stands in. The
                    // placeholder ends with neither "=" nor "+", so nothing merges into it.
                    if (i > 0) {
                        prevLine = linesInFile[i - 1];
                    } else {
                        prevLine = new ProcessedFileContent(string.Empty);
                    }

                    previous = prevLine.Line.TrimEnd();

                    // A plus-ended line takes the trimming path whether or not it also contains
                    // "=", so the two plus branches below act the same. A line ending in "=" joins
                    // with no quote trimming, so "Items =" followed by "( 'a' )" becomes "Items =(
                    // 'a' )".
                    bool prevEndsWithEquals = previous.EndsWith("=");
                    bool prevEndsWithPlus = previous.EndsWith("+");
                    bool prevContainsEquals = previous.Contains("=") && prevEndsWithPlus;

                    // Example: "Caption = 'abc' +" over "  'def'" trims to "Caption = 'abc" and
                    // "def'", which join as "Caption = 'abcdef'". The upper line keeps its leading
                    // indentation because only its end is trimmed.
                    if (prevContainsEquals || prevEndsWithEquals) {
                        if (prevContainsEquals) {
                            // trim off the end subsequent characters if there are any before
                            previous = previous.TrimEnd(pchars);

                            // trim off the start the beginning as well
                            current = current.TrimStart(nchars);
                        }

                        // Writing into prevLine means that when the loop reaches that line it
                        // already holds the joined text.
                        previous = previous + current;

                        // set the previous line
                        prevLine.Line = previous;

                        // Set the skip flag for the current line since the value has been assigned to the previous line
                        curLine.Skip = true;
                    } else if (prevEndsWithPlus) {
                        // trim off the end subsequent characters if there are any before
                        previous = previous.TrimEnd(pchars);

                        // trim off the start the beginning as well
                        current = current.TrimStart(nchars);
                        previous = previous + current;

                        // set the previous line
                        prevLine.Line = previous;

                        // Set the skip flag for the current line since the value has been assigned to the previous line
                        curLine.Skip = true;
                    }
                }

                StringWriter swriter = new StringWriter();

                // Lines that were never merged keep their original, untrimmed text. WriteLine
                // gives the result a trailing newline whenever any line remains, and empty input
                // yields an empty string.
                foreach (var line2 in linesInFile.Where(p => !p.Skip)) {
                    swriter.WriteLine(line2.Line);
                }

                originalValue = swriter.ToString();
            }

            return originalValue;
        }
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// A grazing record is added only when an enterprise of that animal system exists;
        /// otherwise the list is left as it was, and nothing reports the miss.
        /// </summary>
        private void AddAnimalGrazing(AnimalSystemsEnum typeOfAnimal, List<AnimalsOnBlockMonthType> grazingOn, MonthEnum monthGrazing) {
            int entId = 0;

            if (this.FindEnterprise(typeOfAnimal, out entId)) {
                grazingOn.Add(new AnimalsOnBlockMonthType { EnterpriseID = entId, Month = monthGrazing });
            }
        }

        /// <summary>
        /// Only positive percentages with a matching enterprise are recorded, stored as doubles.
        /// Zero or negative values and missing enterprises add nothing.
        /// </summary>
        private void AddCropGrazing(int number, AnimalSystemsEnum anSystem, System.Collections.Generic.List<CropGrazedByEnterpriseType> aList) {
            int entId = 0;

            double dnumber = Convert.ToDouble(number);

            if (number > 0) {
                if (this.FindEnterprise(anSystem, out entId))
                    aList.Add(new CropGrazedByEnterpriseType { EnterpriseID = entId, GrazedPercentage = dnumber });
            }
        }

        /// <summary>
        /// Ordinal, case-insensitive substring test; a null s throws NullReferenceException.
        /// </summary>
        private static bool ContainsIgnoreCase(string s, string searchingFor) {
            return s.IndexOf(searchingFor, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// Dry matter and any unlisted code become Userdefined, maize silage becomes Silage, energy
        /// becomes Processbyproducts, and the five mineral codes become Nutritional. Casting an int
        /// to the enum never throws, so out-of-range codes reach the default.
        /// </summary>
        private SupplementCategoryEnum ConvertImportedSupplementCateory(int category) {
            switch ((OvrOldFertilisersV6.OvrOldMajorNutrientType)category) {
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Dry_Matter: return SupplementCategoryEnum.Userdefined;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Maize_Silage: return SupplementCategoryEnum.Silage;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Energy: return SupplementCategoryEnum.Processbyproducts;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Potassium: return SupplementCategoryEnum.Nutritional;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Sodium: return SupplementCategoryEnum.Nutritional;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Sulphur: return SupplementCategoryEnum.Nutritional;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Magnesium: return SupplementCategoryEnum.Nutritional;
                case OvrOldFertilisersV6.OvrOldMajorNutrientType.Calcium: return SupplementCategoryEnum.Nutritional;
                default: return SupplementCategoryEnum.Userdefined;
            }
        }

        /// <summary>
        /// Code 1 and any code outside 1 to 4 give Other; for example, both 0 and 7 map to Other.
        /// </summary>
        private SupplementGeneralTypeEnum ConvertSupplementGeneralType(int generalType) {
            switch (generalType) {
                case 1: return SupplementGeneralTypeEnum.Other;
                case 2: return SupplementGeneralTypeEnum.HaySilage;
                case 3: return SupplementGeneralTypeEnum.Maizecerealsilage;
                case 4: return SupplementGeneralTypeEnum.Baleage;
                default: return SupplementGeneralTypeEnum.Other;
            }
        }

        /// <summary>
        /// For removed supplements only the magnesium and potassium items count as Nutritional, and
        /// unlisted indexes become Userdefined.
        /// </summary>
        private SupplementCategoryEnum ConvertRemovedSupplementCateory(int category) {
            switch ((OvrOldOutputsSuppRemovedV6.OvrOldItemIndex)category) {
                case OvrOldOutputsSuppRemovedV6.OvrOldItemIndex.DryMatterItem: return SupplementCategoryEnum.Userdefined;
                case OvrOldOutputsSuppRemovedV6.OvrOldItemIndex.EnergyItem: return SupplementCategoryEnum.Processbyproducts;
                case OvrOldOutputsSuppRemovedV6.OvrOldItemIndex.MaizeItem: return SupplementCategoryEnum.Silage;
                case OvrOldOutputsSuppRemovedV6.OvrOldItemIndex.Magnesiumitem: return SupplementCategoryEnum.Nutritional;
                case OvrOldOutputsSuppRemovedV6.OvrOldItemIndex.Potassiumitem: return SupplementCategoryEnum.Nutritional;
                default: return SupplementCategoryEnum.Userdefined;
            }
        }

        /// <summary>
        /// For stored supplements only the magnesium entry becomes Nutritional, and unlisted
        /// indexes fall back to Userdefined.
        /// </summary>
        private SupplementCategoryEnum ConvertSupplementFromStorage(int index) {
            switch ((OvrOldSupplementStorageV6.OvrOldSuppStorageItemEnum)index) {
                case OvrOldSupplementStorageV6.OvrOldSuppStorageItemEnum.Dry_matter: return SupplementCategoryEnum.Userdefined;
                case OvrOldSupplementStorageV6.OvrOldSuppStorageItemEnum.Energy: return SupplementCategoryEnum.Processbyproducts;
                case OvrOldSupplementStorageV6.OvrOldSuppStorageItemEnum.Maize_Silage: return SupplementCategoryEnum.Silage;
                case OvrOldSupplementStorageV6.OvrOldSuppStorageItemEnum.Magnesium: return SupplementCategoryEnum.Nutritional;
                default: return SupplementCategoryEnum.Userdefined;
            }
        }

        /// <summary>
        /// The mob is added to the enterprise before it is filled in, so it is already in the list
        /// if a later step throws.
        /// </summary>
        private StockClassType CreateDairyMob(DairyEnterpriseType dairyEnterprise, int anClass, int column, ref int calvingTimesMobIndex) {
            var newDairyMob = new DairyMonthlyStockClassType();

            dairyEnterprise.ListOfMonthlyStockRecs.Add(newDairyMob);

            var breed = DairyBreedEnum.Friesian;
            // Row 1 of the column holds a breed code. A code of zero or less keeps Friesian;
            // otherwise the code is shifted down by one before GetEnum, so code 1 is passed as 0.
            int anDairyClass = this._farmV6.StockRecon.GetDairyNumbers(1, column);

            if (anDairyClass > 0) {
                breed = this.GetEnum<DairyBreedEnum>(anDairyClass - 1);
            }

            // Attributes are read from the column first and then handed, with class and breed, to
            // GetDairyValuesFromAnClass.
            var args = this.LoadDairyStockClassAttributes(newDairyMob, this._farmV6.StockRecon, column);

            // update numerous values with user defined data
            this.GetDairyValuesFromAnClass(newDairyMob, anClass, breed, args);

            // Only pregnant mobs use up a calving slot. The caller owns the counter and it is
            // post-incremented, so across calls the first pregnant mob gets slot 0, the second
            // slot 1, and every later one the third set from GetCalvingTime.
            if (newDairyMob.ReproStatus == ReproStatusEnum.Pregnant) {
                newDairyMob.CalvingTimes = GetCalvingTime(calvingTimesMobIndex++);
            }

            return newDairyMob;
        }

        /// <summary>
        /// Follows the same steps as CreateDairyMob for a replacement enterprise, without calving
        /// times; a breed code of zero or less again keeps Friesian.
        /// </summary>
        private StockClassType CreateDairyReplacementMob(DairyReplacementEnterpriseType enterprise, int anClass, int column) {
            var newDairyReplacementMob = new DairyReplacementMonthlyStockClassType();

            enterprise.ListOfMonthlyStockRecs.Add(newDairyReplacementMob);

            var breed = DairyBreedEnum.Friesian;
            int anDairyClass = this._farmV6.StockRecon.GetDairyNumbers(1, column);

            if (anDairyClass > 0) {
                breed = this.GetEnum<DairyBreedEnum>(anDairyClass - 1);
            }

            var args = this.LoadDairyStockClassAttributes(newDairyReplacementMob, this._farmV6.StockRecon, column);

            // update numerous values with user defined data
            this.GetDairyReplacementValuesFromAnClass(newDairyReplacementMob, anClass, breed, args);

            return newDairyReplacementMob;
        }

        /// <summary>
        /// Creates an in-shed feeding structure and a stock management rule that links it to the
        /// enterprise for the animal system. It then adds one month record for each month with a
        /// positive percentage.
        /// </summary>
        private void CreateInShedFeedingForEnteprise(string ovrFeedingMonths, AnimalSystemsEnum animalType) {
            int entId = 0;
            // The returned flag is ignored; an id of 0 is taken to mean no enterprise, and in that
            // case neither a structure nor a rule is created.
            this.FindEnterprise(animalType, out entId);

            if (entId == 0) {
                return;
            }

            var structuresAndManagementRules = new InShedFeedingRuleType {
                EnterpriseID = entId
            };

            var newInShedWaste = new InShedFeedingSystemType();

            this._resources.ListOfStructures.Add(newInShedWaste);
            // The rule refers to the structure by the ID read from the new instance after it has
            // been added to ListOfStructures.
            structuresAndManagementRules.StructureID = newInShedWaste.ID;
            // The rule is registered even if no month turns out positive, which leaves it with an
            // empty month list.
            this._management.ListOfStockManagementRules.Add(structuresAndManagementRules);

            // Getpadmonvec fills a 2 by 12 matrix from the month text, but only row 0 is read.
            // Column 0 is passed to GetEnum as month 1, so a percentage in column 5 becomes month
            // 6.
            double[,] months = new double[2, 12];
            this._farmV6.Getpadmonvec(ovrFeedingMonths, ref months);

            for (int animal = 0; animal < 1; animal++) {
                for (int month = 0; month < 12; month++) {
                    if (months[animal, month] > 0) {
                        var newMonthSFE = new InShedFeedingMonthType();

                        structuresAndManagementRules.ListOfInShedFeedingMonths.Add(newMonthSFE);
                        newMonthSFE.Month = GetEnum<MonthEnum>(month + 1);
                        newMonthSFE.PercentOfAnimals = months[animal, month];
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first enterprise, in list order, whose species fits the animal system,
        /// putting its ID in id. When nothing matches, or the system has no case below, id stays 0
        /// and the result is false. Dairyreplacements also requires a
        /// DairyReplacementEnterpriseType, whereas Dairy accepts any dairy-species enterprise,
        /// replacements included, so list order decides which one is returned.
        /// </summary>
        private bool FindEnterprise(AnimalSystemsEnum animalType, out int id) {
            bool found = false;
            id = 0;

            foreach (var ent in this._resources.ListOfEnterprises) {
                switch (animalType) {
                    case AnimalSystemsEnum.Dairyreplacements:
                        if (ent.Species == SpeciesEnum.Dairy && ent is DairyReplacementEnterpriseType) {
                            id = ent.ID;

                            found = true;

                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.Dairy:
                        if (ent.Species == SpeciesEnum.Dairy) {
                            id = ent.ID;

                            found = true;

                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.Sheep:
                        if (ent.Species == SpeciesEnum.Sheep) {
                            id = ent.ID;

                            found = true;

                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.Beef:
                        if (ent.Species == SpeciesEnum.Beef) {
                            id = ent.ID;

                            found = true;

                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.Deer:
                        if (ent.Species == SpeciesEnum.Deer) {
                            id = ent.ID;

                            found = true;

                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.DairyGoats:
                        if (ent.Species == SpeciesEnum.DairyGoat) {
                            id = ent.ID;

                            found = true;
                            return found;
                        }

                        break;

                    case AnimalSystemsEnum.Othernondairy:
                        if (ent.Species == SpeciesEnum.Other) {
                            id = ent.ID;

                            found = true;
                            return found;
                        }

                        break;
                }
            }

            return found;
        }

        /// <summary>
        /// Lime products match on Material alone and ignore the manufacturer. Other products must
        /// be FertiliserProductType with an equal manufacturer and product name. Comparisons are
        /// ordinal and case-sensitive, the first match wins, and id keeps its incoming value when
        /// nothing matches.
        /// </summary>
        private bool FindProduct(string manufacturer, string productName, bool isLime, ref int id) {
            bool found = false;

            foreach (var item in this._resources.ListOfNutrientProducts) {
                if (isLime) {
                    if (item is LimeType) {
                        var limeItem = (item as LimeType);

                        if (limeItem.Material == productName) {
                            id = limeItem.ID;
                            found = true;

                            break;
                        }
                    }

                    // In lime mode every item that is not a matching lime is skipped here, so
                    // fertiliser products are never considered.
                    continue;
                }

                if (item is FertiliserProductType) {
                    var fertilised = (item as FertiliserProductType);

                    if (fertilised.Manufacturer == manufacturer && fertilised.ProductName == productName) {
                        id = fertilised.ID;
                        found = true;

                        break;
                    }
                }
            }

            return found;
        }

        /// <summary>
        /// GetStructureId is consulted only when at least one structure of type T exists. id is
        /// then overwritten with whatever it returns, 0 included, but the result is true only for a
        /// positive ID. With no T structures, id is left as passed in.
        /// </summary>
        private bool FindStructure<T, TRule>(int animalType, ref int id)
            where T : StructureType
            where TRule : StructureStockManagementRuleType {
            int structureId = 0;

            if (this._resources.ListOfStructures.OfType<T>().Any()) {
                // Get the structure id for the waste type
                id = structureId = this.GetStructureId<TRule>(animalType);
            }

            return structureId > 0;
        }

        /// <summary>
        /// Both the category and an exact, case-sensitive name must match. The first match wins,
        /// and id is unchanged when nothing matches.
        /// </summary>
        private bool FindSupplement(SupplementCategoryEnum category, string supplementType, ref int id) {
            bool found = false;

            foreach (var item in this._resources.ListOfSupplements) {
                if (item.Category == category && item.Name == supplementType) {
                    id = item.ID;
                    found = true;
                    break;
                }
            }

            return found;
        }

        /// <summary>
        /// Right after import, each wetland and riparian record's BlockID holds a position in
        /// ListOfBlocks; these passes replace it with that block's real ID. For example, BlockID 2
        /// takes the ID of the third block. They must run once, after all blocks are in the list: a
        /// second run would treat IDs as positions, and a position outside the list throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void FixUpBlockReferences() {
            this.FixUpWetlandBlocks();
            this.FixUpRiparianBlocks();
        }

        /// <summary>
        /// Performs the same position-to-ID rewrite as FixUpWetlandBlocks, over each riparian
        /// strip's block list.
        /// </summary>
        private void FixUpRiparianBlocks() {
            foreach (var block in this._resources.ListOfBlocks) {
                if (block is RiparianBlockType) {
                    var ripBlock = block as RiparianBlockType;

                    foreach (var riparianRecord in ripBlock.RiparianStrip.ListOfBlocks) {
                        var blockIndex = riparianRecord.BlockID;
                        var indexedBlock = this._resources.ListOfBlocks[blockIndex];
                        riparianRecord.BlockID = indexedBlock.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the blocks a supplement is fed on to feedRule according to the allocation category;
        /// a category with no case below adds nothing.
        /// </summary>
        private void FixUpSupplementsOnBlockAllocation(FeedSupplementOnBlocksRuleType feedRule, SuppOutBlockCategoryEnum blockCategory, int sourceBlockID, List<bool> blocksApplied) {
            int blockIndex = 0;

            foreach (var block in this._resources.ListOfBlocks) {
                switch (blockCategory) {
                    case SuppOutBlockCategoryEnum.EvenlyApplied:

                        if (block is PastoralBlockType) {
                            feedRule.FedOnBlock.Add(new FeedSupplementOnBlocksRuleTypeFedOnBlock {
                                                                                                       BlockID = block.ID
                                                                                                   });
                        }

                        break;

                    // blocksApplied is indexed by position over all blocks, pastoral or not, and
                    // the position advances only in this case, so it needs at least as many flags
                    // as there are blocks. Example: pastoral A, crop B and pastoral C with flags
                    // false, true, true add B and C, while EvenlyApplied would add A and C.
                    case SuppOutBlockCategoryEnum.SpecificBlocks:
                        // Only apply it to this block if the applied flag has been set.

                        if (blocksApplied[blockIndex++]) {
                            feedRule.FedOnBlock.Add(new FeedSupplementOnBlocksRuleTypeFedOnBlock {
                                                                                                       BlockID = block.ID
                                                                                                   });
                        }

                        break;

                    case SuppOutBlockCategoryEnum.AllPastoralBlocksButThisBlock:

                        // This continue moves the foreach on to the next block, so the source
                        // block is skipped.
                        if (sourceBlockID == block.ID) {
                            continue;
                        }

                        if (block is PastoralBlockType) {
                            feedRule.FedOnBlock.Add(new FeedSupplementOnBlocksRuleTypeFedOnBlock {
                                                                                                       BlockID = block.ID
                                                                                                   });
                        }

                        break;

                    case SuppOutBlockCategoryEnum.ThisBlockOnly:

                        // Nothing is added when the source block is not pastoral.
                        if (sourceBlockID == block.ID && block is PastoralBlockType) {
                            feedRule.FedOnBlock.Add(new FeedSupplementOnBlocksRuleTypeFedOnBlock {
                                                                                                       BlockID = block.ID
                                                                                                   });
                        }

                        break;
                }
            }
        }

        private void FixUpWetlandBlocks() {
            foreach (var block in this._resources.ListOfBlocks) {
                if (block is WetlandsBlockType) {
                    var wetBlock = block as WetlandsBlockType;

                    foreach (var wetlandRecord in wetBlock.Wetland.ListOfBlocks) {
                        var blockIndex = wetlandRecord.BlockID;
                        var indexedBlock = this._resources.ListOfBlocks[blockIndex];
                        wetlandRecord.BlockID = indexedBlock.ID;
                    }
                }
            }
        }

        /// <summary>
        /// Converts the class code with Utils.GetEnum and lets the mob update itself from class,
        /// breed and attributes.
        /// </summary>
        private void GetBeefValuesFromAnClass(BeefMonthlyStockClassType item, int anClass, BeefBreedEnum breed, EnterpriseMobArgs args) {
            var anclassEnum = Utils.GetEnum<BeefStockClassEnum>(anClass);

            item.UpdateMob(anclassEnum, breed, args);
        }

        /// <summary>
        /// Slot 0 returns the first calving set and slot 1 the second; any other value, including a
        /// negative one, returns the third. Dry day, dry month and herd percentage all come from
        /// the same set as the calving day and month.
        /// </summary>
        private CalvingTimesType GetCalvingTime(int mobIndex) {
            if (mobIndex == 0) {
                return new CalvingTimesType {
                                                MidCalvingDay = this._farmV6.Midcarvday,
                                                MidCalvingMonth = this.GetEnum<MonthEnum>(this._farmV6.Midcarvmonth),
                                                DryDay = this._farmV6.dryday,
                                                DryMonth = this.GetEnum<MonthEnum>(this._farmV6.drymonth),
                                                CalvingHerdPercentage = this._farmV6.CalvingHerdPercent
                                            };
            } else if (mobIndex == 1) {
                return new CalvingTimesType {
                                                MidCalvingDay = this._farmV6.Midcarvday2,
                                                MidCalvingMonth = this.GetEnum<MonthEnum>(this._farmV6.Midcarvmonth2),
                                                DryDay = this._farmV6.dryday2,
                                                DryMonth = this.GetEnum<MonthEnum>(this._farmV6.drymonth2),
                                                CalvingHerdPercentage = this._farmV6.CalvingHerdPercent2
                                            };
            }
            return new CalvingTimesType {
                                            MidCalvingDay = this._farmV6.Midcarvday3,
                                            MidCalvingMonth = this.GetEnum<MonthEnum>(this._farmV6.Midcarvmonth3),
                                            DryDay = this._farmV6.dryday3,
                                            DryMonth = this.GetEnum<MonthEnum>(this._farmV6.drymonth3),
                                            CalvingHerdPercentage = this._farmV6.CalvingHerdPercent3
                                        };
        }

        /// <summary>
        /// Dairy goat counterpart of the beef version, converting the class code through this
        /// class's GetEnum.
        /// </summary>
        private void GetDairyGoatValuesFromAnClass(DairyGoatMonthlyStockClassType item, int anClass, DairyGoatBreedEnum breed, EnterpriseMobArgs args) {
            var anclassEnum = this.GetEnum<DairyGoatStockClassEnum>(anClass);

            item.UpdateMob(anclassEnum, breed, args);
        }

        /// <summary>
        /// Replacement counterpart used by CreateDairyReplacementMob, with the class code converted
        /// through GetEnum before UpdateMob.
        /// </summary>
        private void GetDairyReplacementValuesFromAnClass(DairyReplacementMonthlyStockClassType item, int anClass, DairyBreedEnum breed, EnterpriseMobArgs args) {
            var anclassEnum = this.GetEnum<DairyReplacementStockClassEnum>(anClass);

            item.UpdateMob(anclassEnum, breed, args);
        }

        #endregion
        #endregion
    }
}
