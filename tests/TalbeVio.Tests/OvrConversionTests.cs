/*
 * Tests the conversion of older farm files into request XML. A farm file's text is preprocessed,
 * converted, checked against the schema and deserialised, and its scenario, blocks and dairy herd
 * are compared with the file's values. XML text given under an .xml name comes back unchanged.
 * Text that is not a farm file yields empty output and an error message.
 */
using System;
using System.IO;
using System.Linq;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    public class OvrConversionTests
    {
        // An older farm file in the object text form; the first block's name is continued on a
        // second line, as the older files split long values.
        const string FarmFile =
            "object Farm: FarmDataV6\n" +
            "  CaseName = 'Home farm'\n" +
            "  TotalFarmArea = 120\n" +
            "  SRDairy = 300\n" +
            "  OADmilk = 1\n" +
            "  DairyReplaceFate = 3\n" +
            "  object Block1: BlockV6\n" +
            "    Name = 'Riv' +\n" +
            "      'er flats'\n" +
            "    BlockType = 1\n" +
            "    PastureBlockType = 1\n" +
            "    Cloverlevel = 1\n" +
            "    Area = 80\n" +
            "  end\n" +
            "  object Block2: BlockV6\n" +
            "    Name = 'Hills'\n" +
            "    BlockType = 1\n" +
            "    PastureBlockType = 1\n" +
            "    Cloverlevel = 1\n" +
            "    Area = 40\n" +
            "  end\n" +
            "end\n";

        /// <summary>
        /// Only the file name and text vary between tests; the third constructor argument is always
        /// empty.
        /// </summary>
        static string Convert(string fileName, string text, out string errorMessage)
        {
            // A ref argument must be assigned before the call, and the tests compare the message
            // against the empty string.
            errorMessage = string.Empty;
            var name = Path.Combine(Path.GetTempPath(), fileName);
            return new OvrConversion(name, text, "").ConvertData(ref errorMessage);
        }

        [Fact]
        public void FarmFileConvertsToAValidScenarioWithItsBlocksAndDairyEnterprise()
        {
            // Preprocessing must join the split 'Riv' + 'er flats' value, as the blocks are
            // expected to be named "River flats".
            var xml = Convert("farm.ovr", OvrConversion.PreProcessData(FarmFile), out var errorMessage);

            Assert.Equal(string.Empty, errorMessage);
            Assert.True(OverseerXmlValidation.Validate(xml), OverseerXmlValidation.Message);
            TalbeVioRequest request = null;
            // DeSerialise fills the request through its ref argument, starting from null.
            OverseerSchemaIO.DeSerialise(xml, ref request);
            var scenario = request.Analysis.ListOfScenarios.Single();
            Assert.Equal("Home farm", scenario.Name);
            // Cast throws if any block is not pastoral.
            var blocks = scenario.Resources.ListOfBlocks.Cast<PastoralBlockType>().ToList();
            Assert.Equal(new[] { "River flats", "Hills" }, blocks.Select(b => b.Name));
            Assert.Equal(new[] { 80.0, 40.0 }, blocks.Select(b => b.Area_ha));
            var dairy = Assert.IsType<DairyEnterpriseType>(scenario.Resources.ListOfEnterprises.Single());
            // SRDairy = 300 in the file becomes the herd's peak cow number.
            Assert.Equal(300, dairy.PeakCowNumbers.Amount);
            // Every block's single animal entry must point at the dairy enterprise, which links
            // both blocks to the herd.
            Assert.All(blocks, b => Assert.Equal(dairy.ID, b.ListOfAnimalTypes.Single().EnterpriseID));
        }

        [Fact]
        public void XmlFilePassesThroughUnchanged()
        {
            const string xml = "<TalbeVioRequest xmlns=\"overseer.org.nz\" />";
            // The output must match the input character for character; it is neither validated nor
            // deserialised.
            Assert.Equal(xml, Convert("farm.xml", xml, out _));
        }

        [Fact]
        public void TextThatIsNotAFarmFileGivesNoOutputAndTheConvertersMessage()
        {
            var output = Convert("farm.ovr", "PK\u0003\u0004 not a farm file", out var errorMessage);

            // The output is the empty string rather than null, and the message must carry the
            // words "not a farm file".
            Assert.Equal(string.Empty, output);
            Assert.Contains("not a farm file", errorMessage);
        }
    }
}
