/*
 * Converts an organic fertiliser definition into the nutrients it supplies, inorganic and organic
 * nitrogen figures, a loss model and a weighted rate for applications. CalculateNutrients resets
 * that state, dispatches on OtherType to one of four calculations that fill the base Nutrients,
 * and returns them. AddApplication passes on the weighted rate, so it must follow
 * CalculateNutrients. The nested builder turns the same fertiliser into a parameter report
 * section, choosing its content by the same OtherType values.
 */
namespace TalbeVio.Farm.Block.Fertiliser
{
    using TalbeVio.Generic.ErrorHandling.Exceptions;
    using TalbeVio.Nutrients;
    using TalbeVio.Reports;
    using TalbeVio.Schema;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class OrganicFertiliserModel : FertiliserModel
    {
        public override int ID
        {
            get
            {
                return _fertiliser.ID;
            }
        }

        /// <summary>
        /// Set only by the calculation methods, so it stays null until CalculateNutrients has run.
        /// Its concrete type depends on the fertiliser kind.
        /// </summary>
        private ImportedEffluentLoss _losses;
        public ImportedEffluentLoss EffluentLosses
        {
            get
            {
                return _losses;
            }

            private set
            {
                _losses = value;
            }
        }

        /// <summary>
        /// Derived from the N value held in Nutrients at calculation time, and reset to 0 on every
        /// CalculateNutrients call.
        /// </summary>
        public double InOrganicNitrogen
        {
            get;
            private set;

        }

        public double OrganicConcentrationNitrogen
        {
            get;
            private set;

        }

        private OrganicFertiliserType _fertiliser;
        /// <summary>
        /// Weighted rate handed to each application. Only the compost/other and dairy factory paths
        /// set it, so piggery and imported dairy effluent pass 0.
        /// </summary>
        private double _otherRateWeighted;

        public OrganicFertiliserModel(OrganicFertiliserType fertiliser, double area)
            : base(area)
        {
            _fertiliser = fertiliser;
        }

        public override ParametersSectionReportType CreateParameterReport(string additionalInfo)
        {
            var report = new OrganicParameterReportBuilder(_fertiliser);

            return report.CreateParamterReportSection(additionalInfo);
        }

        /// <summary>
        /// Uses the rate from the last CalculateNutrients call; if called before one, it passes 0,
        /// the field's default.
        /// </summary>
        public void AddApplication(FertiliserApplication application, MonthEnum month)
        {
            application.AddApplication(month, _otherRateWeighted);
        }

        public CompositeNutrient CalculateNutrients()
        {
            // Cleared first so that a recalculation, or a kind that leaves a value unset, does not
            // keep figures from a previous call.
            InOrganicNitrogen = 0D;
            OrganicConcentrationNitrogen = 0D;
            _otherRateWeighted = 0D;

            switch (_fertiliser.OtherType)
            {
                case OtherFertEnum.CompostMulches:
                case OtherFertEnum.Otherorganicmaterial:
                    CalculateCompostAndOtherEffluent();
                    break;

                case OtherFertEnum.Dairyfactory:
                    CalculateDairyFactory();
                    break;

                case OtherFertEnum.Piggeryeffluent:
                    CalculatePiggeryEffluent();
                    break;

                case OtherFertEnum.Importeddairyeffluent:
                    CalculateImportedDairyEffluent();
                    break;

                default:
                    // Any OtherType not listed above throws, so a new kind needs a case here and
                    // another in the report builder's switch.
                    throw new NotSupportedException("The following organic fertiliser [" + _fertiliser.OtherType.ToString() + "] is not currently supported in this model");

            }

            return Nutrients;
        }

        private void CalculateCompostAndOtherEffluent()
        {
            // Rate times 1000 divided by Area, so Area must be non-zero. For example, Rate 10 on
            // Area 5 gives 2000, and a DMContent of 40 then gives 0.4 × 2000 = 800.
            _otherRateWeighted = _fertiliser.Rate * 1000 / Area;

            var DMContent = ((double)_fertiliser.DMContent / 100D) * _otherRateWeighted;

            foreach (var nutrient in _fertiliser.NutrientAnalysis.ListOfNutrients)
            {
                // Each non-N nutrient becomes the dry-matter amount times its percentage, so P at
                // 2 with 800 gives 16. N is set to 0 here and carried separately as
                // OrganicConcentrationNitrogen.
                if (nutrient.Nutrient != NutrientEnum.N)
                    Nutrients[nutrient.Nutrient].Value = DMContent * nutrient.Value / 100D;
                else
                    Nutrients[nutrient.Nutrient].Value = 0D;
            }

            OrganicConcentrationNitrogen = _fertiliser.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.N).Value;

            // Only other organic material gets an inorganic N figure; compost keeps the 0 set at
            // the start of CalculateNutrients.
            if (_fertiliser.OtherType == OtherFertEnum.Otherorganicmaterial)
            {
                InOrganicNitrogen = Nutrients[NutrientEnum.N].Value * (double)_fertiliser.InorganicN / 100D;
            }

            // Runs for both compost and other organic material, and throws a validation error when
            // the analysis percentages add up to more than 90.
            OrganicValidation(_fertiliser.NutrientAnalysis.ListOfNutrients, this.InOrganicNitrogen, this.OrganicConcentrationNitrogen);

            EffluentLosses = new ImportedEffluentOtherLoss(Nutrients);
        }

