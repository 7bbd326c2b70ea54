/*
 * Builds a per-hectare nutrient budget for a block that holds a house rather than farmed land,
 * based on how its sewage is disposed of and how many people live there. Calculate walks every
 * nutrient: it turns per-resident septic loads into septic inputs, losses and exports, adds rain
 * and soil terms, and writes each value into the lazily created budget. Phosphorus losses are
 * scaled by an anion storage value averaged over the farm's productive blocks. FinaliseBudget then
 * copies the septic figures into the finished report and appends it to the block's report list.
 * The nitrogen and phosphorus reports and the parameter report read back from the same budget,
 * while the base pipeline steps are left empty.
 */
using System;
using TalbeVio.Farm.Block.ObjectModel.Other;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Geographic;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    /// <summary>
    /// A house block with a fixed easy-hill slope whose nutrient flows come from residents and
    /// sewage disposal rather than farming.
    /// </summary>
    internal class HouseBlock : BaseBlock
    {
        /// <summary>
        /// Source settings for the block, such as residents, disposal method and cultivated
        /// percent, read throughout Calculate.
        /// </summary>
        private readonly HouseBlockType _block;

        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.House; }
        }

        public sealed override BlockType Block
        {
            get { return _block; }
        }

        public override SlopeEnum Topography
        {
            get { return SlopeEnum.Easyhill; }
        }

        public override BlockNutrientBudget Budget
        {
            // Created on first access and then reused, so all writes in Calculate and the report
            // methods share one budget object.
            get { return _budget ?? (_budget = new HouseNutrientBudget(this)); }
        }
        
        /// <summary>
        /// Per-resident septic load for each nutrient, indexed by NutrientEnum and multiplied by
        /// the resident count in Calculate.
        /// </summary>
        private static readonly CompositeNutrient _septicTankNutrients = CompositeNutrient.Create(new double[] { 6.4, 0.85, 1.77, 0.85, 2d, 0.7, 7.68, 0 });
        private HouseNutrientBudget _budget;

        public HouseBlock(HouseBlockType block, FarmManagement farmManager)
            : base(farmManager)
        {
            _block = block;
            Area = block.Area_ha;
            if (block.Soil != null)
            {
                // Soil stays unset when the block has none; climate below is built either way,
                // using the same easy-hill slope that Topography reports.
                Soil = new SoilData(block.Soil);
            }
            Climate = new ClimateData(_block.Climate, farmManager.Region, _block.DistanceFromCoast_km, SlopeEnum.Easyhill);
        }

        public override void Calculate()
        {
            // Computed once before the loop because only the phosphorus pass uses it.
            double averageAnionStorage = GetAverageAnionStorageCapacity();

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                double septicIn = _septicTankNutrients[nutrient].Value * _block.CountOfResidents;
                double leachOut = 0;
                double effluentExport = 0;
                double septicOut = 0;

                // Reticulation or compost exports the whole septic load. The on-site package
                // exports 30% and keeps 70% of non-N nutrients, with N out set to one unit per
                // resident. Any other method exports nothing, losing 70% of N and all of the rest.
                if (_block.SewageDisposalMethod == SewageDisposalEnum.Reticulationorcompost)
                {
                    septicOut = 0;
                    effluentExport = septicIn;
                }
                else if (_block.SewageDisposalMethod == SewageDisposalEnum.Onsiteseptictankpackage)
                {
                    if (nutrient == NutrientEnum.N)
                    {
                        septicOut = _block.CountOfResidents;
                    }
                    else
                    {
                        septicOut = septicIn * 0.7;
                    }
                    effluentExport = septicIn * 0.3;
                }
                else
                {
                    if (nutrient == NutrientEnum.N)
                    {
                        septicOut = septicIn * 0.7;
                    }
                    else
                    {
                        septicOut = septicIn;
                    }
                    effluentExport = 0;
                }

                if (nutrient == NutrientEnum.P)
                {                    
                    // Retention scales with anion storage: an average of 60 gives 1 - 60/120 =
                    // 0.5, halving septic P loss, while 0 gives the capped factor of 1.
                    septicOut *= Math.Min(1, (1 - averageAnionStorage / 120));
                }

                // Totals are divided by block area, so everything stored in the budget is per
                // hectare.
                Budget.SepticIn[nutrient].Value = septicIn / Area;
                Budget.SepticOut[nutrient].Value = septicOut / Area;
                Budget.EffluentExport[nutrient].Value = effluentExport / Area;
                Budget.RainNutrients[nutrient].Value = CalculateRainNutrients(nutrient);

                if (nutrient == NutrientEnum.N)
                {
                    // other inputs

                    const double deposition = 0.51;

                    // Deposition scales linearly with rainfall from 0.51 at 1500 mm, so 3000 mm
                    // gives 1.02.
                    double depositionIn = deposition * Climate.MeanAnnualRainFall / 1500;

                    const double fixation = 0.15;

                    // 0.02 ha is held back from both areas for the house itself. For example, on 1
                    // ha with 10% cultivated, cultivated is 0.1 and pasture is 1 - 0.02 - 0.1 =
                    // 0.88.
                    double cultivatedArea = Math.Min(Area * _block.CultivatedAreaPercent / 100, Area - 0.02);
                    double pasturedArea = Math.Max(Area - 0.02 - cultivatedArea, 0);
                    double pastureLeachOut = CalculateLeachingFactor(Climate.MeanAnnualRainFall - 650);

                    // Cultivated land leaches at 87 per hectare against 4 for pasture, so the
                    // example gives (3.52 + 8.7) times the rainfall factor, with a floor of 2 per
                    // hectare of block.
                    leachOut = (4 * pasturedArea + 87 * cultivatedArea) * pastureLeachOut;
                    leachOut = Math.Max(leachOut, 2 * Area);
                    Budget.LeachOut[NutrientEnum.N].Value = depositionIn + leachOut / Area;
                    // With 0.88 ha of pasture on 1 ha, this gives 0.88 × 5000 × 0.15 × 0.065 ≈
                    // 42.9.
                    Budget.NitrogenFixation[NutrientEnum.N].Value = pasturedArea * 5000 * fixation * (0.13 * 0.5) / Area; // 5000 = average pasture yield and 13% BNF, half below ground and half above, through assumption
                    // Mineralisation is whatever balances leaching after rain and fixation, and
                    // denitrification is the septic N that is neither lost nor exported.
                    Budget.Mineralisation[NutrientEnum.N].Value = Budget.LeachOut[NutrientEnum.N].Value - Budget.RainNutrients[nutrient].Value - Budget.NitrogenFixation[NutrientEnum.N].Value;
                    Budget.Denitrification[NutrientEnum.N].Value = Budget.SepticIn[NutrientEnum.N].Value - Budget.SepticOut[NutrientEnum.N].Value - Budget.EffluentExport[NutrientEnum.N].Value;
                }
                else if (nutrient == NutrientEnum.P)
                {
                    double soilLoss = 0.1;
                    Budget.WaterRunOff[NutrientEnum.P].Value = soilLoss;
                    // Septic P that is neither lost nor exported counts as adsorbed, and the fixed
                    // soil loss is added to mineralisation so that the runoff is balanced.
                    Budget.Adsorption[NutrientEnum.P].Value = Budget.SepticIn[NutrientEnum.P].Value - Budget.SepticOut[NutrientEnum.P].Value - Budget.EffluentExport[NutrientEnum.P].Value;
                    Budget.Mineralisation[NutrientEnum.P].Value += soilLoss;
                }
                else
                {
                    // For nutrients other than N and P, leaching equals the rain input.
                    Budget.LeachOut[nutrient].Value = Budget.RainNutrients[nutrient].Value;
                }

                // Multiplying the per-hectare export by area turns it back into a block total
                // before it is added.
                Budget.SepticExport[nutrient].Value += Budget.EffluentExport[nutrient].Value * Area;
            }

            Budget.PhosphorusSoilLoss = Budget.WaterRunOff[NutrientEnum.P].Value;
            Budget.PhosphorusFertiliserLoss = 0;
            Budget.PhosphorusEffluentLoss = 0;
            FinaliseBudget();
        }

        public override BlockNitrogenReportType CreateBlockNitrogenReport()
        {
            var report = base.CreateBlockNitrogenReport();
            // House blocks report no drainage value and zero surplus.
            report.Drainage = double.NaN;
            report.Surplus = 0;
            return report;
        }

        public override BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved)
        {
            pRemoved = 0;
            // P loss is the sum of the septic, leaching and runoff terms, and no P counts as
            // removed in product.
            double pLost = Budget.SepticOut[NutrientEnum.P].Value + Budget.LeachOut[NutrientEnum.P].Value + Budget.WaterRunOff[NutrientEnum.P].Value;

            return CreateBlockPhosphorusReport(pLost);
        }

        public override ParametersSectionItemReportType CreateParameterReport()
        {
            return new HouseParameterReport(this).CreateReport(String.Empty);
        }

        /// <summary>
        /// No crop cover is applied in any month.
        /// </summary>
        protected override double GetKCover(MonthEnum month)
        {
            return 0;
        }
        
        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
        {
        }

        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            return false;
        }

        /// <summary>
        /// Fertiliser, water balance, nutrient balance and the nitrogen model add nothing here,
        /// because Calculate fills the budget directly.
        /// </summary>
        protected override void ApplyFertiliser()
        {
        }

        protected override void ApplyWaterBalance()
        {
        }

        protected override void ApplyBalanceOfNutrients()
        {
        }

        protected override void ApplyNitrogenModel()
        {
        }

        protected override void ApplySlowReleaseIn()
        {
            // do nothing
        }

        protected override void ApplyImmobilisation()
        {
            // do nothing
        }

        protected override void ApplyEffluentIn()
        {
            // do nothing
        }
        
        protected override void ApplyIrrigationIn()
        {
            // do nothing
        }
        
        protected override void ApplyNitrogenFixation()
        {
            // do nothing
        }

        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            return 0;
        }

        private void FinaliseBudget()
        {
            // Finalise builds the report first, and the septic terms are then added on top of it.
            // Each call to Calculate appends one more report to the block's list.
            var budgetReport = Budget.Finalise();

            NutrientBudgetReportHelper.PlusEquals(budgetReport.Report.NutrientsAdded.Effluent.Septic, Budget.SepticIn);

            NutrientBudgetReportHelper.PlusEquals(budgetReport.Report.NutrientsRemoved.EffluentExported, Budget.EffluentExport);

            // Septic out is added to both the septic tank line and the water total, so the total
            // includes it.
            NutrientBudgetReportHelper.PlusEquals(budgetReport.Report.NutrientsRemoved.Water.SepticTank, Budget.SepticOut,
                                                  budgetReport.Report.NutrientsRemoved.Water.Total);

            _block.ListOfReports.Add(budgetReport);
        }

        private double GetAverageAnionStorageCapacity()
        {
            double total = 0;
            double area = 0;
            // The capacity is averaged by area over cropping, pastoral and tree-and-scrub blocks,
            // so 2 ha at 40 and 1 ha at 70 give (80 + 70) / 3 = 50.
            foreach (BaseBlock block in FarmManager.Blocks)
            {
                if (block.TypeOfBlock == BlockTypeEnum.Cropping || block.TypeOfBlock == BlockTypeEnum.Pastoral || block.TypeOfBlock == BlockTypeEnum.TreeAndScrub || block.TypeOfBlock == BlockTypeEnum.TreeAndScrub)
                {
                    area += block.Block.Area_ha;
                    total += block.Soil.AnionStorageCapcity * block.Block.Area_ha;
                }
            }

            if (area > 0)
            {
                return total / area;
            }

            // With no matching block area, 50 is returned, which gives a P retention factor of 1 -
            // 50/120.
            return 50;
        }
    }
}
