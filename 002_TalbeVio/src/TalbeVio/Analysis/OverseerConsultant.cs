/*
 * Builds a FarmManagement for each scenario of an analysis, runs a calculation over all of them,
 * and gathers every message into the ComputationalResult passed in. PreCalculate removes earlier
 * reports from every scenario and then validates each one against the schema. Each validation
 * problem is recorded as a data error and clears the result's Success flag. Calculate and
 * CalculateEnterpriseMetabolicAndStockUnits both go through the private Calculate, which rebuilds
 * the farm list from the scenarios and then runs PreCalculate and the given work on each farm.
 * CreateParametersReport reads the farms left by the last run, so it returns an empty report if no
 * calculation has run yet.
 */
namespace TalbeVio.Analysis
{
    using System;
    using System.Collections.Generic;
    using Generic;
    using Generic.ErrorHandling;
    using Generic.ErrorHandling.Exceptions;
    using Enterprise;
    using Farm;
    using Farm.Block;
    using Farm.Geographic.NZ;
    using Schema;
    using Reports;

    internal class OverseerConsultant : IComputational
    {
        /// <summary>
        /// Shared result that receives every message from this class, its farms and its validation
        /// handler; the private Inform also overwrites its Success flag.
        /// </summary>
        private readonly ComputationalResult _engineInformation;

        private List<FarmManagement> _farmsManaged;

        /// <summary>
        /// Created empty on first read, so callers never see null; its contents are replaced on
        /// every calculation run.
        /// </summary>
        public List<FarmManagement> FarmsManaged
        {
            get
            {
                if (_farmsManaged == null)
                {
                    _farmsManaged = new List<FarmManagement>();
                }

                return _farmsManaged;
            }
        }

        public OverseerAnalysisType Analysis { get; private set; }

        public OverseerConsultant(OverseerAnalysisType analysis,
                                      ComputationalResult computational)
        {
            Analysis = analysis;
            _engineInformation = computational;
        }

        /// <summary>
        /// Both loops cover every scenario, and validation does not stop at the first error, so all
        /// schema problems are reported in one pass.
        /// </summary>
        public void PreCalculate()
        {
            ClearExistingReports();
            ValidateSchemaData();
        }

        public void Calculate()
        {
            Calculate((FarmManagement p) =>
            {
                p.Calculate();
            });
        }

        /// <summary>
        /// A null or empty enterpriseRequired selects every enterprise; otherwise an enterprise is
        /// kept when its ToString text matches ignoring case, so "abc" matches "ABC". One report is
        /// added to each farm's scenario even when nothing matches.
        /// </summary>
        public void CalculateEnterpriseMetabolicAndStockUnits(string enterpriseRequired)
        {
            Calculate((FarmManagement farmManager) =>
            {
                // Stock units are calculated first so that each enterprise's RSU is current when
                // it is read below.
                farmManager.CalculateEnterpriseMetabolicAndStockUnits();

                StockUnitReportType stockUnitReport = new StockUnitReportType()
                {
                    Filter = enterpriseRequired,
                };

                foreach (var enterprise in farmManager.Enterprises)
                {
                    String fullEnterpriseName = enterprise.ToString();
                    if (fullEnterpriseName.Equals(enterpriseRequired, StringComparison.OrdinalIgnoreCase) ||
                        String.IsNullOrEmpty(enterpriseRequired))
                    {
                        stockUnitReport.StockUnits.Add(new EnterpriseValueReportType()
                        {
                            EnterpriseID = enterprise.Id,
                            Value = enterprise.RSU.Round(2)
                        });
                    }
                }

                farmManager.Scenario.ListOfScenarioReports.Add(stockUnitReport);
            });
        }

        public void Inform(EngineInformation info)
        {
            _engineInformation.Add(info);
        }

        /// <summary>
        /// The farm gets this class's Inform as its callback, so its messages land in the same
        /// result; the factories then fill the farm in place, starting with livestock enterprises
        /// and supplement timing, then blocks and structures.
        /// </summary>
        public FarmManagement CreateFarmFromScenario(OverseerAnalysisTypeScenario scenario)
        {
            FarmManagement farmManager = new FarmManagement(Analysis.ReportingOptions, scenario, Inform)
            {
                Region = GeographicFactory.Create(scenario.Region, scenario.NearestTown)
            };

            LiveStockEnterpriseFactory.CreateLiveStockEnterprise(farmManager);
            LiveStockEnterpriseFactory.LoadTimingOfSupplements(scenario, farmManager);
            BaseBlockFactory.Create(scenario, farmManager);
            StructureFactory.LoadStructures(scenario, farmManager);

            return farmManager;
        }

