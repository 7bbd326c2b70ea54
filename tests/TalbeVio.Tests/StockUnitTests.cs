using System;
using System.IO;
using System.Linq;
using TalbeVio.Analysis;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    /// <summary>
    /// The stock units job on the schema tests' dairy farm with a sheep flock of 1200 RSU
    /// (given as RSU) sharing its block.
    /// </summary>
    public class StockUnitTests
    {
        const int DairyId = 20, SheepId = 21, SheepRsu = 1200;

        static string FarmWithSheep()
        {
            var xml = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"));
            xml = xml.Replace("</ListOfEnterprises>",
                "  <LivestockEnterprise xsi:type=\"o:SheepEnterpriseType\" ID=\"21\" Name=\"Sheep flock\" Species=\"Sheep\" SpecificationMethod=\"RSU\" NumberOfRSU=\"1200\" />\n          </ListOfEnterprises>");
            // The herd keeps 70 percent of the block's pasture, the flock grazes the rest.
            xml = xml.Replace("<AnimalOnBlock PercenBlockPastureProd", "<AnimalOnBlock xsi:type=\"o:DairyOnBlockType\" PercenBlockPastureProd")
                .Replace("PercenBlockPastureProd=\"100\"", "PercenBlockPastureProd=\"70\"")
                .Replace("</ListOfAnimalTypes>", "  <AnimalOnBlock xsi:type=\"o:SheepOnBlockType\" PercenBlockPastureProd=\"30\" EnterpriseID=\"21\" />\n              </ListOfAnimalTypes>");
            return xml;
        }

        /// <summary>
        /// Runs the stock units work (Job.EvalulateStockUnits without its signed output) and
        /// returns the farm it worked on.
        /// </summary>
        static FarmManagement Run(string filter, out StockUnitReportType report, string xml = null)
        {
            TalbeVioRequest request = null;
            OverseerSchemaIO.DeSerialise(xml ?? FarmWithSheep(), ref request);
            var result = new ComputationalResult();
            var consultant = new OverseerConsultant(request.Analysis, result);
            consultant.CalculateEnterpriseMetabolicAndStockUnits(filter);
            Assert.True(result.Success, string.Join(". ", result.Messages));

            report = request.Analysis.ListOfScenarios.Single().ListOfScenarioReports.OfType<StockUnitReportType>().Single();
            Assert.Equal(filter, report.Filter);
            return consultant.FarmsManaged.Single();
        }

        [Fact]
        public void StockUnitsJobReportsTheRsuOfEveryEnterprise()
        {
            StockUnitReportType report;
            Run(null, out report);
            var units = report.StockUnits.ToDictionary(p => p.EnterpriseID, p => p.Value);

            Assert.Equal(SheepRsu, units[SheepId]);
            // The 280 cows of Farm.xml's herd come to about 7 RSU a cow (DairyEnterprise.RSUPerAnimal).
            Assert.InRange(units[DairyId] / 280, 6, 9);
        }

        [Fact]
        public void FilterNamingOneEnterpriseKeepsOnlyIt()
        {
            StockUnitReportType report;
            Run("sheep", out report);
            var sheep = Assert.Single(report.StockUnits);
            Assert.Equal(SheepId, sheep.EnterpriseID);
            Assert.Equal(SheepRsu, sheep.Value);

            Run("Dairy", out report);
            Assert.Equal(DairyId, Assert.Single(report.StockUnits).EnterpriseID);
        }

        [Fact]
        public void MonthlyMetabolicEnergyRequirementOfEachEnterprise()
        {
            StockUnitReportType report;
            var enterprises = Run(null, out report).Enterprises;
            LivestockEnterprise sheep = enterprises.Single(p => p.Id == SheepId);
            LivestockEnterprise dairy = enterprises.Single(p => p.Id == DairyId);

            // RSU is the year's ME over 6000 MJ; the sheep flock's ME follows its monthly shares.
            Assert.Equal(SheepRsu * 6000.0, sheep.MEIntake.Requirements.Sum(), 3);
            Assert.All(MonthEnumEnumerator.GetValues().Cast<MonthEnum>(), month => Assert.True(sheep.MEIntake.Requirements[month] > 0));
            Assert.Equal(dairy.RSU, dairy.MEIntake.Requirements.Sum() / 6000.0, 3);

            // The herd is grazed off the farm in June: its June need leaves the farm's pasture.
            Assert.Equal(0, dairy.MEIntake.Requirements[MonthEnum.June]);
            Assert.True(dairy.MERequirementsWinterOff[MonthEnum.June] > 0);
            Assert.True(dairy.MEIntake.Requirements[MonthEnum.October] > dairy.MEIntake.Requirements[MonthEnum.July]);
        }

        [Fact]
        public void FlockGrazedOffTakesItsEnergyNeedOffTheFarm()
        {
            // The whole flock is away in June and half of it in July.
            var xml = FarmWithSheep().Replace("</ListOfStockManagementRules>",
                "  <StockManagementRule xsi:type=\"o:WinterGrazingOffRuleType\" ID=\"51\" EnterpriseID=\"21\"><ListOfWinterGrazingOffMonths>"
                + "<WinterGrazingOffMonth Month=\"June\" PercentOfAnimals=\"100\" HoursPerDayGrazing=\"24\" />"
                + "<WinterGrazingOffMonth Month=\"July\" PercentOfAnimals=\"50\" HoursPerDayGrazing=\"24\" />"
                + "</ListOfWinterGrazingOffMonths></StockManagementRule>\n          </ListOfStockManagementRules>");
            StockUnitReportType report;
            LivestockEnterprise sheep = Run(null, out report, xml).Enterprises.Single(p => p.Id == SheepId);

            Assert.Equal(0, sheep.MEIntake.Requirements[MonthEnum.June]);
            Assert.True(sheep.MERequirementsWinterOff[MonthEnum.June] > 0);
            // With half the flock away, as much energy is eaten off the farm as on it.
            Assert.Equal(sheep.MEIntake.Requirements[MonthEnum.July], sheep.MERequirementsWinterOff[MonthEnum.July], 3);
        }

        // A mob of a monthly stock reconciliation with the same number every month.
        static string Mob(string attributes, int number)
        {
            return "<DairyMonthlyStockClass " + attributes + " Breed=\"F x J cross\"><ListOfMonthNumbers>"
                + string.Concat(MonthEnumEnumerator.GetValues().Select(m => "<MonthNumbers Month=\"" + m + "\" Number=\"" + number + "\" />")) + "</ListOfMonthNumbers>";
        }

        const string MilkingCows = "Sex=\"Female\" ReproStatus=\"Lactating\" Breeding=\"true\" Mature=\"true\" MixedAge=\"true\"";

        // The herd given as a monthly stock reconciliation: 280 milking cows all year.
        static string StockRecHerd()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"))
                .Replace("SpecificationMethod=\"DairyPeakCowNumbers\"", "SpecificationMethod=\"MonthlyStockRec\"")
                .Replace("</PeakCowNumbers>", "</PeakCowNumbers><ListOfMonthlyStockRecs>" + Mob(MilkingCows, 280)
                    + "<CalvingTimes MidCalvingDay=\"15\" MidCalvingMonth=\"August\" DryDay=\"20\" DryMonth=\"May\" CalvingHerdPercentage=\"100\" /></DairyMonthlyStockClass></ListOfMonthlyStockRecs>");
        }

        // The reconciliation herd with one more mob.
        static string StockRecHerdWith(string attributes, int number)
        {
            return StockRecHerd().Replace("</ListOfMonthlyStockRecs>", Mob(attributes, number) + "</DairyMonthlyStockClass></ListOfMonthlyStockRecs>");
        }

        // The dairy enterprise of the farm, its stock units calculated.
        static Enterprise.Dairy.DairyEnterprise Dairy(string xml)
        {
            StockUnitReportType report;
            return (Enterprise.Dairy.DairyEnterprise)Run(null, out report, xml).Enterprises.Single(p => p.Id == DairyId);
        }

        [Fact]
        public void HeiferMobOfAStockReconciliationTakesNoShareOfTheMilk()
        {
            var cows = Dairy(StockRecHerd());
            // 60 yearling heifers, not in milk, run with the herd.
            var heifers = Dairy(StockRecHerdWith("Sex=\"Female\" ReproStatus=\"None\" Breeding=\"false\" StartAge_months=\"12\" StartWeight_kg=\"250\"", 60));

            // The milk solids are shared among the milking cows only; the heifers add only their own feed.
            Assert.Equal(cows.MilkYield, heifers.MilkYield);
            Assert.True(heifers.RSU > cows.RSU);
        }

        [Fact]
        public void MobWithNoAnimalsInAnyMonthAddsNoMilkers()
        {
            var withEmpty = Dairy(StockRecHerdWith(MilkingCows, 0));

            // Still the 280 cows, none of them missing from the farm and so grazed off it.
            Assert.Equal(280, withEmpty.NumberMilkers);
            Assert.Equal(0, withEmpty.MERequirementsWinterOff.Sum());
        }

        [Fact]
        public void HerdCalvingInTheLastDaysOfTheYearWeansItsCalvesAsOneCalvingAWeekEarlier()
        {
            // Calves born on 28 December are weaned 4 days later, in the next year, at the same
            // weight as those born on 21 December. Both the peak cow numbers and the stock
            // reconciliation are checked.
            foreach (var herd in new[] { FarmWithSheep(), StockRecHerd() })
            {
                var earlier = Dairy(herd.Replace("MidCalvingDay=\"15\" MidCalvingMonth=\"August\"", "MidCalvingDay=\"21\" MidCalvingMonth=\"December\""));
                var yearEnd = Dairy(herd.Replace("MidCalvingDay=\"15\" MidCalvingMonth=\"August\"", "MidCalvingDay=\"28\" MidCalvingMonth=\"December\""));

                // The weaned calves' share of the live weight leaving the farm.
                Assert.Equal(earlier.Product, yearEnd.Product, 6);
                Assert.InRange(yearEnd.RSU, earlier.RSU * 0.99, earlier.RSU * 1.01);
            }
        }
    }
}
