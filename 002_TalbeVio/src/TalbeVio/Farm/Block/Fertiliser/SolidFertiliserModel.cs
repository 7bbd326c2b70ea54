/*
 * Models a solid fertiliser product from its nutrient analysis. AddApplication converts the
 * analysed nutrient forms into kilograms of product and records them against a month, and
 * AddUreaApplication does the same for urea N alone. CalculateNutrients adds the analysed amounts,
 * plus an H term, into the model's Nutrients. AddApplication reads Ca, K and P from those
 * Nutrients, so its result depends on whether CalculateNutrients has already run. A nested builder
 * writes the analysis into report rows.
 */
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Generic;

namespace TalbeVio.Farm.Block.Fertiliser
{
    class SolidFertiliserModel : FertiliserModel
    {
        private SolidFertiliserType _fertiliser;

       public override int ID
        {
            get { return _fertiliser.ID; }
        }

       public SolidFertiliserModel(SolidFertiliserType fertiliser)
            : base(0)
        {
            _fertiliser = fertiliser;
        }

       public override ParametersSectionReportType CreateParameterReport(string additionalInfo)
        {
            return new SolidParameterReportBuilder(_fertiliser).CreateParamterReportSection(additionalInfo);
        }

       public void AddApplication(FertiliserApplication application, MonthEnum month)
       {
           NutrientProductTypeNutrientAnalysis analysis = _fertiliser.NutrientAnalysis;

           // Each form's nutrient amount is divided by its nutrient fraction to give product
           // weight. For example, 9.3 kg of super P gives 100 kg of product, while elemental S
           // counts one to one.
           double kg_product = analysis.PAnalysis.P_Super_Conc / 0.093 +
                                       analysis.PAnalysis.P_DAP_Conc / 0.201 +
                                       analysis.PAnalysis.P_Rock_Conc / 0.127 +
                                       analysis.SAnalysis.S_Elemental_Conc +
                                       analysis.MgAnalysis.Serpentine / 0.2 +
                                       analysis.MgAnalysis.Oxide / 0.52 +
                                       analysis.MgAnalysis.Dolomite / 0.09 +
                                       analysis.MgAnalysis.Other / 0.15 +
                                       Nutrients[NutrientEnum.Ca].Value / 0.5 +
                                       Nutrients[NutrientEnum.K].Value / 0.39;

           // Other P and these N forms share a fraction of 0.25; for example, 5 kg of NO3 N adds
           // 20 kg of product.
           kg_product += ((analysis.PAnalysis.P_Other_Conc)+ (analysis.NAnalysis.N_OtherNH4_Conc) +
                             (analysis.NAnalysis.N_NO3_Conc) + (analysis.NAnalysis.N_Mixed_Conc))/0.25;

           // Sulphate S adds its own product weight only when the P held in Nutrients is exactly
           // zero; with any P it adds nothing here.
           if (Nutrients[NutrientEnum.P].Value == 0)
           {
               kg_product += analysis.SAnalysis.S_Sulphate_Conc / 0.18;
           }

           application.AddApplication(month, kg_product);
       }

       public void AddUreaApplication(FertiliserApplication application, MonthEnum month)
       {

           // For example, 46 kg of urea N gives 100 kg of product.
           double value = _fertiliser.NutrientAnalysis.NAnalysis.N_Urea_Conc / 0.46;
           application.AddApplication(month, value);
       }

