using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TalbeVio.Schema;
using TalbeVio.Nutrients;
using TalbeVio.Reports;
using TalbeVio.Model;

namespace TalbeVio.Farm.Block.ObjectModel.Other {
    /// <summary>
    /// Riparian strip block: its own budget has only fixed rain, fixation and soil-carried inputs,
    /// and it reports how much N, P and sediment it takes out of runoff from other blocks.
    /// </summary>
    class RiparianBlock : BaseBlock {
        #region Properties

        RiparianBlockType _block;
        RiparianModel _riparian;

        /// <summary>
        /// Gets the block type.
        /// </summary>
        /// <value>The block.</value>
        public override TalbeVio.Schema.BlockTypeEnum TypeOfBlock {
            get {
                return TalbeVio.Schema.BlockTypeEnum.Riparian;
            }
        }

        /// <summary>
        /// Gets the specific block.
        /// </summary>
        /// <value></value>
        public sealed override TalbeVio.Schema.BlockType Block {
            get {
                return this._block;
            }
        }

        public override SlopeEnum Topography { get { return SlopeEnum.Flat; } }


        #endregion

        #region Constructor

        public RiparianBlock(RiparianBlockType block, FarmManagement farmManager)
            : base(farmManager) {
            this._block = block;
            this.Area = block.Area_ha;
            this.FarmManager = farmManager;
            if (block.Soil != null)
                this.Soil = new TalbeVio.Farm.Block.Soil.SoilData(block.Soil);
            this.Climate = new TalbeVio.Farm.Geographic.ClimateData(_block.Climate, farmManager.Region, _block.DistanceFromCoast_km, SlopeEnum.Flat);

            this._riparian = new RiparianModel(_block.RiparianStrip);
        }

        #endregion

        #region Calculate

        /// <summary>
        /// Called to calculate the block.  Can only be called once all the blocks have been created.
        /// </summary>
        public override void Calculate() {
            // Calculate other values
            Double temperature = 0, sunshine = 0;

            // Get Atmospheric-Factors
            GetAtmosphericFactors(ref temperature, ref sunshine);

            // Go through each of the nutrients
            foreach (var nutrient in (NutrientEnum[])Enum.GetValues(typeof(NutrientEnum))) {
                // S gets fixed rain and fixation values and P a fixed soil-carried input; every
                // other nutrient has its rain input worked out from temperature and sunshine.
                if (nutrient == NutrientEnum.S) {
                    // Rain
                    this.Budget.RainNutrients[NutrientEnum.S].Value = 2;

                    //Natural Atm Fixation
                    this.Budget.NitrogenFixation[NutrientEnum.S].Value = 1;
                } else if (nutrient == NutrientEnum.P) {
                    // How much of nutrient is carried on soil -> 0.1kgs/ha
                    this.Budget.SlowReleaseIn[NutrientEnum.P].Value = 0.1;
                } else {
                    // Rain
                    this.Budget.RainNutrients[nutrient].Value = this.CalculateRainNutrients(nutrient, temperature, sunshine);
                }

                // P leaves only as runoff equal to its soil-carried input (0.1 in gives 0.1 out),
                // so P never builds up in the strip; the other nutrients leach out all their rain
                // plus fixation input.
                if (nutrient == NutrientEnum.P) {
                    // Water Run Off
                    this.Budget.WaterRunOff[NutrientEnum.P].Value = this.Budget.SlowReleaseIn[NutrientEnum.P].Value;
                } else {
                    // Leaching
                    this.Budget.LeachOut[nutrient].Value = this.Budget.RainNutrients[nutrient].Value +
                                                           this.Budget.NitrogenFixation[nutrient].Value;
                }
            }

            // P leaves only as the runoff set in the loop above, so this takes that value.
            this.Budget.PhosphorusSoilLoss = this.Budget.WaterRunOff[NutrientEnum.P].Value;
            this.Budget.PhosphorusFertiliserLoss = 0d;
            this.Budget.PhosphorusEffluentLoss = 0d;

            // Add a nutrient budget report
            this.FinaliseBudget();
            // Add some comments
            this.AddCommentsReports();
            // The budget is finalised before the other-values report is added, so the removal
            // results must already be in place by then.
            this.AddOtherValuesReport();
        }


