/*
 * Specialises the block-level livestock calculation for deer, where the finishing flag raises both
 * the default pasture utilisation and the drench distribution factor, and the report adds
 * intensity and water items.
 */
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Enterprise.Deer
{
  /// <summary>
  /// A simplified helper class to manage calculations for livestock on a specific pasture block, for Deer type enterprises
  /// </summary>
  internal class DeerEnterpriseOnBlock : EnterpriseOnBlock
  {
    #region Fields

    private DeerOnBlockType _underlyingType;

    #endregion

    #region Properties

    public new DeerOnBlockType UnderlyingType
    {
      get { return _underlyingType; }
      private set { base.UnderlyingType = value;
        _underlyingType = value;
      }
    }

    #endregion

    #region Constructor

    public DeerEnterpriseOnBlock(DeerOnBlockType underlyingType)
    {
      UnderlyingType = underlyingType;
    }

    public DeerEnterpriseOnBlock() : this(new DeerOnBlockType())
    {
    }

    #endregion

    #region EnterpriseOnBlock members

    protected override void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
    {
      ParameterReportBuilder section = parent.NewSubSection("Block intensity");
      section.CreateItem("Finishing deer", string.Empty, _underlyingType.IsFinishing);

      // The water items are nested inside the intensity subsection rather than placed beside it.
      ParameterReportBuilder sub = section.NewSubSection("Water connectivity");
      sub.CreateItem("Deer pace fence line", string.Empty, _underlyingType.IsPaceFenceline);
      sub.CreateItem("Deer wallows visible", string.Empty, _underlyingType.IsWallows);
    }
    protected override double GetPastureUtilisationDefault()
    {
      if (_underlyingType.IsFinishing)
      {
        // Finishing raises the default by 15%, so 1.15 × 0.7 = 0.805 before GetPastureUtilisation
        // scales it by the consumed share.
        return 1.15*0.7;
      }
      return 0.7;
    }

    public override double GetDrenchInterAssessDistributionFactor()
    {
      if (_underlyingType.IsFinishing)
      {
        // Grows with the consumed share, so 60% consumed gives 1 + 60/100 = 1.6; non-finishing
        // deer keep 1.
        return 1 + 1*PercentageOfPastureConsumed/100;
      }

      return 1;
    }

    #endregion

  }
}
