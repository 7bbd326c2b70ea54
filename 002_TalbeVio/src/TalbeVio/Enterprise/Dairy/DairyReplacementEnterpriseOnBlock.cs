/*
 * Adapts a DairyReplacementOnBlockType record to the EnterpriseOnBlock base with fixed values:
 * clover base factor 3.7, pasture utilisation default 0.75, and stream transfer allowed. The
 * record's HasStreamAccess flag drives both the base class's stream check and the water
 * connectivity line in the parameter report.
 */
#pragma warning disable 1591

namespace TalbeVio.Enterprise.Dairy
{
  using TalbeVio.Reports;

  internal class DairyReplacementEnterpriseOnBlock : EnterpriseOnBlock
  {
    private TalbeVio.Schema.DairyReplacementOnBlockType _underlyingType;

    public TalbeVio.Schema.DairyReplacementOnBlockType UnderlyingType
    {
      get
      {
        return this._underlyingType;
      }

      // Also sets the base property, so both views hold the same record.
      private set
      {
        base.UnderlyingType = value;
        this._underlyingType = value;
      }
    }

    public override double CloverBaseFactor
    {
      get
      {
        return 3.7;
      }
    }

    public DairyReplacementEnterpriseOnBlock(TalbeVio.Schema.DairyReplacementOnBlockType underlyingType)
    {
      this.UnderlyingType = underlyingType;
    }

    /// <summary>
    /// Starts from a newly constructed schema record.
    /// </summary>
    public DairyReplacementEnterpriseOnBlock()
            : this(new Schema.DairyReplacementOnBlockType())
    {
    }

    protected override double GetPastureUtilisationDefault()
    {
      return 0.75;
    }

    protected override void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
    {
      ParameterReportBuilder water = parent.NewSubSection("Water connectivity");
      water.CreateItem("Direct access to streams", string.Empty, this._underlyingType.HasStreamAccess);
    }

    public override bool IsTransferToStreamAllowed()
    {
      return true;
    }

    protected override bool HasStreamAccess()
    {
      return this._underlyingType.HasStreamAccess;
    }
  }
}
