/*
 * Splits whole-farm livestock feed, pasture production and animal nutrient flows across the farm's
 * blocks. The constructor builds two consumption tables keyed by block and enterprise. One holds
 * dry matter eaten and is seeded from grazing records and crop movement records; the other holds
 * grazed area and is seeded from grazing records only. InterBlockDMpasture sets each block's
 * relative productivity factor, splits each enterprise's pasture intake among the blocks it grazes
 * and refines that split iteratively, leaving PastureConsumed and DryMatterPastureProduction on
 * blocks and grazing records. DistributeAnimalIntake spreads that consumed pasture over months,
 * and DistributeBlockSetConsumeMon turns it into the monthly tables from which
 * DistributeBlockTransfers, DistributeBlockUrineDung and DistributeProductDrench take each block's
 * share.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Horticultural;
using TalbeVio.Farm.Block.ObjectModel.Pastoral;
using TalbeVio.Farm.Effluent;
using TalbeVio.Generic.Calendar;
using TalbeVio.Nutrients;
using TalbeVio.Schema;

namespace TalbeVio.Model
{
    /// <summary>
    /// Holds the per-block and per-enterprise working dictionaries for one farm analysis. The
    /// methods below write their results onto the farm's blocks and enterprise records in place
    /// rather than returning them.
    /// </summary>
    internal class InterBlockModel
    {
        /// <summary>
        /// Farm whose blocks, enterprises and grazing records the public methods read and update in
        /// place.
        /// </summary>
        private readonly FarmManagement _analysis;

        /// <summary>
        /// Supplies the relative productivity method that GetBlockRelativeProductivities and
        /// GetBlockDMpasture branch on.
        /// </summary>
        private readonly OverseerAnalysisTypeScenario _scenario;
        /// <summary>
        /// Relative productivity factor per block ID. It is seeded with zero here and by
        /// InterBlockDMpasture, set by GetBlockRelativeProductivities, and used as each block's
        /// target share when pasture intake is split.
        /// </summary>
        private Dictionary<int, double> _interBlock = new Dictionary<int, double>();

        /// <summary>
        /// Pasture utilisation per block ID as a fraction; SetReportBlockPasture reports it times
        /// 100. Only blocks with animals eating pasture get a value from the block, and consumed
        /// pasture is divided by it to give production.
        /// </summary>
        private Dictionary<int, double> _pastureUtilisation = new Dictionary<int, double>();
        /// <summary>
        /// Total area of blocks with animals eating pasture, summed once in the constructor. Pair
        /// weights divide block area by it, and mean production per grazed area is derived from it.
        /// </summary>
        private double _areaGrazed;
        /// <summary>
        /// Per enterprise ID, the mismatch that GetBlockDMPastureInterasses writes for the lower
        /// trial correction factor; _differenceNew holds the one for the higher trial factor.
        /// </summary>
        private Dictionary<int, double> _differenceOld = new Dictionary<int, double>();
        private Dictionary<int, double> _differenceNew = new Dictionary<int, double>();
        /// <summary>
        /// Each block's pasture production relative to the mean per grazed area after the first
        /// intake split. GetBlockDMPastureInterasses starts its iteration from a copy of it.
        /// </summary>
        private Dictionary<int, double> _relativeBlockPasture = new Dictionary<int, double>();
        /// <summary>
        /// Per block ID, the block's PastureConsumed after the first split.
        /// GetBlockDMPastureInterasses divides removed supplement by it.
        /// </summary>
        private Dictionary<int, double> _animalIntake = new Dictionary<int, double>();

        /// <summary>
        /// Callback used by the private DistributeBlockTransfers to add an amount of one nutrient
        /// to whichever block quantity the public caller selected.
        /// </summary>
        internal delegate void PlusEqualsDelegate(BaseBlock block, NutrientEnum nutrient, double amountToAdd);

        /// <summary>
        /// Monthly values for one block and enterprise pair: dry matter eaten in one table, grazed
        /// area in the other.
        /// </summary>
        internal class LiveStockEntepriseConsumption : EnterpriseOnBlockValuePair<MonthDataDouble>
        {
            /// <summary>
            /// Grazing record behind this pair, or null for pairs added only from crop movement
            /// records.
            /// </summary>
            public EnterpriseOnBlock Grazed { get; private set; }

            public LiveStockEntepriseConsumption(BaseBlock block, LivestockEnterprise enterprise)
                : base(block, enterprise)
            {
                // Starts with its own monthly container, so later per-month reads and additions
                // have a value to work on.
                Value = new MonthDataDouble();
            }

            public bool IsPastureGrazed()
            {
                return Grazed != null;
            }

            public void SetPastureGrazed(EnterpriseOnBlock onBlock)
            {
                Grazed = onBlock;
            }
        }
        /// <summary>
        /// Table of consumption records grouped by block ID. AddMapping returns an existing record
        /// instead of adding a second one, so each block holds at most one record per enterprise
        /// ID.
        /// </summary>
        internal class DryMatterBlockConsumption
        {
            Dictionary<int, List<LiveStockEntepriseConsumption>> _consumed = new Dictionary<int, List<LiveStockEntepriseConsumption>>();

            public DryMatterBlockConsumption()
            {
            }

            /// <summary>
            /// Flattens the table lazily, block by block in the dictionary's enumeration order.
            /// Adding to _consumed while a caller is still enumerating would break the iteration.
            /// </summary>
            public IEnumerable<LiveStockEntepriseConsumption> GetEnterprises()
            {
                foreach (var pair in _consumed)
                {
                    foreach (var record in pair.Value)
                    {
                        yield return record;
                    }
                }
            }
            /// <summary>
            /// Adds or reuses the record for the grazing record's block and enterprise, then links
            /// it to that grazing record, replacing any earlier link.
            /// </summary>
            public LiveStockEntepriseConsumption AddMapping(EnterpriseOnBlock onBlock)
            {
                var consume = AddMapping(onBlock.Block, onBlock.Enterprise);
                consume.SetPastureGrazed(onBlock);
                return consume;
            }
            /// <summary>
            /// Creates the block's list on first use, then returns the existing record for the
            /// enterprise ID if there is one, so repeated calls for the same pair share one record.
            /// </summary>
            public LiveStockEntepriseConsumption AddMapping(BaseBlock block, LivestockEnterprise enterprise)
            {
                if (_consumed.ContainsKey(block.ID) == false)
                    _consumed.Add(block.ID, new List<LiveStockEntepriseConsumption>());

                LiveStockEntepriseConsumption e = GetConsumed(block, enterprise);

                if (e == null)
                {
                    e = new LiveStockEntepriseConsumption(block, enterprise);
                    _consumed[block.ID].Add(e);
                }
                return e;
            }
            public LiveStockEntepriseConsumption GetConsumed(EnterpriseOnBlock onBlock)
            {
                return GetConsumed(onBlock.Block, onBlock.Enterprise);
            }
            /// <summary>
            /// Returns null when the block or the enterprise has no record. Single finds exactly
            /// one match because AddMapping keeps one record per enterprise on a block.
            /// </summary>
            public LiveStockEntepriseConsumption GetConsumed(BaseBlock block, LivestockEnterprise enterprise)
            {
                if (Exists(block, enterprise))
                    return _consumed[block.ID].Single(p => p.Enterprise.Id == enterprise.Id);

                return null;
            }
            public double GetAmountConsumed(BaseBlock block, LivestockEnterprise enterprise, MonthEnum month)
            {
                return GetConsumed(block, enterprise).Value[month];
            }
            /// <summary>
            /// Enterprises are matched by Id rather than by reference, so two enterprise objects
            /// with the same Id count as one.
            /// </summary>
            public bool Exists(BaseBlock block, LivestockEnterprise enterprise)
            {
                if (_consumed.ContainsKey(block.ID))
                    return _consumed[block.ID].Exists(p => p.Enterprise.Id == enterprise.Id);

                return false;
            }

            /// <summary>
            /// Sums one enterprise's monthly values over every block it has a record on. For
            /// example, 200 on one block and 300 on another in March give 500 for March.
            /// </summary>
            public MonthDataDouble GetTotalConsumed(LivestockEnterprise enterprise)
            {
                MonthDataDouble total = new MonthDataDouble();

                foreach (LiveStockEntepriseConsumption mapping in GetEnterprises().Where(p => p.Enterprise.Id == enterprise.Id))
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        total[month] = total[month] + mapping.Value[month];
                    }
                }

                return total;
            }

        }

        /// <summary>
        /// The field initializers for the two consumption tables run before this body, so the
        /// tables exist here even though they are declared further down.
        /// </summary>
        public InterBlockModel(FarmManagement analysis, OverseerAnalysisTypeScenario scenario)
        {
            _analysis = analysis;
            _scenario = scenario;

            // Every block starts with a zero factor, so later lookups by block ID find a key.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                _interBlock.Add(block.ID, 0);

                if (block.HasAnimalsEatingPasture)
                    _areaGrazed += block.Area;
            }

            // Grazing records go into both tables and are linked first, so the movement pass below
            // reuses their records instead of creating unlinked ones.
            foreach (EnterpriseOnBlock pair in analysis.AnimalsOnBlock)
            {
                _blockConsume.AddMapping(pair);
                _blockAreaConsume.AddMapping(pair);
            }

            // Crop movement records are added to the dry matter table only. The area table keeps
            // grazing pairs alone and serves as a fallback share when no dry matter was recorded.
            foreach (BaseBlock block in analysis.Blocks)
            {
                foreach (BlockEnterprise item in block.EnterpriseMovement)
                {
                    _blockConsume.AddMapping(item.Block, item.Enterprise);
                }
            }

        }

        /// <summary>
        /// _blockConsume holds monthly dry matter eaten per block and enterprise, multiplied by
        /// block area. _blockAreaConsume holds the block's area in the months the enterprise grazes
        /// a pastoral block.
        /// </summary>
        DryMatterBlockConsumption _blockConsume = new DryMatterBlockConsumption();
        DryMatterBlockConsumption _blockAreaConsume = new DryMatterBlockConsumption();

        string _errorMessage = string.Empty;

        /// <summary>
        /// Resets block production, factors and consumed pasture and reloads utilisation. It then
        /// runs the pasture split only when some grazing record grazes in some month; otherwise the
        /// reset values stay at zero.
        /// </summary>
        public void InterBlockDMpasture()
        {
            // Starts from a fresh per-block dictionary; blocks without animals eating pasture keep
            // whatever ToKeyValuePair gives them.
            _pastureUtilisation = _analysis.Blocks.ToKeyValuePair();

            foreach (BaseBlock block in _analysis.Blocks)
            {
                block.DryMatterPastureProduction = 0;

                if (block.HasAnimalsEatingPasture)
                    _pastureUtilisation[block.ID] = block.GetPastureUtilisation();

                _interBlock[block.ID] = 0;

                // Consumed pasture has to be cleared because GetBlockDMpasture adds to it rather
                // than assigning it.
                foreach (var onBlock in block.EnterpriseManager)
                    onBlock.PastureConsumed = 0;
            }

            if (GetRequiresAnimalData())
            {
                // GetBlockDMpasture reads the factors that GetBlockRelativeProductivities sets, so
                // these two calls cannot swap places.
                GetBlockRelativeProductivities();
                GetBlockDMpasture();

                SetReportBlockPasture();
            }
        }

        /// <summary>
        /// Spreads each grazing record's PastureConsumed over months in proportion to the
        /// enterprise's monthly pasture intake times the share of that month spent grazing there.
        /// For example, intakes of 10 and 30 in two grazed months with proportion 1 and
        /// PastureConsumed 800 give 200 and 600. It relies on the PastureConsumed that
        /// InterBlockDMpasture leaves.
        /// </summary>
        public void DistributeAnimalIntake()
        {
            double animalIntakeOnEnterprise;

            foreach (EnterpriseOnBlock grouping in _analysis.AnimalsOnBlock)
            {
                animalIntakeOnEnterprise = 0;
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    animalIntakeOnEnterprise += grouping.Enterprise.PastureDryMatterIntake[month] * grouping.MonthGrazedProportion[month];
                }

                // A zero total is skipped to avoid dividing by zero. Months the record does not
                // graze keep their previous monthly intake.
                if (animalIntakeOnEnterprise > 0)
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        if (_analysis.IsGrazingPastureOnMonth(grouping, month))
                        {
                            grouping.PastureDryMatterIntake[month] = grouping.PastureConsumed * grouping.Enterprise.PastureDryMatterIntake[month] * grouping.MonthGrazedProportion[month] / animalIntakeOnEnterprise;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The selector picks which CompositeNutrient on each block's NutrientTransfer to fill, so
        /// one routine serves several transfer kinds. That target is zeroed first because the
        /// delegate only adds.
        /// </summary>
        public void DistributeBlockTransfers(Func<BaseBlock.BlockPastureNutrientTransfer, CompositeNutrient> transfer, Dictionary<int, MonthDataNutrient> animalNutrients)
        {
            foreach (BaseBlock block in _analysis.Blocks)
                transfer(block.NutrientTransfer).Zero();

            DistributeBlockTransfers(animalNutrients, delegate(BaseBlock block, NutrientEnum nutrient, double amountToAdd)
                                                          {
                                                              transfer(block.NutrientTransfer)[nutrient].Value += amountToAdd;
                                                          });
        }


        /// <summary>
        /// Fills both monthly tables from the current grazing records and supplements, using the
        /// PastureDryMatterIntake that DistributeAnimalIntake writes.
        /// </summary>
        public void DistributeBlockSetConsumeMon()
        {
            // In the area table, each month an enterprise grazes a pastoral block its weight is
            // that block's whole area. Months it does not graze are left unchanged.
            foreach (EnterpriseOnBlock onBlock in _analysis.AnimalsOnBlock)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    if (IsGrazingOnBlock(onBlock, month))
                        _blockAreaConsume.GetConsumed(onBlock).Value[month] = onBlock.Block.Area;
                }
            }

            double supplementImported, supplementProduced, supplementStored;

            foreach (var enterpriseOnBlock in _blockConsume.GetEnterprises())
            {
                supplementImported = 0;
                supplementProduced = 0;
                supplementStored = 0;

                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    // Only pairs linked to a grazing record get the pasture and supplement terms;
                    // crop movement pairs get only the crop term below.
                    if (enterpriseOnBlock.IsPastureGrazed())
                    {
                        var consume = enterpriseOnBlock.Grazed;

                        // Each supplement source is the block's dry matter from that source times
                        // the enterprise's feed timing for the month times its percentage of
                        // pasture eaten on this block. For example, 5000 imported, timing 0.1 and
                        // 40 percent give 200.
                        supplementImported = consume.Block.DryMatterImported * consume.Enterprise.SupplementConsumed.OnBlocks.Imported.FeedTiming[month] * consume.PercentageOfPastureConsumed / 100;
                        supplementProduced = consume.Block.DryMatterFromBlocks * consume.Enterprise.SupplementConsumed.OnBlocks.FromBlocks.FeedTiming[month] * consume.PercentageOfPastureConsumed / 100;
                        supplementStored = consume.Block.DryMatterFromStorage * consume.Enterprise.SupplementConsumed.OnBlocks.FromStorage.FeedTiming[month] * consume.PercentageOfPastureConsumed / 100;

                        enterpriseOnBlock.Value[month] =
                            consume.PastureDryMatterIntake[month] +
                            supplementImported + supplementProduced + supplementStored;

                        // Cut and carry crop fed to the enterprise this month is shared by area
                        // over the pastoral blocks it grazes this month. For example, 1000 fed
                        // with this block covering 20 of 50 grazed area adds 400.
                        var areaGrazedWithATea = GetBlockAreaGrazed(enterpriseOnBlock.Enterprise, month);
                        if (areaGrazedWithATea > 0 && enterpriseOnBlock.IsPastureGrazed() && IsGrazingOnBlock(consume, month))
                            enterpriseOnBlock.Value[month] += consume.Enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.Monthly[month].DryMatter * consume.Block.Area / areaGrazedWithATea;
                    }

                    // Adds dry matter this enterprise ate from crops on the same block. The result
                    // is then multiplied by block area, so shares taken from these values grow
                    // with block size.
                    enterpriseOnBlock.Value[month] = enterpriseOnBlock.Value[month] + GetDryMatterConsumedOnCrop(enterpriseOnBlock, month);
                    enterpriseOnBlock.Value[month] = enterpriseOnBlock.Value[month] * enterpriseOnBlock.Block.Area;
                }
            }
        }

        /// <summary>
        /// Sums CropDryMatterConsumed for the month over this enterprise's movement records on
        /// blocks whose Block.ID equals the record's block ID.
        /// </summary>
        private double GetDryMatterConsumedOnCrop(LiveStockEntepriseConsumption enterpriseOnBlock, MonthEnum month)
        {
            double consumed = 0;

            foreach (BaseBlock block in _analysis.Blocks.Where(p => p.Block.ID == enterpriseOnBlock.Block.ID))
            {
                consumed += block.EnterpriseMovement.Where(p => p.Enterprise.Id == enterpriseOnBlock.Enterprise.Id).Sum(p => p.CropDryMatterConsumed[month]);
            }

            return consumed;
        }

        /// <summary>
        /// Gives each block a share of each enterprise's monthly dung and urine equal to its share
        /// of that enterprise's dry matter eaten that month, divided by block area. For example,
        /// 250 of 1000 eaten on a block of area 10 with dung N of 80 adds 20 / 10 = 2.
        /// </summary>
        public void DistributeBlockUrineDung()
        {
            double percentage;

            // The reset has to precede the loop below, because deposits there are added with +=
            // across enterprises and nutrients.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                foreach (BlockEnterprise consumed in block.EnterpriseMovement)
                {
                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                        {
                            consumed.DungDeposited[month][nutrient].Value = 0;
                            consumed.UrineDeposited[month][nutrient].Value = 0;
                        }
                    }
                }
            }


            double herdOnCropTotal = 0;
            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                foreach (var enterpriseOnBlock in _blockConsume.GetEnterprises())
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        // The enterprise total is recomputed for each record and month. When it is
                        // zero the enterprise ate nothing that month and nothing is deposited.
                        herdOnCropTotal = _blockConsume.GetTotalConsumed(enterpriseOnBlock.Enterprise)[month];

                        if (herdOnCropTotal > 0)
                        {
                            percentage = _blockConsume.GetConsumed(enterpriseOnBlock.Block, enterpriseOnBlock.Enterprise).Value[month] / herdOnCropTotal;

                            if (percentage > 0)
                            {
                                // Grazing pairs deposit through a movement record fetched or
                                // created here, so dung from pasture lands on the same record type
                                // as dung from crops.
                                BlockEnterprise blockConsume = enterpriseOnBlock.Block.EnterpriseMovement.GetAndAddIfEmpty(enterpriseOnBlock.Block, enterpriseOnBlock.Enterprise);

                                blockConsume.DungDeposited[month][nutrient].Value += blockConsume.Enterprise.Dung[month][nutrient].Value * percentage / blockConsume.Block.Area;
                                blockConsume.UrineDeposited[month][nutrient].Value += blockConsume.Enterprise.Urine[month][nutrient].Value * percentage / blockConsume.Block.Area;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hands each block that implements IBlockUrineDungDistribution its own redistribution of
        /// dung and urine; other blocks are skipped.
        /// </summary>
        public void DistributeBlockUrineDungFromCropToPastoral()
        {
            foreach (var block in _analysis.Blocks)
            {
                if (block is IBlockUrineDungDistribution)
                    ((IBlockUrineDungDistribution)block).DistributeUrineDung();
            }
        }


        /// <summary>
        /// Shares each enterprise's removed product nutrients and drench nutrients across blocks by
        /// the dry matter it ate there, summed over months. Once every enterprise has been added,
        /// the block totals are converted to amounts per unit area.
        /// </summary>
        public void DistributeProductDrench()
        {
            double percentageofConsumedOnBlock;
            double percentageofNondistributedProductRemovedFromFarm;

            // Per enterprise ID, the denominator for block shares; per-pair totals are kept
            // alongside it in a list.
            Dictionary<int, double> herdOnCropTotal = _analysis.Enterprises.ToKeyValuePair();
            List<EnterpriseOnBlockValuePair<double>> herdOnCropTotalPerProperty = new List<EnterpriseOnBlockValuePair<double>>();

            foreach (BaseBlock block in _analysis.Blocks)
            {
                foreach (NutrientEnum item in Enum.GetValues(typeof(NutrientEnum)))
                {
                    block.EnterpriseManager.ProductOut[item].Value = 0;
                    block.Budget.SupplementDrenches[item].Value = 0;
                }
            }

            // Sums each pair's months into one figure. Grazing pairs with some consumption are
            // scaled by their drench distribution factor before being added to the enterprise
            // total.
            foreach (LiveStockEntepriseConsumption pair in _blockConsume.GetEnterprises())
            {
                var enterpriseOnBlockPair = new EnterpriseOnBlockValuePair<double>(pair.Block, pair.Enterprise) { Value = pair.Value.Sum() };
                herdOnCropTotalPerProperty.Add(enterpriseOnBlockPair);

                if (enterpriseOnBlockPair.Value > 0 && pair.IsPastureGrazed())
                    enterpriseOnBlockPair.Value *= pair.Grazed.GetDrenchInterAssessDistributionFactor();

                herdOnCropTotal[enterpriseOnBlockPair.Enterprise.Id] = herdOnCropTotal[enterpriseOnBlockPair.Enterprise.Id] + enterpriseOnBlockPair.Value;
            }


            foreach (EnterpriseOnBlockValuePair<double> consumed in herdOnCropTotalPerProperty)
            {
                LivestockEnterprise enterprise = consumed.Enterprise;

                // An enterprise with no consumption anywhere puts nothing on any block, which also
                // avoids dividing by zero.
                if (herdOnCropTotal[enterprise.Id] > 0)
                {
                    percentageofConsumedOnBlock = consumed.Value / herdOnCropTotal[enterprise.Id];

                    foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                    {
                        if (enterprise.ProductNutrientsRemoved[nutrient].Value > 0)
                        {
                            // Fraction of removed product outside the non-distributed amount; the
                            // check above keeps this from dividing by zero. For example, removed
                            // 100 and non-distributed 30 give 0.7, and with a block share of 0.4
                            // and GetProductRemoved of 100 the block gets 28.
                            percentageofNondistributedProductRemovedFromFarm = (enterprise.ProductNutrientsRemoved[nutrient].Value - enterprise.ProductNutrientsRemovedNonDistributed[nutrient].Value) / enterprise.ProductNutrientsRemoved[nutrient].Value;

                            consumed.Block.EnterpriseManager.ProductOut[nutrient].Value += enterprise.GetProductRemoved(nutrient) * percentageofNondistributedProductRemovedFromFarm * percentageofConsumedOnBlock;
                        }

                        // Drench given on a wintering pad is subtracted before sharing, so only
                        // the remainder is spread over blocks, whether or not any product was
                        // removed.
                        consumed.Block.Budget.SupplementDrenches[nutrient].Value += (enterprise.AnalysisDrench[nutrient].Value - enterprise.SupplementConsumed.OnWinteringPad.Drench.Nutrients[nutrient].Value) * percentageofConsumedOnBlock;

                    }
                }
            }

            // Dividing by area after all enterprises have been added scales each block total
            // exactly once.
            foreach (var block in _analysis.Blocks)
            {
                foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
                {
                    block.EnterpriseManager.ProductOut[nutrient].Value = block.EnterpriseManager.ProductOut[nutrient].Value / block.Area;
                    block.Budget.SupplementDrenches[nutrient].Value = block.Budget.SupplementDrenches[nutrient].Value / block.Area;
                }
            }
        }

        /// <summary>
        /// True only for pastoral blocks that the record grazes that month, so fodder and crop
        /// blocks never count as grazed area.
        /// </summary>
        private bool IsGrazingOnBlock(EnterpriseOnBlock onBlock, MonthEnum month)
        {
            return onBlock.Block is PastoralBlock && _analysis.IsGrazingPastureOnMonth(onBlock, month);
        }

        /// <summary>
        /// Total area of the pastoral blocks this enterprise grazes in the month; it is the
        /// denominator for sharing cut and carry feed.
        /// </summary>
        private double GetBlockAreaGrazed(LivestockEnterprise enterprise, MonthEnum month)
        {
            double area = 0;
            foreach (var block in _analysis.AnimalsOnBlock.Where(p => p.Enterprise.Id == enterprise.Id))
            {
                if (IsGrazingOnBlock(block, month))
                    area = area + block.Block.Area;
            }
            return area;
        }

        /// <summary>
        /// For every nutrient, record and month in which the enterprise has some of the nutrient,
        /// adds the block's share of that amount through plusEquals. The share is the block's dry
        /// matter eaten over the enterprise's total for that month. When nothing was eaten, it
        /// falls back to the block's share of grazed area, so blocks of 20 and 30 grazed get 0.4
        /// and 0.6. With neither total, that month's amount is not placed.
        /// </summary>
        private void DistributeBlockTransfers(Dictionary<int, MonthDataNutrient> animalNutrientMonth, PlusEqualsDelegate plusEquals)
        {
            double proportion = 0;
            double total = 0;
            double totalArea = 0;

            foreach (NutrientEnum nutrientEnum in Enum.GetValues(typeof(NutrientEnum)))
            {
                foreach (var enterpriseOnBlock in _blockConsume.GetEnterprises())
                {
                    foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                    {
                        if (animalNutrientMonth[enterpriseOnBlock.Enterprise.Id][month][nutrientEnum].Value > 0)
                        {
                            total = _blockConsume.GetTotalConsumed(enterpriseOnBlock.Enterprise)[month];
                            totalArea = _blockAreaConsume.GetTotalConsumed(enterpriseOnBlock.Enterprise)[month];

                            if (total > 0)
                            {
                                proportion = _blockConsume.GetConsumed(enterpriseOnBlock.Block, enterpriseOnBlock.Enterprise).Value[month] / total;
                                plusEquals(enterpriseOnBlock.Block, nutrientEnum, animalNutrientMonth[enterpriseOnBlock.Enterprise.Id][month][nutrientEnum].Value * proportion);
                            }
                            else if (totalArea > 0)
                            {
                                proportion = _blockAreaConsume.GetConsumed(enterpriseOnBlock.Block, enterpriseOnBlock.Enterprise).Value[month] / totalArea;
                                plusEquals(enterpriseOnBlock.Block, nutrientEnum, animalNutrientMonth[enterpriseOnBlock.Enterprise.Id][month][nutrientEnum].Value * proportion);
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Reports each block's pasture figures. Production is consumed pasture divided by
        /// utilisation, plus dry matter removed as supplement, rounded: 8000 / 0.8 + 500 gives
        /// 10500. Utilisation is passed as a percentage, and zero utilisation reports zero
        /// production instead of dividing by zero.
        /// </summary>
        private void SetReportBlockPasture()
        {
            double y = 0;
            double utilisation = 0;
            double dmRemoved = 0;
            double dryMatterValue = 0;

            foreach (BaseBlock block in _analysis.Blocks)
            {
                y = block.PastureConsumed;
                utilisation = _pastureUtilisation[block.ID];
                dmRemoved = block.SupplementRemoval.DryMatterRemoved;

                if (utilisation > 0)
                {
                    dryMatterValue = y / utilisation + dmRemoved;
                    dryMatterValue = dryMatterValue.Round();
                }
                else { dryMatterValue = 0; }

                block.CreatePastureProductionReport(y, utilisation * 100, dmRemoved, dryMatterValue);
            }
        }


        /// <summary>
        /// Sets each block's relative factor, then divides all factors by the largest pastoral
        /// factor, so the most productive pastoral block scores 1.
        /// </summary>
        private void GetBlockRelativeProductivities()
        {
            double maxRelativeProd = 0;
            double cropAreaForWholeFarmRelativeYield = 0;
            double allCropping = 0;
            double totalPastoralArea = 0;
            double totalPastoralRelativeYield = 0;
            double wholeFarmRelativeYield;
            double cropAreaNoRelativeYieldInFarm;
            maxRelativeProd = 0;
            // A pastoral factor comes from relative yield, is 1 everywhere when blocks are not
            // differentiated, or is otherwise the block's own relative productivity.
            foreach (PastoralBlock pastoralBlock in _analysis.GetBlocksOnFarm(BlockTypeEnum.Pastoral))
            {
                if (_scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Relativeyield)
                    _interBlock[pastoralBlock.ID] = pastoralBlock.RelativeYield;
                else if (_scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Nodifferencebetweenblocks)
                    _interBlock[pastoralBlock.ID] = 1;
                else
                    _interBlock[pastoralBlock.ID] = pastoralBlock.Block.RelativeProductivity;

                maxRelativeProd = Math.Max(maxRelativeProd, _interBlock[pastoralBlock.ID]);

                totalPastoralRelativeYield += (_interBlock[pastoralBlock.ID] * pastoralBlock.Area);
                totalPastoralArea += pastoralBlock.Area;
                // Blocks a fodder crop rotates through are averaged separately, and that average
                // becomes the base factor for fodder blocks.
                if (pastoralBlock.FodderCropRotatesThrough)
                {
                    cropAreaForWholeFarmRelativeYield += (_interBlock[pastoralBlock.ID] * pastoralBlock.Area);
                    allCropping += pastoralBlock.Area;
                }
            }

            // Area-weighted mean pastoral factor: 1.2 on area 10 and 0.8 on area 30 give 36 / 40 =
            // 0.9. It falls back to 1 with no pastoral area, and the crop average falls back to
            // this mean when no block is in the rotation.
            if (totalPastoralArea > 0)
                wholeFarmRelativeYield = totalPastoralRelativeYield / totalPastoralArea;
            else
                wholeFarmRelativeYield = 1;

            if (allCropping > 0)
                cropAreaNoRelativeYieldInFarm = cropAreaForWholeFarmRelativeYield / allCropping;
            else
                cropAreaNoRelativeYieldInFarm = wholeFarmRelativeYield;

            // Fodder, fruit and cut and carry blocks get the base factor times the sum of their
            // monthly pasture proportions; fruit blocks are also multiplied by their pasture
            // growth rate. For example, a base of 0.9 with proportions summing to 6 gives 5.4.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Fodder)
                    _interBlock[block.ID] = cropAreaNoRelativeYieldInFarm * block.GetMonthlyPastureProportion().Sum(p => p.Value);
                else if (block.TypeOfBlock == BlockTypeEnum.FruitCrop)
                    _interBlock[block.ID] = wholeFarmRelativeYield * block.GetMonthlyPastureProportion().Sum(p => p.Value) * ((FruitBlock)block).PastureGrowthRate;
                else if (block.TypeOfBlock == BlockTypeEnum.CutAndCarry)
                    _interBlock[block.ID] = wholeFarmRelativeYield * block.GetMonthlyPastureProportion().Sum(p => p.Value);
            }


            // Normalises by the maximum from pastoral blocks only. Continuing the example, 1.2
            // becomes 1, 0.8 becomes about 0.667 and 5.4 becomes 4.5, so non-pastoral factors can
            // exceed 1. With no positive pastoral factor, values are left unscaled.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                if (maxRelativeProd > 0)
                    _interBlock[block.ID] = _interBlock[block.ID] / maxRelativeProd;
            }
        }

        /// <summary>
        /// First split of each enterprise's pasture intake across the blocks it grazes, weighted by
        /// relative factor, percentage of pasture eaten there and block area. For the methods
        /// listed below, the split is then refined by GetBlockDMPastureInterasses using correction
        /// factors per enterprise.
        /// </summary>
        private void GetBlockDMpasture()
        {
            double animalEnterprisePropOfArea = 0;
            double pastureIntakeAdjustment = 0;
            double dmKgPasture1, dmKgPasturePU1, dmKgPasturePU2 = 0;


            Dictionary<EnterpriseOnBlock, double> dmPastureEateninEnterprisePerBlock = new Dictionary<EnterpriseOnBlock, double>();
            Dictionary<int, double> dmPastureProductionForGrazedEnterpriseAreaPerBlock = _analysis.Enterprises.ToKeyValuePair();
            Dictionary<int, double> correctionOld = _analysis.Enterprises.ToKeyValuePair();
            Dictionary<int, double> correctionNew = _analysis.Enterprises.ToKeyValuePair();
            _differenceOld = _analysis.Enterprises.ToKeyValuePair();

            // Clears the stored relative pasture for every block, adding keys on the first run.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                if (_relativeBlockPasture.ContainsKey(block.ID))
                    _relativeBlockPasture[block.ID] = 0;
                else
                    _relativeBlockPasture.Add(block.ID, 0);
            }


            // A pair's weight is factor × percentage / 100 × area / grazed area, so factor 1, 50
            // percent and 20 of 100 grazed area give 0.1. Weights are also totalled per
            // enterprise, and pairs on zero-factor blocks get weight zero.
            foreach (EnterpriseOnBlock animalsInCorrectProportionToBlocks in _analysis.AnimalsOnBlock.GetEnterprisesGrazingPasture())
            {
                if (_interBlock[animalsInCorrectProportionToBlocks.Block.ID] > 0)
                {
                    animalEnterprisePropOfArea = _interBlock[animalsInCorrectProportionToBlocks.Block.ID] * animalsInCorrectProportionToBlocks.PercentageOfPastureConsumed / 100 * animalsInCorrectProportionToBlocks.Block.Area / _areaGrazed;
                    dmPastureEateninEnterprisePerBlock.Add(animalsInCorrectProportionToBlocks, animalEnterprisePropOfArea);
                    dmPastureProductionForGrazedEnterpriseAreaPerBlock[animalsInCorrectProportionToBlocks.Enterprise.Id] = dmPastureProductionForGrazedEnterpriseAreaPerBlock[animalsInCorrectProportionToBlocks.Enterprise.Id] + animalEnterprisePropOfArea;
                }
                else
                    dmPastureEateninEnterprisePerBlock.Add(animalsInCorrectProportionToBlocks, 0L);
            }

            dmKgPasture1 = 0;

            foreach (BaseBlock block in _analysis.Blocks)
            {
                if (block.HasAnimalsEatingPasture)
                {
                    foreach (EnterpriseOnBlock enterpriseOnBlock in block.EnterpriseManager.GetEnterprisesGrazingPasture())
                    {
                        // Enterprise intake times the pair's weight over the enterprise's total
                        // weight, divided by block area. For example, intake 30000, weight 0.1 out
                        // of 0.3 and area 20 give 500, and production then rises by 500 /
                        // utilisation.
                        dmKgPasturePU1 = enterpriseOnBlock.Enterprise.PastureIntake * dmPastureEateninEnterprisePerBlock[enterpriseOnBlock] / dmPastureProductionForGrazedEnterpriseAreaPerBlock[enterpriseOnBlock.Enterprise.Id] / enterpriseOnBlock.Block.Area;
                        enterpriseOnBlock.PastureConsumed = enterpriseOnBlock.PastureConsumed + dmKgPasturePU1;
                        enterpriseOnBlock.Block.DryMatterPastureProduction = enterpriseOnBlock.Block.DryMatterPastureProduction + (dmKgPasturePU1 / _pastureUtilisation[enterpriseOnBlock.Block.ID]);
                    }
                    // Dry matter removed as supplement counts toward production. dmKgPasture1
                    // totals removals to decide later whether correction factors matter, and
                    // dmKgPasturePU2 totals production times area.
                    block.DryMatterPastureProduction += block.SupplementRemoval.DryMatterRemoved;
                    dmKgPasture1 = dmKgPasture1 + block.SupplementRemoval.DryMatterRemoved;
                    dmKgPasturePU2 = dmKgPasturePU2 + (block.DryMatterPastureProduction * block.Area);

                    _animalIntake[block.ID] = block.PastureConsumed;
                }
            }

            // Mean production per unit of grazed area; each block's production is expressed
            // relative to it below.
            dmKgPasturePU2 = dmKgPasturePU2 / _areaGrazed;

            foreach (BaseBlock block in _analysis.Blocks)
            {
                _relativeBlockPasture[block.ID] = block.DryMatterPastureProduction / dmKgPasturePU2;
            }

            if (_scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Nodifferencebetweenblocks || _scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Nodifferencebetweenblocks || _scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Relativeyield || _scenario.Resources.AnimalDistribution.RelProdMethod == InterAssessEnum.Pastureassessment)
            {
                double stockClassCount;
                stockClassCount = _analysis.Enterprises.GetStockClassCount();
                // With one stock class, a single pass runs with correctionOld as ToKeyValuePair
                // built it.
                if (stockClassCount == 1)
                {
                    GetBlockDMPastureInterasses(correctionOld, _differenceOld);
                }
                else // more than one enterprise classes
                {
                    // Correction factors only enter on blocks with removed supplement. When there
                    // is some removal, two trial factors of 0.5 and 0.7 are run and their
                    // mismatches compared.
                    if (dmKgPasture1 > 0)
                    {
                        // check.status.pasture.diff0 = overallLC.pasture.diff(correction.factor.old = rep(0.5, NROW(overallLC)))
                        // check.status.pasture.diff1 = overallLC.pasture.diff(correction.factor.new = rep(0.7, NROW(overallLC)))

                        foreach (var enterprise in _analysis.Enterprises)
                        {
                            correctionOld[enterprise.Id] = 0.5;
                            correctionNew[enterprise.Id] = 0.7;
                            _differenceOld[enterprise.Id] = 0;
                        }

                        GetBlockDMPastureInterasses(correctionOld, _differenceOld);
                        GetBlockDMPastureInterasses(correctionNew, _differenceNew);

                        foreach (var enterprise in _analysis.Enterprises)
                        {
                            // When the mismatch gap is at least 0.00001, the adjustment times the
                            // gap equals the correction gap, so correctionNew stays at 0.7.
                            // Otherwise correctionNew drops back to 0.5.
                            if (_differenceNew[enterprise.Id] - _differenceOld[enterprise.Id] < 0.00001)
                                pastureIntakeAdjustment = 0;
                            else
                                pastureIntakeAdjustment = (correctionNew[enterprise.Id] - correctionOld[enterprise.Id]) / (_differenceNew[enterprise.Id] - _differenceOld[enterprise.Id]);

                            correctionNew[enterprise.Id] = correctionOld[enterprise.Id] + ((_differenceNew[enterprise.Id] - _differenceOld[enterprise.Id]) * pastureIntakeAdjustment);
                        }

                        foreach (var enterprise in _analysis.Enterprises)
                        {
                            // The chosen factor is scaled to 0.8 and 0.9 of itself (0.56 and 0.63
                            // from 0.7) and both are run again. The later run, with correctionNew,
                            // leaves the final block and record values.
                            correctionOld[enterprise.Id] = correctionNew[enterprise.Id] * 0.8;
                            correctionNew[enterprise.Id] = correctionNew[enterprise.Id] * 0.9;

                        }

                        //                    check.status.pasture.diff0 = overallLC.pasture.diff(correction.factor.old)
                        //                    check.status.pasture.diff1 = overallLC.pasture.diff(correction.factor.new)

                        GetBlockDMPastureInterasses(correctionOld, _differenceOld);
                        GetBlockDMPastureInterasses(correctionNew, _differenceNew);
                    }
                    else
                        GetBlockDMPastureInterasses(correctionOld, _differenceNew);
                }
            }
        }

        /// <summary>
        /// Runs ten passes that pull each grazed block's share of production toward its share of
        /// the relative factors and resplit intake, writing PastureConsumed and
        /// DryMatterPastureProduction on every pass. errorCheck then receives, per enterprise, the
        /// gap between its share of farm intake and its blocks' share of its production.
        /// </summary>
        private void GetBlockDMPastureInterasses(Dictionary<int, double> correction, Dictionary<int, double> errorCheck)
        {
            double totalPastureProduction = 0;
            double totalInterAssessFactor = 0;
            double totalTruePastureProduction = 0;
            double dmPastureProductionForNonSavedBlocks = 0;
            double pastureRemovedFromFarm, enterprisePastureConsumed, dmKgPasturePU2, dmKgPasture1;

            Dictionary<int, double> pastureProductionPerBlock = new Dictionary<int, double>();
            Dictionary<int, double> relativeBlockPasture = new Dictionary<int, double>();
            Dictionary<EnterpriseOnBlock, double> enterpriseBlockWeight = new Dictionary<EnterpriseOnBlock, double>();
            Dictionary<int, double> dmKgPastureTotalPerEnterprise = new Dictionary<int, double>();
            Dictionary<int, double> dmKgPastureTotalPerEnterprise2 = new Dictionary<int, double>();

            // totalInterAssessFactor sums factors over all blocks, and relative pasture is copied
            // so the stored values stay untouched.
            foreach (BaseBlock block in _analysis.Blocks)
            {
                totalInterAssessFactor = totalInterAssessFactor + _interBlock[block.ID];
                pastureProductionPerBlock.Add(block.ID, 0);
                relativeBlockPasture.Add(block.ID, _relativeBlockPasture[block.ID]);
            }

            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                totalPastureProduction = totalPastureProduction + enterprise.PastureIntake;
                dmKgPastureTotalPerEnterprise2.Add(enterprise.Id, 0);
                dmKgPastureTotalPerEnterprise.Add(enterprise.Id, 0);
            }

            foreach (var onBlock in _analysis.AnimalsOnBlock)
            {
                enterpriseBlockWeight.Add(onBlock, 0);
            }

            for (int loopOverBlocks = 1; loopOverBlocks <= 10; loopOverBlocks++)
            {
                totalTruePastureProduction = 0;
                foreach (BaseBlock block in _analysis.Blocks)
                {
                    if (_interBlock[block.ID] > 0)
                        totalTruePastureProduction += block.DryMatterPastureProduction;
                }

                // Ratio of a block's target share (its factor over all factors) to its current
                // share of production; 0.3 over 0.25 gives 1.2 and raises its relative pasture by
                // 20 percent. The ratios compound across passes, and blocks without pasture-eating
                // animals keep a ratio of 1.
                foreach (BaseBlock block in _analysis.Blocks)
                {
                    // calcls relativePasture propertions of each blocks
                    if (block.HasAnimalsEatingPasture)
                        pastureProductionPerBlock[block.ID] = _interBlock[block.ID] / totalInterAssessFactor / (block.DryMatterPastureProduction / totalTruePastureProduction);
                    else
                        pastureProductionPerBlock[block.ID] = 1;

                    relativeBlockPasture[block.ID] = relativeBlockPasture[block.ID] * pastureProductionPerBlock[block.ID];
                }

                foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
                {
                    dmKgPastureTotalPerEnterprise[enterprise.Id] = 0;
                    dmKgPastureTotalPerEnterprise2[enterprise.Id] = 0;
                }

                // Weights are rebuilt from the adjusted relative pasture. Block production and
                // consumed pasture are zeroed here so the next loop can rebuild them by adding.
                foreach (BaseBlock block in _analysis.Blocks)
                {
                    if (block.HasAnimalsEatingPasture)
                    {
                        foreach (EnterpriseOnBlock enterpriseOnBlock in block.EnterpriseManager.GetEnterprisesGrazingPasture())
                        {
                            enterpriseBlockWeight[enterpriseOnBlock] = 0;
                            block.DryMatterPastureProduction = 0;
                            enterpriseOnBlock.PastureConsumed = 0;
                            // With removed supplement, the weight is also scaled by utilisation
                            // and by one minus removal relative to intake times correction,
                            // floored at 0.001. For example, removal 1000 at 50 percent,
                            // utilisation 0.8, intake 4000 and correction 0.5 give 1 − 0.05 =
                            // 0.95.
                            if (enterpriseOnBlock.Block.SupplementRemoval.DryMatterRemoved > 0)
                            {
                                pastureRemovedFromFarm = 1 - ((block.SupplementRemoval.DryMatterRemoved * enterpriseOnBlock.PercentageOfPastureConsumed / 100) * _pastureUtilisation[enterpriseOnBlock.Block.ID] / _animalIntake[enterpriseOnBlock.Block.ID]) *
                                    correction[enterpriseOnBlock.Enterprise.Id];
                                pastureRemovedFromFarm = Math.Max(0.001, pastureRemovedFromFarm);
                                enterpriseBlockWeight[enterpriseOnBlock] = relativeBlockPasture[enterpriseOnBlock.Block.ID] * enterpriseOnBlock.PercentageOfPastureConsumed / 100 * block.Area / _areaGrazed * pastureRemovedFromFarm * _pastureUtilisation[enterpriseOnBlock.Block.ID];
                            }
                            else
                                enterpriseBlockWeight[enterpriseOnBlock] = relativeBlockPasture[enterpriseOnBlock.Block.ID] * enterpriseOnBlock.PercentageOfPastureConsumed / 100 * block.Area / _areaGrazed;

                            dmKgPastureTotalPerEnterprise[enterpriseOnBlock.Enterprise.Id] = dmKgPastureTotalPerEnterprise[enterpriseOnBlock.Enterprise.Id] + enterpriseBlockWeight[enterpriseOnBlock];
                        }
                    }
                }

                // Same split as in GetBlockDMpasture, but only on blocks with positive area. The
                // enterprise production total adds consumed pasture over utilisation and the
                // enterprise's percentage of removed supplement.
                dmPastureProductionForNonSavedBlocks = 0;
                foreach (BaseBlock block in _analysis.Blocks)
                {
                    if (block.HasAnimalsEatingPasture && block.Area > 0)
                    {
                        foreach (EnterpriseOnBlock enterpriseOnBlock in block.EnterpriseManager.GetEnterprisesGrazingPasture())
                        {
                            enterprisePastureConsumed = enterpriseOnBlock.Enterprise.PastureIntake * enterpriseBlockWeight[enterpriseOnBlock] / dmKgPastureTotalPerEnterprise[enterpriseOnBlock.Enterprise.Id] / block.Area;
                            enterpriseOnBlock.PastureConsumed = enterpriseOnBlock.PastureConsumed + enterprisePastureConsumed;
                            block.DryMatterPastureProduction = block.DryMatterPastureProduction + (enterprisePastureConsumed / _pastureUtilisation[enterpriseOnBlock.Block.ID]);
                            dmKgPastureTotalPerEnterprise2[enterpriseOnBlock.Enterprise.Id] = dmKgPastureTotalPerEnterprise2[enterpriseOnBlock.Enterprise.Id] + (enterprisePastureConsumed / _pastureUtilisation[enterpriseOnBlock.Block.ID]) +
                                (block.SupplementRemoval.DryMatterRemoved * enterpriseOnBlock.PercentageOfPastureConsumed / 100);
                        }
                        block.DryMatterPastureProduction = block.DryMatterPastureProduction + block.SupplementRemoval.DryMatterRemoved;
                        dmPastureProductionForNonSavedBlocks = dmPastureProductionForNonSavedBlocks + (block.DryMatterPastureProduction * block.Area);
                    }
                }
            }

            // errorCheck is overwritten per enterprise, and keys are added when the dictionary
            // passed in starts empty, as _differenceNew does.
            foreach (LivestockEnterprise enterprise in _analysis.Enterprises)
            {
                errorCheck[enterprise.Id] = 0;
            }
            dmPastureProductionForNonSavedBlocks = dmPastureProductionForNonSavedBlocks / _areaGrazed;

            // The mismatch sums, over grazing pairs that eat pasture, the enterprise's share of
            // farm intake minus the pair's share of its enterprise's production. For example, 3000
            // of 10000 intake against 8000 × 50 / 100 over 20000 adds 0.3 − 0.2 = 0.1.
            foreach (EnterpriseOnBlock enterpriseOnBlock in _analysis.AnimalsOnBlock)
            {
                if (enterpriseOnBlock.Block.HasAnimalsEatingPasture && enterpriseOnBlock.PercentageOfPastureConsumed > 0 && dmKgPastureTotalPerEnterprise2[enterpriseOnBlock.Enterprise.Id] > 0)
                {
                    dmKgPasture1 = enterpriseOnBlock.Block.DryMatterPastureProduction * enterpriseOnBlock.PercentageOfPastureConsumed / 100 / dmKgPastureTotalPerEnterprise2[enterpriseOnBlock.Enterprise.Id];
                    dmKgPasturePU2 = enterpriseOnBlock.Enterprise.PastureIntake / totalPastureProduction;
                    errorCheck[enterpriseOnBlock.Enterprise.Id] = errorCheck[enterpriseOnBlock.Enterprise.Id] + (dmKgPasturePU2 - dmKgPasture1);
                }
            }

            foreach (BaseBlock block in _analysis.Blocks)
                relativeBlockPasture[block.ID] = block.DryMatterPastureProduction / dmPastureProductionForNonSavedBlocks;
        }

        /// <summary>
        /// Returns true as soon as any grazing record grazes in any month.
        /// </summary>
        private bool GetRequiresAnimalData()
        {
            foreach (EnterpriseOnBlock block in _analysis.AnimalsOnBlock)
            {
                foreach (MonthEnum month in MonthEnumEnumerator.GetValues())
                {
                    if (block.IsGrazingOnMonth(month))
                        return true;
                }
            }

            return false;
        }
    }
}
