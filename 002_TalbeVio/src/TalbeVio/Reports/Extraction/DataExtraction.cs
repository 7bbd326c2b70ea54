/*
 * Base for writers of comma-separated extraction files. It holds the farm and an optional test-run
 * prefix, builds the file name from them, and gives subclasses helpers for case names, formatted
 * timestamps and comma-terminated fields.
 */
using System.Text;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Schema;
using System;
using TalbeVio.Farm.Block;

namespace TalbeVio.Reports.Extraction
{
  internal abstract class DataExtraction
  {
    #region "Fields"

    private string _fileName = string.Empty;
    private FarmManagement _farm;

    #endregion

    #region "Constructor"

    protected DataExtraction(FarmManagement farm, string testRun)
    {
      _farm = farm;
      TestRun = testRun;
    }

    #endregion

    #region "Properties"

    public virtual string TestRun { get; private set; }

    public virtual string FileName
    {
      get
      {
        // A blank prefix leaves the name as set; otherwise the two are joined directly, e.g.
        // "run1" + "TMPtblExeDetails.csv" gives "run1TMPtblExeDetails.csv".
        if (string.IsNullOrWhiteSpace(TestRun))
        {
          return _fileName;
        }
        return TestRun + _fileName;
      }
      protected set { _fileName = value; }
    }

    #endregion

    #region "Functions"

    public abstract string GetFileHeader();

    protected LivestockEnterprise GetEnterprise(int id)
    {
      var farmManagement = GetFarmManagement();
      return farmManagement.GetEnterprise(id);
    }

    protected FarmManagement GetFarmManagement()
    {
      return _farm;
    }

    protected string GetCaseName()
    {
      var scenario = GetFarmManagement().Scenario;
      if (!string.IsNullOrWhiteSpace(scenario.Name))
      {
        return scenario.Name;
      }
      // A scenario with a blank name is reported as the current farm.
      return "Current farm";
    }

    protected string GetDateTimeFormatted()
    {
      return GetDateTimeFormatted(DateTime.Now);
    }

    protected string GetDateTimeFormatted(DateTime dte)
    {
      // Day, month and four-digit year, then 24-hour time. The format contains no commas, so
      // Append leaves it unchanged.
      return dte.ToString("dd/MM/yyyy HH:mm:ss");
    }

    /// <summary>
    /// double values are written with the invariant culture, so the decimal separator is a point
    /// and survives the removal step below.
    /// </summary>
    protected virtual StringBuilder Append(StringBuilder builder, double item)
    {
      return Append(builder, item.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }
    protected virtual StringBuilder Append(StringBuilder builder, string item)
    {
      // Commas inside a value are removed so they cannot split the field. Every field, the last
      // included, ends with a comma, so "a,b" followed by "c" gives "ab,c,".
      item = item.Replace(",", string.Empty);
      return builder.Append(item).Append(",");
    }

    #endregion
  }
}