        private void CalculateDairyFactory()
        {
            if (_fertiliser.Source != FactoryEffluentEnum.Userdefined)
            {
                // For standard sources, the weighted rate is Rate times 5.6 percent, so Rate 100
                // gives 5.6. Each NutrientEnum member is then Rate times the source's value
                // divided by 100.
                _otherRateWeighted = _fertiliser.Rate * 5.6D / 100D;

                CompositeNutrient source = null;

                if (_fertiliser.Source == FactoryEffluentEnum.Userdefined)
                {
                    source = new CompositeNutrient(_fertiliser.NutrientAnalysis.ListOfNutrients);
                }
                else
                {
                    source = Effluent.EffluentSystem.GetEffluentSourceData(_fertiliser.Source);
                }

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    Nutrients[nutrient].Value = _fertiliser.Rate * source[nutrient].Value / 100D;
                }
            }
            else
            {
                // For user-defined effluent, the weighted rate is the analysis N value divided by
                // 0.0014, so 0.7 gives 500. The analysis values are then divided by Area, with N
                // again set to 0.
                _otherRateWeighted = _fertiliser.NutrientAnalysis.ListOfNutrients.Find(p => p.Nutrient == NutrientEnum.N).Value / 0.0014D;

                foreach (var nutrient in _fertiliser.NutrientAnalysis.ListOfNutrients)
                {
                    if (nutrient.Nutrient != NutrientEnum.N)
                        Nutrients[nutrient.Nutrient].Value = nutrient.Value / Area;
                    else
                        Nutrients[nutrient.Nutrient].Value = 0D;
                }
            }

