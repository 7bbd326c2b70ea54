/*
 * Writes one TMPtblRunDetails CSV row describing a run: where the executing assembly lives and its
 * file name, the output folder, the test run name, when the run started, the version string passed
 * to the constructor, and when the assembly file was last written.
 */
using System;
using TalbeVio.Farm;
using System.Reflection;
using System.IO;
using System.Text;

namespace TalbeVio.Reports.Extraction
{

    /// <summary>
    /// TMPtblRunDetails
    /// </summary>
    internal class EXERunDetailsExtraction : DataExtraction
    {
        private string _version = string.Empty;

        public EXERunDetailsExtraction(string testRun, string version)
            : base(new FarmManagement(), testRun)
        {
            FileName = "TMPtblRunDetails.csv";
            _version = version;
        }

        public override string GetFileHeader()
        {
            return "EXEFileID,RunFileDirectory,RunOutDirectory,RunParentFileName,RunDateStamp,ExeFileName,ExeVersion,ExeDate";
        }

        public virtual StringBuilder GetReportLine(string outputFolder, DateTime executedAt)
        {
            var line = new StringBuilder();

            Assembly ass = Assembly.GetExecutingAssembly();
            FileInfo fI = new FileInfo(ass.Location);

            // The empty first column matches the EXEFileID header, and the remaining appends
            // follow the header's order.
            Append(line, string.Empty); //ID (Auto Increment)
            Append(line, fI.DirectoryName);
            Append(line, outputFolder);
            // TestRun is written into the RunParentFileName column.
            Append(line, this.TestRun);
            Append(line, GetDateTimeFormatted(executedAt));
            Append(line, fI.Name);
            Append(line, _version);
            Append(line, GetDateTimeFormatted(fI.LastWriteTime));
            return line;
        }
    }
}
