/*
 * Holds scenario-level queries and validation rules for a farm scenario, reading the blocks,
 * enterprises, wetlands and inputs under Resources and the fertiliser rules under Management. The
 * grazing, enterprise and sheep-breed queries answer questions about the scenario, and some of
 * them decide which validators apply, such as whether block pasture shares must add to 100%. Each
 * method marked ValidationRequired takes an IErrorContainer and an ErrorValueDictionary and
 * reports problems through SchemaValidationHelper.AddError, some as warnings. The two
 * report-clearing methods empty the scenario report list and each block's report list.
 */
using System;
using System.Linq;

namespace TalbeVio.Schema {
    
    
    public partial class OverseerAnalysisTypeScenario 
    {
        /// <summary>
        /// Empties the scenario's report list and then every block's report list, with the same
        /// effect as ClearReports.
        /// </summary>
        public void RemoveExistingReports() {
            this.ListOfScenarioReports.Clear();
            foreach (var block in this.Resources.ListOfBlocks) {
                block.ListOfReports.Clear();
            }
        } 

        /// <summary>
        /// When this is true, ValidateGrazingOnBlockPercentageRange skips its check that the
        /// animals on a block eat 100% of its pasture.
        /// </summary>
        public bool IsProportionalGrazingRequiredOnBlocks() {
           return Resources.AnimalDistribution.UpdateStockRatios || IsForcedProportionalGrazing();
        }

        /// <summary>
        /// Proportional grazing is forced when exactly one non-fodder block is grazed or exactly
        /// one enterprise exists.
        /// </summary>
        public bool IsForcedProportionalGrazing() {
            return IsSingleGrazedBlockScenario() || IsSingleEnterpriseScenario();
        }

        /// <summary>
        /// Counts every enterprise of any type, so a scenario with none gives false.
        /// </summary>
        public bool IsSingleEnterpriseScenario() {
            return Resources.ListOfEnterprises.Count() == 1;
        }

        public bool IsSingleGrazedBlockScenario() {
            // Only non-fodder blocks with animals grazing are counted, and the result is true only
            // when the count is exactly one: zero or two such blocks give false.
            return Resources.ListOfBlocks.Count(p => p.TypeOfBlock != BlockTypeEnum.Fodder && p.IsAnimalGrazing(this)) == 1;
        }

        public bool HasEnterprises() {
            return Resources.ListOfEnterprises.IsNotEmpty<LivestockEnterpriseType>();
        }

