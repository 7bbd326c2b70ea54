using System;
using System.Linq;
using System.Text;
using TalbeVio.Farm.Geographic;
using TalbeVio.Farm.Block.Soil;
using TalbeVio.Schema;

namespace TalbeVio.Farm.Block.ObjectModel.Other
{
	/// <summary>
	/// Extends the BaseBlock.  This class is used for wetland block calculations.
	/// </summary>
	class WetLandBlock : BaseBlock
	{

        /// <summary>
        /// Kept as the concrete wetland type because the removal model reads its Wetland data and
        /// the report list is written through it.
        /// </summary>
        private WetlandsBlockType _block;

        /// <summary>
        /// Type of block Wetlands
        /// </summary>
        public override BlockTypeEnum TypeOfBlock
        {
            get { return BlockTypeEnum.Wetland; }
        }

        /// <summary>
        /// Returns the farm block
        /// </summary>
        public sealed override BlockType Block
        {
            get { return _block; }
        }

        /// <summary>
        /// Wetlands are treated as flat, the same slope class the climate data is built with in the
        /// constructor.
        /// </summary>
        public override SlopeEnum Topography
        {
            get
            {
                return SlopeEnum.Flat;
            }
        }

        /// <summary>
        /// Stores the results of the calculations.
        /// </summary>
        private TalbeVio.Model.WetLandNutrientBudget _wetLandBudget =
            new TalbeVio.Model.WetLandNutrientBudget();

        /// <summary>
        /// Initializes the class with the given parameters.
        /// This is where mapping between data objects and this block data object happens.
        /// </summary>
        /// <param name="block">Block to which this applies.</param>
        /// <param name="farmManager">Manager for farm.</param>
        public WetLandBlock(WetlandsBlockType block, FarmManagement farmManager)
            : base(farmManager)
		{
            // Area comes through the physical-structure view of the block; a block that is not a
            // PhysicalStructureType would make this cast null and throw here.
            this.Area = (block as PhysicalStructureType).Area_ha;
            this._block = block;
            // Soil is optional for a wetland, so Soil stays unset when the block has none.
            if (block.Soil != null)
            {
                this.Soil = new TalbeVio.Farm.Block.Soil.SoilData(block.Soil);
            }
            // Climate always uses the flat slope class, matching Topography, whatever the block's
            // real ground.
            this.Climate = new TalbeVio.Farm.Geographic.ClimateData(block.Climate, farmManager.Region, block.DistanceFromCoast_km, SlopeEnum.Flat);
        }


        /// <summary>
        /// Perform calculation for a wetland type block.
        /// </summary>
        public override void PreCalculate()
        {
            // nothing happens at this stage
        }

        /// <summary>
        /// Performs detailed nutrient calculations for a wetland type block.
        /// </summary>
        public override void Calculate()
        {
            // Both factors are filled in by GetAtmosphericFactors and are used only for the
            // nutrients other than N and P.
            double mt = 0.0;
            double wt = 0.0;
            this.GetAtmosphericFactors(ref mt, ref wt);

            foreach (NutrientEnum nutrient in Enum.GetValues(typeof(NutrientEnum)))
            {
                if (nutrient == NutrientEnum.N)
                {
                    // N from rain is a fixed 2 and fixation a fixed 1, so the N leached later is
                    // always 2 + 1 = 3.
                    this.Budget.RainNutrients[NutrientEnum.N].Value = 2;

                    this.Budget.NitrogenFixation[NutrientEnum.N].Value = 1;
                }
                else if (nutrient == NutrientEnum.P)
                {
                    // P gets only a fixed slow release of 0.1, and all of it is passed on as
                    // runoff below.
                    this.Budget.SlowReleaseIn[NutrientEnum.P].Value = 0.1;
                }
                else
                {
                    // Every other nutrient takes rain input from the atmospheric factors; its
                    // fixation keeps whatever value the budget already holds.
                    this.Budget.RainNutrients[nutrient].Value = this.CalculateRainNutrients(nutrient, mt, wt);
                }
                
                // P leaves only as runoff, so its LeachOut is never written in this loop; the
                // other nutrients leave as leaching equal to their inputs.
                if (nutrient == NutrientEnum.P)
                {
                    Budget.WaterRunOff[NutrientEnum.P].Value = this.Budget.SlowReleaseIn[NutrientEnum.P].Value;
                }
                else
                {
                    Budget.LeachOut[nutrient].Value = Budget.RainNutrients[nutrient].Value + Budget.NitrogenFixation[nutrient].Value;
                }
            }

            // Soil P loss is the P runoff set in the loop above.
            this.Budget.PhosphorusSoilLoss = this.Budget.WaterRunOff[NutrientEnum.P].Value;
            // A wetland takes no fertiliser or effluent, so these P losses are zero.
            this.Budget.PhosphorusFertiliserLoss = 0;
            this.Budget.PhosphorusEffluentLoss = 0;
            
            // The budget must be complete before it is finalised, because Finalise produces the
            // report that is stored on the block.
            this.FinaliseBudget();
            this.AddCommentsReports();

            return;
        }

