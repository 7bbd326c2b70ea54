/*
 * Fills per-source CO2 and energy pools, keyed by GhGSourceEnum, with embodied emissions:
 * refrigeration from milk yield, plastic from land area and wrapped supplement, regrassing, race
 * aggregates and seed, bought-in feed for wintering off and dairy replacements, and diesel and oil
 * for feeding out supplement. Each method writes only its own pair of fields, reading enterprises,
 * blocks and emission factors from _farmManager and entered quantities from the scenario.
 * EmbodiedPlasticLoss and EmbodiedOther also read _areaEnterprises and _ghgSourceFarm, so those
 * must be filled before these run. Most methods first set every source in their pools to zero and
 * then assign or add.
 */
using System;
using System.Linq;
using TalbeVio.Enterprise;
using TalbeVio.Enterprise.Beef;
using TalbeVio.Enterprise.Dairy;
using TalbeVio.Enterprise.DairyGoat;
using TalbeVio.Enterprise.Deer;
using TalbeVio.Enterprise.Sheep;
using TalbeVio.Generic;
using TalbeVio.Generic.Calendar;
using TalbeVio.Model;
using TalbeVio.Schema;

using TalbeVio.Farm;
using TalbeVio.Farm.Block;
using TalbeVio.Farm.Block.ObjectModel.Crop;

namespace TalbeVio.GreenhouseGasAndEnergy
{
    partial class GreenhouseGasEnergyModel
    {
        #region Embodied emissions

        /// <summary>
        /// Calculates embodied refrigerate loss.
        /// </summary>
        private void EmbodiedRefrigerateLoss()
        {
            // by default all pools should get 0
            foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Setting each source to zero means that when there is no dairy or goat
                // enterprise, the pools hold zero rather than a value left over from an earlier
                // run.
                _refrigerateLossCO2[ghgSource] = 0;
                _refrigerateLossEnergy[ghgSource] = 0;
            }

            // Only the first dairy enterprise is used: its milk yield times the per-unit
            // refrigeration factor gives the Dairy pool, e.g. yield 100000 × factor 0.01 = 1000.
            if (_farmManager.Enterprises.Exists(p => p is DairyEnterprise))
            {
                _refrigerateLossCO2[GhGSourceEnum.Dairy] =
                    _farmManager.Enterprises.Where(p => p is DairyEnterprise).Select(p => (DairyEnterprise)p).First().MilkYield *
                    _farmManager.GreenHouseGasEmissionFactors.RegrigerationLossCO2;
                _refrigerateLossEnergy[GhGSourceEnum.Dairy] =
                    _farmManager.Enterprises.Where(p => p is DairyEnterprise).Select(p => (DairyEnterprise)p).First().MilkYield *
                    _farmManager.GreenHouseGasEmissionFactors.RegrigerationLossEnergy;
            }

            // Dairy goats use the same two refrigeration factors as dairy, applied to the first
            // goat enterprise's milk yield and written to the DairyGoats pool.
            if (_farmManager.Enterprises.Exists(p => p is DairyGoatEnterprise))
            {
                _refrigerateLossCO2[GhGSourceEnum.DairyGoats] =
                    _farmManager.Enterprises.Where(p => p is DairyGoatEnterprise).Select(p => (DairyGoatEnterprise)p).First().MilkYield *
                    _farmManager.GreenHouseGasEmissionFactors.RegrigerationLossCO2;
                _refrigerateLossEnergy[GhGSourceEnum.DairyGoats] =
                    _farmManager.Enterprises.Where(p => p is DairyGoatEnterprise).Select(p => (DairyGoatEnterprise)p).First().MilkYield *
                    _farmManager.GreenHouseGasEmissionFactors.RegrigerationLossEnergy;
            }
        }

