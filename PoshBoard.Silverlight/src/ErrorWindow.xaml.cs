/*
 * Child window that fills its text box from an exception's message and stack trace, from a page
 * URI, or from a message and its details. OK sets DialogResult to true, which closes the
 * ChildWindow.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace PoshBoard.Silverlight
{
    public partial class ErrorWindow : ChildWindow
    {
        public ErrorWindow(Exception e)
        {
            InitializeComponent();
            // A null exception leaves the text box with whatever the markup gives it; the URI
            // constructor does the same for null.
            if (e != null)
            {
                ErrorTextBox.Text = e.Message + Environment.NewLine + Environment.NewLine + e.StackTrace;
            }
        }

        public ErrorWindow(Uri uri)
        {
            InitializeComponent();
            if (uri != null)
            {
                ErrorTextBox.Text = "Page not found: \"" + uri + "\"";
            }
        }
        public ErrorWindow(string message, string details)
        {
            InitializeComponent();
            // Inputs are not null-checked here; string concatenation treats null as empty.
            ErrorTextBox.Text = message + Environment.NewLine + Environment.NewLine + details;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
