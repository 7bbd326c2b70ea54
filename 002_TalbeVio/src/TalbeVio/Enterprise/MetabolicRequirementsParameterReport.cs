/*
 * Abstract base for the metabolic-requirement parameter report of one livestock enterprise type.
 * The constructor stores the farm manager and the enterprise in protected properties, and each
 * subclass builds its report section in CreateParameterReport.
 */
using TalbeVio.Farm;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
  abstract class MetabolicRequirementsParameterReport<T>: ParameterReportBuilder where T: LivestockEnterprise
  {
    #region Data
    protected T Enterprise { get; private set; }
    protected FarmManagement FarmManager { get; private set; }
    #endregion Data

    #region Constructors
    protected MetabolicRequirementsParameterReport(FarmManagement farmManager, T enterprise)
    {
      FarmManager = farmManager;
      Enterprise = enterprise;
    }

    #endregion Constructors

    #region Methods
    public abstract ParametersSectionReportType CreateParameterReport();

    #endregion Methods
  }
}
