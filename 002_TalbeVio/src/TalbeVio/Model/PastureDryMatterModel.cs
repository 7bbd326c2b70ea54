/*
 * Works out how much metabolisable energy (ME) each livestock enterprise takes from pasture each
 * month, and how its supplements are spread across the months. SetSupplementFeedTiming fills the
 * monthly timing shares for on-pasture imported, farm-grown and stored supplements and for the
 * milking shed, feed pad and wintering pad. CalculatePastureIntake first checks the annual
 * supplement totals. It then reads those timings, subtracts structure, crop and on-block
 * supplement feed from each month's ME requirement, and converts what remains into pasture dry
 * matter. The other public methods check where animals are placed and throw on the first conflict,
 * while failed calculations build their text in the shared errorMessage field before throwing.
 */
using System;
using TalbeVio.Generic.Calendar;
using TalbeVio.Schema;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using System.Linq;
using TalbeVio.Farm;
using TalbeVio.Farm.Structures;
using TalbeVio.Supplements;

namespace TalbeVio.Model
{
    /// <summary>
    /// Every result is written onto the enterprises of the analysis passed to the constructor, so
    /// one instance works on one analysis.
    /// </summary>
    class PastureDryMatterModel
    {
        private const int HAY_OUT = 0;  
        private const int BALAGE_OUT = 1;  
        private const int SILAGE_OUT = 2;
        private const int DIRECT_FEEDOUT = 3;
        /// <summary>
        /// Shared by CheckIntakes, CalculatePastureIntakeByMonth and CheckPastureIntakeByMonth and
        /// never reset here, so it keeps the last message set on this instance; CheckIntakes treats
        /// any non-empty value as a failed check.
        /// </summary>
        private string errorMessage = string.Empty;
        /// <summary>
        /// Source of the enterprises, blocks, supplements and animal-on-structure links that the
        /// methods read and write.
        /// </summary>
        private FarmManagement _analysis;
        private OverseerAnalysisTypeScenario _scenario;
        private MonthDataDouble _dryMatterIntakeYoungSheep = new MonthDataDouble();

        /// <summary>
        /// Initializes a new instance of the <see cref="PastureDryMatterModel"/> class.
        /// </summary>
        /// <param name="analysis">The analysis.</param>
        /// <param name="scenario">The scenario.</param>
        public PastureDryMatterModel(FarmManagement analysis, OverseerAnalysisTypeScenario scenario)
        {
            // Only stores the references; nothing is computed until a public method runs.
            _analysis = analysis;
            _scenario = scenario;
        }

        /// <summary>
        /// Calculates the pasture intake.
        /// </summary>
        /// <returns>True if can calc following checks</returns>
        /// <exception cref="TalbeVioComputationalException"></exception>
        public bool CalculatePastureIntake()
        {
            bool isCalculated = false;

            // Clears earlier results first, so enterprises skipped by the monthly calculation
            // (zero requirement, or months after an error) report zero rather than values left
            // from a previous run.
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                // PastureIntake is built up with += month by month, so it must start at zero.
                enterprise.PastureIntake = 0;
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    enterprise.PastureDryMatterIntake[month] = 0; // initialise
                    // Reset alongside pasture intake; the monthly calculation does not write it.
                    enterprise.AnimalDMIntake[month] = 0;
                }
            }

            // CheckIntakes throws on any failed annual check it detects instead of returning
            // false.
            isCalculated = CheckIntakes();

            if (isCalculated)
            {
                // Runs only after the annual checks pass, and reads the FeedTiming shares that
                // SetSupplementFeedTiming writes.
                CalculatePastureIntakeByMonth();
            }

