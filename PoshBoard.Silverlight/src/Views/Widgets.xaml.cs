/*
 * Lets a user edit a widget's script and its back configuration controls while a live preview of
 * the widget is shown. Each keystroke stores the script as the widget's Code and stamps the time,
 * and a worker thread waits for a half-second pause in typing before posting LoadWidget back to
 * the UI thread, which rebuilds the preview Widget in WidgetGrid. The CurrentPortal singleton
 * carries the shared state: edit mode, refresh flags, error messages, the pending-request flag and
 * the last keystroke time, and its change events drive the layout switches. The controls list is
 * kept index-aligned with currentWidget.BackConfigItems, so add, remove, change and move all work
 * on both by the same position. Ctrl+X, Ctrl+U and Ctrl+S toggle edit mode, toggle dynamic update
 * and save the script.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using System.ComponentModel;
using PoshBoard.Silverlight.Controls;
using PoshBoard.UIClasses;
using System.ServiceModel;
using PoshBoard.Silverlight.PowerShellServiceReference;
using System.Threading;

namespace PoshBoard.Silverlight.Views
{
    public partial class Widgets : Page
    {
        

        /// <summary>
        /// The widget being edited; the handlers read and write this one object, and it is replaced
        /// when the portal's current widget changes or the page is navigated to.
        /// </summary>
        PBWidget currentWidget;
        /// <summary>
        /// Wrapper whose Proxy supplies the service client kept in proxy; the client's
        /// SaveScriptCompleted event is wired once in the constructor.
        /// </summary>
        PowerShellProxy proxyRef;
        PowerShellServiceClient proxy;
        /// <summary>
        /// True when the preview is scaled down; it starts true, Shrink_Click toggles it, and
        /// ShowEdit and LoadWidget pick ScaleSmall or ScaleBig from it.
        /// </summary>
        Boolean shrinked = true;

        /// <summary>
        /// Elements built from the service-returned markup in Proxy_GeneratePBElementCompleted and
        /// then added to WidgetGrid.
        /// </summary>
        List<UIElement> silverlightControls;

        Boolean needsRegenerate;

        /// <summary>
        /// The preview Widget that LoadWidget puts in WidgetGrid; the control editing handlers call
        /// its LoadBackConfig so the preview shows changed controls. It is set only once LoadWidget
        /// has run with non-empty script text.
        /// </summary>
        Widget editWidget;

        //This value holds the original size of the widgetGrid so we can set the widget back to this size for Scaling reasons.
        Double initialWidth;
        Double initialHeight;

        /// <summary>
        /// userInterfaceThread is static, so each new page replaces the context that worker threads
        /// post to. Dynamic update starts switched on, and the editor starts with the code of the
        /// portal's current widget.
        /// </summary>
        public Widgets()
        {
            InitializeComponent();
            userInterfaceThread = SynchronizationContext.Current;
            proxyRef = new PowerShellProxy();
            proxy = proxyRef.Proxy;
            proxy.SaveScriptCompleted += new EventHandler<SaveScriptCompletedEventArgs>(Proxy_SaveScriptCompleted);
            CurrentPortal.Instance.DynamicUpdater = true;
            currentWidget = CurrentPortal.Instance.CurrentWidget;
            ControlsList.Items.Clear();
            GuiInput.Text = currentWidget.Code;
            this.Loaded += new RoutedEventHandler(Widgets_Loaded);
        }


        /// <summary>
        /// Messages that start with the 14-character marker "##EVENTDEBUG##" go to EventDebug with
        /// the marker cut off, so "##EVENTDEBUG##Clicked" shows "Clicked"; any other text goes to
        /// ErrorOutput. An empty message clears ErrorOutput only and leaves EventDebug as it was.
        /// </summary>
        void CurrentPortal_ErrorMessageChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrentPortal.Instance.ErrorMessage != string.Empty)
            {
                if (CurrentPortal.Instance.ErrorMessage.StartsWith("##EVENTDEBUG##"))
                {
                    EventDebug.Text = CurrentPortal.Instance.ErrorMessage.Substring(14, CurrentPortal.Instance.ErrorMessage.Length - 14);
                }
                else
                {
                    ErrorOutput.Text = CurrentPortal.Instance.ErrorMessage;
                }
            }
            else
            {
                ErrorOutput.Text = string.Empty;
            }
        }

        /// <summary>
        /// Collapses the editor and lets the preview take the page: the scroll viewer moves to row
        /// 0 spanning three rows, and the widget is scaled big to the designer width less 20 and
        /// twice the grid height. The scaling runs only when the grid's first child is a Widget
        /// rather than the placeholder text box.
        /// </summary>
        void HideEdit()
        {
            WidgetGridScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
            Designer.MaxWidth = Application.Current.Host.Content.ActualWidth - 30;
            Editor.Visibility = Visibility.Collapsed;

            if (WidgetGrid.Children[0].GetType().Name == "Widget")
            {

                Widget x = (Widget)WidgetGrid.Children[0];
                x.ScaleBig(Designer.ActualWidth - 20, WidgetGrid.ActualHeight * 2);
                x.Width = Double.NaN;
                if (LayoutRoot.ActualWidth > 0)
                {
                    WidgetGrid.MaxWidth = LayoutRoot.ActualWidth - 5;
                }
                x.Margin = new Thickness(5, 0, 5, 0);
                
                WidgetGridScroll.SetValue(Grid.RowProperty, 0);
                WidgetGridScroll.SetValue(Grid.RowSpanProperty, 3);
            
            }
        }


        /// <summary>
        /// Reverse of HideEdit: the editor goes to row 0 and the preview to row 2, each spanning
        /// one row. The widget is scaled to about half the page height (ActualHeight / 2.1), small
        /// with a doubled width when shrinked is true, otherwise big with the designer width less
        /// 40.
        /// </summary>
        void ShowEdit()
        {
            Designer.MaxWidth = LayoutRoot.ActualWidth - 30;
            Editor.Margin = new Thickness(5, 0, 5, 0);

            if (WidgetGrid.Children[0].GetType().Name == "Widget")
            {
                Widget x = (Widget)WidgetGrid.Children[0];
                x.Width = Double.NaN;
                WidgetGrid.MaxWidth = LayoutRoot.ActualWidth - 30;
                x.Margin = new Thickness(5, 0, 5, 0);
                if (shrinked == false)
                {
                    x.ScaleBig(Designer.ActualWidth - 40, LayoutRoot.ActualHeight / 2.1);
                }
                else
                {
                    x.ScaleSmall((Designer.ActualWidth - 20) * 2, LayoutRoot.ActualHeight / 2.1);
                }
            }
            
            Editor.SetValue(Grid.RowProperty, 0);
            Editor.SetValue(Grid.RowSpanProperty, 1);

            WidgetGridScroll.SetValue(Grid.RowProperty, 2);
            WidgetGridScroll.SetValue(Grid.RowSpanProperty, 1);
            Editor.Visibility = Visibility.Visible;
        }



        /// <summary>
        /// ShowEdit waits until LayoutRoot has a width, because its sizes come from ActualWidth,
        /// which is zero before layout; HideEdit runs in any case.
        /// </summary>
        void CurrentPortal_EditModeChanged(object sender, PropertyChangedEventArgs e)
        {
            if (CurrentPortal.Instance.EditMode == false)
            {
                
               
                HideEdit();
            }
            else

                if (CurrentPortal.Instance.EditMode == true && LayoutRoot.ActualWidth > 0)
                {
                   
                    ShowEdit();
                }
        }

        void CurrentPortal_RefreshChanged(object sender, PropertyChangedEventArgs e)
        {


            // Either flag being set is enough to ask the preview to update itself.
            if (CurrentPortal.Instance.LiveRefresh == true || CurrentPortal.Instance.Refresh == true)
            {

                // The grid holds the "No Script Input" TextBox instead of a Widget when the
                // script is empty, and then there is nothing to update.
                Widget x = WidgetGrid.Children[0] as Widget;
                if (x != null)
                    x.Update();
            }

        }


        void Widgets_Loaded(object sender, RoutedEventArgs e)
        {
            // The portal handlers are subscribed only after this first load, so portal events
            // raised before the page loads are not seen here.
            LoadWidget();
            
            //Store out the original size of the designer, so if we change
            initialHeight = WidgetGrid.ActualHeight;
            initialWidth = WidgetGrid.ActualWidth;
            // Pinning MaxHeight to the height measured now stops later widget content from growing
            // the page beyond it.
            LayoutRoot.MaxHeight = LayoutRoot.ActualHeight;
            CurrentPortal.Instance.CurrentWidgetChanged += new PropertyChangedEventHandler(CurrentPortal_CurrentWidgetChanged);
            CurrentPortal.Instance.RefreshChanged += new PropertyChangedEventHandler(CurrentPortal_RefreshChanged);
            CurrentPortal.Instance.EditModeChanged += new PropertyChangedEventHandler(CurrentPortal_EditModeChanged);
            CurrentPortal.Instance.ErrorMessageChanged += new PropertyChangedEventHandler(CurrentPortal_ErrorMessageChanged);
            // The Ctrl shortcuts are caught on key release at the root, so they work wherever
            // focus is inside the page.
            LayoutRoot.KeyUp += new KeyEventHandler(LayoutRoot_KeyUp);
        }

        /// <summary>
        /// When another widget is chosen, the editor takes its code and the preview is rebuilt. If
        /// the new widget's Code is null, GuiInput keeps the previous text, and LoadWidget then
        /// writes that text into the new widget's Code.
        /// </summary>
        void CurrentPortal_CurrentWidgetChanged(object sender, PropertyChangedEventArgs e)
        {
            LayoutRoot.MaxHeight = LayoutRoot.ActualHeight;
            currentWidget = CurrentPortal.Instance.CurrentWidget;
            if (currentWidget.Code != null)
            {
                GuiInput.Text = currentWidget.Code;

                
            }

            WidgetGrid.Children.Clear();
            LoadWidget();
        }


        /// <summary>
        /// Rebuilds the portal's item list with one TextBlock per user widget name, turns edit mode
        /// off, and loads the widget at SelectedOrder into the editor; SelectedOrder must be a
        /// valid index into UserWidgets.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            CurrentPortal.Instance.SelectedNavPage = "Widgets";

            CurrentPortal.Instance.LastNavPageVisited = "Widgets";
            
            CurrentUser.Instance.WidgetsList.Clear();
            

            foreach (PBWidget pw in CurrentUser.Instance.CurrentUserInfo.UserWidgets)
            {
                
                CurrentUser.Instance.WidgetsList.Add(new TextBlock { Text = pw.Name });
                
            }
            CurrentPortal.Instance.ItemsList = CurrentUser.Instance.WidgetsList;
            CurrentPortal.Instance.EditMode = false;
            
            currentWidget = CurrentUser.Instance.CurrentUserInfo.UserWidgets[CurrentPortal.Instance.SelectedOrder];
            if (currentWidget.Code != null)
            {
               
                GuiInput.Text = currentWidget.Code;
            }
            
        }

        /// <summary>
        /// Rebuilds the preview from GuiInput. The grid is emptied, its width capped at the root
        /// width less 5 once laid out, and its height taken from the widget, or left to size itself
        /// (NaN) when that height is zero or less. With script text a new Widget is created, sized
        /// to the designer less 20 once the designer is wider than 20, scaled in edit mode, and
        /// added after LoadControls refills the controls list; with no text a "No Script Input" box
        /// is shown instead.
        /// </summary>
        void LoadWidget()
        {
            
            WidgetGrid.Children.Clear();
            if (LayoutRoot.ActualWidth > 0)
            {
                WidgetGrid.MaxWidth = LayoutRoot.ActualWidth - 5;
            }

            if (currentWidget.Height > 0)
            {
                WidgetGrid.Height = currentWidget.Height;
            }
            else
            {
                WidgetGrid.Height = Double.NaN;
            }



            if (GuiInput.Text != string.Empty)
            {

                StatusBarState.Instance.StatusBar = "Refreshing";

                String setup = GuiInput.Text;

                // The raw editor text is stored as Code before the placeholders are replaced, so
                // Code keeps its %Name% tokens.
                currentWidget.Code = setup;

                //This for loop loads the back config items, does a silly replace.
                if (currentWidget.BackConfigItems != null)
                {
                    foreach (PBBackConfigItem pbbci in currentWidget.BackConfigItems)
                    {
                        // Each %Name% token becomes that item's selected value; with an item named
                        // Server whose SelectedValue is "web1", "%Server%" becomes "web1".
                        setup = setup.Replace("%" + pbbci.Name + "%", pbbci.SelectedValue);
                    }
                }

                
                editWidget = new Widget(currentWidget, "EditWidget");

                if (Designer.ActualWidth > 20)
                {
                    editWidget.Width = Designer.ActualWidth - 20;
                    editWidget.Height = Designer.ActualHeight - 20;
                }

                if (CurrentPortal.Instance.EditMode == true)
                {
                    if (shrinked == false)
                    {
                        editWidget.ScaleBig(Designer.ActualWidth - 40, WidgetGrid.ActualHeight);
                    }
                    else
                    {
                        editWidget.ScaleSmall((Designer.ActualWidth - 20) * 2, WidgetGrid.ActualHeight - 20);
                    }
                }

                LoadControls();

                WidgetGrid.Children.Add(editWidget);
            }
            else
            {
                WidgetGrid.Visibility = Visibility.Visible;
                WidgetGrid.Children.Add(new TextBox { Text = "No Script Input" });
            }
        }


        /// <summary>
        /// Runs when the SaveScriptAsync call from the Ctrl+S handler finishes; the status bar
        /// shows ScriptSaved.
        /// </summary>
        void Proxy_SaveScriptCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            StatusBarState.Instance.StatusBar = "ScriptSaved";
            // Writes back at the selector's index, the one OnNavigatedTo read the widget from.
            CurrentUser.Instance.CurrentUserInfo.UserWidgets[CurrentPortal.Instance.SelectedOrder] = this.currentWidget;
        }


        /// <summary>
        /// Rebuilds the preview from markup returned by the service: the editor text and the result
        /// are stored on the widget, the builder turns FrontScript into elements for WidgetGrid,
        /// and those become the grid's children.
        /// </summary>
        void Proxy_GeneratePBElementCompleted(object sender, GeneratePBElementCompletedEventArgs e)
        {

            currentWidget.Code = GuiInput.Text;
            currentWidget.FrontScript = e.Result;

            
        //Use our Element Factory to load the returned xml into elements.

        WidgetGrid.Children.Clear();

        SilverlightElementBuilder elementFactory = new SilverlightElementBuilder();

        silverlightControls = elementFactory.ReturnElements(currentWidget.FrontScript,WidgetGrid);

        
        foreach (UIElement obj in silverlightControls)
        {
            WidgetGrid.Children.Add(obj);
           
        }

        // An element named ERRORBOX in the built content marks a script error, and live refresh is
        // then switched off; without it the error text is cleared both in the box and in the
        // portal.
        if (WidgetGrid.FindName("ERRORBOX") == null)
        {
            ErrorOutput.Text = String.Empty;
            CurrentPortal.Instance.ErrorMessage = String.Empty;
        }
        else
        {
            CurrentPortal.Instance.LiveRefresh = false;
          
            StatusBarState.Instance.StatusBar = "ScriptError";
        }
            // The status bar ends at Ready in both cases, after any ScriptError set just above.
            StatusBarState.Instance.StatusBar = "Ready";
            WidgetGrid.Visibility = Visibility.Visible;
            LayoutRoot.UpdateLayout();
        }

        /// <summary>
        /// Toggles whether typing triggers a preview rebuild; the button text shows the new state,
        /// and DoSpeedCheck reads the same flag. Ctrl+U calls this handler too.
        /// </summary>
        private void DynamicUpdate_Click(object sender, RoutedEventArgs e)
        {
            if (CurrentPortal.Instance.DynamicUpdater == true)
            {
                CurrentPortal.Instance.DynamicUpdater = false;
                DynamicUpdate.Content = "Dynamic Update OFF";
            }
            else
            {
                CurrentPortal.Instance.DynamicUpdater = true;
                DynamicUpdate.Content = "Dynamic Update ON";
            }
        }
       

      

 
        /// <summary>
        /// Every keystroke stores the text as the widget's code and stamps LastStroke. A worker
        /// thread is started only when no rebuild is pending, so a burst of typing shares one
        /// thread that waits for the pause.
        /// </summary>
        void GuiInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            currentWidget.Code = GuiInput.Text;
            
            if (CurrentPortal.Instance.RequestPending == false)
            {
                Thread trd = new Thread(DoSpeedCheck);
                trd.Start();

            
            }


            CurrentPortal.Instance.LastStroke = DateTime.Now;

          


        }

        /// <summary>
        /// Runs on a worker thread. With dynamic update on, it marks a request pending and polls
        /// every 10 ms until more than 500 ms have passed since the last keystroke; with keystrokes
        /// at 0, 200 and 400 ms it ends at the first poll after 900 ms. It then posts TriggerChange
        /// to the UI thread, since LoadWidget touches controls. With dynamic update off nothing is
        /// set and the thread returns at once.
        /// </summary>
        void DoSpeedCheck ()
        {

            if (CurrentPortal.Instance.DynamicUpdater == true)
            {

                CurrentPortal.Instance.RequestPending = true;

                TimeSpan diff = new TimeSpan();
                do
                {

                    diff = DateTime.Now - CurrentPortal.Instance.LastStroke;


                    

                    // The short sleep keeps the wait from spinning the CPU while LastStroke may
                    // still move.
                    Thread.Sleep(10);
                }
                while (diff.TotalMilliseconds <= 500);


                string tmp = "ok";

                //Change UI Going Back
                userInterfaceThread.Post(new SendOrPostCallback(TriggerChange), tmp);

            }
        }


        // thread synchronisation context for UI and worker thread, taken on the UI thread by the constructor
        static SynchronizationContext userInterfaceThread;

        /// <summary>
        /// Runs on the UI thread through the posted callback; it rebuilds the preview and only then
        /// clears RequestPending, so the next keystroke can start a new wait.
        /// </summary>
        void TriggerChange(Object state)
        {
            LoadWidget();

            CurrentPortal.Instance.RequestPending = false;

        }

        /// <summary>
        /// Acts only while Control is held: X flips edit mode, U flips dynamic update and S saves,
        /// each marking the key as handled.
        /// </summary>
        void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {

                switch (e.Key)
                {
                    case Key.X:
                        e.Handled = true;

                        if (CurrentPortal.Instance.EditMode == true)
                        {
                            CurrentPortal.Instance.EditMode = false;
                        }
                        else
                        {
                            CurrentPortal.Instance.EditMode = true;
                        }
                        break;

                    case Key.U:
                        e.Handled = true;
                        DynamicUpdate_Click(sender, e);
                        break;

                    case Key.S:
                        //Save current widget

                        e.Handled = true;

                        //Save script to webservice, and the Pages in local memory..

                        proxy.SaveScriptAsync(CurrentPortal.Instance.CurrentWidget);
                        // The save sends the portal's CurrentWidget, not this page's field, then
                        // copies its code into every widget on every page with the same name, so
                        // widgets that share a name all get the new code.
                        foreach (PBPage pbPage in CurrentUser.Instance.CurrentUserInfo.UserPages)
                        {
                            foreach (PBWidget pbWidget in pbPage.WidgetList)
                            {
                                if (pbWidget.Name == CurrentPortal.Instance.CurrentWidget.Name)
                                {
                                    pbWidget.Code = CurrentPortal.Instance.CurrentWidget.Code;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// Builds a new back configuration item from the form and appends it to BackConfigItems and
        /// to the controls list at the same position, then reloads the preview's controls. This
        /// list entry shows the item's Name, while LoadControls lists Labels.
        /// </summary>
        private void AddControl_Click(object sender, RoutedEventArgs e)
        {
            PBBackConfigItem back = new PBBackConfigItem();

            // A type must be selected in ControlType; its Content string becomes the item's Type.
            ComboBoxItem selectedType = (ComboBoxItem)ControlType.SelectedItem;

            back.Name = ControlName.Text;
            back.Type = (string)selectedType.Content;
            back.Label = ControlLabel.Text;
            back.Values = ControlValues.Text;
            back.SelectedValue = ControlSelectedValue.Text;
            
            currentWidget.BackConfigItems.Add(back);
            ControlsList.Items.Add(new TextBlock { Text = back.Name });

            editWidget.LoadBackConfig();

        }

        /// <summary>
        /// A combo box in the preview carries its config item's Label in Tag; every item with that
        /// label gets the chosen entry's text as SelectedValue, and the preview is rebuilt once per
        /// match.
        /// </summary>
        void comboItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            needsRegenerate = true;

            ComboBox cb = (ComboBox)sender;

            foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
            {
                if (pbconfig.Label == (string)cb.Tag)
                {
                    ComboBoxItem selectedItem = (ComboBoxItem)cb.SelectedItem;
                    pbconfig.SelectedValue = (string)selectedItem.Content;

                    LoadWidget();
                }

            }

        }

        

        /// <summary>
        /// Same as the combo handler for list boxes: items are matched by Label against the list
        /// box Tag, and each match stores the selected entry's text and rebuilds the preview.
        /// </summary>
        void listItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            needsRegenerate = true;
            ListBox b = (ListBox)sender;

            foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
            {

                if (pbconfig.Label == (string)b.Tag)
                {
                    ListBoxItem selectedItem = (ListBoxItem)b.SelectedItem;
                    pbconfig.SelectedValue = (string)selectedItem.Content;

                    LoadWidget();
                }

            }
        }

        /// <summary>
        /// Removes the selected control from both lists by the same index, which holds only while
        /// ControlsList and BackConfigItems stay aligned, then reloads the preview's controls.
        /// </summary>
        private void RemoveControl_Click(object sender, RoutedEventArgs e)
        {
            

            int selectedIndex = ControlsList.SelectedIndex;

            if (selectedIndex >= 0)
            {
                currentWidget.BackConfigItems.RemoveAt(ControlsList.SelectedIndex);

                ControlsList.Items.RemoveAt(selectedIndex);

                // Selection moves to the previous item. After removing index 0, index 0 is
                // reselected, and an empty list selects nothing.
                if (selectedIndex > 0)
                {
                    ControlsList.SelectedIndex = selectedIndex - 1;
                }
                else if (selectedIndex == 0 && ControlsList.Items.Count > 0)
                {
                    ControlsList.SelectedIndex = 0;
                }
                else
                {
                    ControlsList.SelectedIndex = -1;
                }

                editWidget.LoadBackConfig();
            }

        }

        /// <summary>
        /// Refills the controls list with one entry per config item in list order, showing each
        /// Label, and selects the first entry when there is one.
        /// </summary>
        private void LoadControls()
        {
            ControlsList.Items.Clear();

            if (currentWidget.BackConfigItems != null)
            {
                foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
                {
                    ControlsList.Items.Add(new ListBoxItem { Content = pbconfig.Label });

                }
            }


            if (ControlsList.Items.Count > 0)
            {
                ControlsList.SelectedIndex = 0;
            }


        }

        /// <summary>
        /// Copies the item at the same index in BackConfigItems into the form. The type combo is
        /// set to the entry whose text equals the item's Type; if none matches, the combo keeps its
        /// previous selection.
        /// </summary>
        private void ControlsList_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {

            if (ControlsList.SelectedIndex >= 0)
            {
                PBBackConfigItem selectedItem = currentWidget.BackConfigItems[ControlsList.SelectedIndex];

                ControlName.Text = selectedItem.Name;

                foreach (ComboBoxItem typeItem in ControlType.Items)
                {
                    if ((string)typeItem.Content == selectedItem.Type)
                    {
                        ControlType.SelectedItem = typeItem;
                        ControlType.UpdateLayout();
                    }


                }


                ControlLabel.Text = selectedItem.Label;
                ControlValues.Text = selectedItem.Values;
                ControlSelectedValue.Text = selectedItem.SelectedValue;
            }
        }

        private void ChangeControl_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = ControlsList.SelectedIndex;
            // With no control selected there is nothing to change.
            if (selectedIndex == -1)
            {
                return;
            }
            // The form fields are read into a fresh item; a type must be selected in ControlType.
            PBBackConfigItem back = new PBBackConfigItem();

            back.Name = ControlName.Text;
            ComboBoxItem selectedType = (ComboBoxItem)ControlType.SelectedItem;
            back.Type = (string)selectedType.Content;
            back.Values = ControlValues.Text;
            back.Label = ControlLabel.Text;
            back.SelectedValue = ControlSelectedValue.Text;

            // Replaces the item at the selected index with a new object.
            currentWidget.BackConfigItems[ControlsList.SelectedIndex] = back;


            // Clearing the list drops the selection, so the index saved above is restored after
            // the list is refilled, this time with Names.
            ControlsList.Items.Clear();

            foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
            {
                ControlsList.Items.Add(new TextBlock { Text = pbconfig.Name });

            }

            editWidget.LoadBackConfig();

            ControlsList.SelectedIndex = selectedIndex;


        }

        /// <summary>
        /// Swaps the selected item with the one above it in BackConfigItems, refills the list and
        /// moves the selection along. For items A, B, C with C selected, the order becomes A, C, B
        /// and index 1 is selected. Index 0 cannot move up.
        /// </summary>
        private void UpControl_Click(object sender, RoutedEventArgs e)
        {
            

            int selectedIndex = ControlsList.SelectedIndex;
            if (selectedIndex > 0)
            {
               

                PBBackConfigItem first = currentWidget.BackConfigItems[ControlsList.SelectedIndex];
                PBBackConfigItem second = currentWidget.BackConfigItems[ControlsList.SelectedIndex - 1];

                currentWidget.BackConfigItems[ControlsList.SelectedIndex - 1] = first;
                currentWidget.BackConfigItems[ControlsList.SelectedIndex] = second;

                // The saved selectedIndex is used from here on because clearing the list resets
                // SelectedIndex.
                ControlsList.Items.Clear();

                foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
                {
                    ControlsList.Items.Add(new ListBoxItem { Content = pbconfig.Name });

                }

                ControlsList.SelectedIndex = selectedIndex - 1;

                ControlsList.UpdateLayout();
            }


        }

        /// <summary>
        /// Mirror of UpControl_Click: the bound check keeps the last entry in place, so with three
        /// items only indices 0 and 1 can move down, and the selection follows to index + 1.
        /// </summary>
        private void DownControl_Click(object sender, RoutedEventArgs e)
        {
            int selectedIndex = ControlsList.SelectedIndex;
            if (selectedIndex > -1 && selectedIndex < ControlsList.Items.Count - 1)
            {

                PBBackConfigItem first = currentWidget.BackConfigItems[ControlsList.SelectedIndex];
                PBBackConfigItem second = currentWidget.BackConfigItems[ControlsList.SelectedIndex + 1];

                currentWidget.BackConfigItems[ControlsList.SelectedIndex + 1] = first;
                currentWidget.BackConfigItems[ControlsList.SelectedIndex] = second;

                ControlsList.Items.Clear();

                foreach (PBBackConfigItem pbconfig in currentWidget.BackConfigItems)
                {
                    ControlsList.Items.Add(new ListBoxItem { Content = pbconfig.Name });

                }

                ControlsList.SelectedIndex = selectedIndex + 1;

                
                ControlsList.UpdateLayout();

            }


        }



        /// <summary>
        /// Toggles the preview between small and big. Shrinking disables vertical scrolling and
        /// calls ScaleSmall with twice the width and half the height; unshrinking enables
        /// scrolling, calls ScaleBig with the designer width less 40 and twice the grid height, and
        /// focuses the widget. The button then offers the opposite action, and scaling is skipped
        /// when the grid shows the placeholder text box.
        /// </summary>
        private void Shrink_Click(object sender, RoutedEventArgs e)
        {
            if (shrinked == false)
            {
                shrinked = true;
                Shrink.Content = "UnShrink";
 
                WidgetGridScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;

                if (WidgetGrid.Children[0].GetType().Name == "Widget")
                {
                    Widget x = (Widget)WidgetGrid.Children[0];
                    x.ScaleSmall((Designer.ActualWidth - 20) * 2, (WidgetGrid.ActualHeight - 20) / 2);
                }
            }
            else
            {
                shrinked = false;

                WidgetGridScroll.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                Shrink.Content = "Shrink";

                if (WidgetGrid.Children[0].GetType().Name == "Widget")
                {
                    Widget x = (Widget)WidgetGrid.Children[0];

                    x.ScaleBig(Designer.ActualWidth - 40, WidgetGrid.ActualHeight * 2);
                    x.Focus();
                }

            }
        }
   
    }
}
