using Blacklight.Silverlight.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using PoshBoard.Silverlight.PowerShellServiceReference;
using System.Threading;

namespace PoshBoard.Silverlight
{
    public class Home : Page
    {
        //CurrentPage object
        private PoshBoard.UIClasses.PBPage currentPage;
        //PowerShell Proxy Object
        private PowerShellServiceClient proxy;
        //Holder of the PowerShell proxy
        private PowerShellProxy proxyRef = new PowerShellProxy();
        //list of controls to pass into the props page
        private List<UIElement> silverlightControls;
        //HACK :: typical events that are fired are not being handled so this value is keeping
        //        track of when the splitter was moved because it changes how elements are displayed
        private bool isSplitGrip;
        //Context of the UI thread used to post changes back from worker threads
        private static SynchronizationContext userInterfaceThread = SynchronizationContext.Current;
        public Home()
        {
            InitializeComponent();
            
            //get the proxy
            proxy = proxyRef.Proxy;

            //get the page
            currentPage = CurrentPage.Instance.PageObject;
            //Need the script to run first so we get the expected sizes
            if (currentPage.Height > 0)
            {
                LayoutRoot.Height = currentPage.Height + 100;
                reply.Height = currentPage.Height;
            }

            //Live edit mode on
            CurrentPage.Instance.DynamicUpdater = true;
            CurrentPage.Instance.EditMode = false;
            GuiInput.Text = currentPage.Code;
            CurrentPage.Instance.Code = GuiInput.Text;
            if (GuiInput.Text != string.Empty)
            {
                CurrentPage.Instance.EditMode = false;
                OutHost.SetValue(Grid.ColumnProperty, 0);
                OutHost.SetValue(Grid.ColumnSpanProperty, 2);
            }

            this.SizeChanged += new SizeChangedEventHandler(Home_SizeChanged);
            //Attach events for datafields
            CurrentPage.Instance.PropertyChanged += new PropertyChangedEventHandler(CurrentPage_PropertyChanged);

            //Add Key Event to capture control keys and fire actions
            LayoutRoot.KeyUp += new KeyEventHandler(LayoutRoot_KeyUp);

            //Attach Proxy Events
            proxy.GeneratePBElementCompleted += new EventHandler<GeneratePBElementCompletedEventArgs>(Proxy_GeneratePBElementCompleted);
            proxy.UpdatePBelementCompleted += new EventHandler<UpdatePBelementCompletedEventArgs>(Proxy_UpdatePBelementCompleted);
            proxy.GeneratePBElementAsync(currentPage.Code, currentPage.IsImpersonated);
            proxy.SaveScriptCompleted += new EventHandler<SaveScriptCompletedEventArgs>(Proxy_SaveScriptCompleted);
        }

        // Executes when the user navigates to this page.
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
           
        }

