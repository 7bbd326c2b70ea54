/*
 * Builds rows for a CSV report of files that failed, under the file name TMPtblBadFiles.csv. The
 * base is built with a fresh FarmManagement and the test run name. Columns are matched by position
 * only, so GetFileHeader and GetReportLine must list their eight fields in the same order. By
 * position, _outputFolder fills BadFilePath, _sourceFile fills BadFilename and TestRun fills
 * ParentFileName.
 */
using System;
using System.Linq;
using System.Text;

namespace TalbeVio.Reports.Extraction
{
    class BadFileDataExtraction : TalbeVio.Reports.Extraction.DataExtraction
    {
        private int _runID = 0;
        private string _sourceFile = string.Empty;
        private string _outputFolder = string.Empty;

        public BadFileDataExtraction(string outputFolder,string inputFileName, int runID, string testRun)
            : base(new TalbeVio.Farm.FarmManagement(), testRun)
        {
            // The output file name is fixed here and is not taken from outputFolder or
            // inputFileName.
            FileName = "TMPtblBadFiles.csv";
            _sourceFile = inputFileName;
            _outputFolder = outputFolder;
            _runID = runID;
        }

        public override string GetFileHeader()
        {
            return "RunID," + //1
                               "BadFilePath," + //2
                               "BadFilename," + //3
                               "OVPDateStamp," + //4
                               "Scenario," +
                               "ErrorMessage," +
                               "ParentFileName," +
                               "RunDateStamp";

        }

        public StringBuilder GetReportLine(System.IO.FileInfo fInfo, string message, System.DateTime executedAt)
        {
            StringBuilder builder = new StringBuilder();

            Append(builder, _runID);
            Append(builder, _outputFolder);
            Append(builder, _sourceFile);
            // The OVPDateStamp column takes the bad file's last write time, while RunDateStamp
            // takes the executedAt argument.
            Append(builder, GetDateTimeFormatted(fInfo.LastWriteTime));
            Append(builder, GetCaseName());
            // The message is wrapped in double quotes so that commas inside it stay in one CSV
            // field.
            AppendWithQuotes(builder, message);
            Append(builder, TestRun);
            Append(builder, GetDateTimeFormatted(executedAt));
            return builder;
        }

        private StringBuilder AppendWithQuotes(StringBuilder builder, string item)
        {
            // Adds its own trailing comma after the closing quote.
            return builder.Append(@"""").Append(item).Append(@"""").Append(",");
        }
    }
}
