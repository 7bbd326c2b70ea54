/*
 * Models a tree-and-scrub block's nutrient budget with fixed rates instead of the soil, water and
 * fertiliser steps, so most base-class hooks do nothing or return zero. Calculate reads annual
 * rain figures and fills the budget nutrient by nutrient. It then sets the phosphorus loss split,
 * finalises the budget and stores the report on the block. The nitrogen and phosphorus reports are
 * adjusted to show no drainage, no surplus and no removal.
 */
using System;
using TalbeVio.Reports;
using TalbeVio.Schema;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Farm.Geographic;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
    internal class TreeBlock : BaseBlock
    {
        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.TreeAndScrub; }
        }

        private TreeBlockType _block;
        public sealed override BlockType Block
        {
            get { return _block; }
        }

        public override TalbeVio.Schema.SlopeEnum Topography
        {
            get { return SlopeEnum.Flat; }
        }

        public TreeBlock(TreeBlockType block, FarmManagement farmManager)
            : base(farmManager)
        {
            _block = block;
            Area = block.Area_ha;
            FarmManager = farmManager;

            if (block.Soil != null)
                Soil = new SoilData(block.Soil);
            // Climate is built with a flat slope, matching the Topography property, whatever the
            // block data holds.
            Climate = new ClimateData(_block.Climate, farmManager.Region, _block.DistanceFromCoast_km, SlopeEnum.Flat);
        }

        public override void PreCalculate()
        {
        }

        public override void Calculate()
        {
            var yearlyRain = 0.0;
            var yearlyDays = 0.0;
            // Annual rainfall and rain days must be known before the loop, because every nutrient
            // other than N and P takes its rain input from them.
            GetAtmosphericFactors(ref yearlyRain, ref yearlyDays);

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (nutrient == NutrientEnum.N)
                {
                    Budget.RainNutrients[NutrientEnum.N].Value = 2;
                    Budget.NitrogenFixation[NutrientEnum.N].Value = _block.BushType == BushTypeEnum.Native ? 0.5d : 1.0d;
                }
                else if (nutrient == NutrientEnum.P)
                {
                    Budget.SlowReleaseIn[NutrientEnum.P].Value = _block.BushType == BushTypeEnum.Native ? 0.12d : 0.10d;
                }
                else
                {
                    Budget.RainNutrients[nutrient].Value = CalculateRainNutrients(nutrient, yearlyRain, yearlyDays);
                }

                if (nutrient == NutrientEnum.P)
                {
                    // Phosphorus leaves only as runoff equal to its slow-release input (for
                    // example 0.12 for native bush) and gets no leaching entry.
                    Budget.WaterRunOff[NutrientEnum.P].Value = Budget.SlowReleaseIn[NutrientEnum.P].Value;
                }
                else
                {
                    // Leaching for N and the other nutrients equals everything that came in from
                    // rain plus fixation, so the block retains none of it.
                    Budget.LeachOut[nutrient].Value = Budget.RainNutrients[nutrient].Value + Budget.NitrogenFixation[nutrient].Value;
                }
                
            }

            // Soil P loss is the P runoff computed in the loop above.
            Budget.PhosphorusSoilLoss = Budget.WaterRunOff[NutrientEnum.P].Value;
            // Fertiliser and effluent phosphorus losses are zero because this block applies no
            // fertiliser or effluent.
            Budget.PhosphorusFertiliserLoss = 0;
            Budget.PhosphorusEffluentLoss = 0;
            FinaliseBudget();
        }

        public override BlockNitrogenReportType CreateBlockNitrogenReport()
        {
            var report = base.CreateBlockNitrogenReport();
            // No drainage figure is produced for this block, so NaN is reported, and the surplus
            // is fixed at zero.
            report.Drainage = double.NaN;
            report.Surplus = 0;

            return report;
        }

        public override BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved)
        {
            // Nothing is removed from tree blocks. The phosphorus report is built from the runoff
            // set in Calculate, so Calculate must run first.
            pRemoved = 0;
            return CreateBlockPhosphorusReport(Budget.WaterRunOff[NutrientEnum.P].Value);
        }

        public override ParametersSectionItemReportType CreateParameterReport()
        {
            var treeReport = new TreeParameterReport(this);
            return treeReport.CreateReport(string.Empty);
        }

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
        /// This override and the following Apply overrides leave the budget untouched, because
        /// Calculate writes this block's budget entries directly.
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
        }

        protected override void ApplyImmobilisation()
        {
        }

        protected override void ApplyEffluentIn()
        {
        }

        protected override void ApplyIrrigationIn()
        {
        }

        protected override void ApplyNitrogenFixation()
        {
        }

        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            return 0;
        }

        private void FinaliseBudget()
        {
            // Each call appends a new finalised report to the block's list, so running Calculate
            // twice leaves two reports.
            var report = Budget.Finalise();
            _block.ListOfReports.Add(report);
        }
    }
}