        /// <summary>
        /// A scenarioID of -1 takes every farm; any other value takes only farms whose scenario has
        /// that ID, and an unknown ID yields an empty report.
        /// </summary>
        public AnalysisParametersReportType CreateParametersReport(int scenarioID)
        {
            AnalysisParametersReportType analysisReport = new AnalysisParametersReportType();

            foreach (FarmManagement farm in FarmsManaged)
            {
                if (scenarioID == -1 ||
                    scenarioID == farm.Scenario.ID)
                {
                    FarmParameterReport par = new FarmParameterReport(farm);
                    analysisReport.Scenarios.Add(par.CreateParameterReport());
                }
            }

            return analysisReport;
        }

        /// <summary>
        /// Any exception ends the whole loop, so farms after the failing one get no work done. It
        /// is turned into one engine message and marks the result unsuccessful. Specific exception
        /// types are caught before the general one so they keep their own id and category.
        /// </summary>
        private void Calculate(Action<FarmManagement> work)
        {
            try
            {
                PrepareFarmsToBeManaged();
                foreach (var farm in FarmsManaged)
                {
                    farm.PreCalculate();
                    work(farm);
                }
            }
            catch (TalbeVioComputationalException cEx)
            {
                Inform(cEx.Id, cEx.Message, EngineInformation.InformationType.emComputationalError, false);
            }
            catch (TalbeVioInvalidDataException dEx)
            {
                Inform(dEx.Id, dEx.Message, EngineInformation.InformationType.emDataError, false);
            }
            catch (Exception ex)
            {
                // Exceptions of other types carry no id, so the message code is empty.
                Inform(String.Empty, ex.Message, EngineInformation.InformationType.emErrorUnknown, false);
            }
        }

        /// <summary>
        /// Success takes the flag passed in before the message is added; every caller in this class
        /// passes false.
        /// </summary>
        private void Inform(string code, string message, EngineInformation.InformationType typeOfInfo, bool success)
        {
            _engineInformation.Success = success;
            Inform(new EngineInformation(code, message, typeOfInfo));
        }

        /// <summary>
        /// Clearing first means each run works on new farm objects built from the current scenario
        /// data, with no state carried over from a previous run.
        /// </summary>
        private void PrepareFarmsToBeManaged()
        {
            FarmsManaged.Clear();
            foreach (OverseerAnalysisTypeScenario scenario in Analysis.ListOfScenarios)
            {
                FarmsManaged.Add(CreateFarmFromScenario(scenario));
            }
        }

        private void ValidateSchemaData()
        {
            // One handler is shared by all scenarios, so its IsValid stays false once any scenario
            // has reported an error.
            ValidationErrorHandler handler = new ValidationErrorHandler(this);

            foreach (OverseerAnalysisTypeScenario scenario in Analysis.ListOfScenarios)
            {
                SchemaValidationHelper.Validate(scenario, scenario, handler, null);
            }
        }

        private void ClearExistingReports()
        {
            foreach (OverseerAnalysisTypeScenario scenario in Analysis.ListOfScenarios)
            {
                scenario.RemoveExistingReports();
            }
        }

        /// <summary>
        /// Adapts the validator's error container to the consultant. Errors and warnings are both
        /// recorded as data errors that clear Success, and both set IsValid to false.
        /// </summary>
        internal class ValidationErrorHandler : IErrorContainer
        {
            private readonly OverseerConsultant _consultant;

            private bool _isValid = true;

            public ValidationErrorHandler(OverseerConsultant consultant)
            {
                _consultant = consultant;
            }

            public void AddError(string key,
                                   string errorMessage,
                                   ErrorTypeEnum type)
            {
                _consultant.Inform(key, errorMessage, EngineInformation.InformationType.emDataError, false);
                _isValid = false;
            }

            public void AddError(string key, string errorMessage)
            {
                AddError(key, errorMessage, ErrorTypeEnum.Error);
            }

            /// <summary>
            /// A warning is passed on with an empty key and the Warning type, which the
            /// three-argument AddError does not use.
            /// </summary>
            public void AddWarning(string warningMessage)
            {
                AddError(String.Empty, warningMessage, ErrorTypeEnum.Warning);
            }

            public bool IsValid
            {
                get
                {
                    return _isValid;
                }
            }

            /// <summary>
            /// Key mappings are not stored; both lookups below return an empty string for any key.
            /// </summary>
            public void AddKeyMapping(string key, string keyMapping, string defaultMessage)
            {
            }

            public string GetDefaultMessage(string key)
            {
                return String.Empty;
            }

            public string GetKeyMapping(string key)
            {
                return String.Empty;
            }
        }
    }
}