        /// <summary>
        /// Calculates the removal of N, P and Sediment in riparian strip.
        /// </summary>
        /// <param name="source">The source block.</param>
        public void CalculateRemoval(BaseBlock source) {
            // Sources with no runoff, or a strip with no values, are skipped and leave the
            // riparian model unchanged.
            if (source.WaterRunOff > 0d && this._block.RiparianStrip.HasValues()) {
                // This function makes a simplifying assumption that all the nutrients removed will be nitrate
                // (as such it will use soluble N removal curve to calculate N removal). Since N child blocks will always
                // be nitrate it is fine. However if N child blocks are dissolved organic N then we will need to amend this calulation.
                var percentage = GetPercentageOfRunoffFromBlock(source);

                // The removal model gets the share of the source's runoff that reaches this strip,
                // as a percentage.
                this._riparian.Calculate(source, percentage);
            }
        }

        #endregion

        #region Create Reports

        public override BlockNitrogenReportType CreateBlockNitrogenReport() {
            var report = base.CreateBlockNitrogenReport();
            // Not Applicable
            report.Drainage = double.NaN;
            report.Surplus = 0;
            return report;
        }

        public override BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved) {
            // The P removed is passed back separately, because the strip's removal is kept out of
            // the nutrient budgets.
            pRemoved = this._riparian.Budget.PhosphorusRemoved;
            return base.CreateBlockPhosphorusReport(this.Budget.WaterRunOff[NutrientEnum.P].Value);
        }

        #endregion

        #region Parameters

        public override TalbeVio.Reports.ParametersSectionItemReportType CreateParameterReport() {
            return new RiparianParameterReport(this).CreateReport(string.Empty);
        }

        #endregion

        #region Compute Values

        /// <summary>
        /// The overrides below switch off the usual block processes, so the budget holds only the
        /// values set in Calculate.
        /// </summary>
        protected override double GetKCover(MonthEnum month) {
            return 0d;
        }

        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers) {
            // Do Nothing.
        }

        protected override bool IsBorderDykeApplied(MonthEnum month) {
            return false;
        }

        protected override void ApplyFertiliser() { }

        protected override void ApplyWaterBalance() {
            return;
        }

        protected override void ApplyBalanceOfNutrients() {
            return;
        }

        protected override void ApplyNitrogenModel() {
            return;
        }

        protected override void ApplySlowReleaseIn() {
            return;
        }

        protected override void ApplyImmobilisation() {
            return;
        }

        protected override void ApplyEffluentIn() {
            return;
        }

        protected override void ApplyIrrigationIn() {
            return;
        }

        protected override void ApplyNitrogenFixation() {
            return;
        }

        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient) {
            return 0d;
        }



        #endregion

        #region Methods

        private void FinaliseBudget() {
            var nutrientBudget = this.Budget.Finalise();
            this._block.ListOfReports.Add(nutrientBudget);
        }

        /// <summary>
        /// When blocks are listed, returns that block's entered percentage, or 0 when the source is
        /// not listed. Otherwise returns the source's share of farm area, for example 5 ha of 50 ha
        /// gives 10.
        /// </summary>
        private Double GetPercentageOfRunoffFromBlock(BaseBlock source) {

            IEnumerable<Int32> result;

            if (this._block.RiparianStrip.ListOfBlocks.Any()) {


                var lstOfBlocks = this._block.RiparianStrip.ListOfBlocks;
                result = (from record in lstOfBlocks where record.BlockID == source.ID select record.Value);

                // A source listed more than once uses its first entry.
                return result.FirstOrDefault();
            } else
                return (source.Area / this.FarmManager.Area) * 100d;

        }

        #endregion

        #region Add Reports

        private void AddOtherValuesReport() {
            //Add Other report
            var report = new BlockOtherValuesReportType();
            this._riparian.CreateRiparianOtherValues(report);
            this.Block.ListOfReports.Add(report);
        }

        private void AddCommentsReports() {
            var sb = new StringBuilder();

            sb.Append("The nutrient budget for a riparian block does not include any inputs or outputs of nutrients from drainage or ");
            sb.Append("runoff entering or leaving the riparian strip.  ");
            sb.Append("The P removed by the riparian strips has no effect on any nutrient budgets.  ");
            sb.Append("The estimated total amount removed is shown in the outputs report, and the total from all riparian strips ");
            sb.Append("blocks is shown in the Block P report.");

            this.AddComment(sb.ToString());

        }


        #endregion
    }
}
