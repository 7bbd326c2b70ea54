/*
 * Works out and records fertiliser use for one block. The block constructor keeps only the rules
 * whose BlockID matches. Each Calculate method then builds a model for one product kind and
 * registers it by ID, replacing any earlier model with the same ID. Most of them fold the
 * product's nutrient forms into running totals: N and P per year and month, S and Mg as single
 * totals. While the assessment flag is set, each also records the application into one of four
 * lazily created FertiliserApplication buckets, so InAssessmentPeriod or NotInAsssessmentPeriod
 * must be called before the Calculate calls they should affect. Imported products are left out of
 * the running totals and combined afterwards by FactorImportedFertiliserAndGetAcidity, and the
 * report pairs the registered models with rules through ResourceID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    internal class FertiliserManagement
    {
        /// <summary>
        /// Read by all five Calculate methods at call time; it starts false, so nothing is recorded
        /// into the application buckets until InAssessmentPeriod is called.
        /// </summary>
        private bool _isInAssessmentPeriod;
        /// <summary>
        /// Sizes the per-month N and P analyses when they are first created; the parameterless
        /// constructors give 1.
        /// </summary>
        private int _years;
        private NutrientNAnalysisMonth _analysisOfNitrogen;
        private NutrientPAnalysisMonth _analysisOfPhosphorus;
        /// <summary>
        /// Filled only by the block-filtering constructor; the getter hands out this same list, so
        /// callers can change it.
        /// </summary>
        private List<FertiliserApplicationRuleType> _ruleApplication = new List<FertiliserApplicationRuleType>();
        private MonthDataDouble _dcdFert;
        private NutrientProductTypeNutrientAnalysisSAnalysis _analysisOfSulphar = new NutrientProductTypeNutrientAnalysisSAnalysis();
        private NutrientProductTypeNutrientAnalysisMgAnalysis _analysisOfMagnesium = new NutrientProductTypeNutrientAnalysisMgAnalysis();
        /// <summary>
        /// At most one model per ID, as long as models are added through AddOrReplaceModel; the
        /// report and the imported-acidity step both read it.
        /// </summary>
        private readonly List<FertiliserModel> _calculatedFertiliserApplication;
        private FertiliserApplication _limeApplication;
        private FertiliserApplication _ureaApplication;
        private FertiliserApplication _fertiliserApplication;
        private FertiliserApplication _otherApplication;

        public FertiliserManagement(int numberOfYears)
        {
            _years = numberOfYears;
            _calculatedFertiliserApplication = new List<FertiliserModel>();
        }

        public FertiliserManagement()
            : this(1)
        {

        }

        /// <summary>
        /// Chains to the one-year constructor, so Years is 1 here. A null rule list throws in the
        /// foreach, and rules for other blocks are dropped.
        /// </summary>
        public FertiliserManagement(int blockID, List<FertiliserApplicationRuleType> fertliserRules)
            : this()
        {
            foreach (FertiliserApplicationRuleType rule in fertliserRules)
            {
                if (rule.BlockID == blockID)
                {
                    RuleApplication.Add(rule);
                }
            }
        }

        #region Property
        public int Years
        {
            get
            {
                return _years;
            }
        }

        public List<FertiliserApplicationRuleType> RuleApplication
        {
            get
            {
                return _ruleApplication;
            }
        }

        /// <summary>
        /// Created on first read with the current Years; assigning null makes the next read create
        /// a fresh, empty analysis.
        /// </summary>
        public NutrientNAnalysisMonth AnalysisOfNitrogen
        {
            get
            {
                if (_analysisOfNitrogen == null)
                {
                    _analysisOfNitrogen = new NutrientNAnalysisMonth(Years);
                }
                return _analysisOfNitrogen;
            }
            set
            {
                _analysisOfNitrogen = value;
            }
        }
        public NutrientPAnalysisMonth AnalysisOfPhosphorus
        {
            get
            {
                if (_analysisOfPhosphorus == null)
                {
                    _analysisOfPhosphorus = new NutrientPAnalysisMonth(Years);
                }
                return _analysisOfPhosphorus;
            }
            set
            {
                _analysisOfPhosphorus = value;
            }
        }

        /// <summary>
        /// Sulphur and magnesium totals are not split by month; they are created eagerly and
        /// accumulate across every year and month.
        /// </summary>
        public NutrientProductTypeNutrientAnalysisSAnalysis AnalysisOfSulphur
        {
            get
            {
                return _analysisOfSulphar;
            }
            set
            {
                _analysisOfSulphar = value;
            }
        }
        public NutrientProductTypeNutrientAnalysisMgAnalysis AnalysisOfMagnesium
        {
            get
            {
                return _analysisOfMagnesium;
            }
            set
            {
                _analysisOfMagnesium = value;
            }
        }
        /// <summary>
        /// Created on first read and not written anywhere else in this class.
        /// </summary>
        public MonthDataDouble RDCD
        {
            get
            {
                if (_dcdFert == null)
                {
                    _dcdFert = new MonthDataDouble();
                }
                return _dcdFert;
            }
        }

        /// <summary>
        /// The four buckets are created on first use; which bucket an application goes into depends
        /// on the Calculate method that handles it.
        /// </summary>
        public FertiliserApplication LimeApplication
        {
            get
            {
                if (_limeApplication == null)
                {
                    _limeApplication = new FertiliserApplication();
                }
                return _limeApplication;
            }
        }

        public FertiliserApplication UreaApplication
        {
            get
            {
                if (_ureaApplication == null)
                {
                    _ureaApplication = new FertiliserApplication();
                }
                return _ureaApplication;
            }
        }

        public FertiliserApplication FertiliserApplication
        {
            get
            {
                if (_fertiliserApplication == null)
                {
                    _fertiliserApplication = new FertiliserApplication();
                }
                return _fertiliserApplication;
            }
        }
        public FertiliserApplication OtherApplication
        {
            get
            {
                if (_otherApplication == null)
                {
                    _otherApplication = new FertiliserApplication();
                }
                return _otherApplication;
            }
        }
        #endregion

        #region Report
        /// <summary>
        /// Only rules that have a registered model with a matching ID produce a section;
        /// SingleOrDefault would throw if two models shared that ID, which AddOrReplaceModel
        /// prevents. When nothing has been calculated, a single named item is requested from the
        /// builder instead.
        /// </summary>
        public ParametersSectionReportType CreateParameterReport()
        {
            ParameterReportBuilder newSectionBuilder = new ParameterReportBuilder();

            ParametersSectionReportType permRule = newSectionBuilder.NewSection("Fertiliser application");

            if (_calculatedFertiliserApplication.IsEmpty())
            {
                newSectionBuilder.CreateNamedItem("No fertiliser application applied on block");
            }
            else
            {
                foreach (FertiliserApplicationRuleType rule in RuleApplication)
                {
                    FertiliserModel model = _calculatedFertiliserApplication.SingleOrDefault(p => p.ID == rule.ResourceID);

                    if (model != null)
                    {
                        ParametersSectionReportType section = GetFertiliserParameterReport(model, rule);

                        if (section != null)
                        {
                            permRule.Add(section);
                        }
                    }
                }
            }

            return permRule;
        }

        #endregion

        /// <summary>
        /// Sums each NutrientEnum value across the imported product models, for example imported N
        /// of 10 and 5 gives 15. It hands that total and the models to an
        /// ImportedProductFertiliserModel built around this manager, then returns that model's
        /// acidity. It returns 0 when there are no imported products.
        /// </summary>
        public double FactorImportedFertiliserAndGetAcidity()
        {
            IEnumerable<ProductFertiliserModel> importedModels = _calculatedFertiliserApplication.OfType<ProductFertiliserModel>().Where(p => p.Imported);

            if (importedModels.IsEmpty())
            {
                return 0;
            }

            CompositeNutrient nutrients = new CompositeNutrient();
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                nutrients[nutrient].Value = importedModels.Sum(p => p.Nutrients[nutrient].Value);
            }

            ImportedProductFertiliserModel fertModel = new ImportedProductFertiliserModel(this);
            fertModel.CalculateAndAddNutrients(nutrients, importedModels);

            return fertModel.GetAcidity();
        }

        /// <summary>
        /// True when any rule lists the given month among its application months; the year argument
        /// is not read in this version.
        /// </summary>
        public virtual bool IsFertiliserApplied(int year, MonthEnum month)
        {
            return RuleApplication.Exists(p => p.ListOfFertAppMonths.Exists(m => m.Month == month));
        }

        /// <summary>
        /// Defines the time-span in which the management rule is in a simulated steady state
        /// </summary>
        public void InAssessmentPeriod()
        {
            _isInAssessmentPeriod = true;
        }

        /// <summary>
        /// Defines that the management rule is defining the natural cycle
        /// </summary>
        public void NotInAsssessmentPeriod()
        {
            _isInAssessmentPeriod = false;
        }

        /// <summary>
        /// Does nothing here; being virtual, a derived manager can react to incorporated
        /// applications.
        /// </summary>
        public virtual void SetIncorporated(FertiliserApplicationMonthType application)
        {
            // DO NOTHING
        }

        /// <summary>
        /// Estimates ammonia loss from the soluble N forms, and can return 0 early once temperature
        /// is checked.
        /// </summary>
        public double CalculateNitrogenVolatility(NutrientProductTypeNutrientAnalysisNAnalysis nAnalysis,
                                             double temperature,
                                             double sand,
                                             double soilMoisture,
                                             double fuelCapacity,
                                             double rain,
                                             double cover,
                                             bool incorporated)
        {
            double nitrogenInUrea = nAnalysis.N_Urea_Conc;
            double nitrogenInDap = nAnalysis.N_DAP_Conc;
            double nitrogenInOtherNh4 = nAnalysis.N_OtherNH4_Conc;
            double nitrogenInNo3 = nAnalysis.N_NO3_Conc;
            double nitrogenInMixed = nAnalysis.N_Mixed_Conc;
            // Soluble N covers all five forms and is also used for the incorporated rate and the
            // 80% cap.
            double solubleNitrogen = nitrogenInUrea + nitrogenInDap + nitrogenInOtherNh4 + nitrogenInNo3 + nitrogenInMixed;

            double baseVolatilization = 0;
            double rainFactor = 0;
            double temperatureFactor = 0;
            double pastCoverFactor = 0;
            double soilMoistureFactor = 0;
            double sandFactor = 0;

            double volatilizationNitrogen = 0;

            if (solubleNitrogen > 0)
            {
                if (incorporated)
                {
                    // Incorporated fertiliser loses a flat 0.5% of soluble N; for example 100
                    // gives 0.5 before the factors are applied.
                    baseVolatilization = 0.005 * solubleNitrogen;
                }
                else
                {
                    // Surface application weights four forms, leaving out mixed N, and raises the
                    // sum to 1.548. For 100 urea that is 11.17^1.548, about 41.9.
                    baseVolatilization = 0.1117 * nitrogenInUrea + 0.0598 * nitrogenInDap + 0.0186 * nitrogenInOtherNh4 + 0.0181 * nitrogenInNo3;

                    baseVolatilization = Math.Pow(baseVolatilization, 1.548);
                }
                // Equals 1 with no rain, because (1 + 1.187) / 2.187 = 1, and falls towards about
                // 0.543 as rain grows.
                rainFactor = (Math.Exp(-0.432 * rain) + 1.187) / 2.1870000000000003;
                // Zero at 6.23 and negative below it. At 15 it is 0.991 × (1 − e^(−0.282 × 8.77)),
                // which is about 0.907.
                temperatureFactor = 0.991 * (1 - Math.Exp(-0.282 * (temperature - 6.23)));

                // Below 6.23 degrees the loss is returned as 0 at once, before the cap is applied.
                if (temperatureFactor < 0)
                {
                    return 0;
                }

                // Bare ground (cover 0) gives 1; full cover (1) gives 0.6.
                pastCoverFactor = 0.6 + 0.4 * (1 - cover);
                // Soil wetter than the capacity value gives 1; a completely dry soil gives 1.153.
                soilMoistureFactor = soilMoisture > fuelCapacity ? 1 : 1 + 0.153 * (1 - soilMoisture / fuelCapacity);
                // Sand is a percentage; 65.9 gives 1 and 0 gives about 0.346.
                sandFactor = 1 + 0.993 * (sand / 100 - 0.659);

                // With the urea example at 15 degrees and every other factor at 1, the loss is
                // 41.9 × 0.907, about 38, which stays under the cap of 80.
                volatilizationNitrogen = baseVolatilization * temperatureFactor * soilMoistureFactor * rainFactor * pastCoverFactor * sandFactor;

                // Caps the loss at 80% of soluble N, so no set of factors can volatilise more than
                // that.
                if (volatilizationNitrogen > 0.8 * solubleNitrogen)
                {
                    volatilizationNitrogen = 0.8 * solubleNitrogen;
                }
            }

            return volatilizationNitrogen;
        }

        /// <summary>
        /// Builds monthly depths only from this block's organic rules whose type is
        /// Importeddairyeffluent. Each application month adds to that month, so repeated months
        /// accumulate.
        /// </summary>
        public MonthDataDouble GetDairyFactoryIrrigation(BaseBlock block)
        {
            MonthDataDouble dcd = new MonthDataDouble();
            IEnumerable<FertiliserApplicationRuleType> organicApplications =
                RuleApplication
                .Where(record => record.BlockID == block.ID && record.NutrientProduct is OrganicFertiliserType);

            foreach (FertiliserApplicationRuleType rule in organicApplications)
            {
                OrganicFertiliserType effluentModel = rule.NutrientProduct as OrganicFertiliserType;

                if (effluentModel.OtherType != OtherFertEnum.Importeddairyeffluent)
                {
                    continue;
                }

                foreach (FertiliserApplicationMonthType application in rule.ListOfFertAppMonths)
                {
                    if (effluentModel.Source != FactoryEffluentEnum.None)
                    {
                        // A factory source uses the rate directly; for example a rate of 20000
                        // adds 2 to that month.
                        dcd[application.Month] += effluentModel.Rate / 10000;
                    }
                    else        //cow shed is day to day
                    {
                        List<NutrientItemType> nutrientItems = effluentModel.NutrientAnalysis.ListOfNutrients;
                        // Without a source, depth comes from the N and K amounts per unit of block
                        // area. For example, N 1400 and K 1500 on area 10 give 10 + 10 = 20, and
                        // half of that, 10, is added. An area of 0 gives an infinite or NaN value
                        // rather than an exception.
                        double effluentInDepthMm = nutrientItems.Get(NutrientEnum.N).Value / block.Area / 0.0014 / 10000 + nutrientItems.Get(NutrientEnum.K).Value / block.Area / 0.0015 / 10000;
                        dcd[application.Month] += effluentInDepthMm / 2;
                    }
                }
            }
            return dcd;
        }

        /// <summary>
        /// Counts fertiliser-product rules whose amount times the given nutrient's value is
        /// positive, and never returns less than minValue. For example, a count of 1 with a
        /// minValue of 2 returns 2. A product appearing in two rules is counted twice.
        /// </summary>
        public int GetImportedRecordCount(NutrientEnum nutrient, int minValue)
        {
            IEnumerable<FertiliserProductType> models =
                    RuleApplication
                    .Where(record => record.NutrientProduct is FertiliserProductType)
                    .Select(record => record.NutrientProduct)
                    .Cast<FertiliserProductType>();

            int count = models.Where(p => p.Amount * p.NutrientAnalysis.ListOfNutrients.Get(nutrient).Value > 0).Count();
            return Math.Max(minValue, count);
        }

        /// <summary>
        /// Returns the lime products from the rules in rule order; the list is empty when there are
        /// none.
        /// </summary>
        public virtual List<NutrientProductType> GetLimeApplication()
        {
            IEnumerable<NutrientProductType> limeAppliction =
                RuleApplication
                .Where(record => record.NutrientProduct is LimeType)
                .Select(record => record.NutrientProduct);
            return limeAppliction.ToList() ?? new List<NutrientProductType>();
        }

        #region Calculate Nutrients
        /// <summary>
        /// Lime nutrients and dissolvable nutrients are always computed and the model is always
        /// returned. A product marked ForPreviousYear is neither registered nor recorded, and lime
        /// never touches the N, P, S or Mg totals.
        /// </summary>
        public virtual LimeFertiliserModel CalculateLimeNutrients(LimeType limeApplied, double area, MonthEnum month)
        {
            LimeFertiliserModel model = new LimeFertiliserModel(limeApplied, area);
            model.CalculateNutrients();
            model.CalculateDissolvableNutrients();

            if (!limeApplied.ForPreviousYear)
            {
                AddOrReplaceModel(model);

                if (_isInAssessmentPeriod)
                {
                    model.AddApplication(LimeApplication, month);
                }
            }

            return model;
        }

        /// <summary>
        /// Organic products are registered and computed but not added to the running totals; in the
        /// assessment period they go into OtherApplication.
        /// </summary>
        public OrganicFertiliserModel CalculateOrganicNutrients(OrganicFertiliserType organicApplied, double area, MonthEnum month)
        {
            OrganicFertiliserModel model = new OrganicFertiliserModel(organicApplied, area);
            AddOrReplaceModel(model);
            model.CalculateNutrients();

            if (_isInAssessmentPeriod)
            {
                model.AddApplication(OtherApplication, month);
            }

            return model;
        }

        /// <summary>
        /// The model receives this manager while computing its nutrients. Non-imported products add
        /// their N and P forms to the given year and month, and their S and Mg to the single
        /// totals. The method returns the model's nutrients, not the analysis it computed.
        /// </summary>
        public CompositeNutrient CalculateProductNutrients(FertiliserProductType product, double area, int year, MonthEnum month)
        {
            ProductFertiliserModel model = new ProductFertiliserModel(product, area, year);
            AddOrReplaceModel(model);

            NutrientProductTypeNutrientAnalysis nutrient = model.CalculateNutrients(this);
            if (!product.Imported)
            {
                //Imported are added in Imported method. N percentage can change during calculation, therefore imported product is calculated at the end
                PlusEquals(nutrient.NAnalysis, year, month);
                PlusEquals(nutrient.PAnalysis, year, month);
                PlusEquals(nutrient.SAnalysis);
                PlusEquals(nutrient.MgAnalysis);
            }

            if (_isInAssessmentPeriod)
            {
                // Sums the six non-N nutrients to tell straight urea from urea blends.
                double totalNutrient = product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.P).Value
                    + product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.K).Value
                    + product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.S).Value
                    + product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Ca).Value
                    + product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Mg).Value
                    + product.NutrientAnalysis.ListOfNutrients.Get(NutrientEnum.Na).Value;

                // Only urea with every one of those six nutrients at zero counts as a urea
                // application; urea carrying, say, P 5 goes into the general fertiliser bucket.
                if (product.NType == NutrientNTypeEnum.Urea && totalNutrient == 0)
                {
                    model.AddApplication(UreaApplication, month);
                }
                else
                {
                    model.AddApplication(FertiliserApplication, month);
                }
            }

            return model.Nutrients;
        }

        /// <summary>
        /// The computed composite is folded in through the composite overload of PlusEquals, which
        /// maps each nutrient to a single form. In the assessment period the model records into
        /// both the fertiliser and urea buckets.
        /// </summary>
        public CompositeNutrient CalculateSolubleNutrients(SolubleFertiliserType fertiliser, int year, MonthEnum month)
        {
            SolubleFertiliserModel model = new SolubleFertiliserModel(fertiliser);
            AddOrReplaceModel(model);
            CompositeNutrient nutrients = model.CalculateNutrients();

            PlusEquals(nutrients, year, month);

            if (_isInAssessmentPeriod)
            {
                model.AddApplication(FertiliserApplication, month);
                model.AddUreaApplication(UreaApplication, month);
            }

            return nutrients;
        }

        /// <summary>
        /// Unlike the soluble path, the totals receive the product's own analysis forms rather than
        /// the computed composite, which is only returned.
        /// </summary>
        public virtual CompositeNutrient CalculateFormsOfNutrients(SolidFertiliserType fertiliser, int year, MonthEnum month)
        {
            NutrientProductTypeNutrientAnalysis nutrientAnalysis = fertiliser.NutrientAnalysis;
            SolidFertiliserModel model = new SolidFertiliserModel(fertiliser);
            AddOrReplaceModel(model);

            CompositeNutrient nutrients = model.CalculateNutrients();

            PlusEquals(nutrientAnalysis.NAnalysis, year, month);
            PlusEquals(nutrientAnalysis.PAnalysis, year, month);
            PlusEquals(nutrientAnalysis.SAnalysis);
            PlusEquals(nutrientAnalysis.MgAnalysis);

            if (_isInAssessmentPeriod)
            {
                model.AddApplication(FertiliserApplication, month);
                model.AddUreaApplication(UreaApplication, month);
            }

            return nutrients;
        }

        #endregion

        /// <summary>
        /// Maps each composite value onto one form: N as urea, S as sulphate, P as super and Mg as
        /// Serpentine. It passes each through the typed overloads, so N and P land in the year and
        /// month slot while S and Mg join the single totals.
        /// </summary>
        protected virtual void PlusEquals(CompositeNutrient soluble, int year, MonthEnum month)
        {
            NutrientProductTypeNutrientAnalysisNAnalysis analysisForNitrogen = new NutrientProductTypeNutrientAnalysisNAnalysis();
            analysisForNitrogen.N_Urea_Conc = soluble[NutrientEnum.N].Value;
            this.PlusEquals(analysisForNitrogen, year, month);

            NutrientProductTypeNutrientAnalysisSAnalysis analysisForSulfphur = new NutrientProductTypeNutrientAnalysisSAnalysis();
            analysisForSulfphur.S_Sulphate_Conc = soluble[NutrientEnum.S].Value;
            this.PlusEquals(analysisForSulfphur);

            NutrientProductTypeNutrientAnalysisPAnalysis analysisForPhosphorus = new NutrientProductTypeNutrientAnalysisPAnalysis();
            analysisForPhosphorus.P_Super_Conc = soluble[NutrientEnum.P].Value;
            this.PlusEquals(analysisForPhosphorus, year, month);

            NutrientProductTypeNutrientAnalysisMgAnalysis analysisForMagnesium = new NutrientProductTypeNutrientAnalysisMgAnalysis();
            analysisForMagnesium.Serpentine = soluble[NutrientEnum.Mg].Value;
            this.PlusEquals(analysisForMagnesium);
        }

        protected void PlusEquals(NutrientProductTypeNutrientAnalysisSAnalysis add)
        {
            this.AnalysisOfSulphur.PlusEquals(add);
        }

        /// <summary>
        /// Reading AnalysisOfNitrogen creates it with Years months on first use, before the year
        /// and month slot is fetched.
        /// </summary>
        protected virtual void PlusEquals(NutrientProductTypeNutrientAnalysisNAnalysis add, int year, MonthEnum month)
        {
            this.AnalysisOfNitrogen.Get(year, month).PlusEquals(add);
        }

        protected void PlusEquals(NutrientProductTypeNutrientAnalysisPAnalysis add, int year, MonthEnum month)
        {
            this.AnalysisOfPhosphorus.Get(year, month).PlusEquals(add);
        }

        protected void PlusEquals(NutrientProductTypeNutrientAnalysisMgAnalysis add)
        {
            this.AnalysisOfMagnesium.PlusEquals(add);
        }

        /// <summary>
        /// Removes every model with the same ID and then appends the new one, so the newest
        /// calculation wins and moves to the end of the list.
        /// </summary>
        protected void AddOrReplaceModel(FertiliserModel model)
        {
            if (_calculatedFertiliserApplication.Exists(p => model.ID == p.ID))
            {
                _calculatedFertiliserApplication.RemoveAll(p => model.ID == p.ID);
            }

            _calculatedFertiliserApplication.Add(model);
        }

        /// <summary>
        /// Joins the rule's application months by month into one string and lets the model build
        /// its own section from it; being virtual, a derived manager can change this.
        /// </summary>
        protected virtual ParametersSectionReportType GetFertiliserParameterReport(FertiliserModel model, FertiliserApplicationRuleType rule)
        {
            CsvTrimBare<FertiliserApplicationMonthType> ApplicationMonths = new CsvTrimBare<FertiliserApplicationMonthType>(rule.ListOfFertAppMonths, p => p.Month);
            string months = ApplicationMonths.ToString();

            return model.CreateParameterReport(months);
        }
    }
}