        /// <summary>
        /// Performs Wetland N removal calculations.
        /// </summary>
        /// <returns>Instance of <see cref="TalbeVio.Model.WetLandNutrientBudget"/>.</returns>
        public TalbeVio.Model.WetLandNutrientBudget CalculateRemoval()
        {
            // This replaces the budget created with the field, so the removal report below always
            // shows the figure from this call.
            this._wetLandBudget = TalbeVio.Model.WetLandModel.Calculate(this.FarmManager, this._block.Wetland);
            // This must come after the model runs because the report reads NitrogenRemoved from
            // the new budget.
            this.AddOtherValuesNitrogenRemovedReport();
            return this._wetLandBudget;
        }

	    /// <summary>
        /// Writes Nutrient budget report.
        /// </summary>
        /// <returns>Instance of <see cref="BlockNitrogenReportType"/>, null if no nitrogen is leached out into waterways.</returns>
        /// <remarks>Wetlands are a special case since drainage is not an issue and the surplus is Nremoved.</remarks>
        public override BlockNitrogenReportType CreateBlockNitrogenReport()
        {
            BlockNitrogenReportType report = base.CreateBlockNitrogenReport();
            // NaN marks drainage as not applicable rather than zero, and surplus is set to zero
            // because wetlands do not report a surplus.
            report.Drainage = Double.NaN;
            report.Surplus = 0;
            return report;
        }

        /// <summary>
        /// Writes Phosphorus budget report.
        /// </summary>
        /// <param name="pRemoved">Amount of Phosphorus removed.</param>
        /// <returns>Instance of <see cref="BlockPhosphorusReportType"/>, null if no phosphorus is leached out into waterways.</returns>
        public override BlockPhosphorusReportType CreateBlockPhosphorusReport(out double pRemoved)
        {
            // Nothing is counted as removed; the report is built from the P runoff worked out in
            // Calculate.
            pRemoved = 0.0;
            return this.CreateBlockPhosphorusReport(this.Budget.WaterRunOff[NutrientEnum.P].Value);
        }

        /// <summary>
        /// Creates block parameter report specific to the block type.
        /// </summary>
        /// <returns>Instance of <see cref="ParametersSectionItemReportType"/>.</returns>
        public override TalbeVio.Reports.ParametersSectionItemReportType CreateParameterReport()
        {
            return (new WetLandParameterReport(this, this.FarmManager)).CreateReport(string.Empty);
        }

        /// <summary>
        /// Kcover is not appplicable for wetland block.
        /// </summary>
        /// <param name="month">Month to which this coefficient applies.</param>
        /// <returns>Kcover</returns>
        protected override double GetKCover(MonthEnum month)
        {
            // Zero cover coefficient, so any shared code that scales by it gets no cover effect
            // for wetlands.
            return 0.0;
        }

        /// <summary>
        /// Stone depth and layers do not apply for wetland block.
        /// </summary>
        /// <param name="depth">Depth of layer.</param>
        /// <param name="soilLayers">layers</param>
        protected override void GetStoneDepthAndLayers(ref DepthLayersEnum depth, ref int soilLayers)
        {
            // no implementation as this is not applicable for wetland block
        }

        /// <summary>
        /// Border dyke parameters do not apply for wetland block.
        /// </summary>
        /// <param name="month">Month to which this coefficient applies.</param>
        /// <returns>false.</returns>
        protected override bool IsBorderDykeApplied(MonthEnum month)
        {
            return false;
        }


        #region NutrientCalculation

        /// <summary>
        /// See <see cref="BaseBlock.ApplyFertiliser"/>.
        /// </summary>
        protected override void ApplyFertiliser()
        {
            // nothing specific to this class.
        }

        /// <summary>
        /// See <see cref="BaseBlock.ApplyWaterBalance"/>.
        /// </summary>
        protected override void ApplyWaterBalance()
        {
            // nothing specific to this class.
        }

