/*
 * Wraps a block's effluent application schema object and exposes its fields as read-only
 * properties, passing list references and method calls straight through. Only AreaEffluent adds
 * logic of its own.
 */
using System.Collections.Generic;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Effluent
{
  public class EffluentApplication
  {
    #region Data

    /// <summary>
    /// Set once in the constructor and read by every property, so a null argument makes each getter
    /// throw.
    /// </summary>
    private readonly BlockEffluentApplicationType _application;
    #endregion Data

    /// <summary>
    /// Returns the schema object's own list, so changes made to it alter the wrapped application.
    /// </summary>
    public List<SolidEffluentAppType> SolidApplications
    {
      get { return _application.ListOfSolidEffApps; }
    }

    public bool DairyLiquid      {
      get { return _application.LiquidEffluentFromDairy; }
    }

    public bool WinteringPadLiquid
    {
      get { return _application.LiquidEffluentFromWP; }
    }

    public EffluentAppRatesEnum ApplicationDepth
    {
      get { return _application.ApplicationDepth; }
    }

    public bool  ActiveManagement
    {
      get { return _application.ActiveManagement; }
    }

    public double AreaEffluent
    {
      get
      {
        // A stored area equal to zero within AlmostEquals tolerance falls back to 100; e.g. 0
        // gives 100, while 40 gives 40.
        if (_application.AreaEffluent.AlmostEquals(0.0) == false)
        {
          return _application.AreaEffluent;
        }
        return  100;
      }
    }

    public bool DairyImported
    {
      get { return _application.EffImportDairy; }
    }

    public bool PigImported
    {
      get { return _application.EffImportPig; }
    }

    public List<MonthEnum> MonthsApplied
    {
      get { return _application.ListOfMonthsEffluentApplied; }
    }

    #region Constructors
    public EffluentApplication(BlockEffluentApplicationType application)
    {
      _application = application;
    }
    #endregion

    #region Methods
    public bool UseMonthlyApplication()
    {
     return _application.UseMonthlyApplication();
    }

    public bool IsLiquidEffluentApplied()
    {
      return _application.IsLiquidEffluentApplied();
    }
    #endregion Methods
  }
}
