/*
 * Fills a request's result with default greenhouse gas emission factors. Calculate first copies
 * general defaults, read from a GreenHouseGasData object, into the result's factors object. It
 * then builds a scenario holding every supported livestock enterprise, wraps it in a
 * FarmManagement, and lets each enterprise the factory creates load its own defaults into that
 * same factors object. LoadScenarioEnterprises fills the scenario's enterprise list, so it must
 * run before the loop that reads that list. Any exception marks the result failed with its message
 * and is rethrown wrapped in a TalbeVioComputationalException.
 */
using System;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.GreenHouseGas;
using TalbeVio.Generic;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Schema;

namespace TalbeVio.Defaults.Model
{
    internal class GreenHouseGasDefaultModel : IComputational
    {
        /// <summary>
        /// Only its Result is used: Calculate writes into Result.EmissionFactors, Success and
        /// ErrorMessage in place and returns nothing.
        /// </summary>
        private ModelGreenHouseGasConstantsRequest _request;

        /// <summary>
        /// Initializes a new instance of the <see cref="GreenHouseGasDefaultModel"/> class.
        /// </summary>
        /// <param name="request">The request.</param>
        public GreenHouseGasDefaultModel(ModelGreenHouseGasConstantsRequest request)
        {
            _request = request;
        }

        #region IComputational Members

        /// <summary>
        /// Calculate processes the constants
        /// </summary>
        public void Calculate()
        {
            try
            {
                // Built over a new factors object rather than the request's, so the values read
                // below are not taken from the factors about to be overwritten.
                GreenHouseGasData ghgd = new GreenHouseGasData(new GreenHouseGasEmissionFactorsType());

                // This is the result's own object, so every assignment below changes the request's
                // result directly.
                GreenHouseGasEmissionFactorsType factors = _request.Result.EmissionFactors;

                factors.EmissionFactorCO2Diesel = ghgd.Diesel.CO2;
                factors.EmissionFactorCO2Electricity = ghgd.Electricity.CO2;
                factors.EmissionFactorCO2Petrol = ghgd.Petrol.CO2;
                factors.EmissionFactorEnergyDiesel = ghgd.Diesel.Energy;
                factors.EmissionFactorEnergyElectricity = ghgd.Electricity.Energy;
                factors.EmissionFactorEnergyPetrol = ghgd.Petrol.Energy;
                factors.EmissionFactorN2ODung = ghgd.N20Dung;
                factors.EmissionFactorN2OEffluent2pond = ghgd.N20EffluentPond;
                factors.EmissionFactorN2OEffluentOther = ghgd.N20EffluentOther;
                factors.EmissionFactorN2OEffluentSpray = ghgd.N20EffluentSpray;
                factors.EmissionFactorN2OFert = ghgd.N20DirectFertilisr;
                factors.EmissionFactorN2OIndirectBackgroundLeach = ghgd.N20IndirectFertiliserLeaching;
                factors.EmissionFactorN2OIndirectBackgroundVolatisation = ghgd.N20IndirectFertiliserVolatisation;
                factors.EmissionFactorN2OIndirectExcretionLeach = ghgd.N20IndirectExcretaLeaching;
                factors.EmissionFactorN2OIndirectExcretionVolatisation = ghgd.N20IndirectExcretaVolatisation;
                factors.EmissionFactorN2OUrine = ghgd.N20Urine;
                factors.GlobalWarmingPotentialIPCCMethane = ghgd.GlobalWarmingPotentialIPCCMethane;
                factors.GlobalWarmingPotentialIPCCN20 = ghgd.GlobalWarmingPotentialIPCCN20;
                factors.GlobalWarmingPotentialMethane = ghgd.GlobalWarmingPotentialMethane;
                factors.GlobalWarmingPotentialN2O = ghgd.GlobalWarmingPotentialN2O;
                factors.GlobalWarmingPotentialSelection = ghgd.GlobalWarmingPotentialOption;
                factors.UseFarmN2O = ghgd.UseFarmSpecificN2OEmissions;

                // A scratch scenario, used only so the factory has enterprises to build; it is not
                // stored on the request.
                OverseerAnalysisTypeScenario scenario = new OverseerAnalysisTypeScenario();

                LoadScenarioEnterprises(scenario);

                FarmManagement fm = new FarmManagement(new OverseerAnalysisTypeReportingOptions(), scenario);

                foreach(LivestockEnterpriseType schemaEnterprise in scenario.Resources.ListOfEnterprises)
                {
                    Enterprise.LivestockEnterprise enterprise = 
                        Enterprise.LiveStockEnterpriseFactory.CreateLiveStockEnterprise(fm,schemaEnterprise);

                    // Runs after the general values above have been written, and writes into the
                    // same factors object.
                    enterprise.GreenhouseGasEmissionFactors.LoadDefaultsInto(factors);
                }
            }
            catch (Exception ex)
            {
                // The failure is recorded on the result before rethrowing, so a caller that
                // inspects the request still sees the Failed level and the message.
                _request.Result.Success = (int)ErrorLevel.Failed;
                _request.Result.ErrorMessage = ex.Message;

                throw new TalbeVioComputationalException("GreenHouseGasDefaultModel", ex.Message, ex);
            }
        }

        #endregion

        /// <summary>
        /// Replaces the list with every supported enterprise type and sets each to RSU, then
        /// switches the dairy and dairy replacement entries to peak cow numbers. Single throws if
        /// the list holds none or more than one of either type, and Calculate reports that as a
        /// failure.
        /// </summary>
        private void LoadScenarioEnterprises(OverseerAnalysisTypeScenario scenario)
        {
            scenario.Resources.ListOfEnterprises = LivestockEnterpriseType.GetSupportedEnterprises().ToList();

            foreach(LivestockEnterpriseType lt in scenario.Resources.ListOfEnterprises)
            {
                lt.SpecificationMethod = SpecificationMethodEnum.RSU;
            }

            scenario.Resources.ListOfEnterprises.OfType<DairyReplacementEnterpriseType>().Single().
                SpecificationMethod = SpecificationMethodEnum.DairyPeakCowNumbers;

            scenario.Resources.ListOfEnterprises.OfType<DairyEnterpriseType>().Single().
                SpecificationMethod = SpecificationMethodEnum.DairyPeakCowNumbers;
        }
    }
}
