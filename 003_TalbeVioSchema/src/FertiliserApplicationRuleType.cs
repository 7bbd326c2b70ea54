/*
 * Adds a product reference that is left out of the XML, and a check that the rule's months are
 * usable. Fertiliser products, and lime for the previous year, skip the check. Otherwise an empty
 * month list, or an Undefined month, adds an error.
 */
using System.Xml.Serialization;
using System.Linq;

namespace TalbeVio.Schema
{
	public partial class FertiliserApplicationRuleType
	{
		[XmlIgnore]
		public NutrientProductType NutrientProduct { get; set; }

    [ValidationRequired]
    public virtual void ValidateMonthOfApplication(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (NutrientProduct is FertiliserProductType) return;
      if (NutrientProduct is LimeType && (NutrientProduct as LimeType).ForPreviousYear) return;
			// The list getter creates an empty list when none is set, so this is null for an empty
			// list; a null NutrientProduct also reaches here.
			FertiliserApplicationMonthType month = ListOfFertAppMonths.FirstOrDefault();

      if (month == null)
      {
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "FertiliserApplicationRuleType.MonthsRequired",
                                        string.Format("There are no months specified for fertiliser application rule with ID {0}", ID));
      }
      else
      {
        foreach (FertiliserApplicationMonthType fertAppMonth in ListOfFertAppMonths)
        {
          if (fertAppMonth.Month == MonthEnum.Undefined)
          {
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "FertiliserApplicationRuleType.MonthsRequired",
                                            string.Format("Month {0} is invalid for fertiliser application rule with ID {1}", fertAppMonth.Month, ID));
            // Stops at the first Undefined month, so each rule gets at most one such error.
            break;
          }
        }
      }
    }
	}
}
