/*
 * Builds a nitrogen table inside a grid declared in XAML: one row per block, then scenario summary
 * rows, then, for short lists, an explanatory note. Each row is appended with AddRow and then
 * filled by placing text blocks and cell borders. Cells are addressed by the row's index in
 * mainGrid.RowDefinitions and by the index of a named column definition, so a row must exist
 * before anything is put into it. Numbers are shown with their default ToString formatting.
 */
namespace XpsDocumentGenerator.Templates
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    using TalbeVio.Schema;

    /// <summary>
    /// Interface file for BlockNitrogen.xaml
    /// </summary>
    internal partial class BlockNitrogen : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BlockNitrogen"/> class.
        /// </summary>
        /// <param name='blocks'>Blocks.</param>
        public BlockNitrogen(List<BlockType> blocks, ScenarioNitrogenReportType scenario)
        {
            // Must run first, because it creates mainGrid, its named columns and ExplanatoryText,
            // which every later step uses.
            this.InitializeComponent();

            // A title row is added for every block; a block with no nitrogen report keeps an empty
            // row with only its name.
            foreach (var block in blocks)
            {
                var row = this.AddRow();
                this.AddTitleToRow(block.Name, this.mainGrid.RowDefinitions.IndexOf(row));

                // SingleOrDefault expects at most one nitrogen report per block; if there are two
                // or more, it throws InvalidOperationException.
                if (block.ListOfReports.Where(p => p is BlockNitrogenReportType).Count() > 0)
                {
                    var report = block.ListOfReports.Where(p => p is BlockNitrogenReportType).SingleOrDefault() as
                                    BlockNitrogenReportType;
                    // Only Drainage maps NaN to "N/A"; a NaN in any other value would print as
                    // "NaN".
                    this.AddValuesToRow(
                        this.mainGrid.RowDefinitions.IndexOf(row),
                        report.TotalLost.ToString(),
                        report.LostToWater.ToString(),
                        double.IsNaN(report.Drainage) ? "N/A" : report.Drainage.ToString(),
                        report.Surplus.ToString(),
                        report.Added.ToString());
                }
            }

            // AddRow appends, so the scenario rows always land below every block row.
            this.AddScenarioRows(scenario);

            // With fewer than 20 blocks the note gets its own row under the table and is made
            // visible; with 20 or more, this code leaves it untouched.
            if (blocks.Count < 20)
            {
                RowDefinition row = new RowDefinition();
                row.Height = System.Windows.GridLength.Auto;
                this.mainGrid.RowDefinitions.Add(row);
                // Pointing Grid.Row at the newly added last row puts the note below all table
                // rows, and the 40-unit top margin separates it from them.
                this.ExplanatoryText.SetValue(Grid.RowProperty, this.mainGrid.RowDefinitions.IndexOf(row));
                this.ExplanatoryText.Margin = new Thickness(0, 40, 0, 0);
                this.ExplanatoryText.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Adds the row specified.
        /// </summary>
        /// <returns>
        /// The row to extend out.
        /// </returns>
        public RowDefinition AddRow()
        {
            // The height is automatic, but the 25-unit minimum keeps spacer rows with no text from
            // collapsing. The row is returned so callers can look up its index with IndexOf.
            RowDefinition row = new RowDefinition();
            row.Height = GridLength.Auto;
            row.MinHeight = 25;
            this.mainGrid.RowDefinitions.Add(row);
            return row;
        }

        /// <summary>
        /// Adds the title to row.
        /// </summary>
        /// <param name="title">
        /// Title.
        /// </param>
        /// <param name="rowIndex">
        /// Row index.
        /// </param>
        public void AddTitleToRow(string title, int rowIndex)
        {
            TextBlock titleText = new TextBlock();
            // The title goes in column 0 with a 10-unit left indent. The border added after it
            // draws the vertical line to the right of the name column.
            titleText.Margin = new System.Windows.Thickness(10, 0, 0, 0);
            titleText.Text = title;
            titleText.SetValue(Grid.RowProperty, rowIndex);
            titleText.SetValue(Grid.ColumnProperty, 0);
            this.mainGrid.Children.Add(titleText);
            this.AddColumnBorderToRow(rowIndex, 0, new Thickness(0, 0, 1, 0));
        }

        /// <summary>
        /// Adds the column border to row.
        /// </summary>
        /// <param name='rowIndex'>
        /// Row index.
        /// </param>
        /// <param name='column'>
        /// Column.
        /// </param>
        private void AddColumnBorderToRow(int rowIndex, int column, Thickness thickness)
        {
            // The border has no child, so only its edges are drawn, as set by thickness. For
            // example, (0,0,1,0) draws a right edge and (0,0,1,1) draws right and bottom edges.
            Border border = new Border();
            border.BorderBrush = Brushes.Black;
            border.BorderThickness = thickness;
            border.SetValue(Grid.RowProperty, rowIndex);
            border.SetValue(Grid.ColumnProperty, column);
            this.mainGrid.Children.Add(border);
        }

        /// <summary>
        /// Adds the values to row.
        /// </summary>
        /// <param name='rowIndex'>
        /// Row index.
        /// </param>
        /// <param name='totalLost'>
        /// Total lost.
        /// </param>
        /// <param name='lostToWater'>
        /// Lost to water.
        /// </param>
        /// <param name='drainage'>
        /// Drainage.
        /// </param>
        /// <param name='surplus'>
        /// Surplus.
        /// </param>
        /// <param name='added'>
        /// Added.
        /// </param>
        public void AddValuesToRow(int rowIndex, string totalLost, string lostToWater, string drainage, string surplus, string added)
        {
            // Each value goes into the column found by IndexOf on a named ColumnDefinition, so
            // reordering columns in the XAML moves the values with them. For example,
            // AddValuesToRow(r, "12", "5", "N/A", "40", "100") puts "12" under TotalLost and "N/A"
            // under Drainage, all in row r and centred.
            TextBlock drainageText = new TextBlock();
            TextBlock lostToWaterText = new TextBlock();
            TextBlock surplusText = new TextBlock();
            TextBlock addedText = new TextBlock();
            TextBlock totalLostText = new TextBlock();
            totalLostText.Text = totalLost;
            totalLostText.SetValue(Grid.RowProperty, rowIndex);
            totalLostText.SetValue(Grid.ColumnProperty, this.mainGrid.ColumnDefinitions.IndexOf(this.TotalLost));
            totalLostText.TextAlignment = System.Windows.TextAlignment.Center;
            this.mainGrid.Children.Add(totalLostText);
            lostToWaterText.Text = lostToWater;
            lostToWaterText.SetValue(Grid.RowProperty, rowIndex);
            lostToWaterText.SetValue(Grid.ColumnProperty, this.mainGrid.ColumnDefinitions.IndexOf(this.LostToWater));
            lostToWaterText.TextAlignment = System.Windows.TextAlignment.Center;
            this.mainGrid.Children.Add(lostToWaterText);
            drainageText.Text = drainage;
            drainageText.SetValue(Grid.RowProperty, rowIndex);
            drainageText.SetValue(Grid.ColumnProperty, this.mainGrid.ColumnDefinitions.IndexOf(this.Drainage));
            drainageText.TextAlignment = System.Windows.TextAlignment.Center;
            this.mainGrid.Children.Add(drainageText);
            surplusText.Text = surplus;
            surplusText.SetValue(Grid.RowProperty, rowIndex);
            surplusText.SetValue(Grid.ColumnProperty, this.mainGrid.ColumnDefinitions.IndexOf(this.Surplus));
            surplusText.TextAlignment = System.Windows.TextAlignment.Center;
            this.mainGrid.Children.Add(surplusText);
            addedText.Text = added;
            addedText.SetValue(Grid.RowProperty, rowIndex);
            addedText.SetValue(Grid.ColumnProperty, this.mainGrid.ColumnDefinitions.IndexOf(this.Added));
            addedText.TextAlignment = System.Windows.TextAlignment.Center;
            this.mainGrid.Children.Add(addedText);
        }

        /// <summary>
        /// Adds the scenario.
        /// </summary>
        /// <param name="scenario">Scenario.</param>
        public void AddScenarioRows(ScenarioNitrogenReportType scenario)
        {
            // Other farm sources fill only the total-lost column; the four empty strings leave the
            // other cells blank.
            var row = this.AddRow();
            this.AddTitleToRow("Other farm sources", this.mainGrid.RowDefinitions.IndexOf(row));

            this.AddValuesToRow(
                this.mainGrid.RowDefinitions.IndexOf(row),
                scenario.OtherSources.ToString(),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            // space rows for formatting.
            var row2 = this.AddRow();
            // This first spacer row closes the name column with a right and a bottom edge, marking
            // the end of the per-block section.
            this.AddColumnBorderToRow(this.mainGrid.RowDefinitions.IndexOf(row2), this.mainGrid.ColumnDefinitions.IndexOf(this.BlockName), new Thickness(0, 0, 1, 1));
            var row3 = this.AddRow();
            // The second spacer row has only a right edge, so the vertical line continues down to
            // the summary rows.
            this.AddColumnBorderToRow(this.mainGrid.RowDefinitions.IndexOf(row3), this.mainGrid.ColumnDefinitions.IndexOf(this.BlockName), new Thickness(0, 0, 1, 0));

            var row4 = this.AddRow();
            // The whole-farm row shows the scenario's total lost and lost to water.
            this.AddTitleToRow("Whole farm", this.mainGrid.RowDefinitions.IndexOf(row4));

            this.AddValuesToRow(
                this.mainGrid.RowDefinitions.IndexOf(row4),
                scenario.TotalLost.ToString(),
                scenario.LostToWater.ToString(),
                string.Empty,
                string.Empty,
                string.Empty);

            var row5 = this.AddRow();
            // Nitrogen removed in wetlands is shown in the total-lost column only.
            this.AddTitleToRow("Less N removed in wetlands", this.mainGrid.RowDefinitions.IndexOf(row5));

            this.AddValuesToRow(
                this.mainGrid.RowDefinitions.IndexOf(row5),
                scenario.Wetlands.ToString(),
                string.Empty,
                string.Empty,
                string.Empty,
                string.Empty);

            var row6 = this.AddRow();
            // The farm output row shows the scenario's total output and the farm's loss to water.
            this.AddTitleToRow("Farm output", this.mainGrid.RowDefinitions.IndexOf(row6));

            this.AddValuesToRow(
                this.mainGrid.RowDefinitions.IndexOf(row6),
                scenario.TotalFarmOutput.ToString(),
                scenario.FarmLostToWater.ToString(),
                string.Empty,
                string.Empty,
                string.Empty);
        }
    }
}
