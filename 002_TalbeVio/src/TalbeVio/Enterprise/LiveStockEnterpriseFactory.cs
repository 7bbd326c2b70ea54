using System.Linq;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Other;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm;
using TalbeVio.Schema;
using System;

namespace TalbeVio.Enterprise
{
    internal class LiveStockEnterpriseFactory
    {
        /// <summary>
        /// Dispatches on the runtime type name of the schema object, so a subclass of a listed type
        /// falls through to the default and throws. Each created enterprise is added to the manager
        /// before grazing-off and stock units are loaded.
        /// </summary>
        public static LivestockEnterprise CreateLiveStockEnterprise(FarmManagement manager, TalbeVio.Schema.LivestockEnterpriseType typeOfEnterprise)
        {
            switch (typeOfEnterprise.GetType().Name)
            {
                case "DairyEnterpriseType":
                    var dairyEnterpriseType = typeOfEnterprise as DairyEnterpriseType;
                    var result = new DairyEnterprise(dairyEnterpriseType, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(result);
                    LoadEnterpriseGrazingOff(manager.Scenario, result);
                    result.LoadStockUnits();

                    // SingleOrDefault throws if the scenario lists more than one dairy replacement
                    // enterprise.
                    DairyReplacementEnterpriseType dairyReplacementEnterpriseType =
                        manager.Scenario.Resources.ListOfEnterprises.OfType<DairyReplacementEnterpriseType>().SingleOrDefault();

                    // With no replacement enterprise given, a default one specified by RSU is
                    // created so every dairy herd still gets replacements.
                    if (dairyReplacementEnterpriseType == null)
                    {
                        dairyReplacementEnterpriseType = DairyReplacementEnterpriseType.Create<DairyReplacementEnterpriseType>(string.Empty);
                        dairyReplacementEnterpriseType.SpecificationMethod = SpecificationMethodEnum.SpecifyRSU;

                        // A dairy herd with a non-default specification method has its replacement
                        // grazing option cleared when the replacements are defaults.
                        if (dairyEnterpriseType.SpecificationMethod != default(SpecificationMethodEnum))
                        {
                            dairyEnterpriseType.PeakCowNumbers.ReplacementGrazingOption = DairyReplacementGrazingEnum.NoOptionSelected;
                        }
                    }
                    
                    LoadDairyReplacements(manager, dairyReplacementEnterpriseType, result);
                    return result;
                // Replacements are built alongside their dairy herd, so this only returns the one
                // already added. It returns null if no dairy enterprise was processed first.
                case "DairyReplacementEnterpriseType":
                    return manager.Enterprises.OfType<DairyReplacementEnterprise>().SingleOrDefault();
                case "SheepEnterpriseType":
                    var sheepEnter = typeOfEnterprise as SheepEnterpriseType;
                    var sheepResult = new SheepEnterprise(sheepEnter, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(sheepResult);
                    LoadEnterpriseGrazingOff(manager.Scenario, sheepResult);
                    sheepResult.LoadStockUnits((double)sheepEnter.NumberOfRSU);
                    return sheepResult;
                case "BeefEnterpriseType":
                    var beefEnter = typeOfEnterprise as BeefEnterpriseType;
                    var beefResult = new BeefEnterprise(beefEnter, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(beefResult);
                    LoadEnterpriseGrazingOff(manager.Scenario, beefResult);
                    beefResult.LoadStockUnits((double)beefEnter.NumberOfRSU);
                    return beefResult;
                case "DeerEnterpriseType":
                    var deerEnter = typeOfEnterprise as DeerEnterpriseType;
                    var deerResult = new DeerEnterprise(deerEnter, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(deerResult);
                    LoadEnterpriseGrazingOff(manager.Scenario, deerResult);
                    deerResult.LoadStockUnits((double)deerEnter.NumberOfRSU);
                    return deerResult;
                case "DairyGoatEnterpriseType":
                    var dairyGoatEnter = typeOfEnterprise as DairyGoatEnterpriseType;
                    var dairyGoatResult = new DairyGoatEnterprise(dairyGoatEnter, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(dairyGoatResult);
                    LoadEnterpriseGrazingOff(manager.Scenario, dairyGoatResult);
                    dairyGoatResult.LoadStockUnits();
                    return dairyGoatResult;
                // Other stock enterprises get no winter grazing-off settings, unlike every other
                // type here.
                case "OtherStockEnterpriseType":
                    var otherStockEnter = typeOfEnterprise as OtherStockEnterpriseType;
                    var otherStock = new OtherEnterprise(otherStockEnter, manager.Scenario.Management.GreenHouseGasEmissionFactors);
                    manager.Enterprises.Add(otherStock);
                    otherStock.LoadStockUnits();
                    return otherStock;
                default:
                    throw new NotImplementedException(string.Format("Unsupported enterprise of type [{0}]", typeOfEnterprise));
            }
        }

        /// <summary>
        /// Builds an enterprise for every entry in the scenario's enterprise list, in list order.
        /// That order matters for dairy replacements.
        /// </summary>
        public static void CreateLiveStockEnterprise(FarmManagement farmManager)
        {
            foreach (LivestockEnterpriseType item in farmManager.Scenario.Resources.ListOfEnterprises)
            {
                CreateLiveStockEnterprise(farmManager, item);
            }
        }

        public static void LoadTimingOfSupplements(OverseerAnalysisTypeScenario scenario, FarmManagement analysis)
        {
        }

        /// <summary>
        /// Replacement stock units are derived from the parent dairy herd's RSU, so the herd's
        /// stock units must be loaded before this call.
        /// </summary>
        private static void LoadDairyReplacements(FarmManagement manager, DairyReplacementEnterpriseType dairyReplacementEnterpriseType, DairyEnterprise dairyEnterprise)
        {
            var result = new DairyReplacementEnterprise(
                dairyReplacementEnterpriseType,
                dairyEnterprise.UnderlyingType as DairyEnterpriseType,
                manager.Scenario.Management.GreenHouseGasEmissionFactors);

            manager.Enterprises.Add(result);
            LoadEnterpriseGrazingOff(manager.Scenario, result);
            result.LoadStockUnits(dairyEnterprise.RSU);
        }
        
        /// <summary>
        /// Applies the single winter grazing-off rule whose EnterpriseID matches the enterprise, if
        /// there is one. More than one match throws.
        /// </summary>
        private static void LoadEnterpriseGrazingOff(OverseerAnalysisTypeScenario scenario, LivestockEnterprise enterprise)
        {
            var matchingGrazing = scenario.Management.ListOfStockManagementRules.OfType<WinterGrazingOffRuleType>().Where(record => record.EnterpriseID == enterprise.Id).SingleOrDefault();

            if(matchingGrazing != null)
            {
                foreach (WinterGrazingOffMonthType grazing in matchingGrazing.ListOfWinterGrazingOffMonths)
                {
                    // Only months listed in the rule are set. Other months keep their existing
                    // percentages.
                    enterprise.GrazingOff.PercentageGrazedOff[grazing.Month] = grazing.PercentOfAnimals;
                }

                // Hard grazing is only ever switched on here, never cleared, by a rule that grazes
                // out first.
                enterprise.GrazingOff.IsHardGrazing = enterprise.GrazingOff.IsHardGrazing || matchingGrazing.IsGrazedOutFirst;
            }

            // An enterprise with no matching rule is marked as not grazing off, but its month
            // percentages are left untouched.
            enterprise.GrazingOff.IsGrazingOff = matchingGrazing != null;                
        }
    }
}
