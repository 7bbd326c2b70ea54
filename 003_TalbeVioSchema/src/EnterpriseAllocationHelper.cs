/*
 * Builds one enterprise's pad and grazing-off allocation for one month. Each of four stock
 * management rule kinds is looked up by enterprise ID in the scenario, then its entry for that
 * month. When both exist, that entry's percentage and hours are copied onto the result.
 * SingleOrDefault throws if an enterprise has two rules of one kind, or a rule has two entries for
 * one month.
 */
using System.Linq;

namespace TalbeVio.Schema
{
    public static class EnterpriseAllocationHelper
    {
        public static EnterpriseAllocation CalculateAllocationOnMonth(OverseerAnalysisTypeScenario scenario, LivestockEnterpriseType enterprise, MonthEnum month)
        {
            // Every value starts at zero, which is what callers see for a rule or month entry that
            // is absent.
            var result = new EnterpriseAllocation();


            //Feed Pads
            var feedPadRule = scenario.Management.ListOfStockManagementRules.OfType<FeedPadRuleType>().SingleOrDefault(d => d.EnterpriseID == enterprise.ID);
            // This is null when the enterprise has no feed pad rule; the other three blocks follow
            // the same two-step lookup.
            if (feedPadRule != null)
            {
                var feedPadMonthRule = feedPadRule.ListOfFeedPadMonths.SingleOrDefault(d => d.Month == month);
                if (feedPadMonthRule != null)
                {
                    // Percentages are copied unscaled, so 50 percent of milking cows gives a
                    // FeedPadProportion of 50, not 0.5.
                    result.FeedPadProportion = feedPadMonthRule.MilkingCowsPercentage;
                    result.HoursOnFeedpad = feedPadMonthRule.TimeOnPad_hrsDay;
                }
            }


            //Wintering Pads
            var winteringPadRule = scenario.Management.ListOfStockManagementRules.OfType<WinteringPadRuleType>().SingleOrDefault(d => d.EnterpriseID == enterprise.ID);
            if (winteringPadRule != null)
            {
                var winteringPadMonthRule = winteringPadRule.ListOfWinteringPadMonths.SingleOrDefault(d => d.Month == month);
                if (winteringPadMonthRule != null)
                {
                    result.WinteringPadProportion = winteringPadMonthRule.PercentOfAnimals;
                    // The hours come from the month entry's HoursGrazing value.
                    result.HoursOnWinteringPad = winteringPadMonthRule.HoursGrazing;
                }
            }


            //Stand off Pad
            var standOffPadRule = scenario.Management.ListOfStockManagementRules.OfType<WinterStandOffRuleType>().SingleOrDefault(d => d.EnterpriseID == enterprise.ID);
            if (standOffPadRule != null)
            {
                var standOffPadMonthRule = standOffPadRule.ListOfWinterStandOffMonths.SingleOrDefault(d => d.Month == month);
                if (standOffPadMonthRule != null)
                {
                    result.StandOffPadProportion = standOffPadMonthRule.PercentOfMilkingCows;
                    result.HoursOnStandOffPad = standOffPadMonthRule.TimeOnStandOff_hrsDay;
                }
            }


            //Winter grazing off
            var winterGrazingOff = scenario.Management.ListOfStockManagementRules.OfType<WinterGrazingOffRuleType>().SingleOrDefault(d => d.EnterpriseID == enterprise.ID);
            if (winterGrazingOff != null)
            {
                var winterGrazingOffMonth = winterGrazingOff.ListOfWinterGrazingOffMonths.SingleOrDefault(d => d.Month == month);
                if (winterGrazingOffMonth != null)
                {
                    // Winter grazing off has no hours setting, so only its proportion is filled.
                    result.WinterGrazingOffProportion = winterGrazingOffMonth.PercentOfAnimals;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// A plain result holder with a proportion and an hours value per pad type, plus a grazing-off
    /// proportion; HoursOnFeedpad, for example, pairs with FeedPadProportion.
    /// </summary>
    public class EnterpriseAllocation
    {
        public double FeedPadProportion { get; set; }
        public double HoursOnFeedpad { get; set; }

        public double WinteringPadProportion { get; set; }
        public double HoursOnWinteringPad { get; set; }

        public double StandOffPadProportion { get; set; }
        public double HoursOnStandOffPad { get; set; }

        public double WinterGrazingOffProportion { get; set; }
    }
}