       public CompositeNutrient CalculateNutrients()
       {
           CompositeNutrient total = new CompositeNutrient();

           // total is filled from the analysis nutrient list and only supplies Na, K and Ca below;
           // the method returns the model's Nutrients, not total.
           total.Copy(_fertiliser.NutrientAnalysis.ListOfNutrients);

           NutrientProductTypeNutrientAnalysis analysis = _fertiliser.NutrientAnalysis;

           // Every nutrient is updated with +=, so calling this method more than once adds the
           // amounts again.
           Nutrients[NutrientEnum.N].Value += analysis.NAnalysis.N_Urea_Conc + analysis.NAnalysis.N_DAP_Conc +
                                               analysis.NAnalysis.N_OtherNH4_Conc +
                                               analysis.NAnalysis.N_NO3_Conc;

           Nutrients[NutrientEnum.P].Value += analysis.PAnalysis.P_Super_Conc + analysis.PAnalysis.P_DAP_Conc +
                                               analysis.PAnalysis.P_Rock_Conc + analysis.PAnalysis.P_Other_Conc;

           Nutrients[NutrientEnum.S].Value += analysis.SAnalysis.S_Sulphate_Conc + analysis.SAnalysis.S_Elemental_Conc;

           Nutrients[NutrientEnum.Mg].Value += analysis.MgAnalysis.Serpentine + analysis.MgAnalysis.Oxide +
                                               analysis.MgAnalysis.Other;

           Nutrients[NutrientEnum.Na].Value += total[NutrientEnum.Na].Value;
           Nutrients[NutrientEnum.K].Value += total[NutrientEnum.K].Value;
           Nutrients[NutrientEnum.Ca].Value += total[NutrientEnum.Ca].Value;

           // DAP and rock P lower this value and elemental S raises it; for example, 10 kg of
           // elemental S alone gives 0.63 before rounding.
           double AlPO4_kg = analysis.PAnalysis.P_DAP_Conc * -0.032 +
                             analysis.PAnalysis.P_Rock_Conc * -0.064 +
                             analysis.SAnalysis.S_Elemental_Conc * 0.063;

           // The value is rounded with the project's Delphi-style rounding before it is added to
           // H.
           Nutrients[NutrientEnum.H].Value += Utils.SpecialDelphiRound(AlPO4_kg);

           return Nutrients;
       }

        /// <summary>
        /// Writes one solid fertiliser's analysis as rows: N forms, then P forms, then Ca, S and
        /// Na, then Mg forms with K.
        /// </summary>
        internal class SolidParameterReportBuilder : ParameterReportBuilder
        {
            private SolidFertiliserType _fertiliser;

            public SolidParameterReportBuilder(SolidFertiliserType fertiliser)
            {
                _fertiliser = fertiliser;
            }

            public ParametersSectionReportType CreateParamterReportSection(string additionalInfo)
            {
                ParametersSectionReportType parameterSectionReport = NewSection("Fertiliser nutrient forms (kg nutrient per ha) - " + additionalInfo);

                var container = new ParametersSectionNutrientListsReportType ();

                CreateNitrogenParameterReport(container);
                CreatePhosphorusParametersReport(container);

                var element = container.NewRow();
                element.Add(GetXmlEnumAttributeValue(NutrientEnum.Ca), _fertiliser.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Ca).Value);
                element.Add("Sulphate S", _fertiliser.NutrientAnalysis.SAnalysis.S_Sulphate_Conc);
                element.Add("Elemental S", _fertiliser.NutrientAnalysis.SAnalysis.S_Elemental_Conc);
                element.Add(GetXmlEnumAttributeValue(NutrientEnum.Na),_fertiliser.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Na).Value);

                element = container.NewRow();

                element.Add("serpentine Mg", _fertiliser.NutrientAnalysis.MgAnalysis.Serpentine);
                element.Add("Magnesium oxide", _fertiliser.NutrientAnalysis.MgAnalysis.Oxide);
                element.Add("Mg other", _fertiliser.NutrientAnalysis.MgAnalysis.Other);
                element.Add(GetXmlEnumAttributeValue(NutrientEnum.K), _fertiliser.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.K).Value);

                parameterSectionReport.Add(container);
                return parameterSectionReport;
            }

            private void CreateNitrogenParameterReport(ParametersSectionNutrientListsReportType container)
            {
                var element = container.NewRow();

                element.Add("Urea", _fertiliser.NutrientAnalysis.NAnalysis.N_Urea_Conc);
                element.Add("DAP", _fertiliser.NutrientAnalysis.NAnalysis.N_DAP_Conc);
                element.Add("Other NH4", _fertiliser.NutrientAnalysis.NAnalysis.N_OtherNH4_Conc);
                element.Add("NO3 Form", _fertiliser.NutrientAnalysis.NAnalysis.N_Mixed_Conc);
            }

            private void CreatePhosphorusParametersReport(ParametersSectionNutrientListsReportType container)
            {
                var element = container.NewRow();
                element.Add("Super", _fertiliser.NutrientAnalysis.PAnalysis.P_Super_Conc);
                element.Add("DAP / DCP", _fertiliser.NutrientAnalysis.PAnalysis.P_DAP_Conc);
                element.Add("RPR", _fertiliser.NutrientAnalysis.PAnalysis.P_Rock_Conc);
                element.Add("P other", _fertiliser.NutrientAnalysis.PAnalysis.P_Other_Conc);
            }
        }
    }
}
