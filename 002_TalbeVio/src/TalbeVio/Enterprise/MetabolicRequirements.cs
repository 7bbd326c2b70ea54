/*
 * Abstract base for livestock enterprise calculations of feed energy and live weight moved;
 * subclasses supply Calculate, the parameter report and weight-by-age, and reuse the protected
 * helpers here. Every helper reads farm structures and the region through the FarmManager given at
 * construction. The central path is CalculateMetabolicEnergyDiet: it splits supplement energy and
 * dry matter across sheds, feed pads and wintering pads by each structure's monthly share of the
 * enterprise, adds block-fed supplements, and fills the remaining energy need with pasture. Other
 * helpers turn stock numbers, replacement rates and weights into transferred live weight and
 * distance totals written back onto the enterprise.
 */
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Structures;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Supplements;

namespace TalbeVio.Enterprise
{
    internal abstract class MetabolicRequirements
    {
        /// <summary>
        /// Picks one nutrient value (metabolizable energy or dry matter) from a supplement
        /// component, so the same summing code serves both.
        /// </summary>
        private delegate double CalculateReq(SupplementComponent item);
        public FarmManagement FarmManager { get; private set; }
        protected const int MaxAnimalNumbers = 30;

        protected MetabolicRequirements(FarmManagement farmManager)
        {
            FarmManager = farmManager;
        }

        public abstract void Calculate();
        public abstract ParametersSectionReportType CreateParameterReport();
        protected abstract double GetWeightProportionAtAge(int ageInMonths);

        /// <summary>
        /// Adds up, as a fraction, the enterprise's percentage on each wintering pad whose rule is
        /// a WinteringPadRuleType with the given feeding regime; pads at 40% and 30% give 0.7, and
        /// any other rule type is skipped.
        /// </summary>
        protected double CalculateProportionOfEnterpriseOnWinteringPad(MonthEnum month, int enterpriseId, WinPadFeedingRegimeEnum regime)
        {
            double retValue = 0;
            foreach (var eos in FarmManager.GetEnterpriseOnStructure<WinteringPad>(enterpriseId))
            {
                var winPadRule = eos.Rule as WinteringPadRuleType;

                if (winPadRule != null && winPadRule.FeedingRegime == regime)
                {
                    retValue += eos.PercentageOfEnterprise[month] / 100;
                }
            }

            return retValue;
        }

        /// <summary>
        /// Builds the month-by-month fractions by calling the single-month overload for every
        /// month.
        /// </summary>
        protected MonthDataDouble CalculateProportionOfEnterpriseOnWinteringPad(int enterpriseId, WinPadFeedingRegimeEnum regime)
        {
            MonthDataDouble retValue = new MonthDataDouble();

            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                retValue[month] += CalculateProportionOfEnterpriseOnWinteringPad(month, enterpriseId, regime);
            }
            return retValue;
        }

        /// <summary>
        /// Number kept after replacements, e.g. 200 breeding at 0.25 gives 150, rounded with
        /// Utils.SpecialDelphiRound.
        /// </summary>
        protected int GetNumberReared(int breedingNumber, double replacementRate)
        {
            return Utils.SpecialDelphiRound(breedingNumber * (1 - replacementRate)).Round();
        }

        /// <summary>
        /// Returns the energy density of the whole diet per month. This writes the region's default
        /// into enterprise.MetabolicEnergy for any month left at zero, so the enterprise is changed
        /// as well as read.
        /// </summary>
        protected MonthDataDouble CalculateMetabolicEnergyDiet(LivestockEnterprise enterprise)
        {
            var meTarget = new MonthDataDouble();
            var pastures = FarmManager.GetEnterpriseOnStructure<Feedpad>(enterprise.Id);
            var sheds = FarmManager.GetEnterpriseOnStructure<InShedFeed>(enterprise.Id);
            var paddock = FarmManager.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id);

            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                if (enterprise.MetabolicEnergy[month] == 0)
                {
                    enterprise.MetabolicEnergy[month] = FarmManager.Region.GetMetabolicEnergyByCode(month);
                }

                // Example: a requirement of 1000 MJ less 300 MJ of supplements leaves 700; at a
                // pasture ME of 10 that is 70 kg of pasture, and with 30 kg of supplement dry
                // matter the diet is 100 kg, so the target is 10 MJ/kg.
                if (enterprise.MEIntake.Requirements[month] > 0)
                {
                    var feedMEInShed = Consumed(sheds, enterprise.SupplementConsumed.InShed, month, p => p.MetabolizableEnergy);
                    var feedDMInShed = Consumed(sheds, enterprise.SupplementConsumed.InShed, month, p => p.DryMatter);
                    var feedMEOnPasture = Consumed(pastures, enterprise.SupplementConsumed.OnFeedPad, month, p => p.MetabolizableEnergy);
                    var feedDMOnPasture = Consumed(pastures, enterprise.SupplementConsumed.OnFeedPad, month, p => p.DryMatter);
                    var feedMEOnWinteringPad = Consumed(paddock, enterprise.SupplementConsumed.OnWinteringPad, month, p => p.MetabolizableEnergy);
                    var feedDMOnWinteringPad = Consumed(paddock, enterprise.SupplementConsumed.OnWinteringPad, month, p => p.DryMatter);

                    // Wintering pad leftovers come from a separate monthly source and are not
                    // covered by the structure-weighted totals above.
                    var firstSC = enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month];
                    feedMEOnWinteringPad += firstSC.MetabolizableEnergy;
                    feedDMOnWinteringPad += firstSC.DryMatter;

