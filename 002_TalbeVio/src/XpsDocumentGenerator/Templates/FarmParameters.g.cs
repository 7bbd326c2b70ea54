using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Media.Media3D;
using System.Windows.Media.TextFormatting;
using TalbeVio.Reports;
using TalbeVio.Schema;
using System.Linq;

namespace XpsDocumentGenerator.Templates {
    internal partial class FarmParameters : System.Windows.Controls.UserControl {
        
        public FarmParameters(ScenarioParametersReportType schemaReport) {
            this.InitializeComponent();
            mainGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(700) });
            foreach (var section in schemaReport.Sections)
                RenderSection(mainGrid, section, 1);
        }


        private void RenderSection(Grid grid, ParametersSectionReportType section, int sectionLevel)
        {
            if (section.Items.Any())
            {
                if (!string.IsNullOrWhiteSpace(section.Title))
                {
                    var sectionTextRow = new RowDefinition { Height = GridLength.Auto };
                    grid.RowDefinitions.Add(sectionTextRow);
                    var row = grid.RowDefinitions.Count - 1;
                    var sectionText = CreateTextBlock(row, 0, section.Title);
                    if (sectionLevel <= 1) // Page Title
                        sectionText.FontWeight = FontWeights.Bold;
                    if (sectionLevel <= 2) // Section Title
                        sectionText.FontSize = 13;
                    // Any other titles are rendered smaller
                    sectionText.Margin = new Thickness(0, 3, 0, 1);
                    sectionText.SetValue(Grid.ColumnSpanProperty, grid.ColumnDefinitions.Count);
                    grid.Children.Add(sectionText);
                }

                foreach (var item in section.Items)
                {
                    var itemGrid = AddNewGridFor(grid);
                    RenderItem(itemGrid, item);

                    if (item.Sections.Any())
                    {
                        foreach (var subSection in item.Sections)
                            RenderSection(itemGrid, subSection, sectionLevel + 1);
                    }
                }
            }
        }

        private Grid AddNewGridFor(Grid parent)
        {
            parent.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var nextGrid = new Grid();
            nextGrid.SetValue(Grid.RowProperty, parent.RowDefinitions.Count() - 1);
            nextGrid.SetValue(Grid.ColumnProperty, 0);
            nextGrid.SetValue(Grid.ColumnSpanProperty, parent.ColumnDefinitions.Count);
            parent.Children.Add(nextGrid);
            return nextGrid;
        }

        private void RenderItem(Grid grid, ParametersSectionItemReportType item)
        {
            if (item is ParametersSectionNutrientListsReportType)
                RenderNutrientLists(grid, item as ParametersSectionNutrientListsReportType);
            else if (item is ParametersSectionItemStockReconciliationReportType)
                RenderStockReconciliationItem(grid, item as ParametersSectionItemStockReconciliationReportType);
            else if (item is ParametersSectionItemNameUnitValueReportType)
                RenderNameUnitValueItem(grid, item as ParametersSectionItemNameUnitValueReportType);
            else if (item is ParametersSectionItemNameValueReportType)
                RenderNameValueItem(grid, item as ParametersSectionItemNameValueReportType);
            else if (item is ParametersSectionItemReportType)
                RenderNameItem(grid, item);
        }

        private void RenderNameItem(Grid grid, ParametersSectionItemReportType item)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var nameLabel = CreateTextBlock(0, 0, item.Name);
            nameLabel.Margin = new Thickness(10, 0, 0, 0);
            grid.Children.Add(nameLabel);
        }

        private void RenderNameValueItem(Grid grid, ParametersSectionItemNameValueReportType item)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var nameLabel = CreateIndentedTextBlock(0, 0, string.Format("{0}: {1}", item.Name, item.Value));
            grid.Children.Add(nameLabel);
        }

        private void RenderNameUnitValueItem(Grid grid, ParametersSectionItemNameUnitValueReportType item)
        {
            // Add columns
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(350) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(150) });

            // Add row
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            // Create indented name column
            var nameLabel = CreateIndentedTextBlock(0, 0, item.Name);
            grid.Children.Add(nameLabel);

            // Create value column
            grid.Children.Add(CreateTextBlock(0, 1, item.Units.ToString()));
            grid.Children.Add(CreateTextBlock(0, 2, item.Value.ToString()));
        }


        private void AddSmallTextBoxFor(Grid grid, int row, int column, string text, GridLength width)
        {
            AddTextBoxFor(grid, row, column, text, width, 9);
        }

        private void AddTextBoxFor(Grid grid, int row, int column, string text, GridLength width, int fontSize = 10)
        {
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = width });
            grid.Children.Add(CreateTextBlock(row, column, text, fontSize));
        }

        private void RenderStockReconcilisationItemDefinitions(Grid grid)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var row = grid.RowDefinitions.Count - 1;
            var column = 0;
            AddTextBoxFor(grid, row, column++, "Mob name", new GridLength(110));
            AddTextBoxFor(grid, row, column++, "Class", new GridLength(110));
            AddTextBoxFor(grid, row, column++, "Breed", new GridLength(60));
            foreach (var month in MonthEnumEnumerator.GetInRange(MonthEnum.July, MonthEnum.June))
                AddTextBoxFor(grid, row, column++, month.ToString().Substring(0, 3), new GridLength(35));
        }

        private void RenderStockReconciliationItem(Grid grid, ParametersSectionItemStockReconciliationReportType item)
        {
            RenderStockReconcilisationItemDefinitions(grid);
            foreach (var mob in item.Mobs)
                RenderStockReconciliationMob(grid, mob);
        }

        private void RenderStockReconciliationMob(Grid grid, StockReconciliationMobReportType mob)
        {
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var row = grid.RowDefinitions.Count - 1;
            var column = 0;
            AddTextBoxFor(grid, row, column++, mob.MobName, new GridLength(100));
            AddTextBoxFor(grid, row, column++, mob.ClassName.ToString(), new GridLength(100));
            AddTextBoxFor(grid, row, column++, mob.Breed.ToString(), new GridLength(100));

            MonthValueType monthValue;
            foreach (var month in MonthEnumEnumerator.GetInRange(MonthEnum.July, MonthEnum.June))
            {
                monthValue = mob.Months.SingleOrDefault(p => p.Month == month) ?? new MonthValueType { Month = month, Number = 0 };
                AddTextBoxFor(grid, row, column++, monthValue.Number.ToString(), GridLength.Auto);
            }

            var grid2 = AddNewGridFor(grid);
            grid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            row = grid2.RowDefinitions.Count - 1;
            column = 0;
            AddSmallTextBoxFor(grid2, row, column++, string.Empty, new GridLength(50));
            AddSmallTextBoxFor(grid2, row, column++, "Max weight (kg)", new GridLength(100));
            AddSmallTextBoxFor(grid2, row, column++, "LW start (kg)", new GridLength(80));
            AddSmallTextBoxFor(grid2, row, column++, "LW end (kg)", new GridLength(80));
            AddSmallTextBoxFor(grid2, row, column++, "CW (kg)", new GridLength(50));
            AddSmallTextBoxFor(grid2, row, column++, "Age (months)", new GridLength(80));
            AddSmallTextBoxFor(grid2, row, column++, "Source", new GridLength(50));
            AddSmallTextBoxFor(grid2, row, column++, "Fate", new GridLength(50));
            AddSmallTextBoxFor(grid2, row, column++, "Sex", new GridLength(50));
            AddSmallTextBoxFor(grid2, row, column++, "Mated", new GridLength(50));

            grid2.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            row = grid2.RowDefinitions.Count - 1;
            column = 0;
            AddSmallTextBoxFor(grid2, row, column++, string.Empty, new GridLength(100));
            AddSmallTextBoxFor(grid2, row, column++, mob.MaximumWeight.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.LiveWeightStart.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.LiveWeightEnd.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.CarcassWeight.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.AgeStart.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.Source.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.Fate.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.Sex.ToString(), GridLength.Auto);
            AddSmallTextBoxFor(grid2, row, column++, mob.Mated.ToString(), GridLength.Auto);
        }

        private void RenderNutrientLists(Grid grid, ParametersSectionNutrientListsReportType item)
        {
            foreach (var list in item.NutrientsLists)
            {
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                RenderNutrientList(grid, list);
            }
        }
        
        private void RenderNutrientList(Grid grid, ParametersSectionNutrientListReportType item)
        {
            var nextGrid = new Grid();
            nextGrid.SetValue(Grid.RowProperty, grid.RowDefinitions.Count() - 1);
            nextGrid.SetValue(Grid.ColumnProperty, 0);
            nextGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            nextGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            for (int i = 0; i < item.Nutrients.Count; i++)
            {
                nextGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(80) });
                nextGrid.Children.Add(CreateTextBlock(0, i, item.Nutrients[i].Name));
                var valueTextBlock = CreateTextBlock(1, i, item.Nutrients[i].Value.ToString());
                valueTextBlock.Margin = new Thickness(0, 0, 10, 10);
                nextGrid.Children.Add(valueTextBlock);
            }

            grid.Children.Add(nextGrid);
        }

        private TextBlock CreateIndentedTextBlock(int row, int column, string text)
        {
            var textBlock = CreateTextBlock(row, column, text);
            textBlock.Margin = new Thickness(10, 0, 0, 0);
            return textBlock;
        }

        private TextBlock CreateTextBlock(int row, int column, string text, int fontSize = 11)
        {
            var textBlock = new TextBlock();
            textBlock.TextAlignment = TextAlignment.Left;
            textBlock.VerticalAlignment = VerticalAlignment.Top;
            textBlock.SetValue(Grid.RowProperty, row);
            textBlock.SetValue(Grid.ColumnProperty, column);
            textBlock.Text = text;
            textBlock.TextWrapping = TextWrapping.Wrap;
            textBlock.FontSize = fontSize;
            return textBlock;
        }
    }
}
