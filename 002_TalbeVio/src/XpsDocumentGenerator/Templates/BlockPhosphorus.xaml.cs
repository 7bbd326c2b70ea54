/*
 * Fills a WPF grid with a phosphorus-loss table. Each block gets a row with its name and, when it
 * has a phosphorus report, its five values. These are followed by an "Other farm sources" row, a
 * spacer row that holds the totals border, a line row and a "Whole farm" row, then footnotes. A
 * row's index is always found from the position of the RowDefinition just appended, so a row must
 * be added before anything is placed in it. Fertiliser warnings are marked "**" and pond loss is
 * marked "*", and each mark has a matching footnote row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    internal partial class BlockPhosphorus
    {
        public BlockPhosphorus(List<BlockType> blocks, bool finalPage, ScenarioPhosphorusReportType scenario)
        {
            var hasWarningsForBlocks = false;
            // mainGrid and the named columns exist only after InitializeComponent, so it must run
            // before any row is added.
            this.InitializeComponent();
            foreach (var block in blocks)
            {
                var newRow = this.AddRow();
                this.AddTitleToRow(block.Name, mainGrid.RowDefinitions.IndexOf(newRow));
                // A block with no phosphorus report gets a name-only row. SingleOrDefault throws
                // if a block has more than one.
                var phosphorus = block.ListOfReports.OfType<BlockPhosphorusReportType>().SingleOrDefault();
                if (phosphorus != null)
                {
                    this.AddValuesToRow(mainGrid.RowDefinitions.IndexOf(newRow), phosphorus.TotalLost.ToString(), phosphorus.LostToWater.ToString(), RunOffStatusEnumDescription(phosphorus.Soil), RunOffStatusEnumDescription(phosphorus.Fertiliser), RunOffStatusEnumDescription(phosphorus.Effluent), phosphorus.FlagFertiliserWarning);
                    if (phosphorus.FlagFertiliserWarning)
                    {
                        // A single warned block is enough to add the "**" footnote after the
                        // table.
                        hasWarningsForBlocks = true;
                    }
                }
            }
            // The scenario and total rows are placed after all the block rows.
            AddScenarioRows(scenario);
            if (hasWarningsForBlocks)
            {
                AddPWarning();
            }
            if (scenario.PondLossIncluded)
            {
                // A blank separator is added only when no "**" footnote was added, because
                // AddPWarning already adds its own blank row. With both warnings the order is
                // blank, "**", "*".
                AddPondLossWarning(!hasWarningsForBlocks);
            }
        }

        public System.Windows.Controls.RowDefinition AddRow()
        {
            var rowDefinition = new System.Windows.Controls.RowDefinition();
            // Auto height with a 25 minimum lets empty spacer rows still take up visible space.
            rowDefinition.Height = System.Windows.GridLength.Auto;
            rowDefinition.MinHeight = 25;
            mainGrid.RowDefinitions.Add(rowDefinition);
            return rowDefinition;
        }

        public void AddTitleToRow(string title, int rowIndex)
        {
            // The column index is looked up from the BlockName column definition, so reordering
            // columns in XAML needs no change here.
            var column = mainGrid.ColumnDefinitions.IndexOf(BlockName);
            var textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Margin = new System.Windows.Thickness(10, 0, 0, 0);
            textBlock.Text = title;
            textBlock.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnProperty, column);
            mainGrid.Children.Add(textBlock);
            // Only the name column gets a right-hand border, which draws the divider between names
            // and values.
            this.AddColumnBorderToRow(rowIndex, column, new System.Windows.Thickness(0, 0, 1, 0));
        }

        private void AddColumnBorderToRow(int rowIndex, int column, System.Windows.Thickness thickness)
        {
            var border = new System.Windows.Controls.Border();
            border.BorderBrush = System.Windows.Media.Brushes.Black;
            border.BorderThickness = thickness;
            border.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            border.SetValue(System.Windows.Controls.Grid.ColumnProperty, column);
            mainGrid.Children.Add(border);
        }

        /// <summary>
        /// Each value goes to the column whose index matches its named ColumnDefinition. Empty
        /// strings still add an empty TextBlock to the grid.
        /// </summary>
        public void AddValuesToRow(int rowIndex, string totalLost, string lostToWater, string soil, string fetiliser, string effluent, bool fertliserWarning)
        {
            var textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Text = totalLost;
            textBlock.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(TotalP));
            textBlock.TextAlignment = System.Windows.TextAlignment.Center;
            mainGrid.Children.Add(textBlock);

            var textBlock2 = new System.Windows.Controls.TextBlock();
            textBlock2.Text = lostToWater;
            textBlock2.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock2.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(LostToWater));
            textBlock2.TextAlignment = System.Windows.TextAlignment.Center;
            mainGrid.Children.Add(textBlock2);
            var textBlock3 = new System.Windows.Controls.TextBlock();
            textBlock3.Text = soil;
            textBlock3.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock3.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(PLossSoil));
            textBlock3.TextAlignment = System.Windows.TextAlignment.Center;
            mainGrid.Children.Add(textBlock3);
            var textBlock4 = new System.Windows.Controls.TextBlock();
            // The " **" suffix ties this cell to the fertiliser footnote added by AddPWarning.
            textBlock4.Text = fetiliser + (fertliserWarning ? " **" : string.Empty);
            textBlock4.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock4.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(PLossFertiliser));
            textBlock4.TextAlignment = System.Windows.TextAlignment.Center;
            mainGrid.Children.Add(textBlock4);
            var textBlock5 = new System.Windows.Controls.TextBlock();
            textBlock5.Text = effluent;
            textBlock5.SetValue(System.Windows.Controls.Grid.RowProperty, rowIndex);
            textBlock5.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(PLossEffluent));
            textBlock5.TextAlignment = System.Windows.TextAlignment.Center;
            mainGrid.Children.Add(textBlock5);
        }

        public void AddScenarioRows(ScenarioPhosphorusReportType scenario)
        {
            var newRow = this.AddRow();
            this.AddTitleToRow("Other farm sources", mainGrid.RowDefinitions.IndexOf(newRow));
            string otherSources = scenario.OtherSources.ToString();
            // The "*" ties the total to the pond-loss footnote.
            otherSources += scenario.PondLossIncluded ? "*" : string.Empty;
            // Only the total column gets a value on this row.
            this.AddValuesToRow(mainGrid.RowDefinitions.IndexOf(newRow), otherSources, string.Empty, string.Empty, string.Empty, string.Empty, false);
            var rowDefBeforeLine = this.AddRow();
            // TotalsBorder is moved onto the spacer row so it sits between the source rows and the
            // whole-farm row.
            TotalsBorder.SetValue(System.Windows.Controls.Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDefBeforeLine));
            // The name-column border is repeated on both spacer rows so the vertical divider stays
            // unbroken.
            this.AddColumnBorderToRow(mainGrid.RowDefinitions.IndexOf(rowDefBeforeLine), mainGrid.ColumnDefinitions.IndexOf(BlockName), new System.Windows.Thickness(0, 0, 1, 0));
            var lineRow = this.AddRow();
            this.AddColumnBorderToRow(mainGrid.RowDefinitions.IndexOf(lineRow), mainGrid.ColumnDefinitions.IndexOf(BlockName), new System.Windows.Thickness(0, 0, 1, 0));
            var newRow2 = this.AddRow();
            this.AddTitleToRow("Whole farm", mainGrid.RowDefinitions.IndexOf(newRow2));
            // The whole-farm row fills only the total and lost-to-water columns.
            this.AddValuesToRow(mainGrid.RowDefinitions.IndexOf(newRow2), scenario.TotalFarmOutput.ToString(), scenario.LostToWater.ToString(), string.Empty, string.Empty, string.Empty, false);
        }

        public void AddPondLossWarning(bool addSeperator)
        {
            if (addSeperator)
            {
                AddRow();
            }
            var newRow2 = this.AddRow();
            var textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Text = "* Includes P loss from ponds to waterways";
            textBlock.SetValue(System.Windows.Controls.Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(newRow2));
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(BlockName));
            textBlock.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            // The footnote spans every column so its text is not cut to the width of the name
            // column.
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, mainGrid.ColumnDefinitions.Count());
            mainGrid.Children.Add(textBlock);
        }

        public void AddPWarning()
        {
            // A blank row separates the footnote from the table.
            AddRow();
            var newRow2 = this.AddRow();
            var textBlock = new System.Windows.Controls.TextBlock();
            textBlock.Text = "** Fertiliser loss is outside the range for New Zealand data - see comments for each block";
            textBlock.SetValue(System.Windows.Controls.Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(newRow2));
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(BlockName));
            textBlock.Margin = new System.Windows.Thickness(5, 0, 0, 0);
            textBlock.SetValue(System.Windows.Controls.Grid.ColumnSpanProperty, mainGrid.ColumnDefinitions.Count());
            mainGrid.Children.Add(textBlock);
        }

        /// <summary>
        /// Any enum value not listed here gives an empty string.
        /// </summary>
        private static string RunOffStatusEnumDescription(RunOffStatusEnum runOffStatus)
        {
            string text = string.Empty;
            switch (runOffStatus)
            {
                case RunOffStatusEnum.Extreme:
                    text = "Extreme";
                    break;
                case RunOffStatusEnum.High:
                    text = "High";
                    break;
                case RunOffStatusEnum.Low:
                    text = "Low";
                    break;
                case RunOffStatusEnum.Medium:
                    text = "Medium";
                    break;
                case RunOffStatusEnum.NotApplicable:
                    text = "n/a";
                    break;
                case RunOffStatusEnum.Undefined:
                    text = "Undefined";
                    break;
            }
            return text;
        }
    }
}
