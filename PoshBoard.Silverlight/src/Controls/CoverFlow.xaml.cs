/*
 * Shows widgets as 350 by 200 snapshots in a cover-flow whose selected index is driven by a
 * slider, and on slider release puts a new widget built from the selected cover into the big
 * panel. AddWidget and RemoveWidget keep the slider maximum at the last cover index. Update
 * refreshes only the selected cover once the big panel holds a widget, routing that cover's
 * PropertyChanged through UpdateBig into the big widget. Before any release it refreshes every
 * cover.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.ComponentModel;
using PoshBoard.UIClasses;

namespace PoshBoard.Silverlight.Controls
{
    public partial class CoverFlow : UserControl
    {
        public CoverFlow()
        {
            InitializeComponent();
            // Starts the slider on the first cover, index 0.
            this.CoverSlider.Value = 0;
            // The slider's thumb and track mark MouseLeftButtonUp handled, so handled events are
            // asked for too.
            this.CoverSlider.AddHandler(UIElement.MouseLeftButtonUpEvent, new MouseButtonEventHandler(CoverSlider_MouseLeftButtonUp), true);
            this.CoverFlowControl.SpaceBetweenSelectedItemAndItems = 200;
        }

        public void AddWidget(Widget widget)
        {
            Canvas c = new Canvas();
            c.Width = 350;
            c.Height = 200;
            // Scales the widget to the same 350 by 200 size as the canvas that holds it.
            widget.ReScaleForSnapshot(350, 200);
            // Every cover is a Canvas whose first child is the widget; Update and the slider
            // handler cast on that shape.
            c.Children.Add(widget);
            this.CoverFlowControl.Items.Add(c);

            // The slider range follows the covers; with 3 covers the maximum is the last index 2.
            this.CoverSlider.Maximum = this.CoverFlowControl.Items.Count - 1;
        }

        /// <summary>
        /// Removes the cover; the slider maximum follows to the new last index.
        /// </summary>
        public void RemoveWidget(int order)
        {
            this.CoverFlowControl.Items.RemoveAt(order);
            this.CoverSlider.Maximum = this.CoverFlowControl.Items.Count - 1;
        }

        /// <summary>
        /// Assumes the big panel already holds a widget at index 0, put there by the slider release
        /// handler.
        /// </summary>
        public void UpdateBig(PBWidget parentWidget)
        {
            Widget wid = ((Widget)(this.BigWidget.Children[0]));
            wid.UpdateFromParent(parentWidget);
        }

        public void Clear()
        {
            // Only the covers go; the slider maximum and the big panel are left as they are.
            this.CoverFlowControl.Items.Clear();
        }

        public void Update()
        {
            // Set to the cover count minus one, so 5 covers give 4.
            CurrentPortal.Instance.CurrentPage.RefreshCounter = this.CoverFlowControl.Items.Count - 1;

            // The big panel gets a child only after a slider release, so before that every cover
            // is refreshed.
            if (this.BigWidget.Children.Count >= 1)
            {
                // SelectedItem is the Canvas that AddWidget wrapped around the widget.
                Canvas c = ((Canvas)(this.CoverFlowControl.SelectedItem));
                Widget wid = ((Widget)(c.Children[0]));
                wid.Update();
                // Only the selected cover feeds the big copy, with one handler however often
                // this runs.
                foreach (Canvas cover in this.CoverFlowControl.Items)
                    ((Widget)(cover.Children[0])).PropertyChanged -= Widget_PropertyChanged;
                wid.PropertyChanged += Widget_PropertyChanged;
            }
            else
            {
                foreach (Canvas c in this.CoverFlowControl.Items)
                {
                    Widget wid = ((Widget)(c.Children[0]));
                    wid.Update();
                }
            }
        }

        private void CoverSlider_MouseLeftButtonUp(Object sender, MouseButtonEventArgs e)
        {
            this.BigWidget.Children.Clear();
            // SelectedIndex is kept in step with the slider by CoverSlider_ValueChanged.
            Canvas c = ((Canvas)(this.CoverFlowControl.Items[this.CoverFlowControl.SelectedIndex]));
            Widget wid = ((Widget)(c.Children[0]));
            // A new Widget is built from the cover's widget, which stays parented to its canvas in
            // the carousel.
            this.BigWidget.Children.Add(new Widget(wid));

            this.CoverName.Text = wid.CurrentWidget.Name;
        }

        /// <summary>
        /// Raised only by the selected cover's widget once Update has hooked it, and passes that
        /// widget's WidgetResult to the big widget.
        /// </summary>
        private void Widget_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            Widget wid = ((Widget)(sender));
            this.UpdateBig(wid.WidgetResult);
        }

        private void CoverSlider_ValueChanged(Object sender, RoutedPropertyChangedEventArgs<System.Double> e)
        {
            // The cast truncates, so a value of 2.7 selects index 2; the check skips setting an
            // index that is already selected.
            if (this.CoverFlowControl.SelectedIndex != ((int)(this.CoverSlider.Value)))
            {
                this.CoverFlowControl.SelectedIndex = ((int)(this.CoverSlider.Value));
            }
        }
    }
}
