/*
 * Builds one farm-wide nutrient budget report from the per-block budget reports plus farm-level
 * sources such as the effluent system, imported and stored supplements, composting and livestock
 * enterprises. Finalise runs the only sequence: it validates each block, sums block lines weighted
 * by block area, then replaces or adds farm-level amounts nutrient by nutrient, divides every
 * filled line by farm area, and finally checks that the farm report balances. The lazily created
 * accumulator properties are state shared with the rest of the program. CalculateFarmLevelBudget
 * reads them, and writes only IrrigationInternal. Each pipeline step mutates the same report
 * object in place, so the order of the calls in Finalise matters.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using TalbeVio.Schema;
using TalbeVio.Supplements;
using TalbeVio.Nutrients;
using TalbeVio.Generic.ErrorHandling.Exceptions;

namespace TalbeVio.Farm
{
    /// <summary>
    /// Holds farm-level nutrient accumulators and turns block reports into a farm report in
    /// Finalise. Every accumulator getter returns a non-null object. The first read creates it, and
    /// later reads return that same instance, so callers add to it in place.
    /// </summary>
    class FarmNutrientBudget
    {
        SupplementComponent _supplementRemoved;
        /// <summary>
        /// Has no setter, so contributions are added to the returned component.
        /// CalculateFarmLevelBudget adds its Nutrients to the removed-supplements line.
        /// </summary>
        public SupplementComponent SupplementRemoved
        {
            get { return _supplementRemoved ?? (_supplementRemoved = new SupplementComponent()); }
        }

        SupplementComponent _supplementImported;
        /// <summary>
        /// Its Nutrients replace, rather than add to, the block-summed imported-supplements line
        /// for each nutrient.
        /// </summary>
        public SupplementComponent SupplementImported
        {
            get { return _supplementImported ?? (_supplementImported = new SupplementComponent()); }
        }

        CompositeNutrient _storedNutrients;
        /// <summary>
        /// This is the only accumulator with a setter. Assigning null makes the next read create a
        /// fresh empty CompositeNutrient.
        /// </summary>
        public CompositeNutrient StoredNutrients
        {
            get { return _storedNutrients ?? (_storedNutrients = new CompositeNutrient()); }
            set { _storedNutrients = value; }
        }

        SupplementComponent _supplementStored;
        /// <summary>
        /// Its Nutrients are added to the standing plant-material pool change.
        /// </summary>
        public SupplementComponent SupplementStored
        {
            get { return _supplementStored ?? (_supplementStored = new SupplementComponent()); }
        }

        CompositeNutrient _storageLoss;
        /// <summary>
        /// The backing field is passed by ref, which lets InstanceOf assign it in place. The getter
        /// returns whatever InstanceOf returns. The value is added to organic immobilisation.
        /// </summary>
        public CompositeNutrient StorageLoss
        {
            get { return CompositeNutrient.InstanceOf(ref _storageLoss); }
        }

        CompositeNutrient _removedStorageLoss;
        /// <summary>
        /// Added to organic immobilisation together with StorageLoss and the composted amounts.
        /// </summary>
        public CompositeNutrient StorageSupplementRemovalLoss
        {
            get { return CompositeNutrient.InstanceOf(ref _removedStorageLoss); }
        }

        CompositeNutrient _silageStackLeach;
        /// <summary>
        /// Added to the leaching line for each nutrient after the block sums.
        /// </summary>
        public CompositeNutrient SilageStackLeachOut
        {
            get { return CompositeNutrient.InstanceOf(ref _silageStackLeach); }
        }

        /// <summary>
        /// The default Lazy&lt;T&gt; constructor builds the value with its parameterless
        /// constructor on first access of Value, using the thread-safe publication mode.
        /// </summary>
        readonly Lazy<Model.WetLandNutrientBudget> _wetlandBudget = new Lazy<Model.WetLandNutrientBudget>();

        public Model.WetLandNutrientBudget WetlandBudget
        {
            get { return _wetlandBudget.Value; }
        }


        /// <summary>
        /// Written by CalculateFarmLevelBudget when the dyke washout for a nutrient is below the
        /// washed-in irrigation amount. It then holds the washout amount that was moved out of the
        /// irrigation line.
        /// </summary>
        readonly Lazy<CompositeNutrient> _irrigationInternal = new Lazy<CompositeNutrient>();
        public CompositeNutrient IrrigationInternal
        {
            get { return _irrigationInternal.Value; }
        }

        CompositeNutrient _irrigationInWashed;
        /// <summary>
        /// Compared against the summed dyke washout to decide whether that washout is treated as
        /// internal irrigation.
        /// </summary>
        public CompositeNutrient IrrigationInWashed
        {
            get { return CompositeNutrient.InstanceOf(ref _irrigationInWashed); }
        }

        readonly Lazy<SupplementCompostedNutrients> _composted = new Lazy<SupplementCompostedNutrients>();
        /// <summary>
        /// Both composting accumulators feed two lines: their re-exported amounts go to
        /// EffluentExported, and their composted amounts go to organic immobilisation.
        /// </summary>
        public SupplementCompostedNutrients Composted
        {
            get { return _composted.Value; }
        }

        readonly Lazy<SupplementCompostedNutrients> _compostedFromBlocks = new Lazy<SupplementCompostedNutrients>();
        public SupplementCompostedNutrients CompostedFromBlocks
        {
            get { return _compostedFromBlocks.Value; }
        }

        /// <summary>
        /// Returns a new report on each call. Any validation failure throws before a report is
        /// returned, either from a block's own check or from the farm balance check at the end.
        /// </summary>
        public ScenarioNutrientBudgetReportType Finalise(FarmManagement farmManager)
        {
            // Runs first so that a block that does not balance stops the run before any
            // aggregation touches the report.
            ValidateBlockBalancingOfNutrients(farmManager);
            var nutrientBudget = new ScenarioNutrientBudgetReportType();
            // These three steps must stay in this order. Block lines are first weighted by block
            // area, and farm-level amounts are then added as absolute amounts. The single division
            // by farm area afterwards turns both into per-area values. Dividing before the
            // farm-level step would leave those additions undivided.
            SumBlockNutrientPoolsToArea(farmManager, nutrientBudget.Report);
            CalculateFarmLevelBudget(farmManager, nutrientBudget.Report);
            ProportionNutrientBudgetOverFarm(farmManager, nutrientBudget.Report);
            // The balance check runs on the final per-area values, after the category totals have
            // been accumulated by the division step.
            ValidateFarmBalancingOfNutrients(nutrientBudget.Report);
            return nutrientBudget;
        }

        /// <summary>
        /// Delegates to each block's budget. Whatever that check throws propagates out of Finalise
        /// unchanged.
        /// </summary>
        private void ValidateBlockBalancingOfNutrients(FarmManagement farmManager)
        {
            foreach (Block.BaseBlock block in farmManager.Blocks)
            {
                block.Budget.ValidateBalancingOfNutrients();
            }

        }

        /// <summary>
        /// Builds a balance over the finished report and checks every NutrientEnum value except H.
        /// The first nutrient that does not balance throws a TalbeVioValidationException whose
        /// message names that nutrient, so later nutrients are not checked.
        /// </summary>
        private void ValidateFarmBalancingOfNutrients(NutrientBudgetReportType report)
        {
            var bal = new Nutrients.NutrientBudgetBalance(report);
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (nutrient != NutrientEnum.H && !bal.IsBalanced(nutrient))
                {
                    throw new TalbeVioValidationException(String.Format("Internal calculation problem - please save file and send to support@nutrient-model.example. {0} not balancing on farm", nutrient));
                }
            }
        }

        /// <summary>
        /// Divides one nutrient item in place and, when a total line is given, adds the resulting
        /// per-area value into that line's entry for the same nutrient. Example: 500 over an area
        /// of 100 becomes 5, and the total gains 5. With an area of 0, double division gives
        /// infinity, or NaN for a zero value, and that result also reaches the total.
        /// </summary>
        private void DivideEquals(NutrientItemType item, double area, NutrientBudgetLineType addTo = null)
        {
            item.Value /= area;
            if (addTo != null)
            {
                addTo.ListOfNutrients.Get(item.Nutrient).Value += item.Value;
            }
        }

        /// <summary>
        /// Thin wrapper over the line's own PlusEquals. Callers pass the block area as the factor,
        /// so each block contributes in proportion to its size. For example, 10 per unit on 20
        /// units plus 5 per unit on 80 units sums to 600, which becomes 6 after the later division
        /// by a farm area of 100.
        /// </summary>
        private void PlusEquals(
            NutrientBudgetLineType source,
            NutrientBudgetLineType target,
            double multiplicationFactor)
        {
            target.PlusEquals(source, multiplicationFactor);
        }


        /// <summary>
        /// Adds every block's report lines into the matching farm lines, weighted by block area.
        /// Some of these sums are later zeroed or replaced by CalculateFarmLevelBudget.
        /// </summary>
        private void SumBlockNutrientPoolsToArea(FarmManagement farmManager, NutrientBudgetReportType report)
        {
            foreach (var block in farmManager.Blocks)
            {
                // SingleOrDefault throws InvalidOperationException if a block holds more than one
                // BlockNutrientBudgetReportType, and returns null if it holds none.
                var reportBlock = block.Block.ListOfReports.SingleOrDefault(p => p is BlockNutrientBudgetReportType) as BlockNutrientBudgetReportType;
                // Blocks without a nutrient budget report add nothing to any line, but their area
                // still counts in the farm area used for the later division.
                if (reportBlock != null)
                {
                    var blockReport = reportBlock.Report;
                    var area = block.Area;

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.Nutrients,
                               report.NutrientsAdded.Fertiliser.Nutrients, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.Lime,
                               report.NutrientsAdded.Fertiliser.Lime, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.Effluent,
                               report.NutrientsAdded.Fertiliser.Effluent, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.Other,
                               report.NutrientsAdded.Fertiliser.Other, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.DCD,
                               report.NutrientsAdded.Fertiliser.DCD, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.Spray,
                               report.NutrientsAdded.Fertiliser.Spray, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.LiquidImported,
                               report.NutrientsAdded.Fertiliser.LiquidImported, area);

                    PlusEquals(blockReport.NutrientsAdded.Fertiliser.SolidImported,
                               report.NutrientsAdded.Fertiliser.SolidImported, area);

                    PlusEquals(blockReport.NutrientsAdded.Irrigation,
                               report.NutrientsAdded.Irrigation, area);

                    PlusEquals(blockReport.NutrientsAdded.Atmospheric.Biological,
                               report.NutrientsAdded.Atmospheric.Biological, area);

                    PlusEquals(blockReport.NutrientsAdded.Atmospheric.Rain,
                               report.NutrientsAdded.Atmospheric.Rain, area);

                    PlusEquals(blockReport.NutrientsAdded.Supplements.Drench,
                               report.NutrientsAdded.Supplements.Drench, area);

                    PlusEquals(blockReport.NutrientsAdded.Supplements.Imported,
                               report.NutrientsAdded.Supplements.Imported, area);

                    PlusEquals(blockReport.NutrientsAdded.Supplements.Paddocks,
                               report.NutrientsAdded.Supplements.Paddocks, area);

                    PlusEquals(blockReport.NutrientsAdded.Supplements.Storage,
                               report.NutrientsAdded.Supplements.Storage, area);

                    PlusEquals(blockReport.NutrientsAdded.Supplements.House,
                               report.NutrientsAdded.Supplements.House, area);

                    PlusEquals(blockReport.NutrientsRemoved.SupplementsAndResidues.Prunings,
                               report.NutrientsRemoved.SupplementsAndResidues.Prunings, area);

                    PlusEquals(blockReport.NutrientsRemoved.Product,
                               report.NutrientsRemoved.Product, area);

                    // The block budget's septic export is added through the helper without the
                    // area factor, unlike the surrounding lines. Later it is still divided by farm
                    // area.
                    NutrientBudgetReportHelper.PlusEquals(
                        report.NutrientsRemoved.EffluentExported,
                        block.Budget.SepticExport);

                    PlusEquals(blockReport.NutrientsAdded.Effluent.Septic,
                               report.NutrientsAdded.Effluent.Septic, area);


                    PlusEquals(blockReport.NutrientsRemoved.SupplementsAndResidues.Residuals,
                               report.NutrientsRemoved.SupplementsAndResidues.Residuals, area);

                    PlusEquals(blockReport.NutrientsRemoved.SupplementsAndResidues.CropDefoliationProducts,
                               report.NutrientsRemoved.SupplementsAndResidues.CropDefoliationProducts, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.Drainage,
                               report.NutrientsRemoved.Water.Drainage, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.DykeOutWash,
                               report.NutrientsRemoved.Water.DykeOutWash, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.Leaching,
                               report.NutrientsRemoved.Water.Leaching, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.EffluentToPond,
                               report.NutrientsRemoved.Water.EffluentToPond, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.RunOff,
                               report.NutrientsRemoved.Water.RunOff, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.SepticTank,
                               report.NutrientsRemoved.Water.SepticTank, area);

                    PlusEquals(blockReport.NutrientsRemoved.Water.Urine,
                               report.NutrientsRemoved.Water.Urine, area);

                    PlusEquals(blockReport.NutrientsRemoved.Atmospheric.Denitrification,
                               report.NutrientsRemoved.Atmospheric.Denitrification, area);

                    PlusEquals(blockReport.NutrientsRemoved.Atmospheric.DenitrificationUrine,
                               report.NutrientsRemoved.Atmospheric.DenitrificationUrine, area);

                    PlusEquals(blockReport.NutrientsRemoved.Atmospheric.VolatisationOther,
                               report.NutrientsRemoved.Atmospheric.VolatisationOther, area);

                    PlusEquals(blockReport.NutrientsRemoved.Atmospheric.VolatisationUrine,
                               report.NutrientsRemoved.Atmospheric.VolatisationUrine, area);

                    PlusEquals(blockReport.NutrientsRemoved.Atmospheric.FertiliserVolatisation,
                               report.NutrientsRemoved.Atmospheric.FertiliserVolatisation, area);


                    
                    // Pool changes are weighted by block area in the same way as the additions and
                    // removals.
                    PlusEquals(blockReport.ChangeInPools.InOrganic.SlowRelease,
                               report.ChangeInPools.InOrganic.SlowRelease, area);

                    PlusEquals(blockReport.ChangeInPools.InOrganic.Adsorption,
                               report.ChangeInPools.InOrganic.Adsorption, area);

                    PlusEquals(blockReport.ChangeInPools.InOrganic.LimeDissolution,
                               report.ChangeInPools.InOrganic.LimeDissolution, area);

                    PlusEquals(blockReport.ChangeInPools.Organic.Immobilisation,
                               report.ChangeInPools.Organic.Immobilisation, area);

                    PlusEquals(blockReport.ChangeInPools.Organic.Mineralisation,
                               report.ChangeInPools.Organic.Mineralisation, area);

                    PlusEquals(blockReport.ChangeInPools.PlantMaterial.Standing,
                               report.ChangeInPools.PlantMaterial.Standing, area);

                    PlusEquals(blockReport.ChangeInPools.PlantMaterial.RootStoverResiduals,
                               report.ChangeInPools.PlantMaterial.RootStoverResiduals, area);

                    PlusEquals(blockReport.ChangeInPools.CropFrameWork,
                               report.ChangeInPools.CropFrameWork, area);

                    PlusEquals(blockReport.ChangeInPools.InOrganicSoilPool,
                               report.ChangeInPools.InOrganicSoilPool, area);
                }
            }
        }

        /// <summary>
        /// For each nutrient, this method first clears the lines that farm-level sources own. It
        /// then either assigns values, replacing the block sums, or adds to them. Every value here
        /// is an absolute farm amount, and ProportionNutrientBudgetOverFarm later converts it to a
        /// per-area value.
        /// </summary>
        private void CalculateFarmLevelBudget(FarmManagement farmManager, NutrientBudgetReportType report)
        {
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                // Zeroing discards the block-summed values on these lines. Paddocks, the effluent
                // Liquid and Solids lines, and the four transfer lines are not written again in
                // this class, so they end at zero. Drench and removed supplements are then rebuilt
                // from zero with +=.
                report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Supplements.Paddocks.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Effluent.Liquid.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Effluent.Solids.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Fertiliser.LiquidImported.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Fertiliser.SolidImported.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsRemoved.Transfer.ToPaddock.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsRemoved.Transfer.FromPaddock.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsRemoved.Transfer.ToWinteringPad.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsRemoved.Transfer.FromWinteringPad.ListOfNutrients.Get(nutrient).Value = 0.0;
                report.NutrientsAdded.Supplements.Drench.ListOfNutrients.Get(nutrient).Value = 0.0;

                // Assigned rather than added, so the pond-to-stream amount replaces anything the
                // blocks summed into this line.
                report.NutrientsRemoved.Water.EffluentToPond.ListOfNutrients.Get(nutrient).Value =
                    farmManager.EffluentSystem.PondToStream[nutrient].Value;

                var pond = farmManager.EffluentSystem.Distribution.PondSludge[nutrient].Value;

                // The sludge is reduced only when both the pond frequency and the sludge area are
                // positive. Example: sludge 200 with frequency 0.25 becomes 200 − 50 = 150, and a
                // frequency of 1 leaves 0.
                if (farmManager.EffluentSystem.PondFrequency > 0 &&
                   farmManager.EffluentSystem.AreaOfPondSludge > 0)
                {
                    pond -= pond*farmManager.EffluentSystem.PondFrequency;
                }

                report.ChangeInPools.Organic.PondAccumulation.ListOfNutrients.Get(nutrient).Value = pond;

                // Imported liquids combine the effluent system's amount with the piggery effluent
                // liquids, replacing the value cleared above.
                report.NutrientsAdded.Fertiliser.LiquidImported.ListOfNutrients.Get(nutrient).Value =
                    farmManager.EffluentSystem.ImportedLiquids[nutrient].Value +
                    farmManager.PiggeryEffluent.LiquidsImported[nutrient].Value;

                // Imported solids sum three sources: effluent system imports, piggery solids
                // imports, and piggery solids separation.
                report.NutrientsAdded.Fertiliser.SolidImported.ListOfNutrients.Get(nutrient).Value =
                    farmManager.EffluentSystem.ImportedSolids[nutrient].Value +
                    farmManager.PiggeryEffluent.SolidsImported[nutrient].Value +
                    farmManager.PiggeryEffluent.SolidsSeperation[nutrient].Value;

                report.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(nutrient).Value =
                    SupplementImported.Nutrients[nutrient].Value;

                // Read through farmManager.Budget rather than through this instance's
                // StoredNutrients property.
                report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Get(nutrient).Value =
                    farmManager.Budget.StoredNutrients[nutrient].Value;

 
                // The lambda captures a local copy of the loop variable, and reads each effluent
                // and composting source for that nutrient.
                var exportedNutrient = nutrient;
                // Adds exported effluent solids and liquids and both composting re-exports on top
                // of the septic export summed from the blocks.
                report.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(nutrient).Use(p =>
                {
                    p.Value += farmManager.EffluentSystem.ExportedSolids[exportedNutrient].Value;
                    p.Value += farmManager.EffluentSystem.ExportedLiquids[exportedNutrient].Value;
                    p.Value += Composted.SupplementNutrientReexported[exportedNutrient].Value;
                    p.Value += CompostedFromBlocks.SupplementNutrientReexported[exportedNutrient].Value; 
                });

                // Storage losses and composted supplement amounts are treated as organic
                // immobilisation and added to the block-summed value.
                report.ChangeInPools.Organic.Immobilisation.ListOfNutrients.Get(nutrient).Value += 
                    StorageLoss[nutrient].Value
                    + StorageSupplementRemovalLoss[nutrient].Value
                    + Composted.SupplementComposted[nutrient].Value
                    + CompostedFromBlocks.SupplementComposted[nutrient].Value;

                // using the required dyke webis adjust dyke out washed out based on what is in
                var washInToAdd = report.NutrientsRemoved.Water.DykeOutWash.ListOfNutrients.Get(nutrient).Value;
                // The summed dyke washout is compared with the washed-in irrigation amount. Only
                // when the washout is smaller is it recorded as internal irrigation, subtracted
                // from irrigation added and cleared from the washout line. Example: a washout of 3
                // against a washed-in amount of 5 sets internal to 3, irrigation drops by 3 and
                // the washout becomes 0. A washout of 6 leaves all three values unchanged.
                if (washInToAdd < IrrigationInWashed[nutrient].Value)
                {
                    IrrigationInternal[nutrient].Value = washInToAdd;
                    report.NutrientsAdded.Irrigation.ListOfNutrients.Get(nutrient).Value -= washInToAdd;
                    report.NutrientsRemoved.Water.DykeOutWash.ListOfNutrients.Get(nutrient).Value = 0d;
                }

                report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(nutrient).Value +=
                    SilageStackLeachOut[nutrient].Value;

                report.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(nutrient).Value +=
                    SupplementStored.Nutrients[nutrient].Value;

                report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(nutrient).Value +=
                    SupplementRemoved.Nutrients[nutrient].Value;

                // The foreach casts each enterprise to LivestockEnterprise, so any other element
                // type would throw InvalidCastException here. Product and drench are accumulated
                // across all enterprises.
                foreach (Enterprise.LivestockEnterprise livestockEnterprise in farmManager.Enterprises)
                {
                    report.NutrientsRemoved.Product.ListOfNutrients.Get(nutrient).Value +=
                        livestockEnterprise.ProductNutrientsRemovedNonDistributed[nutrient].Value;

                    report.NutrientsAdded.Supplements.Drench.ListOfNutrients.Get(nutrient).Value +=
                        livestockEnterprise.AnalysisDrench[nutrient].Value;

                    // Walks every loss source and adds its leaching, immobilisation and
                    // inorganic-pool losses for this nutrient.
                    foreach (Enterprise.SourceLossEnum sourceLoss in Enum.GetValues(typeof(Enterprise.SourceLossEnum)))
                    {
                        var nutrientLossSource = livestockEnterprise.NutrientLossesBySource.GetSource(sourceLoss);

                        report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(nutrient).Value += nutrientLossSource.GetProcess(Enterprise.ProcessLossEnum.Leaching).GetLoss(nutrient);

                        report.ChangeInPools.Organic.Immobilisation.ListOfNutrients.Get(nutrient).Value += nutrientLossSource.GetProcess(Enterprise.ProcessLossEnum.Immobilisation).GetLoss(nutrient);

                        report.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(nutrient).Value += nutrientLossSource.GetProcess(Enterprise.ProcessLossEnum.Inorganic).GetLoss(nutrient);
                    }
                    // Effluent atmospheric losses apply only to nitrogen. The denitrification part
                    // goes to Denitrification and the volatilisation part goes to
                    // VolatisationOther.
                    if (nutrient == NutrientEnum.N)
                    {
                        var amount = livestockEnterprise.GetEffluentNitrogenAtmosphericLosses();
                        var denit = amount.Sum(Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atdenit);
                        report.NutrientsRemoved.Atmospheric.Denitrification.ListOfNutrients.Get(nutrient).Value +=
                            denit;
                        report.NutrientsRemoved.Atmospheric.VolatisationOther.ListOfNutrients.Get(nutrient).Value +=
                            amount.Sum(Farm.Effluent.NitrogenLossAtmosphericTypesEnum.Atvolat);
                    }
                }
            }
        }

        /// <summary>
        /// Divides each line filled by the previous steps by the farm area in place. Most lines
        /// also add their per-area values into their category Total. Irrigation, Product,
        /// EffluentExported, Septic, InOrganicSoilPool and CropFrameWork are divided but feed no
        /// total. The lines left at zero by CalculateFarmLevelBudget are not visited.
        /// </summary>
        private void ProportionNutrientBudgetOverFarm(FarmManagement farmManager, NutrientBudgetReportType report)
        {
            // Farm area is used for every line, while blocks were weighted by their own areas. The
            // result is therefore an area-weighted average only when the farm area equals the sum
            // of the block areas.
            var area = farmManager.Area;

            // Each fertiliser sub-line, lime included, adds into the one fertiliser Total.
            report.NutrientsAdded.Fertiliser.Nutrients.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.Lime.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.Other.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.DCD.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.LiquidImported.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.SolidImported.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Fertiliser.Effluent.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Fertiliser.Total));

            report.NutrientsAdded.Atmospheric.Rain.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Atmospheric.Total));

            report.NutrientsAdded.Atmospheric.Biological.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Atmospheric.Total));

            // Irrigation is converted to a per-area value but is not added to any category total.
            report.NutrientsAdded.Irrigation.ListOfNutrients.Navigate(p => DivideEquals(p, area));

            report.NutrientsAdded.Supplements.Imported.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Supplements.Total));

            report.NutrientsAdded.Supplements.Drench.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Supplements.Total));

            report.NutrientsAdded.Supplements.House.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Supplements.Total));

            // Storage holds the stored nutrients assigned in CalculateFarmLevelBudget, and it
            // counts toward the supplements Total alongside imported, drench and house.
            report.NutrientsAdded.Supplements.Storage.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsAdded.Supplements.Total));

            // Product is divided with no total line, like the other single-line categories.
            report.NutrientsRemoved.Product.ListOfNutrients.Navigate(p => DivideEquals(p, area));

            report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.DykeOutWash.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.Urine.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.Drainage.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.EffluentToPond.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.RunOff.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Water.SepticTank.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Water.Total));

            report.NutrientsRemoved.Atmospheric.FertiliserVolatisation.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Atmospheric.Total));

            report.NutrientsRemoved.Atmospheric.VolatisationOther.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Atmospheric.Total));

            report.NutrientsRemoved.Atmospheric.VolatisationUrine.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Atmospheric.Total));

            report.NutrientsRemoved.Atmospheric.Denitrification.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Atmospheric.Total));

            report.NutrientsRemoved.Atmospheric.DenitrificationUrine.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.Atmospheric.Total));

            // Exported effluent and septic additions are divided without feeding a total.
            report.NutrientsRemoved.EffluentExported.ListOfNutrients.Navigate(p => DivideEquals(p, area));

            report.NutrientsAdded.Effluent.Septic.ListOfNutrients.Navigate(p => DivideEquals(p, area));

            report.NutrientsRemoved.SupplementsAndResidues.Residuals.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.SupplementsAndResidues.Total));

            report.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.SupplementsAndResidues.Total));

            report.NutrientsRemoved.SupplementsAndResidues.CropDefoliationProducts.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.SupplementsAndResidues.Total));

            report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.NutrientsRemoved.SupplementsAndResidues.Total));

            report.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.PlantMaterial.Total));

            report.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.PlantMaterial.Total));

            report.ChangeInPools.Organic.Immobilisation.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.Organic.Total));

            report.ChangeInPools.Organic.Mineralisation.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.Organic.Total));

            // Pond accumulation is set only in CalculateFarmLevelBudget, yet it counts toward the
            // organic Total along with immobilisation and mineralisation.
            report.ChangeInPools.Organic.PondAccumulation.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.Organic.Total));

            report.ChangeInPools.InOrganic.Adsorption.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.InOrganic.Total));

            report.ChangeInPools.InOrganic.LimeDissolution.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.InOrganic.Total));

            report.ChangeInPools.InOrganic.SlowRelease.ListOfNutrients.Navigate(p => DivideEquals(p, area, report.ChangeInPools.InOrganic.Total));

            // The inorganic soil pool and crop framework changes are divided in place and stand
            // alone, with no total.
            report.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Navigate(p => DivideEquals(p, area));

            report.ChangeInPools.CropFrameWork.ListOfNutrients.Navigate(p => DivideEquals(p, area));
        }
    }
}
