/*
 * Wraps a soil drainage schema record and reads its fields through virtual properties. When the
 * record leaves pugging occurrence unspecified, the value is filled in from soil order or group
 * tables. GetCurrentProfileDrainageClass combines a caller-supplied default for the profile class
 * with that occurrence. GetDrainageSpacing turns clay content, soil depth or stock units into a
 * ratio against drain spacing. CreateParameterReport builds its section in a fixed order: profile
 * class, drain placement, hydrophobic condition, then drainage method.
 */
#pragma warning disable 1591

namespace TalbeVio.Farm.Block.Soil
{
  using System;
  using System.Collections.Generic;

  using TalbeVio.Reports;
  using TalbeVio.Schema;

  internal class SoilDrainage
  {
    /// <summary>
    /// Fallback pugging occurrence by soil order, consulted before the group table. A set soil
    /// order missing from this table makes the lookup throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<SoilOrderEnum, PugOccurenceEnum> _iDrainageClassOrder = new Dictionary<SoilOrderEnum, PugOccurenceEnum>()
        {
            { SoilOrderEnum.Allophanic, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Brown, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Gley, PugOccurenceEnum.Winterorrain },
            { SoilOrderEnum.Granular, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Melanic, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Organic, PugOccurenceEnum.Winterorrain },
            { SoilOrderEnum.Oxidic, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Pallic, PugOccurenceEnum.Winter },
            { SoilOrderEnum.Podzol, PugOccurenceEnum.Winter },
            { SoilOrderEnum.Pumice, PugOccurenceEnum.Rare },
            { SoilOrderEnum.Ultic, PugOccurenceEnum.Rare },
            { SoilOrderEnum.Recent, PugOccurenceEnum.Occasional },
            { SoilOrderEnum.Semiarid, PugOccurenceEnum.Winter }
        };

    /// <summary>
    /// Group fallback, used only when the soil order is NotSet.
    /// </summary>
    private static Dictionary<SoilGroupEnum, PugOccurenceEnum> _iDrainageClassGroup = new Dictionary<SoilGroupEnum, PugOccurenceEnum>()
        {
            { SoilGroupEnum.Sedimentary, PugOccurenceEnum.Occasional },
            { SoilGroupEnum.Volcanic, PugOccurenceEnum.Occasional },
            { SoilGroupEnum.Pumice, PugOccurenceEnum.Rare },
            { SoilGroupEnum.Podzol, PugOccurenceEnum.Winter },
            { SoilGroupEnum.Sand, PugOccurenceEnum.Rare },
            { SoilGroupEnum.Peat, PugOccurenceEnum.Winterorrain },
            { SoilGroupEnum.RecentYGEBGE, PugOccurenceEnum.Winter }
        };

    private SoilDrainageType _drainage;

    private SoilOrderEnum _soilOrder;

    private SoilGroupEnum _soilGroup;

    /// <summary>
    /// Each property reads the wrapped record on every access, so later changes to the record show
    /// through.
    /// </summary>
    public virtual Schema.DrainageClassEnum ProfileDrainageClass
    {
      get { return this.GetSchemaModel().ProfileDrainageClass; }
    }

    public virtual bool WaterTablePresent
    {
      get { return this.GetSchemaModel().WaterTablePresent; }
    }

    public virtual HydrophobicityEnum HydrophobicCondition
    {
      get { return this.GetSchemaModel().HydrophobicCondition; }
    }

    public virtual DrainageMethodEnum DrainageMethod
    {
      get { return this.GetSchemaModel().DrainageMethod; }
    }

    public virtual int ProportionDrained
    {
      get { return this.GetSchemaModel().PropDrained; }
    }

    public virtual PugOccurenceEnum PugOccurence
    {
      get { return this.GetPugOccurance(); }
    }

    public virtual DepthLayersEnum DepthToDrain
    {
      get { return this.GetSchemaModel().DepthToDrain; }
    }

    public virtual int DrainageSpacing
    {
      get { return this.GetSchemaModel().DrainSpace; }
    }

    public virtual double ArtificialWetlandArea
    {
      get { return this.GetSchemaModel().ArtificialWetlandArea; }
    }

    public virtual ArtificialWetlandConditionEnum ArtificialWetlandCondition
    {
      get { return this.GetSchemaModel().ArtificialWetlandCondition; }
    }

    public SoilDrainage()
      : this(new SoilDrainageType())
    {
    }

    /// <summary>
    /// Group and order are NotSet, so pugging falls back to Rare unless the record specifies it.
    /// </summary>
    public SoilDrainage(SoilDrainageType drainage)
      : this(drainage, SoilGroupEnum.NotSet, SoilOrderEnum.NotSet)
    {
    }

    public SoilDrainage(SoilDrainageType drainage, SoilGroupEnum soilGroup, SoilOrderEnum soilOrder)
    {
      this._drainage = drainage;
      this._soilGroup = soilGroup;
      this._soilOrder = soilOrder;
    }

    public virtual ParametersSectionReportType CreateParameterReport(string title = "Soil drainage")
    {
      var parameterReport = new ParametersSectionReportType() { Title = title };
      var paramBuilder = new ParameterReportBuilder();
      parameterReport.Add(paramBuilder.CreateItem("Profile drainage class", paramBuilder.GetXmlEnumAttributeValue(this.ProfileDrainageClass)));
      this.CreateDrainageSpacingParameterReport(parameterReport);
      parameterReport.Add(paramBuilder.CreateItem("Hydrophobic condition", string.Empty, paramBuilder.GetXmlEnumAttributeValue(this.HydrophobicCondition)));
      this.CreateDrainageMethodParameterReport(parameterReport);
      return parameterReport;
    }

