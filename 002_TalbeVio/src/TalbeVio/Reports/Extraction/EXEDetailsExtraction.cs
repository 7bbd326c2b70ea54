/*
 * Produces the executable-details extraction: a fixed CSV header and one line holding the running
 * assembly's folder, file name, supplied version and last-write time.
 */
using TalbeVio.Farm;
using System.IO;
using System.Reflection;
using System.Text;

namespace TalbeVio.Reports.Extraction
{
  internal class EXEDetailsExtraction : DataExtraction
  {
    private string _version = string.Empty;

    public EXEDetailsExtraction(string testRun, string version)
      : base(new FarmManagement(), testRun)
    {
      FileName = "TMPtblExeDetails.csv";
      _version = version;
    }

    public override string GetFileHeader()
    {
      return "EXEFileDirectory,EXEFileName,EXEVersion,EXEDate";
    }
    public virtual StringBuilder GetReportLine()
    {
      var line = new StringBuilder();

      var executing = Assembly.GetExecutingAssembly();
      // The date is the last write time of the assembly's file on disk.
      var exeInfo = new FileInfo(executing.Location);
      var exeDate = exeInfo.LastWriteTime;

      Append(line, exeInfo.Directory.FullName);
      Append(line, exeInfo.Name);
      Append(line, _version);
      Append(line, GetDateTimeFormatted(exeDate));

      return line;

    }

  }
}
