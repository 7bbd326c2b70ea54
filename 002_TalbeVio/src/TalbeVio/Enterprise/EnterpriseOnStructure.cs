using TalbeVio.Farm.Structures;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
  /// <summary>
  /// A simplified helper class to manage calculations for livestock on a structure
  /// </summary>
  internal class EnterpriseOnStructure
  {
    private CompositeNutrient _unUtilised = new CompositeNutrient();

    private MonthDataDouble _timeSpentOnStructure;
    private MonthDataDouble _percentageOnStructure;
    private MonthDataNutrient _effluentDepositedMonth;
    private CompositeNutrient _effluentDeposited;
    private double _dungDepositedNitrogen;
    private double _dungDeposited;

    /// <summary>
    /// Gets or sets the structure.
    /// </summary>
    public StockPad Structure { get; set; }
    /// <summary>
    /// Gets or sets the enterprise.
    /// </summary>
    public LivestockEnterprise Enterprise { get; set; }
    /// <summary>
    /// Gets or sets the rule.
    /// </summary>
    public StockManagementRuleType Rule { get; set; }
    /// <summary>
    /// Percentage of time animals spend on the structure.
    /// </summary>
    public MonthDataDouble PercentageOfTime
    {
      get
      {
        // The collection is created on first read, so callers can index any month without a null
        // check; a set of null resets it to a fresh empty collection on the next read.
        if (_timeSpentOnStructure == null)
        {
          _timeSpentOnStructure = new MonthDataDouble();
        }
        return _timeSpentOnStructure;
      }
      set { _timeSpentOnStructure = value; }
    }
    /// <summary>
    /// Percentage of livestock present on structure.
    /// </summary>
    public MonthDataDouble PercentageOfEnterprise
    {
      get
      {
        if (_percentageOnStructure == null)
        {
          _percentageOnStructure = new MonthDataDouble();
        }
        return _percentageOnStructure;
      }
      set { _percentageOnStructure = value; }
    }

    /// <summary>
    /// Cumulative effluent deposit over month.
    /// </summary>
    /// <value>The effluent deposited.</value>
    public MonthDataNutrient EffluentDepositedOverMonth
    {
      get
      {
        if (_effluentDepositedMonth == null)
        {
          _effluentDepositedMonth = new MonthDataNutrient();
        }
        return _effluentDepositedMonth;
      }
    }
    /// <summary>
    /// Total effluent deposit over year.
    /// </summary>
    /// <value>The effluent deposited.</value>
    public CompositeNutrient EffluentDeposited
    {
      get { return CompositeNutrient.InstanceOf(ref _effluentDeposited); }
    }

    /// <summary>
    /// Gets or sets the dung deposited.
    /// </summary>
    /// <value>The dung deposited.</value>
    public double DungDepositedNitrogen
    {
      get { return _dungDepositedNitrogen; }
      set { _dungDepositedNitrogen = value; }
    }

    /// <summary>
    /// Gets or sets the dung deposited.
    /// </summary>
    /// <value>The dung deposited.</value>
    public double DungDeposited
    {
      get { return _dungDeposited; }
      set { _dungDeposited = value; }
    }

    /// <summary>
    /// Gets or sets the liquid stream effluent deposited in stream.
    /// </summary>
    /// <value>The liquid stream effluent.</value>
    public double LiquidStreamEffluent { get; set; }

    /// <summary>
    /// The instance is created once with the object and is never replaced, so callers that hold a
    /// reference see every later change.
    /// </summary>
    public CompositeNutrient UnUtilised
    {
      get { return _unUtilised; }
    }

    /// <summary>
    /// Parameters report.
    /// </summary>
    /// <returns>Where available, will return the parameters of the structure</returns>
    public ParametersSectionReportType CreateParameterReport()
    {
      ParameterReportBuilder builder = new ParameterReportBuilder();

      ParametersSectionReportType section = builder.NewSection(Structure.Name);

      ParametersSectionItemReportType structureSection = Structure.CreateParameterReport();
      // A structure may have no parameter report of its own; the section is still returned with
      // only the monthly items.
      if (structureSection != null)
      {
        section.Add(structureSection);
      }

      ParameterReportBuilder subBuilder = builder.NewSubSection("Time spent on structure");

      foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
      {
        // Months with no livestock on the structure are left out, so a structure never used in a
        // month gets no row for it.
        if (PercentageOfEnterprise[month] > 0)
        {
          // Each row pairs the share of the enterprise present with the share of time spent, keyed
          // by the month's XML enum name.
          subBuilder.CreateItem(builder.GetXmlEnumAttributeValue(month), PercentageOfEnterprise[month], PercentageOfTime[month]);
        }
      }

      return section;
    }

  }
}
