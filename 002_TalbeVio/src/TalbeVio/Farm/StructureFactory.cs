/*
 * Turns the scenario's structure resources into structure objects and links each one to
 * enterprises through the farm's stock management rules. Wintering pads are registered in a first
 * pass, then feed pads, winter stand-off pads and in-shed feeding systems follow in list order.
 * Each loader scans every stock management rule and takes the rules of its own type whose
 * StructureID matches the structure. It builds an EnterpriseOnStructure with per-month figures and
 * appends it to farmManager.AnimalsOnStructure. The calving helpers derive a calving start day and
 * lactation length, then spread that period across months into an entry's PercentageOfEnterprise,
 * reduced by wintering pad use already registered.
 */
using System;
using System.Linq;

using TalbeVio.Schema;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Farm.Structures;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;

namespace TalbeVio.Farm
{
    static class StructureFactory
    {
        /// <summary>
        /// Loads internal objects from scenario.
        /// </summary>
        public static void LoadStructures(OverseerAnalysisTypeScenario scenario, FarmManagement farmManager)
        {
             // Register all the structures
            var wintersOrdered = from StructureType record in scenario.Resources.ListOfStructures where record is WinteringPadStructureType select record;
            // Wintering pads get their own pass ahead of every other structure. Their
            // AnimalsOnStructure entries, and any hard-grazing flag they set on enterprises,
            // therefore exist before the other loaders run.
            foreach (WinteringPadStructureType winteringPad in wintersOrdered)
            {
                LoadWinteringPadStructure(winteringPad, farmManager);
            }

            // Types not matched here are skipped, and that includes the wintering pads already
            // loaded.
            foreach (StructureType structure in scenario.Resources.ListOfStructures)
            {
                if (structure is FeedPadStructureType)
                {
                    LoadFeedPadStructure((FeedPadStructureType)structure, farmManager);
                }
                else if (structure is WinterStandoffStructureType)
                {
                    LoadWinterStandOffStucture((WinterStandoffStructureType)structure, farmManager);
                }
                else if (structure is InShedFeedingSystemType)
                {
                    LoadInShedFeedingStructure((InShedFeedingSystemType)structure, farmManager);
                }
            }
        }

        /// <summary>
        /// Unlike the other loaders, this one builds a new InShedFeed for each matching rule and
        /// sets no Rule on the entry. Only PercentageOfEnterprise is filled, from the rule's
        /// PercentOfAnimals.
        /// </summary>
        private static void LoadInShedFeedingStructure(InShedFeedingSystemType structure, FarmManagement farmManager)
        {
            foreach (var structureMgmt in farmManager.Policies.ListOfStockManagementRules)
            {
                var isFeeding = structureMgmt as InShedFeedingRuleType;
                if (isFeeding != null && isFeeding.StructureID == structure.ID )
                {
                    var inShed = new InShedFeed(structure, isFeeding);
                    var structureEnterprise = new EnterpriseOnStructure();
                    structureEnterprise.Structure = inShed;
                    var enterpriseOnFarm = farmManager.Enterprises.Find(isFeeding.EnterpriseID);
                    if (enterpriseOnFarm != null)
                    {
                        structureEnterprise.Enterprise = enterpriseOnFarm;
                    }
                    else
                    {
                        // A rule that names an unknown enterprise stops loading here; entries
                        // added before it stay in AnimalsOnStructure.
                        throw new NullReferenceException("No enterprise available for InShed feeding with an ID of [" + isFeeding.EnterpriseID + "] was found on the scenario!");
                    }

                    foreach (var month in isFeeding.ListOfInShedFeedingMonths)
                    {
                        // If a month appears twice in the rule, the later value overwrites the
                        // earlier one.
                        structureEnterprise.PercentageOfEnterprise[month.Month] = month.PercentOfAnimals;
                    }

                    farmManager.AnimalsOnStructure.Add(structureEnterprise);
                }
            }
        }