            return isCalculated;
        }

        /// <summary>
        /// Sets the supplement feeding timing.
        /// </summary>
        public void SetSupplementFeedTiming()
        {
            // Zeroes the three on-pasture timings for every enterprise, including those without
            // animals, before any are recomputed.
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month] = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming[month] = 0;
                    enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming[month] = 0;
                }
            }

            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                // Enterprises without animals keep the zero timings set above.
                if (enterprise.HasAnimals())
                {
                    // Order matters: SetPastInternalSupMonthProp reads the imported timing that
                    // SetPastImportSupMonthProp has just set, and reads the stored timing while it
                    // is still zero from the loop above, so only the stored supplement's explicit
                    // monthly ME counts there.
                    SetDefaultTimingSupOnPasture(enterprise);
                    // Sets the shed, feed pad and wintering pad timings; because it runs after
                    // SetDefaultTimingSupOnPasture, the structure amounts read in that method come
                    // from the timings these structures held before this call.
                    SupplementFeedingTiming(enterprise);

                    // Stored on-pasture supplement follows the monthly requirement; e.g.
                    // requirements of 300 in June and 700 in July, zero elsewhere, give timings
                    // 0.3 and 0.7.
                    if (enterprise.MEIntake.Requirements.Sum() > 0)
                    {
                        // handles circumstance where supplements are fed when no animals on pasture
                        // Allow to set monthly values > animal intake
                        foreach (var month in MonthEnumEnumerator.GetValues())
                        {
                            enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming[month] =
                                enterprise.MEIntake.Requirements[month]/enterprise.MEIntake.Requirements.Sum();
                        }
                    }
                    else
                    {
                        // Allow to set monthly values > animal intake when  animal intake is zero.
                        enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming.Copy(
                            new MonthDataDouble(1d/12d));
                    }
                }
            }
        }

        /// <summary>
        /// Validates the animals allocated on farm structure.
        /// </summary>
        /// <exception cref="TalbeVioValidationException"></exception>
        public void ValidateAnimalsAllocatedOnFarmStructure()
        {
            // Months form the outer loop, so the exception names the earliest failing month and,
            // within it, the first failing enterprise.
            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
                {
                    bool isEnterpriseOnBlockThisMonth = _analysis.IsEnterpriseOnBlockThisMonth(enterprise, month);

                    // Do not check if no animals are left on blocks in that month
                    bool isAnimalsLeftonBlockThisMonth =
                        (enterprise.GrazingOff.PercentageGrazedOff[month].AlmostEquals(0));

                    // True when every wintering pad link returned, across enterprises, has close
                    // to zero share for this month; with no links at all, All returns true.
                    bool isAllAnimalsOffBlockThisMonth =
                        _analysis.AnimalsOnStructure
                        .GetByStructure<WinteringPad>()
                        .All(p => p.PercentageOfEnterprise[month].AlmostEquals(0));

                    // Throws only when all three hold: the enterprise is not on any block this
                    // month, its grazed-off percentage is not close to zero, and some wintering
                    // pad link has a non-zero share this month.
                    if (!isEnterpriseOnBlockThisMonth
                        && !isAnimalsLeftonBlockThisMonth
                        && !isAllAnimalsOffBlockThisMonth)
                    {
                        string message =
                            "{0} numbers indicate that animals are on the farm in {1}"
                            + " but they are not recorded as being grazed off (see {0} numbers data pane), "
                            + "on a wintering pad/animal shelter (see {0} Wintering pad management data pane), "
                            + " on pasture (see ''Animals on block'' data pane, including ''Monthly grazing'' option if used) "
                            + "or on crops or fodder crops";

                        message = string.Format(message, enterprise, month);
                        throw new TalbeVioValidationException(message);
                    }
                }
            }
        }

        /// <summary>
        /// Validates the animal placement timing on blocks.
        /// </summary>
        /// <exception cref="TalbeVioValidationException"></exception>
        public void ValidateAnimalPlacementTimingOnBlocks()
        {
            // Computed before the emptiness test; with no enterprises it returns false, but the
            // test below then skips the block scan.
            bool isAnyAnimalsGrazingPasture = GetAnyAnimalsGrazingPasture();

            // When no enterprise-month passes the pasture test in GetAnyAnimalsGrazingPasture, the
            // first block that supports grazing and has grazing set for the scenario throws.
            if (_analysis.Enterprises.IsNotEmpty()
                && !isAnyAnimalsGrazingPasture)
            {
                foreach (var baseBlock in _analysis.Blocks)
                {
                    if (baseBlock.Block.IsAnimalGrazingSupported()
                        && baseBlock.Block.IsAnimalGrazing(_analysis.Scenario))
                    {
                        throw new TalbeVioValidationException(
                            "All animals are on a wintering pad/barn/animal shelter for 100% of the time."
                            + "  Block {0} requires animals grazing so is not allowed on this scenario.");
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at the first enterprise-month with positive ME requirement where the
        /// enterprise has no wintering pad link, or where one of its pad links holds under 100% of
        /// the enterprise or has a PercentageOfTime above zero. Months with zero requirement are
        /// ignored, so an enterprise with no requirement anywhere never counts as grazing.
        /// </summary>
        private bool GetAnyAnimalsGrazingPasture()
        {
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    var animalsOnPasture = enterprise.MEIntake.Requirements[month] > 0;

                    if (animalsOnPasture)
                    {
                        var winPads = _analysis.AnimalsOnStructure
                            .GetByStructure<WinteringPad>(enterprise.Id);

                        if (winPads.IsEmpty())
                            return true;

                        foreach (var winpad in winPads)
                        {
                            var winPercent = winpad.PercentageOfEnterprise[month];
                            var winGrazed = winpad.PercentageOfTime[month];

                            // e.g. a pad with 100% of the enterprise and PercentageOfTime 0 does
                            // not count as grazing, while 90%, or any time value above zero, does.
                            if (winPercent < 100 || winGrazed > 0)
                                return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Sets the default timing sup on pasture.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        private void SetDefaultTimingSupOnPasture(LivestockEnterprise enterprise)
        {
            // The imported timing must be set first because SetPastInternalSupMonthProp subtracts
            // the timed imported ME from each month's requirement.
            SetPastImportSupMonthProp(enterprise);
            SetPastInternalSupMonthProp(enterprise);
        }

        /// <summary>
        /// Calculates the pasture intake by month.
        /// </summary>
        /// <exception cref="TalbeVioComputationalException"></exception>
        public void CalculatePastureIntakeByMonth()
        {
            // Per-month ME from the milking shed, feed pad, wintering pad and crops; each is
            // overwritten before use in every month with a requirement.
            double foodMilkShed = 0, foodFeedpad = 0, foodWinpad = 0;
            double foodFcrop = 0;

            // Once set, error stays true for the rest of the call, across later months and
            // enterprises. Further overfeeding messages and dry-matter conversion are skipped, and
            // the exception is thrown after all enterprises are processed, carrying the last
            // message stored.
            bool error = false;

            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                // Enterprises with no annual requirement are skipped, keeping the zeroes set by
                // CalculatePastureIntake.
                if (enterprise.MEIntake.Requirements.Sum(p => p.Value) > 0)
                {
                    // Months with zero requirement are not written below, so they keep whatever
                    // this reset leaves.
                    enterprise.MEIntake.Zero(); // Initialised

                    // ME a structure supplies in a month: its timed annual supplements plus its
                    // cut-and-carry crop ME for that month.
                    Func<SupplementConsumedStructureSource, MonthEnum, double> func
                        = (source, month) => GetStructuresMetabolicEnergy(source, month)
                                             + source.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;

                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        if (enterprise.MEIntake.Requirements[month] > 0)
                        {
                            foodMilkShed = func(enterprise.SupplementConsumed.InShed, month);
                            foodFeedpad = func(enterprise.SupplementConsumed.OnFeedPad, month);

                            // Only the wintering pad adds its leftover supplements at this stage.
                            foodWinpad = func(enterprise.SupplementConsumed.OnWinteringPad, month)
                                         + enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].MetabolizableEnergy;

                            // Crops grazed in situ and cut-and-carry crops fed on blocks are also
                            // met before pasture.
                            foodFcrop = enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy
                                        + enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;

                            // Pasture first takes the requirement left after structure and crop
                            // feed; e.g. requirement 1000, shed 300, feed pad 0, wintering pad 200
                            // and crops 100 leave 400.
                            double pastureIntake
                                = enterprise.MEIntake.Requirements[month]
                                  - foodMilkShed - foodFeedpad - foodWinpad - foodFcrop;

                            // A negative value means structures and crops alone exceed the
                            // requirement. CheckPastureIntakeByMonth throws only beyond 20% over;
                            // otherwise pasture is set to zero. Once an error is flagged the check
                            // is skipped, and the negative value carries into the next
                            // subtraction, where it is clamped.
                            if (pastureIntake < 0 && !error)
                            {
                                CheckPastureIntakeByMonth(month, enterprise, foodMilkShed, foodFeedpad,
                                    foodWinpad, foodFcrop);

                                pastureIntake = 0;
                            }

                            // Imported supplement on pasture counts its timed annual ME plus its
                            // explicit monthly ME, and leftovers fed on blocks are added.
                            double foodBlock = GetPastureMetabolicEnergy(enterprise.SupplementConsumed.OnBlocks.Imported, month)
                                               + enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].MetabolizableEnergy;

                            double foodStored = GetPastureMetabolicEnergy(enterprise.SupplementConsumed.OnBlocks.FromStorage, month);
                            double foodBlockFarmGrown = GetPastureMetabolicEnergy(enterprise.SupplementConsumed.OnBlocks.FromBlocks, month);

                            // On-pasture supplements come off after pad and crop feed, so they are
                            // the ones reported as overfeeding; e.g. 400 left and 450 of on-block
                            // supplement give -50.
                            pastureIntake = pastureIntake - foodBlock - foodStored - foodBlockFarmGrown;

                            // Overshoots up to 10% of the month's requirement are absorbed
                            // silently; e.g. with requirement 1000, -50 is simply clamped to zero,
                            // while -150 also builds the overfeeding message unless an error is
                            // already flagged.
                            if (pastureIntake < 0)
                            {
                                bool amount = !error && (-pastureIntake > enterprise.MEIntake.Requirements[month] * 0.1);

                                if (amount)
                                {
                                    // Each location's percentage below is its ME over this total,
                                    // rounded; e.g. 600 from storage out of 1500 shows 40%.
                                    double totalSupplement = foodBlock + foodStored + foodBlockFarmGrown + foodFcrop + foodMilkShed + foodFeedpad + foodWinpad;

                                    errorMessage = "Supplements and crops fed on pads in the paddocks are more than estimated animal intakes for  " + enterprise + " in " + month + ".  Source of supplementary feed: ";

                                    // Adds a location to the text only when it fed something, so
                                    // zero sources are left out.
                                    Action<double, string> func5 = (foodFed, fedLocation) =>
                                    {
                                        if (foodFed > 0)
                                        {
                                            errorMessage = string.Format("{0} {1} {2}%, ", errorMessage, fedLocation,
                                                (foodFed / totalSupplement * 100).Round());
                                        }
                                    };

                                    func5(foodMilkShed, "milking shed");
                                    func5(foodFeedpad, "feed pad");
                                    func5(foodWinpad, "wintering pad/animal shelter");

                                    errorMessage += ".  Supplements and crops feed on:  ";

                                    func5(foodFcrop, "Crops in situ or on blocks");
                                    func5(foodBlock, "brought in");
                                    func5(foodStored, "from storage");
                                    func5(foodBlockFarmGrown, "farm grown");

                                    errorMessage += ".    Check the amount of supplements brought in and fed on pasture, "
                                                    + "timing of that feeding (Advanced pasture supplement feeding, imported options), or time that animals are removed from pasture (wintering pad/animal shelter or grazing off), and supplement utilisation.  "
                                                    + "Also check the amount of supplements from storage and timing of that feeding (Advanced pasture supplement feeding, internal options), or time that animals are removed from pasture (wintering pad/animal shelter or grazing off), and supplement utilisation.  "
                                                    + "Consider reducing supplement inputs if this message persists.  "
                                                    + "Note that animal requirements are met first from supplements fed on pads - if these are changed then supplements fed on pasture may also need to be modified.";

                                    error = true; // don't want 12 months errors reported
                                }

                                // Clamped whether or not a message was built.
                                pastureIntake = 0d;
                            }

                            // Pasture ME is stored before the wintering pad check below, so that
                            // check's zeroing affects only the dry-matter figures, not this value.
                            enterprise.MEIntake.Pasture[month] = pastureIntake;

                            // Imported, farm-grown and stored supplements on the three structures,
                            // plus the timed imported ME on pasture; explicit monthly on-pasture
                            // amounts and cut-and-carry crops are not part of it.
                            double breedingOfficeFood =
                                GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.InShed, month) + // Milking shed
                                GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.OnFeedPad, month) +  // Supplementary feeding pad
                                GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.OnWinteringPad, month) +   // Winter pad
                                (enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy * // On pasture
                                    enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month]);

                            // Split by the analysis-wide fodder ratio; e.g. 500 with ratio 0.6
                            // gives Fodder 300 and OtherSupplements 200, so the two add back to
                            // the total.
                            enterprise.MEIntake.Fodder[month]
                                = breedingOfficeFood *
                                  _analysis.Supplements.FodderMetabolicEnergyRatio;

                            enterprise.MEIntake.OtherSupplements[month]
                                = breedingOfficeFood * (1 - _analysis.Supplements.FodderMetabolicEnergyRatio);

                            // Farm-grown and stored supplements on pasture, each including its
                            // explicit monthly ME.
                            enterprise.MEIntake.FarmSupplements[month] // On pasture
                                = foodBlockFarmGrown +
                                      foodStored;

                            // Cut-and-carry crops in the shed, on the feed pad and on blocks, plus
                            // crops grazed in situ.
                            enterprise.MEIntake.Crops[month]
                                = enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy
                                    + enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy
                                    + enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy
                                    + enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;
                   
                            // Dry-matter conversion and the pad-only check run only while no error
                            // is flagged, so after the first error later months get no
                            // PastureDryMatterIntake.
                            if (!error)
                            {
                                // True only when a pad-only feeding regime holds 100% of the
                                // enterprise on a wintering pad this month.
                                var winterDairyProp = IsEnterpriseOnWinteringPadWholeMonth(enterprise.Id, month);

                                if (winterDairyProp)
                                {
                                    // Share of the requirement left after shed and feed pad feed
                                    // that the wintering pad supplies; e.g. requirement 1000, shed
                                    // 200, feed pad 0 and pad 500 give 500/800 = 0.625, below 0.8,
                                    // so the message reports 62.5%.
                                    double foodDirectlyFed = foodWinpad / (enterprise.MEIntake.Requirements[month] - foodMilkShed - foodFeedpad);

                                    // Add check to make sure enough food is applied
                                    if (foodDirectlyFed > 0 && foodDirectlyFed < 0.8d)
                                    {
                                        errorMessage = string.Format(
                                            "Insufficient feed supplied to {0} on wintering pad/animal shelter when the "
                                            + "'Pad/shelter only' feeding regime is selected.  Only {1}% were supplied.  Supplements need to be diverted to the wintering pad/animal shelter.",
                                            enterprise, foodDirectlyFed * 100);

                                        error = true;
                                    }

                                    // Animals held wholly on the pad eat no pasture, so no dry
                                    // matter is credited, though the pasture ME stored above is
                                    // kept.
                                    pastureIntake = 0;
                                }

                                if (pastureIntake > 0)
                                {
                                    // ME per unit of pasture dry matter for this enterprise and
                                    // month; zero or less stops the conversion with an error.
                                    double metabolicEnergy = enterprise.MetabolicEnergy[month];

                                    if (metabolicEnergy <= 0)
                                    {
                                        errorMessage = string.Format(
                                            "Animals are defined as been on blocks but they are not allocated to any block for {0} for the month of {1}.  "
                                            + "Check monthly grazing option for each block", enterprise, month);
                                        error = true;
                                        // Moves to the next month, where the flagged error then
                                        // skips this branch.
                                        continue;
                                    }

                                    // Dry matter is pasture ME divided by ME concentration; e.g.
                                    // 2200 at 11 per unit gives 200, which is also added to the
                                    // annual PastureIntake.
                                    enterprise.PastureDryMatterIntake[month] = pastureIntake / metabolicEnergy;
                                    enterprise.PastureIntake += enterprise.PastureDryMatterIntake[month];
                                }
                            }
                        }
                    }
                }
            }

            // Reached only if CheckPastureIntakeByMonth did not throw part way; the monthly values
            // already written stay on the enterprises.
            if (error)
            {
                throw new TalbeVioComputationalException(errorMessage);
            }
        }



        /// <summary>
        /// Gets the pasture metabolic energy.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        private double GetPastureMetabolicEnergy(SupplementComponentNonUtilised source, MonthEnum month)
        {
            // Annual ME times this month's timing share, plus the ME recorded directly for this
            // month; e.g. 1200 × 0.1 + 50 = 170.
            return source.MetabolizableEnergy * source.FeedTiming[month] + source.Monthly[month].MetabolizableEnergy;
        }

        /// <summary>
        /// Gets the metabolic energy dry matter.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        private double GetMetabolicEnergyDryMatter(SupplementConsumedStructureSource source, MonthEnum month)
        {
            // Adds the month's cut-and-carry DryMatter value to the structure's timed supplement
            // ME; SetPastInternalSupMonthProp is the caller.
            return GetStructuresMetabolicEnergy(source, month)
                   + source.FromCropCutAndCarry.Monthly[month].DryMatter;
        }

        /// <summary>
        /// Gets the structures metabolic energy.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="month">The month.</param>
        /// <returns></returns>
        private double GetStructuresMetabolicEnergy(SupplementConsumedStructureSource source, MonthEnum month)
        {
            // One timing share per structure applies to all three sources together; e.g. imported
            // 1000, farm-grown 500 and stored 500 at timing 0.25 give 500.
            return (source.Imported.MetabolizableEnergy +
                    source.FromBlocks.MetabolizableEnergy +
                    source.FromStorage.MetabolizableEnergy) *
                   source.FeedTiming[month];
        }

        /// <summary>
        /// Checks the pasture intake by month.
        /// </summary>
        /// <param name="month">The month.</param>
        /// <param name="enterprise">The enterprise.</param>
        /// <param name="foodMilkShed">The food milk shed.</param>
        /// <param name="foodFeedpad">The food feedpad.</param>
        /// <param name="foodWinpad">The food winpad.</param>
        /// <param name="foodFcrop">The food from crops.</param>
        /// <exception cref="TalbeVioInvalidDataException"></exception>
        private void CheckPastureIntakeByMonth(MonthEnum month,
            LivestockEnterprise enterprise, double foodMilkShed, double foodFeedpad, double foodWinpad, double foodFcrop)
        {
            // Called when structure and crop feed exceed the requirement; it throws when they pass
            // 120% of it, e.g. 1300 against 1000, and otherwise returns so the caller clamps
            // pasture to zero.
            double totalSuppliments = foodMilkShed + foodFeedpad + foodWinpad + foodFcrop;
            double requiringMEForMonth = enterprise.MEIntake.Requirements[month];
            if (totalSuppliments > requiringMEForMonth * 1.2)
            {
                // This prefix is replaced, not extended, in the branch below where pads hold the
                // whole enterprise.
                errorMessage = string.Format("For {0} in {1}, ", enterprise.UnderlyingType, month);

                var winpad = _analysis.AnimalsOnStructure
                    .GetByStructure<WinteringPad>(enterprise.Id);

                // Exact equality on the summed shares; e.g. two pads at 60 and 40 count as the
                // whole enterprise on pads.
                var percentageOfEnterprise = winpad.Sum(p => p.PercentageOfEnterprise[month]) == 100;

                if (percentageOfEnterprise)
                {
                    errorMessage = "ME of supplements and crops fed on wintering pad/animal shelter exceeded animal ME requirements.  "
                                   +
                                   GetOverFeedingOnStructureErrorMessage(enterprise.SupplementConsumed.OnWinteringPad,
                                       month, foodWinpad);

                    throw new TalbeVioInvalidDataException(errorMessage);
                }
                else
                {
                    // The figure is total feed as a percentage of the requirement; e.g. 1300
                    // against 1000 prints 130.
                    errorMessage += string.Format(
                        "ME of supplements and crops exceeded animal ME requirements by {0}%.  ",
                        (totalSuppliments/requiringMEForMonth*100).Round());

                    // Sources are tried in order and the first above 70% of the total picks the
                    // hint; with no dominant single source the three structures together are
                    // tested, then a generic hint is used.
                    if (foodFcrop/totalSuppliments > 0.7d)
                    {
                        errorMessage += "The feed was predominatedly fed from crops.  "
                                        +
                                        "Check crop yield, distribution of crops to animals or consider increasing grazing time on fodder crop if this message persists";
                    }

                    else if (foodMilkShed/totalSuppliments > 0.7d)
                    {
                        errorMessage += "The feed was predominatedly fed in the milking shed.  " +
                                        GetOverFeedingOnStructureErrorMessage(enterprise.SupplementConsumed.InShed, month,
                                            foodMilkShed);
                    }
                    else if (foodFeedpad/totalSuppliments > 0.7d)
                    {
                        errorMessage += "The feed was predominately fed on the feed pad.  " +
                                        GetOverFeedingOnStructureErrorMessage(
                                            enterprise.SupplementConsumed.OnFeedPad, month, foodFeedpad);
                    }
                    else if (foodWinpad/totalSuppliments > 0.7d)
                    {
                        errorMessage += "The feed was predominatedly fed on the wintering pad/animal shelter.  " +
                                        GetOverFeedingOnStructureErrorMessage(enterprise.SupplementConsumed.OnWinteringPad,
                                            month, foodWinpad);
                    }
                    else if ((foodMilkShed + foodFeedpad + foodWinpad)/totalSuppliments > 0.7d)
                    {
                        errorMessage += "The feed was predominatedly fed in the milking shed, or on the feed pad or wintering pad/animal shelter.  ";

                        // Share of the total that is cut-and-carry crops fed on the three
                        // structures; e.g. 900 out of 1000 gives 0.9, which names crops and
                        // reports about 10% for supplements.
                        double foodStructureFcrops = enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                                                     enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                                                     enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;

                        foodStructureFcrops /= totalSuppliments;

                        // Exactly zero only when no cut-and-carry crops went to the structures
                        // this month.
                        if (foodStructureFcrops == 0)
                        {
                            errorMessage += "Check supplement rates and supplement utilisation";
                        }
                        else if (foodStructureFcrops > 0.8)
                        {
                            errorMessage += "Check crop yield and distribution of crops";
                            if (foodStructureFcrops < 1)
                            {
                                errorMessage += " and possibly supplement rates and utilisation (" +
                                        string.Format("{0}% of feed for {1})", (1 - foodStructureFcrops) * 100, month);
                            }                                          
                        }
                        else
                        {
                            errorMessage += "Check supplement rates and supplement utilisation, "
                                            + "or crop yield and distribution of crops (" + 
                                            string.Format("{0}% of feed for {1})", foodStructureFcrops*100, month);
                        }
                    }
                    else
                    {
                        errorMessage += "Check supplement rates and supplement utilisation, or crop yield and distribution of crops to animals";
                    }


                    // Every path in this branch ends in an exception.
                    throw new TalbeVioInvalidDataException(errorMessage);
                }
            }
        }
       
        /// <summary>
        /// Gets the over feeding on structure error message.
        /// </summary>
        /// <param name="distribution">The distribution.</param>
        /// <param name="month">The month.</param>
        /// <param name="fed">The fed.</param>
        /// <returns></returns>
        private string GetOverFeedingOnStructureErrorMessage(SupplementConsumedStructureSource distribution,
                                                                MonthEnum month, double fed)
        {
            // True when a source's ME times its timing is more than half the amount fed at the
            // structure; e.g. fed 800 with imported 10000 at timing 0.05 gives 500/800 = 0.625.
            Func<double, double, bool> moreThanFed =
                (metabolicEnergy, timing) => ((metabolicEnergy * timing) / fed) > 0.5;

            string errorMessage = string.Empty;

            // Crop ME is already monthly, so its timing is 1; the sources are tested in a fixed
            // order and the first over half decides the message.
            if (moreThanFed(distribution.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy, 1))
            {
                errorMessage = "The feed was predominatedly fed from crops.  "
                            +
                            "Check crop yield, distribution of crops to animals or consider increasing grazing time on fodder crop if this message persists";
            }
            else if (moreThanFed(distribution.Imported.MetabolizableEnergy, distribution.FeedTiming[month]))
            {
                errorMessage =
                    "The feed was predominatedly fed from imported supplements.  Check supplement rates and supplement utilisation";
            }
            else if (moreThanFed(distribution.FromBlocks.MetabolizableEnergy, distribution.FeedTiming[month]))
            {
                errorMessage =
                    "The feed was predominatedly fed from farm-grown supplements.  Check supplement rates and supplement utilisation";
            }
            else if (moreThanFed(distribution.FromStorage.MetabolizableEnergy, distribution.FeedTiming[month]))
            {
                errorMessage =
                    "The feed was predominatedly fed from farm-grown stored supplements.  Check supplement rates and supplement utilisation";
            }
            else
            {
                errorMessage =
                    "Check supplement rates and supplement utilisation, or crop yield and distribution of crops to animals";
            }

            return errorMessage;
        }

        /// <summary>
        /// Blocks the transfers.
        /// </summary>
        /// <param name="nutMilkShed">The nut milk shed.</param>
        /// <param name="nutFeedpad">The nut feedpad.</param>
        /// <param name="farmMovmentToWinpad">The farm movment to winpad.</param>
        private void BlockTransfers(double nutMilkShed, double nutFeedpad,
            double farmMovmentToWinpad)
        {
        }

        /// <summary>
        /// Gets the prop urine.
        /// </summary>
        /// <param name="nutrient">The nutrient.</param>
        /// <param name="nutrientConcentrationDiet">The nutrient concentration diet.</param>
        /// <returns></returns>
        private double GetPropUrine(NutrientEnum nutrient, double nutrientConcentrationDiet)
        {
            return UrineModel.GetProportionOfUrine(nutrient, nutrientConcentrationDiet);
        }

        /// <summary>
        /// Gets the animal intake distribution.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        /// <returns></returns>
        private MonthDataDouble GetAnimalIntakeDistribution(LivestockEnterprise enterprise)
        {
            // Each month holds that month's ME requirement or zero, so the result is a set of
            // weights for the imported timing, not shares.
            var monthlyDistributionToBlocks = new MonthDataDouble();

            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                // For dairy enterprises April to June get zero weight whatever the pad or
                // grazing-off settings.
                if (enterprise is DairyEnterprise)  // Set April to June to zero if the enterprise is a dairy farm
                {
                    if (month == MonthEnum.April
                        || month == MonthEnum.May
                        || month == MonthEnum.June)
                    {
                        monthlyDistributionToBlocks[month] = 0;
                        continue;
                    }
                }

                
                // Sum of this enterprise's shares across all its wintering pads for the month.
                var percentageOnPad = _analysis.AnimalsOnStructure
                    .GetByStructure<WinteringPad>(enterprise.Id)
                    .Sum(p => p.PercentageOfEnterprise[month]);
                
               
                var percentageGrazedOff = enterprise.GrazingOff.PercentageGrazedOff[month];

                // Atleast something is being fed on block.There can be cases where wintering padis defined but nothing is fed on it
                if (percentageGrazedOff + percentageOnPad != 100)
                {
                    // Exact comparison: grazed off 30 plus pad 70 gives zero weight, while pad 50
                    // keeps the full requirement.
                    monthlyDistributionToBlocks[month] = enterprise.MEIntake.Requirements[month];
                }
                else
                { 
                    monthlyDistributionToBlocks[month] = 0;
                }
            }

            return monthlyDistributionToBlocks;
        }

        /// <summary>
        /// Sets the pasture import sup month prop.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        private void SetPastImportSupMonthProp(LivestockEnterprise enterprise)
        {
            // Months with animals fully off blocks, and April to June for dairy, carry zero
            // weight.
            MonthDataDouble monthProportion = GetAnimalIntakeDistribution(enterprise);

            // Check that monthProportion don't have all the values as zero
            double sum = monthProportion.Sum();

            // With a positive weight total, the imported supplement is first spread by weight and
            // tested against each month's requirement.
            if (sum > 0)
            {
                bool foundIncorrect = false;

                // Calculate all the values of ME Requirements from monthly distribution
                // Consider above list with feed timing and ME Concentration Supplements Imported
                // ME(ME Concentration imported  * Feed timing imported)
                double sup = enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy;

                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    // e.g. imported 1200 and a June weight of 1000 out of 2000 give 600, which
                    // must not exceed June's requirement.
                    double monthlySupplement = (sup * monthProportion[month])/sum;

                    // Check if the calculated value is greater than the monthly ME requirements
                    // If yes, then revert to ME Requirements.
                    if (monthlySupplement > enterprise.MEIntake.Requirements[month])
                    {
                        foundIncorrect = true;
                        break;
                    }
                }
                // A single month over its requirement switches the whole year to requirement
                // weighting, including months the distribution had excluded.
                if (foundIncorrect)
                {
                    monthProportion.Copy(enterprise.MEIntake.Requirements);
                    sum = monthProportion.Sum();
                }

                // Tested again because the requirement weights can also sum to zero.
                if (sum > 0)
                {
                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        // Normalised so the twelve shares sum to one.
                        enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month] = monthProportion[month]/sum;
                    }
                }
            }

            // Nothing is fed on off block. Divide equally for all months
            if (sum == 0)
            {
                // Also reached after the fallback when requirements sum to zero.
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month] = 1d/12d;
                }
            }
        }
        
        /// <summary>
        /// Sets the pasture internal supplement month property.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        private void SetPastInternalSupMonthProp(LivestockEnterprise enterprise)
        {
            double surplusSup = 0;
            double feedTimingSum = 0;
            double proportion = 0;
            double nextMonthSup, foodFeedpad, foodMilkShed, foodWinpad, foodCrops, foodImported, foodStored, foodStoredMonthly;
            MonthDataDouble requirementLessFeed = new MonthDataDouble();
            MonthDataDouble grazingProp = new MonthDataDouble();
            MonthDataDouble monthlyCorrection = new MonthDataDouble();
            double blockBalance = 0;
            bool surplus = false;
            // The farm-grown on-pasture timing is cleared and rebuilt here; the rest of the method
            // writes its shares through this variable and normalises them at the end.
            MonthDataDouble feedTimingBlockFarmGrown = enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming;
            feedTimingBlockFarmGrown.Zero();

            // Annual supplement ME on all structures plus imported and stored ME on pasture; the
            // annual farm-grown ME on pasture is the amount being distributed and is left out.
            blockBalance =
                enterprise.SupplementConsumed.OnFeedPad.Imported.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnFeedPad.FromBlocks.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnFeedPad.FromStorage.MetabolizableEnergy +
                enterprise.SupplementConsumed.InShed.Imported.MetabolizableEnergy +
                enterprise.SupplementConsumed.InShed.FromBlocks.MetabolizableEnergy +
                enterprise.SupplementConsumed.InShed.FromStorage.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnWinteringPad.Imported.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnWinteringPad.FromStorage.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy +
                enterprise.SupplementConsumed.OnBlocks.FromStorage.MetabolizableEnergy;

            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                // Adds all monthly crop ME and explicit monthly on-pasture amounts, so
                // blockBalance is the feed available before farm-grown supplement is placed.
                blockBalance +=
                    enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnBlocks.Imported.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].MetabolizableEnergy
                    +
                    enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnBlocks.FromBlocks.Monthly[month].MetabolizableEnergy;
            }

            {
                MonthData<bool> monthBlockGrazed = new MonthData<bool>();
                double sumReqME = enterprise.MEIntake.Requirements.Sum();

                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    // Only months where the enterprise is on a block can take farm-grown
                    // supplement on pasture.
                    monthBlockGrazed[month] = _analysis.IsEnterpriseOnBlockThisMonth(enterprise, month);
                }

                // When other feed already exceeds the annual requirement, the iterative spread is
                // skipped and timing follows requirement.
                if (blockBalance > sumReqME)
                {
                    //this situation occurs when winter supplements are used
                    surplus = true;
                }
                else if (sumReqME == 0)
                {
                    //no livestock present: feed distributed through the yr
                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        // With no requirement, grazed months get fixed weights: May to July 0.20
                        // each, the rest 12/270; with all twelve grazed that is 0.6 + 9 × 12/270 =
                        // 1.0, and the final normalisation rescales any other pattern.
                        if (monthBlockGrazed[month])

                            if (month == MonthEnum.May || month == MonthEnum.June
                                || month == MonthEnum.July)
                            {
                                enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming[month] = 0.20;
                            }
                            else
                            {
                                enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming[month] = 12.0/270.0;
                            }
                    }
                }
                else
                {
                    // SingleOrDefault throws if the enterprise has more than one wintering pad
                    // link and gives null when it has none.
                    var winteringPad = _analysis.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id)
                        .SingleOrDefault();

                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        // The shed, feed pad and wintering pad timings read here are those in
                        // place before SupplementFeedingTiming runs for this enterprise.
                        foodFeedpad = GetMetabolicEnergyDryMatter(enterprise.SupplementConsumed.OnFeedPad, month);
                        foodMilkShed = GetMetabolicEnergyDryMatter(enterprise.SupplementConsumed.InShed, month);
                        foodWinpad = GetMetabolicEnergyDryMatter(enterprise.SupplementConsumed.OnWinteringPad, month);

                        foodCrops = enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy +
                                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;

                        // Uses the imported timing set just before by SetPastImportSupMonthProp.
                        foodImported = (enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy*
                                        enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month]) +
                                       enterprise.SupplementConsumed.OnBlocks.Imported.Monthly[month].MetabolizableEnergy +
                                       enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].MetabolizableEnergy;

                        // The stored timing is still zero here, since SetSupplementFeedTiming
                        // clears it before calling this method and sets it only afterwards, so
                        // only the monthly stored ME counts.
                        foodStored = (enterprise.SupplementConsumed.OnBlocks.FromStorage.MetabolizableEnergy*
                                      enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming[month]) +
                                     enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].MetabolizableEnergy;

                        foodStoredMonthly = enterprise.SupplementConsumed.OnBlocks.FromStorage.Monthly[month].MetabolizableEnergy;

                        // Stored monthly ME is subtracted once here, through foodStored, which
                        // already includes it.
                        requirementLessFeed[month] = enterprise.MEIntake.Requirements[month] - foodFeedpad - foodWinpad
                                                     - foodCrops - foodMilkShed - foodImported - foodStored;
 
                        // A zero here is ignored by the first capping pass below but forces the
                        // month's share to zero in the rescaling pass.
                        requirementLessFeed[month] = Math.Max(0, requirementLessFeed[month]); // ensure that it is positive...

                        // assesses how much external supplement needed per month if there is grazing off in particular month
                        grazingProp[month] = enterprise.GrazingOff.PercentageGrazedOff[month];
                        // Starts at 1 and is reduced by pad time; e.g. PercentageOfTime 6 gives 1
                        // - 6/24 = 0.75.
                        monthlyCorrection[month] = 1;

                        if (winteringPad != null)
                        {
                            // Pad share adds to the grazed-off share; a total of exactly 100 later
                            // forces that month's share to zero.
                            grazingProp[month] += winteringPad.PercentageOfEnterprise[month];

                            // time spent on the wintering pad reduces the time spent grazing
                            monthlyCorrection[month] -= winteringPad.PercentageOfTime[month] / 24;
                        }
                    }

                    // With no grazing off and no pad share in any month, timing follows
                    // requirement in grazed months; if instead the farm-grown ME is zero, neither
                    // spread runs and the shares stay zero.
                    if (Utils.IsZero(grazingProp.Sum()))
                    {
                        foreach (var month in MonthEnumEnumerator.GetValues())
                        {
                            if (monthBlockGrazed[month])
                                feedTimingBlockFarmGrown[month] = enterprise.MEIntake.Requirements[month]/sumReqME;
                        }
                    }
                    else if (enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy > 0)
                    {
                        // months are picked from mid winter outwards
                        MonthEnum[] monthSequence =
                        {
                            MonthEnum.June, MonthEnum.May, MonthEnum.July, MonthEnum.April,
                            MonthEnum.August, MonthEnum.March, MonthEnum.September, MonthEnum.February,
                            MonthEnum.October, MonthEnum.January, MonthEnum.November, MonthEnum.December
                        };

                        // iterator attempts to equalise supplement delivery through series of stepwise adjustments to weighting
                        // of max supplement rates
                        for (int iterator = 1; iterator <= 6; iterator++)
                        {
                            // Each pass restarts the running total of placed farm-grown ME; the
                            // first two passes seed winter, August and April, and later passes
                            // grow May to August and spread other months by requirement.
                            surplusSup = 0;

                            foreach (var month in monthSequence)
                            {
                                if (monthBlockGrazed[month])
                                {
                                    proportion = enterprise.MEIntake.Requirements[month]/sumReqME;

                                    // Months fully off pasture or with no requirement get nothing.
                                    if (grazingProp[month] == 100 || enterprise.MEIntake.Requirements[month] == 0)
                                    {
                                        feedTimingBlockFarmGrown[month] = 0;
                                    }
                                    else if ((month == MonthEnum.May || month == MonthEnum.June
                                              || month == MonthEnum.July) && iterator == 1)
                                    {
                                        // The first pass seeds mid-winter at 0.2 and August at
                                        // 0.1, scaled by pad time; e.g. correction 0.75 gives 0.15
                                        // in June.
                                        feedTimingBlockFarmGrown[month] = 0.2*monthlyCorrection[month];
                                    } // winter
                                    else if (month == MonthEnum.August && iterator == 1)
                                    {
                                        feedTimingBlockFarmGrown[month] = 0.1*monthlyCorrection[month];
                                    } // begining of spring
                                    else if (month == MonthEnum.April && iterator == 2)
                                    {
                                        // April is seeded only on the second pass.
                                        feedTimingBlockFarmGrown[month] = 0.2*monthlyCorrection[month];
                                    } // autumn
                                    else if (month == MonthEnum.May || month == MonthEnum.June
                                             || month == MonthEnum.July || month == MonthEnum.August)
                                    {
                                        // Winter months gain 0.1 × correction on every later pass;
                                        // other months start growing only from the third pass, by
                                        // 0.2 × their requirement share.
                                        feedTimingBlockFarmGrown[month] += 0.1*monthlyCorrection[month];
                                    }
                                    else if (iterator > 2)
                                    {
                                        feedTimingBlockFarmGrown[month] += 0.2*proportion*monthlyCorrection[month];
                                    }

                                    // Caps any single month at 0.8 of the annual farm-grown ME.
                                    if (feedTimingBlockFarmGrown[month] > 0.8)
                                    {
                                        feedTimingBlockFarmGrown[month] = 0.8;
                                    }

                                    nextMonthSup = enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy*
                                                   feedTimingBlockFarmGrown[month];

                                    // Caps the month at its unmet requirement; e.g. annual 1000 at
                                    // 0.2 gives 200, above an unmet 150, so the share becomes
                                    // 0.15. An unmet requirement of zero is left uncapped here.
                                    if (nextMonthSup > requirementLessFeed[month] && requirementLessFeed[month] != 0)
                                    {
                                        // pick correct proportion
                                        feedTimingBlockFarmGrown[month] =
                                            requirementLessFeed[month]/enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy;
                                    }

                                    // Running total of placed ME; the inner loop stops once it
                                    // exceeds the annual amount, leaving later months in the
                                    // sequence unchanged for that pass.
                                    surplusSup = surplusSup +
                                                 enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy*
                                                 enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming[month];

                                    if (surplusSup > enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy)
                                        break;
                                }
                            }

                            // Passes continue while the placed total stays at or below the annual
                            // amount, or within Utils.IsZero of it.
                            if (surplusSup > enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy &&
                                !Utils.IsZero(surplusSup - enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy))
                                break;
                        }

                        for (int iterator = 1; iterator <= 6; iterator++)
                        {
                            // Exact equality ends the rescaling; object.Equals on the boxed
                            // doubles compares the values exactly.
                            if (object.Equals(surplusSup, enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy))
                                break;

                            // this is done so as to spread the supplement evenly through available months
                            if (surplusSup > 0)
                            {
                                // Scale factor that brings the placed total to the annual amount;
                                // e.g. 800 placed of 1000 gives 1.25, and 1250 placed gives 0.8.
                                proportion = enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy/surplusSup;
                            }
                            else
                            {
                                // Nothing was placed, so the requirement-based spread is used at
                                // the end.
                                surplus = true;
                            }

                            // rescaling of monthly supplements
                            foreach (var month in MonthEnumEnumerator.GetValues())
                            {
                                // Scales every month, including ungrazed ones, which are cleared
                                // afterwards.
                                feedTimingBlockFarmGrown[month] *= proportion;
                            }

                            surplusSup = 0;
                            // again test to see if monthly supplement within total supplementary needs and adjusts otherwise
                            foreach (var month in monthSequence)
                            {
                                nextMonthSup = enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy*
                                               feedTimingBlockFarmGrown[month];

                                // Unlike the first pass, a zero unmet requirement here sets the
                                // share to zero.
                                if (nextMonthSup > requirementLessFeed[month])
                                {
                                    feedTimingBlockFarmGrown[month] =
                                        requirementLessFeed[month]/enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy;
                                }

                                // This total weights the timings by the supplement ME, so it is
                                // on the same scale as the amount tested in the stop condition.
                                surplusSup = surplusSup + enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy*
                                             feedTimingBlockFarmGrown[month];
                            }

                            // Stops once the capped total exceeds the annual amount; otherwise up
                            // to six rescale-and-cap rounds run.
                            if (surplusSup > enterprise.SupplementConsumed.OnBlocks.FromBlocks.MetabolizableEnergy)
                                break;
                        }

                        feedTimingSum = 0;
                        foreach (var month in MonthEnumEnumerator.GetValues())
                        {
                            // This clears every month in which the enterprise does not graze
                            // blocks, so the result of the iterative spread survives only in
                            // grazed months. Where those all come to zero, the sum falls to zero
                            // and the surplus spread takes over.
                            if (!monthBlockGrazed[month])
                                feedTimingBlockFarmGrown[month] = 0;
                            feedTimingSum = feedTimingSum + feedTimingBlockFarmGrown[month];
                        }
                        // No share left in any grazed month falls back to the requirement spread.
                        if (feedTimingSum <= 0)
                        {
                            surplus = true;
                        }
                    }
                }

                // Shares follow requirement in grazed months only; e.g. a requirement of 200 out
                // of a 1000 total gives 0.2 before normalisation.
                if (surplus)
                {
                    foreach (var month in MonthEnumEnumerator.GetValues())
                    {
                        if (monthBlockGrazed[month])
                            //distribute in proportion to livestock need
                            feedTimingBlockFarmGrown[month] = enterprise.MEIntake.Requirements[month]/sumReqME;
                    }
                }

                // Dividing by the total makes the shares sum to one, so only the relative sizes
                // from the steps above matter; e.g. 0.15 and 0.45 become 0.25 and 0.75. With a
                // zero total the shares stay zero.
                feedTimingSum = feedTimingBlockFarmGrown.Sum();

                if (feedTimingSum > 0)
                {
                    feedTimingBlockFarmGrown.Divide(feedTimingSum);
                }
            }
        }


        /// <summary>
        /// Checks the intakes.
        /// </summary>
        /// <returns></returns>
        /// <exception cref="TalbeVioInvalidDataException"></exception>
        private bool CheckIntakes()
        {
            bool isCalculated = false;
            double foodMilkShed, foodFeedpad, totalSuppliementFed;
            double feedingWinter, totalSupplimentFedInWinter, supplimentReqPerWinterPad;
            foodMilkShed = 0;
            foodFeedpad = 0;
            totalSuppliementFed = 0;
            feedingWinter = 0; // feeding on winter pad (not eating)

            // added functionality; to stop infeasible solutions
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                // Totals restart for each enterprise, so each is checked on its own figures.
                foodMilkShed = 0;
                foodFeedpad = 0;
                totalSupplimentFedInWinter = 0;
                feedingWinter = 0;

                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    // Only months with positive requirement add to the structure totals.
                    if (enterprise.MEIntake.Requirements[month] > 0)
                    {
                        // For pad-only enterprises, the requirement of the share on wintering pads
                        // is summed; e.g. requirement 1000 with 60% on the pad adds 600.
                        if (_analysis.AnimalsOnStructure.EnterpriseUsesWinteringPadOnly(enterprise.Id))
                        {
                            feedingWinter = feedingWinter + enterprise.MEIntake.Requirements[month]*
                                            _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad(month,
                                                enterprise.Id)/100;
                        }

                        // including crops
                        foodFeedpad = foodFeedpad +
                                      GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.OnFeedPad, month) +
                                      enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;
                        foodMilkShed = foodMilkShed + GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.InShed, month) +
                                       enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;
                        totalSupplimentFedInWinter = totalSupplimentFedInWinter +
                                                     GetStructuresMetabolicEnergy(enterprise.SupplementConsumed.OnWinteringPad, month) +
                                                     enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy;
                    }
                }
                // Annual imported ME in all four places, compared with the annual requirement;
                // farm-grown and stored supplements are not counted.
                totalSuppliementFed = enterprise.SupplementConsumed.OnBlocks.Imported.MetabolizableEnergy +
                                      enterprise.SupplementConsumed.OnFeedPad.Imported.MetabolizableEnergy +
                                      enterprise.SupplementConsumed.OnWinteringPad.Imported.MetabolizableEnergy +
                                      enterprise.SupplementConsumed.InShed.Imported.MetabolizableEnergy;

                double totalAnimalIntake = enterprise.MEIntake.Requirements.Sum(p => p.Value);

                if (totalSuppliementFed > totalAnimalIntake * 1.05d) // margin to allow for small 'nibbling' amounts of feed
                {
                    // e.g. 1100 imported against 1000 required exceeds the 5% margin and reports
                    // 10%; with zero requirement the figure is fixed at 100.
                    int increase = totalAnimalIntake > 0 ? ((totalSuppliementFed / totalAnimalIntake - 1) * 100).Round() : 100;
                    errorMessage = "Imported total ME content of supplements is " + increase +
                                   "% greater than ME intake for " + enterprise +
                                   ".  Please either decrease supplements brought on, or increase stocking rate to get a valid nutrient budget.  Supplements distributed include: ";

                    // Each location with imported ME shows its rounded share of the imported
                    // total; empty locations add nothing.
                    Func<SupplementConsumedSource, string, string> func = (source, errorString) =>
                    {
                        double metabolicEnergy = source.Imported.MetabolizableEnergy;

                        if (metabolicEnergy > 0)
                        {
                            int dist = ((metabolicEnergy / totalSuppliementFed) * 100).Round();

                            return string.Format("{0} {1}", dist, errorString);
                        }

                        return string.Empty;
                    };

                    errorMessage = errorMessage + func(enterprise.SupplementConsumed.OnBlocks, "% on pasture, ");
                    errorMessage = errorMessage + func(enterprise.SupplementConsumed.InShed, "% in milking shed, ");
                    errorMessage = errorMessage + func(enterprise.SupplementConsumed.OnFeedPad, "% on feed pad, ");
                    errorMessage = errorMessage + func(enterprise.SupplementConsumed.OnWinteringPad, "% on wintering pad/animal shelter, ");

                    if (_analysis.AnimalsOnStructure.EnterpriseUsesWinteringPadOnly(enterprise.Id))
                    {
                        // Pad-supplied ME as a percentage of the pad-time requirement.
                        int myPercentage = (totalSupplimentFedInWinter / feedingWinter * 100).Round();

                        errorMessage = errorMessage + "'Note that " + myPercentage + "% of required supplements were supplied to wintering pads.";
                    }
                    throw new TalbeVioInvalidDataException(errorMessage);
                }
                else if (_analysis.AnimalsOnStructure.GetByStructure<InShedFeed>(enterprise.Id).IsNotEmpty()
                         && Utils.IsZero(foodMilkShed))
                {
                    // The checks form an else-if chain, so each enterprise reports only its first
                    // failure, and the first failing enterprise ends the loop.
                    errorMessage = "Feeding in the milking shed has been defined for " + enterprise.UnderlyingType.Species +
                                   "  but no supplements are being directed to it";
                    throw new TalbeVioInvalidDataException(errorMessage);
                }
                else if (_analysis.AnimalsOnStructure.GetByStructure<Feedpad>(enterprise.Id).IsNotEmpty()
                         && Utils.IsZero(foodFeedpad))
                {
                    errorMessage = "A " + enterprise.UnderlyingType.Species +
                                   " feed pad has been defined but no supplements are being fed on it";
                    throw new TalbeVioInvalidDataException(errorMessage);
                }
                else if (_analysis.AnimalsOnStructure.GetByStructure<WinteringPad>(enterprise.Id).IsNotEmpty() && _analysis.AnimalsOnStructure.EnterpriseUsesWinteringPadOnly(enterprise.Id)
                    )
                {
                    // Under the pad-only regime a pad link needs some pad feed in months with
                    // requirement.
                    if (totalSupplimentFedInWinter <= 0)
                    {
                        errorMessage = "A " + enterprise + " wintering pad has been defined but no supplements are being fed on it";
                        throw new TalbeVioInvalidDataException(errorMessage);
                    }

                    // Pad feed over the pad-time requirement less shed and feed pad feed; e.g. 600
                    // needed on the pad, 100 in the shed and 400 on the pad give 400/500 = 0.8,
                    // which passes, while 300 gives 0.6 and throws.
                    supplimentReqPerWinterPad = totalSupplimentFedInWinter / (feedingWinter - foodMilkShed - foodFeedpad);
                    if (supplimentReqPerWinterPad > 0 && supplimentReqPerWinterPad < 0.8)
                    {
                        errorMessage = "Insufficient feed supplied to " + enterprise +
                                       " on wintering pad/animal shelter when the  'Pad/shelter only'" +
                                       "  feeding regime is selected.  Only " + supplimentReqPerWinterPad * 100 +
                                       "% were supplied.  Supplements need to be diverted to the wintering pad/animal shelter.";
                        throw new TalbeVioInvalidDataException(errorMessage);
                    }
                    else if (supplimentReqPerWinterPad > 1.2d)
                    {
                        // Above 1.2, e.g. 650/500 = 1.3, the message reports about 30% extra.
                        errorMessage = "More supplement is being fed on the wintering pad/animal shelter to " +
                                       enterprise + " animals than required to meet their intake requirements.  About " +
                                       ((supplimentReqPerWinterPad - 1) * 100) +
                                       "% extra was fed.  This could indicate that utilisation is lower than the current setting.  Please check";
                        throw new TalbeVioInvalidDataException(errorMessage);
                    }
                }
            }

            // Every failure above throws, so this stays false only when errorMessage already held
            // text before the call.
            if (errorMessage == string.Empty)
                isCalculated = true;

            return isCalculated;
        }

        /// <summary>
        /// Determines whether [is enterprise on wintering pad whole month] [the specified enterprise id].
        /// </summary>
        /// <param name="enterpriseId">The enterprise id.</param>
        /// <param name="month">The month.</param>
        /// <returns>
        /// 	<c>true</c> if [is enterprise on wintering pad whole month] [the specified enterprise id]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEnterpriseOnWinteringPadWholeMonth(int enterpriseId, MonthEnum month)
        {
            bool aloneOnWinterPad = false;

            // Scans every wintering pad link and keeps those for this enterprise; the first with a
            // pad-only regime rule and exactly 100% for the month gives true, and links whose rule
            // is not a WinteringPadRuleType are passed over.
            foreach (EnterpriseOnStructure structures in _analysis.AnimalsOnStructure.GetByStructure<WinteringPad>())
            {
                if (structures.Enterprise.Id == enterpriseId)
                {
                    var rule = structures.Rule as WinteringPadRuleType;

                    if (rule != null 
                        && rule.FeedingRegime == WinPadFeedingRegimeEnum.SupplementedOnPadsOnly
                        && structures.PercentageOfEnterprise[month] == 100)
                    {
                        aloneOnWinterPad = true;
                        break;
                    }
                }
            }

            return aloneOnWinterPad;
        }

        /// <summary>
        /// Determines whether [is enterprise on wintering pad only] [the specified enterprise id].
        /// </summary>
        /// <param name="enterpriseId">The enterprise id.</param>
        /// <returns>
        /// 	<c>true</c> if [is enterprise on wintering pad only] [the specified enterprise id]; otherwise, <c>false</c>.
        /// </returns>
        private bool IsEnterpriseOnWinteringPadOnly(int enterpriseId)
        {
            var structures = _analysis.AnimalsOnStructure
                .GetByStructure<WinteringPad>(enterpriseId)
                .FirstOrDefault();

            if (structures != null)
            {
                var rule = structures.Rule as WinteringPadRuleType;

                return rule.FeedingRegime == WinPadFeedingRegimeEnum.SupplementedOnPadsOnly;
            }
            
            return false;
        }

        /// <summary>
        /// Calculates the supplement feeding timing of an enterprise.
        /// </summary>
        /// <param name="enterprise">The enterprise.</param>
        private void SupplementFeedingTiming(LivestockEnterprise enterprise)
        {
            double percentageOnFeedpad = 0;
            double percentageOnWinteringPad = 0;
            double totalFeedingStateTiming = 0;
            MonthDataDouble metabolicEnergy = new MonthDataDouble();
            MonthDataDouble availableFeed = new MonthDataDouble();
            
            // A zero annual requirement switches every weighting below from ME-based to plain
            // percentage-based.
            double totalAnimalIntake = enterprise.MEIntake.Requirements.Sum(p => p.Value);
            double percentageinMilkingShed;

            // Reversed order changes only the summing order; this pass just builds the total used
            // as the denominator.
            foreach (var month in MonthEnumEnumerator.GetValuesReversed())
            {
                // Crop ME for the month: cut-and-carry on all structures and blocks plus crops
                // grazed in situ.
                availableFeed[month] = enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].MetabolizableEnergy +
                    enterprise.SupplementConsumed.CropGrazedInSitu[month].MetabolizableEnergy;

                percentageinMilkingShed = _analysis.AnimalsOnStructure
                    .GetPercentageOfEnterprisesInMilkingShed(month, enterprise.Id);

                if (totalAnimalIntake == 0)
                {
                    // With no annual requirement the plain shed share is added as well.
                    totalFeedingStateTiming += percentageinMilkingShed;
                }

                // Shed weight is the shed share times the requirement not met by crops; e.g. shed
                // 100, requirement 800 and crops 500 weigh 30000. When crops cover the
                // requirement, the crops' ME is used instead.
                if (enterprise.MEIntake.Requirements[month] > availableFeed[month])
                {
                    totalFeedingStateTiming = totalFeedingStateTiming + (percentageinMilkingShed *
                                                                  (enterprise.MEIntake.Requirements[month] - availableFeed[month]));
                }
                else
                {
                    totalFeedingStateTiming = totalFeedingStateTiming + (percentageinMilkingShed * availableFeed[month]);
                }
            }

            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                // Each month's shed timing is its weight over the total; e.g. weights 30000 and
                // 10000 give 0.75 and 0.25. With a zero total the shed timings are left as they
                // were.
                if (totalFeedingStateTiming > 0)
                {
                    percentageinMilkingShed = _analysis.AnimalsOnStructure
                        .GetPercentageOfEnterprisesInMilkingShed(month, enterprise.Id);

                    if (totalAnimalIntake == 0)
                    {
                        enterprise.SupplementConsumed.InShed.FeedTiming[month] = percentageinMilkingShed / totalFeedingStateTiming;
                    }
                    else if (enterprise.MEIntake.Requirements[month] > availableFeed[month])
                    {
                        enterprise.SupplementConsumed.InShed.FeedTiming[month] = (percentageinMilkingShed *
                                                                      (enterprise.MEIntake.Requirements[month] - availableFeed[month])) /
                                                                     totalFeedingStateTiming;
                    }
                    else
                    {
                        enterprise.SupplementConsumed.InShed.FeedTiming[month] = (percentageinMilkingShed * availableFeed[month]) /
                                                                     totalFeedingStateTiming;
                    }
                }
            }


            foreach (var month in MonthEnumEnumerator.GetValues())
            {
                // ME already fed in the shed this month from imported and farm-grown shed
                // supplements.
                metabolicEnergy[month] = (enterprise.SupplementConsumed.InShed.Imported.MetabolizableEnergy +
                                                 enterprise.SupplementConsumed.InShed.FromBlocks.MetabolizableEnergy) *
                                                enterprise.SupplementConsumed.InShed.FeedTiming[month];

                var percOnFeedPad = _analysis.AnimalsOnStructure
                    .GetPercentageOfEnterprisesOnFeedPad(month, enterprise.Id);


                var percOnWinPad = _analysis.AnimalsOnStructure
                    .GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id);


                if (totalAnimalIntake == 0)
                {
                    percentageOnFeedpad = percentageOnFeedpad + percOnFeedPad;
                    percentageOnWinteringPad = percentageOnWinteringPad + percOnWinPad;
                }
                else if (enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] - availableFeed[month] > 0)
                {
                    // Feed pad and wintering pad weights use the requirement left after shed feed
                    // and crops; months with nothing left add no weight.
                    percentageOnFeedpad = percentageOnFeedpad +
                                    (percOnFeedPad * (enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] - availableFeed[month]));

                    percentageOnWinteringPad = percentageOnWinteringPad +
                                    (percOnWinPad * (enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] - availableFeed[month]));

                }
            }



            // Timings are written only when some weight exists; months with nothing left get zero,
            // and with zero total weight the earlier feed pad timings stay.
            if (percentageOnFeedpad > 0)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    if (totalAnimalIntake == 0)
                    {
                        enterprise.SupplementConsumed.OnFeedPad.FeedTiming[month] = _analysis.AnimalsOnStructure
                            .GetPercentageOfEnterprisesOnFeedPad(month, enterprise.Id) / percentageOnFeedpad;
                    }
                    else if ((enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] - availableFeed[month]) > 0)
                    {
                        enterprise.SupplementConsumed.OnFeedPad.FeedTiming[month] = (_analysis.AnimalsOnStructure
                            .GetPercentageOfEnterprisesOnFeedPad(month, enterprise.Id) *
                                                                  (enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] -
                                                                   availableFeed[month])) / percentageOnFeedpad;
                    }
                    else
                    {
                        enterprise.SupplementConsumed.OnFeedPad.FeedTiming[month] = 0;
                    }
                }
            }

            // Same rule for the wintering pad; e.g. 50% on the pad with 400 left and 100% with 200
            // left weigh 20000 each, giving 0.5 and 0.5.
            if (percentageOnWinteringPad > 0)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    if (totalAnimalIntake == 0)
                    {
                        enterprise.SupplementConsumed.OnWinteringPad.FeedTiming[month] = _analysis.AnimalsOnStructure
                            .GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id) / percentageOnWinteringPad;
                    }
                    else if ((enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] -
                              availableFeed[month]) > 0)
                    {
                        enterprise.SupplementConsumed.OnWinteringPad.FeedTiming[month] =
                            (_analysis.AnimalsOnStructure
                                .GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id) *
                             (enterprise.MEIntake.Requirements[month] - metabolicEnergy[month] -
                              availableFeed[month])) /
                            percentageOnWinteringPad;
                    }
                    else
                    {
                        enterprise.SupplementConsumed.OnWinteringPad.FeedTiming[month] = 0;
                    }
                }
            }
        }
    }
}
