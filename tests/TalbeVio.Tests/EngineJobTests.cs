/*
 * Tests check the engine's entry points and jobs against a sample farm file and hand-built model
 * requests. Helpers wrap request fragments in the model request envelope and read results back
 * through OverseerModelRequestIO. The Engine tests expect the example key to be refused everywhere
 * but GetVersion. The Job tests check calculated output, signing refusal, default filling,
 * month-by-month crop rotation judgement and the CSV tables written by extraction.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TalbeVio.Analysis;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    public class EngineJobTests
    {
        /// <summary>
        /// Text each refused entry point returns in messages; the extraction test also expects it
        /// inside the bad-files row.
        /// </summary>
        const string Refusal = "The supplied developer key is invalid or cannot be verified.";
        /// <summary>
        /// The tests expect the engine to refuse this developer key on every checked call.
        /// </summary>
        const string Key = "<developerkey><ID>example-developer</ID></developerkey>";

        /// <summary>
        /// Reads Data/SampleFarm.xml under the test run's base directory, so the file has to be
        /// copied next to the test assembly.
        /// </summary>
        static string SampleFarm()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "SampleFarm.xml"));
        }

        /// <summary>
        /// The root is in the overseer.org.nz namespace, but Requests resets xmlns to empty so it
        /// and its children are unqualified. The o and xsi prefixes let each Request pick its
        /// subclass with xsi:type="o:...".
        /// </summary>
        static string ModelRequest(string requests)
        {
            return "<TalbeVioModelRequest xmlns=\"overseer.org.nz\" xmlns:o=\"overseer.org.nz\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<Requests xmlns=\"\">" + requests + "</Requests></TalbeVioModelRequest>";
        }

        /// <summary>
        /// DeSerialise fills the ref argument, so the null start value is replaced by the parsed
        /// request.
        /// </summary>
        static TalbeVioModelRequest LoadModelRequest(string xml)
        {
            TalbeVioModelRequest request = null;
            OverseerModelRequestIO.DeSerialise(xml, ref request);
            return request;
        }

        [Fact]
        public void EveryEntryPointButGetVersionRefusesTheKey()
        {
            var engine = new Engine();
            Assert.Equal("6.0.2.0", engine.GetVersion());

            // A refused call returns -1, puts Refusal in messages and leaves output empty;
            // document is not checked.
            Assert.Equal(-1, engine.Evaluate(Key, SampleFarm(), "xml", string.Empty, out var output, out var document, out var messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(string.Empty, output);
            Assert.Equal(-1, engine.AssessStockUnits(Key, string.Empty, SampleFarm(), out output, out messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(-1, engine.ConvertData(Key, "object Farm: FarmDataV6\nend", "farm.ovr", out output, out messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(-1, engine.GetDefaultSystemParameters(Key, ModelRequest(string.Empty), out output, out messages));
            Assert.Equal(Refusal, messages);
            // Any key string that is not accepted also gives -1; only the return code is checked
            // here.
            Assert.Equal(-1, engine.Evaluate("not a key", SampleFarm(), "xml", string.Empty, out output, out document, out messages));
        }

        /// <summary>
        /// Cuts the text from the first ": " + report and reads the first LostToWater number after
        /// it, e.g. "...: ScenarioNitrogenReportType ... LostToWater = 12.5" gives 12.5. A missing
        /// report makes IndexOf return -1 and Substring throw.
        /// </summary>
        static double LostToWater(string objectText, string report)
        {
            var section = objectText.Substring(objectText.IndexOf(": " + report, StringComparison.Ordinal));
            return double.Parse(Regex.Match(section, @"LostToWater = ([0-9.]+)").Groups[1].Value, CultureInfo.InvariantCulture);
        }

        [Fact]
        public void EvaluateCalculatesTheFarmAndStopsAtSigningForXml()
        {
            string output = null, messages = string.Empty;
            byte[] document = null;
            // The "txt" format succeeds and returns readable object text, which LostToWater
            // searches.
            Assert.Equal(Job.Success, new Job().Evaluate(SampleFarm(), "txt", string.Empty, "6.0.2.0", ref output, ref document, ref messages));
            Assert.Equal(string.Empty, messages);
            Assert.True(LostToWater(output, "ScenarioNitrogenReportType") > 0);
            Assert.True(LostToWater(output, "ScenarioPhosphorusReportType") > 0);

            // Output is reset so the null check below shows the failing "xml" run wrote nothing.
            output = null;
            Assert.Equal(Job.Failure, new Job().Evaluate(SampleFarm(), "xml", string.Empty, "6.0.2.0", ref output, ref document, ref messages));
            Assert.Equal("The current licence is not valid for signing operations!", messages);
            Assert.Null(output);
        }

        [Fact]
        public void DefaultsFillClimateAndSupplementRequestsAndReportBadData()
        {
            var xml = ModelRequest(
                "<Request xsi:type=\"o:ModelClimateRequest\" Slope=\"Flat\" AnnualRainFall=\"1200\" DistanceFromCoast_km=\"30\" Region=\"Waikato/Coromandel\" NearestTown=\"Hamilton\" Latitude_deg=\"-37.8\" Altitude_m=\"40\"><Result /></Request>"
                + "<Request xsi:type=\"o:ModelSupplementAmountRequest\"><Parameters xsi:type=\"o:ModelSupplementDryWeightParameters\" TypeOfDryMatter=\"Hay\"><Weight_t>10</Weight_t><IsDryWeight>false</IsDryWeight></Parameters><Result /></Request>");
            string output = null, messages = string.Empty;
            // This job returns 0 on success and fills each request's Result element.
            Assert.Equal(0, new JobModelRequestDefaults().Evaluate(xml, ref output, ref messages));
            Assert.Equal(string.Empty, messages);
            var requests = LoadModelRequest(output).Requests;
            var climate = requests.OfType<ModelClimateRequest>().Single().Result;
            Assert.Equal(0, climate.Success);
            // Only a plausible range is checked, since the temperature depends on the climate
            // defaults.
            Assert.InRange(climate.Temperature, 10, 18);
            // Ten tonnes of hay as fed hold 8.5 t of dry matter.
            Assert.Equal(8.5, requests.OfType<ModelSupplementAmountRequest>().Single().Result.Value);

            output = null;
            // A crop rotation request with no Parameters makes the defaults job return 1 and name
            // the request type in messages.
            var bad = ModelRequest("<Request xsi:type=\"o:ModelCropRotationLandUsageRequest\" />");
            Assert.Equal(1, new JobModelRequestDefaults().Evaluate(bad, ref output, ref messages));
            Assert.Contains("ModelCropRotationLandUsageRequest", messages);
            Assert.Null(output);
        }

        /// <summary>
        /// Builds a Canterbury spring wheat block sown in September of year index 1 and finally
        /// harvested in February of the given year index.
        /// </summary>
        static string WheatRotation(string harvestYear)
        {
            return ModelRequest("<Request xsi:type=\"o:ModelCropRotationLandUsageRequest\"><Parameters Region=\"Canterbury\" NearestTown=\"Christchurch\"><LandManagement>"
                + "<LandUsage AssessmentYearIndex=\"1\" Month=\"September\" ManagementOption=\"Crop sown\" TypeOfCrop=\"Wheat (spring)\" />"
                + "<LandUsage AssessmentYearIndex=\"" + harvestYear + "\" Month=\"February\" ManagementOption=\"Crop harvest\" TypeOfCrop=\"Wheat (spring)\" FinalHarvest=\"true\" />"
                + "</LandManagement><Block ID=\"1\" PreCrop=\"Pasture\" Name=\"Wheat paddock\" Area_ha=\"20\" DistanceFromCoast_km=\"20\" Topography=\"Flat\">"
                + "<Climate MeanAnnualRainfall_mm=\"650\" MeanAnnualTemp_C=\"11.5\" /><Soil><SoilDescription SoilOrder=\"Pallic\" /></Soil></Block></Parameters></Request>");
        }

        [Fact]
        public void CropLandUsageJudgesEveryMonthOfTheRotation()
        {
            // Year index 1 is the year before the assessment year 0.
            string output = null, messages = string.Empty;
            Assert.Equal(0, new JobModelRequestCropLandUsage().Evaluate(WheatRotation("0"), ref output, ref messages));
            var months = LoadModelRequest(output).Requests.OfType<ModelCropRotationLandUsageRequest>().Single().Result.LandManagement;
            // Two assessment years of twelve months give 24 entries.
            Assert.Equal(24, months.Count);
            Assert.All(months, m => Assert.True(m.Allowed, m.Message));
            Assert.Equal(CropSeqNumEnum.Wheatspring, months.Single(m => m.AssessmentYearIndex == 0 && m.Month == MonthEnum.February).TypeOfCrop);

            // Harvesting in the February before the crop is sown is refused for that month only.
            output = null;
            // With the harvest also in year 1, February of year 1 comes before that year's
            // September sowing, so only that month is refused.
            Assert.Equal(0, new JobModelRequestCropLandUsage().Evaluate(WheatRotation("1"), ref output, ref messages));
            months = LoadModelRequest(output).Requests.OfType<ModelCropRotationLandUsageRequest>().Single().Result.LandManagement;
            var refused = months.Single(m => !m.Allowed);
            Assert.Equal(MonthEnum.February, refused.Month);
            Assert.Equal("Crop harvest is not allowed for February", refused.Message);
        }

        [Fact]
        public void ExtractWritesItsTablesAndSendsAFileTheKeyCannotConvertToTheBadFiles()
        {
            // Guid-named temp folders keep runs apart.
            var input = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "extract-in-" + Guid.NewGuid())).FullName;
            var output = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "extract-out-" + Guid.NewGuid())).FullName;
            // A minimal .ovr file; converting it with the refused key sends it to the bad-files
            // table.
            File.WriteAllText(Path.Combine(input, "home.ovr"), "object Farm: FarmDataV6\nend\n");
            string messages = string.Empty;

            Assert.Equal(0, new JobModelDataExtractRequest(Key, "6.0.2.0").Evaluate("run1", input, output, ref messages));

            var badFiles = File.ReadAllLines(Path.Combine(output, "run1TMPtblBadFiles.csv"));
            // A header line plus one row for home.ovr.
            Assert.Equal(2, badFiles.Length);
            Assert.Contains("home.ovr", badFiles[1]);
            Assert.Contains(Refusal, badFiles[1]);
            Assert.Equal(2, File.ReadAllLines(Path.Combine(output, "run1TMPtblRunDetails.csv")).Length);
            // The run-file table holds one line.
            Assert.Single(File.ReadAllLines(Path.Combine(output, "run1TMPtblRunFile.csv")));
        }
    }
}
