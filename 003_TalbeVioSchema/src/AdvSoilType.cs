/*
 * Holds the validation rules for the advanced soil settings. Each rule reports a problem through
 * SchemaValidationHelper.AddError under a key and message rather than throwing. A value of zero,
 * or an enum of None, is read as not entered, so ranges are checked only once a value is set; the
 * Specified flags are not read here. The private Has helpers group the fields into organic matter
 * status, rate of C change, measured C content and soil moisture, and both the validators and
 * HasValues use them.
 */
namespace TalbeVio.Schema
{
	public partial class AdvSoilType
	{
		/// <summary>
		/// Once any measured C field is set, final content, years and method are all required, so
		/// setting only InitialCContent to 2.5 adds three missing-value errors.
		/// </summary>
		[ValidationRequired]
		public void ValidateOrganicMatterLevels(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
		{
      if (HasMeasuredCValues())
      {
        if (FinalCContent <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.FinalContent", "Final carbon content is required if specifying measured C content data");
        if (NumYearsChange <= 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.NumberOfYears", "The number of years changed is required if specifying measured C content data");
        if (CMeasurementMethod == CMeasurementMethodEnum.None) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.MeasurementMethod", "A Measurement method is required if specifying measured C content data");

        // Only one of the three carbon inputs may be used. Because of the else-if, a clash with
        // both other inputs adds only the OM status error.
        if (HasOrganicSoilMatterValues()) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.SingleMeasurement", "OM status has been entered as well as a C measurement technique.  Only one set of data is required");
        else if (HasRateOfChangeOfCValues()) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.SingleMeasurement", "A C measurement technique has been entered as well as rate of C change.  Only one set of data is required");
      }
      else if (HasOrganicSoilMatterValues() && HasRateOfChangeOfCValues())
      {
        // Without measured C data, the clash check is left to OM status against rate of change.
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.SingleMeasurement", "OM status has been entered as well as rate of C change.  Only one set of data is required");
      }

		}

	  /// <summary>
	  /// A QTpH of 0 is skipped; 3 and 11 themselves pass, while 2.9 or 11.5 adds an error.
	  /// </summary>
	  [ValidationRequired]
	  public void ValidateQTpH(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
	  {
	    if (QTpH > 0)
	    {
	      if (QTpH < 3 || QTpH > 11) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.QTpH", "Soil QTpH must be between 3 and 11 inclusive for advanced soil options");
	    }
	  }

	  /// <summary>
	  /// A zero bulk density is skipped; 150 adds an error, and 200 and 2000 pass.
	  /// </summary>
	  [ValidationRequired]
	  public void ValidateBulkDensity(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
	  {
	    if (BulkDensity > 0)
	    {
        if (BulkDensity < 200 || BulkDensity > 2000) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.BulkDensity", "Soil Bulk density must be between 200 and 2000 kg/mg3 inclusive for advanced soil options");
	    }
	  }

    /// <summary>
    /// Runs once any of the three moisture values is above zero, so all three become required
    /// together. The else-if chain adds at most one wilting point error; equal wilting point and
    /// field capacity pass, but 20 against 15 fails.
    /// </summary>
    [ValidationRequired]
    public void ValidateWiltingPoint(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (HasSoilMoistureValues())
      {
        if(WiltingPoint==0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.WiltingPoint", "Soil moisture content at wilting poing must be greater than zero");
        else if(WiltingPoint>50) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.WiltingPoint", "Soil moisture content at wilting point must be less than or equal to 50 mm/100 mm soil depth");
        else if(WiltingPoint>FieldCapacity) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.WiltingPoint", "Soil moisture content at wilting point must be less than soil moisture content at field capcity");
      }
    }

    /// <summary>
    /// Uses the same one-error chain, so the values must not drop from wilting point through field
    /// capacity to saturation.
    /// </summary>
    [ValidationRequired]
    public void ValidateFieldCapacity(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (HasSoilMoistureValues())
      {
        if (FieldCapacity == 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.FieldCapacity", "Soil moisture content at field capacity must be greater than zero");
        else if (FieldCapacity > 80) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.FieldCapacity", "Soil moisture content at field capacity must be less than or equal to 80 mm/100 mm soil depth");
        else if (FieldCapacity > Saturation) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.FieldCapacity", "Soil moisture content at field capacity must be less than soil moisture content at saturation");
      }
    }

    [ValidationRequired]
    public void ValidateSaturation(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (HasSoilMoistureValues())
      {
        if (Saturation == 0) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.Saturation", "Soil moisture content at saturation must be greater than zero");
        else if (Saturation > 100) SchemaValidationHelper.AddError(errorHandler, errorKeys, "AdvSoilType.Saturation", "Soil moisture content at saturation must be less than or equal to 100 mm/100 mm soil depth");
      }
    }

	  private bool HasSoilMoistureValues()
	  {
	    return WiltingPoint > 0 || FieldCapacity > 0 || Saturation > 0;
	  }

		private bool HasOrganicSoilMatterValues()
		{
			// Nochange and None both count as no organic matter status entered.
			return OMStatus != OMStatusEnum.Nochange && OMStatus != OMStatusEnum.None;
		}

		private bool HasRateOfChangeOfCValues()
		{
			return ROCOfC > 0.0;
		}

		private bool HasMeasuredCValues()
		{
			// Any one of the four measured C fields being set triggers the full completeness
			// check.
			return NumYearsChange > 0 || CMeasurementMethod != CMeasurementMethodEnum.None || FinalCContent > 0.0 || InitialCContent > 0.0;
		}

		public bool HasValues()
		{
			// True when any part of the advanced soil data is entered, using the same
			// zero-means-unset tests as the validators.
			return HasOrganicSoilMatterValues()
				|| HasMeasuredCValues()
				|| HasRateOfChangeOfCValues()
				|| BulkDensity > 0
				|| CarbonPercent > 0.0
				|| ClayPercent > 0
				|| QTpH > 0.0
				|| StrucInteg > 0.0 
        || SubSoilPercent > 0
        || HasSoilMoistureValues();
		}
	}
}
