/*
 * Renders one report value into a WPF grid whose two columns are already defined by the caller. It
 * appends a row with the name in column 0 and the value in column 1. If the value has sub-values,
 * it adds another row holding a nested two-column grid and recurses into it, so the nesting depth
 * follows the sub-value tree.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps.Helpers
{
    public static class OtherValueHelper
    {
        public static void RenderOtherValue(Grid grid, KeyNameValueReportType otherValue)
        {
            var rowDef = new RowDefinition();
            rowDef.Height = GridLength.Auto;
            // The minimum height keeps a row visible even when both texts are empty.
            rowDef.MinHeight = 20;
            grid.RowDefinitions.Add(rowDef);
            // The row was just added, so this index is the last one, and each call appends below
            // the existing rows.
            var rowIndex = grid.RowDefinitions.IndexOf(rowDef);

            var tbValueName = new TextBlock();
            tbValueName.Margin = new Thickness(10, 0, 0, 0);
            tbValueName.Text = otherValue.Name;
            tbValueName.TextWrapping = TextWrapping.Wrap;
            tbValueName.SetValue(Grid.RowProperty, rowIndex);
            tbValueName.SetValue(Grid.ColumnProperty, 0);
            tbValueName.HorizontalAlignment = HorizontalAlignment.Left;
            tbValueName.TextAlignment = TextAlignment.Left;
            grid.Children.Add(tbValueName);

            var tbValue = new TextBlock();
            tbValue.Text = otherValue.Value;
            tbValue.SetValue(Grid.RowProperty, rowIndex);
            tbValue.SetValue(Grid.ColumnProperty, 1);
            tbValue.Margin = new Thickness(10, 0, 0, 0);
            tbValue.TextAlignment = TextAlignment.Left;
            tbValue.HorizontalAlignment = HorizontalAlignment.Left;
            grid.Children.Add(tbValue);

            // Sub-values go in an extra row spanning both columns, in an inner grid whose name column
            // takes the remaining width beside a 100 wide value column,
            // indented 10 so each nesting level shifts right.
            if (otherValue.SubValues.Any())
            {
                var rowSubValues = new RowDefinition();
                rowSubValues.Height = GridLength.Auto;
                // This row is added right after the value row, so sub-values sit directly under
                // their parent.
                grid.RowDefinitions.Add(rowSubValues);

                var subValuesGrid = new Grid();
                subValuesGrid.Margin = new Thickness(10,0,0,10);
                subValuesGrid.SetValue(Grid.RowProperty, grid.RowDefinitions.IndexOf(rowSubValues));
                subValuesGrid.SetValue(Grid.ColumnProperty, 0);
                subValuesGrid.SetValue(Grid.ColumnSpanProperty, 2);
                subValuesGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(1, GridUnitType.Star)});
                subValuesGrid.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(100) });

                foreach (KeyNameValueReportType subValue in otherValue.SubValues)
                {
                    // The recursion appends rows to the inner grid. Deeper sub-values get their
                    // own nested grid and shift further right.
                    RenderOtherValue(subValuesGrid, subValue);
                }
                grid.Children.Add(subValuesGrid);
            }
        }
    }
}
