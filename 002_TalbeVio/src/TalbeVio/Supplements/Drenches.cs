/*
 * Totals the nutrients that each livestock enterprise receives from animal health products (bulk
 * products for dusting or adding to feed, drench products and salt blocks) and builds a report of
 * those inputs. CalculateNutrients runs dairy enterprises first and then all others; for each
 * enterprise it sums the three product kinds and stores the result through AnalysisDrench.Copy.
 * Products are picked from the scenario's animal health list by runtime type and EnterpriseID.
 * Dairy enterprises also pass AddDairyDrench as a callback, which adds per-cow daily drench doses
 * scaled by milker numbers, while other enterprises get only the dusting amounts of their drench
 * products.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Schema;
using TalbeVio.Enterprise;
using TalbeVio.Reports;
using TalbeVio.Nutrients;
using TalbeVio.Farm.Geographic.NZ;

namespace TalbeVio.Supplements
{
    /// <summary>
    /// Drenches means anything orally administered to the animal
    /// - drench (oral drench, steel bullet)
    /// - salt (includes salt blocks)
    /// - lime flour
    /// </summary>
    class Drenches
    {
        /// <summary>
        /// Each enterprise's totals start from a new CompositeNutrient built from the product list,
        /// so the dairy and non-dairy passes do not depend on each other's results.
        /// </summary>
        public void CalculateNutrients(FarmManagement farmManager)
        {
            CalculateDairyNutrients(farmManager);

            CalculateNonDairyNutrients(farmManager);
        }

        /// <summary>
        /// The header section is opened first. The three subsections are tried only when the
        /// enterprise has at least one animal health product of any type, and each one still
        /// appears only when products of its own type exist. With no products, a single note item
        /// is written instead.
        /// </summary>
        public ParametersSectionReportType CreateParameterReport(FarmManagement farmManager, LivestockEnterprise enterprise)
        {
            var builder = new ParameterReportBuilder();

            OverseerAnalysisTypeScenario scenario = farmManager.Scenario;

            var result = builder.NewSection("Animal - " + enterprise.ToString());

            var items = GetHealthSupplements<AnimalHealthProductType>(scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts, enterprise.Id);
            if (items.IsNotEmpty())
            {
                AddHealthProductsParameterReport(farmManager.Scenario, builder, enterprise.Id);
                AddDrenchParameterReport(farmManager.Scenario, builder, enterprise.Id);
                AddSaltParameterReport(farmManager.Scenario, builder, enterprise.Id);
            }
            else
            {
                builder.CreateNamedItem("No animal supplementation has been entered");
            }

            return result;
        }

        private void AddSaltParameterReport(OverseerAnalysisTypeScenario scenario, ParameterReportBuilder builder, int enterpriseID)
        {
            var items = GetHealthSupplements<SaltBlockProductType>(scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts, enterpriseID);
            if (items.IsNotEmpty())
            {
                var saltResult = builder.NewSubSection("Salt blocks");

                foreach (var supp in items)
                {
                    // One line per salt block product, showing its type and how many are used per
                    // year.
                    saltResult.CreateItem("Type and application", supp.Type, supp.NumberPerYear + " per year");
                }
            }
        }

        private void AddHealthProductsParameterReport(OverseerAnalysisTypeScenario scenario, ParameterReportBuilder builder, int enterpriseID)
        {
            var items = GetHealthSupplements<BulkProductApplicationProductType>(scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts, enterpriseID);
            if (items.IsNotEmpty())
            {
                var bulkResult = builder.NewSubSection("Total amount of product applied per years for drenching, pasture dusting or adding to supplements");

                foreach (var supp in items)
                {
                    // One set of five amounts is listed for each bulk product of the enterprise,
                    // in list order.
                    bulkResult.CreateItem("Magnesium oxide", ReportUnitEnum.KgYr, supp.MgOxide_kgYr);
                    bulkResult.CreateItem("Magnesium sulphate", ReportUnitEnum.KgYr, supp.MgSulphate_kgYr);
                    bulkResult.CreateItem("Magnesium chloride", ReportUnitEnum.KgYr, supp.MgChloride_kgYr);
                    bulkResult.CreateItem("Salt", ReportUnitEnum.KgYr, supp.Salt_kgYr);
                    bulkResult.CreateItem("Lime flour", ReportUnitEnum.KgYr, supp.LimeFlour_kgYr);
                }
            }
        }

        private void AddDrenchParameterReport(OverseerAnalysisTypeScenario scenario, ParameterReportBuilder builder, int enterpriseID)
        {
            var items = GetHealthSupplements<DrenchProductType>(scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts, enterpriseID);
            if (items.IsNotEmpty())
            {
                ParameterReportBuilder drenchResult = builder.NewSubSection("Nutrients used for drenching");

                foreach (var supp in items)
                {
                    // Each drench product gets its own Mg, salt and lime subsections, and each
                    // appears only when that part is in use.
                    if (supp.MgMaterial != MgSourceEnum.None)
                    {
                        ParameterReportBuilder mgResult = drenchResult.NewSubSection("Mg material");

                        mgResult.CreateItem("Mg material", supp.MgMaterial);
                        mgResult.CreateItem("Rate", "g material/cow/day", supp.MgRate_gCowDay);
                        mgResult.CreateItem("Number of weeks used", supp.MgNumberOfWeeksUsed);
                    }

                    if (supp.SaltRate_gCowDay > 0)
                    {
                        ParameterReportBuilder saltResult = drenchResult.NewSubSection("Salt");

                        saltResult.CreateItem("Rate", "g Salt/cow/day", supp.SaltRate_gCowDay);
                        saltResult.CreateItem("Number of weeks used", supp.SaltNumberOfWeeksUsed);
                    }

                    if (supp.LimeFlourRate_gCowDay > 0)
                    {
                        ParameterReportBuilder limeResult = drenchResult.NewSubSection("Lime");

                        limeResult.CreateItem("Rate", "g Lime flour/cow/day", supp.LimeFlourRate_gCowDay);
                        limeResult.CreateItem("Number of weeks used", supp.LimeFlourNumberOfWeeksUsed);
                    }

                    // Shown when any one dusting rate is positive; all three rates are then
                    // listed, including any that are zero.
                    if (supp.LimeFlourDusting_kghaYr > 0 || supp.SaltDusting_kghaYr > 0 || supp.MgDusting_kghaYr > 0)
                    {
                        ParameterReportBuilder pastureDustResult = drenchResult.NewSubSection("Nutrients used for pasture dusting or adding to supplements");

                        pastureDustResult.CreateItem("Mg (using dusting grade MgO)", "kg MgO/ha/year", supp.MgDusting_kghaYr);
                        pastureDustResult.CreateItem("Salt (using dusting grade salt)", "kg salt/ha/year", supp.SaltDusting_kghaYr);
                        pastureDustResult.CreateItem("Lime flour (using dusting grade lime flour", "kg lime flour/ha/year", supp.LimeFlourDusting_kghaYr);
                    }
                }
            }
        }

        private IEnumerable<T> GetHealthSupplements<T>(List<AnimalHealthProductType> supplements, int enterpriseID) where T : AnimalHealthProductType
        {
            // OfType also matches derived types and skips null entries. The result is a lazy query
            // that runs again each time it is enumerated.
            return supplements.OfType<T>().Where(p => p.EnterpriseID == enterpriseID);
        }

        private void CalculateNonDairyNutrients(FarmManagement farmManager)
        {
            // Every enterprise that is not a DairyEnterprise or derived from one takes this path,
            // with no dairy drench callback.
            var enterprises = farmManager.Enterprises.Where(p => !(p is DairyEnterprise));

            foreach (var enterprise in enterprises)
            {
                CalculateAndSaveNutrients(farmManager, enterprise);
            }
        }

        private void CalculateDairyNutrients(FarmManagement farmManager)
        {
            foreach (DairyEnterprise dairyEnterprise in farmManager.Enterprises.OfType<DairyEnterprise>())
            {
                CalculateAndSaveNutrients(farmManager, dairyEnterprise, AddDairyDrench);
            }
        }

        private void CalculateAndSaveNutrients(FarmManagement farmManager, LivestockEnterprise enterprise, Action<FarmManagement, DrenchProductType, CompositeNutrient> dairyDrench = null)
        {
            // The totals reach the enterprise only through AnalysisDrench.Copy; nothing is
            // returned to the caller.
            CompositeNutrient scenarioNutrients = DoCalculateNutrients(farmManager, enterprise, dairyDrench);

            enterprise.AnalysisDrench.Copy(scenarioNutrients);
        }

        // Note : for non-dairy the additional drench parameter is null
        private CompositeNutrient DoCalculateNutrients(FarmManagement farmManager, LivestockEnterprise enterprise, Action<FarmManagement, DrenchProductType, CompositeNutrient> dairyDrench = null)
        {
            // Dusting
            CompositeNutrient bulkProductApplication = GetBulkApplicationProducts(farmManager.Scenario, enterprise.Id);

            // Drench
            CompositeNutrient drenches = GetDrenches(farmManager, enterprise.Id, dairyDrench);

            // Salt blocks
            CompositeNutrient totalSaltBlockNutrients = GetSaltBlocks(farmManager, enterprise.Id);

            // save outputs
            return bulkProductApplication.PlusEquals(drenches)
                 .PlusEquals(totalSaltBlockNutrients);
        }

        /// <summary>
        /// Bulk product = pasture dusting or added to the nutirition
        /// </summary>
        /// <param name="scenario"></param>
        /// <param name="enterpriseID"></param>
        /// <returns></returns>
        private CompositeNutrient GetBulkApplicationProducts(OverseerAnalysisTypeScenario scenario, int enterpriseID)
        {
            CompositeNutrient result = new CompositeNutrient();

            // Each product amount is multiplied by a fixed factor for its nutrient, and phosphate
            // is added unconverted. Example: 100 kg MgO, 50 kg salt and 10 kg lime flour give Mg
            // 60, Na 19.5 and Ca 3.3.
            IEnumerable<BulkProductApplicationProductType> items = scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts.OfType<BulkProductApplicationProductType>().Where(p => p.EnterpriseID == enterpriseID);
            foreach (BulkProductApplicationProductType item in items)
            {
                result[NutrientEnum.Mg].Value += (item.MgOxide_kgYr * 0.6 + item.MgChloride_kgYr * 0.145 + item.MgSulphate_kgYr * 0.099);
                // Magnesium sulphate feeds two nutrients: Mg through the 0.099 factor above and S
                // through 0.13.
                result[NutrientEnum.S].Value += (item.MgSulphate_kgYr * 0.13);
                result[NutrientEnum.Na].Value += (item.Salt_kgYr * 0.39);
                result[NutrientEnum.Ca].Value += (item.LimeFlour_kgYr * 0.33);
                result[NutrientEnum.P].Value += item.Phosphate_kgYr;
            }

            return result;
        }

        /// <summary>
        /// Note: salt blocks are no longer split into pasture and additoned nutrients
        /// </summary>
        private CompositeNutrient GetSaltBlocks(FarmManagement farmManager, int enterpriseID)
        {
            CompositeNutrient result = new CompositeNutrient();

            IEnumerable<SaltBlockProductType> items = farmManager.Scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts
                .OfType<SaltBlockProductType>().Where(record => record.EnterpriseID == enterpriseID);

            double amount;
            foreach (SaltBlockProductType product in items)
            {
                // Salt blocks of type None add nothing.
                if (product.Type != SaltBlockTypeEnum.None)
                {
                    // Example: a SaltWeight of 200 and 10 blocks a year give an amount of 20, so a
                    // listed nutrient value of 0.39 adds 7.8 to that nutrient.
                    amount = product.SaltWeight / 100.0 * product.NumberPerYear;
                    foreach (var item in product.ListOfNutrients)
                    {
                        // Entries for H are left out of the total.
                        if (item.Nutrient != NutrientEnum.H)
                        {
                            result[item.Nutrient].Value += item.Value * amount;
                        }
                    }
                }
            }

            return result;
        }

        private CompositeNutrient GetDrenches(FarmManagement farmManager, int enterpriseID, Action<FarmManagement, DrenchProductType, CompositeNutrient> dairyDrench = null)
        {
            CompositeNutrient result = new CompositeNutrient();

            IEnumerable<DrenchProductType> items = farmManager.Scenario.Resources.AnimalHealth.ListOfAnimalHealthProducts.OfType<DrenchProductType>().Where(record => record.EnterpriseID == enterpriseID);
            foreach (DrenchProductType item in items)
            {
                // For dairy, the callback adds the per-cow drench doses into result before the
                // dusting rates of the same product are added; non-dairy products get only the
                // dusting part.
                if(dairyDrench != null)
                {
                    dairyDrench(farmManager, item, result);
                }

                // Dusting rates are scaled by the same Mg, Na and Ca factors as the bulk products,
                // with no further multiplier.
                result[NutrientEnum.Mg].Value += 0.6 * item.MgDusting_kghaYr;
                result[NutrientEnum.Na].Value += 0.39 * item.SaltDusting_kghaYr;
                result[NutrientEnum.Ca].Value += 0.33 * item.LimeFlourDusting_kghaYr;
            }

            return result;
        }

        private void AddDairyDrench(FarmManagement farmManager, DrenchProductType item, CompositeNutrient drench)
        {
            // Both factors start at 0, so None or any unlisted material adds nothing; only Epsom
            // salts also contributes S.
            double mgOxideConvert = 0;
            double mgConvert = 0;
            switch (item.MgMaterial)
            {
                case MgSourceEnum.EpsomsaltsMgsulphate:
                    mgConvert = 0.099;
                    mgOxideConvert = 0.13;
                    break;
                case MgSourceEnum.Magnesiumchloride :
                    mgConvert = 0.145;
                    break;
                case MgSourceEnum.Magnesiumoxide:
                    mgConvert = 0.6;
                    break;
                default:
                    break;
            }

            // Only the milkers of the dairy enterprise that owns this drench product are used.
            foreach (LivestockEnterprise enterprise in farmManager.Enterprises)
            {
                DairyEnterprise dairy = enterprise as DairyEnterprise;
                // When no dairy enterprise has the product's EnterpriseID, the product adds no
                // dose at all.
                if (dairy != null && dairy.Id == item.EnterpriseID)
                {
                    if (item.MgMaterial != MgSourceEnum.None)
                    {
                        // Grams per cow per day are multiplied by milkers, by weeks × 7 days, and
                        // then divided by 1000. Example: MgO at 20 g for 300 milkers over 8 weeks
                        // gives 336 of product and 201.6 of Mg.
                        drench[NutrientEnum.Mg].Value += mgConvert * item.MgRate_gCowDay * dairy.NumberMilkers * item.MgNumberOfWeeksUsed * 7.0 / 1000.0;
                        drench[NutrientEnum.S].Value += mgOxideConvert * item.MgRate_gCowDay * dairy.NumberMilkers * item.MgNumberOfWeeksUsed * 7.0 / 1000.0;
                    }
                    // Salt and lime are added whatever the Mg material is; a zero rate or zero
                    // weeks adds nothing.
                    drench[NutrientEnum.Na].Value += 0.39 * item.SaltRate_gCowDay * dairy.NumberMilkers * item.SaltNumberOfWeeksUsed * 7.0 / 1000.0;
                    drench[NutrientEnum.Ca].Value += 0.33 * item.LimeFlourRate_gCowDay * dairy.NumberMilkers * item.LimeFlourNumberOfWeeksUsed * 7.0 / 1000.0;
                }
            }
        }
    }
}
