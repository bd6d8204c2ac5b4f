/*
 * Lets an administrator edit the portal's widgets, pages and super-admin list in a working copy
 * and send it back to the PowerShell service in parts. The constructor attaches handlers for the
 * service's completion events and the editors' change events. CheckAdmin then either blocks a
 * non-admin or starts LoadConfigAsync. That load's completion fills the widget and page lists and
 * chains LoadSuperAdminsAsync, whose completion finally reveals the tabs. Widget and page edits
 * change currentConfig in place and then rebuild the affected list box from it, so list indexes
 * double as collection indexes. Text boxes turn yellow while they differ from a baseline captured
 * on selection, and the widget and page saves each send only their own list, with the completion
 * handlers pushing the result into the shared CurrentUser and CurrentPortal state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using PoshBoard.Silverlight.PowerShellServiceReference;
using PoshBoard.UIClasses;


namespace PoshBoard.Silverlight.Views
{
    public partial class Config : Page
    {
        /// <summary>
        /// Read once in the constructor into proxy, which then carries every load and save call
        /// made by this page.
        /// </summary>
        PowerShellProxy proxyRef = new PowerShellProxy();
        PowerShellServiceClient proxy;
        /// <summary>
        /// Working copy of the whole configuration, null until LoadConfigCompleted arrives. Edits
        /// change its lists in place, and list box indexes are used directly as indexes into
        /// PoshBoardWidgets and PoshBoardPages, so every rebuild must add items in collection
        /// order.
        /// </summary>
        PBConfiguration currentConfig;
        /// <summary>
        /// Baselines for the widget editors, captured in WidgetsList_SelectionChanged and after
        /// each Set or Update click. The TextChanged handlers compare the box text against them to
        /// decide whether a box is marked yellow and its button enabled.
        /// </summary>
        string originalHeight;
        string originalScript;
        string originalPageName;
        /// <summary>
        /// Captured once from CurrentUser in the constructor. CurrentUserInfo can later be replaced
        /// with a new object, after which this field and the singleton no longer point at the same
        /// user.
        /// </summary>
        PBUser currentUser;
        string refPageHeight;
        /// <summary>
        /// Baseline for PageName, taken from the selected page in PagesList_SelectionChanged and
        /// after a rename; PageGlobalName_TextChanged compares against it.
        /// </summary>
        string refPageName;

        /// <summary>
        /// Serves only as a carrier for the super-admin access list, which is what
        /// SaveSuperAdminsAsync receives. Its Accesses list is created in CheckAdmin and refilled
        /// from the service after each save.
        /// </summary>
        PBWidget currentAdminAccessList = new PBWidget();

        public Config()
        {
            InitializeComponent();
            // The tabs stay hidden until the super-admin list has loaded, which is the last step
            // of the startup chain.
            ConfigTabs.Visibility = Visibility.Collapsed;
            currentUser = CurrentUser.Instance.CurrentUserInfo;


            proxy = proxyRef.Proxy;
            // Every handler is attached before CheckAdmin starts the first asynchronous call, so
            // no completion can arrive unhandled.
            proxy.LoadConfigCompleted += new EventHandler<LoadConfigCompletedEventArgs>(Proxy_LoadConfigCompleted);
            proxy.SaveConfigCompleted += proxy_SaveConfigCompleted;
            proxy.SaveWidgetsCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(proxy_SaveWidgetsConfigCompleted);
            HeightSetter.TextChanged += new TextChangedEventHandler(HeightSetter_TextChanged);
            PageScript.TextChanged += new TextChangedEventHandler(PageScript_TextChanged);
            // WidgetName edits are handled by PageName_TextChanged, and PageName edits by
            // PageGlobalName_TextChanged.
            WidgetName.TextChanged += new TextChangedEventHandler(PageName_TextChanged);
            PageName.TextChanged += new TextChangedEventHandler(PageGlobalName_TextChanged);
            proxy.LoadSuperAdminsCompleted += new EventHandler<LoadSuperAdminsCompletedEventArgs>(Proxy_LoadSuperAdminsCompleted);
            proxy.SaveSuperAdminsCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Proxy_SaveSuperAdminsCompleted);
            proxy.SavePagesCompleted += new EventHandler<System.ComponentModel.AsyncCompletedEventArgs>(Proxy_SavePagesCompleted);
            ConfigTabs.SelectionChanged += new SelectionChangedEventHandler(ConfigTabs_SelectionChanged);

            CheckAdmin();
        }

        /// <summary>
        /// On success the saved widget list becomes the current user's widgets and the portal's
        /// configuration, and the portal's widget selection returns to the first entry. On failure
        /// the error is shown and no shared state is touched.
        /// </summary>
        void proxy_SaveWidgetsConfigCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
                return;
            }
            CurrentUser.Instance.CurrentUserInfo.UserWidgets = currentConfig.PoshBoardWidgets;
            CurrentPortal.Instance.LastWidgetSelected = 0;
            StatusBarState.Instance.StatusBar = "SaveComplete";
            CurrentPortal.Instance.PoshBoardConfiguration = currentConfig;
            PBUser ByPassSave = new PBUser();
            ByPassSave.UserWidgets = currentConfig.PoshBoardWidgets;
            ByPassSave.UserPages = currentConfig.PoshBoardPages;
        }

        /// <summary>
        /// Unlike the other save handlers, this one does not look at e.Error. It replaces the
        /// shared CurrentUserInfo with a new PBUser on which only the widgets and pages are set.
        /// </summary>
        void proxy_SaveConfigCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            StatusBarState.Instance.StatusBar = "SaveComplete";
            CurrentPortal.Instance.PoshBoardConfiguration = currentConfig;
            PBUser ByPassSave = new PBUser();
            ByPassSave.UserWidgets = currentConfig.PoshBoardWidgets;
            ByPassSave.UserPages = currentConfig.PoshBoardPages;
            CurrentUser.Instance.CurrentUserInfo = ByPassSave;
        }

        /// <summary>
        /// Writes the saved pages to both currentUser and the singleton's CurrentUserInfo, because
        /// the two may be different objects once CurrentUserInfo has been replaced. The portal's
        /// page selection is reset to the first page.
        /// </summary>
        void Proxy_SavePagesCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
                return;
            }
            StatusBarState.Instance.StatusBar = "SaveComplete";
            currentUser.UserPages =  currentConfig.PoshBoardPages;
            CurrentUser.Instance.CurrentUserInfo.UserPages = currentConfig.PoshBoardPages;
            CurrentPortal.Instance.LastPageSelected = 0;
        }

        /// <summary>
        /// Marks PageName yellow and enables ChangeName whenever its text differs from refPageName.
        /// Typing the original name back returns the box to white and disables the button.
        /// </summary>
        void PageGlobalName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (PageName.Text != refPageName)
            {
                PageName.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
                ChangeName.IsEnabled = true;
            }
            else
            {
                PageName.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
                ChangeName.IsEnabled = false;
            }
        }

        /// <summary>
        /// Gatekeeper for the page: only an admin triggers any service call.
        /// </summary>
        private void CheckAdmin()
        {
            if (!currentUser.IsAdmin)
            {
                // A non-admin sees only the message. No load is started, so currentConfig stays
                // null and the tabs are never shown.
                LayoutRoot.Children.Clear();
                LayoutRoot.Children.Add(new TextBlock{Text = "Not An Admin ! Go Away !", FontSize = 24, HorizontalAlignment = HorizontalAlignment.Center});
            }
            else
            {
                proxy.LoadConfigAsync();
                // Created here so that Proxy_LoadSuperAdminsCompleted can clear and refill it. The
                // config load answers first and only then requests the admins.
                currentAdminAccessList.Accesses = new List<Access>();
            }
        }

        /// <summary>
        /// Tells the shared portal state that the Config navigation entry is the active one.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            CurrentPortal.Instance.SelectedNavPage = "Config";
        }

        /// <summary>
        /// A save is followed by a full reload, so the list box and currentAdminAccessList show
        /// what the service now holds rather than the local edit.
        /// </summary>
        void Proxy_SaveSuperAdminsCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            proxy.LoadSuperAdminsAsync();
        }

        /// <summary>
        /// Replaces the local admin list with the service's result and shows each entry as "name
        /// (member type)". The list box and currentAdminAccessList are filled in the same order, so
        /// RemoveAdmin_Click can use one index for both. Hiding the loader and showing the tabs
        /// here ends the startup sequence.
        /// </summary>
        void Proxy_LoadSuperAdminsCompleted(object sender, LoadSuperAdminsCompletedEventArgs e)
        {
            SuperAdminsList.Items.Clear();
            currentAdminAccessList.Accesses.Clear();
            foreach (Access a in e.Result)
            {
                currentAdminAccessList.Accesses.Add(a);
                SuperAdminsList.Items.Add(new ListBoxItem { Content = a.AccessName + " (" + a.AccessMemberType + ")" });
            }
            SuperAdminsList.SelectedIndex = 0;
            Loader.Visibility = Visibility.Collapsed;
            ConfigTabs.Visibility = Visibility.Visible;
        }

        

        /// <summary>
        /// Watches WidgetName, the selected widget's name box. Any difference from originalPageName
        /// enables both UpdatePage and CreatePortal, and matching text disables both.
        /// </summary>
        void PageName_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (WidgetName.Text != originalPageName)
            {
                WidgetName.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
                UpdatePage.IsEnabled = true;
                CreatePortal.IsEnabled = true;
            }
            else
            {
                WidgetName.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
                UpdatePage.IsEnabled = false;
                CreatePortal.IsEnabled = false;
            }
        }

        /// <summary>
        /// Applies the same marking rule to the widget script box, comparing it against
        /// originalScript.
        /// </summary>
        void PageScript_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (PageScript.Text != originalScript)
            {
                PageScript.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
                SetScript.IsEnabled = true;
            }
            else
            {
                PageScript.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
                SetScript.IsEnabled = false;
            }
        }

        /// <summary>
        /// Compares raw text, not a parsed number, so "050" against a stored height of 50 still
        /// counts as changed.
        /// </summary>
        void HeightSetter_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (HeightSetter.Text != originalHeight.ToString())
            {
                HeightSetter.Background = new SolidColorBrush(ColorConverter.GetColor("Yellow"));
                SetHeight.IsEnabled = true;
            }
            else
            {
                HeightSetter.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
                SetHeight.IsEnabled = false;
            }
        }

        /// <summary>
        /// Fills WidgetsList and PagesList in collection order so their indexes match
        /// currentConfig. Selecting the first entry of each loads the editors through the
        /// SelectionChanged handlers, and the super-admin load is started last.
        /// </summary>
        void Proxy_LoadConfigCompleted(object sender, LoadConfigCompletedEventArgs e)
        {
            WidgetsList.Items.Clear();
            PagesList.Items.Clear();
            currentConfig = e.Result;
            foreach (PBWidget w in currentConfig.PoshBoardWidgets)
            {
                WidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
                // AllWidgetList is filled here and again each time the Pages tab is selected
                // (ConfigTabs_SelectionChanged), so it follows the Widgets tab's changes.
                AllWidgetList.Items.Add(new ComboBoxItem { Content = w.Name });
            }
            WidgetsList.SelectedIndex = 0;
            AllWidgetList.SelectedIndex = 0;
            // PagesList is filled with ComboBoxItem objects here but with ListBoxItem elsewhere.
            // PagesList_SelectionChanged casts to ListBoxItem, which ComboBoxItem derives from in
            // Silverlight.
            foreach (PBPage w in currentConfig.PoshBoardPages)
            {
                PagesList.Items.Add(new ComboBoxItem { Content = w.Name });
            }
            PagesList.SelectedIndex = 0;
            // Chained here rather than started in the constructor, so the tabs become visible only
            // after both loads have completed.
            proxy.LoadSuperAdminsAsync();
            
           
        }

        /// <summary>
        /// Tab 0 is the Pages tab: its widget picker is refilled from the widgets as they are now.
        /// A selection made before the configuration has arrived is left to the load, which fills it.
        /// </summary>
        void ConfigTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (ConfigTabs.SelectedIndex == 0 && currentConfig != null)
            {
                // The picker is cleared first, unlike the fill in Proxy_LoadConfigCompleted, so
                // switching tabs repeatedly does not duplicate its entries.
                AllWidgetList.Items.Clear();
                foreach (PBWidget w in currentConfig.PoshBoardWidgets)
                {
                    AllWidgetList.Items.Add(new ComboBoxItem { Content = w.Name });
                }
                AllWidgetList.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Loads the selected widget into the editors. The baselines are stored before the boxes
        /// are written, so the TextChanged events raised by those writes find each text equal to
        /// its baseline and leave the boxes white with their buttons disabled. Index -1 occurs
        /// whenever WidgetsList is cleared for a rebuild and is ignored.
        /// </summary>
        private void WidgetsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (WidgetsList.SelectedIndex != -1)
            {
                if (((ListBox)WidgetRights).Items.Count > 0)
                {
                    ((ListBox)WidgetRights).Items.Clear();
                }

                PBWidget currentWidgetRow = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex];
                // Height is kept as text so that HeightSetter_TextChanged can compare it with the
                // box directly.
                originalHeight = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Height.ToString();
                originalScript = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Code;
                originalPageName = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Name;


                if (currentWidgetRow.Accesses != null)
                {

                    foreach (Access current in currentWidgetRow.Accesses)
                    {
                        // Each right is shown as "name (member type,access
                        // type,impersonate,default,live refresh)" in Accesses order, so
                        // WidgetRights indexes also index Accesses.
                        string newRightName = current.AccessName + " (" + current.AccessMemberType + "," + current.AccessType + "," + current.AccessImpersonate + "," + current.AccessDefault + "," + current.AccessLiveRefresh + ")";
                        ((ListBox)WidgetRights).Items.Add(new ListBoxItem { Content = newRightName });
                    }
                    if (((ListBox)WidgetRights).Items.Count > 0)
                    {
                        ((ListBox)WidgetRights).SelectedIndex = 0;
                    }
                }
                // A null script is shown as an empty box.
                if (currentWidgetRow.Code != null)
                {
                    PageScript.Text = currentWidgetRow.Code;
                }
                else
                {
                    PageScript.Text = string.Empty;
                }
                HeightSetter.Text = currentWidgetRow.Height.ToString();
                ListBoxItem item = (ListBoxItem)WidgetsList.SelectedItem;
                WidgetName.Text = item.Content.ToString();
            }
        }

        /// <summary>
        /// Swaps the selected widget with the one above it in currentConfig, rebuilds the list and
        /// reselects it at its new index. Example: with [A, B, C] and B selected, the list becomes
        /// [B, A, C] with B at index 0. With the first entry selected, or nothing selected, nothing
        /// changes.
        /// </summary>
        private void UpPortal_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = WidgetsList.SelectedIndex;
            if (currentIndex > 0)
            {
                PBWidget current = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex];
                PBWidget next = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex - 1];
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex] = next;
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex - 1] = current;

                WidgetsList.Items.Clear();

                foreach (PBWidget row in currentConfig.PoshBoardWidgets)
                {

                    WidgetsList.Items.Add(new ListBoxItem { Content = row.Name });
                }
                WidgetsList.SelectedIndex = currentIndex - 1;
                var selectedItem = WidgetsList.SelectedItem;
                // Scrolls to the top and then to the moved item, with a layout pass after each, so
                // the rebuilt view ends positioned on the moved widget.
                WidgetsList.ScrollIntoView(WidgetsList.Items.First());
                WidgetsList.UpdateLayout();
                WidgetsList.ScrollIntoView(selectedItem);
                WidgetsList.UpdateLayout();

            }
        }
        /// <summary>
        /// Mirror of UpPortal_Click: the selected widget trades places with the one below it, and
        /// the last widget stays where it is. Example: [A, B, C] with index 1 selected becomes [A,
        /// C, B] with index 2 selected.
        /// </summary>
        private void DownPortal_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = WidgetsList.SelectedIndex;
            if (currentIndex < (currentConfig.PoshBoardWidgets.Count - 1))
            {
                PBWidget current = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex];
                PBWidget next = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex + 1];
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex] = next;
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex + 1] = current;                

                WidgetsList.Items.Clear();

                foreach (PBWidget row in currentConfig.PoshBoardWidgets)
                {

                    WidgetsList.Items.Add(new ListBoxItem { Content = row.Name });
                }

                WidgetsList.SelectedIndex = currentIndex + 1;

                var selectedItem = WidgetsList.SelectedItem;
                WidgetsList.ScrollIntoView(WidgetsList.Items.First());
                WidgetsList.UpdateLayout();
                WidgetsList.ScrollIntoView(selectedItem);
                WidgetsList.UpdateLayout();
            }
        }

        /// <summary>
        /// Only opens the confirmation popup; the removal itself happens in DeleteConfirm_Click.
        /// </summary>
        private void DeletePortal_Click(object sender, RoutedEventArgs e)
        {
            Warning.IsOpen = true;
        }
        /// <summary>
        /// Shared by the widget and page delete buttons, so the selected tab decides what is
        /// removed: 0 removes the selected page and 1 removes the selected widget. On any other tab
        /// nothing is removed, yet the popup still closes and the status still reports PageDeleted.
        /// </summary>
        private void DeleteConfirm_Click(object sender, RoutedEventArgs e)
        {
            switch (ConfigTabs.SelectedIndex)
            {
                case 0:
                    currentConfig.PoshBoardPages.RemoveAt(PagesList.SelectedIndex);
                    PagesList.Items.Clear();
                    foreach (PBPage p in currentConfig.PoshBoardPages)
                    {
                        PagesList.Items.Add(new ListBoxItem { Content = p.Name });
                    }
                    // After the last page is removed, the list stays empty with no selection.
                    if (PagesList.Items.Count > 0)
                    {
                        PagesList.SelectedIndex = 0; 
                    }
                    break;

                case 1:
                    // Only PoshBoardWidgets changes here, so a page WidgetList that holds this
                    // widget keeps its entry. The Pages tab picker follows on the next switch to
                    // that tab.
                    currentConfig.PoshBoardWidgets.RemoveAt(WidgetsList.SelectedIndex);
                    WidgetsList.Items.Clear();
                    foreach (PBWidget w in currentConfig.PoshBoardWidgets)
                    {
                        WidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
                    }
                    if (WidgetsList.Items.Count > 0)
                    {
                        WidgetsList.SelectedIndex = 0;
                    }
                    break;

            }
            Warning.IsOpen = false;
            StatusBarState.Instance.StatusBar = "PageDeleted";
        }
        /// <summary>
        /// Closes the popup without changing anything.
        /// </summary>
        private void DeleteAbort_Click(object sender, RoutedEventArgs e)
        {
            Warning.IsOpen = false;
        }

        /// <summary>
        /// Renames the selected widget and rebuilds the list. Selecting index 0 afterwards reloads
        /// the editors from the first widget through WidgetsList_SelectionChanged, so the renamed
        /// widget is shown only if it is the first one.
        /// </summary>
        private void UpdatePage_Click(object sender, RoutedEventArgs e)
        {
            currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Name = WidgetName.Text;

            WidgetsList.Items.Clear();

            foreach (PBWidget w in currentConfig.PoshBoardWidgets)
            {
                WidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
                
            }
            WidgetsList.SelectedIndex = 0;

            UpdatePage.IsEnabled = false;
            CreatePortal.IsEnabled = false;
            WidgetName.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
            // By now WidgetName holds the name loaded for the first widget, so this baseline
            // matches the box.
            originalPageName = WidgetName.Text;
        }

        /// <summary>
        /// Adds a widget named after WidgetName unless one of that name already exists, ignoring
        /// case. For example, "Disk" is refused when "DISK" exists, and the status then reports
        /// PageExists. The new widget gets one right: Everyone as a Group with Administrator
        /// access, AccessLiveRefresh "true" and both AccessImpersonate and AccessDefault "false".
        /// </summary>
        private void CreateWidget_Click(object sender, RoutedEventArgs e)
        {
            bool existing = false;
            foreach (PBWidget p in currentConfig.PoshBoardWidgets)
            {
                if (p.Name.ToLower() == WidgetName.Text.ToLower())
                {
                    existing = true;
                }
            }
            if (!existing)
            {
                PBWidget newWidget = new PBWidget();
                Access newAccess = new Access();
                newAccess.AccessName = "Everyone";
                newAccess.AccessMemberType = "Group";
                newAccess.AccessLiveRefresh = "true";
                newAccess.AccessImpersonate = "false";
                newAccess.AccessDefault = "false";
                newAccess.AccessType = "Administrator";
                newWidget.Accesses = new List<Access>();
                newWidget.Accesses.Add(newAccess);
                // As the service gives back a widget saved without code, snapshot or back-config.
                newWidget.Code = "";
                newWidget.Snapshot = "";
                newWidget.BackConfigItems = new List<PBBackConfigItem>();
                
                // The list is copied, cleared and refilled so the new widget goes first: [A, B]
                // plus C becomes [C, A, B]. WidgetsList is rebuilt to match, and index 0 selects
                // the new widget.
                List<PBWidget> existingWidget = currentConfig.PoshBoardWidgets.ToList();
                ((ListBox)WidgetRights).Items.Clear();
                currentConfig.PoshBoardWidgets.Clear();
                newWidget.Name = WidgetName.Text;
                currentConfig.PoshBoardWidgets.Add(newWidget);
                foreach (PBWidget w  in existingWidget)
                {
                    currentConfig.PoshBoardWidgets.Add(w);
                }

                WidgetsList.Items.Clear();

                foreach (PBWidget w in currentConfig.PoshBoardWidgets)
                {
                    WidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
                }
                WidgetsList.SelectedIndex = 0;
                ManageAccount.UpdateLayout();
            }
            else
            {
                StatusBarState.Instance.StatusBar = "PageExists";
            }
        }

        private void SetHeight_Click(object sender, RoutedEventArgs e)
        {
            // Text that is not a whole number, such as "12.5" or an empty box, is not set and
            // the box stays marked.
            int height;
            if (!int.TryParse(HeightSetter.Text, out height))
            {
                return;
            }
            HeightSetter.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
            // Stores the parsed number, so "050" is saved as 50 while the baseline keeps the text
            // "050".
            currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Height = height;
            StatusBarState.Instance.StatusBar = "HeightSet";
            originalHeight = HeightSetter.Text;
            SetHeight.IsEnabled = false;
        }

   

        /// <summary>
        /// Copies the selected right into the editors so it can be changed and added again. Member
        /// type and access type must match an item exactly, while impersonate, default and live
        /// refresh match ignoring case. When no item matches, that combo box keeps its previous
        /// selection.
        /// </summary>
        private void WidgetRights_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (((ListBox)WidgetRights).SelectedIndex != -1)
            {
                Access currentAccess = currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses[((ListBox)WidgetRights).SelectedIndex];
                AddName.Text = currentAccess.AccessName;
                foreach (ComboBoxItem item in AccessMemberType.Items)
                {
                    if ((string)item.Content == currentAccess.AccessMemberType)
                    {
                        AccessMemberType.SelectedItem = item;
                        AccessMemberType.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in AccessType.Items)
                {
                    if ((string)item.Content == currentAccess.AccessType)
                    {
                        AccessType.SelectedItem = item;
                        AccessType.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in AccessImpersonation.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessImpersonate.ToLower())
                    {
                        AccessImpersonation.SelectedItem = item;
                        AccessImpersonation.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in AccessDefault.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessDefault.ToLower())
                    {
                        AccessDefault.SelectedItem = item;
                        AccessDefault.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in AccessLiveRefresh.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessLiveRefresh.ToLower())
                    {
                        AccessLiveRefresh.SelectedItem = item;
                        AccessLiveRefresh.UpdateLayout();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The model entry is removed before the list item, because removing the selected list item
        /// changes SelectedIndex. Both removals rely on WidgetRights and Accesses being in the same
        /// order.
        /// </summary>
        private void RemoveRight_Click(object sender, RoutedEventArgs e)
        {
            if (((ListBox)WidgetRights).SelectedIndex != -1)
            {
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses.RemoveAt(((ListBox)WidgetRights).SelectedIndex);
                ((ListBox)WidgetRights).Items.RemoveAt(((ListBox)WidgetRights).SelectedIndex);
            }
        }

        /// <summary>
        /// Builds a right from the editors, so every combo box needs a selection. An existing right
        /// with the same name and member type, compared with case, is removed first. Re-adding
        /// "Everyone (Group)" with new settings therefore replaces the old entry, and the new entry
        /// always goes to the end.
        /// </summary>
        private void AddRight_Click(object sender, RoutedEventArgs e)
        {
            Access newAccess = new Access();
            newAccess.AccessName = AddName.Text;
            ComboBoxItem membertype = (ComboBoxItem)AccessMemberType.SelectedItem;
            newAccess.AccessMemberType = membertype.Content.ToString();
            ComboBoxItem accesstype = (ComboBoxItem)AccessType.SelectedItem;
            newAccess.AccessType = accesstype.Content.ToString();
            ComboBoxItem accessImpersonate = (ComboBoxItem)AccessImpersonation.SelectedItem;
            newAccess.AccessImpersonate = accessImpersonate.Content.ToString();
            ComboBoxItem accessDefault = (ComboBoxItem)AccessDefault.SelectedItem;
            newAccess.AccessDefault = accessDefault.Content.ToString();
            ComboBoxItem accessLiveRefresh = (ComboBoxItem)AccessLiveRefresh.SelectedItem;
            newAccess.AccessLiveRefresh = accessLiveRefresh.Content.ToString();
            if ((WidgetsList.SelectedIndex != -1) && (currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses != null))
            {
                // Only the first match is removed, and the loop stops at once because continuing
                // to enumerate a list that has just been changed would fail.
                foreach (Access current in currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses)
                {
                    if (newAccess.AccessName == current.AccessName && newAccess.AccessMemberType == current.AccessMemberType)
                    {
                        currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses.Remove(current);
                        break;
                    }
                }
            }
            else
            {
                // A widget without a rights list gets an empty one before the add.
                currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses = new List<Access>();
            }
            currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses.Add(newAccess);
            ((ListBox)WidgetRights).Items.Clear();
            foreach (Access current in currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Accesses)
            {
                string newRightName = current.AccessName + " (" + current.AccessMemberType + "," + current.AccessType + "," + current.AccessImpersonate + "," + current.AccessDefault + "," + current.AccessLiveRefresh + ")";
                ((ListBox)WidgetRights).Items.Add(new ListBoxItem { Content = newRightName });
            }

        }

        /// <summary>
        /// Stores the script text on the selected widget and makes it the new baseline, so the box
        /// returns to white until it is edited again.
        /// </summary>
        private void SetScript_Click(object sender, RoutedEventArgs e)
        {
            currentConfig.PoshBoardWidgets[WidgetsList.SelectedIndex].Code = PageScript.Text;
            originalScript = PageScript.Text;
            PageScript.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
            SetScript.IsEnabled = false;
            StatusBarState.Instance.StatusBar = "ScriptSet";
        }

        /// <summary>
        /// Sends only the widget list, wrapped in a new PBConfiguration whose pages are left unset;
        /// currentConfig itself is not replaced. The answer arrives in
        /// proxy_SaveWidgetsConfigCompleted, while SelectedOrder is reset at once, before the save
        /// completes.
        /// </summary>
        private void SaveWidgetsConfig_Click(object sender, RoutedEventArgs e)
        {
            PBConfiguration tempConfig = new PBConfiguration();
            tempConfig.PoshBoardWidgets = currentConfig.PoshBoardWidgets;
            proxy.SaveWidgetsAsync(tempConfig);
            CurrentPortal.Instance.SelectedOrder = 0;
        }

        /// <summary>
        /// Adds a super admin unless that name and member type already exist, both compared
        /// ignoring case. A duplicate click does nothing and shows no status. The new list goes
        /// straight to the service, and the save completion reloads it.
        /// </summary>
        private void AddAdmin_Click(object sender, RoutedEventArgs e)
        {
            bool existing = false;
            foreach (Access a in currentAdminAccessList.Accesses)
            {
                ComboBoxItem newSelected = (ComboBoxItem)AdminMemberType.SelectedItem;
                if (a.AccessName.ToLower() == AdminName.Text.ToLower() && a.AccessMemberType.ToLower() == newSelected.Content.ToString().ToLower())
                {
                    existing = true;
                }
            }
            if (!existing)
            {
                ComboBoxItem newSelected = (ComboBoxItem)AdminMemberType.SelectedItem;
                Access newAccess = new Access{AccessName = AdminName.Text, AccessMemberType = newSelected.Content.ToString()};
                currentAdminAccessList.Accesses.Add(newAccess);
                proxy.SaveSuperAdminsAsync(currentAdminAccessList);
            }
        }

        /// <summary>
        /// Removes by the list box index, which matches currentAdminAccessList because both are
        /// filled together in Proxy_LoadSuperAdminsCompleted. The reload that follows the save
        /// rebuilds the list box.
        /// </summary>
        private void RemoveAdmin_Click(object sender, RoutedEventArgs e)
        {
            currentAdminAccessList.Accesses.RemoveAt(SuperAdminsList.SelectedIndex);
            proxy.SaveSuperAdminsAsync(currentAdminAccessList);
        }

        /// <summary>
        /// Applies the UpPortal_Click swap to pages: the selected page trades places with the one
        /// above it and stays selected.
        /// </summary>
        private void UpPage_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = PagesList.SelectedIndex;
            if (currentIndex > 0)
            {
                PBPage current = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
                PBPage next = currentConfig.PoshBoardPages[PagesList.SelectedIndex - 1];
                currentConfig.PoshBoardPages[PagesList.SelectedIndex - 1] = current;
                currentConfig.PoshBoardPages[PagesList.SelectedIndex] = next;

                PagesList.Items.Clear();

                foreach (PBPage row in currentConfig.PoshBoardPages)
                {

                    PagesList.Items.Add(new ListBoxItem { Content = row.Name });
                }
                PagesList.SelectedIndex = currentIndex - 1;
                PagesList.UpdateLayout();
            }
        }

        /// <summary>
        /// Moves the selected page down one place; with no selection or the last page selected,
        /// nothing changes. Example: [P1, P2, P3] with P2 selected becomes [P1, P3, P2] with index
        /// 2 selected.
        /// </summary>
        private void DownPage_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = PagesList.SelectedIndex;
            if (currentIndex > -1)
            {
                if (currentIndex < (PagesList.Items.Count - 1))
                {
                    PBPage current = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
                    PBPage next = currentConfig.PoshBoardPages[PagesList.SelectedIndex + 1];
                    currentConfig.PoshBoardPages[PagesList.SelectedIndex + 1] = current;
                    currentConfig.PoshBoardPages[PagesList.SelectedIndex] = next;


                    PagesList.Items.Clear();

                    foreach (PBPage row in currentConfig.PoshBoardPages)
                    {
                        PagesList.Items.Add(new ListBoxItem { Content = row.Name });
                    }
                    PagesList.SelectedIndex = currentIndex + 1;
                    PagesList.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// The index is cached because clearing PagesList drops the selection. Restoring it reloads
        /// the page editors through PagesList_SelectionChanged.
        /// </summary>
        private void ChangePageName_Click(object sender, RoutedEventArgs e)
        {
            int cachedPage = PagesList.SelectedIndex;
            PBPage current = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
            current.Name = PageName.Text;
            PagesList.Items.Clear();
            foreach (PBPage row in currentConfig.PoshBoardPages)
            {
                PagesList.Items.Add(new ListBoxItem { Content = row.Name });
            }
            PagesList.SelectedIndex = cachedPage;
            ChangeName.IsEnabled = false;
            PageName.Background = new SolidColorBrush(ColorConverter.GetColor("White"));
            refPageName = PageName.Text;
        }

        /// <summary>
        /// Removes the selected page right from the model first and then from the list box, so both
        /// use the same index.
        /// </summary>
        private void RemoveAccess_Click(object sender, RoutedEventArgs e)
        {
            if (PageAccesses.SelectedIndex != -1)
            {
                currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses.RemoveAt(PageAccesses.SelectedIndex);
                PageAccesses.Items.RemoveAt(PageAccesses.SelectedIndex);
            }
        }

        /// <summary>
        /// Page counterpart of AddRight_Click, with the same rule: a right with the same name and
        /// member type is replaced, and the new one is appended.
        /// </summary>
        private void PageUserAdd_Click(object sender, RoutedEventArgs e)
        {
            Access newAccess = new Access();
            newAccess.AccessName = PageUserName.Text;
            ComboBoxItem membertype = (ComboBoxItem)PageUserMemberType.SelectedItem;
            newAccess.AccessMemberType = membertype.Content.ToString();
            ComboBoxItem accesstype = (ComboBoxItem)PageUserAccessType.SelectedItem;
            newAccess.AccessType = accesstype.Content.ToString();
            ComboBoxItem accessImpersonate = (ComboBoxItem)PageUserImpersonate.SelectedItem;
            newAccess.AccessImpersonate = accessImpersonate.Content.ToString();
            ComboBoxItem accessDefault = (ComboBoxItem)PageUserDefault.SelectedItem;
            newAccess.AccessDefault = accessDefault.Content.ToString();
            ComboBoxItem accessLiveRefresh = (ComboBoxItem)PageUserLiveUpdate.SelectedItem;
            newAccess.AccessLiveRefresh = accessLiveRefresh.Content.ToString();
            if (currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses != null)
            {
                foreach (Access current in currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses)
                {
                    if (newAccess.AccessName == current.AccessName && newAccess.AccessMemberType == current.AccessMemberType)
                    {
                        currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses.Remove(current);
                        break;
                    }
                }
            }
            else
            {
                currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses = new List<Access>();
            }
            currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses.Add(newAccess);
            PageAccesses.Items.Clear();
            foreach (Access current in currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses)
            {
                string newRightName = current.AccessName + " (" + current.AccessMemberType + "," + current.AccessType + "," + current.AccessImpersonate + "," + current.AccessDefault + "," + current.AccessLiveRefresh + ")";
                PageAccesses.Items.Add(new ListBoxItem { Content = newRightName });
            }
        }

        /// <summary>
        /// Moves the selected widget of the selected page up within that page's WidgetList only;
        /// the order of PoshBoardWidgets is unaffected.
        /// </summary>
        private void UpWidget_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = PageWidgetsList.SelectedIndex;
            if (currentIndex > 0)
            {
                PBPage currentPage = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
                PBWidget current = currentPage.WidgetList[PageWidgetsList.SelectedIndex];
                PBWidget next = currentPage.WidgetList[PageWidgetsList.SelectedIndex - 1];
                currentPage.WidgetList[PageWidgetsList.SelectedIndex - 1] = current;
                currentPage.WidgetList[PageWidgetsList.SelectedIndex] = next;

                PageWidgetsList.Items.Clear();
                foreach (PBWidget row in currentPage.WidgetList)
                {
                    PageWidgetsList.Items.Add(new ListBoxItem { Content = row.Name });
                }
                PageWidgetsList.SelectedIndex = currentIndex - 1;
                PageWidgetsList.UpdateLayout();
            }
        }

        /// <summary>
        /// Moves the selected widget of the page down one place. With the last entry selected, or
        /// nothing selected, the list stays as it is.
        /// </summary>
        private void DownWidget_Click(object sender, RoutedEventArgs e)
        {
            int currentIndex = PageWidgetsList.SelectedIndex;
            if (currentIndex > -1)
            {
                if (currentIndex < (PageWidgetsList.Items.Count - 1))
                {
                    PBPage currentPage = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
                    PBWidget current = currentPage.WidgetList[PageWidgetsList.SelectedIndex];
                    PBWidget next = currentPage.WidgetList[PageWidgetsList.SelectedIndex + 1];
                    currentPage.WidgetList[PageWidgetsList.SelectedIndex + 1] = current;
                    currentPage.WidgetList[PageWidgetsList.SelectedIndex] = next;


                    PageWidgetsList.Items.Clear();
                    foreach (PBWidget row in currentPage.WidgetList)
                    {
                        PageWidgetsList.Items.Add(new ListBoxItem { Content = row.Name });
                    }
                    PageWidgetsList.SelectedIndex = currentIndex + 1;
                    PageWidgetsList.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// Renames the selected entry in the page's WidgetList, then reselects it at the cached
        /// index, since clearing the list drops the selection.
        /// </summary>
        private void ChangeWidgetName_Click(object sender, RoutedEventArgs e)
        {
            int cachedWidgetIndex = PageWidgetsList.SelectedIndex;
            PBWidget widget = currentConfig.PoshBoardPages[PagesList.SelectedIndex].WidgetList[PageWidgetsList.SelectedIndex];
            widget.Name = PageWidgetName.Text;
            PageWidgetsList.Items.Clear();
            foreach (PBWidget row in currentConfig.PoshBoardPages[PagesList.SelectedIndex].WidgetList)
            {
                PageWidgetsList.Items.Add(new ListBoxItem { Content = row.Name });
            }
            PageWidgetsList.SelectedIndex = cachedWidgetIndex;
        }

        /// <summary>
        /// Sends only the pages, in a new PBConfiguration whose widgets are left unset;
        /// Proxy_SavePagesCompleted handles the answer.
        /// </summary>
        private void SavePageConfig_Click(object sender, RoutedEventArgs e)
        {
            PBConfiguration tempConfig = new PBConfiguration();
            tempConfig.PoshBoardPages = currentConfig.PoshBoardPages;
            proxy.SavePagesAsync(tempConfig);
        }

        /// <summary>
        /// Loads the selected page: its name, rights, widgets, height and style. Index -1 comes
        /// from the list being cleared during a rebuild and is skipped.
        /// </summary>
        private void PagesList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PagesList.SelectedIndex != -1)
            {
                ListBoxItem item = (ListBoxItem)PagesList.SelectedItem;
                PageName.Text = item.Content.ToString();
                PageAccesses.Items.Clear();

                PBPage currentPageRow = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
                refPageName = currentPageRow.Name;
                refPageHeight = currentPageRow.Height.ToString();

                if (currentPageRow.Accesses != null)
                {

                    // Rights are listed in Accesses order so that PageAccesses indexes map back to
                    // them.
                    foreach (Access current in currentPageRow.Accesses)
                    {
                        string newRightName = current.AccessName + " (" + current.AccessMemberType + "," + current.AccessType + "," + current.AccessImpersonate + "," + current.AccessDefault + "," + current.AccessLiveRefresh + ")";
                        PageAccesses.Items.Add(new ListBoxItem { Content = newRightName });
                        PageHeight.Text = currentPageRow.Height.ToString();  
                        item = (ListBoxItem)PagesList.SelectedItem;
                        PageName.Text = item.Content.ToString();
                    }
                }
                PageWidgetsList.Items.Clear();
                foreach (PBWidget w in currentPageRow.WidgetList)
                {
                    PageWidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
                }
                PageHeight.Text = currentPageRow.Height.ToString(); 
                // Picks the PageStyle entry whose text equals the page's Type; with no match, the
                // previous style stays selected. Selecting an entry raises
                // PageStyle_SelectionChanged, which writes the same Type back.
                for (int i = 0; i < PageStyle.Items.Count; i++)
                {
                    ComboBoxItem current = (ComboBoxItem)PageStyle.Items[i];
                    if ((string)current.Content == currentConfig.PoshBoardPages[PagesList.SelectedIndex].Type)
                    {
                        PageStyle.SelectedItem = current;
                    }
                }
                PageStyle.UpdateLayout();
            }
        }

        /// <summary>
        /// Copies the selected page right into the page editors, using the same matching rules as
        /// WidgetRights_SelectionChanged.
        /// </summary>
        private void PageAccesses_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PageAccesses.SelectedIndex != -1)
            {
                Access currentAccess = currentConfig.PoshBoardPages[PagesList.SelectedIndex].Accesses[PageAccesses.SelectedIndex];
                PageUserName.Text = currentAccess.AccessName;
                foreach (ComboBoxItem item in PageUserMemberType.Items)
                {
                    if ((string)item.Content == currentAccess.AccessMemberType)
                    {
                        PageUserMemberType.SelectedItem = item;
                        PageUserMemberType.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in PageUserAccessType.Items)
                {
                    if ((string)item.Content == currentAccess.AccessType)
                    {
                        PageUserAccessType.SelectedItem = item;
                        PageUserAccessType.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in PageUserImpersonate.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessImpersonate.ToLower())
                    {
                        PageUserImpersonate.SelectedItem = item;
                        PageUserImpersonate.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in PageUserDefault.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessDefault.ToLower())
                    {
                        PageUserDefault.SelectedItem = item;
                        PageUserDefault.UpdateLayout();
                        break;
                    }
                }
                foreach (ComboBoxItem item in PageUserLiveUpdate.Items)
                {
                    if (item.Content.ToString().ToLower() == currentAccess.AccessLiveRefresh.ToLower())
                    {
                        PageUserLiveUpdate.SelectedItem = item;
                        PageUserLiveUpdate.UpdateLayout();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// After the rebuild the first widget, if any, is selected. The widget itself stays in
        /// PoshBoardWidgets; only the page's reference is removed.
        /// </summary>
        private void DeleteWidget_Click(object sender, RoutedEventArgs e)
        {
            PBPage page = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
            // Removes by the PageWidgetsList index, which matches page.WidgetList because every
            // rebuild lists it in order.
            page.WidgetList.RemoveAt(PageWidgetsList.SelectedIndex);
            PageWidgetsList.Items.Clear();
            foreach (PBWidget w in page.WidgetList)
            {
                PageWidgetsList.Items.Add(new ListBoxItem { Content = w.Name });
            }
            if (PageWidgetsList.Items.Count > 0)
            {
                PageWidgetsList.SelectedIndex = 0;
            }
            PageWidgetsList.UpdateLayout();
        }

        /// <summary>
        /// Adds to the selected page the first widget in PoshBoardWidgets whose name equals the
        /// picked one exactly, and records that name as its Source. Nothing stops the same widget
        /// being added to a page twice.
        /// </summary>
        private void Addwidget_Click(object sender, RoutedEventArgs e)
        {
            PBPage page = currentConfig.PoshBoardPages[PagesList.SelectedIndex];
            // Found by the picked name: the Widgets tab may have moved widgets since AllWidgetList was filled.
            string picked = (string)((ComboBoxItem)AllWidgetList.SelectedItem).Content;
            PBWidget widget = currentConfig.PoshBoardWidgets.FirstOrDefault(w => w.Name == picked);
            widget.Source = widget.Name;
            page.WidgetList.Add(widget);
            PageWidgetsList.Items.Add(new ListBoxItem { Content = widget.Name });
            // The new entry is last, so selecting the last index shows it in the name and source
            // boxes.
            PageWidgetsList.SelectedIndex = PageWidgetsList.Items.Count - 1;
            PageWidgetsList.UpdateLayout();
        }

        /// <summary>
        /// Shows the selected page widget's name and the Source recorded when it was added.
        /// </summary>
        private void PageWidgetsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (PageWidgetsList.SelectedIndex != -1)
            {
                ListBoxItem item = (ListBoxItem)PageWidgetsList.SelectedItem;
                PageWidgetName.Text = item.Content.ToString();
                WidgetSource.Text = currentConfig.PoshBoardPages[PagesList.SelectedIndex].WidgetList[PageWidgetsList.SelectedIndex].Source;
            }
        }

        /// <summary>
        /// Creates a page named after NewPageGlobalName unless one of that name exists ignoring
        /// case, in which case it reports PageExists instead. The page takes the style selected in
        /// PageStyle and the same default Everyone right as a new widget. It is put first, so [P1,
        /// P2] plus N gives [N, P1, P2] with index 0 selected.
        /// </summary>
        private void CreateNewPage_Click(object sender, RoutedEventArgs e)
        {
            bool existing = false;
            foreach (PBPage p in currentConfig.PoshBoardPages)
            {
                if (p.Name.ToLower() == NewPageGlobalName.Text.ToLower())
                {
                    existing = true;
                }
            }
            if (!existing)
            {
                PBPage newPage = new PBPage();
                List<PBPage> existingPages = currentConfig.PoshBoardPages.ToList();
                currentConfig.PoshBoardPages.Clear();
                newPage.Name = NewPageGlobalName.Text;
                ComboBoxItem newSelected = (ComboBoxItem)PageStyle.SelectedItem;
                newPage.Type = (string)newSelected.Content;
                Access newAccess = new Access();
                newAccess.AccessName = "Everyone";
                newAccess.AccessMemberType = "Group";
                newAccess.AccessLiveRefresh = "true";
                newAccess.AccessImpersonate = "false";
                newAccess.AccessDefault = "false";
                newAccess.AccessType = "Administrator";
                newPage.Accesses = new List<Access>();
                newPage.Accesses.Add(newAccess);
                currentConfig.PoshBoardPages.Add(newPage);
                foreach (PBPage w in existingPages)
                {
                    currentConfig.PoshBoardPages.Add(w);
                }

                PagesList.Items.Clear();

                foreach (PBPage w in currentConfig.PoshBoardPages)
                {
                    PagesList.Items.Add(new ListBoxItem { Content = w.Name });
                }
                PagesList.SelectedIndex = 0;
            }
            else
            {
                StatusBarState.Instance.StatusBar = "PageExists";
            }
        }

        /// <summary>
        /// Opens the same confirmation popup as the widget delete; DeleteConfirm_Click removes the
        /// page when tab 0 is active.
        /// </summary>
        private void DeletePage_Click(object sender, RoutedEventArgs e)
        {
            Warning.IsOpen = true;
        }

        /// <summary>
        /// Writes the height straight into the selected page on every text change that parses. Any
        /// failure only turns the box yellow and leaves the stored height as it was. Failures
        /// include text such as "abc", an empty box, a number beyond int range, no page selected
        /// and no configuration loaded yet.
        /// </summary>
        private void PageHeight_TextChanged(object sender, TextChangedEventArgs e)
        {  
            try
            {
                currentConfig.PoshBoardPages[PagesList.SelectedIndex].Height = Convert.ToInt32(PageHeight.Text);
                PageHeight.Background = new SolidColorBrush(Colors.White);
            }
            catch
            {
                PageHeight.Background = new SolidColorBrush(Colors.Yellow);
            }
               
        }

        /// <summary>
        /// Stores the chosen style as the selected page's Type. PagesList is null only until
        /// InitializeComponent has assigned it, so the check covers a selection change raised while
        /// the page is still loading.
        /// </summary>
        private void PageStyle_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {    
            if (PagesList != null)
            {
                if (PagesList.SelectedIndex != -1)
                {
                    ComboBoxItem type = (ComboBoxItem)PageStyle.SelectedItem;
                    currentConfig.PoshBoardPages[PagesList.SelectedIndex].Type = (string)type.Content;
                }
            }
        }


 }
}
