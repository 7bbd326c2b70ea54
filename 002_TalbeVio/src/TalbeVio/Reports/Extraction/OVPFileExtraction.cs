/*
 * Writes one TMPtblOVPFiles CSV row for an input file: its name and last write time, a fixed file
 * version string, the case name, an empty description, the test run as the parent file name, and
 * the run time. The columns follow GetFileHeader's order.
 */
using System;
using System.IO;
using TalbeVio.Farm;
using System.Text;
using TalbeVio.Enterprise;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Extraction
{
    /// <summary>
    /// TMPtblOVPFiles
    /// </summary>
    internal class OVPFileExtraction : DataExtraction
    {

        public OVPFileExtraction(string testRun)
            :this(new FarmManagement(), testRun)
        {
        }

        public OVPFileExtraction(FarmManagement farmManager, string testRun)
            : base(farmManager, testRun)
        {
            FileName = "TMPtblOVPFiles.csv";
        }

        public override string GetFileHeader()
        {
            return "Filename,OVPDateStamp,OVPFileversion,Scenario,Description,ParentFileName,RunDateStamp";
        }

        public virtual StringBuilder GetReportLine(FileInfo fInfo, DateTime executedAt)
        {
            var line = new StringBuilder();

            Append(line, fInfo.Name);
            Append(line, GetDateTimeFormatted(fInfo.LastWriteTime));
            // The OVPFileversion column is always this literal rather than a value read from the
            // file.
            Append(line, "5.5.0");
            Append(line, GetCaseName());
            Append(line, string.Empty); //Description
            Append(line, this.TestRun); //Parent file
            Append(line, GetDateTimeFormatted(executedAt));

            return line;
        }
    }
}
