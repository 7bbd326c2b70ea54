/*
 * Builds the parameter report for a pastoral block. It runs the shared block report steps and adds
 * pastoral sections: soil drainage, grass filter strip, advanced soil, pasture, previous-year lime
 * and DCD. The optional sections are added only when their inputs have values, and return null
 * otherwise. Each step appends to the inherited Sections, so the order in CreateReport is the
 * order in the report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm.Block.Fertiliser;
using TalbeVio.Model;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Pastoral
{
  internal class PastoralParameterReport : BlockParameterReport
  {
    public PastoralParameterReport(PastoralBlock block)
      : base(block)
    {
    }

    #region IReportWithParameters Members

    public override ParametersSectionItemReportType CreateReport(string title)
    {
      var report = new ParametersSectionItemReportType();

      AddSectionBlockDetails();
      AddClimate();
      AddSoilDescription();
      AddSoilDrainage();
      AddGrassFilterStrip();
      AddSoilSettings();
      AddSoilTests();
      AddAdvancedSoil();
      AddSoilPasture();
      AddSupplementRemoved();
      AddFertiliser();
      AddPreviousYearLimeApplication();
      AddIrrigation();
      AddAnimalsOnBlock();
      AddBlockDCD();
      AddEffluentApplication(Block.EffluentApplied, Block.EffluentApplied.AreaEffluent);

      report.Sections = Sections;

      return report;
    }

    protected virtual ParametersSectionReportType AddBlockDCD()
    {
      // The cast requires the block to wrap a PastoralBlockType.
      var nitrateInhibitor = ((PastoralBlockType)Block.Block).NitrateInhibitor;

      // A DCD section is added only when the nitrate inhibitor is in use. The report is built with
      // an empty enterprise list, so it covers only applications made on this block.
      if (nitrateInhibitor.IsUsed)
      {
        NewSection("Block DCD applications");

        var parameterReport = DCDModel.CreateParametersReport(nitrateInhibitor,
          new List<Enterprise.LivestockEnterprise>(), "DCD");
        return AddSection(parameterReport);
      }
      return null;

    }

    protected virtual ParametersSectionReportType AddGrassFilterStrip()
    {
      var block = (PastoralBlockType)Block.Block;
      // Without strip values no section is added and null is returned.
      if (block.GrassFilterStrip.HasValues())
      {
        return AddSection(new RiparianModel(block.GrassFilterStrip).CreateParameterReport("Riparian strips"));
      }
      return null;
    }

    protected virtual ParametersSectionReportType AddSoilDrainage()
    {
      return AddSection(Block.Soil.Drainage.CreateParameterReport("Soil drainage"));
    }

    protected virtual ParametersSectionReportType AddSoilPasture()
    {
      NewSection("Pasture");

      CreateItem("Pasture type", string.Empty, Block.TypeOfPastureApplied);
      var block = this.Block as PastoralBlock;
      var pastoralType = (Block.Block as PastoralBlockType);
      // The clover, utilisation and N content rows are shown only when one of them differs from
      // Medium clover with zero percentages. Medium, 0 and 0 shows none; Medium with 80%
      // utilisation shows all three.
      if (block.CloverLevel != CloverLevelsEnum.Medium || pastoralType.Pasture.PastureUtilisationPercentage > 0.0 || pastoralType.Pasture.NitrogenConcentrationPercentage > 0.0)
      {
        CreateItem("Clover levels", block.CloverLevel);
        CreateItem("Pasture utilisation", "%", pastoralType.Pasture.PastureUtilisationPercentage, new Func<object, object>(ZeroOrMore));
        CreateItem("Average annual pasture N content", "%", pastoralType.Pasture.NitrogenConcentrationPercentage, new Func<object, object>(ZeroOrMore));
      }

      // Monthly pasture quality is built in a separate builder, then appended as its own section.
      // Each month gets one row with its ME and digestibility.
      if (pastoralType.Pasture.AdvPastureQuality.ListOfMonths.IsNotEmpty())
      {
        ParameterReportBuilder section = new ParameterReportBuilder();
        section.NewSection("Pasture quality");
        foreach (PastureQualMonthType pastureQualMonthType in pastoralType.Pasture.AdvPastureQuality.ListOfMonths)
        {
          section.CreateItem(GetXmlEnumAttributeValue(pastureQualMonthType.Month), pastureQualMonthType.ME, pastureQualMonthType.Digestibility);
        }
        AddSection(section.CurrentSection);
      }

      return CurrentSection;
    }

    protected override ParametersSectionReportType AddSoilSettings()
    {
      // Adds the N immobilisation row to the soil settings section that the base class returns.
      var section = base.AddSoilSettings();
      var builder = new ParameterReportBuilder();
      section.Add(builder.CreateItem("N immobilisation status", Block.Soil.Settings.NImmobilisationPotential));
      return section;
    }

    protected virtual ParametersSectionReportType AddAdvancedSoil()
    {
      // The advanced soil section appears only when advanced soil data has values.
      if (Block.Soil.AdvancedSoilType.HasValues())
      {
        return AddSection(Block.Soil.CreateAdvancedSoilParameterReport());
      }
      return null;
    }

    protected override ParametersSectionReportType AddSectionBlockDetails()
    {
      // The base details come first, and the pastoral items are appended to the same current
      // section.
      base.AddSectionBlockDetails();
      var block = this.Block as PastoralBlock;
      var pastoralType = (block.Block as PastoralBlockType);

      CreateItem("Relative productivity", Block.Block.RelativeProductivity);

      CreateItem("Pasture block type", GetXmlEnumAttributeValue(pastoralType.PastureBlockType));

      CreateItem("Topography", GetXmlEnumAttributeValue(Block.Topography));

      CreateItem("Distance from coast",
                           GetXmlEnumAttributeValue(DistanceUnitEnum.Kilometres),
                           Block.DistanceFromCoast);
      CreateItem("Cultivated in last 5 years", pastoralType.PastureCultivated.ToString());

      return CurrentSection;
    }

    #endregion
  }
}