        /// <summary>
        /// Calculates embodied plastic loss.
        /// </summary>
        private void EmbodiedPlasticLoss()
        {
            Double areaHort = 0;
            Double areaCrop = 0;
            Double areaNitrogenSF = 0;
            Double areaCarbonSF = 0;
            Double area = 0;

            _plasticCO2.Zero();
            _plasticEnergy.Zero();

            foreach (var enterprise in _farmManager.Enterprises)
            {
                // The dairy per-area plastic factor is used for every enterprise but divided by
                // 4.2 for non-dairy ones, e.g. factor 10 and 50 ha gives 500 for dairy and 10 /
                // 4.2 × 50 ≈ 119.05 for sheep. _areaEnterprises needs an entry for each enterprise
                // Id.
                area = enterprise is DairyEnterprise ? 1 : 4.2;
                // This is an assignment, so if two enterprises map to the same source, the later
                // one replaces the earlier value.
                _plasticCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyCO2 / area * _areaEnterprises[enterprise.Id];
                _plasticEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyEnergy / area * _areaEnterprises[enterprise.Id];
            }

            // Hort blocks
            areaHort = _farmManager.Blocks
                .Where(p => p.TypeOfBlock == BlockTypeEnum.FruitCrop)
                .Sum(p => p.Area);

            // Fruit crop block area is charged at 92 times the dairy per-area factor, overwriting
            // whatever the Hort pool held, e.g. 2 ha × 92 × 10 = 1840.
            _plasticCO2[GhGSourceEnum.Hort] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyCO2 * 92 * areaHort;
            _plasticEnergy[GhGSourceEnum.Hort] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyEnergy * 92 * areaHort;

            // Crop blocks
            areaCrop = _farmManager.Blocks
                .OfType<CropBlock>()
                .Where(p => p.TypeOfBlock == BlockTypeEnum.Cropping)
                .Sum(p => p.AreaCropping);

            // Only CropBlock instances of type Cropping count, using AreaCropping rather than
            // Area, at 53.5 times the dairy factor.
            _plasticCO2[GhGSourceEnum.Crop] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyCO2 * 53.5 * areaCrop;
            _plasticEnergy[GhGSourceEnum.Crop] = _farmManager.GreenHouseGasEmissionFactors.PlasticDairyEnergy * 53.5 * areaCrop;

            // Fodder Crops
            if (_farmManager.AreaOfFodderCrops > 0)
            {
                // Each fodder crop block adds its own area, weighted by that block's own source
                // shares.
                foreach (var blockFCon in _farmManager.Blocks.OfType<FodderCropBlock>())
                {
                    // Each fodder block adds factor × 8.9 × area × its share for every source,
                    // e.g. factor 2, 10 ha, share 0.5 adds 89. This runs only when the farm
                    // reports a positive fodder crop area.
                    foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        _plasticCO2[ghgSource] = _plasticCO2[ghgSource] + _farmManager.GreenHouseGasEmissionFactors.PlasticDairyCO2 * 8.9 * blockFCon.Area * blockFCon.GreenhouseGasEmissions.Source[ghgSource];
                        _plasticEnergy[ghgSource] = _plasticEnergy[ghgSource] + _farmManager.GreenHouseGasEmissionFactors.PlasticDairyEnergy * 8.9 * blockFCon.Area * blockFCon.GreenhouseGasEmissions.Source[ghgSource];
                    }
                }
            }
            