        /// <summary>
        /// See <see cref="BaseBlock.ApplyBalanceOfNutrients"/>.
        /// </summary>
        /// <remarks>
        /// This will be called from <see cref="BaseBlock.Calculate"/> as this is where everything is tallied at the end.
        /// </remarks>
        protected override void ApplyBalanceOfNutrients()
        {
            // nothing specific to this class.
        }


        /// <summary>
        /// See <see cref="BaseBlock.ApplyNitrogenModel"/>.
        /// </summary>
        /// <remarks>
        /// Does not apply to Wetlands.
        /// </remarks>
        protected override void ApplyNitrogenModel()
        {
            // nothing specific to this class.
        }

        /// <summary>
        /// Applies slow release in assumption to data model.
        /// See <see cref="BaseBlock.ApplySlowReleaseIn"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// P: 100% added of which all lost.
        /// </para>
        /// <para>
        /// N: N/A.
        /// </para>
        /// </remarks>
        protected override void ApplySlowReleaseIn()
        {
            // nothing specific to this class.
        }

        /// <summary>
        /// Applies immobilisation in assumption to data model.
        /// See <see cref="BaseBlock.ApplyImmobilisation"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// P: n/a.
        /// </para>
        /// <para>
        /// N: irreversibly absorbed or fixed to Soil Organic Matter.
        /// This Irreversible N is not included either.
        /// </para>
        /// </remarks>
        protected override void ApplyImmobilisation()
        {
            // nothing specific to this class.
        }



        /// <summary>
        /// See <see cref="BaseBlock.ApplyEffluentIn"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// P: N/A.
        /// </para>
        /// <para>
        /// N: N/A.
        /// </para>
        /// </remarks>
        protected override void ApplyEffluentIn()
        {
            // nothing specific to this class.
        }

        /// <summary>
        /// See <see cref="BaseBlock.ApplyIrrigationIn"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// P: N/A.
        /// </para>
        /// <para>
        /// N: N/A.
        /// </para>
        /// </remarks>
        protected override void ApplyIrrigationIn()
        {
            // nothing specific to this class.
        }


        /// <summary>
        /// See <see cref="BaseBlock.ApplyNitrogenFixation"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// P: n/a.
        /// </para>
        /// <para>
        /// N: Constant 1 kg/ha/year.
        /// </para>
        /// </remarks>
        protected override void ApplyNitrogenFixation()
        {
            // nothing specific to this class.
        }


        /// <summary>
        /// Must be implemented, does nothing.
        /// See <see cref="BaseBlock.CalculateBalanceOfNutrient"/>.
        /// </summary>
        protected override double CalculateBalanceOfNutrient(NutrientEnum nutrient)
        {
            // nothing specific to this class.
            return 0.0;
        }

        #endregion


        #region ClassPrivateMethods

        /// <summary>
        /// Writes the nutrient budget report to the farm block list of reports.
        /// </summary>
        private void FinaliseBudget()
        {
            var report = this.Budget.Finalise();
            // Each call adds a new report, so calling Calculate twice leaves two budget reports on
            // the block.
            this._block.ListOfReports.Add(report);
        }

        /// <summary>
        /// Writes the nitrogen removed report.
        /// </summary>
        private void AddOtherValuesNitrogenRemovedReport()
        {
            var report = new Schema.BlockOtherValuesReportType();
            // The value is rounded and written with no decimals, so 12.6 appears as "13".
            report.AddValue("NRemovedInWetland", "N removed in wetland", _wetLandBudget.NitrogenRemoved.Round().ToString("0"));
            // Added through the Block property, which returns the same _block used by
            // FinaliseBudget.
            this.Block.ListOfReports.Add(report);
        }

        /// <summary>
        /// Add comments to Block list of so that the comments are included in the report.
        /// </summary>
        private void AddCommentsReports()
        {
            StringBuilder builder = new StringBuilder();
            
            builder.Append("Nutrient budget for a wetland block does not include any inputs or outputs of nutrients from drainage or ");
            builder.Append("runoff entering or leaving the wetland area.  ");
            builder.Append("The amount of N lost to the atmosphere is shown in the output report for this block, and is ");
            builder.Append("included in the total N lost from wetlands shown ");
            builder.Append("in the N report");

            // Added after the budget so the note goes with this block's reports.
            this.AddComment(builder.ToString());
        }

        #endregion

    }

}
