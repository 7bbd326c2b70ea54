/*
 * Builds a table of pasture figures with one grid row per block, appended after any rows the XAML
 * already defines. Each row always gets the block name and a divider border. Blocks that have a
 * pasture production report also get four centred figures: intake, utilisation, supplements
 * removed and growth. Cells are placed by looking up the index of the row just added and of the
 * named column definitions. On the final page, one more row is added below all block rows to show
 * the explanatory text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for BlockPasture.xaml
    /// </summary>
    internal partial class BlockPasture : UserControl
    {
        /// <summary>
        /// blocks sets the row order; finalPage controls whether the explanatory text is shown
        /// after the last block.
        /// </summary>
        public BlockPasture(List<BlockType> blocks, bool finalPage)
        {
            InitializeComponent();

            foreach (BlockType thisBlock in blocks)
            {
                // Auto height lets a row grow with wrapped text, and MinHeight 20 keeps a row
                // visible even when it has little content.
                RowDefinition thisBlockRow = new RowDefinition();
                thisBlockRow.Height = GridLength.Auto;
                thisBlockRow.MinHeight = 20;
                mainGrid.RowDefinitions.Add(thisBlockRow);

                TextBlock name = new TextBlock();
                name.Margin = new Thickness(10, 0, 0, 0);
                name.Text = thisBlock.Name;
                // IndexOf on the row just added gives its position after any XAML rows. For
                // example, with one row predefined in XAML, the first block lands in row 1.
                name.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                name.SetValue(Grid.ColumnProperty, 0);
                mainGrid.Children.Add(name);

                Border border1 = new Border();
                border1.BorderBrush = Brushes.Black;
                // Only the right edge has thickness, so the border draws a vertical line at the
                // right of the BlockName column.
                border1.BorderThickness = new Thickness(0, 0, 1, 0);
                border1.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                border1.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(BlockName));
                mainGrid.Children.Add(border1);

                // Blocks without a production report keep just the name and divider, leaving the
                // figure columns empty.
                if (thisBlock.ListOfReports.Where(p => p is BlockPastureProductionReportType).Count() > 0)
                {
                    // SingleOrDefault throws if a block holds more than one production report.
                    BlockPastureProductionReportType pastureReport = thisBlock.ListOfReports.Where(p => p is BlockPastureProductionReportType).SingleOrDefault() as BlockPastureProductionReportType;
                    TextBlock intake = new TextBlock();
                    intake.Text = pastureReport.Production.PastureIntake.ToString();
                    intake.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                    // Columns are found by the index of the named ColumnDefinition, so reordering
                    // the XAML columns moves these cells with them.
                    intake.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(Intake));
                    intake.TextAlignment = TextAlignment.Center;
                    mainGrid.Children.Add(intake);

                    TextBlock utilisation = new TextBlock();
                    utilisation.Text = pastureReport.Production.PastureUtilisation.ToString();
                    utilisation.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                    utilisation.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(Utilisation));
                    utilisation.TextAlignment = TextAlignment.Center;
                    mainGrid.Children.Add(utilisation);

                    TextBlock suppl = new TextBlock();
                    suppl.Text = pastureReport.Production.SupplementsRemoved.ToString();
                    suppl.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                    suppl.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(SupplementsRemoved));
                    suppl.TextAlignment = TextAlignment.Center;
                    mainGrid.Children.Add(suppl);

                    TextBlock growth = new TextBlock();
                    growth.Text = pastureReport.Production.PastureGrowth.ToString();
                    growth.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(thisBlockRow));
                    growth.SetValue(Grid.ColumnProperty, mainGrid.ColumnDefinitions.IndexOf(Growth));
                    growth.TextAlignment = TextAlignment.Center;
                    mainGrid.Children.Add(growth);
                }
            }

            if (finalPage)
            {
                // The extra row is added after the loop, so the explanatory text always sits below
                // the last block.
                RowDefinition extra = new RowDefinition();
                extra.Height = GridLength.Auto;
                mainGrid.RowDefinitions.Add(extra);
                ExplanatoryText.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(extra));
                // The top margin of 40 separates the explanatory text from the table above it.
                ExplanatoryText.Margin = new Thickness(0,40,0,0);
                ExplanatoryText.Visibility = Visibility.Visible;
            }
        }
    }
}
