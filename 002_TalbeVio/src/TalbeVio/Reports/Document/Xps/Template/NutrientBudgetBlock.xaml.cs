/*
 * Builds one printed page of a per-block nutrient budget table and spreads the block's comments
 * over that page and any overflow pages that follow it. The constructor finds the block's budget
 * report in its report list and, by block type, calls exactly one fill routine; that routine sets
 * chosen grid rows to Auto height, writes their titles and writes one text cell per nutrient from
 * a matching part of the budget. GetWithComments then walks every comment in stored order. For
 * each one it asks CanAdd whether the comment still fits under what is already measured on the
 * current page, and calls Add when it does or opens a new Comments page when it does not.
 * Construction and paging share the deferred comment query and the page's own visual tree, whose
 * measured heights CanAdd reads, so the table is filled before any comment is placed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using TalbeVio.Reports.Document.Xps.Helpers;
using TalbeVio.Schema;
using XpsDocumentGenerator.Templates;

namespace TalbeVio.Reports.Document.Xps.Template
{
    internal partial class NutrientBudgetBlock : ICommentRenderer<CommentType>
    {
        /// <summary>
        /// Holds a deferred LINQ query over the block's report list, not a snapshot of it. The
        /// query runs again for both the Any test and the foreach in GetWithComments, so it
        /// reflects what ListOfReports holds at paging time rather than at construction, and it
        /// keeps that list reachable for the life of this page.
        /// </summary>
        private readonly IEnumerable<BlockCommentsReportType> _comments;

        /// <summary>
        /// Fills the table once, during construction; nothing later rewrites the nutrient cells.
        /// The table height that CanAdd measures therefore already includes every row this block
        /// type shows, before any comment is considered.
        /// </summary>
        public NutrientBudgetBlock(BlockType block)
        {
            // Must run before any named element is touched: it loads the markup that creates the
            // rows, the cells, SubHeading and the two grids used for measuring. Every later
            // assignment in this class dereferences those generated fields.
            InitializeComponent();
            // Only builds the query; no report is inspected here. An empty report list, or one
            // with no comment reports, costs nothing until GetWithComments enumerates it.
            _comments = block.ListOfReports.OfType<BlockCommentsReportType>();
            // SingleOrDefault returns null when the list holds no budget report, and the ??
            // replaces that with a newly constructed report object so the switch can still read
            // reportType.Report. It throws InvalidOperationException when the list holds two or
            // more budget reports. What Report holds on a newly constructed object depends on that
            // type's own constructor.
            var reportType = block.ListOfReports.OfType<BlockNutrientBudgetReportType>().SingleOrDefault() ?? new BlockNutrientBudgetReportType();
            // Computed for every block type but passed only to the pastoral routine, where it
            // decides whether the effluent row is filled. The crop, cut-and-carry and fruit
            // routines decide that from the effluent figures being above zero instead.
            var hasEffluentSystem = block.BlockEffluentApplication.IsLiquidEffluentApplied();
            // Each case calls exactly one fill routine, and the routines write different data into
            // the same numbered row slots, so a block never mixes two layouts. A block type with
            // no case here fills nothing, and every row keeps the height and content the markup
            // gives it.
            switch (block.TypeOfBlock)
            {
                case BlockTypeEnum.Pastoral:
                    // Pastoral is the only layout whose effluent row depends on the block's
                    // effluent setup and not on the budget numbers, hence the extra argument.
                    InjectDataPastoral(reportType.Report, hasEffluentSystem);
                    break;
                // Fodder crop and crop blocks share one layout.
                case BlockTypeEnum.Fodder:
                case BlockTypeEnum.Cropping:
                    // Both enum values reach the same routine, so any change made for crop blocks
                    // changes fodder blocks as well.
                    InjectDataFodderCrop(reportType.Report);
                    break;
                case BlockTypeEnum.CutAndCarry:
                    // Cut-and-carry blocks get a shorter removed section of supplements,
                    // atmosphere and water only, with no product or transfer row.
                    InjectDataCutAndCarry(reportType.Report);
                    break;
                case BlockTypeEnum.Wetland:
                case BlockTypeEnum.Riparian:
                case BlockTypeEnum.TreeAndScrub:
                    // Three block types share the smallest layout: one added row, one removed row
                    // and one pool row.
                    InjectDataWetlandRiparianTreesAndScrub(reportType.Report);
                    break;
                case BlockTypeEnum.House:
                    // House blocks label the irrigation figures as sewage loading and report
                    // exported effluent where other layouts report product.
                    InjectDataHouse(reportType.Report);
                    break;
                case BlockTypeEnum.FruitCrop:
                    // Fruit blocks add a foliar spray row, a prunings row and a crop framework
                    // pool row that no other layout shows.
                    InjectDataFruit(reportType.Report);
                    break;
            }
        }

        #region ICommentRenderer<CommentType> Members

        /// <summary>
        /// Returns this block's pages in print order: this budget page first, then each Comments
        /// page created for overflow. Comments are rendered straight into the pages' visual trees
        /// as the loop runs, so the returned controls already carry their comments.
        /// </summary>
        public List<UserControl> GetWithComments()
        {
            // The list starts with this page, so the caller always gets at least one page, even
            // when the block has no comments.
            var reportPages = new List<UserControl> {this};
            // currentPage and with always point at the same object, the last page in reportPages,
            // which is the only one still receiving comments.
            var currentPage = (UserControl) this;
            // Going through the interface lets the loop call CanAdd and Add the same way whether
            // the current page is this budget page or a Comments overflow page.
            var with = currentPage as ICommentRenderer<CommentType>;

            // Any tests for comment report entries, not for comments inside them. Entries whose
            // Comments lists are empty pass this test and add nothing, and then SubHeading is not
            // replaced either.
            if (_comments.Any())
            {
                // The nested from clauses flatten every Comments list of every comment report into
                // one sequence. It follows report order first and then the order within each
                // report, so comments print in the order they were stored.
                foreach (var comment in from comments in _comments from comment in comments.Comments select comment)
                {
                    // Only the current page is tested. Once a comment spills onto a new page,
                    // earlier pages get nothing more, so printed order is kept even when a later,
                    // shorter comment would have fitted on an earlier page.
                    if (with.CanAdd(comment))
                    {
                        with.Add(comment);
                        // Skipping the page-break code keeps the comment on the page that just
                        // accepted it.
                        continue;
                    }

                    // A comment that does not fit opens a new Comments page. It is appended to
                    // reportPages and becomes the current page for every comment after it.
                    currentPage = new Comments();
                    reportPages.Add(currentPage);
                    with = currentPage as ICommentRenderer<CommentType>;
                    // The comment goes onto the fresh page without a CanAdd check, so every
                    // comment lands somewhere. One taller than an empty Comments page can hold
                    // still gets its own page and is not dropped or retried.
                    with.Add(comment);
                }
            }
            else
            {
                // Reached only when the block has no comment report entries at all. The message
                // replaces the sub-heading text on this page, and no Comments page is created.
                SubHeading.Text = "There are no comments for this report.";
            }

            // With two comments and the second one not fitting, the result holds two pages: this
            // page with the first comment, and a Comments page with the second.
            return reportPages;
        }

        #region Data

        /// <summary>
        /// Pastoral layout: five added rows, five removed rows and three pool rows, each filled for
        /// all eight nutrients including H. Rows are picked by slot number, so each slot's title
        /// string and data path must change together. Moving a source to another slot means editing
        /// the row height, the Title and all eight cells of that slot.
        /// </summary>
        private void InjectDataPastoral(NutrientBudgetReportType reportType, bool hasEffluentSystem)
        {
            // Widens the H column to 60 device-independent units for this layout, which writes H
            // in every row it fills. The other routines never set ColumnH.Width, so there the
            // column keeps the width the markup declares.
            this.ColumnH.Width = new System.Windows.GridLength(60);

            //Add Fertiliser
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // Added slot 1 reads the Total of the fertiliser entry. Each of the eight cells calls
            // Get for its own nutrient, so Get runs once per cell, and a cell shows whatever text
            // that value's ToString yields.
            this.NutrientsAddedLine1Title.Text = "Fertiliser, lime & organic";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            this.NutAddedLine1H.Text = reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString();

            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine2.Height = System.Windows.GridLength.Auto;
            // Added slot 2 reads the Total of the atmospheric entry. The same source feeds slot 2
            // of the crop, cut-and-carry and fruit layouts, and slot 1 of the wetland and house
            // layouts.
            this.NutrientsAddedLine2Title.Text = "Rain/clover N fixation";
            this.NutAddedLine2N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine2P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine2K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine2S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine2Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine2Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine2Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            this.NutAddedLine2H.Text = reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString();

            //Irrigation
            this.NutrientsAddedLine3.Height = System.Windows.GridLength.Auto;
            this.NutrientsAddedLine3Title.Text = "Irrigation";
            // Irrigation is read as a plain nutrient list, not as a multiple-pool Total as
            // fertiliser and atmospheric are.
            this.NutAddedLine3N.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            // Irrigation fills slot 3 in every layout that has a fertiliser row. The house layout
            // reads the same member into slot 2 under a different title.
            this.NutAddedLine3P.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.NutAddedLine3K.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.NutAddedLine3S.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.NutAddedLine3Ca.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine3Mg.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine3Na.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.NutAddedLine3H.Text = reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            //Add Imported Supplements
            this.NutrientsAddedLine4.Height = System.Windows.GridLength.Auto;
            // Pastoral reads only the Imported part of the supplements entry, while the crop
            // layout reads the supplements Total. Here the row is filled even when every value is
            // zero, whereas the crop layout shows supplements only when one of them is positive.
            this.NutrientsAddedLine4Title.Text = "Supplements fed on block";
            this.NutAddedLine4N.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine4P.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine4K.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine4S.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine4Ca.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine4Mg.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine4Na.Text =
                reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            this.NutAddedLine4H.Text = reportType.NutrientsAdded.Supplements.Imported.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString();

            // The effluent row follows the block's liquid effluent application, not the effluent
            // numbers. A block without liquid effluent applied leaves slot 5 at its markup height
            // and unfilled even if the budget holds non-zero effluent figures, and a block with it
            // shows the row even when every figure is zero.
            if (hasEffluentSystem)
            {
                //Add Effluent
                this.NutrientsAddedLine5.Height = System.Windows.GridLength.Auto;
                this.NutrientsAddedLine5Title.Text = "Effluent added";
                this.NutAddedLine5N.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutAddedLine5P.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutAddedLine5K.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutAddedLine5S.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutAddedLine5Ca.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutAddedLine5Mg.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutAddedLine5Na.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
                this.NutAddedLine5H.Text = reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString();
            }

            //Removed: Nutrients Removed Line 1
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // Removed slot 1 reads the Product member, which is read as a plain nutrient list like
            // Irrigation rather than through a Total. The crop and fruit layouts use the same
            // source under the title "As product".
            this.NutrientsRemovedLine1Title.Text = "As animal products";
            this.NutRemovedLine1N.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            this.NutRemovedLine1H.Text = reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString(); 

            //Add Supplements/Residues
            this.NutrientsRemovedLine2.Height = System.Windows.GridLength.Auto;
            // Only the Supplements member of SupplementsAndResidues is shown here; the fruit
            // layout reads Prunings from the same parent. Pastoral fills this row unconditionally,
            // while the crop layout fills its supplements-removed row only when a value is above
            // zero.
            this.NutrientsRemovedLine2Title.Text = "As supplements";
            this.NutRemovedLine2N.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.NutRemovedLine2P.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.NutRemovedLine2K.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.NutRemovedLine2S.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.NutRemovedLine2Ca.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine2Mg.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine2Na.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.NutRemovedLine2H.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Supplements
                    .ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            // Transfers are filled for every pastoral block. The crop and fruit layouts fill their
            // transfer rows only when BudgetHelper.HasTransfers returns true. All three read
            // Transfer.Total.
            this.NutrientsRemovedLine3.Height = System.Windows.GridLength.Auto;
            this.NutrientsRemovedLine3Title.Text = "Net transfer by animals";
            this.NutRemovedLine3N.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.NutRemovedLine3P.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.NutRemovedLine3K.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.NutRemovedLine3S.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.NutRemovedLine3Ca.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine3Mg.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine3Na.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.NutRemovedLine3H.Text = reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            //Add NRemovedAtmospheric
            this.NutrientsRemovedLine4.Height = System.Windows.GridLength.Auto;
            // Atmospheric losses read the Total of the removed atmospheric entry. Every layout
            // except the wetland layout fills this row, in slot 4 or slot 2 depending on how many
            // removed rows come before it.
            this.NutrientsRemovedLine4Title.Text = "To atmospheric";
            this.NutRemovedLine4N.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.NutRemovedLine4P.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.NutRemovedLine4K.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.NutRemovedLine4S.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.NutRemovedLine4Ca.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine4Mg.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine4Na.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.NutRemovedLine4H.Text = reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine5.Height = System.Windows.GridLength.Auto;
            // The loss to water is the one removed row that all six layouts fill. Its slot moves
            // with the layout: 5 here, 1 for wetland blocks and 3 for cut-and-carry and house
            // blocks.
            this.NutrientsRemovedLine5Title.Text = "To water";
            this.NutRemovedLine5N.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.NutRemovedLine5P.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.NutRemovedLine5K.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.NutRemovedLine5S.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.NutRemovedLine5Ca.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine5Mg.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine5Na.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.NutRemovedLine5H.Text = reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            //Add Organic
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // In this layout the pool section starts with the organic pool in slot 1. Pool slots 4
            // and 5 are not touched, so those rows keep their markup height.
            this.ChangeInPoolsLine1Title.Text = "Organic pool";
            this.ChangeInPoolsLine1N.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine1P.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine1K.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine1S.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine1Ca.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine1Mg.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine1Na.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.ChangeInPoolsLine1H.Text = reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            this.ChangeInPoolsLine2.Height = System.Windows.GridLength.Auto;
            // InOrganic.Total and InOrganicSoilPool are separate members: the mineral row reads
            // the first through its Total, and the next row reads the second as a plain list.
            this.ChangeInPoolsLine2Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine2N.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine2P.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine2K.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine2S.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine2Ca.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine2Mg.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine2Na.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            this.ChangeInPoolsLine2H.Text = reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(NutrientEnum.H).Value.ToString();

            this.ChangeInPoolsLine3.Height = System.Windows.GridLength.Auto;
            // The title "Inorganic soil pool" is used here and in the cut-and-carry layout. The
            // same member appears as "Inorganic plant available" in the crop and fruit layouts.
            this.ChangeInPoolsLine3Title.Text = "Inorganic soil pool";
            this.ChangeInPoolsLine3N.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine3P.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine3K.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine3S.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine3Ca.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine3Mg.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine3Na.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            this.ChangeInPoolsLine3H.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.H).Value.ToString();
        }

        /// <summary>
        /// Crop layout, shared by fodder and cropping blocks. It can fill all five added, removed
        /// and pool slots, but three of them are conditional. Cells are filled for N through Na;
        /// ColumnH is not widened here, and the supplements-removed row is the only one that also
        /// writes H.
        /// </summary>
        private void InjectDataFodderCrop(NutrientBudgetReportType reportType)
        {
            //Add Fertiliser
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // The fertiliser row and the two rows after it are filled for every crop block,
            // regardless of their values.
            this.NutrientsAddedLine1Title.Text = "Fertiliser, lime & organic";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine2.Height = System.Windows.GridLength.Auto;
            // As in the pastoral layout, slot 2 holds the atmospheric Total. Only the missing H
            // cell separates this block of assignments from the pastoral one.
            this.NutrientsAddedLine2Title.Text = "Rain/clover N fixation";
            this.NutAddedLine2N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine2P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine2K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine2S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine2Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine2Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine2Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Irrigation
            this.NutrientsAddedLine3.Height = System.Windows.GridLength.Auto;
            // Irrigation is read as a plain list with no Total. For a block with no irrigation,
            // the row is still filled with whatever values that list holds.
            this.NutrientsAddedLine3Title.Text = "Irrigation";
            this.NutAddedLine3N.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine3P.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine3K.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine3S.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine3Ca.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine3Mg.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine3Na.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            // Effluent is filled when any effluent nutrient is above zero. For example, N of 12
            // with every other nutrient at 0 fills the row and shows all seven values, zeros
            // included. When every value is zero or below, slot 4 is left at its markup height and
            // unfilled.
            if (reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Exists(p => p.Value > 0.0))
            {
                //Effluent added
                this.NutrientsAddedLine4.Height = System.Windows.GridLength.Auto;
                this.NutrientsAddedLine4Title.Text = "Effluent added";
                this.NutAddedLine4N.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutAddedLine4P.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutAddedLine4K.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutAddedLine4S.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutAddedLine4Ca.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutAddedLine4Mg.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutAddedLine4Na.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
            }

            //Add Imported Supplements
            if (reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Exists(
                p => p.Value > 0.0))
            {
                //Supplements added
                this.NutrientsAddedLine5.Height = System.Windows.GridLength.Auto;
                // Supplements take slot 5 here and read the supplements Total, not the Imported
                // part used by the pastoral layout. The same above-zero test decides the row,
                // checked against the Total list.
                this.NutrientsAddedLine5Title.Text = "Supplements";
                this.NutAddedLine5N.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutAddedLine5P.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutAddedLine5K.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutAddedLine5S.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutAddedLine5Ca.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutAddedLine5Mg.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutAddedLine5Na.Text =
                    reportType.NutrientsAdded.Supplements.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
            }

            //Removed
            //Add Removed NutrientsRemovedLine1
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // Product removal takes removed slot 1 for crop and fruit blocks under the title "As
            // product"; the pastoral layout calls the same figures "As animal products".
            this.NutrientsRemovedLine1Title.Text = "As product";
            this.NutRemovedLine1N.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Removed: Nutrients Removed Line 2
            if (BudgetHelper.HasTransfers(reportType))
            {
                // When BudgetHelper.HasTransfers is false, slot 2 stays untouched while slots 3 to
                // 5 may still be filled. Later rows do not move up to close the gap, because slot
                // numbers are fixed positions in the grid.
                this.NutrientsRemovedLine2.Height = System.Windows.GridLength.Auto;
                this.NutrientsRemovedLine2Title.Text = "As transfers";
                this.NutRemovedLine2N.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutRemovedLine2P.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutRemovedLine2K.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutRemovedLine2S.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutRemovedLine2Ca.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutRemovedLine2Mg.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutRemovedLine2Na.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
            }

            // Supplements removed are filled only when some removed-supplement nutrient is
            // positive. Otherwise removed slot 3 keeps its markup height, between the product or
            // transfer rows and the atmospheric row.
            if (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Exists(p => p.Value > 0))
            {
                //Add Supplements/Residues
                this.NutrientsRemovedLine3.Height = System.Windows.GridLength.Auto;
                this.NutrientsRemovedLine3Title.Text = "As supplements";
                this.NutRemovedLine3N.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutRemovedLine3P.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutRemovedLine3K.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutRemovedLine3S.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutRemovedLine3Ca.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutRemovedLine3Mg.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutRemovedLine3Na.Text =
                    reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
                // This is the only H cell the crop layout writes. The same row in the pastoral
                // layout also writes H, and the cut-and-carry layout reads the same source without
                // it.
                this.NutRemovedLine3H.Text = reportType.NutrientsRemoved.SupplementsAndResidues.Supplements.ListOfNutrients.Get(
                        NutrientEnum.H).Value.ToString(); 
            }

            //Add NRemovedAtmospheric
            this.NutrientsRemovedLine4.Height = System.Windows.GridLength.Auto;
            // Atmospheric losses are filled for every crop block, whatever happened to the two
            // conditional rows above.
            this.NutrientsRemovedLine4Title.Text = "To atmospheric";

            this.NutRemovedLine4N.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine4P.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine4K.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine4S.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine4Ca.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine4Mg.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine4Na.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine5.Height = System.Windows.GridLength.Auto;
            // Removed slot 5 reads the water loss Total for every crop block.
            this.NutrientsRemovedLine5Title.Text = "To water";
            this.NutRemovedLine5N.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine5P.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine5K.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine5S.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine5Ca.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine5Mg.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine5Na.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Standing plant material
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // The crop pool section opens with plant material, first the standing crop and then
            // root and stover residues, both read from ChangeInPools.PlantMaterial. No other
            // layout shows these two rows.
            this.ChangeInPoolsLine1Title.Text = "Standing plant material";
            this.ChangeInPoolsLine1N.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.N).Value.
                    ToString();
            this.ChangeInPoolsLine1P.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.P).Value.
                    ToString();
            this.ChangeInPoolsLine1K.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.K).Value.
                    ToString();
            this.ChangeInPoolsLine1S.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.S).Value.
                    ToString();
            this.ChangeInPoolsLine1Ca.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.Ca).Value.
                    ToString();
            this.ChangeInPoolsLine1Mg.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.Mg).Value.
                    ToString();
            this.ChangeInPoolsLine1Na.Text =
                reportType.ChangeInPools.PlantMaterial.Standing.ListOfNutrients.Get(NutrientEnum.Na).Value.
                    ToString();

            //Add Root and stover residues
            this.ChangeInPoolsLine2.Height = System.Windows.GridLength.Auto;
            // RootStoverResiduals is read as a plain list. The title says residues while the
            // member is spelled Residuals; both refer to this one member.
            this.ChangeInPoolsLine2Title.Text = "Root and stover residues";
            this.ChangeInPoolsLine2N.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.N)
                    .Value.ToString();
            this.ChangeInPoolsLine2P.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.P)
                    .Value.ToString();
            this.ChangeInPoolsLine2K.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.K)
                    .Value.ToString();
            this.ChangeInPoolsLine2S.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.S).
                    Value.ToString();
            this.ChangeInPoolsLine2Ca.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.Ca).
                    Value.ToString();
            this.ChangeInPoolsLine2Mg.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.Mg).
                    Value.ToString();
            this.ChangeInPoolsLine2Na.Text =
                reportType.ChangeInPools.PlantMaterial.RootStoverResiduals.ListOfNutrients.Get(NutrientEnum.Na).
                    Value.ToString();

            //Add Organic
            this.ChangeInPoolsLine3.Height = System.Windows.GridLength.Auto;
            // The organic pool moves down to slot 3 here because plant material takes the first
            // two pool slots.
            this.ChangeInPoolsLine3Title.Text = "Organic pool";
            this.ChangeInPoolsLine3N.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine3P.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine3K.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine3S.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine3Ca.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine3Mg.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine3Na.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Mineral
            this.ChangeInPoolsLine4.Height = System.Windows.GridLength.Auto;
            // Mineral pool figures come from InOrganic.Total, as in every other layout.
            this.ChangeInPoolsLine4Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine4N.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine4P.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine4K.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine4S.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine4Ca.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine4Mg.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine4Na.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Soil pool
            this.ChangeInPoolsLine5.Height = System.Windows.GridLength.Auto;
            // This is the same InOrganicSoilPool member that the pastoral layout titles "Inorganic
            // soil pool". It lands in slot 5, the only use of pool slot 5 among these layouts.
            this.ChangeInPoolsLine5Title.Text = "Inorganic plant available";
            this.ChangeInPoolsLine5N.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine5P.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine5K.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine5S.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine5Ca.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine5Mg.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine5Na.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
        }

        /// <summary>
        /// Cut-and-carry layout: four added slots, one of them conditional, three removed slots and
        /// three pool slots. Cells are filled for N through Na, and removed slots 4 and 5 and pool
        /// slots 4 and 5 are left at their markup heights.
        /// </summary>
        private void InjectDataCutAndCarry(NutrientBudgetReportType reportType)
        {
            //Add Fertiliser
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // The added section matches the crop layout for slots 1 to 4, but no supplements row
            // follows it.
            this.NutrientsAddedLine1Title.Text = "Fertiliser, lime & organic";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine2.Height = System.Windows.GridLength.Auto;
            // The atmospheric row is filled for every cut-and-carry block, in added slot 2.
            this.NutrientsAddedLine2Title.Text = "Rain/clover N fixation";
            this.NutAddedLine2N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine2P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine2K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine2S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine2Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine2Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine2Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Irrigation
            this.NutrientsAddedLine3.Height = System.Windows.GridLength.Auto;
            // Irrigation in slot 3 is filled unconditionally, even when all of its values are
            // zero.
            this.NutrientsAddedLine3Title.Text = "Irrigation";
            this.NutAddedLine3N.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine3P.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine3K.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine3S.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine3Ca.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine3Mg.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine3Na.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            // The same positive-value test as the crop layout decides whether effluent fills slot
            // 4; with no positive effluent value, slot 4 stays untouched.
            if (reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Exists(p => p.Value > 0.0))
            {
                //Effluent added
                this.NutrientsAddedLine4.Height = System.Windows.GridLength.Auto;
                this.NutrientsAddedLine4Title.Text = "Effluent added";
                this.NutAddedLine4N.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutAddedLine4P.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutAddedLine4K.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutAddedLine4S.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutAddedLine4Ca.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutAddedLine4Mg.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutAddedLine4Na.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
            }

            //Removed
            //Add Removed NutrientsRemovedLine1
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // Removed slot 1 holds supplements here, not product, and is filled whatever its
            // values. The parentheses around the member path do not change what is read.
            this.NutrientsRemovedLine1Title.Text = "As supplements";
            this.NutRemovedLine1N.Text =
               (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                (reportType.NutrientsRemoved.SupplementsAndResidues.Supplements).ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Add NRemovedAtmospheric
            this.NutrientsRemovedLine2.Height = System.Windows.GridLength.Auto;
            // Atmospheric losses move up to removed slot 2 because this layout has no product or
            // transfer row.
            this.NutrientsRemovedLine2Title.Text = "To atmospheric";

            this.NutRemovedLine2N.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine2P.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine2K.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine2S.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine2Ca.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine2Mg.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine2Na.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine3.Height = System.Windows.GridLength.Auto;
            // The loss to water takes removed slot 3, which makes it the last removed row this
            // layout fills.
            this.NutrientsRemovedLine3Title.Text = "To water";
            this.NutRemovedLine3N.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine3P.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine3K.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine3S.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine3Ca.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine3Mg.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine3Na.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Organic
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // The pool section matches the pastoral one in order and titles: organic, inorganic
            // mineral, then inorganic soil pool. Unlike pastoral, it omits H.
            this.ChangeInPoolsLine1Title.Text = "Organic pool";
            this.ChangeInPoolsLine1N.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine1P.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine1K.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine1S.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine1Ca.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine1Mg.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine1Na.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Mineral
            this.ChangeInPoolsLine2.Height = System.Windows.GridLength.Auto;
            // The mineral pool row reads InOrganic.Total, the same source as in every layout.
            this.ChangeInPoolsLine2Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine2N.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine2P.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine2K.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine2S.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine2Ca.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine2Mg.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine2Na.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
            //Add Inorganic Soil pool
            this.ChangeInPoolsLine3.Height = System.Windows.GridLength.Auto;
            // This row reads InOrganicSoilPool under the pastoral title; the crop and fruit
            // layouts use a different title for the same member.
            this.ChangeInPoolsLine3Title.Text = "Inorganic soil pool";
            this.ChangeInPoolsLine3N.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine3P.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine3K.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine3S.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine3Ca.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine3Mg.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine3Na.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
        }

        /// <summary>
        /// Smallest layout, shared by wetland, riparian and tree-and-scrub blocks: one row each in
        /// the added, removed and pool sections, all in slot 1. Every other slot keeps its markup
        /// height, and no cell in the H column is written.
        /// </summary>
        private void InjectDataWetlandRiparianTreesAndScrub(NutrientBudgetReportType reportType)
        {
            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // Atmospheric inputs are the only added figures shown. The title is the same
            // "Rain/clover N fixation" text used in every other layout.
            this.NutrientsAddedLine1Title.Text = "Rain/clover N fixation";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // The only removed row for these blocks is the loss to water. No product, transfer or
            // atmospheric row is filled.
            this.NutrientsRemovedLine1Title.Text = "To water";
            this.NutRemovedLine1N.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Mineral
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // The single pool row shows the inorganic mineral Total; the organic and soil pool
            // figures are not shown for these block types.
            this.ChangeInPoolsLine1Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine1N.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine1P.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine1K.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine1S.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine1Ca.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine1Mg.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine1Na.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
        }

        /// <summary>
        /// House layout: two added rows, three removed rows and two pool rows, filled for N through
        /// Na with none of them conditional. It reuses the usual data members under titles of its
        /// own where the meaning differs.
        /// </summary>
        private void InjectDataHouse(NutrientBudgetReportType reportType)
        {
            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // Atmospheric inputs take added slot 1 because this layout has no fertiliser row.
            this.NutrientsAddedLine1Title.Text = "Rain/clover N fixation";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Irrigation
            this.NutrientsAddedLine2.Height = System.Windows.GridLength.Auto;
            // The sewage loading figures are read from the Irrigation member. Only the title
            // differs from the irrigation row of the other layouts, so a change to how Irrigation
            // is filled also changes this row.
            this.NutrientsAddedLine2Title.Text = "Sewage loading";
            this.NutAddedLine2N.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine2P.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine2K.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine2S.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine2Ca.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine2Mg.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine2Na.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Removed
            //Add Removed NutrientsRemovedLine1
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // Removed slot 1 reads EffluentExported, a plain list that no other layout reads. It
            // is filled whatever its values.
            this.NutrientsRemovedLine1Title.Text = "Exported";
            this.NutRemovedLine1N.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                reportType.NutrientsRemoved.EffluentExported.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add NRemovedAtmospheric
            this.NutrientsRemovedLine2.Height = System.Windows.GridLength.Auto;
            // Atmospheric losses follow in removed slot 2, read from the same Total as in the
            // other layouts.
            this.NutrientsRemovedLine2Title.Text = "To atmospheric";
            this.NutRemovedLine2N.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine2P.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine2K.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine2S.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine2Ca.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine2Mg.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine2Na.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine3.Height = System.Windows.GridLength.Auto;
            // The loss to water takes removed slot 3, as in the cut-and-carry layout.
            this.NutrientsRemovedLine3Title.Text = "To water";
            this.NutRemovedLine3N.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine3P.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine3K.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine3S.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine3Ca.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine3Mg.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine3Na.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Organic
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // This row is titled "Organic" without the word "pool" used elsewhere, but it reads
            // the same Organic.Total.
            this.ChangeInPoolsLine1Title.Text = "Organic";
            this.ChangeInPoolsLine1N.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine1P.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine1K.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine1S.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine1Ca.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine1Mg.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine1Na.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Mineral
            this.ChangeInPoolsLine2.Height = System.Windows.GridLength.Auto;
            // The inorganic mineral row is the last one filled for house blocks. Pool slots 3 to 5
            // keep their markup heights.
            this.ChangeInPoolsLine2Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine2N.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine2P.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine2K.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine2S.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine2Ca.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine2Mg.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine2Na.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
        }

        /// <summary>
        /// Fruit layout: five added rows, five removed rows and four pool rows, with effluent and
        /// transfers conditional. Cells are filled for N through Na, so ColumnH keeps its markup
        /// width and its cells are not written.
        /// </summary>
        private void InjectDataFruit(NutrientBudgetReportType reportType)
        {
            //Add Fertiliser
            this.NutrientsAddedLine1.Height = System.Windows.GridLength.Auto;
            // Fertiliser row 1 reads Fertiliser.Total, while row 4 below reads Fertiliser.Spray
            // from the same entry.
            this.NutrientsAddedLine1Title.Text = "Fertiliser, lime & organic";
            this.NutAddedLine1N.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine1P.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine1K.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine1S.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine1Ca.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine1Mg.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine1Na.Text =
                reportType.NutrientsAdded.Fertiliser.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Rain available
            //Add Atmospheric
            this.NutrientsAddedLine2.Height = System.Windows.GridLength.Auto;
            // Atmospheric inputs fill slot 2, as in the other layouts that have a fertiliser row.
            this.NutrientsAddedLine2Title.Text = "Rain/clover N fixation";
            this.NutAddedLine2N.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine2P.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine2K.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine2S.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine2Ca.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine2Mg.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine2Na.Text =
                reportType.NutrientsAdded.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Irrigation
            this.NutrientsAddedLine3.Height = System.Windows.GridLength.Auto;
            // Irrigation fills slot 3 unconditionally, even when every value is zero.
            this.NutrientsAddedLine3Title.Text = "Irrigation";
            this.NutAddedLine3N.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine3P.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine3K.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine3S.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine3Ca.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine3Mg.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine3Na.Text =
                reportType.NutrientsAdded.Irrigation.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Foliar sprays
            this.NutrientsAddedLine4.Height = System.Windows.GridLength.Auto;
            // Foliar sprays read the Spray member of the fertiliser entry and take slot 4, which
            // the crop layout uses for effluent. Effluent moves to slot 5 in this layout.
            this.NutrientsAddedLine4Title.Text = "Foliar sprays";
            this.NutAddedLine4N.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutAddedLine4P.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutAddedLine4K.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutAddedLine4S.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutAddedLine4Ca.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutAddedLine4Mg.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutAddedLine4Na.Text =
                reportType.NutrientsAdded.Fertiliser.Spray.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            // Effluent fills slot 5 only when some effluent nutrient is above zero; otherwise slot
            // 5 keeps its markup height and the spray row is the last added row.
            if (reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Exists(p => p.Value > 0.0))
            {
                //Effluent added
                this.NutrientsAddedLine5.Height = System.Windows.GridLength.Auto;
                this.NutrientsAddedLine5Title.Text = "Effluent added";
                this.NutAddedLine5N.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.N).Value.ToString();
                this.NutAddedLine5P.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.P).Value.ToString();
                this.NutAddedLine5K.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.K).Value.ToString();
                this.NutAddedLine5S.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.S).Value.ToString();
                this.NutAddedLine5Ca.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Ca).Value.ToString();
                this.NutAddedLine5Mg.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Mg).Value.ToString();
                this.NutAddedLine5Na.Text =
                    reportType.NutrientsAdded.Effluent.Total.ListOfNutrients.Get(
                        NutrientEnum.Na).Value.ToString();
            }

            //Removed
            //Add Removed NutrientsRemovedLine1
            this.NutrientsRemovedLine1.Height = System.Windows.GridLength.Auto;
            // Product removal fills slot 1 for every fruit block, from the same Product list the
            // crop layout uses.
            this.NutrientsRemovedLine1Title.Text = "As product";
            this.NutRemovedLine1N.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine1P.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine1K.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine1S.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine1Ca.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine1Mg.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine1Na.Text =
                reportType.NutrientsRemoved.Product.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Pruning residues
            this.NutrientsRemovedLine2.Height = System.Windows.GridLength.Auto;
            // Prunings are read from SupplementsAndResidues, the same parent whose Supplements
            // member feeds the supplements rows in other layouts.
            this.NutrientsRemovedLine2Title.Text = "As prunings";
            this.NutRemovedLine2N.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine2P.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine2K.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine2S.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine2Ca.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine2Mg.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine2Na.Text =
                reportType.NutrientsRemoved.SupplementsAndResidues.Prunings.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Removed: Nutrients Removed Line 3
            if (BudgetHelper.HasTransfers(reportType))
            {
                // Transfers fill slot 3 only when BudgetHelper.HasTransfers returns true. They use
                // the pastoral title "Net transfer by animals" rather than the crop title "As
                // transfers". With no transfers, slot 3 stays untouched between prunings and
                // atmosphere.
                this.NutrientsRemovedLine3.Height = System.Windows.GridLength.Auto;
                this.NutrientsRemovedLine3Title.Text = "Net transfer by animals";
                this.NutRemovedLine3N.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.N).Value.ToString();
                this.NutRemovedLine3P.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.P).Value.ToString();
                this.NutRemovedLine3K.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.K).Value.ToString();
                this.NutRemovedLine3S.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.S).Value.ToString();
                this.NutRemovedLine3Ca.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Ca).Value.ToString();
                this.NutRemovedLine3Mg.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Mg).Value.ToString();
                this.NutRemovedLine3Na.Text =
                    reportType.NutrientsRemoved.Transfer.Total.ListOfNutrients.Get(NutrientEnum.Na).Value.ToString();
            }

            //Add NRemovedAtmospheric
            this.NutrientsRemovedLine4.Height = System.Windows.GridLength.Auto;
            // Atmospheric losses fill slot 4 for every fruit block.
            this.NutrientsRemovedLine4Title.Text = "To atmospheric";

            this.NutRemovedLine4N.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine4P.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine4K.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine4S.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine4Ca.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine4Mg.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine4Na.Text =
                reportType.NutrientsRemoved.Atmospheric.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();


            //Removed
            //Add NRemovedWater
            this.NutrientsRemovedLine5.Height = System.Windows.GridLength.Auto;
            // The loss to water fills removed slot 5, the last removed row.
            this.NutrientsRemovedLine5Title.Text = "To water";
            this.NutRemovedLine5N.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.NutRemovedLine5P.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.NutRemovedLine5K.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.NutRemovedLine5S.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.NutRemovedLine5Ca.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.NutRemovedLine5Mg.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.NutRemovedLine5Na.Text =
                reportType.NutrientsRemoved.Water.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Crop framework
            this.ChangeInPoolsLine1.Height = System.Windows.GridLength.Auto;
            // Crop framework is read from the CropFrameWork member, a plain list that only this
            // layout shows, and it takes pool slot 1.
            this.ChangeInPoolsLine1Title.Text = "Crop framework";
            this.ChangeInPoolsLine1N.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.N).Value.
                    ToString();
            this.ChangeInPoolsLine1P.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.P).Value.
                    ToString();
            this.ChangeInPoolsLine1K.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.K).Value.
                    ToString();
            this.ChangeInPoolsLine1S.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.S).Value.
                    ToString();
            this.ChangeInPoolsLine1Ca.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.Ca).Value.
                    ToString();
            this.ChangeInPoolsLine1Mg.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.Mg).Value.
                    ToString();
            this.ChangeInPoolsLine1Na.Text =
                reportType.ChangeInPools.CropFrameWork.ListOfNutrients.Get(NutrientEnum.Na).Value.
                    ToString();

            //Add Organic
            this.ChangeInPoolsLine2.Height = System.Windows.GridLength.Auto;
            // The organic pool moves down to slot 2 because the crop framework takes slot 1.
            this.ChangeInPoolsLine2Title.Text = "Organic pool";
            this.ChangeInPoolsLine2N.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine2P.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine2K.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine2S.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine2Ca.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine2Mg.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine2Na.Text =
                reportType.ChangeInPools.Organic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Mineral
            this.ChangeInPoolsLine3.Height = System.Windows.GridLength.Auto;
            // The mineral pool row reads InOrganic.Total in slot 3.
            this.ChangeInPoolsLine3Title.Text = "Inorganic mineral";
            this.ChangeInPoolsLine3N.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine3P.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine3K.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine3S.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine3Ca.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine3Mg.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine3Na.Text =
                reportType.ChangeInPools.InOrganic.Total.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();

            //Add Inorganic Soil Pool
            this.ChangeInPoolsLine4.Height = System.Windows.GridLength.Auto;
            // The plant-available pool reads InOrganicSoilPool in slot 4, with the crop layout's
            // title. Pool slot 5 is not touched for fruit blocks.
            this.ChangeInPoolsLine4Title.Text = "Inorganic plant available";
            this.ChangeInPoolsLine4N.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.N).Value.ToString();
            this.ChangeInPoolsLine4P.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.P).Value.ToString();
            this.ChangeInPoolsLine4K.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.K).Value.ToString();
            this.ChangeInPoolsLine4S.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.S).Value.ToString();
            this.ChangeInPoolsLine4Ca.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Ca).Value.ToString();
            this.ChangeInPoolsLine4Mg.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Mg).Value.ToString();
            this.ChangeInPoolsLine4Na.Text =
                reportType.ChangeInPools.InOrganicSoilPool.ListOfNutrients.Get(
                    NutrientEnum.Na).Value.ToString();
        }

        #endregion

        /// <summary>
        /// Decides whether one more comment fits on this page by comparing measured heights against
        /// a fixed budget of 700 device-independent units. For example, take a table grid of 480, a
        /// commentsGrid of 60 and a BodyVerticalMargin of 40, which give 580. A comment measuring
        /// 100 gives 110, and 580 &lt; 590 holds, so it fits; one measuring 115 gives 125, and 580
        /// &lt; 575 fails, so it goes to a new page.
        /// </summary>
        public bool CanAdd(CommentType comment)
        {
            // The candidate comment is rendered into a separate Grid that is never added to this
            // page, so testing a comment leaves the page itself unchanged.
            var tempPanel = new System.Windows.Controls.Grid();

            // If the comment fits, Add renders it again into commentsGrid, so rendering happens
            // twice for each accepted comment.
            CommentHelper.RenderComment(tempPanel, comment);
            //measure titles (heading and sub heading) is greater than 0 because of previous render
            NutrientBudgetBlockGrid.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            //measure comments (heading and sub heading) is 0
            commentsGrid.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));
            // Measuring with infinite available size gives each element its natural DesiredSize
            // without a page limit. A text element that wraps is laid out with no width limit
            // here, so its height is measured as if it did not wrap.
            tempPanel.Measure(new System.Windows.Size(Double.PositiveInfinity, Double.PositiveInfinity));

            //compute vertical length; use separate variables so easier to debug / step through
            Double reportTitleLength = NutrientBudgetBlockGrid.DesiredSize.Height + commentsGrid.DesiredSize.Height +
                                       ReportHelper.BodyVerticalMargin;
            // Adds 10 units to the comment's own height, so a comment needs that much room beyond
            // its measured size. The comparison is strict, so if reportTitleLength is 580 and the
            // comment measures 110, then 580 < 580 is false and the comment moves on.
            Double preCommentLength = tempPanel.DesiredSize.Height + 10;


            // The left side grows with every accepted comment, because commentsGrid is measured
            // again on each call. A long budget table, such as the pastoral or crop layout with
            // all rows filled, leaves less room for comments than the one-row wetland layout does.
            return reportTitleLength < (700 - preCommentLength);
        }

        /// <summary>
        /// Add itself checks nothing. In GetWithComments it runs only after CanAdd returned true on
        /// this page.
        /// </summary>
        public void Add(CommentType comment)
        {
            // Whatever is rendered into commentsGrid here is counted in the next CanAdd
            // measurement, which is how each accepted comment reduces the room left for the
            // following one.
            CommentHelper.RenderComment(commentsGrid, comment);
        }

        #endregion
    }
}