                    var meFromBlock = GetBlockDryMatter(enterprise, month);
                    var dmFromBlock = GetBlockMetabolicEnergy(enterprise, month);

                    var meDiet = enterprise.MEIntake.Requirements[month] - feedMEInShed - feedMEOnPasture - feedMEOnWinteringPad - dmFromBlock;

                    // The need can be fully met by supplements; clamping stops a negative pasture
                    // intake from reducing the diet's dry matter.
                    if (meDiet < 0)
                    {
                        meDiet = 0;
                    }

                    var dmPasture = meDiet / enterprise.MetabolicEnergy[month];
                    var dmDiet = dmPasture + feedDMInShed + feedDMOnPasture + feedDMOnWinteringPad + meFromBlock;
                    meTarget[month] = enterprise.MEIntake.Requirements[month] / dmDiet;
                }
                else
                {
                    // With no requirement, the target falls back to the pasture energy value.
                    meTarget[month] = enterprise.MetabolicEnergy[month];
                }
            }

            return meTarget;
        }

        /// <summary>
        /// True when at least one month has a positive head count.
        /// </summary>
        protected bool HasNumber(List<MonthNumbersType> listOfMonthNumbers)
        {
            return listOfMonthNumbers.Any(p => p.Number > 0);
        }

        /// <summary>
        /// Walks July to June, copying each month's count into countOfAnimals. SingleOrDefault
        /// throws if a month appears twice, and a missing month becomes a new MonthNumbersType.
        /// lwtStartMonth is set from the first month with stock, and only when it is zero on entry.
        /// lwtEndAge counts months from that first stocked month, and ageMax keeps the count at the
        /// last stocked month. Example: stock in September and November only gives counts 1 and 3,
        /// so lwtEndAge ends at 2. Any value lwtEndAge holds on entry is carried into that count.
        /// </summary>
        protected void CalculateJulyToJuneParameters(List<MonthNumbersType> listOfMonthNumbers, ref MonthData<int> countOfAnimals, ref int lwtStartMonth, ref int lwtEndAge)
        {
            bool forrwardingMonth = false;
            var total = listOfMonthNumbers.Sum(p => p.Number);

            var monthsMin = 0;
            var ageMax = 0;

            foreach (var month in MonthEnumEnumerator.GetInRange(MonthEnum.July, MonthEnum.June))
            {
                var numberOfAnimals = listOfMonthNumbers.Where(p => p.Month == month).SingleOrDefault() ?? new MonthNumbersType();
                countOfAnimals[month] = numberOfAnimals.Number;
                if (numberOfAnimals.Number > 0)
                {
                    monthsMin++;
                    forrwardingMonth = true;
                }

                if (numberOfAnimals.Number > 0 && lwtStartMonth == 0)
                {
                    lwtStartMonth = System.Convert.ToInt32(month);
                }

                if (forrwardingMonth)
                {
                    lwtEndAge++;

                    if (numberOfAnimals.Number > 0)
                    {
                        ageMax = lwtEndAge;
                    }
                }
            }

            lwtEndAge = ageMax - 1;
        }

        protected virtual void SetLiveWeightForWinteringOff(LivestockEnterprise enterprise, double matureWeight, int numberOfAnimals, int distanceGrazingOff)
        {
            // For each different grazed off month, this only applies one start month theory
            var propnGrazedOff = enterprise.GrazingOff.PercentageGrazedOff.Max(p => p.Value) / 100;

            enterprise.LiveWeightTransfered.WinterOff = matureWeight * numberOfAnimals * propnGrazedOff;

            enterprise.LiveWeightDistance.WinterOff = enterprise.LiveWeightTransfered.WinterOff * distanceGrazingOff;
        }

        /// <summary>
        /// Share of transferred kilograms that is young stock rather than replacements. For
        /// example, 100 breeding, rate 0.2, mature 500 kg and wean 200 kg give 16000 over 26000,
        /// about 0.615. If both parts are zero the result is NaN.
        /// </summary>
        protected double GetProductAllocation(int numberBreeding, double replacementRate, double matureWeight, double weanWeight)
        {
            double replacementKGs = 0, liveStockKGs = 0, transferred = 0;

            replacementKGs = matureWeight * numberBreeding * replacementRate;
            liveStockKGs = weanWeight * numberBreeding * (1 - replacementRate);
            transferred = liveStockKGs + replacementKGs;
            return (liveStockKGs / transferred);
        }

        /// <summary>
        /// Negative distances are treated as zero before the distance record is built.
        /// </summary>
        protected LiveStockEnterpriseDistanceTravelled GetDistanceAnimalTransportMonth(ChangeInStockNumbersDuringMonthType monthlyChange)
        {
            var broughtOn = monthlyChange.BroughtOnDistanceTravelled > 0 ? monthlyChange.BroughtOnDistanceTravelled : 0;
            var grazedOff = monthlyChange.GrazedOffDistanceTravelled > 0 ? monthlyChange.GrazedOffDistanceTravelled : 0;
            var sold = monthlyChange.SoldWorksDistanceTravelled > 0 ? monthlyChange.SoldWorksDistanceTravelled : 0;
            var soldStore = monthlyChange.SoldStoreDistanceTravelled > 0 ? monthlyChange.SoldStoreDistanceTravelled : 0;
            var winterOff = monthlyChange.GrazedOffDistanceTravelled > 0 ? monthlyChange.GrazedOffDistanceTravelled : 0;

            return LiveStockEnterpriseDistanceTravelled.Create(FarmManager.Region, grazedOff, winterOff, sold, soldStore, broughtOn);
        }

        protected void BreedingReplacementWeights(LivestockEnterprise enterprise, double animalWeight, double averageWeanWeight, int breedingNumber, int weanedAnimals)
        {
            var numberOfAnimalsSold = 0;
            // Nothing is added when there are no breeding animals.
            if (breedingNumber > 0)
            {
                enterprise.LiveWeightDistance.SoldWorks += animalWeight * enterprise.UnderlyingType.ReplacementRate * breedingNumber;
                numberOfAnimalsSold = breedingNumber * (1 - enterprise.UnderlyingType.ReplacementRate) - weanedAnimals;
                enterprise.LiveWeightTransfered.SoldStore += GetBreedingReplacementLiveWeightStore(numberOfAnimalsSold, averageWeanWeight);
            }
        }

        /// <summary>
        /// Virtual so subclasses can weight stock sold store differently; the base multiplies head
        /// count by weaned weight.
        /// </summary>
        protected virtual double GetBreedingReplacementLiveWeightStore(int numberOfAnimalsSold, double weanedWeight)
        {
            return numberOfAnimalsSold * weanedWeight;
        }

        private double GetBlockDryMatter(LivestockEnterprise enterprise, MonthEnum month)
        {
            return GetBlockSupplementFed(enterprise, month, p => p.DryMatter);
        }

        private double GetBlockMetabolicEnergy(LivestockEnterprise enterprise, MonthEnum month)
        {
            return GetBlockSupplementFed(enterprise, month, p => p.MetabolizableEnergy);
        }

        /// <summary>
        /// Sums one nutrient over every block-fed source for the month: crop cut and carry, crop
        /// grazed in situ, imported feed, leftovers, feed from blocks and feed from storage.
        /// </summary>
        private double GetBlockSupplementFed(LivestockEnterprise enterprise, MonthEnum month, CalculateReq call)
        {
            var retValue = call.Invoke(enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month]) + call.Invoke(enterprise.SupplementConsumed.CropGrazedInSitu[month]);
            retValue += Consumed(enterprise, enterprise.SupplementConsumed.OnBlocks.Imported, month, call, enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming)
                        + call.Invoke(enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month]);
            retValue += Consumed(enterprise, enterprise.SupplementConsumed.OnBlocks.FromBlocks, month, call, enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming);
            retValue += Consumed(enterprise, enterprise.SupplementConsumed.OnBlocks.FromStorage, month, call, enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming);
            return retValue;
        }

        /// <summary>
        /// The component's annual total is spread by the month's timing fraction, and that month's
        /// own monthly entry is added to it.
        /// </summary>
        private double Consumed(LivestockEnterprise enterprise, SupplementComponentNonUtilised imported, MonthEnum month, CalculateReq call, MonthDataDouble pastureTiming)
        {
            return call.Invoke(imported) * pastureTiming[month]
                   + call.Invoke(imported.Monthly[month]);
        }

        /// <summary>
        /// Spreads the annual imported, storage and block totals over the month by the structures'
        /// share. proportion is the sum of every structure's percentages over all months, so one
        /// structure at 50% each month gives 600, and each month takes 50/600, one twelfth. Cut and
        /// carry is already monthly and is added unscaled.
        /// </summary>
        private double Consumed(IEnumerable<EnterpriseOnStructure> onStructure, SupplementConsumedSource source, MonthEnum month, CalculateReq call)
        {
            double retValue;

            double proportion = 0d;

            onStructure.Navigate(p => proportion += p.PercentageOfEnterprise.Sum(pr => pr.Value));

            if (proportion > 0d)
            {
                retValue = (call.Invoke(source.Imported) + call.Invoke(source.FromStorage) + call.Invoke(source.FromBlocks)) *
                                        (onStructure.Sum(p => p.PercentageOfEnterprise[month] / proportion)) +
                                        call.Invoke(source.FromCropCutAndCarry.Monthly[month]);
            }

            else
            {
                // With no enterprise share on these structures, cut and carry is dropped too.
                retValue = 0;
            }
            return retValue;
        }
    }
}