            EffluentLosses = new ImportedEffluentOtherLoss(Nutrients);
            // Both dairy factory branches share this loss model and the fixed 2.5 concentration.
            // Inorganic N is 80% of whatever N value Nutrients holds at this point.
            OrganicConcentrationNitrogen = 2.5D;
            InOrganicNitrogen = Nutrients[NutrientEnum.N].Value * 0.8D;
        }

        private void CalculatePiggeryEffluent()
        {
            // Analysis values are treated as loadings, so each non-N nutrient is divided by Area;
            // for example, P of 50 on Area 10 gives 5.
            foreach (var nutrient in _fertiliser.NutrientAnalysis.ListOfNutrients)
            {
                if (nutrient.Nutrient != NutrientEnum.N)
                    Nutrients[nutrient.Nutrient].Value = nutrient.Value / Area;
                else
                    Nutrients[nutrient.Nutrient].Value = 0D;
            }

            //Adjust for liquids OR inorganic N
            if (_fertiliser.EffForm == EffluentFormEnum.Liquids)
            {
                // In each branch, inorganic N is taken from the current N value before N is
                // replaced by a multiple of P, so swapping the two statements changes the result.
                OrganicConcentrationNitrogen = 2.5D;
                InOrganicNitrogen
                = Nutrients[NutrientEnum.N].Value * 0.68D;
                // N becomes P times -0.69 (that is, -0.23 × 3); for example, P of 5 gives -3.45.
                Nutrients[NutrientEnum.N].Value
                = Nutrients[NutrientEnum.P].Value * -0.23D * 3D;
            }
            else if (_fertiliser.EffForm == EffluentFormEnum.Untreated)
            {
                // Untreated effluent uses a lower organic concentration and a 12% inorganic
                // factor. N becomes P times -0.105, so P of 5 gives -0.525.
                OrganicConcentrationNitrogen = 0.5D;
                InOrganicNitrogen
                = Nutrients[NutrientEnum.N].Value * 0.12D;
                Nutrients[NutrientEnum.N].Value
                = Nutrients[NutrientEnum.P].Value * -0.105D;
            }
            else // Default to screened effluent
            {
                // Any other form, Solids included, is treated as screened effluent: the same
                // N-from-P factor as liquids, but 56% inorganic.
                OrganicConcentrationNitrogen = 2.5D;
                InOrganicNitrogen
                = Nutrients[NutrientEnum.N].Value * 0.56D;
                Nutrients[NutrientEnum.N].Value
                = Nutrients[NutrientEnum.P].Value * -0.23D * 3D;
            }

            // The form passed here decides the piggery loss source: Liquids as liquids, Solids as
            // screen, and anything else as pond.
            EffluentLosses = new ImportedEffluentPiggeryLoss(Nutrients, _fertiliser.EffForm);
        }

        private void CalculateImportedDairyEffluent()
        {
            foreach (var nutrient in _fertiliser.NutrientAnalysis.ListOfNutrients)
            {
                if (nutrient.Nutrient != NutrientEnum.N)
                    Nutrients[nutrient.Nutrient].Value = nutrient.Value / Area;
                else
                    Nutrients[nutrient.Nutrient].Value = 0D;
            }

            // Set before the form check, so it stays 2.5 even when an unsupported form then
            // throws.
            OrganicConcentrationNitrogen = 2.5D;
            //Adjust for either raw or settled
            if (_fertiliser.EffForm == EffluentFormEnum.Untreated)
            {
                // Untreated effluent uses 25% inorganic and N from P at -0.23. Liquids use 10% and
                // -0.105. Any other form throws NotImplementedException before a loss model is
                // assigned.
                InOrganicNitrogen
                = Nutrients[NutrientEnum.N].Value * 0.25D;
                Nutrients[NutrientEnum.N].Value
                = Nutrients[NutrientEnum.P].Value * -0.23D;
            }
            else if (_fertiliser.EffForm == EffluentFormEnum.Liquids)
            {
                InOrganicNitrogen
                = Nutrients[NutrientEnum.N].Value * 0.1D;
                Nutrients[NutrientEnum.N].Value
                = Nutrients[NutrientEnum.P].Value * -0.105D;
            }
            else
            {
                throw new NotImplementedException(string.Format("{0} effluent form not supported for dairy fertiliser", _fertiliser.EffForm));
            }

            EffluentLosses = new ImportedEffluentDairyLoss(Nutrients, _fertiliser.EffForm);
        }

        private void OrganicValidation(List<NutrientItemType> nutrients, double inorganicN, double nConcOrg)
        {
            // Adds every analysis value, N included. For example, 50 + 45 gives 95 and throws,
            // while a total of exactly 90 passes.
            var totalConc = nutrients.Sum(p => p.Value);
            if (totalConc > 90D)
                throw new TalbeVioValidationException(string.Empty, "Nutrient total must be less than 90% for compost/mulch fertiliser");
        }

        /// <summary>
        /// Writes the fertiliser's inputs into a report section. NewSection opens the section, an
        /// optional description item follows, and then one helper per kind adds its items and a
        /// nutrient row.
        /// </summary>
        internal class OrganicParameterReportBuilder : ParameterReportBuilder
        {
            private OrganicFertiliserType _fertiliser;

            public OrganicParameterReportBuilder(OrganicFertiliserType fertiliser)
                : base()
            {
                _fertiliser = fertiliser;
            }

            public ParametersSectionReportType CreateParamterReportSection(string additionalInfo)
            {
                var section = NewSection("Other nutrient inputs - " + additionalInfo);

                if (!string.IsNullOrEmpty(_fertiliser.Description))
                {
                    CreateItem("Description", _fertiliser.Description);
                }

                // Piggery and imported dairy effluent share the effluent subsection under the same
                // title. An unlisted kind throws, as it does in CalculateNutrients.
                switch (_fertiliser.OtherType)
                {
                    case OtherFertEnum.CompostMulches:
                        AddCompostSection();
                        break;
                    case OtherFertEnum.Otherorganicmaterial:
                        AddOtherSection();
                        break;

                    case OtherFertEnum.Dairyfactory:
                        AddDairyFactorySection();
                        break;

                    case OtherFertEnum.Piggeryeffluent:
                        AddEffluentSection("Nutrients added as a loading (kg/month) applied to pasture");
                        break;

                    case OtherFertEnum.Importeddairyeffluent:
                        AddEffluentSection("Nutrients added as a loading (kg/month) applied to pasture");
                        break;

                    default:
                        throw new NotSupportedException("The following organic fertiliser [" + _fertiliser.OtherType.ToString() + "] is not currently supported in this model");
                }

                return section;
            }

            private void AddCompostSection()
            {
                CreateItem("Compost rate", _fertiliser.Rate);
                CreateItem("Compost DM content", "%", _fertiliser.DMContent);

                //Table of nutrient values of compost rate
                NewSubSection("Compost composition (%)");
                var nutrientLists = new ParametersSectionNutrientListsReportType();
                var nutrientList = nutrientLists.NewRow();
                // Adds one entry per NutrientEnum member, labelled by its XmlEnum attribute value
                // and holding the raw analysis percentage rather than the computed Nutrients.
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    nutrientList.Add(
                        GetXmlEnumAttributeValue(nutrient),
                        _fertiliser.NutrientAnalysis.ListOfNutrients.Get(nutrient).Value);
                }
            }

            private void AddDairyFactorySection()
            {
                // Lists the raw analysis values even for standard sources, whose calculation takes
                // nutrient data from the effluent system instead.
                CreateItem("Source", _fertiliser.Source);
                CreateItem("Rate", _fertiliser.Rate);

                NewSubSection("Nutrients added as a loading (kg/month) applied to pasture");
                var nutrientLists = new ParametersSectionNutrientListsReportType();
                var nutrientList = nutrientLists.NewRow();
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    nutrientList.Add(
                        GetXmlEnumAttributeValue(nutrient),
                        _fertiliser.NutrientAnalysis.ListOfNutrients.Get(nutrient).Value);
                }
            }

            private void AddEffluentSection(string title)
            {
                NewSubSection(title);

                var nutrientLists = new ParametersSectionNutrientListsReportType();
                var nutrientList = nutrientLists.NewRow();
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    nutrientList.Add(
                        GetXmlEnumAttributeValue(nutrient),
                        _fertiliser.NutrientAnalysis.ListOfNutrients.Get(nutrient).Value);
                }

                CreateItem("Effluent form", _fertiliser.EffForm);
            }

            private void AddOtherSection()
            {
                // Follows the compost layout with generic labels, then adds the InorganicN
                // percentage that the other-organic-material calculation uses.
                CreateItem("Rate", _fertiliser.Rate);
                CreateItem("DM content", "%", _fertiliser.DMContent);

                NewSubSection("Composition (%)");

                var nutrientLists = new ParametersSectionNutrientListsReportType();
                var nutrientList = nutrientLists.NewRow();
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    nutrientList.Add(
                        GetXmlEnumAttributeValue(nutrient),
                        _fertiliser.NutrientAnalysis.ListOfNutrients.Get(nutrient).Value);
                }

                CreateItem("Percentage N in organic form", _fertiliser.InorganicN);
            }

        }

    }
}