        // Executes when the user leaves this page: the next visit builds a new page, which
        // subscribes again.
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            CurrentPage.Instance.PropertyChanged -= CurrentPage_PropertyChanged;
        }

        /*####################EVENTS#################################################
        ##########################################################################*/

        /// <summary>
        /// When the page is saved the status bar reports it
        /// </summary>
        void Proxy_SaveScriptCompleted(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                new ErrorWindow(e.Error).Show();
                return;
            }
            StatusBarState.Instance.StatusBar = "ScriptSaved";
        }
        /// <summary>
        /// Resizes grid boundaries to fit page size
        /// </summary>
        private void Home_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (!CurrentPage.Instance.EditMode)
            {
                reply.Width = OutHost.ActualWidth - 15;
                reply.Height = OutHost.ActualHeight - 15;
            }
            else
            {
                reply.Height = (Designer.ActualHeight / 1.1);
                reply.Width = (Designer.ActualWidth / 2.05);
                Editor.Height = Designer.ActualHeight - 40;
                Editor.Width = (Designer.ActualWidth / 2) - 40;
                GuiInput.Width = double.NaN;
                GuiInput.Height = double.NaN;
                Designer.Height = double.NaN;
                OutHost.Width = double.NaN;
                OutHost.Height = double.NaN;
                LayoutRoot.Width = double.NaN;
            }
        }

        /// <summary>
        /// Called when the current page is changed
        /// </summary>
        private void CurrentPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Sets if editmode is on or off
            if (e.PropertyName == "PageObject")
            {
                currentPage = CurrentPage.Instance.PageObject;
                //if you are loading a page with code you will not be loaded into edit mode
                if (currentPage.Code != string.Empty)
                {
                    CurrentPage.Instance.EditMode = false;
                }
                GuiInput.Text = currentPage.Code;
            }
            else if (e.PropertyName == "EditMode")
            {
                //If editmode is off
                if (!CurrentPage.Instance.EditMode)
                {
                    Editor.Visibility = Visibility.Collapsed;
                    Editsplit.Visibility = Visibility.Collapsed;
                    OutHost.SetValue(Grid.ColumnProperty, 0);
                    OutHost.SetValue(Grid.ColumnSpanProperty, 2);
                    OutHost.UpdateLayout();
                    reply.Width = OutHost.ActualWidth;
                    reply.Height = OutHost.ActualHeight;
                }
                else
                {
                    if (Designer.ActualHeight > 0 && Designer.ActualWidth > 0)
                    {
                        reply.Height = (Designer.ActualHeight / 1.1);
                        reply.Width = (Designer.ActualWidth / 2.05);
                        Editor.Height = Designer.ActualHeight - 40;
                        Editor.Width = (Designer.ActualWidth / 2) - 40;
                    }
                    GuiInput.Width = double.NaN;
                    GuiInput.Height = double.NaN;
                    Designer.Height = double.NaN;
                    OutHost.Width = double.NaN;
                    OutHost.Height = double.NaN;
                    LayoutRoot.Width = double.NaN;                    
                    Editor.Visibility = Visibility.Visible;
                    OutHost.SetValue(Grid.ColumnProperty, 1);
                    OutHost.SetValue(Grid.ColumnSpanProperty, 1);
                    Editsplit.Visibility = Visibility.Visible;
                }
            }
            //Sets if application is full screen or not
            else if (e.PropertyName == "FullScreenMode")
            {
                if (CurrentPage.Instance.FullScreenMode)
                {
                    Application.Current.Host.Content.IsFullScreen = true;
                }
                else
                {
                    Application.Current.Host.Content.IsFullScreen = false;
                }
            }
            //If live refresh is on start the refresh updater
            else if (e.PropertyName == "LiveRefresh")
            {
                if (CurrentPage.Instance.LiveRefresh)
                {
                    if (CurrentPage.Instance.Refresh)
                    {
                        StatusBarState.Instance.StatusBar = "Refreshing";
                    }
                    proxy.UpdatePBelementAsync(currentPage.Code, currentPage.IsImpersonated);
                }
            }
            //IF there was an error update page
            else if (e.PropertyName == "ErrorMessage")
            {
                if (CurrentPage.Instance.ErrorMessage != string.Empty)
                {
                    ErrorOutput.Text = CurrentPage.Instance.ErrorMessage;
                }
            }
        }

        /// <summary>
        /// HACK :: Handles all resizing and pagesize parsing, this should not be done this way
        /// </summary>
        private void LoadPage()
        {
            if (!isSplitGrip) //if the grip is NOT moved
            {
                //reset the visibility
                reply.Visibility = Visibility.Collapsed;
                if (currentPage.Height > 0)
                {
                    LayoutRoot.Height = currentPage.Height + 100;
                }
                else
                {
                    LayoutRoot.Height = double.NaN;
                    Designer.Height = double.NaN;
                    reply.Height = double.NaN;
                    OutHost.Height = double.NaN;
                }
                if (CurrentPage.Instance.PageObject.Height > 0)
                {
                    Designer.Height = CurrentPage.Instance.PageObject.Height + 80;
                }
                else
                {
                    Designer.Height = LayoutRoot.Height;
                }
                //show the loader
                Loader.Height = OutHost.ActualHeight;
                Loader.Width = OutHost.ActualWidth;
                Loader.Visibility = Visibility.Visible;
                //resize the host if needed
                if (OutHost.ActualHeight > 0 && OutHost.ActualWidth > 0)
                {
                    OutHost.UpdateLayout();
                    reply.Height = OutHost.ActualHeight - 15;
                    reply.Width = OutHost.ActualWidth - 15;
                }
                //get the current page (check if it has been changed in the checkbox) and generate it
                if (GuiInput.Text != string.Empty)
                {
                    StatusBarState.Instance.StatusBar = "Refreshing";
                    proxy.GeneratePBElementAsync(GuiInput.Text, currentPage.IsImpersonated);
                }
                else
                {
                    Loader.Visibility = Visibility.Collapsed;
                    reply.Visibility = Visibility.Visible;
                    reply.Children.Add(new TextBox { Text = "No Script Input" });
                }
            }
        }



        /*#######################PROXY EVENT HANDLERS################################
        ########################################################################*/

        /// <summary>
        /// Handles completed LoadPage by getting the list of controls that were returned and
        ///  adding them to the view
        /// </summary>
        void Proxy_GeneratePBElementCompleted(object sender, GeneratePBElementCompletedEventArgs e)
        {
            //set the current code
            currentPage.Code = GuiInput.Text;
            currentPage.PBElement = e.Error == null ? e.Result : new PoshBoard.UIClasses.PBElement { Type = "ERROR", Name = e.Error.Message };

            //clear existing data
            reply.Children.Clear();

            //Make a new Console Output Generator
            var builder = new SilverlightElementBuilder();
            silverlightControls = builder.ReturnElements(
                currentPage.PBElement, this.OutHost);

            //Add all controls to the board
            foreach (UIElement item in silverlightControls)
            {
                reply.Children.Add(item);
            }
            if (reply.FindName("ERRORBOX") == null)
            {
                ErrorOutput.Text = string.Empty;
                CurrentPage.Instance.ErrorMessage = string.Empty;
            }
            else
            {
                //Turn off live refresh if in editmode
                CurrentPage.Instance.LiveRefresh = false;
                StatusBarState.Instance.StatusBar = "ScriptError";
            }

            StatusBarState.Instance.StatusBar = "Ready";

            Loader.Visibility = Visibility.Collapsed;
            reply.Visibility = Visibility.Visible;

            LayoutRoot.UpdateLayout();

        }

        /// <summary>
        /// Handles what happens when the script is executed in the proxy remote runspace
        /// </summary>
        void Proxy_UpdatePBelementCompleted(object sender, UpdatePBelementCompletedEventArgs e)
        {
            if (CurrentPage.Instance.LiveRefresh)
            {
                //Get the current pbelement
                currentPage.PBElement = e.Error == null ? e.Result : new PoshBoard.UIClasses.PBElement { Type = "ERROR", Name = e.Error.Message };

                //Make the builder
                var builder = new SilverlightElementBuilder();

                //Get the updated controls
                var updatedControls = builder.ReturnControls(currentPage.PBElement);

                //Make an updater for each
                foreach (var modControl in updatedControls)
                {
                    var updater = new SilverlightElementUpdater();

                    //find the control that we need to update
                    var last = LayoutRoot;
                    var oldControl = (Control)last.FindName(modControl.Name);

                    if (oldControl != null)
                        updater.UpdateControl(oldControl, modControl);
                }
                if (CurrentPage.Instance.LiveRefresh && !CurrentPage.Instance.Refresh)
                {
                    proxy.UpdatePBelementAsync(currentPage.Code, currentPage.IsImpersonated);
                    StatusBarState.Instance.StatusBar = "Updating";

                }
                else if (CurrentPage.Instance.Refresh)
                {
                    CurrentPage.Instance.LiveRefresh = false;
                    CurrentPage.Instance.Refresh = false;
                    StatusBarState.Instance.StatusBar = "Ready";
                } 
            }
        }

        /*   ##############################################################
 * #######################UI EVENTS###########################  
 * #############################################################*/

        /// <summary>
        /// Toggles the dynamic update of the output while the script is typed
        /// </summary>
        private void DynamicUpdate_Click(object sender, RoutedEventArgs e)
        {
            //if dynamic update is on turn it off
            if (CurrentPage.Instance.DynamicUpdater)
            {
                CurrentPage.Instance.DynamicUpdater = false;
                DynamicUpdate.Content = "Dynamic Update OFF";
            }
            else if (!CurrentPage.Instance.DynamicUpdater)
            {
                CurrentPage.Instance.DynamicUpdater = true;
                DynamicUpdate.Content = "Dynamic Update ON";
            }
        }

        /// <summary>
        /// Let's the loadpage method know that is can't rely on the sizechanged
        ///  event.  this triggers the correct sizing methods
        /// </summary>
        private void Editsplit_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isSplitGrip = true;
        }

        /// <summary>
        /// Helps grid size elements correctly, resets isGripMove and calls loadpage
        /// </summary>
        private void Editsplit_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isSplitGrip = false;
            LoadPage();
        }

        /// <summary>
        /// Executes when gui output textbox changed to generate page and allow dynamic page refresh
        /// </summary>
        private void GuiInput_TextChanged(object sender, TextChangedEventArgs e)
        {
            //Update code live
            CurrentPage.Instance.Code = GuiInput.Text;

            //Start a count so only one speedcheck at a time
            if (!CurrentPage.Instance.RequestPending)
            {
                Thread thread = new Thread(DoSpeedCheck);
                thread.Start();
            }
            //set the last stroke dateTime
            CurrentPage.Instance.LastStroke = DateTime.Now;
        }

        /// <summary>
        /// Waits until typing has paused for half a second, then reloads the page on the UI thread
        /// </summary>
        private void DoSpeedCheck()
        {
            if (CurrentPage.Instance.DynamicUpdater)
            {
                CurrentPage.Instance.RequestPending = true;
                TimeSpan sinceLastStroke;
                do
                {
                    sinceLastStroke = DateTime.Now - CurrentPage.Instance.LastStroke;
                    Thread.Sleep(10);
                } while (sinceLastStroke.TotalMilliseconds <= 500);
                string state = "ok";
                userInterfaceThread.Post(new SendOrPostCallback(TriggerChange), state);
            }
        }

        /// <summary>
        /// Reloads the page and releases the pending request
        /// </summary>
        private void TriggerChange(object state)
        {
            LoadPage();
            CurrentPage.Instance.RequestPending = false;
        }

        /// <summary>
        /// Ctrl+U toggles dynamic update, Ctrl+S saves the script
        /// </summary>
        private void LayoutRoot_KeyUp(object sender, KeyEventArgs e)
        {
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                switch (e.Key)
                {
                    case Key.U:
                        e.Handled = true;
                        DynamicUpdate_Click(sender, e);
                        break;
                    case Key.S:
                        e.Handled = true;
                        proxy.SaveScriptAsync(CurrentPage.Instance.Code, CurrentPage.Instance.PageObject.Name);
                        break;
                }
            }
        }

        internal Grid LayoutRoot;
        internal Grid Designer;
        internal Grid Editor;
        internal TextBox GuiInput;
        internal TextBox ErrorOutput;
        internal Button DynamicUpdate;
        internal Grid OutHost;
        internal Grid reply;
        internal LoadingAnimation Loader;
        internal GridSplitter Editsplit;
        private bool _contentLoaded;

        [System.Diagnostics.DebuggerNonUserCode()]
        public void InitializeComponent()
        {
            if (_contentLoaded)
            {
                return;
            }
            _contentLoaded = true;
            System.Windows.Application.LoadComponent(this, new System.Uri("/PoshBoard.Silverlight;component/Views/Home.xaml", System.UriKind.Relative));
            this.LayoutRoot = ((System.Windows.Controls.Grid)(this.FindName("LayoutRoot")));
            this.Designer = ((System.Windows.Controls.Grid)(this.FindName("Designer")));
            this.Editor = ((System.Windows.Controls.Grid)(this.FindName("Editor")));
            this.GuiInput = ((System.Windows.Controls.TextBox)(this.FindName("GuiInput")));
            this.ErrorOutput = ((System.Windows.Controls.TextBox)(this.FindName("ErrorOutput")));
            this.DynamicUpdate = ((System.Windows.Controls.Button)(this.FindName("DynamicUpdate")));
            this.OutHost = ((System.Windows.Controls.Grid)(this.FindName("OutHost")));
            this.reply = ((System.Windows.Controls.Grid)(this.FindName("reply")));
            this.Loader = ((Blacklight.Silverlight.Controls.LoadingAnimation)(this.FindName("Loader")));
            this.Editsplit = ((System.Windows.Controls.GridSplitter)(this.FindName("Editsplit")));
        }
    }
}
