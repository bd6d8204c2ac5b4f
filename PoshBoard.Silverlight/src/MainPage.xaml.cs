/*
 * Code-behind for the portal's main shell, tying a PowerShell service proxy and the shared
 * CurrentPortal and CurrentUser singletons to the navigation list, top menu, status bar and
 * content frame. The constructor loads the current user, sets the admin-only UI, subscribes to
 * portal and proxy events and makes the user's first widget current. From then on, changes to
 * CurrentPortal properties decide how PagesListBox is filled and which entry is selected.
 * Selecting an entry pushes the chosen widget or page back into CurrentPortal. Menu handlers
 * toggle flags, refresh the hosted view, or render a thumbnail and save through the proxy, and a
 * GetCurrentUserConfig reply rebuilds the list while trying to keep the old selection.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;


using System.Reflection;
using System.Windows.Browser;

using PoshBoard.Silverlight.PowerShellServiceReference;
using PoshBoard.Silverlight.Helpers.IO;
using PoshBoard.UIClasses;

using DevExpress.AgMenu;

using System.ComponentModel;

using PoshBoard.Silverlight.Views;
using System.Windows.Media.Imaging;
using System.Windows.Media;

namespace PoshBoard.Silverlight
{
    public partial class MainPage : UserControl
    {

        /// <summary>
        /// User config this page works from, taken from CurrentUser at construction and replaced by
        /// each GetCurrentUserConfig reply. Its UserWidgets and UserPages are indexed directly by
        /// PagesListBox.SelectedIndex, so the list entries must keep the same order as those lists.
        /// </summary>
        private PBUser currentUser;

        /// <summary>
        /// Service client obtained from a PowerShellProxy; this page listens to its SaveScript and
        /// GetCurrentUserConfig completions and issues save and config-reload calls on it.
        /// </summary>
        private PoshBoard.Silverlight.PowerShellServiceReference.PowerShellServiceClient proxy;

        public MainPage()
        {
            // Must run first, because every named control used below is only available after it.
            InitializeComponent();

            PowerShellProxy serviceProxy = new PowerShellProxy();
            proxy = serviceProxy.Proxy;

            // The handler is given StatusBar and is not stored in a field, so its whole effect
            // comes from its constructor.
            StatusBarHandler sh = new StatusBarHandler(StatusBar);

            PagesListBox.DataContext = CurrentPortal.Instance.ItemsList;

            // ActivateAdmin and the user name label both read currentUser, so it has to be
            // assigned before them.
            currentUser = CurrentUser.Instance.CurrentUserInfo;

            ActivateAdmin();

            InfoUserName.Text = (currentUser.Name);

            // PropertyChanged and RefreshChanged share one handler, which switches on the property
            // name, so both events can carry the same names.
            CurrentPortal.Instance.PropertyChanged += new PropertyChangedEventHandler(CurrentPortal_PorpertyChanged);
            CurrentPortal.Instance.RefreshChanged += new PropertyChangedEventHandler(CurrentPortal_PorpertyChanged);
            proxy.SaveScriptCompleted += new EventHandler<SaveScriptCompletedEventArgs>(Proxy_SaveScriptCompleted);
            proxy.GetCurrentUserConfigCompleted += new EventHandler<GetCurrentUserConfigCompletedEventArgs>(proxy_GetCurrentUserConfigCompleted);
            LayoutRoot.SizeChanged += new SizeChangedEventHandler(LayoutRoot_SizeChanged);
            Link2.Click += new RoutedEventHandler(Link2_Click);

            // UserWidgets must hold at least one entry here, since index 0 is read without a
            // check; ActivateAdmin above already read that same entry.
            CurrentPortal.Instance.CurrentWidget = currentUser.UserWidgets[0];

            // Reads the browser body's clientWidth through the HTML bridge and applies the same
            // 1024-pixel narrow cap as LayoutRoot_SizeChanged, before any resize event has fired.
            double appWidth = (double)((ScriptObject)HtmlPage.Document.Body).GetProperty("clientWidth");

            if (appWidth <= 1024)
                PagesListBox.MaxWidth = 310;
        }

        /// <summary>
        /// Handles the reply to the asynchronous config reload started by ReloadAll or
        /// RefreshPortal. It stores the result in both the CurrentUser singleton and currentUser.
        /// It then rebuilds PagesListBox from pages or widgets according to SelectedNavPage, and
        /// does nothing to the list for views other than Pages, Widgets and Config.
        /// </summary>
        void proxy_GetCurrentUserConfigCompleted(object sender, GetCurrentUserConfigCompletedEventArgs e)
        {
            CurrentUser.Instance.CurrentUserInfo = e.Result;
            currentUser = e.Result;

            if (CurrentPortal.Instance.SelectedNavPage == "Pages")
            {
                // The old index is kept across Clear so the same position can be reselected. For
                // example, with entry 3 selected and a reply holding only 2 pages, 3 < 2 fails and
                // the selection falls back to 0.
                int save = PagesListBox.SelectedIndex;

                PagesListBox.Items.Clear();

                foreach (PBPage Page in CurrentUser.Instance.CurrentUserInfo.UserPages)
                {
                    // Page entries use font size 18, while widget entries keep the default size.
                    PagesListBox.Items.Add(new ComboBoxItem { Content = new TextBlock { Text = Page.Name, FontSize = 18 } });
                }

                if (save < PagesListBox.Items.Count)
                {
                    PagesListBox.SelectedIndex = save;
                }
                else
                {
                    PagesListBox.SelectedIndex = 0;
                }
            }
            else
                if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
                {
                    int save = PagesListBox.SelectedIndex;

                    PagesListBox.Items.Clear();

                    foreach (PBWidget Widget in CurrentUser.Instance.CurrentUserInfo.UserWidgets)
                    {
                        PagesListBox.Items.Add(new ComboBoxItem { Content = new TextBlock { Text = Widget.Name } });
                    }

                    if (save < PagesListBox.Items.Count)
                    {
                        PagesListBox.SelectedIndex = save;
                    }
                    else
                    {
                        PagesListBox.SelectedIndex = 0;
                    }
                }
                else
                    if (CurrentPortal.Instance.SelectedNavPage == "Config")
                    {
                        // On the Config view, the list is rebuilt for whichever of Pages or
                        // Widgets was visited last, and always selects the first entry.
                        // UpdateLayout forces an immediate measure and arrange; any other
                        // LastNavPageVisited value leaves the list as it is.
                        if (CurrentPortal.Instance.LastNavPageVisited == "Pages")
                        {
                            PagesListBox.Items.Clear();

                            foreach (PBPage Page in CurrentUser.Instance.CurrentUserInfo.UserPages)
                            {
                                PagesListBox.Items.Add(new ComboBoxItem { Content = new TextBlock { Text = Page.Name, FontSize = 18 } });
                            }

                            PagesListBox.SelectedIndex = 0;

                            PagesListBox.UpdateLayout();
                        }
                        else
                            if (CurrentPortal.Instance.LastNavPageVisited == "Widgets")
                            {
                                PagesListBox.Items.Clear();

                                foreach (PBWidget Widget in CurrentUser.Instance.CurrentUserInfo.UserWidgets)
                                {
                                    PagesListBox.Items.Add(new ComboBoxItem { Content = new TextBlock { Text = Widget.Name } });
                                }

                                PagesListBox.SelectedIndex = 0;

                                PagesListBox.UpdateLayout();
                            }
                    }
        }

        /// <summary>
        /// Only the four property names in the switch have an effect; any other name raised by
        /// either CurrentPortal event falls through untouched.
        /// </summary>
        private void CurrentPortal_PorpertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // For Widgets, the user label shrinks to 11 and the list spans two grid columns.
                // For Pages, the admin and impersonation fields are hidden, size 14 and "Welcome,
                // " are restored and the list is limited to one column. The Widgets branch does
                // not make those hidden fields visible again.
                case "SelectedPage":
                    if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
                    {
                        InfoUserNameText.FontSize = 11;
                        InfoUserNameText.Text = "User: ";
                        InfoUserName.FontSize = 11;
                        PagesListBox.SetValue(Grid.ColumnProperty, 0);
                        PagesListBox.SetValue(Grid.ColumnSpanProperty, 2);
                    }
                    else
                        if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                        {
                            InfoAdminRightText.Visibility = Visibility.Collapsed;
                            InfoAdminRight.Visibility = Visibility.Collapsed;
                            InfoImpersonateText.Visibility = Visibility.Collapsed;
                            InfoImpersonate.Visibility = Visibility.Collapsed;
                            InfoUserNameText.FontSize = 14;
                            InfoUserNameText.Text = "Welcome, ";
                            InfoUserName.FontSize = 14;
                            PagesListBox.SetValue(Grid.ColumnProperty, 0);
                            PagesListBox.SetValue(Grid.ColumnSpanProperty, 1);
                        }
                    break;
                // The TextBlocks from CurrentPortal.ItemsList are added to the list as they are,
                // and then a selection is restored according to the view.
                case "ItemsList":
                    PagesListBox.Items.Clear();
                    foreach (TextBlock Item in CurrentPortal.Instance.ItemsList)
                        PagesListBox.Items.Add(Item);

                    // A remembered widget index of 0 skips this branch and reaches the final else,
                    // which selects 0 anyway. With LastWidgetSelected 2, index 2 is selected and
                    // SelectedOrder becomes 2. On Pages, LastPageSelected is restored in both
                    // branches, and SelectedOrder is written back only when it was non-zero.
                    if (CurrentPortal.Instance.SelectedNavPage == "Widgets" && CurrentPortal.Instance.LastWidgetSelected > 0)
                    {
                        PagesListBox.SelectedIndex = CurrentPortal.Instance.LastWidgetSelected;
                        CurrentPortal.Instance.SelectedOrder = PagesListBox.SelectedIndex;
                    }
                    else
                        if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                    {
                        if (CurrentPortal.Instance.SelectedOrder != 0)
                        {
                            PagesListBox.SelectedIndex = CurrentPortal.Instance.LastPageSelected;
                            CurrentPortal.Instance.SelectedOrder = PagesListBox.SelectedIndex;
                        }
                        else
                            PagesListBox.SelectedIndex = CurrentPortal.Instance.LastPageSelected;
                    }
                    else
                        PagesListBox.SelectedIndex = 0;

                    break;
                // Acts only when ReloadAll is true: it starts the config reload and sets the flag
                // back to false, so the flag serves as a one-shot request.
                case "ReloadAll":
                    if (CurrentPortal.Instance.ReloadAll == true)
                    {
                        proxy.GetCurrentUserConfigAsync();
                        CurrentPortal.Instance.ReloadAll = false;
                    }
                    break;
                // When LiveRefresh is switched off, the status text and the menu item return to
                // "Live Update". Switching it on changes nothing here, because MenuUpdate_Click
                // sets its own look.
                case "LiveRefresh":
                    if (CurrentPortal.Instance.LiveRefresh == false)
                    {
                        StatusBarState.Instance.StatusBar = "Ready";
                        MenuUpdate.FontWeight = FontWeights.Normal;
                        MenuUpdate.Header = "Live Update";
                    }
                    break;
            }
        }

        /// <summary>
        /// Link2 is enabled only for admins, as set in ActivateAdmin. It turns the navigation bar
        /// dark green, stops live update if it is on, and disables every top menu item and the
        /// list; they stay disabled until Link1_Click or Link4_Click enables them.
        /// </summary>
        private void Link2_Click(object sender, RoutedEventArgs e)
        {
            NavigationGrid.Background = new SolidColorBrush(ColorConverter.GetColor("DarkGreen"));

            if (CurrentPortal.Instance.LiveRefresh == true)
            {
                StatusBarState.Instance.StatusBar = "Ready";
                CurrentPortal.Instance.LiveRefresh = false;
                MenuUpdate.FontWeight = FontWeights.Normal;
                MenuUpdate.Header = "Live Update";
            }

            // Every direct child of TopMenu.Items is cast to AgMenuItem by the foreach, so a child
            // of any other type throws here.
            foreach (AgMenuItem item in TopMenu.Items)
            {
                item.IsEnabled = false;
            }
            PagesListBox.IsEnabled = false;
            TopMenu.UpdateLayout();
        }

        /// <summary>
        /// Same lock-down as Link2_Click but with a black navigation bar, and it is not tied to the
        /// admin check.
        /// </summary>
        private void Link3_Click(object sender, RoutedEventArgs e)
        {
            NavigationGrid.Background = new SolidColorBrush(ColorConverter.GetColor("Black"));

            if (CurrentPortal.Instance.LiveRefresh == true)
            {
                StatusBarState.Instance.StatusBar = "Ready";
                CurrentPortal.Instance.LiveRefresh = false;
                MenuUpdate.FontWeight = FontWeights.Normal;
                MenuUpdate.Header = "Live Update";
            }

            foreach (AgMenuItem item in TopMenu.Items)
            {
                item.IsEnabled = false;
            }
            PagesListBox.IsEnabled = false;
            TopMenu.UpdateLayout();
        }

        /// <summary>
        /// Shows or hides the admin-only UI from currentUser.IsAdmin. For admins, the info fields
        /// show IsAdmin and IsImpersonated of UserWidgets[0], the widget the constructor then makes
        /// current, so the list must not be empty.
        /// </summary>
        private void ActivateAdmin()
        {
            if (!currentUser.IsAdmin)
            {
                Link2.IsEnabled = false;

                InfoAdminRight.Visibility = Visibility.Collapsed;
                InfoAdminRightText.Visibility = Visibility.Collapsed;

                InfoImpersonate.Visibility = Visibility.Collapsed;
                InfoImpersonateText.Visibility = Visibility.Collapsed;
            }
            else
            {
                Link2.IsEnabled = true;

                InfoAdminRight.Visibility = Visibility.Visible;
                InfoAdminRightText.Visibility = Visibility.Visible;

                InfoImpersonate.Visibility = Visibility.Visible;
                InfoImpersonateText.Visibility = Visibility.Visible;

                InfoAdminRight.Text = currentUser.UserWidgets[0].IsAdmin.ToString();
                InfoImpersonate.Text = currentUser.UserWidgets[0].IsImpersonated.ToString();
            }
        }

        void LayoutRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The narrow layout caps the list at 310 and shows the horizontal scroll bar. The wide
            // layout hides the scroll bar and lets the list grow up to the browser body's
            // clientWidth. The switch uses LayoutRoot's width, whereas the constructor uses the
            // body's width.
            if (LayoutRoot.ActualWidth <= 1024)
            {
                PagesListBox.MaxWidth = 310;
                MainScroll.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            }
            else
            {
                MainScroll.HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Hidden;
                PagesListBox.MaxWidth = (double)((ScriptObject)HtmlPage.Document.Body).GetProperty("clientWidth");
            }
        }

        /// <summary>
        /// Runs when SaveScriptAsync completes, which MenuSave_Click calls only for widgets. It
        /// replaces the generic "ScriptSaved" status with a yellow "Script Saved" bar.
        /// </summary>
        private void Proxy_SaveScriptCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            StatusBar.Text = "Script Saved";
            StatusBar.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
            // The page widgets keep their own Source and back-config: MenuSave has already copied
            // the saved code into them.

        }

        /// <summary>
        /// On PageObject, live update is stopped, and the admin fields follow the new current
        /// widget. MenuEdit and MenuSave are shown only when that widget's IsAdmin is true.
        /// </summary>
        private void CurrentWidget_PageChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "PageObject":
                    CurrentPortal.Instance.LiveRefresh = false;
                    MenuUpdate.FontWeight = FontWeights.Normal;
                    MenuUpdate.Header = "Live Update";
                    InfoAdminRight.Text = CurrentPortal.Instance.CurrentWidget.IsAdmin.ToString();
                    InfoImpersonate.Text = CurrentPortal.Instance.CurrentWidget.IsImpersonated.ToString();
                    if (!CurrentPortal.Instance.CurrentWidget.IsAdmin)
                    {
                        MenuEdit.Visibility = Visibility.Collapsed;
                        MenuSave.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        MenuEdit.Visibility = Visibility.Visible;
                        MenuSave.Visibility = Visibility.Visible;
                    }
                    break;
                case "LiveRefresh":
                    if (CurrentPortal.Instance.LiveRefresh == false)
                    {
                        MenuUpdate.FontWeight = FontWeights.Normal;
                        MenuUpdate.Header = "Live Update";
                    }
                    break;
                // A null message is not equal to string.Empty, so it also shows the orange "Script
                // Error" state; only an empty string returns the bar to green "Ready".
                case "ErrorMessage":
                    if (CurrentPortal.Instance.ErrorMessage != string.Empty)
                    {
                        StatusBar.Text = "Script Error";
                        StatusBar.Background = new SolidColorBrush(Colors.Orange);
                    }
                    else
                    {
                        StatusBar.Text = "Ready";
                        StatusBar.Background = new SolidColorBrush(ColorConverter.GetColor("LightGreen"));
                    }
                    break;
                // Starts a config reload, whose reply is handled by
                // proxy_GetCurrentUserConfigCompleted.
                case "RefreshPortal":
                    proxy.GetCurrentUserConfigAsync();
                    break;
            }
        }

        /// <summary>
        /// Compares each HyperlinkButton's NavigateUri with the new frame URI by full string form,
        /// and marks the match ActiveLink and every other button InactiveLink. Children that are
        /// not HyperlinkButtons, or have no NavigateUri, are skipped.
        /// </summary>
        private void ContentFrame_Navigated(object sender, NavigationEventArgs e)
        {
            foreach (UIElement child in LinksStackPanel.Children)
            {
                HyperlinkButton hb = child as HyperlinkButton;
                if (hb != null && hb.NavigateUri != null)
                {
                    if (hb.NavigateUri.ToString().Equals(e.Uri.ToString()))
                    {
                        VisualStateManager.GoToState(hb, "ActiveLink", true);
                    }
                    else
                    {
                        VisualStateManager.GoToState(hb, "InactiveLink", true);
                    }
                }
            }
        }

        // If an error occurs during navigation, show an error window
        private void ContentFrame_NavigationFailed(object sender, NavigationFailedEventArgs e)
        {
            // Setting Handled keeps the failure from being raised further; the window is given the
            // URI that failed.
            e.Handled = true;
            var errorWin = new ErrorWindow(e.Uri);
            errorWin.Show();
        }

        #region Events

        /// <summary>
        /// Records the index in SelectedOrder, stops live update and shows "Refreshing" before
        /// looking at the view. On both views, an index of -1, such as after Items.Clear, makes no
        /// further change.
        /// </summary>
        private void PagesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            CurrentPortal.Instance.SelectedOrder = PagesListBox.SelectedIndex;
            CurrentPortal.Instance.LiveRefresh = false;
            StatusBarState.Instance.StatusBar = "Refreshing";

            if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
            {
                if (PagesListBox.SelectedIndex != -1)
                {
                    // The list index goes straight into UserWidgets, so an entry past the end of
                    // that list throws.
                    CurrentPortal.Instance.CurrentWidget = currentUser.UserWidgets[PagesListBox.SelectedIndex];
                    CurrentPortal.Instance.LastWidgetSelected = PagesListBox.SelectedIndex;
                }
            }
            else
                if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                {
                    if (PagesListBox.Items != null)
                    {
                        if (PagesListBox.SelectedIndex != -1)
                        {
                            CurrentPortal.Instance.LastPageSelected = PagesListBox.SelectedIndex;
                            CurrentPortal.Instance.CurrentPage = currentUser.UserPages[PagesListBox.SelectedIndex];
                            // ContentFrame must be hosting a Pages view while the Pages nav is
                            // active, or this cast throws. CurrentPage is assigned before
                            // LoadPageWidgets is called.
                            Pages page = (Pages)(ContentFrame.Content);
                            CurrentPortal.Instance.CurrentPage = currentUser.UserPages[PagesListBox.SelectedIndex];
                            page.LoadPageWidgets();
                        }
                    }
                }
        }

        /// <summary>
        /// Toggles CurrentPortal.EditMode only when the view is Pages or Widgets. On any other
        /// view, the read yields false and no branch writes, so EditMode is left unchanged.
        /// </summary>
        private void MenuEdit_Click(object sender, EventArgs e)
        {
            StatusBarState.Instance.StatusBar = "Ready";

            bool MenuEditSender = false;

            if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                MenuEditSender = CurrentPortal.Instance.EditMode;
            else if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
                MenuEditSender = CurrentPortal.Instance.EditMode;

            if (!MenuEditSender)
            {
                if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                    CurrentPortal.Instance.EditMode = true;
                else if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
                    CurrentPortal.Instance.EditMode = true;
            }

            else
            {
                if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                    CurrentPortal.Instance.EditMode = false;
                else if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
                    CurrentPortal.Instance.EditMode = false;
            }
        }

        /// <summary>
        /// The stored FullScreenMode flag, not the host's IsFullScreen, decides which way to
        /// switch, and the two are set together.
        /// </summary>
        private void FullScreen_Click(object sender, EventArgs e)
        {
            if (CurrentPortal.Instance.FullScreenMode == false)
            {
                Application.Current.Host.Content.IsFullScreen = true;
                CurrentPortal.Instance.FullScreenMode = true;

            }

            else
            {
                Application.Current.Host.Content.IsFullScreen = false;
                CurrentPortal.Instance.FullScreenMode = false;

            }
        }

        /// <summary>
        /// Starting live update makes the item bold with "Stop Update" and, on Pages, calls Refresh
        /// on the hosted view. Stopping it overwrites the "Updating" status with "Ready" and
        /// restores "Live Update".
        /// </summary>
        private void MenuUpdate_Click(object sender, EventArgs e)
        {
            StatusBarState.Instance.StatusBar = "Updating";

            if (CurrentPortal.Instance.LiveRefresh == false)
            {
                MenuUpdate.FontWeight = FontWeights.Black;
                MenuUpdate.Header = "Stop Update";
                CurrentPortal.Instance.LiveRefresh = true;
                if (CurrentPortal.Instance.SelectedNavPage == "Pages")
                {
                    Pages page = (Pages)(ContentFrame.Content);
                    page.Refresh();
                }
            }

            else
            {
                StatusBarState.Instance.StatusBar = "Ready";
                CurrentPortal.Instance.LiveRefresh = false;
                MenuUpdate.FontWeight = FontWeights.Normal;
                MenuUpdate.Header = "Live Update";
            }
        }

        /// <summary>
        /// Inverting Refresh means every click produces a value different from the last one,
        /// whatever that was. On Pages, the hosted view is also refreshed directly.
        /// </summary>
        private void MenuRefresh_Click(object sender, EventArgs e)
        {

            StatusBarState.Instance.StatusBar = "Refreshing";

            CurrentPortal.Instance.Refresh = !CurrentPortal.Instance.Refresh;

            if (CurrentPortal.Instance.SelectedNavPage == "Pages")
            {
                Pages page = (Pages)(ContentFrame.Content);
                page.Refresh();
            }
        }

        /// <summary>
        /// Renders LayoutRoot into a 256 by 192 JPEG thumbnail and saves it with the current widget
        /// or page, depending on the view.
        /// </summary>
        private void MenuSave_Click(object sender, EventArgs e)
        {


            // The snapshot is taken before the save call so the thumbnail goes out with the widget
            // or page; an ActualWidth or ActualHeight of zero gives a divide by zero in the scale
            // below.
            WriteableBitmap thumbnail = new WriteableBitmap(256, 192);

            // The scale maps the whole layout into the bitmap. For example, a 1280 by 960
            // LayoutRoot gives 0.2 on both axes, while a layout that is not 4:3 is stretched
            // unevenly.
            ScaleTransform st = new ScaleTransform();
            st.ScaleX = 256 / LayoutRoot.ActualWidth;
            st.ScaleY = 192 / LayoutRoot.ActualHeight;

            // LayoutRoot is in the visual tree, so it is laid out and drawn with the transform
            // straight into the reduced copy; an Image of a full-size render, in no tree and never
            // measured or arranged, would draw nothing.
            thumbnail.Render(LayoutRoot, st);
            // Invalidate makes the rendered pixels available in the bitmap before it is encoded.
            thumbnail.Invalidate();

            // The encoded string becomes the Snapshot of whichever item is saved below.
            string base64Jpeg = byteConverter.GetBase64Jpg(thumbnail);

            if (CurrentPortal.Instance.SelectedNavPage == "Widgets")
            {
                CurrentPortal.Instance.CurrentWidget.Snapshot = base64Jpeg;

                proxy.SaveScriptAsync(CurrentPortal.Instance.CurrentWidget);

                // Matching is by Name alone, so every widget of that name on every page of the
                // user gets the new Code. The Snapshot and other fields are not copied.
                foreach (PBPage page in CurrentUser.Instance.CurrentUserInfo.UserPages)
                {
                    foreach (PBWidget wdt in page.WidgetList)
                    {
                        if (wdt.Name == CurrentPortal.Instance.CurrentWidget.Name)
                            wdt.Code = CurrentPortal.Instance.CurrentWidget.Code;
                    }
                }
            }

            else if (CurrentPortal.Instance.SelectedNavPage == "Pages")
            {
                CurrentPortal.Instance.CurrentPage.Snapshot = base64Jpeg;

                // Only SaveScript's completion updates StatusBar in this class, so a page save
                // gets just the "ScriptSaved" status set below.
                proxy.SavePageAsync(CurrentPortal.Instance.CurrentPage);
            }

            // Set as soon as the call is issued, before the service has answered.
            StatusBarState.Instance.StatusBar = "ScriptSaved";
        }

        /// <summary>
        /// Reverses Link2_Click and Link3_Click by re-enabling every top menu item and the list,
        /// with a dark blue bar. Link4_Click does the same with a black bar.
        /// </summary>
        private void Link1_Click(object sender, RoutedEventArgs e)
        {
            foreach (AgMenuItem item in TopMenu.Items)
            {
                item.IsEnabled = true;
            }
            NavigationGrid.Background = new SolidColorBrush(ColorConverter.GetColor("DarkBlue"));
            PagesListBox.IsEnabled = true;
        }

        private void Link4_Click(object sender, RoutedEventArgs e)
        {
            foreach (AgMenuItem item in TopMenu.Items)
            {
                item.IsEnabled = true;
            }
            PagesListBox.IsEnabled = true;
            NavigationGrid.Background = new SolidColorBrush(ColorConverter.GetColor("Black"));
        }

        /// <summary>
        /// Flips PageSelectorClicked between true and false on each click.
        /// </summary>
        private void PageSelectorButton_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPortal.Instance.PageSelectorClicked == false)
                CurrentPortal.Instance.PageSelectorClicked = true;
            else
                CurrentPortal.Instance.PageSelectorClicked = false;
        }

        /// <summary>
        /// Toggles DebugMode and mirrors its state in the menu item's header and font weight.
        /// </summary>
        private void DebugButton_Click(object sender, EventArgs e)
        {
            if (CurrentPortal.Instance.DebugMode == false)
            {
                CurrentPortal.Instance.DebugMode = true;
                DebugButton.FontWeight = FontWeights.Black;
                DebugButton.Header = "Debug ON";
            }

            else
            {
                CurrentPortal.Instance.DebugMode = false;
                DebugButton.FontWeight = FontWeights.Normal;
                DebugButton.Header = "Debug OFF";
            }
        }

        #endregion Events

    }
}
