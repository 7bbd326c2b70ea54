/*
 * Keeps a block's irrigation settings: the nutrient concentrations of its water source, a nitrogen
 * concentration, and the irrigation entries recorded by year and month. The constructor reads the
 * schema's source, units and nutrient list once. After that, entries arrive through AddIrrigation
 * and are read back through GetIrrigation, the month checks and the report builders.
 * IrrigationData is the abstract base that each entry implements, and its static table supplies
 * fallback concentrations by source. Every overload without a year uses BASE_YEAR, so calls with
 * and without a year share the same base-year bucket.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Irrigation
{
    class IrrigationManagement
    {
        /// <summary>
        /// Read from the N entry of the input list even when the other concentrations come from the
        /// defaults table. A zero falls back to the fixed-default N value.
        /// </summary>
        private double _nitrogenConcentraion;
        private Nutrients.CompositeNutrient _nutrientConcentration;
        private TalbeVio.Schema.IrrSourceEnum _source;
        private TalbeVio.Schema.IrrUnitsEnum _units;
        /// <summary>
        /// Maps year to month to entry. The IrrigationApplied property creates it on first access,
        /// so reads through the property never see null.
        /// </summary>
        private Dictionary<int, Dictionary<TalbeVio.Schema.MonthEnum, IrrigationData>> _irrigationApplied;

        public Nutrients.CompositeNutrient NutrientConcentrations
        {
            get { return _nutrientConcentration; }
        }

        public TalbeVio.Schema.IrrSourceEnum Source
        {
            get { return _source; }
        }
        public TalbeVio.Schema.IrrUnitsEnum Units
        {
            get { return _units; }
        }

        private Dictionary<int, Dictionary<TalbeVio.Schema.MonthEnum, IrrigationData>> IrrigationApplied
        {
            get
            {
                if (_irrigationApplied == null)
                {
                    _irrigationApplied = new Dictionary<int, Dictionary<TalbeVio.Schema.MonthEnum, IrrigationData>>();
                }
                return _irrigationApplied;
            }
            set { _irrigationApplied = value; }
        }

        public IrrigationManagement(TalbeVio.Schema.IrrNutConcsType irrigationNutrients)
        {
            _source = irrigationNutrients.IrrSource;
            _units = irrigationNutrients.IrrUnits;
            // Computer default and block-specific sources take the user's nutrient list as given.
            // Every other source takes its concentrations from IrrigationData's defaults table.
            if (_source == TalbeVio.Schema.IrrSourceEnum.Computerdefault ||
                _source == TalbeVio.Schema.IrrSourceEnum.Blockspecific ||
                _source == TalbeVio.Schema.IrrSourceEnum.Blockspecific
                )
            {
                _nutrientConcentration = new Nutrients.CompositeNutrient(irrigationNutrients.ListOfNutrients);
            }
            else
            {
                _nutrientConcentration = IrrigationData.GetDefaultConcentration(_source);
            }
            // Zero counts as "not entered": for example, a list with N = 0 ends up with the N
            // value of the Overseerdefaultfixed row.
            _nitrogenConcentraion = TalbeVio.Schema.TalbeVioSchemaExtension.Get(irrigationNutrients.ListOfNutrients, TalbeVio.Schema.NutrientEnum.N).Value;
            if(_nitrogenConcentraion == 0)
            {
                _nitrogenConcentraion = IrrigationData.GetDefaultConcentration(TalbeVio.Schema.IrrSourceEnum.Overseerdefaultfixed)
                    [TalbeVio.Schema.NutrientEnum.N].Value;
            }
        }

        public double GetNitrogenConcentration()
        {
            return _nitrogenConcentraion;
        }

        public virtual void AddIrrigation(TalbeVio.Schema.MonthEnum month, IrrigationData data)
        {
            AddIrrigation(Generic.Calendar.YearData.BASE_YEAR, month, data);
        }

        /// <summary>
        /// A year bucket is added on first use. A second entry for the same year and month raises
        /// TalbeVioInvalidDataException rather than replacing the first, so each month holds at
        /// most one entry per year.
        /// </summary>
        public virtual void AddIrrigation(int year, TalbeVio.Schema.MonthEnum month, IrrigationData data)
        {
            if (!IrrigationApplied.ContainsKey(year)) IrrigationApplied.Add(year, new Dictionary<TalbeVio.Schema.MonthEnum, IrrigationData>());
            Dictionary<TalbeVio.Schema.MonthEnum, IrrigationData> byYearDictionary = IrrigationApplied[year];
            if (!byYearDictionary.ContainsKey(month)) byYearDictionary.Add(month, data);
            else throw new Generic.ErrorHandling.Exceptions.TalbeVioInvalidDataException(string.Format("Duplicate irrigation month {0} for year {1}", month, year));
        }

        public IrrigationData GetIrrigation(TalbeVio.Schema.MonthEnum month)
        {
            return GetIrrigation(Generic.Calendar.YearData.BASE_YEAR, month);
        }
        /// <summary>
        /// Dictionary indexing throws KeyNotFoundException when the year or month was never added.
        /// IsIrrigationAppliedOnMonth is the check that does not throw.
        /// </summary>
        public IrrigationData GetIrrigation(int year, TalbeVio.Schema.MonthEnum month)
        {
            return IrrigationApplied[year][month];
        }
        /// <summary>
        /// True if any entry in any year reports its rate as calculated; false when nothing has
        /// been added.
        /// </summary>
        public bool IsIrrigationCalculated()
        {
            return (IrrigationApplied.Any(d => d.Value.Any(pr => pr.Value.IsCalculated())));
        }

        /// <summary>
        /// Writes one mm/month item per stored entry, labelled only by the month's XML enum value,
        /// so the same month in different years gets the same label. With no entries, a single
        /// placeholder item is written instead. The concentration subsection is always added after
        /// the irrigation items.
        /// </summary>
        public virtual Reports.ParametersSectionReportType CreateParameterReport()
        {
            var reportBuilder = new Reports.ParameterReportBuilder();
            reportBuilder.NewSection("Irrigation");
            if (IrrigationApplied.IsNotEmpty())
            {
                foreach (var byYear in IrrigationApplied)
                {
                    foreach (var byMonth in byYear.Value)
                    {
                        reportBuilder.CreateItem(reportBuilder.GetXmlEnumAttributeValue(byMonth.Key), "mm/month", byMonth.Value.Rate);
                    }
                }
            }
            else
            {
                reportBuilder.CreateNamedItem("No irrigation entered");
            }

            CreateConcentrationsParameterReport(reportBuilder);
            return reportBuilder.CurrentSection;
        }

        /// <summary>
        /// Lists every nutrient in NutrientConcentrations under its XML enum name, wrapped in a
        /// nutrient-lists container inside a subsection of the parent builder.
        /// </summary>
        public void CreateConcentrationsParameterReport(Reports.ParameterReportBuilder parent)
        {
            var reportBuilder = parent.NewSubSection("Irrigation concentrations");
            var nutrientListSection = new Reports.ParametersSectionNutrientListReportType();
            foreach (var nutrition in NutrientConcentrations)
            {
                nutrientListSection.Add(reportBuilder.GetXmlEnumAttributeValue(nutrition.Key), nutrition.Value.Value);
            }
            var wrap = new Reports.ParametersSectionNutrientListsReportType();
            wrap.Add(nutrientListSection);
            reportBuilder.CurrentSection.Add(wrap);
        }

        public bool IsIrrigationAppliedOnMonth(TalbeVio.Schema.MonthEnum month)
        {
            return IsIrrigationAppliedOnMonth(Generic.Calendar.YearData.BASE_YEAR, month);
        }

        /// <summary>
        /// Checks the year first, so a missing year returns false instead of throwing.
        /// </summary>
        public bool IsIrrigationAppliedOnMonth(int year, TalbeVio.Schema.MonthEnum month)
        {
            return IrrigationApplied.ContainsKey(year) && IrrigationApplied[year].ContainsKey(month);
        }

        /// <summary>
        /// Same arithmetic as IrrigationData.CalculateNutrientConcentration: 50 mm at a
        /// concentration of 2.5 gives 50 × 2.5 / 100 = 1.25.
        /// </summary>
        public static double GetConcentration(double totalIrrigation, double concentration)
        {
            return (totalIrrigation * concentration / 100.0);
        }
    }

    /// <summary>
    /// Base for one month's irrigation entry. Subclasses supply the rate, month, drainage factor
    /// and calculation state, while the statics hold default concentrations shared by all blocks.
    /// </summary>
    abstract class IrrigationData
    {
        /// <summary>
        /// Share of applied irrigation used by GetDefaultOutWashConcentration.
        /// </summary>
        public static double OUT_WASH_RATIO = 0.16;

        /// <summary>
        /// Border dyke outwash and its recycled form share identical values.
        /// </summary>
        private static Dictionary<TalbeVio.Schema.IrrSourceEnum, Nutrients.CompositeNutrient> _defaultConcentration =
            new Dictionary<TalbeVio.Schema.IrrSourceEnum, Nutrients.CompositeNutrient>()
                {
                    {TalbeVio.Schema.IrrSourceEnum.Borderdykeoutwash, Nutrients.CompositeNutrient.Create(11, 2.1, 13.1, 10, 26.9, 9.5, 37.5, 0)},
                    {TalbeVio.Schema.IrrSourceEnum.Recycledborderdykeoutwash, Nutrients.CompositeNutrient.Create(11, 2.1, 13.1, 10, 26.9, 9.5, 37.5, 0)},
                    {TalbeVio.Schema.IrrSourceEnum.Overseerdefaultfixed, Nutrients.CompositeNutrient.Create(2.5, 0.1, 1.6, 2.5, 9.3, 2.2, 9.5, 0)}
                };

        private static Nutrients.CompositeNutrient _outwashIrrConcDef = Nutrients.CompositeNutrient.Create(11, 2.1, 13.1, 10, 26.9, 9.5, 37.5, 0);

        public abstract double Rate { get; }

        public abstract TalbeVio.Schema.MonthEnum Month { get; }
        public abstract double IrrigationAddedDrainageFactor { get; }

        /// <summary>
        /// outWashLoss is an output the implementation sets alongside the drainage it returns.
        /// </summary>
        public abstract double CalculateExtraDrainage(double rate, ref double outWashLoss);

        public abstract bool IsCalculated();

        public virtual bool IsBorderDykeApplied()
        {
            return false;
        }

        /// <summary>
        /// Removes the added drainage share from a rate: with a factor of 0.05, a rate of 105 gives
        /// 105 / 1.05 = 100.
        /// </summary>
        public virtual double FactorInBorderDyke(double rate)
        {
            return rate / (1 + IrrigationAddedDrainageFactor);
        }

        #region Organic rates
        /// <summary>
        /// No-op default, so callers can pass organic rates to any entry; subclasses that need them
        /// override it.
        /// </summary>
        public virtual void AddOrganicRate(double rate)
        {
            //Out of interface for classes that dont get the extra parameters
        }
        #endregion

        #region rain forcasting
        /// <summary>
        /// Delegates to the regional met data; virtual so an entry type can supply its own
        /// forecast.
        /// </summary>
        public virtual double GetForecastedRainFall(int dayOfYear, int rainCategory, int forecastedDays)
        {
            return Farm.Geographic.NZ.Atmospheric.MetOfficeData.GetForecastedRainFall(dayOfYear, rainCategory, forecastedDays);
        }
        #endregion

        public static Nutrients.CompositeNutrient GetDefaultConcentration(TalbeVio.Schema.IrrSourceEnum source)
        {
            // Computer default, and a block with no irrigation source, have no table entry of
            // their own and borrow the fixed defaults.
            if (source == TalbeVio.Schema.IrrSourceEnum.Computerdefault || source == TalbeVio.Schema.IrrSourceEnum.None)
            {
                return _defaultConcentration[TalbeVio.Schema.IrrSourceEnum.Overseerdefaultfixed].Clone();
            }

            // Any source without a row, other than the two handled above, raises
            // KeyNotFoundException. The returned value goes through Clone.
            return _defaultConcentration[source].Clone();
        }
        public static double CalculateNutrientConcentration(double amount, double concentration)
        {
            return amount * concentration / 100;
        }
        /// <summary>
        /// Scales the applied amount by OUT_WASH_RATIO before the percentage step: 100 mm with a
        /// default of 10 for the nutrient gives 0.16 × 100 × 10 / 100 = 1.6.
        /// </summary>
        public static double GetDefaultOutWashConcentration(double irrigationApplied, TalbeVio.Schema.NutrientEnum nutrient)
        {
            return OUT_WASH_RATIO * irrigationApplied * _outwashIrrConcDef[nutrient].Value / 100;
        }
    }
}
