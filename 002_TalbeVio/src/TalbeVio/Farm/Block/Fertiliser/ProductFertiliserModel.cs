/*
 * Turns one fertiliser product into per-hectare nutrient amounts for a block. CalculateNutrients
 * scales the product rate by a units factor and adds each nutrient's percentage share to the base
 * Nutrients. It then splits N, P, S and Mg by form, into the returned analysis or, for imported
 * products, into an ImportedFertiliser exposed through the Get overloads. AddApplication records
 * the weighted amount CalculateNutrients computes, so it must follow that call. The class also
 * builds a report section describing the product.
 */
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    /// <summary>
    /// For when a product (instead of a batch) is specified.
    /// </summary>
    internal class ProductFertiliserModel : FertiliserModel
    {
        private readonly FertiliserProductType _fertiliser;
        private readonly int _year;
        /// <summary>
        /// Product amount times the per-hectare factor. It keeps its previous value, 0 at first,
        /// when the product has no non-zero amount.
        /// </summary>
        private double _weightedAmount;

        public override int ID
        {
            get { return _fertiliser.ID; }
        }

        public bool Imported
        {
            get { return _fertiliser.Imported; }
        }

        public double WinterN
        {
            get { return _fertiliser.WinterN; }
        }

        public double HighRiskP
        {
            get { return _fertiliser.HighRiskP; }
        }

        public NutrientNTypeEnum NType
        {
            get { return _fertiliser.NType; }
        }

        /// <summary>
        /// Per-form amounts for imported products. Each CalculateNutrients call replaces it with a
        /// fresh instance, so amounts do not pile up across calls.
        /// </summary>
        private ImportedFertiliser _imported = new ImportedFertiliser();

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductFertiliserModel"/> class. 
        /// </summary>
        public ProductFertiliserModel(FertiliserProductType fertiliser, double area, int year)
            : base(area)
        {
            _fertiliser = fertiliser;
            _year = year;
        }

        public void AddApplication(FertiliserApplication application, MonthEnum month)
        {
            // Records the _weightedAmount that CalculateNutrients set. Called beforehand, it adds
            // zero weight and flags no month.
            application.AddApplication(month, _weightedAmount);
        }

        public override ParametersSectionReportType CreateParameterReport(string additionalInfo)
        {
            var builder = new ParameterReportBuilder();
            var section = builder.NewSection("Fertiliser products - " + additionalInfo);

            // Imported products report winter N and high-risk P in place of a category, product
            // and amount.
            if (_fertiliser.Imported)
            {
                builder.CreateNamedItem("No months specified as imported data");
                builder.CreateItem("N applied in May, June and July", ReportUnitEnum.KgNHaYr, _fertiliser.WinterN);
                builder.CreateItem("Soluble P applied in high risk months", ReportUnitEnum.KgNHaYr, _fertiliser.HighRiskP);
                
            }
            else
            {
                builder.CreateItem("Category", _fertiliser.Manufacturer);
                builder.CreateItem("Product", _fertiliser.ProductName);
                builder.CreateItem("Amount", _fertiliser.Amount);
            }
            return section;
        }


        public NutrientProductTypeNutrientAnalysis CalculateNutrients(FertiliserManagement manager)
        {
            double kgPerHaFactor;

            kgPerHaFactor = 0;
            kgPerHaFactor = GetKgPerHaFactor(Area, _fertiliser.Units);

            var analysis = new NutrientProductTypeNutrientAnalysis();

            // Nutrients are computed only for a positive area, or when the units factor is exactly
            // 1 whatever the area. Otherwise an empty analysis is returned.
            if (Area > 0 || kgPerHaFactor == 1)
            {
                var nType = new NutrientNTypeEnum();
                var pType = new NutrientPTypeEnum();
                var mgType = new NutrientMgTypeEnum();
                double percentSulphurElemental = 0;
                double nutrientValue = 0;

                var nutrients = new CompositeNutrient();
                nutrients.Copy(_fertiliser.NutrientAnalysis.ListOfNutrients);

                // Forms, elemental S share and weighted amount are set only for a non-zero amount.
                // Otherwise the forms keep their enum defaults and every nutrientValue below uses
                // the unchanged _weightedAmount.
                if (_fertiliser.AmountSpecified && _fertiliser.Amount != 0)
                {
                    nutrients.Sum();

                    nType = _fertiliser.NType;
                    pType = _fertiliser.PType;
                    percentSulphurElemental = _fertiliser.PercentElementalS/100;
                    mgType = _fertiliser.MgType;

                    _weightedAmount = _fertiliser.Amount*kgPerHaFactor;
                }

                _imported = new ImportedFertiliser();

                foreach (var nutrient in nutrients)
                {
                    // Nutrient values are percentages of product weight. For example, 200 kg/ha of
                    // a product with 46% N gives 200*46/100 = 92 kg N/ha.
                    nutrientValue = _weightedAmount*nutrient.Value.Value/100;
                    if (nutrientValue > 0)
                    {
                        // Every positive nutrient is added to the block totals whether imported or
                        // not. Only the form split below depends on Imported.
                        Nutrients[nutrient.Key].Value += nutrientValue;

                       
                        switch (nutrient.Key)
                        {
                            case NutrientEnum.N:
                                {
                                    if (_fertiliser.Imported)
                                    {
                                        // Mixed N is split evenly between ammonium and nitrate, so
                                        // 92 kg gives 46 kg of each.
                                        if (nType == NutrientNTypeEnum.Mixed)
                                        {
                                            _imported.Add(NutrientNTypeEnum.OtherNH4, nutrientValue*0.5);
                                            _imported.Add(NutrientNTypeEnum.NO3, nutrientValue*0.5);
                                        }
                                        else
                                            _imported.Add(nType, nutrientValue);
                                    }
                                    else
                                    {
                                        if (nType == NutrientNTypeEnum.Mixed)
                                        {
                                            analysis.NAnalysis.N_NO3_Conc += nutrientValue*0.5;
                                            analysis.NAnalysis.N_OtherNH4_Conc += nutrientValue*0.5;
                                        }
                                        else
                                            analysis.NAnalysis.PlusEquals(nType, nutrientValue);
                                    }
                                    break;
                                }

                            case NutrientEnum.P:
                                {
                                    if(_fertiliser.Imported)
                                        _imported.Add(pType, nutrientValue);
                                    else
                                        analysis.PAnalysis.PlusEquals(pType, nutrientValue);
                                    break;
                                }

                            case NutrientEnum.S:
                                {
                                    // Sulphur is split by the elemental share. For example, 20 kg
                                    // S with 25% elemental gives 5 kg elemental and 15 kg
                                    // sulphate, and adds 5*0.063 = 0.315 to H.
                                    double sulphurElem = nutrientValue*percentSulphurElemental;

                                    if (_fertiliser.Imported)
                                    {
                                        _imported.Add(NutrientSTypeEnum.Sulphate, nutrientValue*(1 - percentSulphurElemental));
                                        _imported.Add(NutrientSTypeEnum.Elemental, sulphurElem);
                                    }
                                    else
                                    {
                                        analysis.SAnalysis.S_Sulphate_Conc += nutrientValue*(1 - percentSulphurElemental);
                                        analysis.SAnalysis.S_Elemental_Conc  += sulphurElem;
                                    }

                                    Nutrients[NutrientEnum.H].Value += sulphurElem*0.063;
                                    break;
                                }

                            case NutrientEnum.Mg:
                                {
                                    if (_fertiliser.Imported)
                                        _imported.Add(mgType, nutrientValue);
                                    else
                                        analysis.MgAnalysis.PlusEquals(mgType, nutrientValue);
                                    break;
                                }
                        }
                    }
                }
               

                // imported fertilisers do not know their acidity 
                if (!_fertiliser.Imported)
                    Nutrients[NutrientEnum.H].Value += GetProductAcidity(analysis.PAnalysis);
            }
            return analysis;
        }

        /// <summary>
        /// These overloads read the per-form amounts from the last CalculateNutrients call. For a
        /// non-imported product, _imported is a fresh instance with nothing added.
        /// </summary>
        public double Get(NutrientPTypeEnum pType)
        {
            return _imported.Get(pType);
        }

        public double Get(NutrientNTypeEnum nType)
        {
            return _imported.Get(nType);
        }

        public double Get(NutrientSTypeEnum sType)
        {
            return _imported.Get(sType);
        }

        public double Get(NutrientMgTypeEnum mgType)
        {
            return _imported.Get(mgType);
        }


    }
}