        /// <summary>
        /// Without sheep enterprises the answer is false. If no sheep enterprise uses monthly stock
        /// reconciliation, any sheep enterprise counts as Merino. Otherwise the stock recs of all
        /// sheep enterprises are scanned for a Merino breed. For example, one monthly-rec
        /// enterprise with only non-Merino recs plus another sheep enterprise with no recs gives
        /// false.
        /// </summary>
        public bool HasMerinoMobs() {
            var sheepEnterprises = Resources.ListOfEnterprises.OfType<SheepEnterpriseType>();
            if (sheepEnterprises.Any() == false) {
                return false;
            }
            if (sheepEnterprises.Any(d => d.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec) == false) {
                return true;
            }
            foreach (var monthlyStockRec in sheepEnterprises.SelectMany(d => d.ListOfMonthlyStockRecs))
            {
                if (monthlyStockRec.Breed == SheepBreedEnum.Merino)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike HasMerinoMobs, this is false when no sheep enterprise uses monthly stock
        /// reconciliation. When one does, every stock rec across all sheep enterprises must be
        /// Merino, and having no recs at all also gives false.
        /// </summary>
        public bool HasOnlyMerinoSheepMobs()
        {
            var sheepEnterprises = Resources.ListOfEnterprises.OfType<SheepEnterpriseType>();
            if (sheepEnterprises.Any(d => d.SpecificationMethod == SpecificationMethodEnum.MonthlyStockRec) == false) {
                return false;
            }
            var monthlyStockRecs = sheepEnterprises.SelectMany(d => d.ListOfMonthlyStockRecs);
            if (monthlyStockRecs.Any()) {
                return monthlyStockRecs.All(d => d.Breed == SheepBreedEnum.Merino);
            }
            return false;
        }

        public void ClearReports() {
            ListOfScenarioReports.Clear();
            Resources.ListOfBlocks.ForEach(p => {
                p.ListOfReports.Clear();
            });
        }

        /// <summary>
        /// Applies only to blocks that require animals and only when proportional grazing is not in
        /// force. The animals' pasture shares are summed, so 60 and 40 pass, while 60 and 30 make
        /// 90 and raise PastureEatenSum. A block with no animals sums to 0 and raises
        /// NoAnimalsGrazing instead.
        /// </summary>
        public void ValidateGrazingOnBlockPercentageRange(BlockType block, IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            if (block.IsAnimalsOnBlockRequired() && !IsProportionalGrazingRequiredOnBlocks()) {
                var animals = block.GetAnimalsOnBlock();
                var sumOfConsumptionOnBlock = animals.Sum(p => p.PercenBlockPastureProd);
                sumOfConsumptionOnBlock = DoubleHelper.Round(sumOfConsumptionOnBlock, 5);
                // The sum is rounded to 5 places before comparing, so the shares must add to 100
                // at that precision.
                if (sumOfConsumptionOnBlock != 100) {
                    if (animals.IsNotEmpty<AnimalOnBlockType>()) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.PastureEatenSum", "The sum of the pasture consumed must be equal to 100% for all animals grazing on the block");
                    } else {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.NoAnimalsGrazing", "Please ensure there is at least one enterprise grazing on each block");
                    }
                }
            }
        }
        
        [ValidationRequired]
        public void ValidateFodderCropRotation(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Sums the area of pastoral blocks marked as ones that a fodder crop rotates through.
            var rotationBlocksArea = this.Resources.ListOfBlocks.OfType<PastoralBlockType>().
                Where(d => d.PastureBlockType == PastureBlockTypeEnum.Foddercropfallowarearotatesthroughthisblock).Sum(d => d.Area_ha);
            var fodderCropAreaTotal = this.Resources.ListOfBlocks.OfType<FodderCropBlockType>().Sum(d => d.Area_ha);
            // Warns when the fodder crop area exceeds a quarter of the rotation area. For example,
            // 12 ha of fodder crop over 40 ha of rotation blocks is above 10 ha, so it warns. With
            // no rotation area there is no warning, whatever the fodder area.
            if (fodderCropAreaTotal > rotationBlocksArea * 0.25 && rotationBlocksArea > 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.FodderCropRotationArea", string.Format("Block {0} [{1}] crop rotation area must be less than or equal to 25% of the pastoral blocks that it rotates through", this.Name, this.ID), ErrorTypeEnum.Warning);
            }
        }
        
        [ValidationRequired]
        public void ValidateRegion(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Either a nearest town or a region is enough. The constructor sets both to Undefined,
            // so a new scenario fails until one is set.
            if (this.NearestTown == NearestTownEnum.Undefined && this.Region == RegionEnum.Undefined) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.NearestTown", string.Format("Please select your nearest town or Region for the Scenario with ID {0}", this.ID));
            }
        }

