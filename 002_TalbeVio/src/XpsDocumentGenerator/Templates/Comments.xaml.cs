/*
 * Splits report comments into page-sized WPF controls. GetComments starts with this control and
 * renders each comment into the current control's grid. When the measured height check says the
 * next comment will not fit, it starts a new Comments control for the rest. The result is the
 * ordered list of controls, beginning with this one. With no comments, this control shows a single
 * placeholder line instead.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TalbeVio.Reports;
using TalbeVio.Reports.Document.Xps.Helpers;
using TalbeVio.Schema;
using Grid = System.Windows.Controls.Grid;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using Size = System.Windows.Size;
using TextBlock = System.Windows.Controls.TextBlock;
using UserControl = System.Windows.Controls.UserControl;

namespace XpsDocumentGenerator.Templates
{
    internal partial class Comments : UserControl, ICommentRenderer<CommentType>
    {
        private readonly IEnumerable<CommentType> _comments;

        public Comments()
            : this(new List<CommentType>())
        {
        }

        public Comments(IEnumerable<CommentType> comments)
        {
            InitializeComponent();
            _comments = comments;
        }

        public IEnumerable<UserControl> GetComments()
        {
            // This control is always first in the list, even when later comments spill onto new
            // controls.
            List<Comments> comments = new List<Comments> { this };
            if (_comments.Any())
            {
                Comments currentComment = this;
                foreach (var comment in _comments)
                {
                    // The check runs before each Add. A newly created control receives its first
                    // comment without a further size check.
                    if (!currentComment.CanAdd(comment))
                    {
                        currentComment = new Comments();
                        comments.Add(currentComment);
                    }
                    currentComment.Add(comment);
                }
            }
            else
            {
                RenderNoComments();
            }
            return comments;
        }
        private void RenderNoComments()
        {
            RowDefinition newRow = new RowDefinition { Height = GridLength.Auto };
            mainGrid.RowDefinitions.Add(newRow);
            TextBlock comment = new TextBlock
                                    {
                                        Margin = new Thickness(10, 0, 0, 10),
                                        Text = "There are no comments"
                                    };
            // The text goes into the row just added, which is the grid's last row, in column 0.
            comment.SetValue(Grid.RowProperty, mainGrid.RowDefinitions.IndexOf(newRow));
            comment.SetValue(Grid.ColumnProperty, 0);
            mainGrid.Children.Add(comment);
        }

        /// <summary>
        /// Renders the comment into a throwaway grid to measure it, then compares it with the main
        /// grid's current height. For example, a 150 tall comment with margin fits under a grid
        /// measuring 500 (500 &lt; 550), but not under one measuring 560.
        /// </summary>
        public bool CanAdd(CommentType comment)
        {
            // Ensure that we recalculate desired size
            mainGrid.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));

            Grid dummyGrid = new Grid();
            CommentHelper.RenderComment(dummyGrid, comment);
            dummyGrid.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            double heightmargin = dummyGrid.DesiredSize.Height + ReportHelper.BodyVerticalMargin;
            return mainGrid.DesiredSize.Height < 700 - heightmargin;
        }

        /// <summary>
        /// Renders straight into the main grid with no size check; callers rely on CanAdd for the
        /// page limit.
        /// </summary>
        public void Add(CommentType comment)
        {
            CommentHelper.RenderComment(mainGrid, comment);
        }
    }
}