    /// <summary>
    /// Starts from getDefault of the profile class and compares it with the pugging occurrence's
    /// numeric value plus 1. A specified occurrence raises a lower value to that level. With a
    /// drainage method and more than 50 in the proportionDrained argument, it also lowers a higher
    /// value. A zero result becomes 2. Example: default 4 and an occurrence valued 1 (so 2), with a
    /// method set and 60 drained, drops to 2. An unspecified occurrence applies neither limit.
    /// </summary>
    public virtual int GetCurrentProfileDrainageClass(double proportionDrained, Func<DrainageClassEnum, int> getDefault)
    {
      double currentValue = getDefault(this.ProfileDrainageClass);
      int pugOccurence = (int)this.PugOccurence + 1;
      if (this.GetSchemaModel().PugOccurenceSpecified && currentValue < pugOccurence)
      {
        currentValue = pugOccurence;
      }

      if (this.DrainageMethod != DrainageMethodEnum.None && proportionDrained > 50 && this.GetSchemaModel().PugOccurenceSpecified && currentValue > pugOccurence)
      {
        currentValue = pugOccurence;
      }

      int result = Convert.ToInt32(currentValue);
      return result != 0 ? result : 2;
    }

    /// <summary>
    /// Returns 1 unless a positive spacing is set. Otherwise z comes from clay content when a drain
    /// depth is defined, or from stock units when it is not, and is divided by the spacing.
    /// Example: soil depth 0.6 and clay 20 give 26.168 × e^(-0.728) × 2 ≈ 25.3, and spacing 10
    /// gives about 2.53.
    /// </summary>
    public double GetDrainageSpacing(double claySubSoil, double soilDepth, double stockUnits)
    {
      double result = 1;
      if (this.DrainageSpacing > 0)
      {
        double z = 0d;
        if (this.DepthToDrain != DepthLayersEnum.Undefined)
        {
          Func<double, double, double> getZ = (exp1, exp2) =>
          {
            return exp1 * Math.Exp(exp2 * claySubSoil) * 2;
          };

          if (soilDepth < 0.9)
          {
            z = getZ(26.168, -0.0364);
          }
          else
          {
            z = getZ(41.143, -0.0421);
          }
        }
        else
        {
          // Blends 60 and 20 using stockUnits as a percent: 50 gives 30 + 10 = 40.
          z = 60 * stockUnits / 100 + 20 * (1 - stockUnits / 100);
        }

        result = z / this.DrainageSpacing;
      }

      return result;
    }

    /// <summary>
    /// Adds the drain placement subsection only when a drain depth is defined.
    /// </summary>
    private void CreateDrainageSpacingParameterReport(ParametersSectionReportType parentSection)
    {
      if (this.DepthToDrain != DepthLayersEnum.Undefined)
      {
        var paramBuilder = new ParameterReportBuilder();
        var mySubItem = parentSection.CreateSubItem(string.Empty);
        var spacingSection = mySubItem.CreateSection("Drain placements");
        spacingSection.Add(paramBuilder.CreateItem("Depth to drains", ReportUnitEnum.Undefined, this.DepthToDrain));
        spacingSection.Add(paramBuilder.CreateItem("Width between drains", "m", this.DrainageSpacing));
      }
    }

    /// <summary>
    /// Order of precedence: the record's own value when specified, then soil order, then soil
    /// group, otherwise Rare.
    /// </summary>
    private PugOccurenceEnum GetPugOccurance()
    {
      if (this.GetSchemaModel().PugOccurenceSpecified)
      {
        return this.GetSchemaModel().PugOccurence;
      }

      if (this._soilOrder != SoilOrderEnum.NotSet)
      {
        return _iDrainageClassOrder[this._soilOrder];
      }

      if (this._soilGroup != SoilGroupEnum.NotSet)
      {
        return _iDrainageClassGroup[this._soilGroup];
      }

      return PugOccurenceEnum.Rare;
    }

    private SoilDrainageType GetSchemaModel()
    {
      return this._drainage;
    }

    /// <summary>
    /// Percent drained and pugging occurrence are listed only when a drainage method is set. The
    /// wetland subsection also needs a positive area and a defined condition.
    /// </summary>
    private void CreateDrainageMethodParameterReport(ParametersSectionReportType parentSection)
    {
      var paramBuilder = new ParameterReportBuilder();
      var mySubItem = parentSection.CreateSubItem(string.Empty);
      var originalSection = mySubItem.CreateSection("Drainage method");
      originalSection.Add(paramBuilder.CreateItem("Method", string.Empty, paramBuilder.GetXmlEnumAttributeValue(this.DrainageMethod)));
      if (this.DrainageMethod != DrainageMethodEnum.None)
      {
        originalSection.Add(paramBuilder.CreateItem("Percent of paddock drained", string.Empty, this.ProportionDrained));
        originalSection.Add(paramBuilder.CreateItem("Occurence of pugging damage", string.Empty, paramBuilder.GetXmlEnumAttributeValue(this.PugOccurence)));
        if (this.ArtificialWetlandArea > 0 && this.ArtificialWetlandCondition != ArtificialWetlandConditionEnum.Undefined)
        {
          var mySection = originalSection.CreateSubItem(string.Empty);
          var artificalWetlandSection = mySection.CreateSection("Artifical wetland to treat drainage outlet");
          artificalWetlandSection.Add(paramBuilder.CreateItem("Wetland area", string.Empty, this.ArtificialWetlandArea));
          artificalWetlandSection.Add(
            paramBuilder.CreateItem("Wetland condition", string.Empty, this.ArtificialWetlandCondition));
        }
      }
    }
  }
}
#pragma warning restore 1591
