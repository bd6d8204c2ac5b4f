/*
 * Drives the Pages screen of the portal. It shows the current page's widgets inside one of eight
 * hoster layouts chosen by the page's Type string, and in edit mode it lets the user add, remove,
 * reorder and rename widgets and create, reorder, rename or delete pages. LoadPageWidgets is the
 * hub: it empties the hoster fields, builds the host for the page type and refills the side widget
 * list. Refresh, the add and remove helpers and the size handlers then work on whichever hoster
 * field it set. Widget snapshots are decoded on a thread-pool thread and handed to the UI thread
 * as Image elements for the widgets cover flow. Page deletion and rename go through the PowerShell
 * service proxy, whose completions only flag a full reload on the shared CurrentPortal singleton.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.Windows.Navigation;
using PoshBoard.UIClasses;
using PoshBoard.Silverlight.Controls;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using System.Windows.Browser;
using System.Threading;
using FluxJpeg.Core.Encoder;
using System.IO;
using FluxJpeg.Core.Decoder;
using FluxJpeg.Core;
using SLMitsuControls;
using Blacklight.Controls;
using Image = System.Windows.Controls.Image;

using System.Windows.Threading;

namespace PoshBoard.Silverlight.Views
{
    public partial class Pages : Page, IDataProvider
    {
        /// <summary>
        /// Service client created once per page instance; the constructor wires both its delete and
        /// update completions to the same handler.
        /// </summary>
        private PowerShellServiceReference.PowerShellServiceClient proxy;
        /// <summary>
        /// Captured in the constructor. The cover flow handlers index its UserPages and UserWidgets
        /// by the flow's SelectedIndex, so the flows' items must stay in the same order as those
        /// lists.
        /// </summary>
        private PBUser currentUser;
        /// <summary>
        /// One of the hoster fields. After CleanHosters, LoadPageWidgets sets only the field for
        /// the current page type, so code that reads a hoster must first switch on that same type.
        /// </summary>
        private Blacklight.Controls.DragDockPanelHost dashboardHoster;
        private CoverFlow coverflowHoster;
        /// <summary>
        /// Backs the flip book through GetCount and GetItem. It is readonly, so LoadPageWidgets
        /// clears it rather than replacing it, and CleanHosters does not touch it.
        /// </summary>
        private readonly List<Widget> flipBookHosterControls = new List<Widget>();
        private TabControl tabHoster;
        private Grid gridHoster;
        /// <summary>
        /// Widgets of the dashboard panels in creation order, filled next to dashboardHoster.Items
        /// by the DashBoard case of LoadPageWidgets.
        /// </summary>
        private List<Widget> dashboardHosterRef = new List<Widget>();
        private PoshBoard.Silverlight.Controls.ListView listViewHoster;
        private AnimatedPanel thumbNailHoster;
        private UCBook flipBookHoster = new UCBook();
        /// <summary>
        /// False while LoadPageWidgets runs. PageStyle_SelectionChanged checks it, so selecting the
        /// combo item that matches the page type inside LoadPageWidgets does not start another
        /// reload.
        /// </summary>
        private bool PageContentLoaded;
        /// <summary>
        /// Holds the last ItemsControl host set by the DashBoard or Tab case.
        /// </summary>
        private ItemsControl generalHost = new ItemsControl();
        /// <summary>
        /// Local list of the snapshot images, filled next to the shared WidgetsSnapshotsBinder.
        /// </summary>
        private ObservableCollection<Image> widgetsSnapshots = new ObservableCollection<Image>();


        // Events Registering and unregistering
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            base.OnNavigatedFrom(e);
            // Handlers are detached first, so the shared singletons and the application host stop
            // calling back into this page once it has left.
            UnregisterEvents();
            // The snapshot lists are shared by every visit, and an Image can have one parent only.
            PagesCoverFlow.ItemsSource = null;
            WidgetsCoverFlow.ItemsSource = null;
            CleanHosters();
        }
        /// <summary>
        /// Drops the references to every hoster control, so Refresh and the add and remove helpers
        /// can only reach the hoster built for the current type. The controls themselves stay in
        /// WidgetsHoster until LoadPageWidgets clears its children. dashboardHosterRef is also
        /// nulled and is only rebuilt by the DashBoard case.
        /// </summary>
        private void CleanHosters()
        {
            flipBookHoster = null;
            dashboardHoster = null;
            dashboardHosterRef = null;
            flipBookHoster = null;
            coverflowHoster = null;
            tabHoster = null;
            gridHoster = null;
            listViewHoster = null;
            thumbNailHoster = null;
        }
        /// <summary>
        /// Detaches the handlers that RegisterEvents attached to the two cover flows, the
        /// application host, the CurrentPortal singleton and the style combo.
        /// </summary>
        private void UnregisterEvents()
        {
            PagesCoverFlow.SelectedItemChanged -= PagesCoverFlow_SelectedItemChanged;
            WidgetsCoverFlow.SelectedItemChanged -= WidgetsCoverFlow_SelectedItemChanged;
            Application.Current.Host.Content.Resized -= Content_Resized;
            CurrentPortal.Instance.EditModeChanged -= CurrentPortal_EditModeChanged;
            PageStyle.SelectionChanged -= PageStyle_SelectionChanged;
        }

        /// <summary>
        /// The shared snapshot collections are bound first and then emptied, so the cover flows
        /// start from empty collections that LoadWidgetsImages refills after Loaded.
        /// </summary>
        public Pages()
        {

            InitializeComponent();
            currentUser = CurrentUser.Instance.CurrentUserInfo;
            PagesCoverFlow.ItemsSource = CurrentUser.Instance.PagesSnapshotsBinder;
            WidgetsCoverFlow.ItemsSource = CurrentUser.Instance.WidgetsSnapshotsBinder;
            CurrentUser.Instance.PagesSnapshotsBinder.Clear();
            CurrentUser.Instance.WidgetsSnapshotsBinder.Clear();
            this.Loaded += Pages_Loaded;
            proxy = new PowerShellServiceReference.PowerShellServiceClient();
            proxy.DeletePageCompleted += new EventHandler<AsyncCompletedEventArgs>(Proxy_DeletePageCompleted);
            // A rename reloads everything the same way, once the service has made it.
            proxy.UpdatePageCompleted += new EventHandler<AsyncCompletedEventArgs>(Proxy_DeletePageCompleted);

            // Seeds the side widget list from the first of the user's pages, not from the current
            // page. UserPages must hold at least one page, or index 0 throws. LoadPageWidgets
            // later replaces this list with the current page's widgets.
            if (CurrentUser.Instance.CurrentUserInfo.UserPages[0].WidgetList.Count > 0)
            {
                foreach (PBWidget widget in CurrentUser.Instance.CurrentUserInfo.UserPages[0].WidgetList)
                {
                    PagesWidgetsList.Items.Add(new TextBlock { Text = widget.Name });
                }
                this.PagesWidgetsList.SelectedIndex = 0;
            }
            // loads pages into the list
            CurrentUser.Instance.PagesList.Clear();
            // Fills the management list shown on screen. The shared PagesList cleared above is
            // refilled by OnNavigatedTo.
            foreach (PBPage page in CurrentUser.Instance.CurrentUserInfo.UserPages)
            {
                this.PagesManagementList.Items.Add(new TextBlock { Text = page.Name });
            }
        }

        public void Refresh()
        {
            // Widgets are only updated when a manual or live refresh is flagged on the portal. The
            // host used depends on the page type, and that host must have been built by
            // LoadPageWidgets for the same type, which it does only for a page with widgets.
            if ((CurrentPortal.Instance.Refresh || CurrentPortal.Instance.LiveRefresh) && CurrentPortal.Instance.CurrentPage.WidgetList.Count > 0)
            {
                // Type strings are compared exactly. Each case casts its children, so every child
                // must be a Widget, or a FreeTouch on a FreeTouch page, or the cast throws.
                switch (CurrentPortal.Instance.CurrentPage.Type)
                {
                    case "DashBoard":
                        // Dashboard panels hold their Widget as Content, as LoadPageWidgets and
                        // AddWidgetToHost build them.
                        foreach (DragDockPanel p in dashboardHoster.Items)
                        {
                            var widget = (Widget)p.Content;
                            widget.Update();
                        }
                        break;
                    case "Simple":
                        // A Simple page puts its widgets straight into WidgetsHoster with no
                        // wrapper control.
                        foreach (UIElement element in WidgetsHoster.Children)
                        {
                            var widget = (Widget)element;
                            widget.Update();
                        }
                        break;
                    case "Tab":
                        foreach (var item in tabHoster.Items)
                        {
                            var tabItem = (TabItem)item;
                            var widget = (Widget)tabItem.Content;
                            widget.Update();
                        }
                        break;
                    case "CoverFlow":
                        // The CoverFlow, ListView and ThumbNail hosters update their widgets
                        // through their own Update methods.
                        coverflowHoster.Update();
                        break;
                    case "FlipBook":
                        // The flip book is refreshed through its backing list, because the book
                        // gets its items from GetItem.
                        foreach (var widget in flipBookHosterControls)
                        {
                            widget.Update();
                        }
                        break;
                    case "ListView":
                        listViewHoster.Update();
                        break;
                    case "ThumbNail":
                        thumbNailHoster.Update();
                        break;
                    case "FreeTouch":
                        foreach (UIElement element in gridHoster.Children)
                        {
                            var widget = (PoshBoard.Silverlight.Controls.FreeTouch)element;
                            widget.Update();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Rebuilds the page host whenever the portal's current page changes.
        /// </summary>
        private void CurrentPortal_CurrentPageChanged(object sender, PropertyChangedEventArgs e)
        {
            LoadPageWidgets();
        }
        private void CurrentPortal_EditModeChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only acts while Pages is the selected navigation page.
            if (CurrentPortal.Instance.SelectedNavPage == "Pages")
            {
                if (CurrentPortal.Instance.EditMode)
                {
                    this.ShowEdit();
                    // For example, a style block 500 high caps the widget list at 260. At 210 or
                    // less the cap is left as it was.
                    if (this.BlockMasterPageStyle.ActualHeight > 210)
                    {
                        this.PagesWidgetsList.MaxHeight = this.BlockMasterPageStyle.ActualHeight - 240;
                    }
                }
                else if (!CurrentPortal.Instance.EditMode)
                {
                    this.HideEdit(); ;
                }
            }
        }
        /// <summary>
        /// UpdateLayout forces a layout pass, so ActualWidth is current. While the root has no
        /// width yet, nothing changes. The hoster moves into one column in row 1 to leave room for
        /// the edit blocks. For example, a 1280 by 800 root gives a 980 by 573 hoster. Only the
        /// widgets cover flow is shown.
        /// </summary>
        private void ShowEdit()
        {
            this.LayoutRoot.UpdateLayout();
            if (this.LayoutRoot.ActualWidth > 0)
            {
                this.WidgetsHoster.SetValue(Grid.ColumnSpanProperty, 1);
                this.WidgetsHoster.SetValue(Grid.RowProperty, 1);
                this.WidgetsHoster.SetValue(Grid.RowSpanProperty, 1);
                this.WidgetsHoster.Width = this.LayoutRoot.ActualWidth - 300;
                this.WidgetsHoster.Height = this.LayoutRoot.ActualHeight - 227;
                this.BlockDescription.Visibility = Visibility.Visible;
                this.BlockMasterPageStyle.Visibility = Visibility.Visible;
                this.BlockCoverFlow.Visibility = Visibility.Visible;
                this.PagesCoverFlow.Visibility = Visibility.Collapsed;
                this.WidgetsCoverFlow.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// Handles both delete and update completions. It only sets the portal's ReloadAll flag and
        /// does not look at e.Error or e.Cancelled, so a failed call flags a reload as well.
        /// </summary>
        private void Proxy_DeletePageCompleted(object sender, AsyncCompletedEventArgs e)
        {
            CurrentPortal.Instance.ReloadAll = true;
        }
        /// <summary>
        /// Called from Pages_Loaded. It attaches the cover flow, resize, edit-mode and style
        /// handlers that UnregisterEvents detaches.
        /// </summary>
        private void RegisterEvents()
        {
            PagesCoverFlow.SelectedItemChanged += PagesCoverFlow_SelectedItemChanged;
            WidgetsCoverFlow.SelectedItemChanged += WidgetsCoverFlow_SelectedItemChanged;
            this.WidgetsHoster.SizeChanged += WidgetsHoster_SizeChanged;
            Application.Current.Host.Content.Resized += new EventHandler(Content_Resized);
            CurrentPortal.Instance.EditModeChanged += CurrentPortal_EditModeChanged;
            PageStyle.SelectionChanged += PageStyle_SelectionChanged;
        }

        /// <summary>
        /// Only the list view or thumbnail hoster is kept 10 pixels shorter than WidgetsHoster, for
        /// example 600 gives 590. Because CleanHosters nulls both, at most the one built for the
        /// current type is set, and the list view is checked first.
        /// </summary>
        private void WidgetsHoster_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (this.listViewHoster != null)
            {
                this.listViewHoster.MaxHeight = this.WidgetsHoster.ActualHeight - 10;
                return;
            }

            if (this.thumbNailHoster != null)
            {
                this.thumbNailHoster.MaxHeight = this.WidgetsHoster.ActualHeight - 10;
                return;
            }
        }
        /// <summary>
        /// Hides the edit blocks unless edit mode is on. Snapshot decoding is queued on a
        /// thread-pool thread so the JPEG work does not block the UI, and events are registered
        /// after that.
        /// </summary>
        private void Pages_Loaded(object sender, RoutedEventArgs e)
        {
            if (!CurrentPortal.Instance.EditMode)
            {
                this.HideEdit();
            }

            System.Threading.ThreadPool.QueueUserWorkItem(notUsed =>
                 LoadWidgetsImages()
            );


            RegisterEvents();
        }
        /// <summary>
        /// The hoster width follows the plugin width minus 20 only when the plugin is at least 1000
        /// wide: 1200 gives 1180, while 900 leaves the width as it was. The height always follows
        /// the plugin height minus 115, so 800 gives 685.
        /// </summary>
        private void Content_Resized(object sender, EventArgs e)
        {
            if (Application.Current.Host.Content.ActualWidth >= 1000)
            {
                this.WidgetsHoster.Width = Application.Current.Host.Content.ActualWidth - 20;
            }
            this.WidgetsHoster.Height = Application.Current.Host.Content.ActualHeight - 115;
        }
        /// <summary>
        /// Caps the hoster at the size of the layout root whenever the root resizes.
        /// </summary>
        private void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.WidgetsHoster.MaxWidth = this.LayoutRoot.ActualWidth;
            this.WidgetsHoster.MaxHeight = this.LayoutRoot.ActualHeight;
        }
        /// <summary>
        /// Casts its argument to Widget, so any other type throws. It then queues Update on that
        /// widget's dispatcher, so it can be called from a thread other than the UI thread.
        /// </summary>
        private void UpdateWidget(object widget)
        {
            var currentWidget = (Widget)widget;
            currentWidget.Dispatcher.BeginInvoke( () =>
                {
                    currentWidget.Update();
                }
            );
        }
        private void WidgetsCoverFlow_SelectedItemChanged(DC.ControlLibrary.CoverFlowEventArgs e)
        {

            // Shows the name of the user widget whose index matches the cover flow selection.
            this.PageName.Text = currentUser.UserWidgets[WidgetsCoverFlow.SelectedIndex].Name;
        }
        /// <summary>
        /// Polls every 200 ms until the current page's RefreshCounter is zero or less, sleeping at
        /// least once because of the do-while. It then clears the portal's Refresh flag on the UI
        /// thread. Thread.Sleep blocks the calling thread, so a call from the UI thread would
        /// freeze the UI until the counter drops.
        /// </summary>
        private void RefreshChecker()
        {
            do
            {
                Thread.Sleep(200);
            }
            while (CurrentPortal.Instance.CurrentPage.RefreshCounter > 0);

            this.Dispatcher.BeginInvoke( () =>
                {
                    CurrentPortal.Instance.Refresh = false;
                }
            );
        }
        /// <summary>
        /// Rebuilds everything shown for CurrentPortal.Instance.CurrentPage. It applies the stored
        /// height when that height is positive, refills the side list, selects the matching style,
        /// clears the old hosters, then builds the host for the page type. A page without widgets
        /// just empties WidgetsHoster.
        /// </summary>
        public void LoadPageWidgets()
        {
            // Guards PageStyle_SelectionChanged while the style combo is set below.
            PageContentLoaded = false;
            if (CurrentPortal.Instance.CurrentPage.Height > 0)
                this.WidgetsHoster.Height = CurrentPortal.Instance.CurrentPage.Height;
            var widgetList = CurrentPortal.Instance.CurrentPage.WidgetList;
            this.PageRename.Text = CurrentPortal.Instance.CurrentPage.Name;
            this.PagesWidgetsList.Items.Clear();
            foreach (PBWidget widget in CurrentPortal.Instance.CurrentPage.WidgetList)
            {
                PagesWidgetsList.Items.Add(new TextBlock { Text = widget.Name });
            }
            if (CurrentPortal.Instance.CurrentPage.WidgetList.Count > 0)
            {
                this.PagesWidgetsList.SelectedIndex = 0;
            }
            // Every combo item must be a ComboBoxItem whose content is a TextBlock or null, or a
            // cast throws. The type is matched ignoring case, and the first match wins.
            foreach (var item in PageStyle.Items)
            {
                var cbi = (ComboBoxItem)item;
                var tb = (TextBlock)cbi.Content;
                if (tb != null)
                {
                    if (tb.Text.ToLower() == CurrentPortal.Instance.CurrentPage.Type.ToLower())
                    {
                        PageStyle.SelectedItem = cbi;
                        break;
                    }
                }
            }

            // Runs before the build, so only the field for the new type ends up set.
            CleanHosters();

            if (CurrentPortal.Instance.CurrentPage.WidgetList.Count > 0)
            {
                this.WidgetsHoster.Children.Clear();
                // Touch input is switched on only for FreeTouch pages.
                if (CurrentPortal.Instance.CurrentPage.Type == "FreeTouch")
                {
                    TouchProcessor.IsTouchEnabled = true;
                }
                else
                {
                    TouchProcessor.IsTouchEnabled = false;
                }
                switch (CurrentPortal.Instance.CurrentPage.Type)
                {
                    case "DashBoard":
                        this.dashboardHoster = new Blacklight.Controls.DragDockPanelHost();
                        this.dashboardHosterRef = new List<Widget>();
                        // The DashBoard case refills the side list with plain name strings instead
                        // of TextBlocks. PagesWidgetsList_SelectionChanged therefore reads these
                        // through ToString.
                        this.PagesWidgetsList.Items.Clear();
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            var panel = new Blacklight.Controls.DragDockPanel();
                            panel.Margin = new Thickness(15);
                            panel.Header = widgetList[i].Name;
                            // Widgets are named by position: widget0, widget1 and so on.
                            panel.Content = new Widget(widgetList[i], "widget" + i);
                            panel.DragFinished += panel_DragFinished;
                            dashboardHoster.Items.Add(panel);
                            this.PagesWidgetsList.Items.Add(widgetList[i].Name);
                            this.dashboardHosterRef.Add((Widget)panel.Content);
                        }
                        generalHost = dashboardHoster;
                        this.WidgetsHoster.Children.Add(generalHost);
                        break;
                    case "Simple":
                        // A Simple page shows only the first widget in its list.
                        this.WidgetsHoster.Children.Add(new Widget(widgetList[0], "widget"));
                        break;
                    case "Tab":
                        this.tabHoster = new TabControl();
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            // Tab widgets are named Widget0, Widget1 and so on, with a capital W.
                            this.tabHoster.Items.Add(new TabItem { Content = new Widget(widgetList[i], "Widget" + i), Header = widgetList[i].Name, FontSize = 16 });
                        }
                        this.tabHoster.SizeChanged += new SizeChangedEventHandler(TabHoster_SizeChanged);
                        generalHost = tabHoster;
                        this.WidgetsHoster.Children.Add(tabHoster);
                        break;
                    case "CoverFlow":
                        this.coverflowHoster = new CoverFlow();
                        this.coverflowHoster.Margin = new Thickness(10);
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            this.coverflowHoster.AddWidget(new Widget(widgetList[i], "widget" + i));
                        }
                        this.coverflowHoster.SizeChanged += new SizeChangedEventHandler(CoverflowHoster_SizeChanged);
                        this.WidgetsHoster.Children.Add(coverflowHoster);
                        break;
                    case "FlipBook":
                        this.flipBookHoster = new UCBook();
                        this.flipBookHoster.Margin = new Thickness(10);
                        this.flipBookHosterControls.Clear();
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            this.flipBookHosterControls.Add(new Widget(widgetList[i], "widget" + i));
                        }
                        // SetData gives the book this page as its item provider, so the controls
                        // list must be filled before this call.
                        this.flipBookHoster.SetData(this);
                        this.WidgetsHoster.Children.Add(flipBookHoster);
                        break;
                    case "ListView":
                        this.listViewHoster = new Controls.ListView();
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            this.listViewHoster.AddWidget(new Widget(widgetList[i], "widget" + i));
                        }
                        this.WidgetsHoster.Children.Add(listViewHoster);
                        break;
                    case "ThumbNail":
                        this.thumbNailHoster = new AnimatedPanel();
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            var anim = new PoshBoard.Silverlight.Controls.Widget(widgetList[i], "widget" + i);
                            // Each thumbnail is rescaled to 250 by 250 before it is added.
                            anim.ReScaleForSnapshot(250, 250);
                            this.thumbNailHoster.AddWidget(anim);
                        }
                        this.WidgetsHoster.Children.Add(thumbNailHoster);
                        break;
                    case "FreeTouch":
                        this.gridHoster = new Grid();
                        TouchProcessor.IsTouchEnabled = true;
                        for (int i = 0; i < widgetList.Count; i++)
                        {
                            var widget = new FreeTouch(widgetList[i]);
                            widget.Width = 400;
                            widget.Height = 400;
                            widget.HorizontalAlignment = HorizontalAlignment.Left;
                            widget.VerticalAlignment = VerticalAlignment.Top;
                            // Each 400 by 400 widget is cascaded 40 pixels right and down from the
                            // previous one. The third widget (i = 2) sits at 80, 80.
                            widget.Margin = new Thickness(40 * i, 40 * i, 0, 0);
                            this.gridHoster.Children.Add(widget);
                        }
                        this.WidgetsHoster.Children.Add(gridHoster);
                        break;
                }
            }
            else
                this.WidgetsHoster.Children.Clear();
            // Also reached for a page with no widgets, so style changes work again afterwards.
            PageContentLoaded = true;
        }

        /// <summary>
        /// In edit mode, pins the panel to the hoster's current size. Otherwise it sets NaN, which
        /// is Auto, so layout sizes the panel.
        /// </summary>
        private void animatedPanelHoster_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var panel = (Controls.AnimatedPanel)sender;

            if (CurrentPortal.Instance.EditMode)
            {
                panel.Width = this.WidgetsHoster.ActualWidth;
                panel.Height = this.WidgetsHoster.ActualHeight;
            }
            else
            {
                panel.Width = double.NaN;
                panel.Height = double.NaN;
            }
        }
        /// <summary>
        /// In edit mode, caps the list view at the hoster's size. Otherwise it sets both caps to 0.
        /// </summary>
        private void listViewHoster_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var listview = (Controls.ListView)sender;

            if (CurrentPortal.Instance.EditMode)
            {
                listview.MaxWidth = this.WidgetsHoster.ActualWidth;
                listview.MaxHeight = this.WidgetsHoster.ActualHeight;
            }
            else
            {
                listview.MaxWidth = 0;
                listview.MaxHeight = 0;
            }
        }
        /// <summary>
        /// On every size change, the tab control is reset to Auto width and height.
        /// </summary>
        private void TabHoster_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var tabHoster = (TabControl)sender;
            tabHoster.Width = double.NaN;
            tabHoster.Height = double.NaN;
        }
        private void CoverflowHoster_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }
        /// <summary>
        /// Rewrites the page's widget list in the dashboard's on-screen order, taking each panel's
        /// CurrentWidget from GetOrderedPanels. That order is what RemoveWidgetFromHost later
        /// relies on.
        /// </summary>
        void panel_DragFinished(object sender, Blacklight.Controls.DragEventArgs args)
        {
            CurrentPortal.Instance.CurrentPage.WidgetList.Clear();
            for (int i = 0; i < dashboardHoster.GetOrderedPanels().Count; i++)
            {
                var panel = dashboardHoster.GetOrderedPanels()[i];
                var content = (Widget)panel.Content;
                CurrentPortal.Instance.CurrentPage.WidgetList.Add(content.CurrentWidget);
            }

            //This code is used to restore the SelectedIndex after the rebinding
            var selectedIndex = this.PagesWidgetsList.SelectedIndex;
            // The side list is rebuilt from the reordered model, one TextBlock per widget as
            // LoadPageWidgets lists them, keeping its order equal to the dashboard's.
            this.PagesWidgetsList.Items.Clear();
            foreach (PBWidget widget in CurrentPortal.Instance.CurrentPage.WidgetList)
            {
                var items = this.PagesWidgetsList.Items;
                items.Add(new TextBlock { Text = widget.Name });
            }
            // The selection is restored by position, so after a drag the highlighted row can name
            // a different widget.
            this.PagesWidgetsList.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Turns edit layout off. The hoster spans both columns and rows 0 to 1, sized to the
        /// layout root, and UpdateLayout applies that at once. Unlike ShowEdit, it has no check for
        /// a root that has not been laid out yet.
        /// </summary>
        private void HideEdit()
        {
            this.WidgetsHoster.Width = this.LayoutRoot.ActualWidth;
            this.WidgetsHoster.Height = this.LayoutRoot.ActualHeight;
            this.WidgetsHoster.SetValue(Grid.ColumnSpanProperty, 2);
            this.WidgetsHoster.SetValue(Grid.RowProperty, 0);
            this.WidgetsHoster.SetValue(Grid.RowSpanProperty, 2);
            this.BlockDescription.Visibility = Visibility.Collapsed;
            this.BlockMasterPageStyle.Visibility = Visibility.Collapsed;
            this.BlockCoverFlow.Visibility = Visibility.Collapsed;
            this.WidgetsHoster.UpdateLayout();
        }
        /// <summary>
        /// Runs on a thread-pool thread and decodes each user widget's snapshot in list order. A
        /// widget with an empty snapshot gets the default image written back into its model, so the
        /// substitution stays on the PBWidget.
        /// </summary>
        private void LoadWidgetsImages()
        {
            foreach (PBWidget widget in CurrentUser.Instance.CurrentUserInfo.UserWidgets)
            {
                if (widget.Snapshot == string.Empty)
                {
                    widget.Snapshot = DefaultImage.Base64;
                }
                LoadWidgetImage(widget.Snapshot);
            }
        }
        /// <summary>
        /// Converts base64 to bytes, decodes them as JPEG with FluxJpeg, re-encodes at quality 100
        /// into a new stream, and builds the 256 by 192 Image on the UI thread. Text that is not
        /// valid base64 throws FormatException on the calling thread, before anything is queued.
        /// </summary>
        private void LoadWidgetImage(string imageSource)
        {
            byte[] bytes = Convert.FromBase64String(imageSource);
            MemoryStream inStream = new MemoryStream(bytes);
            inStream.Seek(0, System.IO.SeekOrigin.Begin);
            JpegDecoder decoder = new JpegDecoder(inStream as System.IO.Stream);
            DecodedJpeg decodedJpeg = decoder.Decode();

            // Encode as JPEG
            MemoryStream jpegStream = new MemoryStream();
            // 100 is the encoder's quality setting, the highest.
            FluxJpeg.Core.Encoder.JpegEncoder encoder = new FluxJpeg.Core.Encoder.JpegEncoder(decodedJpeg, 100, jpegStream);
            encoder.Encode();
            // The encoder leaves the stream at its end; the bitmap reads it from the start.
            jpegStream.Seek(0, System.IO.SeekOrigin.Begin);
            // BitmapImage and Image are UI objects and must be created on the dispatcher thread.
            // The lambda captures jpegStream for that.
            this.Dispatcher.BeginInvoke(() =>
            {
                BitmapImage img = new BitmapImage();
                img.SetSource(jpegStream);
                Image pagetmp;
                Image tmp = new Image
                {
                    Width = 256,
                    Height = 192,
                    Source = img
                };
                pagetmp = tmp;
                widgetsSnapshots.Add(pagetmp);
                CurrentUser.Instance.WidgetsSnapshotsBinder.Add(pagetmp);
            });

        }
        /// <summary>
        /// Shows the page whose index matches the cover flow selection and stores that index on the
        /// portal.
        /// </summary>
        private void PagesCoverFlow_SelectedItemChanged(DC.ControlLibrary.CoverFlowEventArgs e)
        {
            this.PageName.Text = currentUser.UserPages[PagesCoverFlow.SelectedIndex].Name;
            CurrentPortal.Instance.SelectedPageIndex = this.PagesCoverFlow.SelectedIndex;
        }
        /// <summary>
        /// Marks Pages as the current navigation page and makes the page at LastPageSelected
        /// current, so that index must be valid in UserPages. It then rebuilds the shared
        /// PagesList, one TextBlock per page, and points the portal's ItemsList at it.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            CurrentPortal.Instance.SelectedNavPage = "Pages";
            CurrentPortal.Instance.LastNavPageVisited = "Pages";
            CurrentPortal.Instance.CurrentPage = CurrentUser.Instance.CurrentUserInfo.UserPages[CurrentPortal.Instance.LastPageSelected];
            if (CurrentPortal.Instance.ItemsList != null)
            {
                CurrentPortal.Instance.ItemsList.Clear();
            }
            CurrentUser.Instance.PagesList.Clear();
            foreach (PBPage page in CurrentUser.Instance.CurrentUserInfo.UserPages)
            {
                CurrentUser.Instance.PagesList.Add(new TextBlock { Text = page.Name });
            }
            CurrentPortal.Instance.ItemsList = CurrentUser.Instance.PagesList;

        }
        /// <summary>
        /// Ignored while LoadPageWidgets is running. Otherwise the chosen style's text is written
        /// to the page's Type and the page is rebuilt with it. An item with null content keeps the
        /// old type but still reloads.
        /// </summary>
        private void PageStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PageContentLoaded)
            {
                if ((this.PageStyle != null) && (this.PageStyle.SelectedIndex != -1))
                {
                    var item = (ComboBoxItem)this.PageStyle.SelectedItem;
                    var text = (TextBlock)item.Content;
                    if (text != null)
                    {
                        CurrentPortal.Instance.CurrentPage.Type = text.Text;
                    }
                    LoadPageWidgets();
                }

            }

        }
        /// <summary>
        /// Adds the user widget selected in the cover flow. The model list is updated before
        /// AddWidgetToHost, because that method checks the new count to decide whether to build the
        /// whole page.
        /// </summary>
        private void AddWidget_Click(object sender, RoutedEventArgs e)
        {
            var widget = CurrentUser.Instance.CurrentUserInfo.UserWidgets[WidgetsCoverFlow.SelectedIndex];
            widget.Source = widget.Name;
            CurrentPortal.Instance.CurrentPage.WidgetList.Add(widget);
            this.PagesWidgetsList.Items.Add(new TextBlock { Text = widget.Name });
            AddWidgetToHost(widget);
            this.PagesWidgetsList.SelectedIndex = PagesWidgetsList.Items.Count - 1;
        }
        /// <summary>
        /// Called after the widget has left the page's list, with its former position. Each case
        /// removes by that position from the host for the current type.
        /// </summary>
        private void RemoveWidgetFromHost(int order)
        {
            switch (CurrentPortal.Instance.CurrentPage.Type)
            {
                case "DashBoard":
                    // order is a position in the page's list, which follows the panels' dragged order.
                    dashboardHoster.Items.Remove(dashboardHoster.GetOrderedPanels()[order]);
                    break;
                case "Tab":
                    this.tabHoster.Items.RemoveAt(order);
                    break;
                case "CoverFlow":
                    this.coverflowHoster.RemoveWidget(order);
                    break;
                case "FlipBook":
                    this.flipBookHosterControls.RemoveAt(order);
                    this.flipBookHoster.SetData(this);
                    break;
                case "Simple":
                    // Only the first widget of a Simple page is shown, so only removing position 0
                    // changes the host.
                    if (order == 0)
                        this.WidgetsHoster.Children.RemoveAt(0);
                    break;
                case "ListView":
                    this.listViewHoster.RemoveWidget(order);
                    break;
                case "ThumbNail":
                    this.thumbNailHoster.RemoveWidget(order);
                    break;
                case "FreeTouch":
                    this.gridHoster.Children.RemoveAt(order);
                    break;
            }
        }
        private void AddWidgetToHost(PBWidget widget)
        {
            // A page that had no widgets has no hoster yet, so the first add builds the page.
            if (CurrentPortal.Instance.CurrentPage.WidgetList.Count == 1)
            {
                LoadPageWidgets();
                return;
            }
            switch (CurrentPortal.Instance.CurrentPage.Type)
            {
                case "DashBoard":
                    var panel = new Blacklight.Controls.DragDockPanel();
                    panel.Margin = new Thickness(15);
                    panel.Header = widget.Name;
                    // Names follow the item count plus one. A dashboard with 3 panels gets
                    // widget4, while LoadPageWidgets would name the fourth widget3.
                    panel.Content = new Widget(widget, "widget" + (dashboardHoster.Items.Count + 1));
                    panel.DragFinished += panel_DragFinished;
                    dashboardHoster.Items.Add(panel);
                    break;
                case "Tab":
                    var tabitem = new TabItem
                    { 
                        Content = new Widget(widget, "widget" + (tabHoster.Items.Count + 1)), 
                        Header = widget.Name, FontSize = 16 
                    };
                    this.tabHoster.Items.Add(tabitem);
                    break;
                case "CoverFlow":
                    // The CoverFlow, FlipBook, Simple and ListView cases name the new widget after
                    // the widget's own name.
                    var widgetcf = new Widget(widget, widget.Name);
                    this.coverflowHoster.AddWidget(widgetcf);
                    break;
                case "FlipBook":
                    this.flipBookHosterControls.Add(new Controls.Widget(widget, widget.Name));
                    this.flipBookHoster.SetData(this);
                    break;
                case "Simple":
                    // Adds a further child beside the widget already shown in WidgetsHoster.
                    this.WidgetsHoster.Children.Add(new Widget(widget, widget.Name));
                    break;
                case "ListView":
                    var listItem = new PoshBoard.Silverlight.Controls.Widget(widget, widget.Name);
                    this.listViewHoster.AddWidget(listItem);
                    break;
                case "ThumbNail":
                    var anim = new PoshBoard.Silverlight.Controls.Widget(widget, widget.Name + this.thumbNailHoster.WidgetNumber);
                    this.thumbNailHoster.AddWidget(anim);
                    break;
                case "FreeTouch":
                    var freetouch = new PoshBoard.Silverlight.Controls.FreeTouch(widget);
                    freetouch.Width = 400;
                    freetouch.Height = 400;
                    freetouch.HorizontalAlignment = HorizontalAlignment.Left;
                    freetouch.VerticalAlignment = VerticalAlignment.Top;
                    // The offset comes from the current child count. With 2 widgets in place, the
                    // new one sits at 80, 80, matching the cascade in LoadPageWidgets.
                    freetouch.Margin = new Thickness(40 * this.gridHoster.Children.Count, 40 * this.gridHoster.Children.Count, 0, 0);
                    this.gridHoster.Children.Add(freetouch);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Removes the selected widget from the side list, the model and the host, in that order.
        /// The selection stays at the same position or moves to the new last item. For example,
        /// removing index 2 of 3 selects 1, and removing the only item sets -1.
        /// </summary>
        private void RemoveWidget_Click(object sender, RoutedEventArgs e)
        {
            if (PagesWidgetsList.SelectedIndex != -1)
            {
                var selectedIndex = PagesWidgetsList.SelectedIndex;
                this.PagesWidgetsList.Items.RemoveAt(selectedIndex);
                CurrentPortal.Instance.CurrentPage.WidgetList.RemoveAt(selectedIndex);
                RemoveWidgetFromHost(selectedIndex);

                if (selectedIndex <= this.PagesWidgetsList.Items.Count - 1)
                    this.PagesWidgetsList.SelectedIndex = selectedIndex;
                else
                {
                    this.PagesWidgetsList.SelectedIndex = this.PagesWidgetsList.Items.Count - 1;
                }
            }
        }


        /// <summary>
        /// Item count for the flip book's provider.
        /// </summary>
        public int GetCount()
        {
            return flipBookHosterControls.Count;
        }

        /// <summary>
        /// Returns the flip book widget at the index; an index outside the list throws.
        /// </summary>
        public object GetItem(int index)
        {
            return flipBookHosterControls[index];
        }
        /// <summary>
        /// Only sets the portal's insert position to one past the last page and points ItemsList at
        /// PagesList; no page is created here.
        /// </summary>
        private void NewPage_Click(object sender, RoutedEventArgs e)
        {
            CurrentPortal.Instance.SelectedOrder = CurrentUser.Instance.PagesList.Count;
            CurrentPortal.Instance.ItemsList = CurrentUser.Instance.PagesList;
        }
        private void RenamePage_Click(object sender, RoutedEventArgs e)
        {
            // The service receives the page object with its old name plus the new name. The new
            // name arrives with the full reload that follows the service's answer.
            this.proxy.UpdatePageAsync(CurrentPortal.Instance.CurrentPage, PageRename.Text);
        }

        /// <summary>
        /// Swaps the selected widget with the one above it in the model, then rebuilds. For
        /// example, selection 2 swaps with 1 and the selection moves to 1. At index 0 or with no
        /// selection, nothing happens.
        /// </summary>
        private void UpWidget_Click(object sender, RoutedEventArgs e)
        {
            int selectedItem = PagesWidgetsList.SelectedIndex;
            if (selectedItem > 0)
            {
                PBWidget w = CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem];
                PBWidget wt = CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem - 1];
                CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem - 1] = w;
                CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem] = wt;
                this.PagesWidgetsList.Items.Clear();
                foreach (PBWidget widget in CurrentPortal.Instance.CurrentPage.WidgetList)
                {
                    var items = this.PagesWidgetsList.Items;
                    var item = new ListBoxItem();
                    item.Content=new TextBlock { Text = widget.Name };
                    items.Add(item);
                }
                LoadPageWidgets();
                PagesWidgetsList.SelectedIndex = selectedItem - 1;
                PagesWidgetsList.UpdateLayout();
            }
        }
        /// <summary>
        /// Swaps the selected widget with the one below it. It needs a selection that is not the
        /// last item. For example, selection 1 of 3 swaps with 2 and the selection moves to 2.
        /// </summary>
        private void DownWidget_Click(object sender, RoutedEventArgs e)
        {
            int selectedItem = PagesWidgetsList.SelectedIndex;
            if (selectedItem > -1)
            {
                if (selectedItem < (PagesWidgetsList.Items.Count - 1))
                {
                    PBWidget w = CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem];
                    PBWidget wt = CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem + 1];
                    CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem + 1] = w;
                    CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem] = wt;
                    this.PagesWidgetsList.Items.Clear();
                    foreach (PBWidget widget in CurrentPortal.Instance.CurrentPage.WidgetList)
                    {
                        var items = this.PagesWidgetsList.Items;
                        var item = new ListBoxItem();
                        item.Content=new TextBlock { Text = widget.Name };
                        items.Add(item);
                    }
                    LoadPageWidgets();
                    PagesWidgetsList.SelectedIndex = selectedItem + 1;
                    PagesWidgetsList.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Needs non-empty text and a selection. It renames the widget in the page model, and
        /// LoadPageWidgets then refills the side list from the model names.
        /// </summary>
        private void RenameWidget_Click(object sender, RoutedEventArgs e)
        {
            if (WidgetRename.Text.Length > 0 && PagesWidgetsList.SelectedIndex != -1)
            {
                var selectedItem = PagesWidgetsList.SelectedIndex;
                this.PagesWidgetsList.SelectedItem=new TextBlock { Text = WidgetRename.Text };
                CurrentPortal.Instance.CurrentPage.WidgetList[selectedItem].Name = WidgetRename.Text;
                this.LoadPageWidgets();
            }
        }

        /// <summary>
        /// Copies the selected widget's name into the rename box. TextBlock items give their Text.
        /// Other items, such as the plain strings from the DashBoard case, go through ToString. The
        /// type test compares the simple type name.
        /// </summary>
        private void PagesWidgetsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PagesWidgetsList.SelectedIndex != -1)
            {
                if (PagesWidgetsList.SelectedItem != null)
                {
                    if (this.PagesWidgetsList.SelectedItem.GetType().Name == "TextBlock")
                    {
                        TextBlock tb = (TextBlock)this.PagesWidgetsList.SelectedItem;
                        this.WidgetRename.Text = tb.Text;
                    }
                    else
                    {
                        this.WidgetRename.Text = this.PagesWidgetsList.SelectedItem.ToString();
                    }
                }
            }
        }

        private void DeletePage_Click(object sender, RoutedEventArgs e)
        {
            this.proxy.DeletePageAsync(CurrentPortal.Instance.CurrentPage);
            // The page sent is removed locally without waiting for the service. The completion
            // handler only flags a full reload.
            CurrentUser.Instance.CurrentUserInfo.UserPages.Remove(CurrentPortal.Instance.CurrentPage);

        }

        /// <summary>
        /// Swaps the selected page with the one above it in the user's list and rebuilds the
        /// management list. LoadPageWidgets then reloads the current page, which the swap does not
        /// change. For example, selection 3 moves to 2, and index 0 does nothing.
        /// </summary>
        private void UpPage_Click(object sender, RoutedEventArgs e)
        {
            int selectedItem = PagesManagementList.SelectedIndex;
            if (selectedItem > 0)
            {
                PBPage p = CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem];
                PBPage pt = CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem - 1];
                CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem - 1] = p;
                CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem] = pt;
                this.PagesManagementList.Items.Clear();
                foreach (PBPage page in CurrentUser.Instance.CurrentUserInfo.UserPages)
                {
                    var items = this.PagesManagementList.Items;
                    var item = new ListBoxItem();
                    item.Content=new TextBlock { Text = page.Name };
                    items.Add(item);
                }
                LoadPageWidgets();
                PagesManagementList.SelectedIndex = selectedItem - 1;
                PagesManagementList.UpdateLayout();
            }
        }

        /// <summary>
        /// Swaps the selected page with the one below it. It needs a selection that is not the last
        /// page. For example, selection 0 of 4 moves to 1.
        /// </summary>
        private void DownPage_Click(object sender, RoutedEventArgs e)
        {
            int selectedItem = PagesManagementList.SelectedIndex;
            if (selectedItem > -1)
            {
                if (selectedItem < (PagesManagementList.Items.Count - 1))
                {
                    PBPage p = CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem];
                    PBPage pt = CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem + 1];
                    CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem + 1] = p;
                    CurrentUser.Instance.CurrentUserInfo.UserPages[selectedItem] = pt;
                    this.PagesManagementList.Items.Clear();
                    foreach (PBPage page in CurrentUser.Instance.CurrentUserInfo.UserPages)
                    {
                        var items = this.PagesManagementList.Items;
                        var item = new ListBoxItem();
                        item.Content=new TextBlock { Text = page.Name };
                        items.Add(item);
                    }
                    LoadPageWidgets();
                    PagesManagementList.SelectedIndex = selectedItem + 1;
                    PagesManagementList.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Creates a Simple page named from the text box, with one access entry for the group
        /// Everyone of type Administrator and live refresh on. It is appended to the user's pages,
        /// selected, made current and loaded, which leaves an empty host. An empty name is
        /// accepted.
        /// </summary>
        private void CreatePage_Click(object sender, RoutedEventArgs e)
        {
            var name = this.PageNameBox.Text;
            var newpage = new PBPage();
            newpage.Name = name;
            var access = new PoshBoard.UIClasses.Access();
            access.AccessImpersonate = "false";
            access.AccessLiveRefresh = "true";
            access.AccessDefault = "false";
            access.AccessMemberType = "group";
            access.AccessName = "Everyone";
            access.AccessType = "Administrator";
            newpage.Accesses = new List<Access>();
            newpage.Accesses.Add(access);
            newpage.Type = "Simple";
            CurrentUser.Instance.CurrentUserInfo.UserPages.Add(newpage);
            this.PagesManagementList.Items.Add(new TextBlock { Text = newpage.Name });
            this.PagesManagementList.SelectedIndex = this.PagesManagementList.Items.Count - 1;
            CurrentPortal.Instance.CurrentPage = newpage;
            LoadPageWidgets();
        }
        /// <summary>
        /// Starts at the default DateTime, so the first click can never complete a double click.
        /// </summary>
        private DateTime coverFlowClickTime = new DateTime();
        /// <summary>
        /// Cover flow index recorded at the last single click.
        /// </summary>
        private int widgetCoverFlowOrder;

        /// <summary>
        /// A second click within 500 ms on the same selected widget adds it to the page, as
        /// AddWidget_Click does. Otherwise it records the time and index. For example, clicks 300
        /// ms apart on index 4 add that widget, while clicks 600 ms apart only restart the timer.
        /// </summary>
        private void WidgetsCoverFlow_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TimeSpan doubleclickspan = new TimeSpan(0, 0, 0, 0, 500);
            TimeSpan span = DateTime.Now - coverFlowClickTime;
            if (span < doubleclickspan && widgetCoverFlowOrder == WidgetsCoverFlow.SelectedIndex)
            {
                var widget = CurrentUser.Instance.CurrentUserInfo.UserWidgets[WidgetsCoverFlow.SelectedIndex];
                widget.Source = widget.Name;
                CurrentPortal.Instance.CurrentPage.WidgetList.Add(widget);
                this.PagesWidgetsList.Items.Add(new TextBlock { Text = widget.Name });
                AddWidgetToHost(widget);
                this.PagesWidgetsList.SelectedIndex = PagesWidgetsList.Items.Count - 1;
            }
            else
            {
                coverFlowClickTime = DateTime.Now;
                widgetCoverFlowOrder = WidgetsCoverFlow.SelectedIndex;
            }
        }
    }
}
