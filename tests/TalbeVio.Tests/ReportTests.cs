/*
 * Checks the report outputs of the farm read from Data/Farm.xml beside the test binaries. It
 * covers object text from Job.Evaluate read back by DfmParser, a CSV row of the animal intake
 * extraction, rounding by the XML report provider, parsing of report names, and the effluent and
 * parameters reports. Variants of the farm are made with string Replace on the document text, and
 * each test reads the file again, so one test's edits never reach another. Calculated and
 * ParameterItems go through FarmCalculationTests.CalculateWithoutMessages, so those tests run the
 * full calculation that helper performs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Parsers;
using TalbeVio.Analysis;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Reports;
using TalbeVio.Reports.Extraction;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    public class ReportTests
    {
        static string FarmDocument()
        {
            // The file is read on every call, so each caller gets an unedited copy of the text.
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"));
        }

        /// <summary>
        /// The farm calculated as Job.Evaluate does, with no message raised.
        /// </summary>
        static OverseerConsultant Calculated(string xml)
        {
            // Only the consultant is kept; the rest of the helper's result is dropped.
            return FarmCalculationTests.CalculateWithoutMessages(xml).Consultant;
        }

        [Fact]
        public void TxtReportWritesTheCalculatedFarmAsObjectTextThatDfmParserReadsBack()
        {
            // Evaluate fills output and document through ref, and messages starts empty so any
            // messages it gathers show up as the assertion text on failure.
            string output = null, messages = string.Empty;
            byte[] document = null;

            // "txt" selects the object text output.
            var result = new Job().Evaluate(FarmDocument(), "txt", string.Empty, "6.3.0", ref output, ref document, ref messages);

            Assert.True(result == Job.Success, messages);
            var parser = new DfmParser(output);
            parser.ReadData();
            // Every line that is neither blank nor "end" becomes one node, so the node count
            // equals that line count.
            Assert.Equal(output.Split('\n').Count(l => l.Trim() != "end" && l.Trim() != ""), parser.Nodes.Count);
            // The root object comes last in Nodes, after the objects nested inside it.
            Assert.Equal("TalbeVioRequest", parser.Nodes.Last().PropertyClass);
            var nitrogen = parser.Nodes.Single(n => n.PropertyClass == "ScenarioNitrogenReportType");
            // Keys are dotted paths from the root, with collection entries named ItemN.
            Assert.StartsWith("TalbeVioRequest.Analysis.ListOfScenarios.Item1.ListOfScenarioReports.Item", nitrogen.Key);
            // Parent links a property node to the object node that holds it, and numeric values
            // are typed "number".
            Assert.Contains(parser.Nodes, n => n.Parent == nitrogen && n.PropertyName == "LostToWater" && n.PropertyType == "number");
            // String values keep their single quotes in PropertyValue.
            Assert.Contains(parser.Nodes, n => n.Key.EndsWith("ListOfBlocks.Item1.Name") && (string)n.PropertyValue == "'Milking platform'");
            // The text output carries no Signature.
            Assert.DoesNotContain("Signature", output);
        }

        [Fact]
        public void DfmParserReadsCollectionsAndTextNamingObjectAndWritesThemBack()
        {
            // A small object with two string properties and a one-item collection closed by
            // "end>".
            var lines = new[]
            {
                "object Farm: FarmDataV6",
                "  CaseName = 'Old object store'",
                "  Notes = 'inherited block'",
                "  Blocks = <",
                "    item",
                "      Area = 5",
                "    end>",
                "end",
            };
            var parser = new DfmParser(string.Join("\n", lines));
            parser.ReadData();

            Assert.Equal("'Old object store'", parser.Nodes.Single(n => n.PropertyName == "CaseName").PropertyValue);
            // Collection entries are keyed with lowercase "item" and a 1-based index, as in item1.
            Assert.Equal("Farm.Blocks.item1.Area", parser.Nodes.Single(n => n.PropertyName == "Area").Key);
            var file = Path.GetTempFileName();
            parser.SaveFile(file);
            // Saving must reproduce every line exactly, indentation and "end>" included.
            Assert.Equal(lines, File.ReadAllLines(file));
            File.Delete(file);
        }

        [Fact]
        public void AnimalExtractionWritesARowOfTheHerdsMonthlyRequirementsForTheFarm()
        {
            TalbeVioRequest request = null;
            // These are the steps done by hand in place of Job: deserialise, build the farm,
            // PreCalculate, then metabolic and stock units, which the extraction reads.
            OverseerSchemaIO.DeSerialise(FarmDocument(), ref request);
            var farm = new OverseerConsultant(request.Analysis, new ComputationalResult()).CreateFarmFromScenario(request.Analysis.ListOfScenarios.Single());
            farm.PreCalculate();
            farm.CalculateEnterpriseMetabolicAndStockUnits();
            var extraction = new AnimalIntakeExtraction(farm, "farm.xml", "run");

            // Enterprise 20 is the dairy herd of the farm document.
            var report = extraction.GetReport().ListOfEnterpriseReports.Single(r => r.EnterpriseID == 20);
            var row = extraction.GetReportLine(report).ToString().Split(',');

            Assert.True(extraction.HasData(report));
            // The row has one field for each header column.
            Assert.Equal(extraction.GetFileHeader().Split(',').Length, row.Length);
            // The first field is empty and the second is the file name given to the extraction.
            Assert.Equal(new[] { "", "farm.xml" }, row.Take(2));
            Assert.Equal("Base year", row[3]);
            Assert.Equal("Dairy", row[4]);
            Assert.True(double.Parse(row[5]) > 0);
            // The herd is grazed off the farm in June, so the farm feeds it nothing then.
            Assert.Equal("0", row[10]);
        }

        [Fact]
        public void XmlReportRoundsTheFiguresItsProvidersNameBeforeTheRefusedSigning()
        {
            // The request is built by hand, with one phosphorus report and one fertiliser nutrient
            // line, to watch how the values are rounded.
            var request = new TalbeVioRequest();
            var scenario = new OverseerAnalysisTypeScenario();
            var phosphorus = new ScenarioPhosphorusReportType { TotalLost = 10.6, LostToWater = 1.26, Riparian = 0.4 };
            var line = new NutrientBudgetLineType();
            line.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.N, Value = 12.5001 });
            line.ListOfNutrients.Add(new NutrientItemType { Nutrient = NutrientEnum.H, Value = 0.26 });
            var budget = new ScenarioNutrientBudgetReportType();
            budget.Report.NutrientsAdded.Fertiliser.Nutrients = line;
            scenario.ListOfScenarioReports.Add(phosphorus);
            scenario.ListOfScenarioReports.Add(budget);
            request.Analysis.ListOfScenarios.Add(scenario);

            // Serialise rounds the values in place before it refuses to sign, so the rounded
            // figures are still on the objects after the exception.
            var refusal = Assert.Throws<InvalidOperationException>(() => SchemaReportProvider.Create("scenario.1.xml").Serialise(request));

            Assert.Contains("not valid for signing", refusal.Message);
            // Fields round to different precisions: 10.6 goes to 11, 1.26 to 1.3 and 0.4 to 0. On
            // the nutrient line, N 12.5001 goes to 13 and H 0.26 to 0.3.
            Assert.Equal(11, phosphorus.TotalLost);
            Assert.Equal(1.3, phosphorus.LostToWater);
            Assert.Equal(0, phosphorus.Riparian);
            Assert.Equal(13, line.ListOfNutrients[0].Value);
            Assert.Equal(0.3, line.ListOfNutrients[1].Value);
        }

        [Fact]
        public void EntityReaderReadsReportNamesWithTheirIdsAndTheExtension()
        {
            var reader = new DocumentEntityReader();

            // The name splits on dots; a number gives the id of the entity named before it, and
            // the last part is the extension.
            Assert.True(reader.Parse("scenario.1.BlockNitrogen.block.3.xps"));
            Assert.Equal(new[] { "scenario", "BlockNitrogen", "block", "xps" }, reader.Nodes.Select(n => n.Name));
            // The entity lookup ignores case and returns the id, or -1 when the entity has no id
            // or is absent.
            Assert.Equal(1, reader.IsEntitySpecified("Scenario"));
            Assert.Equal(3, reader.IsEntitySpecified("block"));
            Assert.Equal(-1, reader.IsEntitySpecified("BlockNitrogen"));
            Assert.Equal(-1, reader.IsEntitySpecified("analysis"));
            // The extension is returned only if the allowed list contains it; otherwise the
            // default comes back.
            Assert.Equal("xps", reader.GetExtension(new[] { "xml", "xps" }, "xml"));
            Assert.Equal("xml", reader.GetExtension(new[] { "xml", "txt" }, "xml"));
        }

        [Fact]
        public void DocumentReportIsRefusedWhenTwoReportsAreNamed()
        {
            var message = string.Empty;

            // Naming two reports gives no report and sets the message instead.
            var report = DocumentReportProvider.Create("scenario.1.BlockNitrogen.FarmSummary").GetReport(null, ref message);

            Assert.Null(report);
            Assert.Equal("To many reports specified", message);
            // An empty name creates no provider at all.
            Assert.Null(DocumentReportProvider.Create(string.Empty));
        }

        [Fact]
        public void EffluentReportSetsTheSprayedPotassiumAgainstTheBlocksMaintenanceRate()
        {
            // Adds a sump-spray dairy effluent system to management and a liquid effluent
            // application on the block, so effluent gets sprayed.
            var consultant = Calculated(FarmDocument()
                .Replace("<Management>", "<Management><FarmDairyEffluentSystem EffluentDisposal=\"Spray from sump\" LiquidEffluentDisposal=\"Spray regularly\" />")
                .Replace("<ListOfAnimalTypes>", "<BlockEffluentApplication LiquidEffluentFromDairy=\"true\" ApplicationDepth=\"12-24 mm\" /><ListOfAnimalTypes>"));

            var scenario = consultant.Analysis.ListOfScenarios.Single();
            var effluent = scenario.ListOfScenarioReports.OfType<ScenarioEffluentReportType>().Single();
            var maintenanceK = scenario.Resources.ListOfBlocks.Single().ListOfReports.OfType<BlockMaintenanceNutrientBudgetReportType>().Single()
                .EffluentNutrients.ListOfNutrients.Single(n => n.Nutrient == NutrientEnum.K).Value;
            // The one 100 ha block takes all the effluent: its kg of K over the block's maintenance rate
            // is the area the effluent could keep in K.
            Assert.True(effluent.Achievement100kgK > 0);
            // For example, 30 ha at 100 kg K/ha is 3000 kg of K; at a maintenance rate of 60 kg
            // K/ha that keeps 50 ha.
            Assert.Equal(effluent.Achievement100kgK * 100 / maintenanceK, effluent.AchievementMaintenanceK, 6);
        }

        /// <summary>
        /// Every item of the parameters report of the farm, calculated as Job.Evaluate does, sections and nutrient lists flattened.
        /// </summary>
        static List<ParametersSectionItemNameValueReportType> ParameterItems(string xml)
        {
            var consultant = Calculated(xml);
            var items = new List<ParametersSectionItemReportType>();
            // The lambda is declared as null first so that its body can call itself for nested
            // sections.
            Action<ParametersSectionReportType> add = null;
            // Collects items depth first, each item before the items of its nested sections.
            add = section => section.Items.ForEach(item => { items.Add(item); item.Sections.ForEach(add); });
            consultant.CreateParametersReport(-1).Scenarios.Single().Sections.ForEach(add);
            // Nutrient rows from the nutrient lists are added beside the name-value items, so the
            // tests can find them by Name as well.
            return items.OfType<ParametersSectionItemNameValueReportType>()
                .Concat(items.OfType<ParametersSectionNutrientListsReportType>().SelectMany(l => l.NutrientsLists).SelectMany(r => r.Nutrients)).ToList();
        }

        [Fact]
        public void DcdParametersNameTheEnterprisesWhosePaddocksGetTheInhibitor()
        {
            // Marks the dairy herd as DCD-applied and adds a May application of nitrate inhibitor.
            var items = ParameterItems(FarmDocument()
                .Replace("Species=\"Dairy\"", "Species=\"Dairy\" DCDInhibitorApplied=\"true\"")
                .Replace("</ListOfNutrientProducts>", "</ListOfNutrientProducts><NitrateInhibitor IsUsed=\"true\" LongTermFactor=\"1\">"
                    + "<ListOfApplications><Application Month=\"May\" RotationLength=\"30\" /></ListOfApplications></NitrateInhibitor>"));

            var paddocks = items.Single(i => i.Name == "DCD applied to paddocks, following grazing by stock classes");
            // The value is a comma-separated list with a trailing separator, trimmed here before
            // comparing.
            Assert.Equal("Dairy", ((string)paddocks.Value).TrimEnd(',', ' '));
        }

        [Fact]
        public void PastureLeftOverFeedingRuleIsListedInTheParameters()
        {
            // 100 milking does grazing a tenth of the block; 15 % of their paddock supplements is left over, all eaten by them.
            var does = string.Concat(MonthEnumEnumerator.GetValues().Select(m => "<MonthNumbers Month=\"" + m + "\" Number=\"100\" />"));
            // Adds goat enterprise 22, splits the block's pasture 90/10 between the herds, and
            // adds the goats' left-over feeding rule at rate 15.
            var items = ParameterItems(FarmDocument()
                .Replace("</ListOfEnterprises>", "<LivestockEnterprise xmlns:g=\"farmmodel.example\" xsi:type=\"g:DairyGoatEnterpriseType\" ID=\"22\" Name=\"Goats\" Species=\"DairyGoat\" "
                    + "SpecificationMethod=\"MonthlyStockRec\" ReplacementRate=\"25\" AnnualMilkSolidsYield_kgyr=\"6000\"><ListOfMonthlyStockRecs><DairyGoatMonthlyStockClass Sex=\"Female\" "
                    + "ReproStatus=\"Lactating\" Breeding=\"true\" Mature=\"true\" MixedAge=\"true\" Breed=\"Saanen\"><ListOfMonthNumbers>" + does
                    + "</ListOfMonthNumbers></DairyGoatMonthlyStockClass></ListOfMonthlyStockRecs></LivestockEnterprise></ListOfEnterprises>")
                .Replace("PercenBlockPastureProd=\"100\" EnterpriseID=\"20\" />", "PercenBlockPastureProd=\"90\" EnterpriseID=\"20\" /><AnimalOnBlock xsi:type=\"o:DairyGoatOnBlockType\" PercenBlockPastureProd=\"10\" EnterpriseID=\"22\" />")
                .Replace("</ListOfStockManagementRules>", "<StockManagementRule xsi:type=\"o:LeftOverFeedingPastoralRuleType\" ID=\"52\" EnterpriseID=\"22\" Rate=\"15\">"
                    + "<ListOfPercentageByEnterprise><PercentageConsumed EnterpriseID=\"22\" Percentage=\"100\" /></ListOfPercentageByEnterprise></StockManagementRule></ListOfStockManagementRules>"));

            Assert.Equal("15", items.Single(i => i.Name == "Left-over rate").Value.ToString());
            // The goat numbers are listed under "Dairy goats".
            Assert.Contains(items, i => i.Name == "Dairy goats" && i.Value.ToString() == "100");
        }

        [Fact]
        public void SolidFertiliserParametersListItsNutrientForms()
        {
            // The MagnesiumOxide snippets add the product and its application on the block.
            var items = ParameterItems(FarmDocument().Replace("</ListOfNutrientProducts>", FarmCalculationTests.MagnesiumOxide)
                .Replace("</ListOfFertiliserApplicationManagementRules>", FarmCalculationTests.MagnesiumOxideOnTheBlock));
            Assert.Contains(items, i => i.Name == "Magnesium oxide" && (double)i.Value == 20);
        }
    }
}