        [ValidationRequired]
        public void ValidateEnterprisesExist(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // DoesEntityExists is true when at most one enterprise has the same runtime type, so
            // two enterprises of one supported type raise the "Only one" error.
            foreach (var enterprise in LivestockEnterpriseType.GetSupportedEnterprises()) {
                if (!DoesEntityExists(enterprise)) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.LivestockEnterpriseType", string.Format("Only one {0} enterprise is allowed on the scenario", enterprise.ToString()));
                }
            }
            // The missing-enterprise warning is raised only when some block requires farm animals.
            if (this.Resources.ListOfEnterprises.IsEmpty<LivestockEnterpriseType>() && AreEnterprisesRequired()) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Empty, "At least one enterprise is required on the farm", ErrorTypeEnum.Warning);
            }
        }
        
        [ValidationRequired]
        public void ValidateBlocksHaveEnterprisesGrazing(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // The check runs only when enterprises exist. The method returns at the first block
            // with animals grazing, so the error is added only when no block is grazed.
            if (this.HasEnterprises()) {
                foreach (var block in this.Resources.ListOfBlocks) {
                    if (block.IsAnimalGrazing(this)) {
                        return;
                    }
                }
                SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Empty, "Enterprises are specified on the farm but there are no blocks with enterprises grazing", ErrorTypeEnum.Error);
            }
        } 

        [ValidationRequired]
        public void ValidateValidBlocksOnScenario(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Returns at the first block whose type may stand alone, so a single such block
            // satisfies the rule.
            foreach (var block in this.Resources.ListOfBlocks) {
                if (BlockType.IsBlockStandaloneAllowed(block.TypeOfBlock)) {
                    return;
                }
            }

            string blocks = string.Empty;
            // Lists every enum value allowed to stand alone, each followed by ", ".
            foreach (var type in Enum.GetValues(typeof(BlockTypeEnum))) {
                if (BlockType.IsBlockStandaloneAllowed((BlockTypeEnum)type)) {
                    blocks += ((BlockTypeEnum)type).ToString() + ", ";
                }
            }
            // Removes the trailing ", " after the last block type.
            blocks = blocks.Substring(0, blocks.Length - 2);
            SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.RequiresCertainBlocks", string.Format("One of the following block types must be present on the farm: {0}", blocks), ErrorTypeEnum.Warning);
        }
        
        [ValidationRequired]
        public void ValidateArea(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Fodder blocks are left out of the sum, which is rounded to 5 places like the pasture
            // share check.
            var areaSum = (from p in this.Resources.ListOfBlocks where p.TypeOfBlock != BlockTypeEnum.Fodder select p.Area_ha).Sum();
            areaSum = DoubleHelper.Round(areaSum, 5);
            
            // A TotalFarmArea of zero or less skips the check. For example, a total of 100 ha
            // against blocks of 60 and 45 ha (105) raises the error.
            if (this.TotalFarmArea > 0 && this.TotalFarmArea < areaSum) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.FarmArea", "Sum of block areas must be less than or equal to the total farm area");
            }
        }

        [ValidationRequired]
        public void ValidateNaturalWetlandBlockAllocation(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // For blocks that allow a wetland catchment, each wetland's percentages aimed at the
            // block are converted to hectares of that wetland's catchment and summed. For example,
            // 50% of a 20 ha catchment plus 40% of a 30 ha catchment gives 22 ha, which fails on a
            // 20 ha block. Other blocks fail if any wetland gives them a positive share.
            foreach (var block in this.Resources.ListOfBlocks) {
                if (block.IsWetlandCatchmentAllowed()) {
                    var totalCatchmentArea = (from p in Resources.ListOfNaturalWetlands
                                              select p.ListOfBlocks.Where(b => b.BlockID == block.ID).Sum(i=> i.Value) / 100d * p.CatchmentArea).Sum();

                    if (totalCatchmentArea > block.Area_ha) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("OverseerAnalysisTypeScenario.Wetland[{0}]", block.ID), string.Format("The total allocated natural wetland area is greater than the block area for block {0} with ID {1}",block.Name, block.ID));
                    }
                }
                else {
                    if (Resources.ListOfNaturalWetlands.Any(p=> p.ListOfBlocks.Where(b => b.BlockID == block.ID && b.Value > 0).IsNotEmpty())) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("OverseerAnalysisTypeScenario.WetlandNotAllowed[{0}]", block.ID), string.Format("Natural wetland catchment area allocation is not allowed for block {0} with ID {1}", block.Name, block.ID));
                    }
                }
            }
        }

        [ValidationRequired]
        public void ValidateNaturalWetlandOffFarmContribution(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // A wetland is checked only when the area allocated to it falls short of its catchment
            // area. Either the in-farm share is too low, or the shortfall needs an off-farm source
            // type when some area is allocated.
            foreach(var wetland in  Resources.ListOfNaturalWetlands) {
                var totalAllocatedArea = Logic.Resources.WetlandValidationHelper.GetTotalAllocatedArea(wetland, this);
                if (totalAllocatedArea < wetland.CatchmentArea) {
                    if (NotEnoughNaturalWetlandOffFarmCatchmentAreaAllocated(wetland)) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WetlandType.FlowWithinFarm", string.Format("At least 10% of the flow must come from within the farm.  Hence the catchment area defined over blocks must total at least 10%"));
                    } else if (wetland.WetlandOffFarmType == WetlandOffFarmTypeEnum.Undefined && totalAllocatedArea > 0) {
                        SchemaValidationHelper.AddError(errorHandler, errorKeys, "WetlandType.OffFarmSourceRequired", string.Format("An off farm catchment type is required as the total allocated area does not equal the Wetland catchment area"));
                    }
                }
             }
        }

        [ValidationRequired]
        public void ValidateAtLeastOneEnterpriseReceivesDCD(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // A farm-level nitrate inhibitor needs at least one enterprise flagged as receiving
            // DCD.
            if (this.Resources.NitrateInhibitor.IsUsed) {
                var hasValidDCD = Resources.ListOfEnterprises.Any(p => p.DCDInhibitorApplied);
                if (!hasValidDCD) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.DCDEnterprises", "DCD application at the farm level must be applied to at least one enterprise");
                }
             }
        }

        [ValidationRequired]
        public void ValidateDCDAtFarmOrBlockLevelOnly(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // One error is added for each pastoral block that also has its own inhibitor inputs.
            if (this.Resources.NitrateInhibitor.IsUsed) {
                var result = Resources.ListOfBlocks.OfType<PastoralBlockType>().Where(p => p.NitrateInhibitor.IsUsed);
                foreach (PastoralBlockType block in result) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.DCDFarmOrBlockOnly", string.Format("DCD inputs are specified at the farm level but they has also been specified on the {0} block.  Only one set of DCD inputs should be specified", block.Name));
                }
             }
        }

        [ValidationRequired]
        public void ValidateDCDRotationMonths(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Each farm-level DCD application rotation validates itself, with true passed as the
            // last argument.
            foreach (DCDApplicationRotationType rotation in this.Resources.NitrateInhibitor.ListOfApplications) {
                rotation.ValidateApplication(errorHandler, errorKeys, true);
            }
        }
        
        [ValidationRequired]
        public void ValidateFarmFuelUse(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Applies only when fuel usage is specified. A positive petrol or diesel figure is
            // enough to pass.
            if (this.Resources.GreenHouseGasEnergyFootprint.Fuel.UsageSpecified &&
                this.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.Petrol_ltyr <= 0 &&
                this.Resources.GreenHouseGasEnergyFootprint.Fuel.Usage.Diesel_ltyr <= 0) {
                SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.FarmFuelUse", string.Format("Please specify GHG footprint farm fuel use for the Scenario with ID {0}", this.ID));
            }
        }

        [ValidationRequired]
        public void ValidateRSUPerHa(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Only pastoral block area counts. With none, both the dairy and non-dairy RSU checks
            // are skipped.
            var area = this.Resources.ListOfBlocks.OfType<PastoralBlockType>().Sum(p => p.Area_ha);
            if (area > 0) {
                var dairyRecords = this.Resources.ListOfEnterprises.OfType<DairyEnterpriseType>();
                foreach (var dairyRecord in dairyRecords) {
                    dairyRecord.ValidateDairyRSU(errorHandler, errorKeys);
                }

                // Sums the RSU of all non-dairy enterprises. For example, 4100 RSU over 100 ha is
                // 41 RSU/ha and raises the error, while 4000 RSU gives exactly 40 and passes.
                var rsuRecords = Resources.ListOfEnterprises.Where(record => (record as NonDairyEnterpriseType) != null)
                                      .Select(record => record as NonDairyEnterpriseType)
                                      .Sum(p => p.NumberOfRSU);
                if ((rsuRecords / area) > 40) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, string.Format("NonDairyEnterpriseType.RSUPerHa"), "Total number of RSU of sheep, beef and deer should be less than 40 RSU/ha");
                }
            }
        }

        [ValidationRequired]
        public void ValidateLimePerHa(IErrorContainer errorHandler, ErrorValueDictionary errorKeys) {
            // Picks out the fertiliser rules whose product is lime, and each rule's product checks
            // its rate against that rule's block.
            var fertiliserRules = Management.ListOfFertiliserApplicationManagementRules.Where(p => p.NutrientProduct is LimeType);
            foreach (var lime in fertiliserRules) {
                var limeProduct = lime.NutrientProduct as LimeType;
                limeProduct.ValidateRatePerBlockArea(lime.Block, errorHandler, errorKeys);
            }
        }

        [ValidationRequired]
        public void ValidateDrenchingOrBulkProductHealth(IErrorContainer errorHandler, ErrorValueDictionary errorKeys)
        {
            // Each drench product whose enterprise also has a bulk product raises its own error,
            // so two drenches for one enterprise give two errors.
            var drenches = Resources.AnimalHealth.ListOfAnimalHealthProducts.OfType<DrenchProductType>();
            foreach(var drenchRecord in drenches) {
                var entID = drenchRecord.EnterpriseID;
                bool found = Resources.AnimalHealth.ListOfAnimalHealthProducts.OfType<BulkProductApplicationProductType>().Any(p => p.EnterpriseID == entID);
                if (found) {
                    SchemaValidationHelper.AddError(errorHandler, errorKeys, "OverseerAnalysisTypeScenario.DrenchOrBulkProduct", string.Format("You cannot have both Drenching and Bulk products applied as health supplements for {0} enterprise", drenchRecord.Enterprise));
                }
                
            }
        }

        /// <summary>
        /// hasBlocks looks at every wetland in the scenario, not just this one. If any wetland has
        /// a positive block share, this wetland needs its block percentages to total at least 10;
        /// for example, 5% and 3% make 8 and return true. If none do, the result is true only when
        /// an off-farm type is set.
        /// </summary>
        private bool NotEnoughNaturalWetlandOffFarmCatchmentAreaAllocated(WetlandType wetland)
        {
            var hasBlocks = Resources.ListOfNaturalWetlands.Any(p => p.ListOfBlocks.Any(b => b.Value > 0));
            var wetlandBlockPercent = wetland.ListOfBlocks.Sum(p => p.Value);
            if (hasBlocks) {
                return (wetlandBlockPercent < 10) || (wetlandBlockPercent == 0 && wetland.WetlandOffFarmType == WetlandOffFarmTypeEnum.Undefined);
            } 
            return wetland.WetlandOffFarmType != WetlandOffFarmTypeEnum.Undefined;
        }

        private bool AreEnterprisesRequired()
        {
            // Enterprises are required when any block requires farm animals.
            return Resources.ListOfBlocks.Any(block => block.IsFarmAnimalRequired(this));
        }

        private bool DoesEntityExists(LivestockEnterpriseType enterprise)
        {
            // Matches on the exact runtime type, so true comes back for zero or one enterprise of
            // that type and false for two or more.
            var records = (from record in Resources.ListOfEnterprises
                           where record.GetType() == enterprise.GetType()
                           select record);
            return records.Count() <= 1;
        }
    }
}
