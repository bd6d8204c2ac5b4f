/*
 * Shows widgets as small 320 by 200 snapshots in a panel; clicking one copies it into a large view
 * and flips the control to show it, and clicking the large view flips back. Flipped records which
 * side is showing, so Update refreshes either every small widget or only the large one. Either
 * click turns off the portal's live refresh. The maximum width tracks the host content width less
 * 10, at creation and on each resize.
 */
#region Using Directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Blacklight.Controls;

#endregion Using Directives

namespace PoshBoard.Silverlight.Controls
{
    public partial class AnimatedPanel : UserControl
    {
        public int WidgetNumber { get; set; }
        public bool Flipped { get; set; }

        public AnimatedPanel()
        {
            InitializeComponent();

            this.MaxWidth = Application.Current.Host.Content.ActualWidth - 10;
            Application.Current.Host.Content.Resized += new EventHandler(Host_Resized);
        }

        public void AddWidget(Widget widget)
        {
            Canvas c = new Canvas();
            c.Margin = new Thickness(5);
            c.Width = 320;
            c.Height = 200;

            widget.ReScaleForSnapshot(320, 200);

            c.Children.Add(widget);
            widget.MouseLeftButtonDown += new MouseButtonEventHandler(Widget_MouseLeftButtonDown);
            AnimPanel.Children.Add(c);

            // Holds the child count after adding, so adding a third widget gives 3.
            WidgetNumber = AnimPanel.Children.Count;
        }

        public void RemoveWidget(int order)
        {
            // order is a zero-based index into the panel's children.
            AnimPanel.Children.RemoveAt(order);
        }

        public void Update()
        {
           

            if (Flipped == false)
            {
                // Set to one less than the child count, so four widgets give 3.
                PoshBoard.Silverlight.CurrentPortal.Instance.CurrentPage.RefreshCounter = AnimPanel.Children.Count - 1;

                // Each child is the Canvas that AddWidget built, with the widget as its only
                // child.
                foreach (Canvas widgetContainer in AnimPanel.Children)
                {
                    Widget widget = (Widget)widgetContainer.Children[0];
                    widget.Update();
                }
            }
            else 
            {
                UpdateBig();
            }
        }

        public void UpdateBig()
        {
            // Relies on Widget_MouseLeftButtonDown having put a widget in the large view.
            Widget widget = (Widget)BigWidget.Children[0];
            widget.Update();
        }

        public void Clear()
        {
            AnimPanel.Children.Clear();
        }
       
        void BigWidget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.FlipControl.Rotate();
            Flipped = false;
            PoshBoard.Silverlight.CurrentPortal.Instance.LiveRefresh = false;
        }

        void Host_Resized(object sender, EventArgs e)
        {
            this.MaxWidth = Application.Current.Host.Content.ActualWidth - 10;
        }

        void Widget_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Clearing first keeps the large view to a single widget.
            this.BigWidget.Children.Clear();
            Widget worginWidget = (Widget)sender;

            // A new Widget is built from the clicked one, so the original stays in its small slot.
            BigWidget.Children.Add(new Widget(worginWidget));

            Flipped = true;

            this.FlipControl.Rotate();
            PoshBoard.Silverlight.CurrentPortal.Instance.LiveRefresh = false;
        }
    }
}
