/*
 * Converts a parsed farm file into a TalbeVio engine request and fills that request's
 * animal-health products. ImportPreOverseer55 turns the raw input into text, then builds the
 * _dfmParser that ImportOverseer55 reads. ImportOverseer55 then builds the request, scenario,
 * resources and management from the shared _farmV6 data and serialises the result. Most values
 * come across as numeric codes, and the GetEnum overloads turn them into schema enums, throwing
 * ArgumentException on any code the enum does not define. The animal-health loaders add one
 * product per non-empty group of source fields, tagged with the ID of the matching livestock
 * enterprise.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Schema;

using TalbeVio.Schema;
using TalbeVio.Schema.IO;

namespace TalbeVio
{
    partial class OvrConversion
    {
        /// <summary>
        /// Turns the numeric animal class into a dairy stock class, then passes it with the breed
        /// and mob attributes to the item's UpdateMob. An undefined class code throws before the
        /// item is touched.
        /// </summary>
        void GetDairyValuesFromAnClass(
            DairyMonthlyStockClassType item, int anClass, DairyBreedEnum breed, EnterpriseMobArgs args
            )
        {
            var clasz = GetEnum<DairyStockClassEnum>(anClass);
            item.UpdateMob(clasz, breed, args);
        }

        /// <summary>
        /// Deer version of the dairy class mapping: an undefined class code throws
        /// ArgumentException and the item is left unchanged.
        /// </summary>
        void GetDeerValuesFromAnClass(
            DeerMonthlyStockClassType item, int anClass, DeerBreedEnum breed, EnterpriseMobArgs args
            )
        {
            var clasz = GetEnum<DeerStockClassEnum>(anClass);
            item.UpdateMob(clasz, breed, args);
        }

        /// <summary>
        /// Maps an integer code to the enum member with that value. Enum.IsDefined matches only
        /// declared values, so a code that is valid as an integer but has no member still throws
        /// ArgumentException.
        /// </summary>
        T GetEnum<T>(int number)
        {
            T result;
            if (Enum.IsDefined(typeof(T), number))
            {
                result = (T)Enum.ToObject(typeof(T), number);
            }
            else
            {
                throw new ArgumentException(typeof(T).ToString() + " does not contain a value member = " + number);
            }

            return result;
        }

        /// <summary>
        /// Same as the single-argument overload, but first raises any code below minInclusive to
        /// that floor. For example, number -1 with minInclusive 1 is looked up as 1. Codes above
        /// the floor are not clamped and must still be defined.
        /// </summary>
        T GetEnum<T>(int number, int minInclusive)
        {
            if (number < minInclusive)
            {
                number = minInclusive;
            }

            T result;
            if (Enum.IsDefined(typeof(T), number))
            {
                result = (T)Enum.ToObject(typeof(T), number);
            }
            else
            {
                throw new ArgumentException(typeof(T).ToString() + " does not contain a value member = " + number);
            }
            return result;
        }

        /// <summary>
        /// Looks the enum member up by name rather than by value. Enum.IsDefined does an exact,
        /// case-sensitive name match, so a differently cased name throws.
        /// </summary>
        T GetEnum<T>(string name)
        {
            T result;
            if (Enum.IsDefined(typeof(T), name))
            {
                result = (T)Enum.Parse(typeof(T), name);
            }
            else
            {
                throw new ArgumentException(typeof(T).ToString() + "does not contain a value member = " + name);
            }
            return result;
        }

        /// <summary>
        /// getNumbers is called as (row, column), and rows 15 to 22 of the given column each give
        /// one mob attribute. Source and Fate codes go through GetEnum, so an undefined code in row
        /// 20 or 21 throws before the sex row is read.
        /// </summary>
        EnterpriseMobArgs GetMobAttributes(StockClassType stockClass, int column, Func<int, int, int> getNumbers)
        {
            var result = new EnterpriseMobArgs
            {
                MaxWeight = getNumbers(15, column),
                StartWeight = getNumbers(16, column),
                EndWeight = getNumbers(17, column),
                CarcassWeight = getNumbers(18, column),
                StartAge = getNumbers(19, column),
                Source = GetEnum<EnterpriseMobSourceEnum>(getNumbers(20, column)),
                Fate = GetEnum<EnterpriseMobFateEnum>(getNumbers(21, column)),

            };
            var sex = getNumbers(22, column);
            // Sex codes: 1 is male, 2 is female, and anything above 2 is mixed sex. Values of 0 or
            // below leave Sex at its default.
            if (sex > 2)
            {
                result.Sex = SexEnum.MixedSex;
            }
            else
            {
                if (sex == 1)
                {
                    result.Sex = SexEnum.Male;
                }
                else if (sex == 2)
                {
                    result.Sex = SexEnum.Female;
                }
                // Mated is set only on this branch, so it is true for code 1 and false for code 2
                // or for codes of 0 and below. A mixed-sex code leaves Mated at its default.
                result.Mated = sex == 1;
            }

            return result;
        }
        /// <summary>
        /// Sheep version of the class mapping: the class code must be a defined SheepStockClassEnum
        /// value or ArgumentException is thrown.
        /// </summary>
        void GetSheepValuesFromAnClass(
            SheepMonthlyStockClassType item, int anClass, SheepBreedEnum breed, EnterpriseMobArgs args
            )
        {
            var clasz = GetEnum<SheepStockClassEnum>(anClass);
            item.UpdateMob(clasz, breed, args);
        }

        /// <summary>
        /// Returns the StructureID of the stock management rule of type T whose EnterpriseID
        /// matches the enterprise found for this animal system. It returns 0 when no such rule
        /// exists.
        /// </summary>
        int GetStructureId<T>(int animalSystem) where T:StructureStockManagementRuleType
        {
            var animalSys = Utils.GetEnum<AnimalSystemsEnum>(animalSystem);
            int enterpriseId=0;

            // FindEnterprise writes the enterprise ID through its out parameter, and the lookups
            // below filter on that value.
            FindEnterprise(animalSys, out enterpriseId);

            
            // Only codes 1 to 7 replace this instance. For any other code the new instance stays
            // in rule, so its own StructureID is returned instead of 0.
            var rule = new StructureStockManagementRuleType();
            switch (animalSystem)
            {
                case 1:
                    // SingleOrDefault gives null when no rule of type T has this enterprise ID,
                    // and it throws InvalidOperationException when more than one does.
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
                case 2:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
                case 3:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
                case 4:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
                case 5:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
                case 6:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) =>
                              p.EnterpriseID == enterpriseId);
                    break;
                case 7:
                    rule = _scenario.Management.ListOfStockManagementRules.OfType<T>().SingleOrDefault((p) => 
                              p.EnterpriseID == enterpriseId);
                    break;
            }
            if (rule != null)
            {
                return rule.StructureID;
            }
            return 0;
        }

        string GetTempPath()
        {
            // Appends a backslash only when the value lacks one. For example, a TEMP value ending
            // in "Temp" becomes "Temp\", and one already ending in a backslash is returned
            // unchanged.
            string path = Environment.GetEnvironmentVariable("TEMP");
            if (!path.EndsWith(@"\"))
                path += @"\";
            return path;
        }

        /// <summary>
        /// Builds a grid with one row for each block number from 0 up to _blockNumbers, hence the
        /// +1, and one column per wetland. The grid is filled from the split string in row-major
        /// order.
        /// </summary>
        int[,] GetWetBlockRatio(string aValue)
        {
            var aList = Utils.SpecialSplit30(aValue);

            // This array is returned as it stands, so when the item count does not match, every
            // cell stays 0.
            var availableBlocks = new int[_blockNumbers+1, n_wetlands];
            if ((aList != null) && aList.Count == (_blockNumbers+1)*n_wetlands)
                {
                    for (var aBlock = 0; aBlock < _blockNumbers+1; aBlock++)
                    {
                        for (var aWetland = 0; aWetland < n_wetlands; aWetland++)
                        {
                            // Flattened index in row-major order. With 3 wetlands, block 2 and
                            // wetland 1 read item 2*3+1 = 7.
                            var i = aBlock * n_wetlands + aWetland;
                            var availableBlock = 0;
                            // int.TryParse sets availableBlock to 0 when an item is not an
                            // integer, so bad entries become 0 rather than failing the whole grid.
                            int.TryParse(aList[i], out availableBlock);
                            availableBlocks[aBlock, aWetland] = availableBlock;
                        }
                    }
                }
            return availableBlocks;
        }

        bool HasDairy(DairyEnterpriseType dairy)
        {
            // True if either the stock reconciliation counts dairy animals or the enterprise has a
            // positive peak cow number.
            return _farmV6.StockRecon.Count_Dairy > 0 || dairy.PeakCowNumbers.Amount > 0;
        }

        bool HasDairyReplacements(DairyEnterpriseType dairy)
        {
            // True when replacements are counted, or when the replacement fate code is anything
            // other than 1.
            return _farmV6.StockRecon.Count_Dairyrepl > 0 || (_farmV6.DairyReplaceFate != 1);
        }

        /// <summary>
        /// The order of calls matters. The parser must read and write its nodes before any Load
        /// method reads _farmV6, and _scenario must exist before it is added to the request and
        /// filled.
        /// </summary>
        string ImportOverseer55()
        {
            LoadRecognisedClasses();
            _dfmParser.ReadData();
            _dfmParser.DoWriteNodes();

            _engineReq = new TalbeVio.Schema.TalbeVioRequest();

            _engineReq.EngineVersion = "6.0";
            _engineReq.RequestTime = DateTime.Now;

            // _analysis points at the request's own Analysis, so the advisor and other values set
            // through it later end up in the serialised request.
            _analysis = _engineReq.Analysis;
            _scenario = new TalbeVio.Schema.OverseerAnalysisTypeScenario();
            _scenario.AssessmentPeriod = _farmV6.AssessmentYear;

            LoadSignature();

            _engineReq.Analysis.ListOfScenarios.Add(_scenario);
            
            LoadResources();
            LoadManagement();
            LoadBlockSupplements();

            // Runs after all the Load calls above, so it works on the fully populated scenario.
            FixUpBlockReferences();

            LoadReportingOptions();

            // Serialises the whole request, including the scenario added above, and returns its
            // text form.
            return OverseerSchemaIO.Serialise(_engineReq).ToString();
        }

        /// <summary>
        /// Runs ConvertString on the raw input, with the file extension passed along. On success it
        /// replaces _inputData with the preprocessed output and creates the _dfmParser that
        /// ImportOverseer55 reads from.
        /// </summary>
        bool ImportPreOverseer55(ref string errorMessage)
        {
            var outputStringBufferSize = 0;
            var errorMsgBufferSize = 0;
            string outputData = null;
            string conversionErrorMessage = null;
            var result = false;
            string fileExt = Path.GetExtension(_fileName);


           // ConvertString reports the output and error lengths through its ref size arguments,
           // and those sizes decide the buffers used in the final call.
           result =  ConvertString(_inputData, fileExt, ref outputData, ref outputStringBufferSize,
                                                    ref conversionErrorMessage, ref errorMsgBufferSize);

           result = ConvertString(_inputData, fileExt, ref outputData, ref outputStringBufferSize,
                                                   ref conversionErrorMessage, ref errorMsgBufferSize);

           // Both buffers are pre-filled with '\0' to the reported sizes before the final call,
           // whose result alone decides success.
           outputData = new string('\0', outputStringBufferSize);
           conversionErrorMessage = new string('\0', errorMsgBufferSize);
           result = ConvertString(_inputData, fileExt, ref outputData, ref outputStringBufferSize, 
                                                    ref conversionErrorMessage, ref errorMsgBufferSize);
            if (result)
            {
                _inputData = PreProcessData(outputData);
                _dfmParser = new Parsers.DfmParser(_inputData);
                // NewItemHandler is attached here, so it receives the NewItem events raised while
                // this parser reads.
                _dfmParser.NewItem += NewItemHandler;
            }
            else
                errorMessage = conversionErrorMessage;

            return result;
        }

        /// <summary>
        /// A null list gives false. Otherwise the values are summed and the list counts as having
        /// values only when that sum is not zero by Utils.IsZero. Entries that cancel out, such as
        /// 2 and -2, give the same result as all zeros, and an empty list also sums to 0.0.
        /// </summary>
        bool ListHasValues(List<double> aList)
        {
            var result = aList != null;
            if (result)
            {
                result = false;
                var total = 0.0;
                foreach(var t in aList)
                {
                    var i = (double)(t);
                    total += i;
                }
                result = !Utils.IsZero(total);
               

            }
            return result;
        }

        /// <summary>
        /// Copies the block's advanced soil values onto the pastoral block's existing AdvSoil
        /// object. The organic matter status and carbon measurement codes must be defined enum
        /// values, or GetEnum throws part-way through the copy.
        /// </summary>
        void LoadAdvSoil(OvrBlockV6 block55, PastoralBlockType pastoralBlock)
        {
            var adv = pastoralBlock.AdvSoil;
            adv.OMStatus = GetEnum<OMStatusEnum>(block55.OMstatus);
            adv.ROCOfC = (double)block55.OMChange;
            adv.InitialCContent = block55.OMchange1;
            adv.FinalCContent = block55.OMchange2;
            adv.NumYearsChange = block55.OMchangeyears;
            adv.CMeasurementMethod = GetEnum<CMeasurementMethodEnum>(block55.Ctype);
            adv.BulkDensity = block55.BD;
            adv.StrucInteg = block55.structinteg;
            adv.CarbonPercent = block55.carbon;
            adv.ClayPercent = block55.clay;
            adv.QTpH = block55.pH;
            adv.WiltingPoint = block55.SMwp;
            adv.FieldCapacity = block55.SMfc;
            adv.Saturation = block55.SMmax;
            adv.SubSoilPercent = block55.Subclay;
        }

        /// <summary>
        /// Replaces any existing advisor. Company1 becomes Company, and Company2 becomes
        /// AlternativeCompany only when Company1 is also present.
        /// </summary>
        void LoadAdvisor()
        {
            _analysis.Advisor = new AdvisorType();
            _analysis.Advisor.Person.FullName = _farmV6.Consultant;
            if (!string.IsNullOrEmpty(_farmV6.Company1))
            {
                _analysis.Advisor.Company = _farmV6.Company1;
                if (!string.IsNullOrEmpty(_farmV6.Company2))
                {
                    _analysis.Advisor.AlternativeCompany = _farmV6.Company2;
                }
            }
            else if (!string.IsNullOrEmpty(_farmV6.Company2))
            {
                // With no Company1, Company2 is appended to whatever Company holds after the
                // AdvisorType is constructed.
                _analysis.Advisor.Company += _farmV6.Company2;
            }
        }

        /// <summary>
        /// Each loader appends to the same ListOfAnimalHealthProducts, so this call order sets the
        /// order of products in the output: dairy, replacements, beef, deer, sheep, dairy goat,
        /// then other.
        /// </summary>
        void LoadAnimalHealth()
        {
            LoadDairyAnimalHealth();
            LoadDairyReplacementAnimalHealth();
            LoadBeefAnimalHealth();
            LoadDeerAnimalHealth();
            LoadSheepAnimalHealth();
            LoadDairyGoatAnimalHealth();
            LoadOtherAnimalHealth();
        }

        /// <summary>
        /// Adds up to four dairy products: one bulk application, two salt block types and one
        /// drench. Each is added only when its own source fields hold a positive value.
        /// </summary>
        void LoadDairyAnimalHealth()
        {
            // Stays -1 when no dairy enterprise exists, yet the products below are still added
            // with that ID. When there are several dairy enterprises, the first one is used.
            var dairyId = -1;
            var first = _resources.ListOfEnterprises.Where(p => p.Species == SpeciesEnum.Dairy);
            // Reuses the query result when it is already a list; otherwise it is materialised
            // once, so Any and First do not run the Where filter twice.
            var enumerable = first as IList<LivestockEnterpriseType> ?? first.ToList();
            if (enumerable.Any())
            {
                dairyId = enumerable.First().ID;
            }
            if (_farmV6.TotalMgOdairy > 0 ||
                    _farmV6.TotalMgCldairy > 0 ||
                    _farmV6.TotalMgSO4dairy > 0 ||
                    _farmV6.TotalSaltdairy > 0 ||
                    _farmV6.TotalLimeFlourdairy > 0 ||
                    _farmV6.TotalPdairy > 0)
            {
                var app = new BulkProductApplicationProductType();
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(app);
                app.EnterpriseID = dairyId;
                app.MgOxide_kgYr = _farmV6.TotalMgOdairy;
                app.MgSulphate_kgYr = _farmV6.TotalMgSO4dairy;
                app.MgChloride_kgYr = _farmV6.TotalMgCldairy;
                app.Salt_kgYr = _farmV6.TotalSaltdairy;
                app.LimeFlour_kgYr = _farmV6.TotalLimeFlourdairy;
                app.Phosphate_kgYr = _farmV6.TotalPdairy;
            }
            // A positive salt block type code enables the block and also picks its
            // SaltBlockTypeEnum value. The seven nutrient entries are added in the order N, P, K,
            // S, Ca, Mg, Na.
            if (_farmV6.saltblocktype_dairy1 > 0)
            {
                var saltD1 = new SaltBlockProductType();
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(saltD1);
                saltD1.EnterpriseID = dairyId;
                saltD1.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairy1);
                saltD1.NumberPerYear = _farmV6.saltblockrate_dairy1;
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairy1N });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairy1P });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairy1K });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairy1S });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairy1Ca });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairy1Mg });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairy1Na });
                saltD1.SaltWeight = _farmV6.salt_dairy1Wt;
            }
            if (_farmV6.saltblocktype_dairy2 > 0)
            {
                var saltD2 = new SaltBlockProductType();
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(saltD2);
                saltD2.EnterpriseID = dairyId;
                saltD2.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairy2);
                saltD2.NumberPerYear = _farmV6.saltblockrate_dairy2;
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairy2N });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairy2P });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairy2K });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairy2S });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairy2Ca });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairy2Mg });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairy2Na });
                saltD2.SaltWeight = _farmV6.salt_dairy2Wt;
            }

            // The test uses the Mg source code and the salt and lime flour rates, plus all three
            // dusting rates, but not the Mg rate. An Mg rate with no source code does not on its
            // own create a drench.
            if (_farmV6.Mgsourcedairy > 0 ||
                _farmV6.Naratedairy > 0 ||
                _farmV6.Caratedairy > 0 ||
                _farmV6.Mgdustratedairy > 0 ||
                _farmV6.Nadustratedairy > 0 ||
                _farmV6.Cadustratedairy > 0)
            {
                var drench = new DrenchProductType();
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(drench);
                drench.EnterpriseID = dairyId;
                // The Mg source code must be a defined MgSourceEnum value even when only the salt
                // or lime values triggered the drench; otherwise GetEnum throws.
                drench.MgMaterial = GetEnum<MgSourceEnum>(_farmV6.Mgsourcedairy);
                drench.MgRate_gCowDay = _farmV6.Mgratedairy;
                drench.MgNumberOfWeeksUsed = _farmV6.Mgweekdairy;
                drench.SaltRate_gCowDay = _farmV6.Naratedairy;
                drench.SaltNumberOfWeeksUsed = _farmV6.Naweekdairy;
                drench.LimeFlourRate_gCowDay = _farmV6.Caratedairy;
                drench.LimeFlourNumberOfWeeksUsed = _farmV6.Caweekdairy;
                drench.MgDusting_kghaYr = _farmV6.Mgdustratedairy;
                drench.SaltDusting_kghaYr = _farmV6.Nadustratedairy;
                drench.LimeFlourDusting_kghaYr = _farmV6.Cadustratedairy;
            }
        }

        /// <summary>
        /// Unlike the dairy loader, this returns without adding anything when there is no
        /// replacement enterprise, so no product carries a placeholder ID. Here the salt blocks are
        /// added before the bulk application.
        /// </summary>
        void LoadDairyReplacementAnimalHealth()
        {
            var first = _resources.ListOfEnterprises.OfType<DairyReplacementEnterpriseType>();
            // SingleOrDefault throws InvalidOperationException if more than one
            // DairyReplacementEnterpriseType is in the list.
            var dairyReplacement = first.SingleOrDefault() as LivestockEnterpriseType;
            if (dairyReplacement == null)
                return;

            // Same pattern as the dairy salt blocks: the positive type code is also the
            // SaltBlockTypeEnum value, and nutrients are added in the order N, P, K, S, Ca, Mg,
            // Na.
            if (_farmV6.saltblocktype_dairyrep1 > 0)
            {
                SaltBlockProductType saltD1 = new SaltBlockProductType
                {
                    EnterpriseID = dairyReplacement.ID
                };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(saltD1);
                saltD1.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairyrep1);
                saltD1.NumberPerYear = _farmV6.saltblockrate_dairyrep1;
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairyrep1N });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairyrep1P });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairyrep1K });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairyrep1S });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairyrep1Ca });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairyrep1Mg });
                saltD1.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairyrep1Na });
                saltD1.SaltWeight = _farmV6.salt_dairyrep1Wt;
            }
            if (_farmV6.saltblocktype_dairyrep2 > 0)
            {
                SaltBlockProductType saltD2 = new SaltBlockProductType
                {
                    EnterpriseID = dairyReplacement.ID
                };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(saltD2);
                saltD2.Type = GetEnum<SaltBlockTypeEnum>(_farmV6.saltblocktype_dairyrep2);
                saltD2.NumberPerYear = _farmV6.saltblockrate_dairyrep2;
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = _farmV6.salt_dairyrep2N });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.P, Value = _farmV6.salt_dairyrep2P });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.K, Value = _farmV6.salt_dairyrep2K });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.S, Value = _farmV6.salt_dairyrep2S });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Ca, Value = _farmV6.salt_dairyrep2Ca });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Mg, Value = _farmV6.salt_dairyrep2Mg });
                saltD2.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.Na, Value = _farmV6.salt_dairyrep2Na });
                saltD2.SaltWeight = _farmV6.salt_dairyrep2Wt;
            }
            // Any positive replacement total is enough to add a single bulk product, which then
            // carries all six totals, including any that are zero.
            if (_farmV6.TotalMgOdairyrep > 0 ||
                    _farmV6.TotalMgCldairyrep > 0 ||
                    _farmV6.TotalMgSO4dairyrep > 0 ||
                    _farmV6.TotalSaltdairyrep > 0 ||
                    _farmV6.TotalLimeFlourdairyrep > 0 ||
                    _farmV6.TotalPdairyrep > 0)
            {
                var app = new BulkProductApplicationProductType()
                {
                    EnterpriseID = dairyReplacement.ID
                };
                _resources.AnimalHealth.ListOfAnimalHealthProducts.Add(app);
                app.EnterpriseID = dairyReplacement.ID;
                app.MgOxide_kgYr = _farmV6.TotalMgOdairyrep;
                app.MgSulphate_kgYr = _farmV6.TotalMgSO4dairyrep;
                app.MgChloride_kgYr = _farmV6.TotalMgCldairyrep;
                app.Salt_kgYr = _farmV6.TotalSaltdairyrep;
                app.LimeFlour_kgYr = _farmV6.TotalLimeFlourdairyrep;
                app.Phosphate_kgYr = _farmV6.TotalPdairyrep;
            }
        }
    }
}
