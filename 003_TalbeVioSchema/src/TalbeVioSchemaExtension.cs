/*
 * Adds lookup, accumulation, copy and total helpers to the XML-bound sulphur, magnesium and
 * phosphorus analysis classes, and adds validation to OrganicFertiliserType. In each analysis
 * class, an enum member selects one concentration property. The enum-based PlusEquals adds to that
 * property. The instance-based PlusEquals scales every component of another analysis and sends
 * each one through that same switch, so totals build up component by component. Validate chooses a
 * checker from OtherType, and each checker reports problems through
 * SchemaValidationHelper.AddError under a fixed key instead of throwing, so one call can report
 * several errors.
 */
using System.Linq;
using System.Xml.Serialization;

namespace TalbeVio.Schema
{
  public partial class NutrientProductTypeNutrientAnalysisSAnalysis
  {
    /// <summary>
    /// Returns a component only while its Specified flag is set and 0 otherwise, so a freshly
    /// constructed instance returns 0 for Sulphate even if the field was never touched.
    /// </summary>
    public double Get(NutrientSTypeEnum value)
    {
      switch (value)
      {
        case NutrientSTypeEnum.Sulphate:
          return s_Sulphate_ConcFieldSpecified ? s_Sulphate_ConcField : default(double);
        case NutrientSTypeEnum.Elemental:
          return S_Elemental_ConcSpecified ? s_Elemental_ConcField : default(double);
        default:
          return default(double);
      }
    }

    /// <summary>
    /// Goes through the property setter, which also marks the component Specified. Adding 0
    /// therefore still makes the attribute appear when serialized. Enum members not listed are
    /// ignored.
    /// </summary>
    public void PlusEquals(NutrientSTypeEnum property, double value)
    {
      switch (property)
      {
        case NutrientSTypeEnum.Elemental: S_Elemental_Conc += value; break;
        case NutrientSTypeEnum.Sulphate: S_Sulphate_Conc += value; break;
        default: return;
      }
    }

    public void PlusEquals(NutrientProductTypeNutrientAnalysisSAnalysis source)
    {
      PlusEquals(source, 1);
    }

    /// <summary>
    /// Reads source through getters that ignore Specified, so an unset component contributes its
    /// stored value. Example: this Sulphate 2, source Sulphate 3, factor 0.5 gives Sulphate 3.5.
    /// Both components of this instance end up Specified, and a null source throws
    /// NullReferenceException.
    /// </summary>
    public void PlusEquals(NutrientProductTypeNutrientAnalysisSAnalysis source, double multiplicationFactor)
    {
      PlusEquals(NutrientSTypeEnum.Sulphate, source.S_Sulphate_Conc * multiplicationFactor);
      PlusEquals(NutrientSTypeEnum.Elemental, source.S_Elemental_Conc * multiplicationFactor);
    }

    /// <summary>
    /// Assigns through the setters, so both components become Specified even when source had
    /// neither flag set.
    /// </summary>
    public void Copy(NutrientProductTypeNutrientAnalysisSAnalysis source)
    {
      this.S_Elemental_Conc = source.S_Elemental_Conc;
      this.S_Sulphate_Conc = source.S_Sulphate_Conc;
    }

    /// <summary>
    /// Adds the stored values and ignores Specified flags, unlike Get.
    /// </summary>
    public double Sum()
    {
      return S_Elemental_Conc + S_Sulphate_Conc;
    }
  }

  public partial class NutrientProductTypeNutrientAnalysisMgAnalysis
  {
    /// <summary>
    /// Unlike the sulphur and phosphorus Get methods, this returns the stored value without
    /// checking the Specified flag. A component hidden by setting its Specified property to false
    /// is still returned.
    /// </summary>
    public double Get(NutrientMgTypeEnum value)
    {
      switch (value)
      {
        case NutrientMgTypeEnum.Dolomite: return Dolomite;
        case NutrientMgTypeEnum.Serpentine: return Serpentine;
        case NutrientMgTypeEnum.MgOxide: return Oxide;
        case NutrientMgTypeEnum.Other: return Other;
        default:
          return 0;
      }
    }

    /// <summary>
    /// Each case writes through a setter, marking that component Specified; unlisted members are
    /// ignored.
    /// </summary>
    public void PlusEquals(NutrientMgTypeEnum property, double value)
    {
      switch (property)
      {
        case NutrientMgTypeEnum.Dolomite: Dolomite += value; break;
        case NutrientMgTypeEnum.Serpentine: Serpentine += value; break;
        case NutrientMgTypeEnum.MgOxide: Oxide += value; break;
        case NutrientMgTypeEnum.Other: Other += value; break;
        default: return;
      }
    }

    public void PlusEquals(NutrientProductTypeNutrientAnalysisMgAnalysis source)
    {
      PlusEquals(source, 1);
    }

