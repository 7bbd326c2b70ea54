/*
 * Specialises the block-level livestock calculation for dairy: it stores a typed dairy block
 * record and supplies dairy values to the base class's stream, spray, utilisation and report
 * steps.
 */
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Farm.GreenHouseGas;

namespace TalbeVio.Enterprise.Dairy
{
  /// <summary>
  /// A simplified helper class to manage calculations for livestock on a specific pasture block, for Dairy type enterprises
  /// </summary>
  internal class DairyEnterpriseOnBlock : EnterpriseOnBlock
  {
    #region Fields

    private DairyOnBlockType _underlyingType;

    #endregion

    #region Properties

    public new DairyOnBlockType UnderlyingType
    {
      get { return _underlyingType; }
      // Setting the base property as well keeps base-class code, such as CreateParameterReport
      // reading the grazing percentage, on the same record.
      private set { base.UnderlyingType = value;
        _underlyingType = value;
      }
    }

    #endregion

    #region Constructor

    public DairyEnterpriseOnBlock(DairyOnBlockType underlyingType)
    {
      UnderlyingType = underlyingType;
    }

    public DairyEnterpriseOnBlock() : this(new DairyOnBlockType())
    {
    }

    #endregion

    #region EnterpriseOnBlock members

    public override double CloverBaseFactor
    {
      get { return 3.8; }
    }

    public override bool IsTransferToStreamAllowed()
    {
      // Because this is true, CalculateTransferToCampRatio subtracts the stream ratio from the
      // slope transfer, with a floor of zero.
      return true;
    }


    public override void ApplyChemicalSprayCO2(GreenHouseGasData data)
    {
      OnApplyChemicalSprayCO2(data.SprayDairyCO2);
    }

    protected override double GetPastureUtilisationDefault()
    {
    // GetPastureUtilisation scales this by the consumed share, so 40% consumed gives 0.85 × 0.4 =
    // 0.34.
    return 0.85;
    }

    protected override void CreateAdditionalParameterOptions(ParameterReportBuilder parent)
    {
      ParameterReportBuilder sub = parent.NewSubSection("Water connectivity");
      sub.CreateItem("Direct access to streams", string.Empty, _underlyingType.HasStreamAccess);
    }

    protected override bool HasStreamAccess()
    {
      return _underlyingType.HasStreamAccess;
    }


    #endregion

  }
}
