/*
 * Works out, for each livestock enterprise, month and nutrient, how much nutrient and dung dry
 * matter the animals take in and where their excreta goes: effluent, lanes, feed pads, stand-off
 * pads, wintering pads, or back onto pasture as dung and urine. DistributionNutrientDung is the
 * entry point. It resets the running totals and computes weighted supplement digestibility for
 * each enterprise's shed, feed pad and wintering pad. Then, for each enterprise with animals, it
 * walks every month: it computes dry matter intake once, distributes each nutrient in turn, and
 * runs the dung dry matter split when phosphorus is reached. The transfer dictionaries filled
 * along the way are passed to the inter-block model at the end, and several checks throw when
 * animals stand on a structure where nothing is fed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Other;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Structures;
using TalbeVio.Generic.Calendar;
using TalbeVio.Generic.ErrorHandling.Exceptions;
using TalbeVio.Nutrients;
using TalbeVio.Schema;
using TalbeVio.Supplements;

namespace TalbeVio.Model
{
    internal class NutrientDistributionModel
    {
        /// <summary>
        /// Weighted digestibility of feed in the milk shed. It is written in the first pass of
        /// DistributionNutrientDung and reloaded for each enterprise before DistributeDung reads
        /// it, so its value belongs to whichever enterprise is being processed.
        /// </summary>
        private double _digestMilkShed;
        /// <summary>
        /// Weighted digestibility of feed on the feed pad, held the same way as the milk shed
        /// value.
        /// </summary>
        private double _digestFeedPad;
        /// <summary>
        /// Weighted digestibility of feed on the wintering pad. DistributeDung uses it to turn
        /// wintering pad food into undigested dry matter.
        /// </summary>
        private double _digestWinterPad;
        /// <summary>
        /// Crop digestibility of the enterprise currently being processed. It is set from
        /// CropWeightDigested just before the monthly loop.
        /// </summary>
        private double _digestFodderCrop;
        /// <summary>
        /// Keyed by enterprise id, with three entries in fixed order: milk shed, feed pad,
        /// wintering pad. The second pass reads them back by index 0, 1 and 2.
        /// </summary>
        private readonly Dictionary<int, double[]> _digestStructuresByEnterprise = new Dictionary<int, double[]>();
        private readonly InterBlockModel _interBlockModel;
        private readonly FarmManagement _analysis;
        /// <summary>
        /// Holds the text of the last validation failure. The same text is put into the exception
        /// that is thrown.
        /// </summary>
        private string _errorMessage = string.Empty;

        #region Distribution Nutrient

        /// <summary>
        /// Per-enterprise monthly nutrient leaving the paddocks through effluent, lanes, stand-off
        /// pads and feed pads. It is later handed to the inter-block model with the FromBlock
        /// selector.
        /// </summary>
        private Dictionary<int, MonthDataNutrient> _tranfersFromBlock = new Dictionary<int, MonthDataNutrient>();
        /// <summary>
        /// Per-enterprise monthly nutrient brought in by shed and feed pad feeding. It is later
        /// distributed with the ToBlock selector.
        /// </summary>
        private Dictionary<int, MonthDataNutrient> _tranfersToBlock = new Dictionary<int, MonthDataNutrient>();
        /// <summary>
        /// Nutrient returned from wintering pads to pasture, collected per enterprise and month.
        /// </summary>
        private Dictionary<int, MonthDataNutrient> _nutrientWinterPadToPasture = new Dictionary<int, MonthDataNutrient>();
        /// <summary>
        /// Nutrient from pasture eaten that ends up on wintering pads, collected per enterprise and
        /// month.
        /// </summary>
        private Dictionary<int, MonthDataNutrient> _nutrientPastureToWinterPad = new Dictionary<int, MonthDataNutrient>();

        public MonthDataDouble FeedPadToEffluentN
        {
            get { return _feedPadToEffluentN; }
            set { _feedPadToEffluentN = value; }
        }

        public MonthDataDouble WinteringPadToEffluentN
        {
            get { return _winteringPadToEffluentN; }
            set { _winteringPadToEffluentN = value; }
        }

        public MonthDataDouble StandOffToEffluentN
        {
            get { return _standOffToEffluentN; }
            set { _standOffToEffluentN = value; }
        }

        public double DungEffluent { get; set; }
        public double TotalPhosphateInExcreta { get; set; }

        private MonthDataDouble _feedPadToEffluentN = new MonthDataDouble();
        private MonthDataDouble _winteringPadToEffluentN = new MonthDataDouble();
        private MonthDataDouble _standOffToEffluentN = new MonthDataDouble();

        /// <summary>
        /// Only keeps the two references. Nothing is computed until DistributionNutrientDung is
        /// called, and that call overwrites the analysis objects it writes to.
        /// </summary>
        public NutrientDistributionModel(FarmManagement analysis, InterBlockModel interBlockModel)
        {
            _analysis = analysis;
            _interBlockModel = interBlockModel;
        }

        public void DistributionNutrientDung()
        {
            // Each call builds a fresh per-enterprise monthly table, so the four dictionaries
            // start empty of values and do not share entries.
            _tranfersFromBlock = _analysis.Enterprises.ToKeyValuePairMonthlyNutrient();
            _tranfersToBlock = _analysis.Enterprises.ToKeyValuePairMonthlyNutrient();
            _nutrientWinterPadToPasture = _analysis.Enterprises.ToKeyValuePairMonthlyNutrient();
            _nutrientPastureToWinterPad = _analysis.Enterprises.ToKeyValuePairMonthlyNutrient();


            // Must run before the loops below, because most of the totals they update are
            // accumulated with +=.
            DistributionNutrientDungInitialise();

            // Total dry matter of cut-and-carry crop summed over all months of a monthly
            // component.
            var getDryMatter =
                new Func<SupplementComponentMonth, double>(
                    source => source.Sum(p => p.Value.DryMatter));

            // First pass: for each structure, a dry-matter-weighted mean of three digestibilities:
            // imported supplements, supplements taken from blocks, and cut-and-carry crop. For
            // example, imported 1000 at 80, from blocks 500 at 70 and crop 500 at 60 gives (80000
            // + 35000 + 30000) / 2000 = 72.5.
            foreach (var enterprise in _analysis.Enterprises)
            {
                double cut = getDryMatter(enterprise.SupplementConsumed.InShed.FromCropCutAndCarry.Monthly);
                // The weighting is only computed when there is some dry matter, which avoids
                // dividing by zero. With none, the field keeps the value it already had.
                if ((enterprise.SupplementConsumed.InShed.Imported.DryMatter +
                     enterprise.SupplementConsumed.InShed.FromBlocks.DryMatter + cut) > 0)
                {
                    _digestMilkShed = (enterprise.SupplementsAddedWeightDigested *
                                       enterprise.SupplementConsumed.InShed.Imported.DryMatter +
                                       enterprise.SupplementsRemovedWeightDigested *
                                       enterprise.SupplementConsumed.InShed.FromBlocks.DryMatter +
                                       enterprise.CropWeightDigested * cut) /
                                      (enterprise.SupplementConsumed.InShed.Imported.DryMatter +
                                       enterprise.SupplementConsumed.InShed.FromBlocks.DryMatter + cut);
                }

                cut = getDryMatter(enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.Monthly);
                if ((enterprise.SupplementConsumed.OnFeedPad.Imported.DryMatter +
                     enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatter + cut) > 0)
                {
                    _digestFeedPad = (enterprise.SupplementsAddedWeightDigested *
                                      enterprise.SupplementConsumed.OnFeedPad.Imported.DryMatter +
                                      enterprise.SupplementsRemovedWeightDigested *
                                      enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatter +
                                      enterprise.CropWeightDigested * cut) /
                                     (enterprise.SupplementConsumed.OnFeedPad.Imported.DryMatter +
                                      enterprise.SupplementConsumed.OnFeedPad.FromBlocks.DryMatter + cut);
                }

                cut = getDryMatter(enterprise.SupplementConsumed.OnWinteringPad.FromCropCutAndCarry.Monthly);
                if ((enterprise.SupplementConsumed.OnWinteringPad.Imported.DryMatter +
                     enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatter + cut) > 0)
                {
                    _digestWinterPad = (enterprise.SupplementsAddedWeightDigested *
                                        enterprise.SupplementConsumed.OnWinteringPad.Imported.DryMatter +
                                        enterprise.SupplementsRemovedWeightDigested *
                                        enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatter +
                                        enterprise.CropWeightDigested * cut) /
                                       (enterprise.SupplementConsumed.OnWinteringPad.Imported.DryMatter +
                                        enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.DryMatter + cut);
                }

                // Snapshot the three structure values for this enterprise so the second pass can
                // restore them per enterprise.
                _digestStructuresByEnterprise[enterprise.Id] = new[] { _digestMilkShed, _digestFeedPad, _digestWinterPad };
            }


            // Annual dry matter fed on a structure from imports, blocks and storage. The result
            // does not depend on the month; it is scaled per month later through FeedTiming.
            var structureDensity = new Func<SupplementConsumedStructureSource, double>(source => source.Imported.DryMatter +
                                       source.FromBlocks.DryMatter + source.FromStorage.DryMatter);

            // The matching annual nutrient total for one nutrient across the same three supplement
            // sources.
            var structureNutrient = new Func<SupplementConsumedStructureSource, NutrientEnum, double>((source, nutrient) => source.Imported.Nutrients[nutrient].Value +
                                                    source.FromBlocks.Nutrients[nutrient].Value +
                                                    source.FromStorage.Nutrients[nutrient].Value);

            // Second pass over enterprises. Enterprises without animals add nothing to intake,
            // excreta or transfers.
            foreach (var enterprise in _analysis.Enterprises)
            {
                if (!enterprise.HasAnimals())
                {
                    continue;
                }

                double suppInFarm, suppStoreFarm, suppOut;
                // Digestibility of imported supplements fed on blocks. DistributeDung receives it
                // as a plain argument.
                double digestSuppIn = enterprise.SupplementsAddedWeightDigested; 
                _digestFodderCrop = enterprise.CropWeightDigested;
                // Restore the digestibility values computed for this enterprise in the first pass,
                // because the fields are shared across enterprises.
                _digestMilkShed = _digestStructuresByEnterprise[enterprise.Id][0];
                _digestFeedPad = _digestStructuresByEnterprise[enterprise.Id][1];
                _digestWinterPad = _digestStructuresByEnterprise[enterprise.Id][2];

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // These annual totals are recomputed each month, but they come out the same
                    // every time. Only the FeedTiming factor applied inside DryMatterIntake
                    // differs from month to month.
                    double totalIntermediateIntakeMilkShed = structureDensity.Invoke(enterprise.SupplementConsumed.InShed);
                    double totalIntermediateIntakeFeedpad = structureDensity.Invoke(enterprise.SupplementConsumed.OnFeedPad);
                    double totalIntermediateIntakeWinpad = structureDensity.Invoke(enterprise.SupplementConsumed.OnWinteringPad);


                    //  Assume even feeding between milk shed and feed pad if both are on the excreta. other wise the food is fed when the 
                    //  enterprise is on the structure
                    double foodMilkShed;
                    double foodFeedPad, foodWinterPad, foodFodderCrop;

                    // Sets AnimalDMIntake for the month. DistributionNutrient depends on that
                    // value: when it is zero, nothing is distributed for the month.
                    DryMatterIntake(enterprise, month, totalIntermediateIntakeMilkShed, totalIntermediateIntakeFeedpad,
                        totalIntermediateIntakeWinpad, out foodMilkShed, out foodFeedPad, out foodWinterPad, out foodFodderCrop, out suppInFarm, out suppStoreFarm, out suppOut);

                    // Nutrients are taken in enum order. DistributeDung runs once per month,
                    // inside the iteration for P.
                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        // Annual nutrient fed in the shed. GetStructureNutrients scales it to the
                        // month.
                        var totalIntakeMilkShed = structureNutrient.Invoke(enterprise.SupplementConsumed.InShed,nutrient);
                        var totalIntakeFeedPad =
                            structureNutrient.Invoke(enterprise.SupplementConsumed.OnFeedPad,nutrient);
                        var totalIntakeWinterPad =
                            structureNutrient.Invoke(enterprise.SupplementConsumed.OnWinteringPad,nutrient);
                        
                            DistributionNutrient(enterprise, nutrient, month, totalIntakeMilkShed,
                                totalIntakeFeedPad, totalIntakeWinterPad);

                           
                           //After phosphorus has been distributed we can start distributing Dung according to N and P ratios.  
                           if (nutrient == NutrientEnum.P)
                            {
                                // The dung dry matter split reuses the month's dry matter figures
                                // worked out by DryMatterIntake. It does not change them, even
                                // though they are passed by reference.
                                DistributeDung(enterprise, month, ref suppInFarm, ref suppStoreFarm, ref suppOut, digestSuppIn,
                                    ref foodMilkShed, ref foodFeedPad, ref foodWinterPad, ref foodFodderCrop);
                            }
                        
                    }
                    
                }
            }

            // Each collected table is paired with the transfer property it feeds. The order
            // matches from-block, to-wintering-pad, to-block, from-wintering-pad.
            _interBlockModel.DistributeBlockTransfers(transfer => transfer.FromBlock, _tranfersFromBlock);
            _interBlockModel.DistributeBlockTransfers(transfer => transfer.ToWinteringPad,_nutrientPastureToWinterPad);
            _interBlockModel.DistributeBlockTransfers(transfer => transfer.ToBlock, _tranfersToBlock);
            _interBlockModel.DistributeBlockTransfers(transfer => transfer.FromWinteringPad,_nutrientWinterPadToPasture);
        }


        /// <summary>
        /// Zeroes every total that the distribution accumulates into, so that a repeated run does
        /// not add onto the previous results.
        /// </summary>
        private void DistributionNutrientDungInitialise()
        {
            foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
            {
                // Only N is reset on the effluent system, because N is the only nutrient
                // DistributionNutrient adds to these monthly liquids.
                _analysis.EffluentSystem.Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value = 0;
            }

            foreach (var structure in _analysis.AnimalsOnStructure)
            {
                // Only feed pads, stand-off pads and wintering pads receive deposits from this
                // model. Other structures are left untouched.
                if (!((structure.Structure is Feedpad) || (structure.Structure is StandoffPad) ||
                      (structure.Structure is WinteringPad)))
                {
                    continue;
                }
                // Dung dry matter deposited is an annual total, so it is reset once per structure,
                // not per month.
                structure.DungDeposited = 0;
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    foreach (NutrientEnum nutrientEnum in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        structure.Structure.Effluent.LiquidsOverMonth[month][nutrientEnum].Value = 0;
                        structure.EffluentDepositedOverMonth[month][nutrientEnum].Value = 0;
                    }
                }
                foreach (NutrientEnum nutrientEnum in Enum.GetValues(typeof(NutrientEnum)))
                {
                    structure.EffluentDeposited[nutrientEnum].Value = 0;
                }
            }
            // Per-enterprise dung, effluent, lane and drench totals, plus the monthly dung and
            // urine tables, are all reset before distribution.
            foreach (var enterprise in _analysis.Enterprises)
            {
                enterprise.DungToLane = 0;
                enterprise.DungToEffluent = 0;
                enterprise.DungDepositedDryMatter = 0;

                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    enterprise.NutrientToEffluent[nutrient].Value = 0;
                    enterprise.NutrientToLane[nutrient].Value = 0;
                    enterprise.ProductNutrientsRemovedNonDistributed[nutrient].Value = 0;
                    enterprise.SupplementConsumed.OnWinteringPad.Drench.Nutrients[nutrient].Value = 0;

                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        enterprise.Dung[month][nutrient].Value = 0;
                        enterprise.Urine[month][nutrient].Value = 0;
                    }
                }

                // The enterprise's own dry matter intake records are cleared as well, by its own
                // reset method.
                enterprise.ResetDryMatterIntake();
            }
        }

        /// <summary>
        /// Gets the amount of nutrient (Nitrogen, Phosphate) that comes from the feed being cut and carried and supplements 
        /// for each NutrientEnum.None returns the total Nutrients that are fed in the structure.
        /// </summary>
        /// <param name="source">STructures that is supplementing feed and has monthly intake e.g. Milk Shed, Feed pad, Wintering pad</param>
        /// <param name="food">Amount of Food fed to the livestock within a structure > 0</param>
        /// <param name="month">Month eg Month.January</param>        
        /// <param name="nutrient">Nutrients (N,P) of the feed</param>
        /// <returns>Sum of all Nutrient(Nitrogen,Phspohorus) comming from food (feed) tohether with nitrogen and phopshates from supplements</returns>
        private double GetStructureNutrients(SupplementConsumedStructureSource source, double food, MonthEnum month, NutrientEnum nutrient)
        {
            // The total passed in is scaled by the month's FeedTiming factor, and that month's
            // cut-and-carry nutrient is added. For example, 1200 with a factor of 0.1 plus 15 from
            // cut and carry gives 135.
            return food * source.FeedTiming[month] +
                   source.FromCropCutAndCarry.Monthly[month].Nutrients[nutrient].Value;
        }

        /// <summary>
        /// Gets the total amount of nutrient (Nitrogen, Phosphate) that comes from pasture in a month
        /// </summary>
        /// <param name="component">Component of feed that consists of nutrient and density of the feed</param>        
        /// <param name="month">Month eg Month.January</param>
        /// <param name="nutrient">Nutrients (N,P) of the pasture</param>
        /// <returns>Nutrients (Nitrogen and Phosphate) in pasture for a given month</returns>
        private double GetPastureNutrients(SupplementComponentNonUtilised component, MonthEnum month, NutrientEnum nutrient)
        {
            // Same shape as the structure version, but the total comes from the component itself:
            // its nutrient value scaled by the month's FeedTiming factor, plus its monthly entry.
            return component.Nutrients[nutrient].Value * component.FeedTiming[month] +
                   component.Monthly[month].Nutrients[nutrient].Value;
        }

        /// <summary>
        /// Gets the total weight of diet fed in a structure 
        /// </summary>
        /// <param name="source">STructures that is supplementing feed and has monthly intake e.g. Milk Shed, Feed pad, Wintering pad</param>
        /// <param name="food">Amount of Food fed to the livestock within a structure > 0</param>
        /// <param name="month">Month eg Month.January</param>        
        /// <returns>Total Dry matter fed (in tones or kg) to livestock via structure</returns>
        private double GetStructureDryMatter(SupplementConsumedStructureSource source, double food, MonthEnum month)
        {
            // Dry matter counterpart of GetStructureNutrients. The total passed in is scaled by
            // FeedTiming[month], and the month's cut-and-carry dry matter is added.
            return food * source.FeedTiming[month] +
                   source.FromCropCutAndCarry.Monthly[month].DryMatter;
        }

        /// <summary>
        /// Gets the total weight of diet fed from blocks 
        /// </summary>
        /// <param name="component">Component of feed that consists of nutrient and density of the feed</param>        
        /// <param name="month">Month eg Month.January</param>        
        /// <returns>Total Dry matter fed (in tones or kg) to livestock via block that is cut</returns>
        private double GetPastureDryMatter(SupplementComponentNonUtilised component, MonthEnum month)
        {
            // The component's own dry matter is scaled by FeedTiming[month], and the month's own
            // dry matter entry is added.
            return component.DryMatter * component.FeedTiming[month] +
                   component.Monthly[month].DryMatter;
        }

        /// <summary>
        /// Gets the dry matter intake of feed over a month for the enterprise. 
        /// </summary>
        /// <param name="enterprise">The Enterprise i.e.Dairy,Sheep,Beef,DeerdairyGoat,Sta or Other.</param>
        /// <param name="month">Month eg Month.January</param>
        /// <param name="totalFoodMilkShed">Total food fed in the Milk shed in a given month</param>
        /// <param name="totalFoodFeedpad">Total food fed on the feed pad in a given month</param>
        /// <param name="totalFoodWinpad">Total food fed on the winter pad in a given month</param>        
        /// <param name="foodMilkShed">Food fed in the Milk shed per enterprises in a given month </param>
        /// <param name="foodFeedPad">Food fed on the feed pad per enterprises in a given month </param>
        /// <param name="foodWinterPad">Food fed on the winter pad per enterprises in a given month </param>
        /// <param name="foodFodderCrop">Food fed on the fodder crop per enterprises in a given month </param>
        /// <param name="suppInFarm">Supplementary feed due to imports or from blocks </param>
        /// <param name="suppStoreFarm">Supplementary feed due to imports or from storage </param>
        /// <param name="suppOut">Supplementary feed leaving the block </param>
        private void DryMatterIntake(LivestockEnterprise enterprise, MonthEnum month,double totalFoodMilkShed, double totalFoodFeedpad,
            double totalFoodWinpad,out double foodMilkShed, out double foodFeedPad, out double foodWinterPad, out double foodFodderCrop, out double suppInFarm, out double suppStoreFarm, out double suppOut)
        {
            // Adding Cut and Carry feed and Supplements
            foodMilkShed = GetStructureDryMatter(enterprise.SupplementConsumed.InShed, totalFoodMilkShed, month);

            // Adding Cut and Carry feed and Supplements
            foodFeedPad = GetStructureDryMatter(enterprise.SupplementConsumed.OnFeedPad, totalFoodFeedpad, month);

            // Adding Cut and Carry, Supplements and Left over feeds
            foodWinterPad =
                GetStructureDryMatter(enterprise.SupplementConsumed.OnWinteringPad, totalFoodWinpad, month) +
                enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].DryMatter;

            // Fodder crop counts both crop cut and carried onto blocks and crop grazed where it
            // grows.
            foodFodderCrop = enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].DryMatter + enterprise.SupplementConsumed.CropGrazedInSitu[month].DryMatter;

            // Imported from different FARM				
            suppInFarm = GetPastureDryMatter(enterprise.SupplementConsumed.OnBlocks.Imported, month) +
                        enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].DryMatter;

            // Imported from storage	
            suppStoreFarm = GetPastureDryMatter(enterprise.SupplementConsumed.OnBlocks.FromStorage, month);

            // Leaving Block 				
            suppOut = GetPastureDryMatter(enterprise.SupplementConsumed.OnBlocks.FromBlocks, month);


            // DENSITY --> Pasture + SupplementPad +  Supplements or Cut and Carry + Wintering Pad
            var totalFood = enterprise.PastureDryMatterIntake[month] +
                            foodMilkShed + foodFeedPad +
                            foodWinterPad +
                            foodFodderCrop +
                            suppInFarm +
                            suppStoreFarm + suppOut;

            // This total is the divisor for the diet nutrient concentration in
            // DistributionNutrient, and the gate for whether anything is distributed that month.
            enterprise.AnimalDMIntake[month] = totalFood;

            // Young sheep get a share of the intake in proportion to their part of the month's
            // energy requirement. For example, 1000 eaten with 200 of 800 required by young stock
            // gives 250. A zero requirement skips this, which avoids dividing by zero.
            if (((enterprise is SheepEnterprise) &&
                 enterprise.MEIntake.Requirements[month] > 0))
            {
                var sheepEnterprise = enterprise as SheepEnterprise;
                sheepEnterprise.DMIntakeYoungSheep[month] = totalFood * sheepEnterprise.MEYoung[month] / sheepEnterprise.MEIntake.Requirements[month];
            }
            else if (enterprise.UnderlyingType.Species == SpeciesEnum.Other)
            {
                // The cast is made on the species check alone, so any enterprise whose underlying
                // species is Other must be an OtherEnterprise.
                var otherEnterprise = (OtherEnterprise) enterprise;
                // These totals use +=, so they build up across all months. Each animal class gets
                // the month's intake in proportion to its stock units over the enterprise's RSU.
                otherEnterprise.DMIntakeGoats += totalFood *
                                                 otherEnterprise.GetGoatStockUnits(otherEnterprise.UnderlyingType)/
                                                 enterprise.RSU;
                otherEnterprise.DMIntakeCamelids += totalFood *
                                                    otherEnterprise.GetCamelidStockUnits(
                                                        otherEnterprise.UnderlyingType)/
                                                    enterprise.RSU;
                otherEnterprise.DMIntakeHorses += totalFood *
                                                  otherEnterprise.GetHorsesStockUnits(
                                                      otherEnterprise.UnderlyingType)/
                                                  enterprise.RSU;
                otherEnterprise.DMIntakeOther += totalFood *
                                                 otherEnterprise.GetOtherStockUnits(otherEnterprise.UnderlyingType)/
                                                 enterprise.RSU;
            }

            // If some of the enterprise spends the month in the milking shed but no dry matter is
            // fed there, the run stops with an invalid-data exception.
            if (foodMilkShed.AlmostEquals(0) && _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesInMilkingShed(month, enterprise.Id) > 0)
            {
                _errorMessage =
                    "Animals have feeding in the milking shed but no supplements or crops are been fed to " +
                    enterprise.UnderlyingType + " animals  for the month of " + month + ".";
                throw new TalbeVioInvalidDataException(_errorMessage);
            }

            // The same check for the feed pad. A feed pad with animals on it must have dry matter
            // fed.
            if (foodFeedPad.AlmostEquals(0) && _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnFeedPad(month, enterprise.Id) > 0)
            {
                _errorMessage =
                    "Animals are on the feed pad or have feeding in the milking shed  but no supplements or crops are been fed to " +
                    enterprise.UnderlyingType + " animals  for the month of " + month + ".";
                throw new TalbeVioInvalidDataException(_errorMessage);
            }
        }

        /// <summary>
        /// Distribution of nutrient across output of Effluent ( Lanes, Paddocks or Standoff Pads).  Output of Effluent is performed after the distribution of Phospate.
        /// All nutrients are distributed first via Urea.  Excess nutrients are distributed in manure via urine. 
        /// Nutrient can come from 3 sources, Pasture, supplements and Croops.  Crops are always feed off but can be counted as Pasture if it is 
        /// fed on the paddock.
        /// </summary>
        /// <param name="enterprise"> The enterprise i.e. Dairy, Beef, Sheep, Dairy Goat,Sta or Other.</param>
        /// <param name="nutrient"> Nutrient apart from None, N, P or K</param>
        /// <param name="totalSuppNutMilkShed">Total supplements fed in the Milk shed in a given month.</param>
        /// <param name="totalSuppNutFeedpad">Total supplements fed on the feed pad in a given month.</param>
        /// <param name="totalSuppNutWinpad">Total supplements fed on the Winter pad in a given month.</param>
       
        private void DistributionNutrient(LivestockEnterprise enterprise, NutrientEnum nutrient, MonthEnum month, double totalSuppNutMilkShed,
           double totalSuppNutFeedpad, double totalSuppNutWinpad)
        {
            // Months with no dry matter intake are skipped entirely, so no nutrient, effluent or
            // dung is recorded for them.
            if (enterprise.AnimalDMIntake[month] > 0)
            {
                #region Intake of Nutrient

                // Month's nutrient fed in the shed and on the feed pad, from the scaled annual
                // supplements plus cut and carry.
                double totalNutrientIntakeSupplementInShed = GetStructureNutrients(enterprise.SupplementConsumed.InShed, totalSuppNutMilkShed, month, nutrient);
                double totalNutrientIntakeSupplementOnFedPad = GetStructureNutrients(enterprise.SupplementConsumed.OnFeedPad, totalSuppNutFeedpad, month, nutrient);

                // Nutrients consumed from feed grown on the block or storage (Silage, Baleage, Hay).  Cut and carry calls the Nutrient
                // in Monthly property.
                double totalNutrientIntakeSupplementOnLeftWinterPad  = GetStructureNutrients(enterprise.SupplementConsumed.OnWinteringPad, totalSuppNutWinpad, month, nutrient) +
                                                       enterprise.SupplementConsumed.OnWinteringPad.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value + enterprise.SupplementConsumed.OnWinteringPad.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient].Value;

                // Imported from different FARM				
                double suppInFarm =
                    GetPastureNutrients(enterprise.SupplementConsumed.OnBlocks.Imported, month, nutrient) +
                    enterprise.SupplementConsumed.OnBlocks.FromLeftOvers.Monthly[month].Nutrients[nutrient].Value;

                // Imported from storage				
                double suppStoreFarm = GetPastureNutrients(enterprise.SupplementConsumed.OnBlocks.FromStorage, month, nutrient);

                // Leaving  Block 				
                double suppOut = GetPastureNutrients(enterprise.SupplementConsumed.OnBlocks.FromBlocks, month, nutrient) +
                                 enterprise.SupplementConsumed.OnBlocks.FromBlockLeftOvers.Monthly[month].Nutrients[nutrient].Value;

                // Fodder crop nutrient, from cut and carry onto blocks plus crop grazed where it
                // grows, matching the dry matter definition in DryMatterIntake.
                double totalFodderCrop = enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].Nutrients[nutrient].Value +
                                         enterprise.SupplementConsumed.CropGrazedInSitu[month].Nutrients[nutrient].Value;

                // Pasture nutrient comes from the blocks the enterprise grazes, weighted by block
                // area and pasture concentration.
                double totalNutrientIntakePasture = GetPastureNutrientIntake(enterprise, month, nutrient);

                // Total intake from all sources before drench. The wintering pad share of drench
                // below is taken against this figure.
                double totalNutrientIntake = totalNutrientIntakePasture + totalNutrientIntakeSupplementInShed +
                                             totalNutrientIntakeSupplementOnFedPad +
                                             totalNutrientIntakeSupplementOnLeftWinterPad + totalFodderCrop +
                                             suppInFarm + suppStoreFarm + suppOut;

                // Drench is spread over the year by each month's share of energy requirement. For
                // example, 12 with 100 of 1200 required gives 1 this month. The wintering pad
                // takes its share in proportion to its intake: 30 of 120 means 0.25 goes to the
                // pad.
                double totalDrench = 0d;
                if (enterprise.AnalysisDrench[nutrient].Value > 0)
                {
                    totalDrench = enterprise.AnalysisDrench[nutrient].Value *
                                  enterprise.MEIntake.Requirements[month] /
                                  enterprise.MEIntake.Requirements.Sum();
                    // Uses the intake total before drench is added, so the ratio reflects feed
                    // only.
                    double totalWinterPadDrench = totalDrench *
                                                  totalNutrientIntakeSupplementOnLeftWinterPad /
                                                  totalNutrientIntake;
                    totalNutrientIntakeSupplementOnLeftWinterPad += totalWinterPadDrench; 
                    enterprise.SupplementConsumed.OnWinteringPad.Drench.Nutrients[nutrient].Value += totalWinterPadDrench;
                }
                // Drench is added to total intake whether or not any went to the wintering pad.
                // When the drench value is not positive, zero is added.
                totalNutrientIntake += totalDrench;

                // Potassium skips all the feeding checks. N, P and any other nutrient must have a
                // source on each occupied structure, and some intake overall.
                if (nutrient != NutrientEnum.K)
                {
                    // These checks throw a plain Exception, not the invalid-data exception used in
                    // DryMatterIntake.
                    if (totalNutrientIntakeSupplementInShed.AlmostEquals(0) && _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesInMilkingShed(month, enterprise.Id)>0)
                    {
                        _errorMessage = "Animals are in the milking shed but no supplements or crops are been fed to them for " +
                                        nutrient + " for the month of " + month + " to feed to " +
                                        enterprise.UnderlyingType + " animals.";
                        throw (new Exception(_errorMessage));
                    }

                    if (totalNutrientIntakeSupplementOnFedPad.AlmostEquals(0) && _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnFeedPad(month, enterprise.Id) > 0)
                    {
                        _errorMessage = "Animals are on feed pad but no supplements or crops are been fed to them for " +
                            nutrient + " for the month of " + month +
                            " to feed to " + enterprise.UnderlyingType + " animals.";
                        throw (new Exception(_errorMessage));
                    }

                    // A wintering pad with animals but no nutrient is only an error when the
                    // regime says animals are fed on the pad only. Other regimes allow the animals
                    // to be fed elsewhere.
                    if (totalNutrientIntakeSupplementOnLeftWinterPad.AlmostEquals(0) && _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad( month, enterprise.Id) > 0)
                    {
                        // The regime is read from the first wintering pad structure listed for the
                        // enterprise.
                        var feedingregime = _analysis.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id).Select(p => (WinteringPadRuleType)p.Rule).First().FeedingRegime;
                        if (feedingregime == WinPadFeedingRegimeEnum.SupplementedOnPadsOnly)
                        {
                            _errorMessage =
                                "Animals are on wintering pad, barn or animal shetler but no supplements or crops are been fed to them for " +
                                nutrient + " for the month of " + month + " to feed to " +
                                enterprise.UnderlyingType + " animals.";
                            throw (new Exception(_errorMessage));
                        }
                    }

                    // Catches months where the animals are eating dry matter but none of it
                    // carries this nutrient.
                    if (totalNutrientIntake <= 0)
                    {
                        _errorMessage = "There were no nutrients available for " + nutrient +
                                        " for the month of " + month + " to feed to " + enterprise.UnderlyingType +
                                        " animals.  This occurs when animals are not on pasture, fed supplements or on a crop for the month listed.";
                        throw (new Exception(_errorMessage));
                    }
                }

                #endregion
                #region Distribution of Excreta 

                // The diet concentration is nutrient per unit of dry matter eaten. For example, 30
                // N over 1000 DM gives 0.03, which UrineModel turns into the urine share.
                double propUrine = GetPropUrine(nutrient, (totalNutrientIntake / enterprise.AnimalDMIntake[month]));

                // Nutrient leaving in product, such as milk or meat, is worked out by the
                // enterprise itself for this month.
                double lossToProduct = enterprise.GetNutrientProductLoss(nutrient, month, _analysis.EffluentSystem);

                // Running totals across months and calls. They are reset only by the enterprise,
                // not in the initialise step above.
                enterprise.TotalNutrientIntake[nutrient].Value += totalNutrientIntake;
                enterprise.TotalProductLoss[nutrient].Value += lossToProduct;
                // Whatever is eaten and not kept in product is excreted.
                double excreta = totalNutrientIntake - lossToProduct;

                //Take out phosphate from excreta of production enterprise 
                if (nutrient != NutrientEnum.K && excreta < 0d)
                {
                    
                    // For every nutrient except K, excreta cannot go negative. Product loss is
                    // then capped at the intake, so the wintering pad split below uses the capped
                    // figure.
                    excreta = 0;
                    lossToProduct = totalNutrientIntake;
                }

                double toEffluent, toLane, toEffluentFeedPad, fromStandOff;
                // Splits the excreta into effluent, lanes, feed pad and stand-off pad shares. All
                // four are fractions of the same excreta.
                ExcretaDistributed(enterprise, month, excreta, out toEffluent, out toLane,  out toEffluentFeedPad, out fromStandOff);

                // Percentage, 0 to 100, of the enterprise on a wintering pad this month.
                double winPadFeed = _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id);
                // The same percentage of shed-fed nutrient is counted as eaten on the wintering
                // pad. Everything else eaten counts as pasture for the wintering pad split.
                totalNutrientIntakeSupplementOnLeftWinterPad += totalNutrientIntakeSupplementInShed * winPadFeed / 100;
                double pastureNutEaten = totalNutrientIntake - totalNutrientIntakeSupplementOnLeftWinterPad;
                double toEffluentWinteringPad, toLaneWinteringPad, toWinteringPad, pastureToWinteringPad, winteringPadTopasture, productWinteringPad;

                // This call may reduce toEffluent and toLane in place, depending on the wintering
                // pad regime. That is why they are passed by reference and why the totals are only
                // added after it returns.
                ExcretaDistributedWinteringPad(enterprise, month, totalNutrientIntakeSupplementOnLeftWinterPad, pastureNutEaten, lossToProduct, totalNutrientIntake, excreta, ref toEffluent,  out toEffluentWinteringPad, ref toLane, out toLaneWinteringPad, ref toEffluentFeedPad, ref fromStandOff, out toWinteringPad, out pastureToWinteringPad, out winteringPadTopasture, out productWinteringPad);

                //accumulates dung

                enterprise.NutrientToLane[nutrient].Value += toLane + toLaneWinteringPad;
                // Effluent and lane totals include both the on-pasture split and the wintering pad
                // part.
                enterprise.NutrientToEffluent[nutrient].Value += toEffluent + toEffluentWinteringPad;
                // Feed pad, stand-off and wintering pad deposits are added per nutrient to every
                // matching structure the enterprise uses.
                AddEffluentDepositedOnStructure<Feedpad>(enterprise.Id, nutrient, toEffluentFeedPad);
                AddEffluentDepositedOnStructure<StandoffPad>(enterprise.Id, nutrient, fromStandOff);
                AddEffluentDepositedOnStructure<WinteringPad>(enterprise.Id, nutrient, toWinteringPad);
                // Pasture-to-pad and pad-to-pasture amounts are only known after the wintering pad
                // split. They feed the inter-block transfers.
                _nutrientPastureToWinterPad[enterprise.Id][month][nutrient].Value += pastureToWinteringPad;
                _nutrientWinterPadToPasture[enterprise.Id][month][nutrient].Value += winteringPadTopasture;
                enterprise.ProductNutrientsRemovedNonDistributed[nutrient].Value += productWinteringPad;

                //Store N and P making sure Ammonia should is not double counted
                if (nutrient == NutrientEnum.N)
                {
                    // Monthly effluent liquids and monthly structure deposits are only tracked for
                    // N, so this branch is the single place they are written.
                    _analysis.EffluentSystem.Distribution.LiquidsOverMonth[month][NutrientEnum.N].Value +=
                        toEffluent + toEffluentWinteringPad;
                    // The month overload always writes into the N slot of the monthly record.
                    AddEffluentDepositedOnStructure<Feedpad>(enterprise.Id, month,toEffluentFeedPad);
                    AddEffluentDepositedOnStructure<StandoffPad>(enterprise.Id, month, fromStandOff);
                    AddEffluentDepositedOnStructure<WinteringPad>(enterprise.Id, month, toWinteringPad);
                }

                //Store Dung to Distribute across Lanes and Feed pad
                //Dung is the previous Dung deposited + the iteration of dung

                if (Utils.IsZero(toEffluent + toLane + fromStandOff + toEffluentFeedPad))
                {
                    // A zero total clears the slot instead of adding to it.
                    _tranfersFromBlock[enterprise.Id][month][nutrient].Value = 0;
                } else
                {
                    // Nutrient taken off the paddocks through effluent, lanes, stand-off pad and
                    // feed pad.
                    _tranfersFromBlock[enterprise.Id][month][nutrient].Value += (toEffluent + toLane + fromStandOff + toEffluentFeedPad);
                }
                

                // Nutrient brought in by feeding. Shed feeding counts only for the part of the
                // enterprise not on the wintering pad; for example, at 25% on the pad, 0.75 of
                // shed nutrient counts. Feed pad nutrient counts in full.
                _tranfersToBlock[enterprise.Id][month][nutrient].Value += totalNutrientIntakeSupplementInShed*(1d - winPadFeed / 100) + totalNutrientIntakeSupplementOnFedPad;
                

                if (nutrient == NutrientEnum.P)
                {
                    // For P, the monthly wintering pad record is also updated, but only on the
                    // first wintering pad structure of the enterprise.
                    if (_analysis.AnimalsOnStructure.GetByStructure<WinteringPad>(enterprise.Id).IsNotEmpty())
                        _analysis.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id).First().EffluentDepositedOverMonth[ month][NutrientEnum.P].Value += toWinteringPad;
                }

                // What remains after every transfer is dung and urine left on pasture.
                double dungDistributed = excreta - toEffluent - toLane - toEffluentWinteringPad -
                                         toEffluentFeedPad - fromStandOff - toLaneWinteringPad - toWinteringPad;
                // Negative remainders are clipped for everything except K, matching the clamp on
                // excreta above.
                if (nutrient !=NutrientEnum.K && dungDistributed < 0)
                {
                    dungDistributed = 0;
                }

                // The remainder is split by the urine proportion. For example, 100 at 0.7 gives 30
                // to dung and 70 to urine.
                if (!Utils.IsZero(dungDistributed))
                {
                    enterprise.Dung[month][nutrient].Value += dungDistributed * (1d - propUrine);
                    enterprise.Urine[month][nutrient].Value += dungDistributed * propUrine;
                }

                #endregion
            }
        }

        /// <summary>
        /// Adds the same amount to every structure of type T that the enterprise uses. With no such
        /// structure, nothing is recorded.
        /// </summary>
        private void AddEffluentDepositedOnStructure<T>(int enterpriseId, NutrientEnum nutrient, double amount) where T:StockPad
        {
            var structures = _analysis.AnimalsOnStructure.GetByStructure<T>(enterpriseId);
            foreach (var structure in structures)
            {
                structure.EffluentDeposited[nutrient].Value += amount; 
            }
        }

        /// <summary>
        /// Monthly counterpart used only for N. Unlike the overload above, it places no constraint
        /// on T.
        /// </summary>
        private void AddEffluentDepositedOnStructure<T>(int enterpriseId, MonthEnum month, double amount) 
        {
            var structures = _analysis.AnimalsOnStructure.GetByStructure<T>(enterpriseId);
            foreach (var structure in structures)
            {
                structure.EffluentDepositedOverMonth[month][NutrientEnum.N].Value += amount;
            }
        }

        /// <summary>
        /// Dung dry matter counterpart of DistributionNutrient. It passes undigested dry matter
        /// through the same two split methods. None of the values passed by reference are changed
        /// here.
        /// </summary>
        private void DistributeDung
            (LivestockEnterprise enterprise, MonthEnum month, 
            ref double suppInFarm, ref double suppStoreFarm, 
            ref double suppOut, double digestSuppIn, 
            ref double foodMilkShed, ref double foodFeedPad, 
            ref double foodWinterPad, ref double foodFodderCrop)
        {
            // Stands in the product loss position of the wintering pad split, so no dry matter is
            // counted as leaving in product.
            const double wet = 0.0;

            // Undigested part of wintering pad feed. For example, 400 DM at 70% digestibility
            // leaves 120.
            var dryMatterShed = foodWinterPad * (100d - _digestWinterPad) / 100;

            // store, using blocks
            var digestOnBlock = (enterprise.PastureDryMatterIntake[month] * (100d - enterprise.Digestability[month]) / 100 +
                                    suppInFarm * (100 - digestSuppIn) / 100 +
                                    suppStoreFarm * (100 - enterprise.SupplementStoredWeightDigested) / 100 +
                                    suppOut * (100 - enterprise.SupplementsRemovedWeightDigested) / 100);

            // Undigested dry matter from shed, feed pad and fodder crop is added to the block and
            // wintering pad amounts, giving total faeces dry matter for the month. For example,
            // 1000 of pasture at 75% digestible alone gives 250.
            var digestInShed = digestOnBlock +
                                      ((100 - _digestMilkShed) * foodMilkShed +
                                       (100 - _digestFeedPad) * foodFeedPad +
                                       (100 - _digestFodderCrop) * foodFodderCrop) / 100 + dryMatterShed; // faeces dry

            double toEffluent;
            double toLane;
            double toEffluentFeedPad;
            double fromStandOff;
            // Total faeces dry matter is split by the same percentages used for nutrients.
            ExcretaDistributed(enterprise, month, digestInShed, out toEffluent, out toLane,  out toEffluentFeedPad, out fromStandOff);
            double toEffluentWinteringPad;
            double toLaneWinteringPad;
            double toWinteringPad;
            double pastureToWinteringPad;
            double winteringPadTopasture;
            double productWinteringPad;

            // Total faeces is passed as both total intake and excreta. Wintering pad shares are
            // therefore fractions of the faeces itself, and the product share comes out as zero.
            ExcretaDistributedWinteringPad(enterprise, month, dryMatterShed, digestOnBlock, wet, digestInShed, digestInShed, ref toEffluent, out toEffluentWinteringPad, ref toLane, out toLaneWinteringPad, ref toEffluentFeedPad, ref fromStandOff, out toWinteringPad, out pastureToWinteringPad, out winteringPadTopasture, out productWinteringPad);

            // Dry matter totals accumulate across months. They were zeroed in the initialise step.
            enterprise.DungToLane += toLane + toLaneWinteringPad;
            enterprise.DungToEffluent += toEffluent + toEffluentWinteringPad;
            AddDungDeposited<Feedpad>(enterprise.Id, toEffluentFeedPad);
            AddDungDeposited<StandoffPad>(enterprise.Id, fromStandOff);
            AddDungDeposited<WinteringPad>(enterprise.Id, toWinteringPad);

            // The remainder stays on pasture and is never counted as negative.
            double  dungDeposited= digestInShed - toLane - toLaneWinteringPad - toEffluent - toEffluentWinteringPad - toEffluentFeedPad - fromStandOff - toWinteringPad;
            enterprise.DungDepositedDryMatter += Math.Max(0,dungDeposited);
        }


        /// <summary>
        /// Adds to the single matching structure. When there is none, it does nothing; when there
        /// is more than one, SingleOrDefault throws.
        /// </summary>
        private void AddDungDeposited<T>(int enterpriseID,double amount) where T : PhysicalStructure
        {
            var structureOnAnimals = _analysis.GetEnterpriseOnStructure<T>(enterpriseID).SingleOrDefault();
            if (structureOnAnimals != null)
            {
                structureOnAnimals.DungDeposited += amount;
            }
        }

        /// <summary>
        /// Excreta distributed when animals are on pasture
        /// </summary>
        private void ExcretaDistributed(LivestockEnterprise enterprise, MonthEnum month, double excreta,
            out double toEffluent, out double toLane, out double toEffluentFeedPad, out double fromStandOff)
        {
            // All four outputs are fractions of the excreta passed in, whether that is a nutrient
            // amount or dung dry matter.
            double percentEffluent, percentLane, percentToFeedPad, percentFromStandOff;

            // Only dairy and dairy goat enterprises send excreta to effluent, feed pads and
            // stand-off pads. Their effluent and lane shares are scaled by the month's lactation
            // ratio.
            if (enterprise is DairyEnterprise || enterprise is DairyGoatEnterprise)
            {
                if (enterprise is DairyEnterprise)
                {
                    // Dairy cows use the lactation ratio for cows.
                    percentEffluent = enterprise.ExcretaTransfer.ToEffluent *
                                      _analysis.EffluentSystem.RatioLactation[month];
                    percentLane = enterprise.ExcretaTransfer.ToLanes * _analysis.EffluentSystem.RatioLactation[month];
                }
                else
                {
                    // Dairy goats use their own monthly lactation ratio.
                    percentEffluent = enterprise.ExcretaTransfer.ToEffluent *
                                      _analysis.EffluentSystem.RatioLactationGoats[month];
                    percentLane = enterprise.ExcretaTransfer.ToLanes *
                                  _analysis.EffluentSystem.RatioLactationGoats[month];
                }
                // Feed pad and stand-off shares come from the time spent on those structures and
                // the share of animals on them.
                percentToFeedPad = GetStructureEffluentNutrientTransfer<Feedpad>(enterprise, month);
                percentFromStandOff = GetStructureEffluentNutrientTransfer<StandoffPad>(enterprise, month);

            }
            else
            {
                // Other enterprises only lose excreta to lanes, with their unscaled lane transfer.
                percentEffluent = 0;
                percentLane = enterprise.ExcretaTransfer.ToLanes;
                percentToFeedPad = 0;
                percentFromStandOff = 0;
            }

            // For example, with excreta 100, effluent 0.1 and lane 0.05, 10 goes to effluent and 5
            // to lanes.
            toEffluent = excreta * percentEffluent;
            fromStandOff = excreta * percentFromStandOff;
            toEffluentFeedPad = excreta * percentToFeedPad;
            toLane = excreta * percentLane;
        }

        /// <summary>
        /// Returns the fraction of excreta dropped on structures of type T. With no structures,
        /// both sums are zero and so is the result.
        /// </summary>
        private double GetStructureEffluentNutrientTransfer<T>(LivestockEnterprise enterprise, MonthEnum month)
            where T : StockPad
        {
            //Enterprise would be combined
            var structures = _analysis.AnimalsOnStructure.GetByStructure<T>(enterprise.Id);

            // Hours per day on the structures, summed and divided by 24, give the share of the day
            // spent there.
            var percentOfTime = structures.Sum(p => p.PercentageOfTime[month])/24;
            var percentOfAnimals = structures.Sum(p => p.PercentageOfEnterprise[month])/100;

            // For example, 6 hours a day with 50% of animals gives 0.25 × 0.5 = 0.125.
            var percentOfEffluent = percentOfTime*percentOfAnimals;

            return percentOfEffluent;
        }


        /// <summary>
        /// Moves part of the excreta onto the wintering pad and works out the pasture exchanges. In
        /// the fed-in regime it also reduces the on-pasture effluent and lane amounts in place.
        /// </summary>
        private void ExcretaDistributedWinteringPad(LivestockEnterprise enterprise, MonthEnum month, double winPadFeed, double pastureNutEaten,  double productLoss, double totalIntake, double excreta, ref double toEffluent, out double toEffluentWinteringPad, ref double toLane, out double toLaneWinteringPad
            , ref double toFeedingPad, ref double toStandOff,  out double toWinteringPad, out double pastureToWinteringPad, out double winteringPadTopasture, out double productWinteringPad)
        {
            // All outputs start at zero, so an enterprise with no wintering pad time leaves the
            // reference values unchanged and returns zeros.
            toWinteringPad = 0;
            winteringPadTopasture = 0;
            pastureToWinteringPad = 0;
            toLaneWinteringPad = 0;
            toEffluentWinteringPad = 0;
            productWinteringPad = 0;
            // Percentage, 0 to 100, of the enterprise on the wintering pad this month.
            var percentWinteringPad = _analysis.AnimalsOnStructure.GetPercentageOfEnterprisesOnWinteringPad(month, enterprise.Id);
            if (percentWinteringPad > 0)
            {
                double percentGrazeOff, toLaneEnterprise;
                // Grazing off raises the effective share. For example, 40% on the pad with 50%
                // grazed off gives 0.4 × 1.5 = 0.6.
                if (enterprise.GrazingOff.PercentageGrazedOff[month] > 0)
                {
                    percentGrazeOff = percentWinteringPad * (1d + enterprise.GrazingOff.PercentageGrazedOff[month] / 100) / 100d;
                }
                else
                {
                    percentGrazeOff = percentWinteringPad / 100;
                }
                // The share is capped at 1, so no more than all the excreta is attributed to time
                // off pasture.
                if (percentGrazeOff > 1d)
                {
                    percentGrazeOff = 1d;
                }

                // Dairy lane transfer is scaled by the lactation ratio, as in ExcretaDistributed.
                // Every other enterprise, dairy goats included, uses the plain lane share here.
                if (enterprise is DairyEnterprise)
                {
                    toLaneEnterprise = enterprise.ExcretaTransfer.ToLanes * _analysis.EffluentSystem.RatioLactation[month];
                }
                else
                {
                    toLaneEnterprise = enterprise.ExcretaTransfer.ToLanes;
                }

                // The regime is taken from the first wintering pad structure of the enterprise.
                var feedingregime = _analysis.GetEnterpriseOnStructure<WinteringPad>(enterprise.Id).Select(p => (WinteringPadRuleType)p.Rule).First().FeedingRegime;

                // Grazing regime: animals split their time between pad and pasture, so nutrient
                // moves in both directions between them.
                if (feedingregime == WinPadFeedingRegimeEnum.Winteringpadgrazing)
                {
                    // Because the enterprise grazed off the block, they can have
                    // a proportion of time on Winpad and a proportion of time on pasture.
                    if (toLane.AlmostEquals(0))
                    {
                        // With no lane excreta from the pasture split, lanes get the full
                        // grazed-off share. Otherwise they get a quarter of it.
                        toLaneWinteringPad = excreta * toLaneEnterprise * percentGrazeOff;
                    }
                    else
                    {
                        toLaneWinteringPad = excreta * (toLaneEnterprise / 4d * percentGrazeOff);
                    }
                   
                    // based on supplements eaten on winter pad and pasture eaten
                    //suppliments * amount of time animals on the winter pad * total amount of time enterprise is grazed off the Block
                    double suppLeftWinterPad = excreta - toEffluent - toLane - toLaneWinteringPad -
                                               toFeedingPad - toStandOff;
                    // Pasture nutrient eaten is carried onto the pad in proportion to the
                    // enterprise's share on the pad.
                    pastureToWinteringPad = pastureNutEaten * percentWinteringPad / 100;

                    // Pad-to-pasture uses the first pad's hours per day over 24, times the
                    // grazed-off share.
                    winteringPadTopasture = suppLeftWinterPad * _analysis.AnimalsOnStructure.GetByStructure<WinteringPad>(enterprise.Id).First().PercentageOfTime[month]/24*percentGrazeOff;

                    // Product loss is apportioned by the pad's share of total intake.
                    productWinteringPad = productLoss*(pastureToWinteringPad + winPadFeed )/totalIntake;          

                    // What stays on the pad is the pad feed plus pasture brought in, less what
                    // returns to pasture, product and lanes. It is clamped so it is never
                    // negative.
                    suppLeftWinterPad = winPadFeed + pastureToWinteringPad - winteringPadTopasture -
                                        productWinteringPad - toLaneWinteringPad;

                    suppLeftWinterPad = Math.Max(0, suppLeftWinterPad);

                    toWinteringPad = suppLeftWinterPad;

                    // Leaves the method so the fed-in branch below does not also run.
                    return;
                }
                {
                    // fed in
                    productWinteringPad = productLoss * winPadFeed / totalIntake;
                    
                    // Fed-in regime: a quarter of the grazed-off share of lane excreta is put
                    // against the pad, and the pasture lane amount keeps only the time not grazed
                    // off. For example, with 20 to lanes at 0.6, 3 is put on the pad's lanes and 8
                    // stays on the pasture lanes.
                    toLaneWinteringPad = toLane*percentGrazeOff/4d;
                    toLane = toLane * (1d-percentGrazeOff) ;
                    // Effluent is split by the pad's share of total intake. For example, 30 of 120
                    // moves a quarter of effluent to the pad's effluent.
                    toEffluentWinteringPad = toEffluent * winPadFeed / totalIntake;
                    toEffluent = toEffluent * (1d-(winPadFeed/ totalIntake));
                    toEffluent = Math.Max(0, toEffluent);
                    // feeding because there is a proportion of time on other stracutre
                    double toWinPad = winPadFeed - productWinteringPad - toEffluentWinteringPad - toLaneWinteringPad;
                    toWinPad = Math.Max(0, toWinPad);

                    // Nutrient left on the pad after product, effluent and lanes, clipped at zero.
                    toWinteringPad = toWinPad;
                }
            }
        }

        /// <summary>
        /// There is no sensivity with regards to grazing off Reside time in paddock
        /// </summary>
        private double GetPastureNutrientIntake(LivestockEnterprise enterprise, MonthEnum month, NutrientEnum nutrient)
        {
            // Sums over every block the enterprise grazes. With no blocks, pasture intake is zero.
            double nutrientIntakePasture = 0d;
            // The filter works on enterprise id, so each placement of the enterprise on a block
            // counts separately.
            foreach (EnterpriseOnBlock animals in _analysis.AnimalsOnBlock.Where(p => p.Enterprise.Id == enterprise.Id))
            {
                BaseBlock block = animals.Block;
                double nutrientPastureComposition = 0d;

                // Nitrogen uses a monthly pasture concentration. Every other nutrient uses a
                // single concentration for the block.
                if (nutrient == NutrientEnum.N)
                {
                    nutrientPastureComposition = GetPastureNutrientIntake(block, month);
                }
                else
                {
                    nutrientPastureComposition = GetPastureNutrientIntake(block, nutrient);
                }
                // Intake per area times block area times percentage concentration. For example, 50
                // DM over 10 area units at 3.5% gives 17.5.
                nutrientIntakePasture += animals.PastureDryMatterIntake[month] * block.Area * nutrientPastureComposition / 100;
            }
            return nutrientIntakePasture;
        }

        /// <summary>
        /// Fixed pasture concentration of the block for a nutrient, in percent.
        /// </summary>
        private double GetPastureNutrientIntake(BaseBlock block, NutrientEnum nutrient)
        {
            return block.PastureNutrientConcentration[nutrient].Value;
        }

        /// <summary>
        /// Monthly pasture nitrogen concentration of the block, in percent.
        /// </summary>
        private double GetPastureNutrientIntake(BaseBlock block, MonthEnum month)
        {
            return block.PastureNitrogenConcentration[month];
        }

        /// <summary>
        /// Gets the Proprotion of Urine
        /// </summary>
        /// <param name="nutrient">Nutrient e.g. N, P, K or None</param>
        /// <param name="nutrientConcentrationDiet">The total amount of Nutrient in Diet</param>
        /// <returns>Return a Proportion Between 1-0 on how much urine is of nutrient</returns>
        private double GetPropUrine(NutrientEnum nutrient, double nutrientConcentrationDiet)
        {
            // Passes the nutrient and its diet concentration to UrineModel. The fraction it
            // returns is used as the urine share, with the rest going to dung.
            return UrineModel.GetProportionOfUrine(nutrient, nutrientConcentrationDiet);
        }

        #endregion

    }
}
