/*
 * Report selection options. The IDs default to -1, and the name and extension default to empty
 * strings.
 */
namespace TalbeVio.Reports
{
    internal class ReportOptions
    {
        public int BlockID = -1;
        public int ScenarioID = -1;
        public int AnalysisID = -1;
        public string ReportName = string.Empty;
        public string Extension = string.Empty;
        public ReportOptions()
        {
        }
    }
}
