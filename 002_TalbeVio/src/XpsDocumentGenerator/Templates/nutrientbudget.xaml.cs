/*
 * Fills a WPF user control with one nutrient budget report, showing amounts added, amounts removed
 * and the change in pools for seven nutrients: N, P, K, S, Ca, Mg and Na. The constructor first
 * builds the control from its XAML. It then picks a caption for the removed-as-supplements row
 * from the nitrogen figures of that row's parts, and only then copies every figure into named text
 * elements. The caption passes between those two steps through a field, so they must run in that
 * order. Apart from choosing the caption, no figure is computed here; each value is shown as its
 * ToString text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
	internal partial class NutrientBudget : UserControl
	{
        /// <summary>
        /// Flags set only by CheckNutrientsRemovedCauses and read only there to choose the caption;
        /// each reflects nitrogen alone, so a part holding only other nutrients counts as absent.
        /// </summary>
        private bool _hasSupplements;
        private bool _hasResidues;
        private bool _hasCropExport;

        /// <summary>
        /// Default caption, kept when no removal part has nitrogen above zero and also when
        /// supplements are the only part above zero, because no branch in
        /// CheckNutrientsRemovedCauses covers that case.
        /// </summary>
        private string _nutrientsRemovedSupplementLabel = "As supplements";

		/// <summary>
		/// Takes the wrapper type but uses only its Report; a null on any path the two calls walk
		/// ends construction with an exception before the control is filled.
		/// </summary>
		public NutrientBudget(ScenarioNutrientBudgetReportType reportType)
		{
			// Required to initialize variables
			InitializeComponent();

            // Must run before InjectData, which copies _nutrientsRemovedSupplementLabel into the
            // caption element; swapping the two calls would show the default caption whatever the
            // data.
            CheckNutrientsRemovedCauses(reportType.Report);

            InjectData(reportType.Report);
        }

        /// <summary>
        /// Decides which parts of the removed supplements-and-residues figure are present, then
        /// picks the caption from the combination. The row itself later shows the Total of that
        /// group, while the caption is judged from the separate parts.
        /// </summary>
        private void CheckNutrientsRemovedCauses(NutrientBudgetReportType report)
        {
            // Strictly greater than zero, so a zero or negative nitrogen value counts as no
            // supplements.
            _hasSupplements = report.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(NutrientEnum.N).Value > 0;
            // Residuals and prunings are summed before the test, so one negative part can cancel
            // the other: residuals 3 and prunings -1 give 2, which counts as residues, but
            // residuals 1 and prunings -1 give 0, which does not.
            _hasResidues = report.NutrientsRemoved.SupplementsAndResidues.Residuals.ListOfNutrients.Get(NutrientEnum.N).Value +
                           report.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(NutrientEnum.N).Value > 0;
            _hasCropExport = report.NutrientsRemoved.SupplementsAndResidues.CropDefoliationProducts.ListOfNutrients.Get(NutrientEnum.N).Value > 0;

            // The branches are checked from the most parts to the fewest, and the first match
            // wins. For example, supplements 0, residues 4 and crop export 2 fail the first three
            // tests and stop at "As residues and defoliation".
            if (_hasSupplements && _hasResidues && _hasCropExport)
            {
                // Reached only when all three parts are above zero; the caption text is exactly as
                // written here.
                _nutrientsRemovedSupplementLabel = "As supplements, crop exports";
            }
            else if (_hasSupplements && _hasResidues)
            {
                _nutrientsRemovedSupplementLabel = "As supplements and residues";
            }
            else if (_hasSupplements && _hasCropExport)
            {
                _nutrientsRemovedSupplementLabel = "As supplements and defoliation";
            }
            else if (_hasResidues && _hasCropExport)
            {
                _nutrientsRemovedSupplementLabel = "As residues and defoliation";
            }
            else if (_hasCropExport)
            {
                // Only reached when crop export is the single part above zero, since every pair
                // that includes it is tested earlier.
                _nutrientsRemovedSupplementLabel = "As exported defoliation";
            }
            else if (_hasResidues)
            {
                // With residues as the only part above zero the caption becomes this; any state
                // that gets past here unmatched keeps the value the field already holds.
                _nutrientsRemovedSupplementLabel = "As crop residues";
            }
        }

        /// <summary>
        /// Writes each report figure into its named text element, one row of seven nutrients per
        /// source, always in the order N, P, K, S, Ca, Mg, Na. Some sources are read through their
        /// Total and others straight from their own ListOfNutrients, so the path differs from row
        /// to row. A renamed or missing element in the XAML would stop this from compiling, because
        /// the fields come from it.
        /// </summary>
        private void InjectData(NutrientBudgetReportType reportType)
        {
            // Fertiliser added is shown as its Total, not as separate products.
            NutAddedAsProductN.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutAddedAsProductP.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutAddedAsProductK.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutAddedAsProductS.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutAddedAsProductCa.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutAddedAsProductMg.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutAddedAsProductNa.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Imported supplements are read directly from their ListOfNutrients without a Total.
            // This section sits in grid row 4 even though it is filled second.
            NutAddedAsSupplementN.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutAddedAsSupplementP.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutAddedAsSupplementK.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutAddedAsSupplementS.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutAddedAsSupplementCa.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutAddedAsSupplementMg.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutAddedAsSupplementNa.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Atmospheric additions use the Total of that group, the same path as the atmospheric
            // removals further down.
            NutAddedToAtmosphericN.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutAddedToAtmosphericP.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutAddedToAtmosphericK.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutAddedToAtmosphericS.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutAddedToAtmosphericCa.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutAddedToAtmosphericMg.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutAddedToAtmosphericNa.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Irrigation is read directly, without a Total, and fills grid row 3 of the page.
            NutAddedToWaterN.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutAddedToWaterP.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutAddedToWaterK.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutAddedToWaterS.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutAddedToWaterCa.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutAddedToWaterMg.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutAddedToWaterNa.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Product removals are read directly from the Product entry, without a Total.
            NutRemovedAsProductsN.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutRemovedAsProductsP.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutRemovedAsProductsK.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutRemovedAsProductsS.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutRemovedAsProductsCa.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutRemovedAsProductsMg.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutRemovedAsProductsNa.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Exported effluent is also read directly, not through a Total.
            NutRemovedAsEffluentN.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutRemovedAsEffluentP.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutRemovedAsEffluentK.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutRemovedAsEffluentS.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutRemovedAsEffluentCa.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutRemovedAsEffluentMg.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutRemovedAsEffluentNa.Text = reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // The caption comes from CheckNutrientsRemovedCauses, which must already have run. The
            // numbers under it are the group Total, so all parts appear in the numbers even where
            // the caption names only some of them.
            AsSupplements.Text = _nutrientsRemovedSupplementLabel;
            // Uses the Total of the supplements-and-residues group, whereas the caption was
            // decided from the Supplements, Residuals, Prunings and CropDefoliationProducts
            // entries one by one.
            NutRemovedAsSupplementsN.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutRemovedAsSupplementsP.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutRemovedAsSupplementsK.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutRemovedAsSupplementsS.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutRemovedAsSupplementsCa.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutRemovedAsSupplementsMg.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutRemovedAsSupplementsNa.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Atmospheric removals are read through their Total, like the atmospheric additions.
            NutRemovedToAtmosphericN.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutRemovedToAtmosphericP.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutRemovedToAtmosphericK.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutRemovedToAtmosphericS.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutRemovedToAtmosphericCa.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutRemovedToAtmosphericMg.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutRemovedToAtmosphericNa.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // Removals to water are read through a Total, unlike irrigation on the added side,
            // which is read directly.
            NutRemovedToWaterN.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            NutRemovedToWaterP.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            NutRemovedToWaterK.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            NutRemovedToWaterS.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            NutRemovedToWaterCa.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            NutRemovedToWaterMg.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            NutRemovedToWaterNa.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // The change-in-pools rows start here, and each of the first three uses the Total of
            // its pool. No sign handling or formatting is applied, so a negative change shows with
            // its minus sign as ToString gives it.
            ChangeInPoolsPlantMaterialN.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            ChangeInPoolsPlantMaterialP.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            ChangeInPoolsPlantMaterialK.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            ChangeInPoolsPlantMaterialS.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            ChangeInPoolsPlantMaterialCa.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            ChangeInPoolsPlantMaterialMg.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            ChangeInPoolsPlantMaterialNa.Text = reportType.ChangeInPools.PlantMaterial.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // The organic pool change is read through its Total, as the plant material change is.
            ChangeInPoolsOrganicPoolN.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            ChangeInPoolsOrganicPoolP.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            ChangeInPoolsOrganicPoolK.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            ChangeInPoolsOrganicPoolS.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            ChangeInPoolsOrganicPoolCa.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            ChangeInPoolsOrganicPoolMg.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            ChangeInPoolsOrganicPoolNa.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // The inorganic pool Total fills the elements named InorganicMineral; the next row
            // reads a different entry, InOrganicSoilPool.
            ChangeInPoolsInorganicMineralN.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            ChangeInPoolsInorganicMineralP.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            ChangeInPoolsInorganicMineralK.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            ChangeInPoolsInorganicMineralS.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            ChangeInPoolsInorganicMineralCa.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            ChangeInPoolsInorganicMineralMg.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            ChangeInPoolsInorganicMineralNa.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

            // The inorganic soil pool is read directly, unlike the InOrganic total above it.
            ChangeInPoolsInorganicSoilPoolN.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            ChangeInPoolsInorganicSoilPoolP.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            ChangeInPoolsInorganicSoilPoolK.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            ChangeInPoolsInorganicSoilPoolS.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            ChangeInPoolsInorganicSoilPoolCa.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            ChangeInPoolsInorganicSoilPoolMg.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            // Last figure written; the caption was set before the numeric rows under it, so
            // nothing else changes once this line has run.
            ChangeInPoolsInorganicSoilPoolNa.Text = reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();

        }
    }
}
