/*
 * Works out, for each nutrient, the yearly fertiliser rate that leaves the block's nutrient
 * balance at zero, then turns the results into maintenance, relative yield, comment and effluent
 * cost reports. Calculate first sets a diet factor from farm-wide ME intake. It then works out
 * lime (H) directly from the budget and, for every other nutrient, calls Perform. Perform
 * repeatedly calls PastoralBlock.CalculateMaintenance with trial fertiliser rates and searches for
 * the rate at which the returned balance crosses zero. When the block gets liquid effluent, each
 * search is repeated with that effluent zeroed. Search failures go into one shared error handle,
 * which later decides which values and comments are reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalbeVio.Generic;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Generic.Calendar;
using TalbeVio.Enterprise;
using TalbeVio.Model;

namespace TalbeVio.Farm.Block.ObjectModel.Pastoral
{
    partial class PastoralBlock
    {
        /// <summary>
        /// The owning block creates a new instance on each of its Calculate passes, so the error
        /// lists and the results budget start empty every time.
        /// </summary>
        internal class MaintenanceModel : IComputational
        {
            private PastoralBlock _block;
            /// <summary>
            /// Fertiliser holds the rate with the current liquid effluent counted. NoEffluent holds
            /// the rate found with liquid effluent set to zero. RelativeYield is filled from
            /// Fertiliser at the end of Calculate.
            /// </summary>
            private BlockMaintenanceBudget _budget;
            /// <summary>
            /// This is the share of all enterprises' yearly ME intake that comes from pasture. It
            /// stays 0 until Calculate runs.
            /// </summary>
            private double _maintenanceDietFactor;
            /// <summary>
            /// A single handle collects failures for every nutrient in this pass. It is keyed by
            /// the nutrient last passed to SetCurrentNutrientCalculation.
            /// </summary>
            private MaintenanceErrorHandle _errorHandle = new MaintenanceErrorHandle();

            public BlockMaintenanceBudget Budget
            {
                get
                {
                    if (_budget == null)
                    {
                        _budget = new BlockMaintenanceBudget();
                    }
                    return _budget;
                }
            }

            /// <summary>
            /// PastoralBlock.CalculateMaintenance reads this on every trial, for K, P, S and Mg.
            /// Calculate therefore has to set it before the first Perform call, or every
            /// requirement ratio would be multiplied by 0.
            /// </summary>
            public double MaintenanceDietFactor
            {
                get
                {
                    return _maintenanceDietFactor;
                }
            }

            public MaintenanceModel(PastoralBlock block)
            {
                this._block = block;
            }

            public void PreCalculate()
            {

            }

            public void Calculate()
            {
                double maintenance = 0;

                // Both sums run over every enterprise on the farm, not only those on this block.
                // For example, 80,000 from pasture out of 100,000 in total gives a factor of 0.8.
                double totalMEConsumed = this._block.FarmManager.Enterprises.Sum(p => p.MEIntake.GetTotalYearlyIntake());
                double totalMEPasture = this._block.FarmManager.Enterprises.Sum(p => p.MEIntake.Pasture.Sum());
                if (totalMEConsumed > 0)
                {
                    _maintenanceDietFactor = totalMEPasture / totalMEConsumed;
                }
                else
                {
                    // When no intake is recorded, the division is skipped and pasture is treated
                    // as the whole diet.
                    _maintenanceDietFactor = 1;
                }

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    // Any bracket or iteration failure raised by the searches below is filed under
                    // this nutrient.
                    _errorHandle.SetCurrentNutrientCalculation(nutrient);
                    if (nutrient == NutrientEnum.H)
                    {
                        // Lime is worked out directly from the soil change, lime fertiliser and
                        // lime dissolution terms, with no search. Round yields a whole number, so
                        // the result is a multiple of 10. Example: (0.5 - 0 + 0.1) / 20 * 1000 /
                        // 10 = 3, which gives 30.
                        maintenance = ((this._block.Budget.InOrganicChanged[nutrient].Value - this._block.Budget.FertiliserNutrientsLime[nutrient].Value + this._block.Budget.LimeDissolution[nutrient].Value) / 20 * 1000 / 10).Round() * 10;
                        // Only the fertiliser figure is held at zero or above. NoEffluent keeps a
                        // negative lime value.
                        Budget.Fertiliser[nutrient].Value = Math.Max(maintenance, 0);
                        Budget.NoEffluent[nutrient].Value = maintenance;
                    }
                    else
                    {

                        //based on balancing fertiliser
                        maintenance = Perform(this._block, nutrient, false, _errorHandle);
                        // After a failed search, this nutrient's Fertiliser and NoEffluent entries
                        // keep their earlier values. Report code checks IsErrorOnNutrient instead
                        // of reading them.
                        if (!_errorHandle.IsErrorOnNutrient(nutrient))
                        {
                            Budget.Fertiliser[nutrient].Value = maintenance;
                            // The second search zeroes the block's liquid effluent for this
                            // nutrient, so NoEffluent is the rate needed if no effluent were
                            // applied. With no liquid effluent, both figures are equal.
                            if (this._block.Budget.EffluentLiquid[nutrient].Value > 0)
                            {
                                maintenance = Perform(this._block, nutrient, true, _errorHandle);
                            }
                            Budget.NoEffluent[nutrient].Value = maintenance;
                        }
                    }
                }

                // Relative yield is filled before the report is built, because
                // CreateMaintenanceReport does not read it and nothing else fills
                // Budget.RelativeYield.
                PlantModel.CalculateRelativeYield(_block, Budget.Fertiliser, Budget.RelativeYield);
                CreateMaintenanceReport();
            }

            /// <summary>
            /// The calculation and K comments are gathered into one report object, and that object
            /// is added to the block even when it holds no comments.
            /// </summary>
            public void CreateCommentsReport()
            {
                BlockCommentsReportType comments = new BlockCommentsReportType();
                CreateAndAddCalculationComments(comments);
                CreateAndAddPotassiumComments(comments);

                this._block.Block.ListOfReports.Add(comments);
            }

            public bool IsErrorOnNutrient(NutrientEnum nutrient)
            {
                return _errorHandle.IsErrorOnNutrient(nutrient);
            }

            /// <summary>
            /// Cost is the effluent nutrient per ha times block area times the unit fertiliser
            /// price. Excess cost prices only the part above need. Example: effluent P 40,
            /// maintenance P 30, area 10 ha, price 3 gives a cost of 1200 and an excess of 300.
            /// </summary>
            public void AddEffluentCostToReport(BlockEffluentReportComparisonType report)
            {
                double effluentNutrient = 0;
                double fertiliserNutrient = 0;
                double cost = 0;
                double costExcess = 0;
                double fertiliserPay = 0;
                double targetN = this._block.FarmManager.ReportingOptions.TargetNRateEffluent_kghaYr;
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    effluentNutrient = this._block.Budget.EffluentLiquid[nutrient].Value;
                    // When the search failed, maintenance is taken as 0, so the whole effluent
                    // amount is priced as excess.
                    if (!_errorHandle.IsErrorOnNutrient(nutrient))
                    {
                        fertiliserNutrient = this.Budget.Fertiliser[nutrient].Value;
                    }
                    else
                    {
                        fertiliserNutrient = 0;
                    }
                    fertiliserPay = GetFertiliserCost(nutrient);
                    cost = effluentNutrient * this._block.Area * fertiliserPay;

                    if (nutrient == NutrientEnum.N)
                    {
                        // N excess is measured against the farm's target effluent N rate rather
                        // than a maintenance rate, because Perform always returns 0 for N.
                        costExcess = fertiliserPay * (effluentNutrient - targetN) * this._block.Area;
                    }
                    else
                    {
                        costExcess = fertiliserPay * (effluentNutrient - fertiliserNutrient) * this._block.Area;
                    }
                    // Effluent below need yields no credit, only zero excess.
                    if (costExcess < 0)
                    {
                        costExcess = 0;
                    }
                    report.EffluentCost.ListOfNutrients.Add(new NutrientItemType() { Nutrient = nutrient, Value = cost });
                    report.EffluentExcessCost.ListOfNutrients.Add(new NutrientItemType() { Nutrient = nutrient, Value = costExcess });
                }
            }
            /// <summary>
            /// Looks up the per-nutrient fertiliser price from the farm's reporting options.
            /// </summary>
            private double GetFertiliserCost(NutrientEnum nutrient)
            {
                return this._block.FarmManager.ReportingOptions.FertiliserCost[nutrient].Value;
            }

            protected void AddComment(BlockCommentsReportType report, string comment)
            {
                report.Comments.Add(new CommentType() { Comment = comment });
            }

            private void CreateAndAddCalculationComments(BlockCommentsReportType report)
            {
                // Each failure list produces at most one comment, naming every failed nutrient in
                // the order it failed.
                AddCalculationError(_errorHandle.GetBracketFailures(), "Maintenance recommendations could not be calculated for {0}", report);
                AddCalculationError(_errorHandle.GetIterationFailures(), "Maximum iterations were exceeded. Maintenance recommendationsw ere unreliable for {0}", report);
            }

            private void CreateAndAddPotassiumComments(BlockCommentsReportType report)
            {
                // K outside 10–100 draws a warning, but a K rate of 0 or less draws none, and
                // neither does a failed K search.
                if (!IsErrorOnNutrient(NutrientEnum.K))
                {
                    double potassium = this.Budget.Fertiliser[NutrientEnum.K].Value;
                    if (potassium > 0)
                    {
                        if (potassium < 10)
                        {
                            AddComment(report, "Use maintenance K analysis with caution as maintenance K levels were less than 10 kg K/ha.");
                        }
                        else if (potassium > 100)
                        {
                            AddComment(report, "Use maintenance K analysis with caution as maintenance K levels were greather than 100 kg K/ha.");
                        }
                    }
                }
            }

            /// <summary>
            /// Clones are rounded, so Budget keeps its unrounded values for the comments and
            /// effluent cost code that read it later.
            /// </summary>
            private void CreateMaintenanceReport()
            {
                BlockMaintenanceNutrientBudgetReportType report = new BlockMaintenanceNutrientBudgetReportType();
                var fertiliser = this.Budget.Fertiliser.Clone().Round();
                var noEffluent = this.Budget.NoEffluent.Clone().Round();

                NutrientBudgetReportHelper.PlusEquals(report.FertiliserNutrients, fertiliser);
                NutrientBudgetReportHelper.PlusEquals(report.EffluentNutrients, noEffluent);
                // Predicted relative yield is based on the rounded maintenance fertiliser and the
                // block's current soil tests.
                CreateRelativeYieldReportItem(report.PredictedRelativeYield, _block.Soil.Tests, fertiliser);
                _block.Block.ListOfReports.Add(report);
            }

            private void CreateRelativeYieldReportItem(RYNutrientBudgetLineType reportItem, SoilTestsType soilTest, CompositeNutrient fertiliserAdded)
            {
                BlockModelHelper.CreateRelativeYieldReportItem(this._block, reportItem, soilTest, fertiliserAdded);
            }

            /// <summary>
            /// An empty list adds nothing. Otherwise the list text fills {0}, for example "P,K".
            /// </summary>
            private void AddCalculationError(List<NutrientEnum> failures, string message, BlockCommentsReportType report)
            {
                if (failures.Any())
                {
                    string nutrientList = MaintenanceErrorHandle.FailureAsString(failures);
                    AddComment(report, string.Format(message, nutrientList));
                }
            }

            /// <summary>
            /// Returns the fertiliser rate at which CalculateMaintenance reports a zero balance. It
            /// returns 0 when nothing needs to be added or when the search fails.
            /// </summary>
            private double Perform(PastoralBlock block, NutrientEnum nutrient, bool omitEffluent, MaintenanceErrorHandle errorHandle)
            {
                // N is never searched, so its maintenance is always 0.
                if (nutrient == NutrientEnum.N)
                {
                    return 0;
                }
                // A balance of zero or more with no fertiliser means inputs already cover outputs,
                // so no maintenance fertiliser is needed.
                if (block.CalculateMaintenance(nutrient, 0, omitEffluent) >= 0)
                {
                    return 0;
                }
                // Here the balance at 0 is known to be negative. The search looks for the rate,
                // between 0 and an upper trial rate, at which it becomes zero.
                return ZBRENT(block, nutrient, 0, 200, 0.00001, omitEffluent, errorHandle);
            }

            /// <summary>
            /// This is a bracketed root search over the fertiliser rate. Every evaluation is a full
            /// CalculateMaintenance call. Each step moves b, the best estimate, by secant or
            /// inverse quadratic interpolation when that stays inside safe bounds, and falls back
            /// to bisection toward c otherwise. Throughout, b and c keep balances of opposite sign.
            /// </summary>
            private double ZBRENT(PastoralBlock block, NutrientEnum nutrient, double x1, double x2, double tol, bool omitEffluent, MaintenanceErrorHandle errorHandle)
            {
                int iter = 0;
                double a = x1, b = 0, c = 0, fa = 0, fb = 0, fc = 0, p = 0, q = 0, r = 0, s = 0;
                double xm = 0, tol1 = 0, d = 0, e = 0, min1 = 0, min2 = 0;

                // The upper trial rate depends on the nutrient: 400 for K, 20 for H, and x2 for
                // the rest.
                if (nutrient == NutrientEnum.K)
                {
                    b = 400;
                }
                else if (nutrient == NutrientEnum.H)
                {
                    b = 20;
                }
                else
                {
                    b = x2;
                }
                fa = block.CalculateMaintenance(nutrient, a, omitEffluent);
                fb = block.CalculateMaintenance(nutrient, b, omitEffluent);

                // If both ends give a deficit, the upper end is pushed out once by five times its
                // deficit. Example: b = 200 with fb = -10 moves b to 250. If the sign still does
                // not change, the search gives up and records a bracket error.
                if (fb * fa > 0)
                {
                    b -= fb * 5;
                    fb = block.CalculateMaintenance(nutrient, b, omitEffluent);
                    if (fb * fa > 0)
                    {
                        errorHandle.OnBracketError();
                        return 0;
                    }
                }
                // Setting fc equal to fb makes the first pass copy a into c, because fb * fc is
                // then positive.
                fc = fb;
                for (iter = 1; iter <= 100; iter++)
                {
                    // When b and c share a sign, c moves back to a, the previous point, so the
                    // root stays between b and c. The step sizes reset to the full interval.
                    if (fb * fc > 0)
                    {
                        c = a;
                        fc = fa;
                        e = b - a;
                        d = e;
                    }
                    // The point with the smaller absolute balance becomes b, so b is always the
                    // best estimate.
                    if (Math.Abs(fc) < Math.Abs(fb))
                    {
                        a = b;
                        b = c;
                        c = a;
                        fa = fb;
                        fb = fc;
                        fc = fa;
                    }
                    // The tolerance grows with the size of b. For b = 50 and tol = 0.00001, tol1 =
                    // 0.001 + 0.000005 = 0.001005.
                    tol1 = 0.00002 * Math.Abs(b) + 0.5 * tol;
                    xm = 0.5 * (c - b);
                    // The search stops when half the bracket is within tolerance or the balance is
                    // exactly zero.
                    if (Math.Abs(xm) <= tol1 || fb == 0)
                    {
                        return b;
                    }

                    // Interpolation is tried only when the step before last was larger than the
                    // tolerance and the balance shrank between a and b.
                    if (Math.Abs(d) >= tol1 && Math.Abs(fa) > Math.Abs(fb))
                    {
                        s = fb / fa;
                        // With only two distinct points (a == c), a secant step is used. Otherwise
                        // an inverse quadratic step through a, b and c is used.
                        if (a == c)
                        {
                            p = 2.0 * xm * s;
                            q = 1 - s;
                        }
                        else
                        {
                            q = fa / fc;
                            r = fb / fc;
                            p = s * (2 * xm * q * (q - r) - (b - a) * (r - 1));
                            q = (q - 1) * (r - 1) * (s - 1);
                        }
                        if (p > 0)
                        {
                            q = -q;
                        }
                        p = Math.Abs(p);
                        min1 = 3 * xm * q - Math.Abs(tol1 * q);
                        min2 = Math.Abs(d * q);
                        // The interpolated step is kept only if it stays well inside the bracket
                        // and is under half the step before last. Otherwise the search bisects, so
                        // each pass still makes progress.
                        if (2 * p < (min1 < min2 ? min1 : min2))
                        {
                            d = e;
                            e = p / q;
                        }
                        else
                        {
                            e = xm;
                            d = e;
                        }
                    }
                    else
                    {
                        e = xm;
                        d = e;
                    }
                    // The current best becomes the previous point before b moves.
                    a = b;
                    fa = fb;
                    // The step is at least the tolerance, so b never stalls on a step too small to
                    // change its balance.
                    if (Math.Abs(e) > tol1)
                    {
                        b = b + e;
                    }
                    else
                    {
                        b = tol1 < 0 ? b - xm : b + xm;
                    }
                    fb = block.CalculateMaintenance(nutrient, b, omitEffluent);
                }
                // After 100 trials without meeting the tolerance, the nutrient is recorded as an
                // iteration failure and 0 is returned.
                errorHandle.OnZBRENTIterationError();
                return 0;
            }

            /// <summary>
            /// Records which nutrients failed, and how they failed, during one maintenance pass.
            /// </summary>
            internal class MaintenanceErrorHandle
            {
                private List<NutrientEnum> _bracketErrors = new List<NutrientEnum>();
                private List<NutrientEnum> _iterationErrors = new List<NutrientEnum>();
                private NutrientEnum _nutrient;

                public void SetCurrentNutrientCalculation(NutrientEnum nutrient)
                {
                    _nutrient = nutrient;
                }
                public bool IsErrorOnNutrient(NutrientEnum nutrient)
                {
                    return _bracketErrors.Contains(nutrient) || _iterationErrors.Contains(nutrient);
                }
                public void OnBracketError()
                {
                    _bracketErrors.Add(_nutrient);
                }
                public void OnZBRENTIterationError()
                {
                    _iterationErrors.Add(_nutrient);
                }
                /// <summary>
                /// Joins the nutrient names with commas and drops the trailing one. For example,
                /// [P, K] becomes "P,K", and an empty list becomes "".
                /// </summary>
                public static string FailureAsString(List<NutrientEnum> failures)
                {
                    var result = new StringBuilder();
                    foreach (NutrientEnum nutrient in failures)
                    {
                        result.Append(nutrient).Append(",");
                    }
                    if (result.Length > 0)
                    {
                        result.Remove(result.Length - 1, 1);
                    }
                    return result.ToString();
                }

                public List<NutrientEnum> GetBracketFailures()
                {
                    return _bracketErrors;
                }
                public List<NutrientEnum> GetIterationFailures()
                {
                    return _iterationErrors;
                }
            }
        }
    }
}
