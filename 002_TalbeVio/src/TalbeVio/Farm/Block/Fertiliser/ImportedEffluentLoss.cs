/*
 * Defines how nitrogen losses from imported effluent are worked out. Each subclass turns a
 * nitrogen amount into the three losses named by the abstract methods, while the base class keeps
 * the nutrient composition and effluent form given at construction.
 */
using System.Diagnostics.Eventing.Reader;
using TalbeVio.Schema;
using TalbeVio.Nutrients;

namespace TalbeVio.Farm.Block.Fertiliser
{
  abstract class ImportedEffluentLoss
  {
    #region Data
    public CompositeNutrient Nutrients { get; private set; }
    public EffluentFormEnum Form { get; private set; }
    #endregion
    #region Constructor
    protected ImportedEffluentLoss(CompositeNutrient nutrients, EffluentFormEnum form)
    {
      Nutrients = nutrients;
      Form = form;
    }
    #endregion

    #region Methods
    public abstract double GetVolatisationLosses(double nitrogen);

    public abstract double GetDenitricationLosses(double nitrogen);

    public abstract double GetNitrateOxideLosses(double nitrogen);
    #endregion
  }

  /// <summary>
  /// Variant whose form is always Solids. It reports zero for all three losses, whatever nitrogen
  /// amount is passed in.
  /// </summary>
  class ImportedEffluentOtherLoss : ImportedEffluentLoss
  {
    public ImportedEffluentOtherLoss(CompositeNutrient nutrients)
      : base(nutrients, EffluentFormEnum.Solids)
    {
    }

    public override double GetVolatisationLosses(double nitrogen)
    {
      return 0.0;
    }

    public override double GetDenitricationLosses(double nitrogen)
    {
      return 0.0;
    }

    public override double GetNitrateOxideLosses(double nitrogen)
    {
      return 0.0;
    }

  }
}