    /// <summary>
    /// Each component is added independently, so the order of these calls does not affect the
    /// result.
    /// </summary>
    public void PlusEquals(NutrientProductTypeNutrientAnalysisMgAnalysis source, double multiplicationFactor)
    {
      PlusEquals(NutrientMgTypeEnum.Dolomite, source.Dolomite * multiplicationFactor);
      PlusEquals(NutrientMgTypeEnum.Serpentine, source.Serpentine * multiplicationFactor);
      PlusEquals(NutrientMgTypeEnum.MgOxide, source.Oxide * multiplicationFactor);
      PlusEquals(NutrientMgTypeEnum.Other, source.Other * multiplicationFactor);
    }

    public void Copy(NutrientProductTypeNutrientAnalysisMgAnalysis source)
    {
      this.Dolomite = source.Dolomite;
      this.Serpentine = source.Serpentine;
      this.Oxide = source.Oxide;
      this.Other = source.Other;
    }

    public double Sum()
    {
      return this.Serpentine + this.Oxide + this.Other + this.Dolomite;
    }
  }



    public partial class NutrientProductTypeNutrientAnalysisPAnalysis
    {
      /// <summary>
      /// Returns a component only while its Specified flag is set. None and unlisted members give
      /// 0.
      /// </summary>
      public double Get(NutrientPTypeEnum value)
      {
        switch (value)
        {
          case NutrientPTypeEnum.DAP:
            return p_DAP_ConcFieldSpecified ? P_DAP_Conc : default(double);
          case NutrientPTypeEnum.None:
            return 0;
          case NutrientPTypeEnum.Other:
            return p_Other_ConcFieldSpecified ? p_Other_ConcField : default(double);
          case NutrientPTypeEnum.Rock:
            return p_Rock_ConcFieldSpecified ? p_Rock_ConcField : default(double);
          case NutrientPTypeEnum.Super:
            return p_Super_ConcFieldSpecified ? p_Super_ConcField : default(double);
          default:
            return default(double);
        }
      }

      /// <summary>
      /// None has no concentration property, so it falls to the default case and is ignored.
      /// </summary>
      public void PlusEquals(NutrientPTypeEnum property, double value)
      {
        switch (property)
        {
          case NutrientPTypeEnum.DAP: P_DAP_Conc += value; break;
          case NutrientPTypeEnum.Other: P_Other_Conc += value; break;
          case NutrientPTypeEnum.Rock: P_Rock_Conc += value; break;
          case NutrientPTypeEnum.Super: P_Super_Conc += value; break;
          default: return;
        }
      }

      public void PlusEquals(NutrientProductTypeNutrientAnalysisPAnalysis source)
      {
        PlusEquals(source, 1);
      }

      public void PlusEquals(NutrientProductTypeNutrientAnalysisPAnalysis source, 
        double multiplicationFactor)
      {
        PlusEquals(NutrientPTypeEnum.DAP, source.P_DAP_Conc * multiplicationFactor);
        PlusEquals(NutrientPTypeEnum.Other, source.P_Other_Conc * multiplicationFactor);
        PlusEquals(NutrientPTypeEnum.Rock, source.P_Rock_Conc * multiplicationFactor);
        PlusEquals(NutrientPTypeEnum.Super, source.P_Super_Conc * multiplicationFactor);
      }

      public void Copy(NutrientProductTypeNutrientAnalysisPAnalysis source)
      {
        P_Super_Conc = source.P_Super_Conc;
        P_Rock_Conc = source.P_Rock_Conc;
        P_Other_Conc = source.P_Other_Conc;
        P_DAP_Conc = source.P_DAP_Conc;
      }

      public double Sum()
      {
        return P_Super_Conc + P_Rock_Conc + P_Other_Conc + P_DAP_Conc;
      }
    }


  public partial class OrganicFertiliserType : NutrientProductType
  {
    /// <summary>
    /// Only the five listed OtherType values trigger checks, and any other value adds no errors. If
    /// OtherType was never set, it reads as the enum's zero value.
    /// </summary>
    [ValidationRequired]
    public void Validate(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      switch (this.OtherType)
      {
        case OtherFertEnum.Dairyfactory:
          ValidateDairyFactory(errorHandler, errorKeys);
          break;
        case OtherFertEnum.CompostMulches:
          ValidateCompost(errorHandler, errorKeys);
          break;
        case OtherFertEnum.Importeddairyeffluent:
          ValidateImportedDairy(errorHandler, errorKeys);
          break;
        case OtherFertEnum.Piggeryeffluent:
          ValidatePiggery(errorHandler, errorKeys);
          break;
        case OtherFertEnum.Otherorganicmaterial:
          ValidateOtherOrganicMaterial(errorHandler, errorKeys);
          break;
        default:
          break;
      }
    }

    /// <summary>
    /// The Rate, DMContent and negative-value checks run independently of each other. The
    /// composition checks after them form a chain that reports at most one error.
    /// </summary>
    private void ValidateOtherOrganicMaterial(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (this.Rate <= 0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Other.Rate",
            "Please enter the amount of product added");


      if (this.DMContent <= 0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Other.DMContent",
            "Please enter dry matter content of organic material");


      if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Other.Nutrients",
            "Nutrient composition values must be greater than 0");

