/*
 * Wraps a soluble fertiliser definition. It adds the analysed nutrients into the inherited
 * Nutrients total and turns that total into product weights for monthly applications. It also
 * builds a parameter report listing each nutrient. CalculateNutrients has to run before
 * AddApplication or AddUreaApplication, because both read Nutrients.
 */
using TalbeVio.Model;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;
using System;

namespace TalbeVio.Farm.Block.Fertiliser
{
  internal class SolubleFertiliserModel : FertiliserModel
  {
    private SolubleFertiliserType _fertiliser;

    public override int ID
    {
      get { return _fertiliser.ID; }
    }

    public SolubleFertiliserModel(SolubleFertiliserType soluble)
      : base(0)
    {
      this._fertiliser = soluble;
    }

    public override ParametersSectionReportType CreateParameterReport(string additionalInfo)
    {
      var report = new ParameterReportBuilder();

      ParametersSectionReportType section = report.NewSection("Souble fertiliser inputs (kg nutrient per ha) - " + additionalInfo);

      var section2 = new ParametersSectionNutrientListsReportType();
      var nutrientList = section2.NewRow();

      var nuts = new CompositeNutrient(this._fertiliser.NutrientAnalysis.ListOfNutrients);

      // Na is left out of the report, and N, P and S get fixed labels instead of their XML names.
      foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
      {
        if (nutrient != NutrientEnum.Na)
        {
          string name = report.GetXmlEnumAttributeValue(nutrient);

          switch (nutrient)
          {
            case NutrientEnum.N:
              name = "Urea N";
              break;
            case NutrientEnum.P:
              name = "Super P";
              break;
            case NutrientEnum.S:
              name = "Sulphate S";
              break;
          }
          nutrientList.Add(name, nuts[nutrient].Value);
        }
      }

      section.Add(section2);

      return section;
    }

    /// <summary>
    /// Each nutrient is divided by its fraction in the product and the results are summed; 9.3 P
    /// alone gives 9.3 / 0.093 = 100.
    /// </summary>
    public void AddApplication(FertiliserApplication application, MonthEnum month)
    {
      double weight = Nutrients[NutrientEnum.P].Value / 0.093
                  + Nutrients[NutrientEnum.Ca].Value / 0.5
                  + Nutrients[NutrientEnum.Mg].Value / 0.2
                  + Nutrients[NutrientEnum.K].Value / 0.39;

      application.AddApplication(month, weight);
    }

    public void AddUreaApplication(FertiliserApplication application, MonthEnum month)
    {
      // 46 N gives 46 / 0.46 = 100.
      double weight = Nutrients[NutrientEnum.N].Value / 0.46;
      application.AddApplication(month, weight);
    }

    /// <summary>
    /// Adds to the existing total each time, so calling it twice doubles the nutrients.
    /// </summary>
    public CompositeNutrient CalculateNutrients()
    {
      var nutrients = new CompositeNutrient(_fertiliser.NutrientAnalysis.ListOfNutrients);
      Nutrients.PlusEquals(nutrients);

      return Nutrients;
    }
  }
}
