using System;
using System.IO;
using System.Linq;
using TalbeVio.Analysis;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    public class EngineJobTests
    {
        const string Refusal = "The supplied developer key is invalid or cannot be verified.";
        const string Key = "<developerkey><ID>example-developer</ID></developerkey>";

        static string SampleFarm()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"));
        }

        static string ModelRequest(string requests)
        {
            return "<TalbeVioModelRequest xmlns=\"overseer.org.nz\" xmlns:o=\"overseer.org.nz\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
                + "<Requests xmlns=\"\">" + requests + "</Requests></TalbeVioModelRequest>";
        }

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

            Assert.Equal(-1, engine.Evaluate(Key, SampleFarm(), "xml", string.Empty, out var output, out var document, out var messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(string.Empty, output);
            Assert.Equal(-1, engine.AssessStockUnits(Key, string.Empty, SampleFarm(), out output, out messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(-1, engine.ConvertData(Key, "object Farm: FarmDataV6\nend", "farm.ovr", out output, out messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(-1, engine.GetDefaultSystemParameters(Key, ModelRequest(string.Empty), out output, out messages));
            Assert.Equal(Refusal, messages);
            Assert.Equal(-1, engine.Evaluate("not a key", SampleFarm(), "xml", string.Empty, out output, out document, out messages));
        }

        [Fact]
        public void DefaultsFillClimateAndSupplementRequestsAndReportBadData()
        {
            var xml = ModelRequest(
                "<Request xsi:type=\"o:ModelClimateRequest\" Slope=\"Flat\" AnnualRainFall=\"1200\" DistanceFromCoast_km=\"30\" Region=\"Waikato/Coromandel\" NearestTown=\"Hamilton\" Latitude_deg=\"-37.8\" Altitude_m=\"40\"><Result /></Request>"
                + "<Request xsi:type=\"o:ModelSupplementAmountRequest\"><Parameters xsi:type=\"o:ModelSupplementDryWeightParameters\" TypeOfDryMatter=\"Hay\"><Weight_t>10</Weight_t><IsDryWeight>false</IsDryWeight></Parameters><Result /></Request>");
            string output = null, messages = string.Empty;
            Assert.Equal(0, new JobModelRequestDefaults().Evaluate(xml, ref output, ref messages));
            Assert.Equal(string.Empty, messages);
            var requests = LoadModelRequest(output).Requests;
            var climate = requests.OfType<ModelClimateRequest>().Single().Result;
            Assert.Equal(0, climate.Success);
            Assert.InRange(climate.Temperature, 10, 18);
            // Ten tonnes of hay as fed hold 8.5 t of dry matter.
            Assert.Equal(8.5, requests.OfType<ModelSupplementAmountRequest>().Single().Result.Value);

            output = null;
            var bad = ModelRequest("<Request xsi:type=\"o:ModelCropRotationLandUsageRequest\" />");
            Assert.Equal(1, new JobModelRequestDefaults().Evaluate(bad, ref output, ref messages));
            Assert.Contains("ModelCropRotationLandUsageRequest", messages);
            Assert.Null(output);
        }
    }
}
