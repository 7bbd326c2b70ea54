using System;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.Fertiliser
{
    /// <summary>
    /// Works out the nutrients from one lime or dolomite application on a block, both in the year
    /// applied and as lime capital carried from earlier years.
    /// </summary>
    internal class LimeFertiliserModel : FertiliserModel
    {
        #region Properties

        public override int ID
        {
            get { return _limeApplied.ID; }
        }

        public Nutrients.CompositeNutrient DissolvableNutrients
        {
            get { return _nutrients; }
            protected set { _nutrients = value; }
        }

        #endregion

        #region Variable declarations

        private LimeType _limeApplied;
        private Nutrients.CompositeNutrient _nutrients = new Nutrients.CompositeNutrient();
        private Nutrients.CompositeNutrient _limeNutrients;

        #endregion

        /// <summary>
        /// the following constructor initialises the data structure for the LimeFertiliserModel
        ///</summary>
        ///<param name="limeApplied">holds lime data</param>
        ///<param name="area">holds the area for this model</param>
        public LimeFertiliserModel(LimeType limeApplied, double area):base(area)
        {
            _limeApplied = limeApplied;
            // The analysis is copied into a composite once here so each calculation can scale the
            // per-percent values by the application rate.
            _limeNutrients = new Nutrients.CompositeNutrient(_limeApplied.NutrientAnalysis.ListOfNutrients);
        }

        /// <summary>
        /// CreateParameterReport creates the parameter report for the fertiliser type
        ///</summary>
        ///<param name="additionalInfo">holds additional info text for the report</param>
        public override ParametersSectionReportType CreateParameterReport(String additionalInfo)
        {
            // Lime marked for a previous year is reported only through
            // CreatePreviousYearParameterReport, so it gets no line in the current-year section.
            if (_limeApplied.ForPreviousYear)
            {
                return null;
            }
            return CreateParameterReportSection("Lime / dolomite application - " + additionalInfo);
        }

        public ParametersSectionReportType CreatePreviousYearParameterReport()
        {
            return CreateParameterReportSection("Previous lime applications");
        }

        /// <summary>
        /// CreateParameterReportSection creates the parameter report for the fertiliser type
        /// </summary>
        ///<param name="title">holds the report title</param>
        protected ParametersSectionReportType CreateParameterReportSection(string title)
        {
            ParameterReportBuilder builder = new ParameterReportBuilder();
            ParametersSectionReportType section = builder.NewSection(title);

            builder.CreateItem("Lime material", _limeApplied.Material);
            builder.CreateItem("Rate", _limeApplied.Units, _limeApplied.Rate_ha);
            builder.CreateItem("Dissolves within the year", _limeApplied.IsDissolvedWithinYear);

            // Years since application is listed only for lime capital, so current-year lime shows
            // no such line.
            if (_limeApplied.LimeCapitalYears > 0)
            {
                builder.CreateItem("Years since lime applied", _limeApplied.LimeCapitalYears);
            }

            return section;
        }

        /// <summary>
        /// GetLimeRecoveryFactor calculates the lime recovery factor
        ///  Lime recovery factor (per ha) :
        ///  y = 1 if x <= 2,500, y = 1 - (x - 2,500) / 10,000 if x > 2,500 to 7,500, y = 0.5 if x > 7,500 
        ///</summary>
        ///<param name="limeRatePerBlockArea">give the lime rate per block</param>
        public static double GetLimeRecoveryFactor(double limeRatePerBlockArea)
        {
          
            // Rates of 2,500 or less recover fully. At 5,000 the middle branch gives 1 -
            // 2,500/10,000 = 0.75, and the line joins 0.5 at 7,500 with no step.
            if (limeRatePerBlockArea <= 2500.0) //if x <= 2,500 
            {
                return 1.0; // y = 1
            }
            if (limeRatePerBlockArea > 7500.0) // if x > 7,500 
            {
                return 0.5; // y = 0.5 
            }

            return 1.0- ((limeRatePerBlockArea - 2500.0) / 10000.0); // if x > 2500 to 7,500  (y = 1 - (x - 2,500) / 10,000)
        }

        /// <summary>
        /// GetLimeDissolvableRate calculates lime dissolvable rate from capital years
        ///</summary>
        ///<param name="capitalYears">For lime that is not dissolved within the year, the 
        ///amount that does is dependant on the year it was applied</param>
        public static double GetLimeDissolvableRate(double capitalYears)
        {
            double result = 0;

            // Only capital years 0 and 1 carry a share, 0.67 then 0.33. Any other value gives 0,
            // so older lime adds nothing.
            if (capitalYears == 0)
            {
                result = 0.67;
            }
            else if (capitalYears == 1)
            {
                result = 0.33;
            }

            return result;
        }

        /// <summary>
        /// GetLimeRatePerHa
        ///</summary>
        public double GetLimeRatePerHa()
        {
            double result = 0;

            // A zero area would make the per-hectare conversion divide by zero, so the rate stays
            // 0 instead.
            if (Area != 0)
            {
                result = ConvertKgPerHa(_limeApplied.Rate_ha, Area, _limeApplied.Units);
            }

            return result;
        }

        /// <summary>
        /// CalculateDissolvableNutrients
        /// </summary>
        public Nutrients.CompositeNutrient CalculateDissolvableNutrients()
        {
            // The result is kept in DissolvableNutrients as well as returned, so later reads see
            // the last calculation.
            DissolvableNutrients =
                GetNutrients(p => GetDissolveableRate(p));

            return DissolvableNutrients;
        }

        public Nutrients.CompositeNutrient CalculateNutrients()
        {
            Nutrients = GetNutrients(p=>GetNutrientRate(p));

            return Nutrients;
        }

        /// <summary>
        /// AddApplication adds the application for the month being calculated
        ///</summary>
        ///<param name="application">holds a collection of Applications for each calculation month</param>
        ///<param name="month">holds the month being calculated</param>
        public void AddApplication(FertiliserApplication application, MonthEnum month)
        {
            double ratePerUnit = GetLimeRatePerHa();
            
            application.AddApplication(month, ratePerUnit);
        }

        /// <summary>
        /// GetNutrientRate calculates the lime rate for Nutrient
        /// </summary>
        /// <param name="ratePerUnit">the rate per unit of lime</param>
        private double GetNutrientRate(double ratePerUnit)
        {
            // Lime capital from one or more years back adds no nutrients directly. Its effect
            // comes only through the dissolvable path.
            if (_limeApplied.LimeCapitalYears >= 1)
            {
                return 0;
            }
            
            return ratePerUnit;
        }

        /// <summary>
        /// GetDissolveableRate calculates the lime rate for Nutrient
        /// </summary>
        ///<param name="ratePerUnit">the ratePerUnit of lime</param>
        private double GetDissolveableRate(double ratePerUnit)
        {
            double limeRecoveryFactor = GetLimeRecoveryFactor(ratePerUnit);

            // Lime that dissolves within its own year returns the unrecovered share at once. At
            // 5,000 kg/ha, factor 0.75, this gives 5,000 × 0.25 = 1,250.
            if (_limeApplied.IsDissolvedWithinYear && _limeApplied.LimeCapitalYears == 0)
            {
                return ratePerUnit * (1 - limeRecoveryFactor);
            }
            else
            {
                double diss = 1.0;

                // At 500 or less, or for lime that dissolves within the year, diss stays 1 and the
                // whole rate counts as dissolving.
                if (ratePerUnit > 500.0)
                {
                    if (!_limeApplied.IsDissolvedWithinYear)
                    {
                        diss = GetLimeDissolvableRate(_limeApplied.LimeCapitalYears);
                    }
                }

                if (_limeApplied.LimeCapitalYears == 0)
                {
                    // The undissolved part plus the unrecovered share of the dissolved part. For
                    // 1,000 kg/ha in year 0 with diss 0.67 and factor 1: 330 + 0 = 330.
                    return ratePerUnit - (diss* ratePerUnit) + (diss * ratePerUnit * (1- limeRecoveryFactor));
                }
                else if (_limeApplied.LimeCapitalYears == 1)
                {
                    // In the year after, the part not dissolved before comes back as a negative
                    // amount scaled by the recovery factor, offsetting the earlier figure.
                    return -(ratePerUnit - (diss * ratePerUnit) ) * limeRecoveryFactor;
                }
            }

            return 0;
        }

        private double GetAcidityConcentration(Nutrients.CompositeNutrient nutrients)
        {
            // Ca and Mg percentages are scaled by fixed divisors and made negative, so lime lowers
            // acidity in the H result.
            return -((nutrients[NutrientEnum.Ca].Value / 100.0 / 20.0) +
                   (nutrients[NutrientEnum.Mg].Value / 83.0 / 12.0)) * 100.0;
        }

        private Nutrients.CompositeNutrient GetNutrients(Func<double, double> getRate)
        {
            Nutrients.CompositeNutrient nutrients = new Nutrients.CompositeNutrient();

            // A zero rate or zero area gives an all-zero composite rather than calling the rate
            // function.
            if (_limeApplied.Rate_ha > 0.0 && Area > 0.0)
            {
                double rate = getRate(GetLimeRatePerHa());

                foreach (var nutrient in _limeNutrients)
                {
                    // Analysis values are percentages. For example, 1,000 kg/ha at 40% Ca gives
                    // 400.
                    nutrients[nutrient.Key].Value = rate * (nutrient.Value.Value / 100.0);
                }

                double acidityConcentration = GetAcidityConcentration(_limeNutrients);

                nutrients[NutrientEnum.H].Value = (rate * acidityConcentration) / 100.0;
            }

            return nutrients;
        }
    }

}
