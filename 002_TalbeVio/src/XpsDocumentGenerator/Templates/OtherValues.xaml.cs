/*
 * Builds a report section listing other key-name values. Each value is rendered into mainGrid
 * through OtherValueHelper, or, for an empty list, a single placeholder message is shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using TalbeVio.Reports.Document.Xps.Helpers;
using TalbeVio.Schema;

namespace XpsDocumentGenerator.Templates {
    /// <summary>
    /// Interaction logic for OtherValues.xaml
    /// </summary>
    internal partial class OtherValues : UserControl {
        public OtherValues(List<KeyNameValueReportType> values) {
            this.InitializeComponent();

            // A null list throws from Any rather than showing the placeholder.
            if (values.Any()) {
                foreach (var line in values) {
                    OtherValueHelper.RenderOtherValue(mainGrid, line);
                }
            } else {
                var row = new RowDefinition {
                    Height = GridLength.Auto
                };
                mainGrid.RowDefinitions.Add(row);

                var textBox = new TextBlock {
                    Margin = new Thickness(10, 0, 0, 10),
                    Text = "There are no other values to display"
                };
                // The row index is read back from the collection, so the message lands on the row
                // just added even when the grid already has rows, and it spans two columns.
                textBox.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(row));
                textBox.SetValue(Grid.ColumnProperty, 0);
                textBox.SetValue(Grid.ColumnSpanProperty, 2);

                mainGrid.Children.Add(textBox);
            }
        }
    }
}