            // Wrapped supplement adds to the land-based plastic already in the pools, spread by
            // each block's own plastic source shares; blocks with no wrapped dry matter add
            // nothing.
            foreach (var block in _farmManager.Blocks)
            {
                if (block.SupplementRemoval.TotalSupplementDryMatterWrapped > 0)
                {
                    // The CO2 pool uses 0.01237 per unit of wrapped dry matter and the energy pool
                    // 0.2792, e.g. 1000 gives 12.37 CO2 and 279.2 energy before the source share
                    // is applied.
                    areaNitrogenSF = block.SupplementRemoval.TotalSupplementDryMatterWrapped * 0.01237;
                    areaCarbonSF = block.SupplementRemoval.TotalSupplementDryMatterWrapped * 0.2792;

                    foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        _plasticCO2[ghgSource] = _plasticCO2[ghgSource] + areaNitrogenSF * block.GreenhouseGasEmissions.GhGSourcePlastic[ghgSource];
                        _plasticEnergy[ghgSource] =_plasticEnergy[ghgSource] + areaCarbonSF * block.GreenhouseGasEmissions.GhGSourcePlastic[ghgSource];
                    }
                }
            }
        }

        /// <summary>
        /// Calculates embodied regrassing.
        /// </summary>
        private void EmbodiedRegrassing()
        {
            // by default all pools should get 0
            foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Resetting first leaves the pools at zero when no block has regrassing area.
                _regrassingCO2[ghgSource] = 0;
                _regrassingEnergy[ghgSource] = 0;
            }

            // Every Fodder or Cropping block is cast to CropBlock, so such a block of another
            // class makes the cast throw InvalidCastException.
            Double areaRegrass = _farmManager.Blocks.Where(p => 
                        p.TypeOfBlock == BlockTypeEnum.Fodder
                        || p.TypeOfBlock == BlockTypeEnum.Cropping)
                        .Select(p => (CropBlock)p)
                        .Sum(p => p.RegrassArea);
            
            if (areaRegrass>0)
            {
                foreach (var enterprise in _farmManager.Enterprises)
                {
                    // Total regrass area is charged at 495 CO2 and 3700 energy per unit, split by
                    // each enterprise's emission share, e.g. 5 ha × share 0.6 gives 1485 and
                    // 11100.
                    _regrassingCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = areaRegrass* 495 * enterprise.GreenhouseGasEmissions.Emissions;
                    _regrassingEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = areaRegrass * 3700 * enterprise.GreenhouseGasEmissions.Emissions;
                }
            }
        }
        
        /// <summary>
        /// Calculates embodied other parameters.
        /// </summary>
        private void EmbodiedOther()
        {
            Double value = 0;
            // sum collects seed weight over all blocks and sources, so it ends up equal to the
            // total of seedValues.
            Double sum = 0;
            var seedValues = GetGhGSourceKeyValuePair();
            
            // Entered race aggregates are spread over sources by the farm-wide shares at 12.12 CO2
            // and 150 energy per unit, e.g. 20 × share 0.5 gives 121.2 CO2.
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.RaceAggregates > 0)
            {
                foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    _otherCO2[ghgSource] = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.RaceAggregates * 12.12 * _ghgSourceFarm[ghgSource];
                    _otherEnergy[ghgSource] = _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.RaceAggregates * 150 * _ghgSourceFarm[ghgSource];
                }
            }
            else
            {
                foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // Without entered aggregates, every source starts at zero and only a dairy
                    // enterprise gets a default.
                    _otherCO2[ghgSource] = 0;
                    _otherEnergy[ghgSource] = 0;
                }

               
                if (_farmManager.Enterprises.Exists(p => p is DairyEnterprise))
                {
                    // The dairy default assumes 0.5 aggregate units per unit of dairy area, e.g.
                    // 100 → 0.5 × 100 × 12.12 = 606 CO2 and 7500 energy.
                    _otherCO2[GhGSourceEnum.Dairy] = 0.5 * _areaEnterprises[_farmManager.Enterprises.First(p => p is DairyEnterprise).Id] * 12.12;
                    _otherEnergy[GhGSourceEnum.Dairy] = 0.5 * _areaEnterprises[_farmManager.Enterprises.First(p => p is DairyEnterprise).Id] * 150;
                }
            }

            // When a seed quantity is entered, block seed weights serve only as proportions for
            // splitting that quantity among sources.
            if (_farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.Seed > 0)
            {
                foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // seedValues is cleared here because it collects the per-source seed weight
                    // totals below.
                    seedValues[ghgSource] = 0;
                }

                foreach (var block in _farmManager.Blocks.Where(p => p is CropBlock).Select(p => (CropBlock)p))
                {
                    foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        // Each crop block contributes default seed weight × area × its source
                        // share.
                        value = block.SeedWeightDefault * block.Area* block.GreenhouseGasEmissions.Source[ghgSource];
                        seedValues[ghgSource] = seedValues[ghgSource] + value;
                        sum = sum + value;
                    }
                }

                foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                {
                    // With no seed weight on any crop block, the farm-wide source shares are used
                    // for the split instead.
                    if (sum>0)
                        value = seedValues[ghgSource] / sum;
                    else
                        value = _ghgSourceFarm[ghgSource];

                    // Sources with a zero share are skipped. The rest add to the race aggregate
                    // values already in the pools, e.g. seed 1000 × 0.6 × share 0.25 adds 150 CO2
                    // and 2500 energy.
                    if (value > 0)
                    {
                        _otherCO2[ghgSource] = _otherCO2[ghgSource] + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.Seed * 0.6 * value;
                        _otherEnergy[ghgSource] = _otherEnergy[ghgSource] + _farmManager.Scenario.Resources.GreenHouseGasEnergyFootprint.Other.Seed * 10 * value;
                    }
                }
            }
            else
            {
                // Without an entered seed quantity, each crop block's default seed weight × area ×
                // share is charged directly at 0.6 CO2 and 10 energy, again added on top of the
                // race aggregate values.
                foreach (var block in _farmManager.Blocks.Where(p => p is CropBlock).Select(p => (CropBlock)p))
                {
                    foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
                    {
                        value = block.SeedWeightDefault * block.Area * block.GreenhouseGasEmissions.Source[ghgSource];
                        _otherCO2[ghgSource] = _otherCO2[ghgSource] + value * 0.6;
                        _otherEnergy[ghgSource] = _otherEnergy[ghgSource] + value * 10;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates embodied pasture dry matter winter off parameters.
        /// </summary>
        private void EmbodiedPastureDryMatterWinterOff()
        {
            // by default all pools should get 0
            foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Resetting first leaves the pools at zero when no enterprise needs feed while
                // wintered off.
                _winterOffCO2[ghgSource] = 0d;
                _winterOffEnergy[ghgSource] = 0d;
            }

            foreach (var enterprise in _farmManager.Enterprises)
            {
                foreach (var month in MonthEnumEnumerator.GetValues())
                {
                    // Months with zero winter-off requirement are skipped. Otherwise the energy
                    // requirement divided by the region's energy per unit for that month gives the
                    // feed amount, e.g. 12000 / 12 = 1000, times the winter-off factor.
                    if (!Utils.IsZero(enterprise.MERequirementsWinterOff[month]))
                    {
                        // The value is added rather than assigned, so enterprises mapping to the
                        // same source and all their months add up.
                        _winterOffCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] =
                            _winterOffCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] + (enterprise.MERequirementsWinterOff[month]
                            / _farmManager.Region.GetMetabolicEnergyByCode(month))
                            * _farmManager.GreenHouseGasEmissionFactors.WinterOffCO2;
                        _winterOffEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] =
                            _winterOffEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] + (enterprise.MERequirementsWinterOff[month]
                            / _farmManager.Region.GetMetabolicEnergyByCode(month))
                            * _farmManager.GreenHouseGasEmissionFactors.WinterOffEnergy;
                    }
                }
            }
        }

        /// <summary>
        /// Calculates embodied pasture dry matter dairy replacement.
        /// </summary>
        private void EmbodiedPastureDryMatterDairyReplacement()
        {
            // by default all pools should get 0
            foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Resetting first leaves the pools at zero when there is no replacement enterprise
                // or it has no non-grazing requirement.
                _replacementCO2[ghgSource] = 0d;
                _replacementEnergy[ghgSource] = 0d;
            }

            // Only the first dairy replacement enterprise is used, and all its emissions go to the
            // Dairy pool.
            if (_farmManager.Enterprises.OfType<DairyReplacementEnterprise>().IsNotEmpty())
            {
                var enterprise = _farmManager.Enterprises.OfType<DairyReplacementEnterprise>().First();

                // This check covers every year in NonGrazingMetabolicRequirements, while the loop
                // below reads only the base year and the year after, so both of those keys must be
                // present.
                if (enterprise.NonGrazingMetabolicRequirements.Any(p =>
                      p.Value.Any(q =>
                        !Utils.IsZero(q.Value))))
                {
                    // Both years add into the same pool, each month's requirement converted to
                    // feed amount with the region's energy per unit, as in
                    // EmbodiedPastureDryMatterWinterOff.
                    for (Int32 year = YearData.BASE_YEAR; year <= YearData.BASE_YEAR + 1; year++)
                    {
                        foreach (var month in MonthEnumEnumerator.GetValues())
                        {
                            if (!Utils.IsZero(enterprise.NonGrazingMetabolicRequirements[year][month]))
                            {
                                _replacementCO2[GhGSourceEnum.Dairy] =
                                    _replacementCO2[GhGSourceEnum.Dairy] + (enterprise.NonGrazingMetabolicRequirements[year][month] / _farmManager.Region.GetMetabolicEnergyByCode(month))
                                    * _farmManager.GreenHouseGasEmissionFactors.ReplacementCO2;
                                _replacementEnergy[GhGSourceEnum.Dairy] =
                                    _replacementEnergy[GhGSourceEnum.Dairy] + (enterprise.NonGrazingMetabolicRequirements[year][month] / _farmManager.Region.GetMetabolicEnergyByCode(month))
                                    * _farmManager.GreenHouseGasEmissionFactors.ReplacementEnergy;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Calculates embodied fuel supplement feeding.
        /// </summary>
        private void EmbodiedFuelSupplementFeeding()
        {
            Double weight = 0;
            Double diesel_total = 0;
            Double diesel_perwetweight = 0;
            Double diesel_amount = 0;
            double oil = 0;

            // by default all pools should get 0
            foreach (var ghgSource in (GhGSourceEnum[])Enum.GetValues(typeof(GhGSourceEnum)))
            {
                // Resetting first leaves zero for enterprises that consumed no supplement.
                _fuelSupplementFeedingCO2[ghgSource] = 0d;
                _fuelSupplementFeedingEnergy[ghgSource] = 0d;
            }

            foreach (var enterprise in _farmManager.Enterprises)
            {
                // weight is the total wet weight of all supplement consumed, from every origin
                // (imported, from blocks, from storage, crop cut-and-carry) and every feeding
                // place.
                weight = enterprise.SupplementConsumed.InShed.Imported.WetWeight+
                        enterprise.SupplementConsumed.OnFeedPad.Imported.WetWeight+
                        enterprise.SupplementConsumed.OnWinteringPad.Imported.WetWeight+
                        enterprise.SupplementConsumed.OnBlocks.Imported.WetWeight+
                        enterprise.SupplementConsumed.InShed.FromBlocks.WetWeight+
                        enterprise.SupplementConsumed.OnFeedPad.FromBlocks.WetWeight+
                        enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.WetWeight+
                        enterprise.SupplementConsumed.OnBlocks.FromBlocks.WetWeight+
                        enterprise.SupplementConsumed.InShed.FromStorage.WetWeight+
                        enterprise.SupplementConsumed.OnFeedPad.FromStorage.WetWeight+
                        enterprise.SupplementConsumed.OnWinteringPad.FromStorage.WetWeight+
                        enterprise.SupplementConsumed.OnBlocks.FromStorage.WetWeight+
                        enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.WetWeight+
                        enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.WetWeight;

                // Enterprises with no consumed supplement are skipped and keep zero.
                if (weight > 0)
                {
                    // Feeding in the shed or on a feed or wintering pad is weighted 1. Feeding on
                    // blocks is weighted 2 for dairy and 3 for every other enterprise.
                    if (enterprise is DairyEnterprise)
                    {
                        diesel_amount = 1;
                        diesel_perwetweight = 2;
                    }
                    else
                    {
                        diesel_amount = 1;
                        diesel_perwetweight = 3;
                    }

                    diesel_total = 0;
                    // Weighted wet weight per 1000 at 0.28, plus total wet weight per 1000 at
                    // 0.08, gives diesel. For example, dairy with 10000 in the shed and 5000 on
                    // blocks gives (10000 + 10000) / 1000 × 0.28 = 5.6, plus 15000 / 1000 × 0.08 =
                    // 1.2, so 6.8.
                    diesel_total = (enterprise.SupplementConsumed.InShed.Imported.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnFeedPad.Imported.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnWinteringPad.Imported.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnBlocks.Imported.WetWeight * diesel_perwetweight +
                        enterprise.SupplementConsumed.InShed.FromBlocks.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnFeedPad.FromBlocks.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnWinteringPad.FromBlocks.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnBlocks.FromBlocks.WetWeight * diesel_perwetweight +
                        enterprise.SupplementConsumed.InShed.FromStorage.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnFeedPad.FromStorage.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnWinteringPad.FromStorage.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnBlocks.FromStorage.WetWeight * diesel_perwetweight +
                        enterprise.SupplementConsumed.OnFeedPad.FromCropCutAndCarry.WetWeight * diesel_amount +
                        enterprise.SupplementConsumed.OnBlocks.FromCropCutAndCarry.WetWeight * diesel_perwetweight
                        ) / 1000 * 0.28;
                    diesel_total = diesel_total + (weight / 1000 * 0.08);

                    // The oil amount comes from GetOil, called with the diesel total.
                    oil = GetOil(diesel_total,0);

                    // Diesel and oil each use their own CO2 and energy factors. This is an
                    // assignment, so a later enterprise mapping to the same source replaces the
                    // earlier one's value.
                    _fuelSupplementFeedingCO2[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = diesel_total * _farmManager.GreenHouseGasEmissionFactors.Diesel.CO2 + oil * _farmManager.GreenHouseGasEmissionFactors.OilCO2;
                    _fuelSupplementFeedingEnergy[GreenhouseGasEnergyHelper.EnterpriseToGhGSource(enterprise)] = diesel_total * _farmManager.GreenHouseGasEmissionFactors.Diesel.Energy + oil * _farmManager.GreenHouseGasEmissionFactors.OilEnergy;
                }
            }
        }
        #endregion
        
    }
}
