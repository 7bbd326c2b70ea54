/*
 * Produces one row of run details for a processed file in TMPtblRunFile.csv. The row holds the
 * test run, execution time, file name, last write time, fixed version text and case name, in the
 * column order of GetFileHeader.
 */
using System;
using TalbeVio.Farm;
using System.IO;
using System.Text;

namespace TalbeVio.Reports.Extraction
{
    class FileRunDetailsExtraction : DataExtraction
    {
        public FileRunDetailsExtraction(string testRun) : this(new FarmManagement(), testRun) { }
        public FileRunDetailsExtraction(FarmManagement farmManager, string testRun) : base(farmManager, testRun)
        {
         
            FileName = "TMPtblRunFile.csv";

        }

        public override string GetFileHeader()
        {
            return "RunDetailsID,OVPFileID,ParentFileName,RunDateStamp,Filename,OVPDateStamp,OVPFileversion,Scenario";
        }

        public virtual StringBuilder GetReportLine(FileInfo fInfo, DateTime executedAt)
        {
            var report = new StringBuilder();
            // The first two header columns, the two IDs, are left empty.
            Append(report, string.Empty);
            Append(report, string.Empty);
            Append(report, TestRun);
            Append(report, GetDateTimeFormatted(executedAt));
            Append(report, fInfo.Name);
            Append(report, GetDateTimeFormatted(fInfo.LastWriteTime));
            // The same version text is written for every row, whatever the file.
            Append(report, "5.5.0");
            Append(report, GetCaseName());
            return report;
        }
    }
}