        /// <summary>
        /// One StandoffPad is shared by every matching rule. Each rule gets its own entry holding
        /// month percentages of milking cows, with the rule's hours-per-day value stored unchanged
        /// in PercentageOfTime.
        /// </summary>
        private static void LoadWinterStandOffStucture(WinterStandoffStructureType structure, FarmManagement farmManager)
        {
            var standOffPad = new StandoffPad(farmManager, structure);
            foreach (var standoffStockMgmt in farmManager.Policies.ListOfStockManagementRules)
            {
                var standoff = standoffStockMgmt as WinterStandOffRuleType;
                if (standoff != null && standoff.StructureID == structure.ID)
                {
                    var standoffEnterprise = new EnterpriseOnStructure();
                    standoffEnterprise.Structure = standOffPad;
                    standoffEnterprise.Rule = standoff;
                    var enterpriseOnFarm = farmManager.Enterprises.Find(standoff.EnterpriseID);
                    if (enterpriseOnFarm != null)
                    {
                        standoffEnterprise.Enterprise = enterpriseOnFarm;
                    }
                    else
                    {
                        throw new NullReferenceException("No enterprise with ID [" + standoff.EnterpriseID + "] was found on the scenario!");
                    }

                    foreach (var month in standoff.ListOfWinterStandOffMonths)
                    {
                        standoffEnterprise.PercentageOfEnterprise[month.Month] = month.PercentOfMilkingCows;
                        standoffEnterprise.PercentageOfTime[month.Month] = month.TimeOnStandOff_hrsDay;
                    }
                    farmManager.AnimalsOnStructure.Add(standoffEnterprise);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as stand-off: one WinteringPad is shared by all matching rules,
        /// and PercentageOfTime takes the rule's HoursGrazing value as it stands.
        /// </summary>
        private static void LoadWinteringPadStructure(WinteringPadStructureType structure, FarmManagement farmManager)
        {
            var feedpad = new WinteringPad(farmManager, structure);
            foreach (var feedpadStockMgmt in farmManager.Policies.ListOfStockManagementRules)
            {
                var feedpadRule = feedpadStockMgmt as WinteringPadRuleType;
                if (feedpadRule != null && feedpadRule.StructureID == structure.ID)
                {
                    var feedpadEnterprise = new EnterpriseOnStructure();
                    feedpadEnterprise.Structure = feedpad;
                    feedpadEnterprise.Rule = feedpadRule;
                    var enterpriseOnFarm = farmManager.Enterprises.Find(feedpadRule.EnterpriseID);
                    if (enterpriseOnFarm != null)
                    {
                        feedpadEnterprise.Enterprise = enterpriseOnFarm;
                    }
                    else
                    {
                        throw new NullReferenceException("No enterprise with ID [" + feedpadRule.EnterpriseID + "] was found on the scenario!");
                    }

                    foreach (var month in feedpadRule.ListOfWinteringPadMonths)
                    {
                        feedpadEnterprise.PercentageOfEnterprise[month.Month] = month.PercentOfAnimals;
                        feedpadEnterprise.PercentageOfTime[month.Month] = month.HoursGrazing;
                    }
                    // The flag is ORed, so once any rule sets hard grazing for an enterprise, a
                    // later rule with IsFarmGrazedOutPrior false does not clear it.
                    enterpriseOnFarm.GrazingOff.IsHardGrazing = enterpriseOnFarm.GrazingOff.IsHardGrazing || feedpadRule.IsFarmGrazedOutPrior;
                    farmManager.AnimalsOnStructure.Add(feedpadEnterprise);
                }
            }
        }
        
        /// <summary>
        /// Feed pads link only to dairy enterprises. The cast to DairyEnterprise gives null both
        /// for an unknown ID and for a non-dairy enterprise, and either case throws
        /// NotImplementedException.
        /// </summary>
        private static void LoadFeedPadStructure(FeedPadStructureType structure, FarmManagement farmManager)
        {
            var feedpad = new Feedpad(farmManager, structure);
            foreach (var stockMgmt in farmManager.Policies.ListOfStockManagementRules)
            {
                var feedpadRule = stockMgmt as FeedPadRuleType;
                if (feedpadRule != null && feedpadRule.StructureID == structure.ID)
                {
                    var feedpadEnterprise = new EnterpriseOnStructure();
                    feedpadEnterprise.Structure = feedpad;
                    feedpadEnterprise.Rule = feedpadRule;
                    var enterpriseOnFarm = farmManager.Enterprises.Find(feedpadRule.EnterpriseID) as DairyEnterprise;
                    if (enterpriseOnFarm == null)
                    {
                        throw new NotImplementedException("Feed pads are not supported for non-dairy enterprises!");
                    }
                    var dairy = enterpriseOnFarm as DairyEnterprise;
                    if (dairy != null)
                    {
                        feedpadEnterprise.Enterprise = dairy;
                    }
                    else
                    {
                        throw new NullReferenceException("No enterprise with ID [" + feedpadRule.EnterpriseID + "] was found on the scenario!");
                    }

                    var dairyType = (DairyEnterpriseType)dairy.UnderlyingType;
                    foreach (var month in feedpadRule.ListOfFeedPadMonths)
                    {
                        // Month by month, hours per day on the pad go to PercentageOfTime and the
                        // milking cow percentage goes to PercentageOfEnterprise.
                        feedpadEnterprise.PercentageOfTime[month.Month] = month.TimeOnPad_hrsDay;
                        feedpadEnterprise.PercentageOfEnterprise[month.Month] = month.MilkingCowsPercentage;
                    }
                    farmManager.AnimalsOnStructure.Add(feedpadEnterprise);
                }
            }
        }

        /// <summary>
        /// PercentageOfHerd uses the 0 to 100 scale of CalvingHerdPercentage, LactationLength is in
        /// days, and CalvingStartDay is a day of the year.
        /// </summary>
        internal class CalvingDetails
        {
            public Double PercentageOfHerd { get; set; }
            public Int32 LactationLength { get; set; }
            public Int32 CalvingStartDay { get; set; }
        }

        /// <summary>
        /// Adds calving-driven feed pad use to onStructure.PercentageOfEnterprise, starting at the
        /// calving month. The pad period is the lactation length scaled by percentageOfDairy, so
        /// 270 days at 50 gives 135 days. Nothing is added when the calving's herd share is zero or
        /// less.
        /// </summary>
        static void LoadBasedOnCalvingTimes(EnterpriseOnStructure onStructure, DairyEnterprise dairyEnterprise, CalvingTimesType calvingTime, FarmManagement farmManager, double percentageOfDairy)
        {
            var calf = GetCalvingDetails(dairyEnterprise, (DairyEnterpriseType)dairyEnterprise.UnderlyingType, calvingTime, farmManager);
            if ( calf.PercentageOfHerd > 0 )
            {
                // calculate the number of days the cows will be using the feedpad between calvings 
                double pdFeedpadDays = (calf.LactationLength) * percentageOfDairy / 100;
                // Round it to an INT32
                int feedPadDays = pdFeedpadDays.Round();
                // And calculate the month the calvings will start ( in MonthEnum format) 
                 MonthEnum month = Utils.GetMonth(calf.CalvingStartDay);
                // And the day in that month that the caving starts
                 int day = Utils.GetDayInMonth(calf.CalvingStartDay); 
                 // feedMonth only counts passes; it decides the August case and when day grows.
                 // The calendar month being filled is month, which starts at the calving month and
                 // steps forward each pass.
                 foreach (MonthEnum feedMonth in MonthEnumEnumerator.GetValues())
                 {
                     if (feedMonth > MonthEnum.August)
                     {
                         // day grows only on passes whose feedMonth compares greater than August,
                         // and then by the length of the current month.
                         day += CalendarHelper.DaysInMonth(month);
                     }
                     double percentActual = 100.0;
                     // For each wintering pad entry of this enterprise whose share plus the
                     // grazed-off share for the month is positive, the available share becomes 100
                     // minus both. With several such entries, the last one wins.
                     var standOffList = farmManager.AnimalsOnStructure.GetByStructure<WinteringPad>(dairyEnterprise.Id);
                     foreach (var p in standOffList)
                     {
                         if (p.PercentageOfEnterprise[month] + p.Enterprise.GrazingOff.PercentageGrazedOff[month] > 0.0)
                         {
                             percentActual = 100.0 - p.PercentageOfEnterprise[month] - p.Enterprise.GrazingOff.PercentageGrazedOff[month];
                         }
                     }
                     // The available share is scaled to this calving's herd share and floored at
                     // zero, so 70 available with a 60 percent herd share gives 42.
                     percentActual = (percentActual * calf.PercentageOfHerd / 100.0);
                     if ( percentActual < 0 ) { percentActual = 0; }
                     // In August the share is multiplied by day over the month's length. A month
                     // still inside the pad period takes the full share. The month where the
                     // period ends takes the share times the days left, so 42 with day 140, 135
                     // pad days and a 30-day month gives 42 x 25 / 30 = 35.
                     if ( feedMonth == MonthEnum.August ) { 
                           pdFeedpadDays = ((double)percentActual * (double)day ) / CalendarHelper.DaysInMonth(month);
                     } else if ( day <= feedPadDays)  { 
                           pdFeedpadDays = ((double)percentActual )  ;  
                     } else { 
                           pdFeedpadDays = ((double)percentActual * ( CalendarHelper.DaysInMonth(month) - ( day - feedPadDays) )) / (double)CalendarHelper.DaysInMonth(month) ;  
                     }
                     onStructure.PercentageOfEnterprise[month] += pdFeedpadDays;
                     // July steps to August. Once day passes the pad period, the loop stops after
                     // filling that month.
                     month = (month == MonthEnum.July) ? MonthEnum.August : month + 1; if ( day > feedPadDays) { break; }
                 }
            }
        }
                
        /// <summary>
        /// Gets the details for calving
        /// </summary>
        static CalvingDetails GetCalvingDetails(DairyEnterprise enterprise, DairyEnterpriseType source, CalvingTimesType calvingTime, FarmManagement farmManager)
        {
            // With a calving time, the start day and lactation length come from its mid-calving
            // and dry-off dates, with enterprise and regional fallbacks. Without one, the regional
            // median calving day and lactation length are used, together with a herd share derived
            // from the enterprise's maximum herd count.
            CalvingDetails result;
            if (calvingTime != null)
            {
                result = new CalvingDetails();
                result.PercentageOfHerd = calvingTime.CalvingHerdPercentage;
                // Mid-calving day of year is the month's midday plus MidCalvingDay. A total of 0
                // falls back to the region's median calving day.
                int calvingDay = DataConstants.MonthMiddays[calvingTime.MidCalvingMonth] + calvingTime.MidCalvingDay;
                if (calvingDay == 0)
                {
                    calvingDay = Convert.ToInt32(farmManager.Region.MedianCalvingDay);
                }
                result.CalvingStartDay = calvingDay;
                Double dryDay = 0;
                // With no dry month, DryDay is taken as a day of year in itself; otherwise it is
                // an offset from the month's start day.
                if (calvingTime.DryMonth == MonthEnum.Undefined)
                {
                    dryDay = calvingTime.DryDay;
                }
                else
                {
                    dryDay = DataConstants.MonthStartDays[calvingTime.DryMonth] + calvingTime.DryDay;
                }
                // A dry-off day of 0 or less counts as none given. The enterprise's own lactation
                // length is then used if it is positive, and the region's otherwise.
                if (dryDay > 0)
                {
                    // A dry-off after calving gives the plain difference. Otherwise the lactation
                    // wraps past year end: calving day 220 and dry day 130 give DaysInYear - 220 +
                    // 130, which is 275 in a 365-day year.
                    if (dryDay > calvingDay)
                    {
                        result.LactationLength = Convert.ToInt32(dryDay - calvingDay);
                    }
                    else
                    {
                        result.LactationLength = Convert.ToInt32(DataConstants.DaysInYear - calvingDay + dryDay);
                    }
                }
                else if (source.LactationLength_days > 0)
                {
                    result.LactationLength = source.LactationLength_days;
                }
                else
                {
                    result.LactationLength = Convert.ToInt32(farmManager.Region.LactationLength);
                }
            }
            else
            {
                // handle the case that we are as enterprise with a -1 as the peak pattern number
                double peakCowNumbers = enterprise.GetMaxHerdCount();
                // A zero herd count gives a share of 100. Any other count cancels out to one
                // third, so the share becomes 33.33, which rounds to 33.
                if (peakCowNumbers == 0 )
                {
                    peakCowNumbers = 100;
                } else {
                   // Convert back the numbers into a percentage of a cow
                   peakCowNumbers = ( peakCowNumbers / (( peakCowNumbers) * 3) ) * 100 ;
                } 
                result = new CalvingDetails() { PercentageOfHerd = peakCowNumbers.Round(),CalvingStartDay = farmManager.Region.MedianCalvingDay, LactationLength = farmManager.Region.LactationLength };

            }
            return result;
        }       
    }
}
