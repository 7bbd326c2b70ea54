/*
 * Accumulates imported effluent nutrients in three groups: dairy by form, piggery by form, and
 * other. It also sums the nitrogen losses each addition produces. Add routes a loss into a group
 * by its runtime type and clears the cached Imported total. Zero resets everything. The Imported
 * total combines only the dairy and piggery groups.
 */
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using System;
using System.Collections.Generic;

namespace TalbeVio.Farm.Block.Fertiliser
{
  internal class FertiliserEffluentBudget
  {
    private CompositeNutrient _other;
    private CompositeNutrient _imported;

    /// <summary>
    /// Dairy holds only Solids and Liquids; piggery also holds Untreated.
    /// </summary>
    private Dictionary<EffluentFormEnum, CompositeNutrient> _dairy;
    private Dictionary<EffluentFormEnum, CompositeNutrient> _piggery;

    public CompositeNutrient Other { get { return CompositeNutrient.InstanceOf(ref _other); } }
    /// <summary>
    /// Imported is computed on first read and then cached until the budget changes.
    /// </summary>
    public CompositeNutrient Imported
    {
      get
      {
        if (_imported == null)
        {
          _imported = GetImported();
        }
        return _imported;
      }
    }

    public double Volatisation { get; private set; }
    public double Dentrification { get; private set; }
    public double NitrateOxide { get; private set; }

    /// <summary>
    /// Volatilisation is a nitrogen loss, so every other nutrient has none.
    /// </summary>
    public double VolatisationOf(NutrientEnum nutrient)
    {
      return nutrient == NutrientEnum.N ? Volatisation : 0;
    }

    public FertiliserEffluentBudget()
    {
      _dairy = new Dictionary<EffluentFormEnum, CompositeNutrient>{
      {EffluentFormEnum.Solids, new CompositeNutrient()},
      {EffluentFormEnum.Liquids, new CompositeNutrient()}
    };

      _piggery = new Dictionary<EffluentFormEnum, CompositeNutrient>{
      {EffluentFormEnum.Untreated, new CompositeNutrient()},
      {EffluentFormEnum.Solids, new CompositeNutrient()},
      {EffluentFormEnum.Liquids, new CompositeNutrient()}
    };
    }

    /// <summary>
    /// Clears the cached Imported total as well, so the next read recomputes it from the emptied
    /// groups.
    /// </summary>
    public void Zero()
    {
      Volatisation = 0;
      Dentrification = 0;
      NitrateOxide = 0;
      _imported = null;

      Other.Zero();

      foreach (var nutrient in _dairy)
      {
        nutrient.Value.Zero();
      }
      foreach (var nutrient in _piggery)
      {
        nutrient.Value.Zero();
      }
    }

    /// <summary>
    /// A dairy loss must use the Solids or Liquids form, because the dairy dictionary has no other
    /// key. A loss of any other class throws. Only the nitrogen in this addition feeds the three
    /// loss calculations, and each result is added to its running total.
    /// </summary>
    public void Add(ImportedEffluentLoss losses)
    {
      double nitrogen = 0;
      _imported = null;

      if (losses is ImportedEffluentDairyLoss)
      {
        nitrogen = AddNutrientsAndGetNitrogen(_dairy[losses.Form], losses.Nutrients);
      }
      else if (losses is ImportedEffluentPiggeryLoss)
      {
        nitrogen = AddNutrientsAndGetNitrogen(_piggery[losses.Form], losses.Nutrients);
      }
      else if (losses is ImportedEffluentOtherLoss)
      {
        nitrogen = AddNutrientsAndGetNitrogen(Other, losses.Nutrients);
      }
      else
      {
        throw new NotImplementedException(String.Format("Unknown Imported effluent loss class {0}",
          losses.ToString()));
      }

      Volatisation += losses.GetVolatisationLosses(nitrogen);
      Dentrification += losses.GetDenitricationLosses(nitrogen);
      NitrateOxide += losses.GetNitrateOxideLosses(nitrogen);
    }

    /// <summary>
    /// Adds dairy and piggery amounts for each nutrient; the Other group is not part of this total.
    /// </summary>
    public CompositeNutrient GetImported()
    {
      CompositeNutrient result = new CompositeNutrient();

      foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
      {
        result[nutrient].Value = GetImportedDairy(nutrient) + GetImportedPiggery(nutrient);
      }

      return result;
    }

    public CompositeNutrient GetImportedDairy(EffluentFormEnum form)
    {
      return _dairy[form];
    }

    public double GetImportedDairy(NutrientEnum nutrient)
    {
      double value = 0;

      // The ContainsKey check skips forms that have no dairy entry, such as Untreated.
      foreach (EffluentFormEnum form in Enum.GetValues(typeof(EffluentFormEnum)))
      {
        if (_dairy.ContainsKey(form))
        {
          value += _dairy[form][nutrient].Value;
        }
      }

      return value;
    }

    public CompositeNutrient GetImportedPiggery(EffluentFormEnum form)
    {
      return _piggery[form];
    }

    public double GetImportedPiggery(NutrientEnum nutrient)
    {
      double value = 0;

      // Unlike the dairy sum, this has no key check, so it needs a piggery entry for every
      // EffluentFormEnum value.
      foreach (EffluentFormEnum form in Enum.GetValues(typeof(EffluentFormEnum)))
      {
        value += _piggery[form][nutrient].Value;
      }

      return value;
    }

    /// <summary>
    /// Adds right into left in place and returns the nitrogen of right only, not the new total.
    /// </summary>
    private double AddNutrientsAndGetNitrogen(CompositeNutrient left, CompositeNutrient right)
    {
      left.PlusEquals(right);
      return right[NutrientEnum.N].Value;
    }
  }
}
