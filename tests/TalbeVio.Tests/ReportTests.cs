using System;
using System.Linq;
using TalbeVio.Reports;
using TalbeVio.Reports.Schema;
using TalbeVio.Schema;
using Xunit;

namespace TalbeVio.Tests
{
    public class ReportTests
    {
        [Fact]
        public void XmlReportRoundsTheFiguresItsProvidersNameBeforeTheRefusedSigning()
        {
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

            var refusal = Assert.Throws<InvalidOperationException>(() => SchemaReportProvider.Create("scenario.1.xml").Serialise(request));

            Assert.Contains("not valid for signing", refusal.Message);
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

            Assert.True(reader.Parse("scenario.1.BlockNitrogen.block.3.xps"));
            Assert.Equal(new[] { "scenario", "BlockNitrogen", "block", "xps" }, reader.Nodes.Select(n => n.Name));
            Assert.Equal(1, reader.IsEntitySpecified("Scenario"));
            Assert.Equal(3, reader.IsEntitySpecified("block"));
            Assert.Equal(-1, reader.IsEntitySpecified("BlockNitrogen"));
            Assert.Equal(-1, reader.IsEntitySpecified("analysis"));
            Assert.Equal("xps", reader.GetExtension(new[] { "xml", "xps" }, "xml"));
            Assert.Equal("xml", reader.GetExtension(new[] { "xml", "txt" }, "xml"));
        }

        [Fact]
        public void DocumentReportIsRefusedWhenTwoReportsAreNamed()
        {
            var message = string.Empty;

            var report = DocumentReportProvider.Create("scenario.1.BlockNitrogen.FarmSummary.xps").GetReport(null, ref message);

            Assert.Null(report);
            Assert.Equal("To many reports specified", message);
            Assert.Null(DocumentReportProvider.Create(string.Empty));
        }
    }
}
