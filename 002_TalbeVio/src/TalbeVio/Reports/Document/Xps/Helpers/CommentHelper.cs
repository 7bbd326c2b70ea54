/*
 * Turns report comments into WPF layout or plain text. RenderComment adds a grid row for a
 * comment's text. When the comment has sub-comments, it also adds an indented sub-grid and fills
 * it through recursive calls, so the nesting follows the comment tree. GetReportComments joins
 * comments into one string with blank lines between them. It passes soil-change comments to
 * GetChangeInSoilComment, which lists their samples through GetChangeInSoilSamples and appends the
 * sampling depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Schema;

namespace TalbeVio.Reports.Document.Xps.Helpers
{
    public static class CommentHelper
    {
        public const string PhosphorusWarning = "* Data for a block is outside the range of New Zealand data - use caution";
        public const string BlockPhosphorusWarning = "** Fertiliser loss is outside the range for New Zealand data - see comments for each block";
        public const string PondLossIncludedMessage = "* Includes P loss from ponds to waterways";

        public static void RenderComment(Grid grid, CommentType comment)
        {
            var parentRow = new RowDefinition { Height = GridLength.Auto };
            grid.RowDefinitions.Add(parentRow);
            grid.HorizontalAlignment = HorizontalAlignment.Left;
            
            var textBlock = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Margin = new Thickness(0, 0, 0, 10),
                Text = comment.Comment
            };
            // The index is looked up after the row is added, so the text goes into the new last
            // row even when the grid already has rows.
            textBlock.SetValue(Grid.RowProperty, grid.RowDefinitions.IndexOf(parentRow));
            textBlock.SetValue(Grid.ColumnProperty, 0);
            textBlock.HorizontalAlignment = HorizontalAlignment.Left;
            textBlock.TextAlignment = TextAlignment.Left;
            textBlock.Width = 680;
            grid.Children.Add(textBlock);

            if (comment.SubComments.Any())
            {
                var subRow = new RowDefinition();
                subRow.Height = GridLength.Auto;
                grid.RowDefinitions.Add(subRow);

                // Each nesting level gets a 10-unit left margin and one 600-wide column, so deeper
                // sub-comments are indented further.
                var subGrid = new Grid();
                subGrid.Margin = new Thickness(10, 0, 0, 10);
                subGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(600) });
                subGrid.SetValue(Grid.RowProperty, grid.RowDefinitions.IndexOf(subRow));
                subGrid.SetValue(Grid.ColumnProperty, 0);

                foreach (var commentType in comment.SubComments)
                {
                    RenderComment(subGrid, commentType);
                }

                grid.Children.Add(subGrid);
            }
        }

        public static string GetReportComments(List<CommentType> reportComments)
        {
            string comments = string.Empty;
            foreach (var comment in reportComments)
            {
                // Selection is by the start of the text only. A comment that matches must actually
                // be a CommentChangeInSoilReportType, or the cast in GetChangeInSoilComment
                // throws.
                if (comment.Comment.StartsWith("Estimated change in soil test values"))
                {
                    comments += GetChangeInSoilComment(comment);
                }
                else
                {
                    comments = comments + comment.Comment + "\n\n";
                }
            }

            return comments;
        }

        public static string GetChangeInSoilComment(CommentType reportType)
        {
            string comment = string.Empty;
            // This is a direct cast, so any other comment type throws InvalidCastException instead
            // of being skipped.
            var message = (CommentChangeInSoilReportType)reportType;
            comment += message.Comment;
            comment += GetChangeInSoilSamples(message.Samples);
            // The invariant culture keeps a decimal point whatever the machine's locale, so a
            // depth of 7.5 always prints as "7.5 cm.".
            comment = comment + "\n" + "for samples taken to " + message.SamplingDepth.ToString(System.Globalization.CultureInfo.InvariantCulture)
                + " cm.\n\n";
            return comment;
        }

        public static string GetChangeInSoilSamples(List<string> changeInSoilSamples)
        {
            string comment = string.Empty;
            foreach (var changeInSoil in changeInSoilSamples)
            {
                // Null or empty samples are skipped so no empty bullet appears. For example, ["a",
                // "", "b"] gives "\n   - a\n   - b".
                if (!string.IsNullOrEmpty(changeInSoil))
                {
                    comment = comment + "\n   - " + changeInSoil;
                }
            }
            return comment;
        }
    }
}
