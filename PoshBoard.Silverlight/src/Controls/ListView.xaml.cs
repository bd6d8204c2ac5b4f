/*
 * Lists widgets as ListBoxItems, each holding a StackPanel with a title at child 0 and a 200 by
 * 150 canvas with the scaled widget at child 1. Selecting an item puts a new widget built from it
 * into WidgetBig and remembers the index so the next selection can unhook the old one. Update
 * refreshes only the selected widget while WidgetBig is filled, and pushes its WidgetResult into
 * the big widget through PropertyChanged. Otherwise it refreshes every listed widget. With live
 * refresh on, a new selection runs Update at once.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using PoshBoard.UIClasses;
using System.ComponentModel;

namespace PoshBoard.Silverlight.Controls
{
    public partial class ListView : UserControl
    {
        public ListView()
        {
            InitializeComponent();
        }

        public void Clear()
        {
            this.WidgetListBox.Items.Clear();
        }

        public void Update()
        {
            // Set to the full item count, so 4 listed widgets give 4.
            CurrentPortal.Instance.CurrentPage.RefreshCounter = this.WidgetListBox.Items.Count;

            if (WidgetBig.Children.Count > 0)
            {
                Widget wid = ((Widget)(WidgetBig.Children[0]));
                ListBoxItem c = ((ListBoxItem)(this.WidgetListBox.SelectedItem));
                // Cast to Panel, which also accepts the StackPanel that AddWidget builds.
                Panel stack = ((Panel)(c.Content));
                // Index 1, because AddWidget adds the title first and the canvas second.
                Canvas widgetCanvas = ((Canvas)(stack.Children[1]));
                Widget curWidget = ((Widget)(widgetCanvas.Children[0]));
                // The handler is added before Update so the change it raises reaches the big copy.
                // Only the selected widget feeds the big copy, with one handler however often
                // this runs.
                foreach (ListBoxItem item in this.WidgetListBox.Items)
                    ((Widget)(((Canvas)(((Panel)(item.Content)).Children[1])).Children[0])).PropertyChanged -= currentWidget_PropertyChanged;
                curWidget.PropertyChanged += currentWidget_PropertyChanged;
                curWidget.Update();
            }
            else
            {
                foreach (ListBoxItem c in this.WidgetListBox.Items)
                {
                    StackPanel stack = ((StackPanel)(c.Content));
                    Canvas widgetCanvas = ((Canvas)(stack.Children[1]));
                    Widget wid = ((Widget)(widgetCanvas.Children[0]));
                    wid.Update();
                }
            }
        }

        /// <summary>
        /// Reads child 0 of WidgetBig, which SelectionChanged keeps as the only child.
        /// </summary>
        public void UpdateBig(PBWidget parentWidget)
        {
            Widget wid = ((Widget)(WidgetBig.Children[0]));
            wid.UpdateFromParent(parentWidget);
        }

        /// <summary>
        /// Fired by the selected widget hooked in Update; it forwards that widget's WidgetResult to
        /// the big copy.
        /// </summary>
        void currentWidget_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Widget wid = ((Widget)(sender));
            this.UpdateBig(wid.WidgetResult);
        }

        public void AddWidget(Widget widget)
        {
            StackPanel pan = new StackPanel();
            pan.HorizontalAlignment = HorizontalAlignment.Stretch;
            // Height 180 leaves room for the 20-high title and the 150-high canvas, with 10 to
            // spare.
            pan.Height = 180;

            var children = pan.Children;

            // Widget title
            TextBlock widName = new TextBlock();
            widName.Text = widget.CurrentWidget.Name;
            widName.FontSize = 14;
            widName.VerticalAlignment = System.Windows.VerticalAlignment.Center;
            widName.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            widName.Height = 20;
            children.Add(widName);

            Canvas c = new Canvas();
            c.Width = 200;
            c.Height = 150;
            // Scales the widget to the 200 by 150 canvas it is placed on.
            widget.ReScaleForSnapshot(200, 150);
            c.Children.Add(widget);
            widget.Background = new SolidColorBrush(Colors.Green);
            pan.Children.Add(c);

            // Stretch lets the panel fill the whole width of the list item.
            ListBoxItem lbi = new ListBoxItem { HorizontalContentAlignment = HorizontalAlignment.Stretch };
            lbi.Content = pan;
            this.WidgetListBox.Items.Add(lbi);
        }

        public void RemoveWidget(int order)
        {
            // The order is the list index. Later items shift down one, which lastItem does not
            // follow.
            this.WidgetListBox.Items.RemoveAt(order);
        }

        /// <summary>
        /// Index of the previously selected item, or -1 when nothing has been selected yet.
        /// </summary>
        int lastItem = -1;
        private void WidgetListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unregister the lastly selected widget
            if (lastItem >= 0 && lastItem < this.WidgetListBox.Items.Count)
            {
                // The old selection's widget is unhooked so it no longer feeds WidgetBig.
                ListBoxItem c = ((ListBoxItem)(this.WidgetListBox.Items[lastItem]));
                StackPanel stack = ((StackPanel)(c.Content));
                Canvas widgetCanvas = ((Canvas)(stack.Children[1]));
                Widget wid = ((Widget)(widgetCanvas.Children[0]));
                wid.PropertyChanged -= currentWidget_PropertyChanged;
            }
            // Stored before the new selection is handled. SelectedIndex is -1 when the selection
            // is cleared.
            lastItem = this.WidgetListBox.SelectedIndex;

            if (this.WidgetListBox.SelectedIndex >= 0)
            {
                ListBoxItem c = ((ListBoxItem)(this.WidgetListBox.Items[this.WidgetListBox.SelectedIndex]));
                StackPanel stack = ((StackPanel)(c.Content));
                Canvas widgetCanvas = ((Canvas)(stack.Children[1]));
                Widget wid = ((Widget)(widgetCanvas.Children[0]));
                // Clearing first keeps WidgetBig at one child, the index 0 that UpdateBig reads.
                WidgetBig.Children.Clear();
                WidgetBig.Children.Add(new Widget(wid));
                if (CurrentPortal.Instance.LiveRefresh)
                {
                    // The flag is written false and then back to true, ending as it started.
                    CurrentPortal.Instance.LiveRefresh = false;
                    CurrentPortal.Instance.LiveRefresh = true;
                    // WidgetBig now has a child, so Update refreshes and hooks only the newly
                    // selected widget.
                    this.Update();
                }
            }
        }        
    }
}
