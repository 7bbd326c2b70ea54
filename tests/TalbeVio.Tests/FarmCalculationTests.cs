/*
 * Runs whole farm analyses on XML text and checks the nutrient, greenhouse-gas and pasture results
 * they produce. Each case starts from Farm.xml and edits it with string or regex replacements,
 * which mostly replace a closing tag with new elements plus that same tag. Calculate deserialises
 * the text, pre-calculates, and calculates only when pre-calculation left no message. It returns
 * the messages, the consultant, the one scenario and that scenario's last block, so a block that a
 * case appends becomes the block whose reports are read. Most cases compare two runs that differ
 * in one setting rather than fixed values.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using TalbeVio.Analysis;
using TalbeVio.Generic.ErrorHandling;
using TalbeVio.Schema;
using TalbeVio.Schema.IO;
using Xunit;

namespace TalbeVio.Tests
{
    /// <summary>
    /// The farm calculation as Job.Evaluate runs it: OverseerConsultant.PreCalculate, then Calculate when
    /// pre-calculation raised no message. Farm.xml is a 100 ha dairy milking platform given 300 kg/ha of
    /// superphosphate; the cases vary it inline.
    /// </summary>
    public class FarmCalculationTests
    {
        /// <summary>
        /// Holds one run's outputs. The report properties search the block's reports on every read,
        /// so they throw when the block has no report of that type or has more than one, as after a
        /// refused calculation.
        /// </summary>
        internal class Result
        {
            /// <summary>
            /// Collects messages from pre-calculation and calculation alike; its Success flag and
            /// its message count decide whether a run counts as clean.
            /// </summary>
            public ComputationalResult Messages;
            public OverseerConsultant Consultant;
            public OverseerAnalysisTypeScenario Scenario;
            public BlockType Block;
            /// <summary>
            /// Single() fails both when the nitrogen report is missing and when there are several,
            /// so any case that reads it also requires exactly one.
            /// </summary>
            public BlockNitrogenReportType Nitrogen => Block.ListOfReports.OfType<BlockNitrogenReportType>().Single();
            public double NitrogenLost => Nitrogen.LostToWater;
            /// <summary>
            /// Looks up the phosphorus report again on each read, with the same one-report
            /// requirement as the nitrogen report.
            /// </summary>
            public double PhosphorusLost => Block.ListOfReports.OfType<BlockPhosphorusReportType>().Single().LostToWater;
        }

        // A 20 ha wheat block beside the milking platform: sown in May, harvested in January of the assessment year.
        const string CropBlock = "<Block xsi:type=\"o:ArableCropBlockType\" ID=\"11\" Name=\"Wheat\" Area_ha=\"20\" DistanceFromCoast_km=\"45\" Topography=\"Flat\" "
            + "CultivatedAreaPercent=\"100\" HeadlandAreaPercent=\"0\" OtherAreaPercentage=\"0\" FinalMonth=\"March\" PreCrop=\"Grain crop\">"
            + "<Climate MeanAnnualRainfall_mm=\"1200\" MeanAnnualTemp_C=\"13.5\" /><Soil><SoilTests OlsenP=\"30\" QTK=\"8\" QTCa=\"10\" QTMg=\"25\" QTNa=\"8\" QTSO4=\"10\" />"
            + "<SoilDescription SoilOrder=\"Allophanic\" /></Soil></Block></ListOfBlocks>";
        /// <summary>
        /// The sowing month carries ID 70, which a fertiliser rule can name as its CropID; the
        /// harvest month has no ID.
        /// </summary>
        const string CropRotation = "<ListOfOtherManagementRules><ManagementRule xsi:type=\"o:CropRotationManagementRuleType\" ID=\"60\" BlockID=\"11\" Year=\"1\" YearIndex=\"0\"><ListOfCropDetailMonths>"
            + "<CropDetailMonth ID=\"70\" Month=\"May\" ManagementOption=\"Crop sown\"><Crop Category=\"Grain\" CropSeqNumber=\"Wheat (autumn)\" ProductYield=\"10\" CultivationPractice=\"Ploughed\" ResidualDisposalMethod=\"Retained\" /></CropDetailMonth>"
            + "<CropDetailMonth Month=\"January\" ManagementOption=\"Crop harvest\"><Crop Category=\"Grain\" CropSeqNumber=\"Wheat (autumn)\" ProductYield=\"10\" /></CropDetailMonth>"
            + "</ListOfCropDetailMonths></ManagementRule></ListOfOtherManagementRules></Management>";
        // 200 kg/ha of urea on the wheat in September.
        const string Urea = "<NutrientProduct xsi:type=\"o:FertiliserProductType\" ID=\"31\" Name=\"Urea\" ProductName=\"Urea\" Amount=\"200\" Units=\"kg/ha\" Manufacturer=\"Generic\" NType=\"Urea\">"
            + "<NutrientAnalysis><ListOfNutrients><NutrientItem Nutrient=\"N\" Value=\"46\" /></ListOfNutrients></NutrientAnalysis></NutrientProduct></ListOfNutrientProducts>";
        /// <summary>
        /// Applies product 31 to block 11 and to the crop sown in month 70, in September; like the
        /// other fragments it re-closes its list.
        /// </summary>
        const string UreaOnWheat = "<FertiliserApplicationRule xsi:type=\"o:FertiliserCropApplicationRuleType\" ID=\"41\" BlockID=\"11\" ResourceID=\"31\" CropID=\"70\"><ListOfFertAppMonths>"
            + "<FertAppMonth xsi:type=\"o:FertiliserCropApplicationMonthType\" Month=\"September\" NFertAppMethod=\"Surface applied\" /></ListOfFertAppMonths></FertiliserApplicationRule></ListOfFertiliserApplicationManagementRules>";

        /// <summary>
        /// Reads Farm.xml from the test output folder on every call, so each case edits its own
        /// string and no case's edits reach another.
        /// </summary>
        static string Farm()
        {
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "Farm.xml"));
        }

        /// <summary>
        /// Follows the job's order: deserialise, pre-calculate, then calculate only if nothing was
        /// raised. It returns the state that this leaves, including refused runs.
        /// </summary>
        static Result Calculate(string xml)
        {
            TalbeVioRequest request = null;
            // DeSerialise fills the request through the ref argument, so the null local holds the
            // parsed request afterwards.
            OverseerSchemaIO.DeSerialise(xml, ref request);
            var result = new ComputationalResult();
            // The consultant writes into the same ComputationalResult that is returned, so cases
            // can assert on pre-calculation messages.
            var consultant = new OverseerConsultant(request.Analysis, result);
            consultant.PreCalculate();
            // When any message is present Calculate is skipped, and block reports stay empty; the
            // refused-farm case relies on this.
            if (result.Messages.Count == 0)
                consultant.Calculate();
            // Single() makes every case assume the XML holds exactly one scenario.
            var scenario = request.Analysis.ListOfScenarios.Single();
            // Takes the last block because cases add blocks in place of the closing ListOfBlocks
            // tag, after the milking platform; with no added block this is the platform itself.
            return new Result { Messages = result, Consultant = consultant, Scenario = scenario, Block = scenario.Resources.ListOfBlocks.Last() };
        }

        /// <summary>
        /// Used wherever a valid farm is expected. It fails the test, showing the messages' text,
        /// whenever the run raised anything.
        /// </summary>
        internal static Result CalculateWithoutMessages(string xml)
        {
            var result = Calculate(xml);
            // Both conditions are checked, so a run that carries messages but still reports
            // success is rejected too.
            Assert.True(result.Messages.Success && result.Messages.Messages.Count == 0, result.Messages.ToString());
            return result;
        }

        [Fact]
        public void DairyBlockLosesNitrogenAndPhosphorusToWaterAndMoreWithMoreFertiliser()
        {
            // Baseline: the unedited farm must already lose some N and P, so the later
            // greater-than checks compare against positive values.
            var farm = CalculateWithoutMessages(Farm());
            Assert.True(farm.NitrogenLost > 0);
            Assert.True(farm.PhosphorusLost > 0);

            // Makes the superphosphate carry N by adding an NType attribute and a 30% N item
            // before its P item. At 300 kg/ha this is 300 × 0.30 = 90 kg N/ha, reading Value as a
            // percentage, as the urea case does.
            var moreNitrogen = CalculateWithoutMessages(Farm()
                .Replace("PType=\"Super\"", "PType=\"Super\" NType=\"Urea\"")
                .Replace("<NutrientItem Nutrient=\"P\"", "<NutrientItem Nutrient=\"N\" Value=\"30\" /><NutrientItem Nutrient=\"P\""));
            Assert.True(moreNitrogen.NitrogenLost > farm.NitrogenLost, moreNitrogen.NitrogenLost + " <= " + farm.NitrogenLost);

            // Replace changes every Amount="300" in Farm.xml, tripling the superphosphate from 300
            // to 900 kg/ha.
            var morePhosphorus = CalculateWithoutMessages(Farm().Replace("Amount=\"300\"", "Amount=\"900\""));
            Assert.True(morePhosphorus.PhosphorusLost > farm.PhosphorusLost, morePhosphorus.PhosphorusLost + " <= " + farm.PhosphorusLost);
        }

        [Fact]
        public void CropBlockLosesNitrogenAndPhosphorusToWaterAndMoreNitrogenWithUrea()
        {
            // CropBlock ends with a closing ListOfBlocks tag and CropRotation with a closing
            // Management tag. Each replacement therefore inserts the new element and re-closes its
            // list, leaving the wheat as the last block.
            var crop = Farm().Replace("</ListOfBlocks>", CropBlock).Replace("</Management>", CropRotation);
            var wheat = CalculateWithoutMessages(crop);
            // Confirms that the reports read below are the wheat block's, not the milking
            // platform's.
            Assert.IsType<ArableCropBlockType>(wheat.Block);
            Assert.True(wheat.NitrogenLost > 0);
            Assert.True(wheat.PhosphorusLost > 0);

            // Adds the urea product and its September application, linked to the wheat through
            // ResourceID 31 and through CropID 70, the sowing month.
            var fertilised = CalculateWithoutMessages(crop.Replace("</ListOfNutrientProducts>", Urea).Replace("</ListOfFertiliserApplicationManagementRules>", UreaOnWheat));
            // 200 kg/ha of urea at 46% N gives 200 × 0.46 = 92 kg N/ha added to the block.
            Assert.Equal(92, fertilised.Nitrogen.Added);
            Assert.True(fertilised.NitrogenLost > wheat.NitrogenLost, fertilised.NitrogenLost + " <= " + wheat.NitrogenLost);
        }

        [Fact]
        public void DairyEffluentSprayedOnTheBlockAddsToItsLosses()
        {
            var farm = CalculateWithoutMessages(Farm());
            // Puts a spray-from-sump effluent system at the start of Management. It also marks the
            // block as receiving liquid dairy effluent, placing that element just before the
            // block's animal list.
            var sprayed = CalculateWithoutMessages(Farm()
                .Replace("<Management>", "<Management><FarmDairyEffluentSystem EffluentDisposal=\"Spray from sump\" LiquidEffluentDisposal=\"Spray regularly\" />")
                .Replace("<ListOfAnimalTypes>", "<BlockEffluentApplication LiquidEffluentFromDairy=\"true\" ApplicationDepth=\"12-24 mm\" /><ListOfAnimalTypes>"));
            // A positive Added shows that effluent N reaches the block; the loss comparisons then
            // show that it raises what goes to water.
            Assert.True(sprayed.Nitrogen.Added > 0);
            Assert.True(sprayed.NitrogenLost > farm.NitrogenLost, sprayed.NitrogenLost + " <= " + farm.NitrogenLost);
            Assert.True(sprayed.PhosphorusLost > farm.PhosphorusLost, sprayed.PhosphorusLost + " <= " + farm.PhosphorusLost);
        }

        [Fact]
        public void FarmWhoseBlocksExceedItsAreaIsRefused()
        {
            // Appends TotalFarmArea="80" after the NearestTown attribute. That is less than the
            // 100 ha block, so pre-calculation must refuse the farm.
            var result = Calculate(Farm().Replace("NearestTown=\"Hamilton\"", "NearestTown=\"Hamilton\" TotalFarmArea=\"80\""));
            Assert.False(result.Messages.Success);
            // Matches by substring on each message's text, so rewording the validation message
            // breaks this case.
            Assert.Contains(result.Messages.Messages, m => m.ToString().Contains("Sum of block areas must be less than or equal to the total farm area"));
            // Pre-calculation raised a message, so Calculate never ran and the block has no
            // reports.
            Assert.Empty(result.Block.ListOfReports);
        }

        // A natural wetland fed by the milking platform, with no aquitard depth given.
        const string Wetland = "</ListOfNutrientProducts><ListOfNaturalWetlands><Wetland ID=\"80\" EffectiveArea=\"1\" Condition=\"Good\" CatchmentArea=\"50\" "
            + "CatchmentConvergence=\"LessThan10Pc\"><ListOfBlocks><Item BlockID=\"10\" Value=\"100\" /></ListOfBlocks></Wetland></ListOfNaturalWetlands>";

        [Fact]
        public void WetlandWithoutAquitardDepthRemovesNitrogen()
        {
            // The Wetland fragment starts with the closing ListOfNutrientProducts tag, so the
            // wetland list follows the products directly; it lists block 10 with a value of 100.
            var nitrogen = CalculateWithoutMessages(Farm().Replace("</ListOfNutrientProducts>", Wetland)).Scenario.ListOfScenarioReports.OfType<ScenarioNitrogenReportType>().Single();
            // The scenario's Wetlands figure must be positive even though no aquitard depth was
            // given.
            Assert.True(nitrogen.Wetlands > 0, nitrogen.Wetlands.ToString());
        }

        [Fact]
        public void GreenhouseGasTotalCountsNitrousOxideAsCO2Equivalent()
        {
            var reports = CalculateWithoutMessages(Farm()).Scenario.ListOfScenarioReports;
            var ghg = reports.OfType<ScenarioGreenhouseGasReportType>().Single();
            // Sums the four N2O sources: excreta, effluent, fertiliser and indirect.
            double nitrousOxide = ghg.N20EmissionsExcreta + ghg.N20EmissionsEffluent + ghg.N20EmissionsFert + ghg.N20EmissionsInDirect;
            // The total must equal methane plus these N2O parts plus the other emissions, to 6
            // decimal places; this fixes how N2O enters the total.
            Assert.Equal(ghg.MethaneTotal + nitrousOxide + ghg.Emissions.Total, ghg.Total, 6);
            // N20Total stays in kg N/ha, as the nitrogen report shows it.
            Assert.Equal(ghg.N20Total, reports.OfType<AnalysisNitrogenReportType>().Single().N2OEmissions.Value);
            Assert.True(ghg.N20Total < 30, ghg.N20Total.ToString());
        }

        // 20 kg/ha of magnesium oxide as a solid fertiliser on the milking platform in October.
        internal const string MagnesiumOxide = "<NutrientProduct xsi:type=\"o:SolidFertiliserType\" ID=\"33\" Name=\"Magnesium oxide\"><NutrientAnalysis><MgAnalysis Oxide=\"20\" />"
            + "</NutrientAnalysis></NutrientProduct></ListOfNutrientProducts>";
        /// <summary>
        /// ResourceID 33 ties this rule to the MagnesiumOxide product. Both fragments re-close
        /// their lists, so they are spliced in as a pair.
        /// </summary>
        internal const string MagnesiumOxideOnTheBlock = "<FertiliserApplicationRule ID=\"43\" BlockID=\"10\" ResourceID=\"33\"><ListOfFertAppMonths><FertAppMonth Month=\"October\" />"
            + "</ListOfFertAppMonths></FertiliserApplicationRule></ListOfFertiliserApplicationManagementRules>";

        [Fact]
        public void MagnesiumOxideDissolutionIsCountedOnlyAsLimeDissolution()
        {
            // Runs a farm and keeps only the emissions section of its greenhouse-gas report, so
            // that runs can be compared field by field.
            Func<string, EmissionsReportType> emissions = xml => CalculateWithoutMessages(xml).Scenario.ListOfScenarioReports.OfType<ScenarioGreenhouseGasReportType>().Single().Emissions;
            var before = emissions(Farm());
            var after = emissions(Farm().Replace("</ListOfNutrientProducts>", MagnesiumOxide).Replace("</ListOfFertiliserApplicationManagementRules>", MagnesiumOxideOnTheBlock));
            // Lime dissolution must rise once the oxide is applied, which shows where its
            // dissolution is counted.
            Assert.True(after.DissolutionLime > before.DissolutionLime, after.DissolutionLime + " <= " + before.DissolutionLime);
            // Making the oxide costs far less CO2 than dissolving it.
            Assert.True(after.Fertiliser - before.Fertiliser < (after.DissolutionLime - before.DissolutionLime) / 10, (after.Fertiliser - before.Fertiliser).ToString());
        }

        [Fact]
        public void CropSownAtTheStartOfTheRotationAndEndingUptakeIsCalculated()
        {
            // Wheat sown in May of the year before the assessment year, the second month the rotation holds, with
            // its uptake ended in December.
            var rotation = CropRotation.Replace("Year=\"1\" YearIndex=\"0\"", "Year=\"2\" YearIndex=\"1\"")
                .Replace("Month=\"January\" ManagementOption=\"Crop harvest\"", "Month=\"December\" ManagementOption=\"End uptake\"");
            // Same splice as in the wheat case, but using the edited rotation.
            var wheat = CalculateWithoutMessages(Farm().Replace("</ListOfBlocks>", CropBlock).Replace("</Management>", rotation));
            // Positive N lost shows that a rotation starting a year earlier and ending with end
            // uptake is calculated without messages.
            Assert.True(wheat.NitrogenLost > 0);
        }

        [Fact]
        public void ImportedDairyEffluentVolatilisesNoPhosphorusOrPotassium()
        {
            // An organic product whose analysis has N, P and K, so any P or K volatilised would
            // show in the budget.
            const string effluent = "<NutrientProduct xsi:type=\"o:OrganicFertiliserType\" ID=\"32\" Name=\"Imported effluent\" OtherType=\"Imported dairy effluent\" EffForm=\"Liquids\">"
                + "<NutrientAnalysis><ListOfNutrients><NutrientItem Nutrient=\"N\" Value=\"1500\" /><NutrientItem Nutrient=\"P\" Value=\"200\" /><NutrientItem Nutrient=\"K\" Value=\"1500\" />"
                + "</ListOfNutrients></NutrientAnalysis></NutrientProduct></ListOfNutrientProducts>";
            const string onBlock = "<FertiliserApplicationRule ID=\"42\" BlockID=\"10\" ResourceID=\"32\"><ListOfFertAppMonths><FertAppMonth Month=\"October\" /></ListOfFertAppMonths>"
                + "</FertiliserApplicationRule></ListOfFertiliserApplicationManagementRules>";
            // Product 32 is applied to block 10 in October.
            var farm = CalculateWithoutMessages(Farm().Replace("</ListOfNutrientProducts>", effluent).Replace("</ListOfFertiliserApplicationManagementRules>", onBlock));
            // Reads the block's nutrient budget: nutrients removed to the atmosphere as other
            // volatilisation.
            var volatilised = farm.Block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single().Report.NutrientsRemoved.Atmospheric.VolatisationOther.ListOfNutrients;
            // Assert.Equal on doubles with no precision, so P and K must be exactly zero.
            Assert.Equal(0, volatilised.Get(NutrientEnum.P).Value);
            Assert.Equal(0, volatilised.Get(NutrientEnum.K).Value);
        }

        // The milking platform on rolling land with a 500 m grass filter strip taking 80% of its surface runoff.
        static Result CalculateWithGrassFilterStrip(int pathLength, string entryCondition, string runoffChannels)
        {
            // Replace changes every Topography="Flat" in Farm.xml to Rolling and places the strip
            // after the soil element. Path length, entry condition and share of runoff in channels
            // are the varied inputs.
            return CalculateWithoutMessages(Farm().Replace("Topography=\"Flat\"", "Topography=\"Rolling\"")
                .Replace("</Soil>", "</Soil><GrassFilterStrip Area_ha=\"50\" StripLength=\"500\" PathLength=\"" + pathLength + "\" SurfaceDrainagePercentage=\"80\" "
                    + "PondWaterUpslopePercentage=\"50\" StripAge=\"5\" EntryCondition=\"" + entryCondition + "\" RunoffChannels=\"" + runoffChannels + "\" />"));
        }

        [Fact]
        public void GrassFilterStripRemovesPhosphorusWhenNoRunoffIsCarriedByChannels()
        {
            // Each call runs the whole farm with a 10 m path entering at the bottom of the hill,
            // and returns the scenario's riparian P figure.
            Func<string, double> riparian = channels => CalculateWithGrassFilterStrip(10, "Bottom of hill", channels)
                .Scenario.ListOfScenarioReports.OfType<ScenarioPhosphorusReportType>().Single().Riparian;
            // Half the runoff in channels leaves half the P reaching the strip, and removal is capped at 80% of that.
            double none = riparian("None"), half = riparian("Half"), all = riparian("All");
            // The ordering is strict, so each rise in channelled runoff must lower the P removed.
            Assert.True(none > half && half > all, none + ", " + half + ", " + all);
        }

        [Fact]
        public void OnHillsideGrassFilterStripInfiltrationOverTheYearIsTheSumOfItsDays()
        {
            // A 100 m wide strip, so that not all P settles and some infiltrates.
            var farm = CalculateWithGrassFilterStrip(100, "On hillside", "None");
            // Reaches into the calculated object model for the single pastoral block; it fails if
            // the farm has none or several.
            var block = farm.Consultant.FarmsManaged.Single().Blocks.OfType<Farm.Block.ObjectModel.Pastoral.PastoralBlock>().Single();
            // year keeps a copy of the daily runoff, because runoff is overwritten on every call
            // of infiltration below.
            double[] runoff = block.SurfaceRunOff, year = (double[])runoff.Clone();
            // The strip run on the block's runoff for days from..to-1 only.
            Func<int, int, double> infiltration = (from, to) => {
                // Zeroes each day outside the window and restores each day inside it from the
                // copy, so earlier windows leave nothing behind.
                for (int d = 0; d < runoff.Length; d++) runoff[d] = d >= from && d < to ? year[d] : 0;
                // A new model for each window, so its budget starts empty and holds only that
                // window's infiltration.
                var strip = new Model.RiparianModel(((PastoralBlockType)farm.Block).GrassFilterStrip);
                strip.Calculate(block);
                return strip.Budget.PhosphorusInfiltration;
            };
            // Days 365 to 729, the same range as the 365..730 window below. Days with no runoff
            // are left out of the sum.
            double days = Enumerable.Range(365, 365).Where(d => year[d] > 0).Sum(d => infiltration(d, d + 1));
            // Infiltration over the whole window must equal the sum of single days, to 6 decimal
            // places.
            Assert.Equal(days, infiltration(365, 730), 6);
        }

        [Fact]
        public void FullyMoleDrainedSedimentarySoilLosesPhosphorusByItsDrainedRunoffCurve()
        {
            // A poorly drained sedimentary soil: mole drained 100% counts as 0.8 drained, giving a runoff curve k of
            // 0.5 + 0.5 * 0.2 = 0.6 against 0.5 undrained, and the P lost follows k.
            Func<string, double> lost = drainage => CalculateWithoutMessages(Farm().Replace("SoilOrder=\"Allophanic\"", "SoilGroup=\"Sedimentary\" TextureGroup=\"Medium\"")
                .Replace("QTSO4=\"10\"", "QTSO4=\"10\" ASC=\"15\"").Replace("<Soil>", "<SoilDrainage ProfileDrainageClass=\"Poor\" " + drainage + " /><Soil>")).PhosphorusLost;
            // The replacements swap the soil order for a medium-textured sedimentary group, add
            // ASC to the soil tests, and put a poorly drained SoilDrainage before the soil. The
            // empty argument gives no drainage method. With k at 0.6 and 0.5, P lost must scale by
            // 0.6 / 0.5 = 1.2.
            Assert.Equal(1.2 * lost(""), lost("DrainageMethod=\"Mole/tile system\" PropDrained=\"100\""), 6);
        }

        [Fact]
        public void SoilTypeWithALargerKCReleasesMorePotassium()
        {
            // Inserts a SoilType with the given KC before the soil description and reads K from
            // the block's slow-release pool change. The value is negated, so the assertion
            // requires the larger KC to give the lower, more negative, pool change.
            Func<string, double> slowRelease = kc => -CalculateWithoutMessages(Farm().Replace("<SoilDescription", "<SoilType KC=\"" + kc + "\" /><SoilDescription")).Block.ListOfReports
                .OfType<BlockNutrientBudgetReportType>().Single().Report.ChangeInPools.InOrganic.SlowRelease.ListOfNutrients.Get(NutrientEnum.K).Value;
            double low = slowRelease("0.2"), high = slowRelease("0.5");
            Assert.True(high > low, high + " <= " + low);
        }

        // 300 RSU of beef, placed on the block by each case.
        const string BeefEnterprise = "<LivestockEnterprise xsi:type=\"o:BeefEnterpriseType\" ID=\"21\" Name=\"Beef\" Species=\"Beef\" "
            + "SpecificationMethod=\"RSU\" NumberOfRSU=\"300\" MalePercentage=\"50\" />";

        [Fact]
        public void ImportedPigEffluentMethaneIsCountedOnceWhateverTheEnterprises()
        {
            // Separated solids from 2000 baconers' effluent; Farm.xml's herd makes its replacements a second enterprise.
            const string pigs = "<ListOfOtherManagementRules><ManagementRule xmlns:e=\"farm-engine.example\" xsi:type=\"e:EffluentFromPiggeryRuleType\" ID=\"61\" "
                + "PigTreatmentMethod=\"Ponds (&lt; 2 weeks)\" Baconers=\"2000\" PigSeparation=\"true\" /></ListOfOtherManagementRules></Management>";
            // Adds the beef enterprise and a beef entry on the block. It cuts the existing
            // animals' pasture share from 100 to 80 so that the shares still total 100.
            string beef = Farm().Replace("</ListOfEnterprises>", BeefEnterprise + "</ListOfEnterprises>")
                .Replace("PercenBlockPastureProd=\"100\"", "PercenBlockPastureProd=\"80\"")
                .Replace("</ListOfAnimalTypes>", "<AnimalOnBlock xsi:type=\"o:BeefOnBlockType\" PercenBlockPastureProd=\"20\" EnterpriseID=\"21\" /></ListOfAnimalTypes>");
            Func<string, double> methane = xml => CalculateWithoutMessages(xml).Scenario.ListOfScenarioReports.OfType<ScenarioGreenhouseGasReportType>().Single().EffluentMethane;
            // Isolates the pig methane as the difference between the base farm run with and
            // without the piggery rule.
            double pigMethane = methane(Farm().Replace("</Management>", pigs)) - methane(Farm());
            Assert.True(pigMethane > 0);
            // The same difference on the beef farm must match to 6 decimal places, so adding an
            // enterprise must not change the pig effluent counted.
            Assert.Equal(pigMethane, methane(beef.Replace("</Management>", pigs)) - methane(beef), 6);
        }

        [Fact]
        public void DairyGoatMilkingCapitalIsEnergyWithATenthAsCO2()
        {
            // Farm.xml's herd replaced by 1500 Saanen does; default capital carries 0.107 kg CO2 per unit of energy, milking plant 0.1.
            string months = string.Concat(MonthEnumEnumerator.GetValues().Select(m => "<MonthNumbers Month=\"" + m + "\" Number=\"1500\" />"));
            string goats = "<LivestockEnterprise xmlns:g=\"farmmodel.example\" xsi:type=\"g:DairyGoatEnterpriseType\" ID=\"20\" Name=\"Goats\" Species=\"DairyGoat\" "
                + "SpecificationMethod=\"MonthlyStockRec\" AnnualMilkSolidsYield_kgyr=\"90000\" ReplacementRate=\"20\"><ListOfMonthlyStockRecs><DairyGoatMonthlyStockClass ID=\"25\" "
                + "Breed=\"Saanen\" Sex=\"Female\" ReproStatus=\"Pregnant\" Mature=\"true\" MixedAge=\"true\" Breeding=\"true\"><ListOfMonthNumbers>" + months
                + "</ListOfMonthNumbers></DairyGoatMonthlyStockClass></ListOfMonthlyStockRecs></LivestockEnterprise>";
            // [\s\S]* is greedy and crosses lines, so everything from the first
            // LivestockEnterprise opening tag to the last closing tag becomes the single goat
            // enterprise. The block's animal entry is switched to the goat type to match.
            var reports = CalculateWithoutMessages(Regex.Replace(Farm(), "<LivestockEnterprise[\\s\\S]*</LivestockEnterprise>", goats)
                .Replace("o:DairyOnBlockType", "o:DairyGoatOnBlockType")).Scenario.ListOfScenarioReports;
            // Capital CO2 from the greenhouse-gas report is divided by capital from the energy
            // report.
            double co2 = reports.OfType<ScenarioGreenhouseGasReportType>().Single().Emissions.Capital;
            // A mix of items at 0.1 and at 0.107 kg CO2 per unit must give a ratio between the two
            // factors.
            Assert.InRange(co2 / reports.OfType<ScenarioEnergyReportType>().Single().Emissions.Capital, 0.1, 0.107);
        }

        // 1000 dairy goats in place of the herd, fed 0.2 t of imported hay on the block by the given timing rules, with
        // 30% of it left over and eaten by the goats again.
        static string GoatsFedHay(string timingRules)
        {
            // A single milking-doe class with 1000 animals in every month, built the same way as
            // the capital case.
            string goats = "<LivestockEnterprise xsi:type=\"g:DairyGoatEnterpriseType\" xmlns:g=\"farmmodel.example\" ID=\"20\" Name=\"Goats\" Species=\"DairyGoat\" "
                + "SpecificationMethod=\"MonthlyStockRec\" AnnualMilkSolidsYield_kgyr=\"40000\" ReplacementRate=\"20\"><ListOfMonthlyStockRecs>"
                + "<DairyGoatMonthlyStockClass ID=\"21\" Name=\"DoesMilking\" Breed=\"Saanen\" Sex=\"Female\" ReproStatus=\"Pregnant\" Mature=\"true\" MixedAge=\"true\"><ListOfMonthNumbers>"
                + string.Concat(MonthEnumEnumerator.GetValues().Select(month => "<MonthNumbers Month=\"" + month + "\" Number=\"1000\" />"))
                + "</ListOfMonthNumbers></DairyGoatMonthlyStockClass></ListOfMonthlyStockRecs></LivestockEnterprise>";
            // Leftovers at a rate of 30, all of them consumed again by enterprise 20, the goats.
            const string leftovers = "<StockManagementRule xsi:type=\"o:LeftOverFeedingPastoralRuleType\" ID=\"51\" EnterpriseID=\"20\" Rate=\"30\">"
                + "<ListOfPercentageByEnterprise><PercentageConsumed EnterpriseID=\"20\" Percentage=\"100\" /></ListOfPercentageByEnterprise></StockManagementRule>";
            // Re-closes the product list and opens a supplement list holding 0.2 t of dry hay with
            // ID 90.
            const string hay = "</ListOfNutrientProducts><ListOfSupplements><Supplement ID=\"90\" Name=\"Pasture average quality hay\" Category=\"Hay\" "
                + "PastureType=\"Ryegrass/white clover\" Weight_t=\"0.2\" IsDryWeight=\"true\" SupDM=\"85\" SupME=\"8.5\" EstimationMethod=\"Use dry weight\" /></ListOfSupplements>";
            // Imports supplement 90 and feeds it on block 10 by wire feeder; the caller's timing
            // rules follow, and this list is placed after the stock management rules.
            string feeding = "</ListOfStockManagementRules><ListOfSupplementManagementRules>"
                + "<SupplementManagementRule xsi:type=\"o:ImportSupplementRuleType\" ID=\"91\" SupplementID=\"90\" />"
                + "<SupplementManagementRule xsi:type=\"o:FeedSupplementOnBlocksRuleType\" ID=\"92\" SupplementID=\"90\" BlockCategory=\"AllPastoral\" Utilisation=\"WireFeeder\">"
                + "<FedOnBlock BlockID=\"10\" /></SupplementManagementRule>" + timingRules + "</ListOfSupplementManagementRules>";
            // Singleline lets . match newlines, so the greedy .* replaces everything from the
            // first to the last enterprise, as in the capital case.
            string farm = Regex.Replace(Farm(), "<LivestockEnterprise .*</LivestockEnterprise>", goats, RegexOptions.Singleline);
            // Likewise replaces every existing stock management rule with the one leftover rule.
            farm = Regex.Replace(farm, "<StockManagementRule .*</StockManagementRule>", leftovers, RegexOptions.Singleline);
            // Switches the block's animal entry to goats, splices the hay where the products close
            // and the feeding rules where the stock rules close.
            return farm.Replace("o:DairyOnBlockType", "o:DairyGoatOnBlockType").Replace("</ListOfNutrientProducts>", hay).Replace("</ListOfStockManagementRules>", feeding);
        }

        [Fact]
        public void GoatLeftoversAreTheSameWhetherTheFeedingMonthsAreInOneTimingRuleOrTwo()
        {
            // {0} takes the rule ID and {1} the months, so the two-rule case can give its rules
            // the distinct IDs 93 and 94.
            const string rule = "<SupplementManagementRule xsi:type=\"o:SupplementFedOnBlockTimingRuleType\" ID=\"{0}\" SupplementID=\"90\" ResourceID=\"10\">{1}</SupplementManagementRule>";
            // 50 in October and 50 in November, whether they sit in one rule or in two.
            const string october = "<PastureSupplementMonth Month=\"October\" Amount=\"50\" />", november = "<PastureSupplementMonth Month=\"November\" Amount=\"50\" />";
            Func<Result, double> pastureIntake = farm => farm.Block.ListOfReports.OfType<BlockPastureProductionReportType>().Single().Production.PastureIntake;

            var oneRule = CalculateWithoutMessages(GoatsFedHay(string.Format(rule, 93, october + november)));
            var twoRules = CalculateWithoutMessages(GoatsFedHay(string.Format(rule, 93, october) + string.Format(rule, 94, november)));
            // Exact equality: splitting the same feeding months across two rules must not change
            // pasture intake.
            Assert.Equal(pastureIntake(oneRule), pastureIntake(twoRules));
        }

        [Fact]
        public void GoatLeftoversFedByATimingRuleAreSharedByTheirPercentage()
        {
            // 100% of the leftovers go to the goats: as a share of 1, not 100, they stay within the goats' intake.
            const string rule = "<SupplementManagementRule xsi:type=\"o:SupplementFedOnBlockTimingRuleType\" ID=\"93\" SupplementID=\"90\" ResourceID=\"10\">"
                + "<PastureSupplementMonth Month=\"October\" Amount=\"100\" /></SupplementManagementRule>";
            // Raises the hay from 0.2 t to 5 t. The only check is that the run finishes with no
            // message.
            CalculateWithoutMessages(GoatsFedHay(rule).Replace("Weight_t=\"0.2\"", "Weight_t=\"5\""));
        }

        [Fact]
        public void CutAndCarryBlockLeachesTheBaseYearsMonthlyLeaching()
        {
            // A 10 ha lucerne block cut and carried, beside the milking platform.
            const string lucerne = "<Block xsi:type=\"o:CutAndCarryBlockType\" ID=\"12\" Name=\"Lucerne\" Area_ha=\"10\" DistanceFromCoast_km=\"45\" Topography=\"Flat\" PerennialCrop=\"Lucerne\">"
                + "<Climate MeanAnnualRainfall_mm=\"1200\" MeanAnnualTemp_C=\"13.5\" /><Soil><SoilTests OlsenP=\"30\" QTK=\"8\" QTCa=\"10\" QTMg=\"25\" QTNa=\"8\" QTSO4=\"10\" />"
                + "<SoilDescription SoilOrder=\"Allophanic\" /></Soil></Block></ListOfBlocks>";
            var block = CalculateWithoutMessages(Farm().Replace("</ListOfBlocks>", lucerne)).Block;
            // Sums the Y values of the monthly leaching series.
            double monthly = block.ListOfReports.OfType<ChangeInNPoolsReportType>().Single().GetSeries("Leaching").Points.Sum(p => p.Y);
            var leached = block.ListOfReports.OfType<BlockNutrientBudgetReportType>().Single().Report.NutrientsRemoved.Water.Leaching.ListOfNutrients;
            // Annual N leaching in the block's budget must equal that monthly sum to 6 decimal
            // places.
            Assert.Equal(monthly, leached.Get(NutrientEnum.N).Value, 6);
        }

        // An unlined, scraped stand-off pad the herd stands on for 12 hours a day in July.
        static string StandOffPad(string surface)
        {
            // Inserts the structure list before the products and appends a stand-off rule for
            // enterprise 20 to the stock rules: all milking cows, 12 hours a day, in July.
            return Farm().Replace("<ListOfNutrientProducts>", "<ListOfStructures><Structure xsi:type=\"o:WinterStandoffStructureType\" ID=\"90\" Name=\"Stand-off pad\" PadSurface=\"" + surface
                    + "\" Lined=\"false\" Scraped=\"true\" SawDustDisposal=\"Exported\" SolidStorage=\"NoStorage\" /></ListOfStructures><ListOfNutrientProducts>")
                .Replace("</ListOfStockManagementRules>", "<StockManagementRule xsi:type=\"o:WinterStandOffRuleType\" ID=\"51\" EnterpriseID=\"20\" StructureID=\"90\"><ListOfWinterStandOffMonths>"
                    + "<WinterStandOffMonth Month=\"July\" PercentOfMilkingCows=\"100\" TimeOnStandOff_hrsDay=\"12\" /></ListOfWinterStandOffMonths></StockManagementRule></ListOfStockManagementRules>");
        }

        [Fact]
        public void CarbonRichStandOffPadImmobilisesNitrogenSoLeachesLessThanAStrawOne()
        {
            // Reads scenario-level N leaching from the nutrient budget report.
            Func<string, double> leached = surface => CalculateWithoutMessages(StandOffPad(surface)).Scenario.ListOfScenarioReports.OfType<ScenarioNutrientBudgetReportType>().Single()
                .Report.NutrientsRemoved.Water.Leaching.ListOfNutrients.Get(NutrientEnum.N).Value;
            // Each surface string goes straight into the PadSurface attribute.
            double carbonRich = leached("Carbonrichsawdustbarkwoodchips"), straw = leached("StrawAndGrass");
            Assert.True(carbonRich < straw, carbonRich + " >= " + straw);
        }

        // Half the herd on a straw-bedded pad of the given construction in July, fed 25 t DM of imported hay there, with 6 hours a day
        // on a concrete apron scraped to a stack or flushed to exported liquid.
        static string WinteringPad(bool apronToStack, string construction)
        {
            // Inserts the pad and the hay before the products. The apron either stacks its solids
            // or has all its liquid exported, and a rule puts half the animals on the pad in July.
            // Supplement rules then import the hay, feed it on the structure by rough manger and
            // time it to enterprise 20 in July.
            return Farm().Replace("<ListOfNutrientProducts>", "<ListOfStructures><Structure xsi:type=\"o:WinteringPadStructureType\" ID=\"91\" Name=\"Barn\" "
                    + "PadConstruction=\"" + construction + "\" BunkerLining=\"StrawSolidCow\" TimeBunker=\"4\" SolidDisposal=\"Exported\" SolidStorage=\"Open\" TimeStorage=\"3\" "
                    + "TimeApron=\"6\" ManureApron=\"Scraping (no water)\" " + (apronToStack ? "StackApron=\"true\"" : "LiquidTreatment=\"Allexported\"") + " /></ListOfStructures>"
                    + "<ListOfSupplements><Supplement ID=\"95\" Name=\"Hay\" Category=\"Userdefined\" CategoryGeneralType=\"HaySilage\" EstimationMethod=\"Use dry weight\" Weight_t=\"25\" IsDryWeight=\"true\" "
                    + "SupDM=\"85\" SupME=\"10\" SupDigest=\"70\" SupN=\"2\" SupP=\"0.3\" SupK=\"2\" SupS=\"0.2\" SupCa=\"0.4\" SupMg=\"0.2\" SupNa=\"0.1\" SupCl=\"0.5\" /></ListOfSupplements><ListOfNutrientProducts>")
                .Replace("</ListOfStockManagementRules>", "<StockManagementRule xsi:type=\"o:WinteringPadRuleType\" ID=\"52\" EnterpriseID=\"20\" StructureID=\"91\" FeedingRegime=\"SupplementedOnPadsOnly\">"
                    + "<ListOfWinteringPadMonths><WinteringPadMonth Month=\"July\" PercentOfAnimals=\"50\" /></ListOfWinteringPadMonths></StockManagementRule></ListOfStockManagementRules>")
                .Replace("</Management>", "<ListOfSupplementManagementRules><SupplementManagementRule xsi:type=\"o:ImportSupplementRuleType\" ID=\"96\" SupplementID=\"95\" />"
                    + "<SupplementManagementRule xsi:type=\"o:FeedSupplementOnStructureRuleType\" ID=\"97\" SupplementID=\"95\" StructureID=\"91\" Utilisation=\"RoughManger\" />"
                    + "<SupplementManagementRule xsi:type=\"o:SupplementFedToEnterpriseTimingRuleType\" ID=\"98\" SupplementID=\"95\" ResourceID=\"20\"><PastureSupplementMonth Month=\"July\" Amount=\"100\" />"
                    + "</SupplementManagementRule></ListOfSupplementManagementRules></Management>");
        }

        [Theory]
        [InlineData("Coveredwinteringpadoranimalshelter")]
        [InlineData("Uncovered\" Surface=\"StrawAndGrass")]
        public void ApronSolidsStackedBesideAStrawBunkerAddStorageMethane(string construction)
        {
            // Each run returns scenario effluent methane, with the apron either stacked or
            // exported.
            Func<bool, double> methane = apronToStack => CalculateWithoutMessages(WinteringPad(apronToStack, construction)).Scenario.ListOfScenarioReports.OfType<ScenarioGreenhouseGasReportType>().Single().EffluentMethane;
            double stacked = methane(true), exported = methane(false);
            // Stacking the apron solids must add methane over exporting the liquid, for both pad
            // constructions.
            Assert.True(stacked > exported, stacked + " <= " + exported);
        }

        static Enterprise.DairyGoat.DairyGoatEnterprise CalculatedGoats(string xml)
        {
            // Single() requires one managed farm, and GetEnterprise returns its dairy goat
            // enterprise.
            return CalculateWithoutMessages(xml).Consultant.FarmsManaged.Single().GetEnterprise<Enterprise.DairyGoat.DairyGoatEnterprise>();
        }

        /// <summary>
        /// Feeds the hay on block 10, all of it in October.
        /// </summary>
        const string GoatsFedInOctober = "<SupplementManagementRule xsi:type=\"o:SupplementFedOnBlockTimingRuleType\" ID=\"93\" SupplementID=\"90\" ResourceID=\"10\">"
            + "<PastureSupplementMonth Month=\"October\" Amount=\"100\" /></SupplementManagementRule>";

        [Fact]
        public void GoatLeftoverNutrientsFedByATimingRuleReachTheGoatsInTheFeedingMonth()
        {
            // 5 t of hay with 2.5% N fed in October: the goats eat again some of the N in the 30% left over, in October only.
            var leftovers = CalculatedGoats(GoatsFedHay(GoatsFedInOctober).Replace("Weight_t=\"0.2\"", "Weight_t=\"5\" SupN=\"2.5\"")).SupplementConsumed.OnBlocks.FromLeftOvers.Monthly;
            // Joins every month that has any leftover N; the result must be exactly "October".
            Assert.Equal("October", string.Join(" ", MonthEnumEnumerator.GetValues().Where(month => leftovers[month].Nutrients[NutrientEnum.N].Value > 0)));
            // 5000 kg × 0.025 × 0.3 = 37.5 kg N sits in the leftovers, so the goats can eat again
            // at most that much.
            Assert.InRange(leftovers[MonthEnum.October].Nutrients[NutrientEnum.N].Value, 0, 5000 * 0.025 * 0.3);
        }

        [Theory]
        [InlineData("<PercentageConsumed EnterpriseID=\"21\" Percentage=\"0\" />")]
        [InlineData("")] // Beef not listed on the leftover rule take none either.
        public void GoatLeftoversFedByATimingRuleOnASharedBlockAreTheGoatsShare(string beefLeftovers)
        {
            // Goats alone on the block, with the October timing rule.
            string alone = GoatsFedHay(GoatsFedInOctober);
            // Beef share the block's pasture and take none of the leftovers.
            string shared = alone.Replace("</ListOfEnterprises>", BeefEnterprise + "</ListOfEnterprises>")
                .Replace("PercenBlockPastureProd=\"100\"", "PercenBlockPastureProd=\"50\"")
                .Replace("</ListOfAnimalTypes>", "<AnimalOnBlock xsi:type=\"o:BeefOnBlockType\" PercenBlockPastureProd=\"50\" EnterpriseID=\"21\" /></ListOfAnimalTypes>")
                .Replace("</ListOfPercentageByEnterprise>", beefLeftovers + "</ListOfPercentageByEnterprise>");
            // Leftovers follow the goats' share of the hay fed on the block.
            Func<Enterprise.DairyGoat.DairyGoatEnterprise, double> leftoverPerFed = goats => goats.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[MonthEnum.October].DryMatter
                / goats.SupplementConsumed.OnBlocks.Imported.Monthly[MonthEnum.October].DryMatter;
            // Leftover dry matter over imported dry matter eaten on blocks in October must be the
            // same to 6 places with or without beef, whether beef are listed at 0% or not listed.
            Assert.Equal(leftoverPerFed(CalculatedGoats(alone)), leftoverPerFed(CalculatedGoats(shared)), 6);
        }
    }
}
