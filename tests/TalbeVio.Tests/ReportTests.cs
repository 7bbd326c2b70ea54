using System.Linq;
using TalbeVio.Reports;
using Xunit;

namespace TalbeVio.Tests
{
    public class ReportTests
    {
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
    }
}
