using System;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.GreenHouseGas;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise
{
  /// <summary>
  /// A simplified helper class to manage calculations for livestock on a specific pasture block
  /// </summary>
  internal abstract class EnterpriseOnBlock
  {
    #region Lazy Fields

    /// <summary>
    /// The monthly collections are built only on first access through DCDLeaching or DCDN20.
    /// </summary>
    private Lazy<MonthDataDouble> _dcdLeach = new Lazy<MonthDataDouble>();
    private Lazy<MonthDataDouble> _dcdN20 = new Lazy<MonthDataDouble>();

    #endregion

    #region Fields

    private AnimalOnBlockType _underlyingType;
    private MonthDataDouble _pastureDryMatterIntake;
    private MonthDataDouble _monthGrazedProportion;

    #endregion

    #region Constructor
 
    public EnterpriseOnBlock()
    {

    }

    /// <summary>
    /// This stores the type in a private field only; the UnderlyingType property keeps its own
    /// value, so subclasses set that property themselves.
    /// </summary>
    public EnterpriseOnBlock(AnimalOnBlockType underlyingType)
    {
      _underlyingType = underlyingType;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets the underlying type.
    /// </summary>
    public virtual AnimalOnBlockType UnderlyingType { get; protected set; }

    /// <summary>
    /// Subclasses override this; dairy uses 3.8 and every other enterprise 3.3.
    /// </summary>
    public virtual double CloverBaseFactor
    {
      get { return 3.3; }
    }

    /// <summary>
    /// Gets or sets the block.
    /// </summary>
    public BaseBlock Block { get; set; }
    /// <summary>
    /// Gets or sets the enterprise.
    /// </summary>
    public LivestockEnterprise Enterprise { get; set; }

    /// <summary>
    /// Proportion of pasture productivity that is consumed by the animals
    /// </summary>
    public double PercentageOfPastureConsumed { get; set; }
    /// <summary>
    /// Amount of pasture consumed by the animals (before utilisation)
    /// </summary>
    public double PastureConsumed { get; set; }

    /// <summary>
    /// Gets or sets the fraction of dry matter eaten.
    /// </summary>
    /// <value>The pasture dry matter intake per month.</value>
    public MonthDataDouble PastureDryMatterIntake
    {
      get
      {
        if (_pastureDryMatterIntake == null)
        {
          _pastureDryMatterIntake = new MonthDataDouble();
        }
        return _pastureDryMatterIntake;
      }
      set { _pastureDryMatterIntake = value; }
    }

    public MonthDataDouble MonthGrazedProportion
    {
      get
      {
        if (_monthGrazedProportion == null)
        {
          _monthGrazedProportion = new MonthDataDouble();
        }
        return _monthGrazedProportion;
      }
      set { _monthGrazedProportion = value; }
    }

    public MonthDataDouble DCDLeaching
    {
      get { return _dcdLeach.Value; }
    }

    public MonthDataDouble DCDN20
    {
      get { return _dcdN20.Value; }
    }

    #endregion


    public double BlockChemicalSprayCO2 { get; private set; }

    public ParametersSectionReportType CreateParameterReport()
    {
      ParameterReportBuilder builder = new ParameterReportBuilder();

      builder.NewSection("Animals grazing");

      // PercenBlockPastureProd is read from UnderlyingType, so that property must be set or this
      // throws.
      builder.CreateItem(Enterprise.ToString(), "%", UnderlyingType.PercenBlockPastureProd);

      CreateAdditionalParameterOptions(builder);

      return builder.CurrentSection;
    }

    public virtual void ApplyChemicalSprayCO2(GreenHouseGasData data)
    {
      OnApplyChemicalSprayCO2(data.SprayNonDairyCO2);
    }


    protected abstract double GetPastureUtilisationDefault();

    public virtual double GetDrenchInterAssessDistributionFactor()
    {
      return 1;
    }

    /// <summary>
    /// Share of animal transfer that goes to camp areas, being the slope transfer less whatever
    /// goes to streams. Example: slope transfer 0.2 and stream 0.05 give 0.15; the result is
    /// floored at zero when stream exceeds slope transfer.
    /// </summary>
    public double CalculateTransferToCampRatio(bool hasBorderDyke)
    {
      double toStream = IsTransferToStreamAllowed() ? CalculateTransferToStreamRatio() : 0;
      double transferRatio = GetAnimalStreamTransfer(hasBorderDyke);
      return Math.Max(0, transferRatio - toStream);
    }

    public virtual double CalculateTransferToStreamRatio()
    {
      // PercentageOfPastureConsumed is a 0 to 100 percentage, so it is divided by 100 to scale the
      // base. Stream access adds a second slope-based term on top of the base.
      double streamTransferBase = SlopeData.GetStreamTransferBase(Block.Topography) * PercentageOfPastureConsumed / 100;
      if (HasStreamAccess())
      {
        return streamTransferBase + SlopeData.GetStreamTransfer(Block.Topography) * PercentageOfPastureConsumed / 100;
      }
      return streamTransferBase;
    }

    /// <summary>
    /// Only enterprises that override this to true get any stream transfer; otherwise the whole
    /// slope transfer counts toward camps.
    /// </summary>
    public virtual bool IsTransferToStreamAllowed()
    {
      return false;
    }

    /// <summary>
    /// Determines whether is grazing on the specified month.
    /// </summary>
    /// <param name="month">The month.</param>
    /// <returns>Whether the block is grazed by this enterprise in the month.</returns>
    public bool IsGrazingOnMonth(MonthEnum month)
    {
      return Block.IsGrazingOnMonth(Enterprise.Id, month);
    }

    public double GetPastureUtilisation()
    {
      // Example: a default of 0.85 with 40 percent of pasture consumed gives 0.34.
      return GetPastureUtilisationDefault() * (PercentageOfPastureConsumed / 100);
    }

    protected virtual void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
    {

    }

    protected virtual bool HasStreamAccess()
    {
      return false;
    }

    protected virtual double GetAnimalStreamTransfer(bool hasBorderDyke)
    {
      return Enterprise.GetSlopeTransfer(Block.Topography) * PercentageOfPastureConsumed / 100;
    }

    public void OnApplyChemicalSprayCO2(double spray)
    {
      // Spray emission is scaled by block area and by this enterprise's share of pasture consumed,
      // so enterprises sharing a block split the total.
      BlockChemicalSprayCO2 = spray * Block.Area * PercentageOfPastureConsumed / 100;
    }
  }
}
