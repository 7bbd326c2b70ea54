/*
 * Tables of values keyed by greenhouse-gas source. The generic base is a dictionary that starts
 * either empty or with one value for every enum member. The CO2/energy subclass starts with a
 * fresh CO2EnergyData per source and can zero, copy or deeply clone its entries. It also looks up
 * an enterprise's entry and shows CO2 and energy as two separate tables in the debugger.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace TalbeVio.GreenhouseGasAndEnergy
{
  internal class GhGSourceData<T>: Dictionary<GhGSourceEnum, T> where T: new()
  {
    public GhGSourceData()
    {
    }

    /// <summary>
    /// Every key receives the same value, so for a reference type T all keys share one object.
    /// </summary>
    public GhGSourceData(T value)
    {
      foreach (GhGSourceEnum ghGSourceEnum in Enum.GetValues(typeof(GhGSourceEnum)))
      {
        Add(ghGSourceEnum, value);
      }
    }


    /// <summary>
    /// Overwrites or adds each key from the source, and keys absent there keep their values. Values
    /// are assigned rather than duplicated, so reference values end up shared.
    /// </summary>
    public void Copy(GhGSourceData<T> copyFrom)
    {
      foreach (var item in copyFrom)
      {
        this[item.Key] = item.Value;
      }

    }

    /// <summary>
    /// The base returns default(T), which is null when T is a reference type; subclasses may
    /// override it.
    /// </summary>
    public virtual T Sum()
    {
      return default(T);
    }
  }

  [DebuggerTypeProxy(typeof(GhGSourceDataCO2EnergyData.DebugView))]
  internal class GhGSourceDataCO2EnergyData : GhGSourceData<CO2EnergyData>
  {
    #region Internal Classes

    internal class DebugView
    {
      #region Data

      private GhGSourceDataCO2EnergyData _data;

      #endregion

      #region Methods
      public DebugView(GhGSourceDataCO2EnergyData obj)
      {
        _data = obj;
      }
      #endregion
      [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
      public Dictionary<string, GhGSourceDataDouble> Values
      {
        get
        {
          GhGSourceDataDouble co2 = new GhGSourceDataDouble();
          GhGSourceDataDouble energy = new GhGSourceDataDouble();
          // Splits each source's CO2EnergyData into two per-source number tables shown side by
          // side; every enum member is indexed, so a missing key makes this getter throw.
          foreach (GhGSourceEnum ghGSourceEnum in Enum.GetValues(typeof(GhGSourceEnum)))
          {
            co2[ghGSourceEnum] = _data[ghGSourceEnum].CO2;
            energy[ghGSourceEnum] = _data[ghGSourceEnum].Energy;
          }
          return new Dictionary<string, GhGSourceDataDouble>
                   {
                     {"CO2", co2},
                     {"Energy", energy},
                   };

        }
      }
    }
    #endregion

    #region Constructors
    public GhGSourceDataCO2EnergyData()
    {
      foreach (GhGSourceEnum ghGSourceEnum in Enum.GetValues(typeof(GhGSourceEnum)))
      {
        Add(ghGSourceEnum, new CO2EnergyData());
      }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Assigns the other table's objects directly, so afterwards both tables share the same
    /// CO2EnergyData instances and edits through one appear in the other.
    /// </summary>
    public void Copy(GhGSourceDataCO2EnergyData obj)
    {
      foreach (var item in obj)
      {
        this[item.Key] = item.Value;
      }
    }

    /// <summary>
    /// Changes the existing objects in place, so any table sharing them through Copy is zeroed as
    /// well.
    /// </summary>
    public void Zero()
    {
      foreach (GhGSourceEnum ghGSourceEnum in Enum.GetValues(typeof(GhGSourceEnum)))
      {
        this[ghGSourceEnum].CO2 = 0;
        this[ghGSourceEnum].Energy = 0;
      }
    }

    /// <summary>
    /// A clone whose entries are new CO2EnergyData objects holding the original's CO2 and Energy
    /// values, so changes made through one table do not show up in the other.
    /// </summary>
    public GhGSourceDataCO2EnergyData Clone()
    {
      var clone = new GhGSourceDataCO2EnergyData();
      foreach (var item in this)
      {
        clone[item.Key] = new CO2EnergyData(item.Value.CO2, item.Value.Energy);
      }
      return clone;
    }
    #endregion Methods

    #region Helper Methods
    public CO2EnergyData GetGhGSource(Enterprise.LivestockEnterprise enterprise)
    {
      // The helper maps the enterprise to its source, and the stored object itself is returned, so
      // edits to it change this table.
      return this[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)];
    }

    #endregion Helper methods
  }
}
