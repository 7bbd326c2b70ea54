/*
 * Builds a block maintenance page, one auto-height row per block, with the name in column 0 and a
 * bordered cell in column 1. When a block has a maintenance nutrient budget report, the rounded
 * fertiliser nutrient values (except N) go in columns offset by 2 from the enum value, and the
 * expected relative yield goes in column 10. On the final page, the explanatory text moves into a
 * new last row below all the blocks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using TalbeVio;
using TalbeVio.Schema;
using Schema = TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for BlockMaintenance.xaml
    /// </summary>
    internal partial class BlockMaintenance
    {
        public BlockMaintenance(List<Schema.BlockType> blocks, bool finalPage)
        {
            InitializeComponent();

            foreach (Schema.BlockType block in blocks)
            {
                var rowDef = new RowDefinition();
                rowDef.Height = GridLength.Auto;
                mainGrid.RowDefinitions.Add(rowDef);

                var blockName = new System.Windows.Controls.TextBlock();
                blockName.Margin = new Thickness(10,0,0,0);
                blockName.Text = block.Name;
                blockName.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDef));
                blockName.SetValue(Grid.ColumnProperty, 0);
                mainGrid.Children.Add(blockName);

                var balance = new Border();
                balance.BorderBrush = Brushes.Black;
                // The border has no child, so it only draws the outline of the cell.
                balance.BorderThickness = new Thickness(0.5, 0.5, 0.5, 0.5);
                balance.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDef));
                balance.SetValue(Grid.ColumnProperty, 1);
                mainGrid.Children.Add(balance);

                if (block.ListOfReports.Where(p => p is Schema.BlockMaintenanceNutrientBudgetReportType).Count() > 0)
                {
                    // SingleOrDefault requires at most one such report per block; a second one
                    // would make it throw.
                    var report = block.ListOfReports.Where(p => p is Schema.BlockMaintenanceNutrientBudgetReportType).SingleOrDefault() as Schema.BlockMaintenanceNutrientBudgetReportType;

                    var nBalance = new TextBlock();
                    foreach (Schema.NutrientEnum nutrientType in Enum.GetValues(typeof(Schema.NutrientEnum)))
                    {
                        if (nutrientType != Schema.NutrientEnum.N)
                        {
                            nBalance = new TextBlock();
                            nBalance.Text = report.FertiliserNutrients.ListOfNutrients.Get(nutrientType).Value.Round().ToString();
                            nBalance.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDef));
                            // The column is the nutrient's enum value plus 2. For example, a value
                            // of 3 lands in column 5. N is skipped above, so its column stays
                            // empty.
                            nBalance.SetValue(Grid.ColumnProperty, (int)nutrientType + 2);
                            nBalance.TextAlignment = TextAlignment.Left;
                            nBalance.Margin = new Thickness(5, 0, 0, 0);
                            mainGrid.Children.Add(nBalance);
                        }
                    }

                    var expectedMaintenanceYield = new TextBlock();
                    double rYield = 1;
                    // Multiplies the relative yields as fractions. For example, 90 and 80 give 0.9
                    // × 0.8 = 0.72, shown as 72. An empty list gives 100.
                    foreach (Schema.NutrientItemType nutrient in report.PredictedRelativeYield.ListOfNutrients)
                    {
                        rYield *= (nutrient.Value / 100);
                    }
                    rYield *= 100;
                    expectedMaintenanceYield.Text = rYield.Round().ToString();
                    expectedMaintenanceYield.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDef));
                    expectedMaintenanceYield.SetValue(Grid.ColumnProperty, 10);
                    expectedMaintenanceYield.TextAlignment = TextAlignment.Center;
                    expectedMaintenanceYield.Margin = new Thickness(5, 0, 0, 0);
                    mainGrid.Children.Add(expectedMaintenanceYield);
                }
            }

            if (finalPage)
            {
                var rowDef = new RowDefinition();
                rowDef.Height = GridLength.Auto;
                mainGrid.RowDefinitions.Add(rowDef);

                // Moves the explanatory text element into the row just added, below every block
                // row, and makes it visible with a 40 top margin.
                ExplanatoryText.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(rowDef));
                ExplanatoryText.Margin = new Thickness(0, 40, 0, 0);
                ExplanatoryText.Visibility = Visibility.Visible;
            }
        }
    }
}
