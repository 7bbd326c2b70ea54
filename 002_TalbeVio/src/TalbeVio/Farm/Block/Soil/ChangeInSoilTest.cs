/*
 * Turns a computed change in a soil test value into a direction, an amount and a message for the
 * user. The constructor picks the rule by nutrient. For H, only the sign of the amount counts, and
 * a negative amount means pH will decrease. For other nutrients, a ±0.5 dead band applies and the
 * test is named through the nutrient lookup.
 */
using System.Xml.Serialization;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Soil
{
  internal class ChangeInSoilTest
  {
    #region Internal Classes

    public enum SoilTestChangeEnum
    {
      [XmlEnum("No change")]
      NoChange,
      [XmlEnum("Increase")]
      Increase,
      [XmlEnum("Decrease")]
      Decrease
    } 
    #endregion

    #region Properties
    public SoilTestChangeEnum Changed { get; private set; }

    public double Amount { get; private set; }

    public string Message { get; private set; }

    public NutrientEnum Nutrient { get; private set; }

    /// <summary>
    /// Only P, K, S and Mg have names here; any other nutrient except H throws when the message is
    /// built.
    /// </summary>
    private System.Collections.Generic.Dictionary<NutrientEnum, string> _nutrientAsString = new System.Collections.Generic.Dictionary<NutrientEnum, string>
                                                                                              {
                                                                                                {NutrientEnum.P, "Olsen P"},
                                                                                                {NutrientEnum.K, "QT K"},
                                                                                                {NutrientEnum.S, "Sulphate S"},
                                                                                                {NutrientEnum.Mg, "QT Mg"}
                                                                                              };
    #endregion


    #region Constructors
    /// <summary>
    /// Amount and Nutrient are assigned before the classification runs, because both helpers read
    /// them.
    /// </summary>
    public ChangeInSoilTest(NutrientEnum nutrient, double amount)
    {
      Amount = amount;
      Nutrient = nutrient;
      if(nutrient == NutrientEnum.H)
      {
        Changed = GetIncreaseDecreaseFromH();
      }
      else
      {
        Changed = GetIncreaseDecreaseFrom();
      }
    }
    #endregion

 
    /// <summary>
    /// Any nonzero amount counts as a change here; an amount of exactly zero returns NoChange and
    /// leaves Message null.
    /// </summary>
    private SoilTestChangeEnum GetIncreaseDecreaseFromH()
    {
      if(Amount < 0.0)
      {
        Message = "Gain in acidity indicates that soil pH will slowly decrease over time";
        return SoilTestChangeEnum.Decrease;
      }
      
      if(Amount > 0.0)
      {
        Message = "Gain in alkalinity (loss in acidity) indicates that soil pH will slowly increase over time";
        return SoilTestChangeEnum.Increase;
      }

      return SoilTestChangeEnum.NoChange;
    }

    private string GetNutrientText()
    {
      return _nutrientAsString[Nutrient];
    }

    private SoilTestChangeEnum GetIncreaseDecreaseFrom()
    {
      // Amounts from -0.5 to 0.5 inclusive count as no change. Example: P with -3.2 gives
      // Decrease, and the message names Olsen P and passes Abs(-3.2) = 3.2 through Round.
      if(Amount < -0.5)
      {
        Message = string.Format("{0} in {1} test of {2} units", Utils.GetEnumAttributeDescription(SoilTestChangeEnum.Decrease), GetNutrientText(), System.Math.Abs(Amount).Round());
        return SoilTestChangeEnum.Decrease;
      }
     
      if(Amount > 0.5)
      {
        Message = string.Format("{0} in {1} test of {2} units", Utils.GetEnumAttributeDescription(SoilTestChangeEnum.Increase), GetNutrientText(), System.Math.Abs(Amount).Round());
        return SoilTestChangeEnum.Increase;
      }

      // Unlike the H path, the no-change case here still sets a message.
      Message = string.Format("No change in {0} test", GetNutrientText());
      return SoilTestChangeEnum.NoChange;
    }
  }
}
