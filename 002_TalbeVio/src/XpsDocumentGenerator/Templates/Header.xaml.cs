/*
 * Header control that shows the current local date and time, set once when it is constructed;
 * InitializeComponent must run first so DateTimeField exists.
 */
using System.Windows;
using System.Windows.Controls;

namespace XpsDocumentGenerator.Templates
{
    /// <summary>
    /// Interaction logic for Header.xaml
    /// </summary>
    partial class Header : UserControl
    {
        public Header()
        {
            this.InitializeComponent();
            this.DateTimeField.Text = System.DateTime.Now.ToString();
        }
    }
}