      // Totals the Value of every nutrient entry. Negatives count too, so entries 5 and -5 sum to
      // 0 and raise both the negative-value error and the empty-composition error.
      double sum = this.NutrientAnalysis.ListOfNutrients.Sum(p => p.Value);

      // InorganicN is checked only when the sum is non-zero and at most 90. Example: sum 95 with
      // InorganicN 120 reports only the 90% error.
      if (sum == 0)
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.Other.Nutrients",
          "Please enter nutrient composition (%)");
      else if (sum > 90)
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.Other.Nutrients",
          "The total nutrient concentrations must be less than or equal to 90%");
      else if (this.InorganicN > 100)
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.Other.InOrganicN",
          "Percentage of N in inorganic form must be 100% or lower");
    }

    /// <summary>
    /// Piggery effluent has no Rate or DMContent checks; only the nutrient loadings are tested, and
    /// the two checks are independent.
    /// </summary>
    private void ValidatePiggery(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
        SchemaValidationHelper.AddError(errorHandler, errorKeys,
          "OrganicFertiliserType.Piggery.Nutrients", "Loading rates must be greater than 0");

      var sum = NutrientAnalysis.ListOfNutrients.Sum(p => p.Value);
      if (sum == 0.0)
        SchemaValidationHelper.AddError(errorHandler, errorKeys,
          "OrganicFertiliserType.Piggery.Nutrients", "Enter loading rates for imported farm dairy effluent");
    }

    private void ValidateImportedDairy(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      // Only Untreated is rejected. If EffForm was never set, it reads as the enum's zero value.
      if (this.EffForm == EffluentFormEnum.Untreated)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.ImportedDairy.Form",
            "Imported dairy effluent fertiliser must be one of Slurry/Liquids or Solids");

      if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.ImportedDairy.Nutrients",
            "Loading rates must be greater than 0");

      var sum = NutrientAnalysis.ListOfNutrients.Sum(p => p.Value);
      if (sum == 0.0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.ImportedDairy.Nutrients",
            "Enter loading rates for imported farm dairy effluent");
    }

    /// <summary>
    /// Rate must be positive, DMContent must lie in 1 to 100, and the composition must be non-zero
    /// and at most 90 in total.
    /// </summary>
    private void ValidateCompost(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      if (this.Rate <= 0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.Rate",
            "Please enter the amount of compost added");

      if (this.DMContent <= 0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.DMContent",
            "Please enter dry matter content of compost");
      else if (this.DMContent > 100)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.DMContent",
            "Maximum dry matter content of compost is 100% or lower");

      var sum = this.NutrientAnalysis.ListOfNutrients.Sum(p => p.Value);

      // The chain ranks negative values above an empty or excessive total, so at most one
      // composition error is reported. Example: values 5 and -5 report only the negative-value
      // error.
      if (NutrientAnalysis.ListOfNutrients.HasNegativeValues())
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.Nutrients",
            "Nutrient composition values must be greater than 0");

      else if (sum == 0.0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.Nutrients",
            "Please enter nutrient composition (%)");

      else if (sum > 90)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.Compost.Nutrients",
            "The total nutrient concentrations must be less than or equal to 90%");
    }

    /// <summary>
    /// Dairy factory effluent is described either by nutrient loadings or by Source plus Rate.
    /// Which branch runs depends on whether any non-zero loading total is present.
    /// </summary>
    private void ValidateDairyFactory(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
    {
      var sum = this.NutrientAnalysis.ListOfNutrients.Sum(p => p.Value);

      // The loadings branch returns early and skips every Source and Rate check. An error needs
      // all three conditions at once: Source set, Rate above 0 and total above 20. Example: total
      // 25 with Source None passes.
      if (!this.NutrientAnalysis.ListOfNutrients.IsEmpty() && sum != 0.0)
      {
        if (this.Source != FactoryEffluentEnum.None && this.Rate > 0 && sum > 20.0)
        {//both loading and source/rate options are selected
          var errorMsg =
            "Total concentration of nutrients in dairy factory effluent must be less or equal to 20%.  This could also indicate that both loading and source are entered - enter either loading or source and rate option only";
          SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.DairyFactory.Nutrients",
            errorMsg);
        }
        return;
      }

      // With no loadings, the missing Source is the only error reported, because of the return.
      if (this.Source == FactoryEffluentEnum.None)
      {
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.DairyFactory.Nutrients",
          "Please enter effluent loading values");
        return;
      }

      // Userdefined relies on loadings, and this point is reached only when there are none, so it
      // is always an error here.
      if (this.Source == FactoryEffluentEnum.Userdefined)
        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OrganicFertiliserType.DairyFactory.Source",
          "User-defined option is selected for Dairy factory Organic fertiliser but no nutrients are available");


      // Only exactly 0 is rejected, so a negative Rate passes this check.
      if (this.Rate == 0)
        SchemaValidationHelper.AddError
          (errorHandler, errorKeys, "OrganicFertiliserType.DairyFactory.Rate",
            "Please enter the annual effluent application rate");
    }
  }
}
