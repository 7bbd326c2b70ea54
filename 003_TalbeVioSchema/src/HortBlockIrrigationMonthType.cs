/*
 * Validates a fruit block's monthly irrigation. A method must be chosen, and frost-protection
 * months with no irrigation amount must carry frost figures within range.
 */
using System;

namespace TalbeVio.Schema
{
	public partial class HortBlockIrrigationMonthType
	{
        // validation functions

		[ValidationRequired]
		public virtual void ValidateIrrigationMethod(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			if (IrrigationMethod == HortIrrigationMethodEnum.Undefined)
			{
				SchemaValidationHelper.AddError(errorHandler, errorKeys, "HortBlockIrrigationMonthType.IrrigationMethod", string.Format("Fruit block irrigation method is required for the month of {0} is required", Month));
			}
		}

		[ValidationRequired]
		public virtual void ValidateFrost(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
			// Frost figures are checked only for frost protection with an Amount_mm of 0; any
			// other amount skips them.
			if (IrrigationMethod == HortIrrigationMethodEnum.Frostprotection && Amount_mm == 0)
			{
				if (AverageFrost_degC < 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "HortBlockIrrigationMonthType.AverageFrost_degC", string.Format("The average max frost for the month of {0} must be greater than 0", Month));
				// Both 1 and 12 hours pass.
				if (AverageFrostDuration_hrs < 1 || AverageFrostDuration_hrs > 12) SchemaValidationHelper.AddError(errorHandler, errorKeys, "HortBlockIrrigationMonthType.AverageFrostDuration_hrs", string.Format("The average hours of frost on a frosty day for the month of {0} must be between 1 and 12 hours", Month));
				// The day limit comes from DaysInMonth for 2001, a non-leap year, so a Month that
				// casts to 2 allows at most 28 days. The cast value must be 1 to 12, or
				// DaysInMonth throws ArgumentOutOfRangeException.
				if (NumberOfDaysOfFrost < 1 || NumberOfDaysOfFrost > DateTime.DaysInMonth(2001, (int)Month)) SchemaValidationHelper.AddError(errorHandler, errorKeys, "HortBlockIrrigationMonthType.NumberOfDaysOfFrost", string.Format("The average days of frost for the month of {0} must be between 1 and {1} days", Month, DateTime.DaysInMonth(2001, (int)Month)));
			}
		}
	}
}
