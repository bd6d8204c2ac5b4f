/*
 * Lets a user type a PowerShell script, choose how its output is drawn, and run it once (Snapshot)
 * or continuously (Play) over a WCF polling duplex channel. A run posts wdInitializeDuplex to the
 * UI thread, which opens a factory and a channel, sends the script with an action chosen from the
 * render type and run mode, and reads replies in a loop until PlayEnabled is cleared. Each reply
 * is posted back to the UI thread and drawn as text, a chart, an AG data grid, a drag-dock
 * dashboard, a flip book or a GUI layout in the reply grid. GUI buttons built from a layout can
 * start their own one-shot run whose script carries textbox values and whose result goes to a
 * named control. The script, render type and last run kind live in an XML state loaded from
 * InitParams and saved to the Poshboard service, and flags shared between UI handlers and channel
 * callbacks (PlayEnabled, SnapShotClicked, GuiRaised, RenderType) steer each run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Threading;
using System.Collections.Generic;
using Blacklight.Silverlight.Controls;
using SLDesignerClass;
using Poshboard.Widgets.Default.PoshboardWCFRef;
using System.Xml.Linq;
using DevExpress.AgDataGrid;
using System.Collections;
using System.Reflection;
using Visifire.Charts;
using SLMitsuControls;

namespace Poshboard.Widgets.Default
{
    public partial class Page : UserControl, IDataProvider
    {
        /// <summary>
        /// Chart shown in the reply grid for non-GUI chart runs; WriteChart builds it on the first
        /// result and then merges later results into it.
        /// </summary>
        Chart _chart = new Chart();
        XElement _State;
        /// <summary>
        /// The UI thread's context, captured in the constructor; channel callbacks run on other
        /// threads and post every UI change through it.
        /// </summary>
        SynchronizationContext uiThread;
        /// <summary>
        /// True until the first chart of a run is drawn; SetConnectStatus sets it back on "Duplex
        /// Offline" so the next run starts with a new chart.
        /// </summary>
        bool FirstReceived = true;
        /// <summary>
        /// True during a continuous Play run; the receive loop keeps reading only while it is set.
        /// </summary>
        bool PlayEnabled;
        bool SetStop;
        /// <summary>
        /// Marks a one-shot run: it selects the OneShot actions, and SetConnectStatus clears it
        /// when the channel goes offline.
        /// </summary>
        bool SnapShotClicked;
        /// <summary>
        /// Name of the control in the reply grid that a GUI button's result is drawn into.
        /// </summary>
        string TargetName;
        string GuiScriptCode;
        bool InsideControl;
        /// <summary>
        /// Value of the OutputType init parameter; the constructor uses it to fix the render type
        /// and arrange the buttons.
        /// </summary>
        string StateType;
        /// <summary>
        /// Button name to click script, filled by CreateButton; PBButtonClick only acts on buttons
        /// listed here.
        /// </summary>
        Dictionary<string, string> controlsList = new Dictionary<string, string>();
        /// <summary>
        /// Element name to element type, rebuilt by WriteGui on each GUI result; PBButtonClick uses
        /// it to type both a reference and the target.
        /// </summary>
        Dictionary<string, string> controlsType = new Dictionary<string, string>();
        /// <summary>
        /// Render type of the current run, read by the channel callbacks to choose the action and
        /// the reply body type; Play and Snapshot copy it from the selector, while GUI buttons set
        /// "chart" or "textbox".
        /// </summary>
        string RenderType = "";
        /// <summary>
        /// "play" or "snapshot", written into the state so OnLoaded can repeat the same kind of run
        /// on the next load.
        /// </summary>
        string LastExecution = "";
        /// <summary>
        /// True while the run was started by a GUI button; it makes the message carry GuiScriptCode
        /// and sends results to the Target controls.
        /// </summary>
        bool GuiRaised;
        string OrderScript;
        /// <summary>
        /// Controls of the GUI layout that GUI-raised results are written into; until a button sets
        /// them they are new controls not in the visual tree.
        /// </summary>
        TextBox TargetTextBox = new TextBox();
        Chart TargetChart = new Chart();
        DragDockPanelHost TargetDragDock = new DragDockPanelHost();
        UCBook TargetFlipBook = new UCBook();
        /// <summary>
        /// Pages handed to UCBook through GetItem and GetCount; CreateFlipBook clears and refills
        /// it.
        /// </summary>
        List<Control> BookPages = new List<Control>();

        #region widget state management
        /// <summary>
        /// A missing poshcode element reads as an empty string; the setter needs the element to
        /// exist.
        /// </summary>
        public string Poshcode
        {
            get
            {
                return (State.Element("poshcode") ?? new XElement("poshcode", "")).Value;
            }
            set
            {
                State.Element("poshcode").Value = value;
            }
        }
        /// <summary>
        /// A missing element reads as an empty string through a throwaway element, whose name plays
        /// no part since only its empty Value is read; the setter needs the datarendertype element
        /// to exist.
        /// </summary>
        public string DataRenderType
        {
            get
            {
                return (State.Element("datarendertype") ?? new XElement("poshcode", "")).Value;
            }
            set
            {
                State.Element("datarendertype").Value = value;
            }
        }
        public string DataLastExecution
        {
            get
            {
                return (State.Element("datalastexecution") ?? new XElement("poshcode", "")).Value;
            }
            set
            {
                State.Element("datalastexecution").Value = value;
            }
        }

        // state stored as xml element
        private XElement State
        {
            get
            {
                // The first read builds a default state with the prompt text as script and empty
                // render type and last execution, so all three setters work before any state
                // arrives.
                return _State ?? (_State = XElement.Parse("<state><poshcode>Type your PowerShell code here...</poshcode><datarendertype></datarendertype><datalastexecution></datalastexecution></state>"));
            }
            set
            {
                _State = value;
            }
        }
        #endregion

        /// <summary>
        /// GetState has to run first: it sets the script box text and StateType, which the branches
        /// below read.
        /// </summary>
        public Page()
        {
            InitializeComponent();

            GetState();

            // The items are plain strings, so the selection checks here and the value SaveState
            // stores are these exact names.
            RenderTypeSelector.Items.Add("Chart");
            RenderTypeSelector.Items.Add("Dashboard");
            RenderTypeSelector.Items.Add("DataGridAG");
            RenderTypeSelector.Items.Add("DataGridSL");
            RenderTypeSelector.Items.Add("FlipBook");
            RenderTypeSelector.Items.Add("Gui");
            RenderTypeSelector.Items.Add("TextBox");
            RenderTypeSelector.SelectedItem = "TextBox";

            // A fixed OutputType selects its render type, hides the selector and moves the buttons
            // left into columns 0 to 4; for gui, Play is hidden, Snapshot becomes Load in column 0
            // and Settings spans two columns.
            if (StateType == "chart")
            {
                this.RenderTypeSelector.SelectedItem = "Chart";
                Play.SetValue(Grid.ColumnProperty, 0);
                Snapshot.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "gui")
            {
                this.RenderTypeSelector.SelectedItem = "Gui";
                Play.Visibility = Visibility.Collapsed;

                Snapshot.SetValue(Grid.ColumnProperty, 0);
                Snapshot.Content = "Load";
                Settings.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnSpanProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "agdatagrid")
            {
                this.RenderTypeSelector.SelectedItem = "DataGridAG";
                Play.SetValue(Grid.ColumnProperty, 0);
                Snapshot.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "textbox")
            {
                this.RenderTypeSelector.SelectedItem = "TextBox";
                Play.SetValue(Grid.ColumnProperty, 0);
                Snapshot.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "dashboard")
            {
                this.RenderTypeSelector.SelectedItem = "Dashboard";
                Play.SetValue(Grid.ColumnProperty, 0);
                Snapshot.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "flipbook")
            {
                this.RenderTypeSelector.SelectedItem = "FlipBook";
                Play.SetValue(Grid.ColumnProperty, 0);
                Snapshot.SetValue(Grid.ColumnProperty, 1);
                Settings.SetValue(Grid.ColumnProperty, 2);
                FullScreen.SetValue(Grid.ColumnProperty, 3);
                ConnectStatus.SetValue(Grid.ColumnProperty, 4);
                ConnectStatus.SetValue(Grid.ColumnSpanProperty, 2);
                RenderTypeSelector.Visibility = Visibility.Collapsed;
            }
            else if (StateType == "default")
            {
                // With OutputType "default" the selector stays visible and restores the render
                // type saved in the state; an empty or unknown value keeps TextBox.
                switch (this.DataRenderType)
                {
                    case "Chart":
                        this.RenderTypeSelector.SelectedItem = "Chart";
                        break;
                    case "DataGridAG":
                        this.RenderTypeSelector.SelectedItem = "DataGridAG";
                        break;
                    case "DataGridSL":
                        this.RenderTypeSelector.SelectedItem = "DataGridSL";
                        break;
                    case "FlipBook":
                        this.RenderTypeSelector.SelectedItem = "FlipBook";
                        break;
                    case "Gui":
                        this.RenderTypeSelector.SelectedItem = "Gui";
                        break;
                    case "Dashboard":
                        this.RenderTypeSelector.SelectedItem = "Dashboard";
                        break;
                    case "TextBox":
                        this.RenderTypeSelector.SelectedItem = "TextBox";
                        break;
                }
            }

            // An empty script or the prompt text opens the script box so the user can type.
            if (ScriptBox.Text == "Type your PowerShell code here..." || ScriptBox.Text == "")
            {
                ScriptBox.Visibility = Visibility.Visible;
            }

            //register event handlers       
            Play.Click += new RoutedEventHandler(Play_Click);
            Snapshot.Click += new RoutedEventHandler(Snapshot_Click);
            Settings.Click += new RoutedEventHandler(Settings_Click);
            ScriptBox.MouseLeftButtonDown += new MouseButtonEventHandler(ScriptBox_MouseLeftButtonDown);
            FullScreen.Click += new RoutedEventHandler(FullScreen_Click);
            // Captured here on the UI thread, before Loaded can fire and post through it.
            uiThread = SynchronizationContext.Current;
            this.Loaded += new RoutedEventHandler(OnLoaded);
        }

        /// <summary>
        /// Repeats the run recorded in the state: "play" starts a continuous run and "snapshot" a
        /// one-shot run, each saving the state again first; any other value starts nothing.
        /// </summary>
        void OnLoaded(object sender, RoutedEventArgs e)
        {
            switch (this.DataLastExecution)
            {
                case "play":
                    LastExecution = "play";
                    SaveState();
                    PlayEnabled = true;
                    Play.Content = "Stop";
                    Snapshot.IsEnabled = false;
                    ScriptBox.Visibility = Visibility.Collapsed;
                    RenderType = RenderTypeSelector.SelectedItem.ToString();
                    // Posting rather than calling defers opening the channel until the current
                    // event handler has returned.
                    uiThread.Post(wdInitializeDuplex, ScriptBox.Text);
                    break;
                case "snapshot":
                    LastExecution = "snapshot";
                    SaveState();
                    SnapShotClicked = true;
                    Snapshot.IsEnabled = false;
                    ScriptBox.Visibility = Visibility.Collapsed;
                    RenderType = RenderTypeSelector.SelectedItem.ToString();
                    uiThread.Post(wdInitializeDuplex, ScriptBox.Text);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The first press starts a continuous run; the next only clears PlayEnabled, so the
        /// channel stays open until one more message arrives, after which the receive loop closes
        /// it.
        /// </summary>
        void Play_Click(object sender, RoutedEventArgs e)
        {
            if (PlayEnabled == false)
            {
                LastExecution = "play";
                SaveState();
                PlayEnabled = true;
                // Cleared so the run sends the script box text and uses the non-GUI actions and
                // renderers.
                GuiRaised = false;
                Play.Content = "Stop";
                Snapshot.IsEnabled = false;
                ScriptBox.Visibility = Visibility.Collapsed;
                RenderType = RenderTypeSelector.SelectedItem.ToString();
                uiThread.Post(wdInitializeDuplex, ScriptBox.Text);
            }
            else
            {
                PlayEnabled = false;
                SetStop = true;
                Play.Content = "Play";
            }
        }

        void Settings_Click(object sender, RoutedEventArgs e)
        {
            if (ScriptBox.Visibility == Visibility.Visible)
            {
                ScriptBox.Visibility = Visibility.Collapsed;
            }
            else
            {
                ScriptBox.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears the prompt text on the first click into the box.
        /// </summary>
        void ScriptBox_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ScriptBox.Text == "Type your PowerShell code here...")
            {
                ScriptBox.Text = "";
            }
        }

        /// <summary>
        /// Snapshot stays disabled until SetConnectStatus gets "Duplex Offline", which is posted
        /// once the single reply has been read and the channel has closed.
        /// </summary>
        void Snapshot_Click(object sender, RoutedEventArgs e)
        {
            LastExecution = "snapshot";
            SaveState();
            SnapShotClicked = true;
            GuiRaised = false;
            Snapshot.IsEnabled = false;
            ScriptBox.Visibility = Visibility.Collapsed;
            RenderType = RenderTypeSelector.SelectedItem.ToString();
            uiThread.Post(wdInitializeDuplex, ScriptBox.Text);
        }

        void FullScreen_Click(object sender, RoutedEventArgs e)
        {
            App.Current.Host.Content.IsFullScreen = true;
        }

        /// <summary>
        /// Reads the saved state only inside a widget (WidgetId present), decoding %% back to
        /// commas and ?? back to double quotes; nothing runs from here, OnLoaded decides that.
        /// OutputType is read whether or not a WidgetId is given.
        /// </summary>
        void GetState()
        {

            App application = App.Current as App;
            if (application.InitParams.ContainsKey("WidgetId"))
            {
                // The State parameter must be present and valid XML; it replaces the default
                // state, so SaveState's setters also need it to hold datarendertype and
                // datalastexecution elements.
                this._State = XElement.Parse(application.InitParams["State"]);
                if (Poshcode != "Type your PowerShell code here...")
                {
                    string no = Poshcode.Replace("%%", ",");
                    no = no.Replace("??", @"""");
                    this.ScriptBox.Text = no;
                }
                else
                {
                    this.ScriptBox.Text = this.Poshcode;
                }
            }
            if (application.InitParams.ContainsKey("OutputType"))
            {
                this.StateType = application.InitParams["OutputType"];
            }
        }

        /// <summary>
        /// Encodes the script (comma to %%, double quote to ??, e.g. "a",b to ??a??%%b), stores it
        /// with the selected render type and last run kind, then, inside a widget, sends the whole
        /// XML with the username to the service.
        /// </summary>
        void SaveState()
        {
            App application = App.Current as App;
            // The username init parameter is required; without it the indexer throws
            // KeyNotFoundException before the state is touched.
            string username = application.InitParams["username"];
            string shout = this.ScriptBox.Text.Replace(",", "%%");
            shout = shout.Replace(@"""", "??");
            this.Poshcode = shout;
            this.DataRenderType = this.RenderTypeSelector.SelectedItem.ToString();
            this.DataLastExecution = this.LastExecution;
            // the state is kept by a web service

            // are we running inside a widget
            if (application.InitParams.ContainsKey("WidgetId"))
            {
                // get widget id
                int widgetid = Convert.ToInt32(application.InitParams["WidgetId"]);

                // get widget state web service
                PoshboardServiceClient sc = GetPoshboardServiceClient();

                // send it over
                sc.SaveWidgetStateAsync(widgetid, this.State.ToString(), username);

            }
        }

        #region duplex communication

        /// <summary>
        /// Builds the state service client with its endpoint one folder above the XAP's own URI. An
        /// https host gets transport security, and both size limits are raised to Int32.MaxValue so
        /// large messages are not refused for size.
        /// </summary>
        public static PoshboardServiceClient GetPoshboardServiceClient()
        {
            string scheme = Application.Current.Host.Source.Scheme;
            Uri uri = new Uri(Application.Current.Host.Source, "../PoshboardService.svc");
            BasicHttpBinding binding = new BasicHttpBinding((scheme.Equals("https", StringComparison.InvariantCultureIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None));
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;
            EndpointAddress endpointAddress = new EndpointAddress(uri);

            return new PoshboardServiceClient(binding, endpointAddress);
        }

        void wdInitializeDuplex(object orderchan)
        {
            // Posted to the UI thread with the script to send; the channel callbacks that send it
            // run on other threads and cannot read the script box.
            OrderScript = (string)orderchan;
            this.uiThread.Post(SetConnectStatus, "Start Pending...");

            // The polling session is dropped after a minute with no traffic.
            PollingDuplexHttpBinding pollingDuplexHttpBinding = new PollingDuplexHttpBinding()
            {
                InactivityTimeout = TimeSpan.FromMinutes(1),
            };

            IChannelFactory<IDuplexSessionChannel> factory =
                pollingDuplexHttpBinding.BuildChannelFactory<IDuplexSessionChannel>(new BindingParameterCollection());

            // start async open of the client
            IAsyncResult result = factory.BeginOpen(wdOnOpenCompleteFactory, factory);
            // Each asynchronous step completes exactly once: if Begin finishes synchronously the
            // caller completes it here and the callback returns early, otherwise the callback
            // completes it.
            if (result.CompletedSynchronously)
                this.wdCompleteOpenFactory(result);
        }
        void wdOnOpenCompleteFactory(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;
            else
                wdCompleteOpenFactory(result);
        }

        /// <summary>
        /// Runs once the factory is open; creates a session channel to the duplex service,
        /// addressed one folder above the XAP, and starts opening it.
        /// </summary>
        void wdCompleteOpenFactory(IAsyncResult result)
        {
            // get the client 
            IChannelFactory<IDuplexSessionChannel> factory =
                (IChannelFactory<IDuplexSessionChannel>)result.AsyncState;

            // end async open
            factory.EndOpen(result);

            // create a channel from  the client
            IDuplexSessionChannel channel =
                factory.CreateChannel(new EndpointAddress(new Uri(Application.Current.Host.Source, "../PoshboardDuplexService.svc")));

            // start the async open of the channel
            IAsyncResult channelResult = channel.BeginOpen(
                wdOnOpenCompleteChannel, channel);
            if (channelResult.CompletedSynchronously)
                this.wdCompleteOpenChannel(channelResult);
        }

        void wdOnOpenCompleteChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            wdCompleteOpenChannel(result);
        }

        /// <summary>
        /// Runs once the channel is open: picks the message body and action, starts the send, and
        /// starts the receive loop.
        /// </summary>
        void wdCompleteOpenChannel(IAsyncResult result)
        {
            // get the channel
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;

            // end the async  channel open
            channel.EndOpen(result);

            // prepare the message to send
            string orderstring = "";
            // A GUI click sends its substituted click script and Play or Snapshot send the script
            // box text; with none of these flags set the body is an empty string.
            if (GuiRaised)
            {
                orderstring = GuiScriptCode;
            }
            else if (PlayEnabled || SnapShotClicked)
            {
                orderstring = OrderScript;
            }
            // The action depends on who started the run, whether it is one-shot, and the
            // lower-cased render type. E.g. a Snapshot with render type Chart sends
            // OrderChartOneShot, while a GUI run into a chart, always one-shot since PBButtonClick
            // sets SnapShotClicked, sends OrderDataSeriesOneShot, whose reply is read as a
            // PBDataSerie. A render type with no case here, such as DataGridSL, leaves the action
            // empty.
            string actionurl = "";
            if (GuiRaised)
            {
                if (SnapShotClicked == true)
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            actionurl = "Silverlight/IDuplexService/OrderStringOneShot";
                            break;
                        case "chart":
                            actionurl = "Silverlight/IDuplexService/OrderDataSeriesOneShot";
                            break;
                        case "gui":
                            actionurl = "Silverlight/IDuplexService/OrderGui";
                            break;
                        case "datagridag":
                            actionurl = "Silverlight/IDuplexService/OrderDataGridOneShot";
                            break;
                        case "flipbook":
                            actionurl = "Silverlight/IDuplexService/OrderFlipBookOneShot";
                            break;
                        case "dashboard":
                            actionurl = "Silverlight/IDuplexService/OrderDashboardOneShot";
                            break;
                    }
                }
                else
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            actionurl = "Silverlight/IDuplexService/OrderString";
                            break;
                        case "chart":
                            actionurl = "Silverlight/IDuplexService/OrderChart";
                            break;
                        case "gui":
                            actionurl = "Silverlight/IDuplexService/OrderGui";
                            break;
                        case "datagridag":
                            actionurl = "Silverlight/IDuplexService/OrderDataGrid";
                            break;
                        case "flipbook":
                            actionurl = "Silverlight/IDuplexService/OrderFlipBook";
                            break;
                        case "dashboard":
                            actionurl = "Silverlight/IDuplexService/OrderDashboardOneShot";
                            break;
                    }
                }
            }
            else
            {
                if (SnapShotClicked == true)
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            actionurl = "Silverlight/IDuplexService/OrderStringOneShot";
                            break;
                        case "chart":
                            actionurl = "Silverlight/IDuplexService/OrderChartOneShot";
                            break;
                        case "gui":
                            actionurl = "Silverlight/IDuplexService/OrderGui";
                            break;
                        case "datagridag":
                            actionurl = "Silverlight/IDuplexService/OrderDataGridOneshot";
                            break;
                        case "flipbook":
                            actionurl = "Silverlight/IDuplexService/OrderFlipBookOneshot";
                            break;
                        case "dashboard":
                            actionurl = "Silverlight/IDuplexService/OrderDashboardOneShot";
                            break;
                    }
                }
                else
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            actionurl = "Silverlight/IDuplexService/OrderString";
                            break;
                        case "chart":
                            actionurl = "Silverlight/IDuplexService/OrderChart";
                            break;
                        case "gui":
                            actionurl = "Silverlight/IDuplexService/OrderGui";
                            break;
                        case "datagridag":
                            actionurl = "Silverlight/IDuplexService/OrderDataGrid";
                            break;
                        case "flipbook":
                            actionurl = "Silverlight/IDuplexService/OrderFlipBook";
                            break;
                        case "dashboard":
                            actionurl = "Silverlight/IDuplexService/OrderDashboard";
                            break;
                    }
                }
            }
            
            // The body is the script string, serialized with the channel's own message version.
            Message message = Message.CreateMessage(
                channel.GetProperty<MessageVersion>(), 
                actionurl, 
                orderstring);

            // start the async send calls
            IAsyncResult sendResult = channel.BeginSend(message, wdOnSend, channel);
            
            if (sendResult.CompletedSynchronously)
                wdCompleteOnSend(sendResult);
            
            // start receive loop
            this.wdReceiveLoop(channel);
        }

        void wdOnSend(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            wdCompleteOnSend(result);
        }

        /// <summary>
        /// The status turns Online only once the send has finished.
        /// </summary>
        void wdCompleteOnSend(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndSend(result);
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        /// <summary>
        /// Each completed receive comes back here while PlayEnabled is set, so a continuous run
        /// reads one message at a time.
        /// </summary>
        void wdReceiveLoop(IDuplexSessionChannel channel)
        {
            // start receive call
            IAsyncResult result = channel.BeginReceive(wdOnReceiveComplete, channel);
            if (result.CompletedSynchronously)
                wdCompleteReceive(result);
        }

        void wdOnReceiveComplete(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;

            this.wdCompleteReceive(result);
        }
        /// <summary>
        /// Runs on a channel thread: reads the reply body, posts the status and the drawing to the
        /// UI thread, then reads again or closes the channel.
        /// </summary>
        void wdCompleteReceive(IAsyncResult result)
        {
            // get our channel
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;

            // get the result
            try
            {
                // Only CommunicationObjectFaultedException is caught below; any other exception
                // from EndReceive or GetBody leaves this method.
                Message message = channel.EndReceive(result);
                // The body type must match what the chosen action returns: a GUI chart reply is
                // one PBDataSerie redrawn in the target chart by UpdateChart, other charts a
                // PBElement handled by WriteChart. An unmatched render type reads no body and
                // posts nothing, but the loop still reads again or closes.
                if (GuiRaised)
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            string textstuff = message.GetBody<string>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(CreateText, textstuff);
                            break;
                        case "chart":
                            PBDataSerie chartstuff = message.GetBody<PBDataSerie>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(UpdateChart, chartstuff);
                            break;
                        case "gui":
                            PBContainer guistuff = message.GetBody<PBContainer>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteGui, guistuff);
                            break;
                        case "datagridag":
                            PBElement datagridstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteAgDataGrid, datagridstuff);
                            break;
                        case "dashboard":
                            PBElement dashboardslstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteBlackLightDashboard, dashboardslstuff);
                            break;
                        case "flipbook":
                            PBElement flipbookstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteFlipBook, flipbookstuff);
                            break;
                    }
                }
                else
                {
                    switch (RenderType.ToLower())
                    {
                        case "textbox":
                            string textstuff = message.GetBody<string>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(CreateText, textstuff);
                            break;
                        case "chart":
                            PBElement chartstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteChart, chartstuff);
                            break;
                        case "gui":
                            PBContainer guistuff = message.GetBody<PBContainer>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteGui, guistuff);
                            break;
                        case "datagridag":
                            PBElement datagridstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteAgDataGrid, datagridstuff);
                            break;
                        case "dashboard":
                            PBElement dashboardslstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteBlackLightDashboard, dashboardslstuff);
                            break;
                        case "flipbook":
                            PBElement flipbookstuff = message.GetBody<PBElement>();
                            this.uiThread.Post(SetConnectStatus, "Data Received");
                            this.uiThread.Post(WriteFlipBook, flipbookstuff);
                            break;
                    }
                }

                //check for stop requested
                if (this.PlayEnabled == true)
                {
                    // start the receive again
                    this.wdReceiveLoop(channel);
                }
                else
                {
                    // stop
                    this.uiThread.Post(SetConnectStatus, "Stop Pending...");
                    // A one-shot run has PlayEnabled false, so it closes here after its first
                    // reply; a stopped Play run closes after the reply that arrives following
                    // Stop.
                    IAsyncResult closeResult = channel.BeginClose(
                        wdOnCloseChannel, channel);
                    if (closeResult.CompletedSynchronously)
                        wdCompleteCloseChannel(closeResult);
                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // stop: a faulted channel cannot be closed, only aborted
                this.uiThread.Post(SetConnectStatus, "Stop Pending...");
                channel.Abort();
                this.uiThread.Post(SetConnectStatus, "Duplex Offline");
            }
        }
        void wdOnCloseChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
                return;
            else
                this.wdCompleteCloseChannel(result);
        }

        /// <summary>
        /// A closed channel posts "Duplex Offline", which re-enables Snapshot and clears
        /// FirstReceived and SnapShotClicked for the next run.
        /// </summary>
        void wdCompleteCloseChannel(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndClose(result);
            this.uiThread.Post(SetConnectStatus, "Duplex Offline");
        }

        /// <summary>
        /// Maps the fixed status keys posted by other methods to the text and colour of
        /// ConnectStatus; keys must match exactly and anything else is ignored. "Duplex Offline"
        /// also resets the per-run flags, so it must stay the status posted when a channel ends.
        /// </summary>
        void SetConnectStatus(object text)
        {
            switch (text.ToString())
            {
                case "Duplex Offline":
                    ConnectStatus.IsReadOnly = true;
                    ConnectStatus.Text = "Closed";
                    Snapshot.IsEnabled = true;
                    FirstReceived = true;
                    SnapShotClicked = false;
                    break;
                case "Start Pending...":
                    ConnectStatus.IsReadOnly = false;
                    ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                    ConnectStatus.Text = "Starting";
                    break;
                case "Duplex Online":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Transparent);
                    ConnectStatus.Text = "Online";
                    break;
                case "Data Received":
                    ConnectStatus.Background = new SolidColorBrush(Colors.White);
                    ConnectStatus.Text = "Received";
                    break;
                case "Stop Pending...":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                    ConnectStatus.Text = "Stopping";
                    break;
                case "Bad Data":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Red);
                    ConnectStatus.Text = "Bad Data";
                    break;
                case "Good Data":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Orange);
                    ConnectStatus.Text = "Data OK";
                    break;
                case "Valid Control !":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Green);
                    ConnectStatus.Text = "Valid";
                    ErrorOutput.Text = "";
                    ErrorOutput.Visibility = Visibility.Collapsed;
                    break;
                case "Not a Control :(":
                    ConnectStatus.Background = new SolidColorBrush(Colors.Orange);
                    ConnectStatus.Text = "Bad Control";
                    ErrorOutput.Text = "";
                    ErrorOutput.Visibility = Visibility.Collapsed;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Builds an AG data grid from one element: grid cell and spans, alignment, margin, one
        /// typed column per GridData entry, rows from GenerateData, and a group panel shown or
        /// hidden from Properties.
        /// </summary>
        DevExpress.AgDataGrid.AgDataGrid CreateAgDataGrid(PBElement pbItem)
        {
            DevExpress.AgDataGrid.AgDataGrid agGrid = new DevExpress.AgDataGrid.AgDataGrid();
            if (pbItem.Name.Length > 0)
            {
                agGrid.Name = pbItem.Name;
            }
            agGrid.SetValue(Grid.ColumnProperty, pbItem.Column);
            agGrid.SetValue(Grid.RowProperty, pbItem.Row);
            // Spans are set only above 1, so 0 or 1 keeps the default of one cell.
            if (pbItem.ColumnSpan > 1)
            {
                agGrid.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                agGrid.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            agGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            agGrid.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                // Lower-cases the element's own field in place; a null or unlisted alignment
                // matches no case and stays Stretch.
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    agGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    agGrid.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    agGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    agGrid.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    agGrid.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    agGrid.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            // Margin defaults to 2 on every side; one value applies to all sides, four values are
            // left, top, right, bottom, and any other count keeps 2. Margin must not be null.
            agGrid.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                agGrid.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                agGrid.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            // Only the string, boolean, date and image data types add a column; any other type
            // adds none.
            foreach (PBGridData pb in pbItem.GridData)
            {
                switch (pb.DataType)
                {
                    case "string":
                        agGrid.Columns.Add(new AgDataGridTextColumn { FieldName = pb.Name });
                        break;
                    case "boolean":
                        agGrid.Columns.Add(new AgDataGridCheckColumn { FieldName = pb.Name});
                        break;
                    case "date":
                        agGrid.Columns.Add(new AgDataGridDateColumn { FieldName = pb.Name });
                        break;
                    case "image":
                        agGrid.Columns.Add(new AgDataGridImageColumn { FieldName = pb.Name });
                        break;
                }

            }
            
            // Rows come from GenerateData and are turned into a bindable source by
            // DataSourceCreator.
            agGrid.DataSource = DataSourceCreator.ToDataSource(GenerateData(pbItem));
            // ShowGroupPanel must be present in Properties and hold a boolean.
            bool showGroupPanel = (bool)pbItem.Properties["ShowGroupPanel"];
            if (!showGroupPanel)
            {
                agGrid.ShowGroupPanel = Visibility.Collapsed;
            }
            else
            {
                agGrid.ShowGroupPanel = Visibility.Visible;
            }
            agGrid.ColumnsAutoWidth = false;
            agGrid.AllowColumnGrouping = true;
            agGrid.AllowColumnMoving = true;
            agGrid.AllowColumnResizing = true;
            agGrid.AllowColumnSorting = true;
            agGrid.ChangeOddRowsAppearance = true;
            agGrid.AutoGenerateColumns = true;

            return agGrid;

        }

        /// <summary>
        /// Turns column-wise GridData into rows: row j maps each column name to that column's j-th
        /// value. E.g. columns Name [a, b] and Size [1, 2] give {Name: a, Size: 1}, then {Name: b,
        /// Size: 2}. The row count comes from the first column, so GridData must be non-empty and
        /// no column may be shorter than the first.
        /// </summary>
        public IEnumerable<IDictionary> GenerateData(PBElement pbItem)
        {
            var row = new Dictionary<string, object>();
            int timesToLoopColumns = pbItem.GridData.Count;
            int timesToLoopRows = ((List<object>)pbItem.GridData[0].Data).Count;
            for (int j = 0; j < timesToLoopRows; j++)
            {
                for (int i = 0; i < timesToLoopColumns; i++)
                {
                    row[pbItem.GridData[i].Name] = ((List<object>)pbItem.GridData[i].Data)[j];
                }
                yield return row;
            }
        }

        /// <summary>
        /// IDataProvider member read by UCBook; the index must lie between 0 and GetCount() - 1.
        /// </summary>
        public object GetItem(int index)
        {
            return BookPages[index];
        }

        public int GetCount()
        {
            return BookPages.Count;
        }

        /// <summary>
        /// Starts a GUI run from a button: matches the button's name in controlsList without regard
        /// to case, takes its first Click event with a script, substitutes each referenced
        /// textbox's text, and aims the reply at the event's Target.
        /// </summary>
        private void PBButtonClick(object sender, RoutedEventArgs e)
        {
            Button pbButton = new Button();
            pbButton = (Button)sender;
            // Each button keeps its own element, with its click event and references, in Tag.
            PBElement buttonItem = (PBElement)pbButton.Tag;
            // Tag holds the element CreateButton built the button from, so its events and
            // references are read here.
            PBEvent buttonEvent = buttonItem.Events.Find(ev => ev.Name == "Click" && ev.Script != null && ev.Script.Length > 0);
            foreach (KeyValuePair<string, string> kvp in controlsList)
            {
                if (kvp.Key.ToLower() == pbButton.Name.ToLower())
                {
                    TargetName = buttonEvent.Target;
                    GuiScriptCode = buttonEvent.Script;
                    if (buttonItem.References.Count > 0)
                    {
                        foreach (string reference in buttonItem.References)
                        {
                            
                            // Names are resolved in the reply grid, where WriteGui placed the
                            // controls.
                            FrameworkElement content = reply;
                            string ControlType = "";
                            string TargetType = "";
                            // Looks up, without regard to case, the types of both the reference
                            // and the target; a name missing from controlsType leaves its type
                            // empty, and an empty reference type matches no case below.
                            foreach (KeyValuePair<string, string> controls in controlsType)
                            {
                                if (controls.Key.ToLower() == reference.ToLower())
                                {
                                    ControlType = controls.Value;
                                }
                                if (controls.Key.ToLower() == TargetName.ToLower())
                                {
                                    TargetType = controls.Value;
                                }
                                
                            }
                            // Only textbox references are handled: @name@ in the script is
                            // replaced with that box's text, e.g. Get-Item @box@ with box text abc
                            // gives Get-Item abc. The target's type sets RenderType and the Target
                            // control, so the reply is drawn into that chart or textbox.
                            switch (ControlType.ToLower())
                            {
                                case "textbox":
                                    TextBox referenceBox = (TextBox)content.FindName(reference);
                                    GuiScriptCode = GuiScriptCode.Replace("@" + reference + "@", referenceBox.Text);
                                    SnapShotClicked = true;
                                    InsideControl = true;
                                    if (TargetType.ToLower() == "chart")
                                    {
                                        RenderType = "chart";
                                        TargetChart = (Chart)content.FindName(TargetName);
                                        
                                    }
                                    else if (TargetType.ToLower() == "textbox")
                                    {
                                        RenderType = "textbox";
                                        TargetTextBox = (TextBox)content.FindName(TargetName);
                                    }
                                    GuiRaised = true;
                                    // A run is posted for each textbox reference, carrying the
                                    // substitutions made up to that reference.
                                    this.uiThread.Post(wdInitializeDuplex, GuiScriptCode);
                                    break;
                            }
                        }
                    }
                    // Stops at the first matching name.
                    break;
                }
            }
        }

        #endregion

        /// <summary>
        /// A GUI reply fills the target textbox; any other reply replaces the reply grid's content
        /// with a new blue text box sized to the grid's current actual size.
        /// </summary>
        private void CreateText(object text)
        {
            if (GuiRaised)
            {
                TargetTextBox.Text = (string)text;
            }
            else
            {
                TextBox txtBox = new TextBox();
                this.reply.Children.Clear();
                txtBox.Text = (string)text;
                txtBox.Width = reply.ActualWidth;
                txtBox.Height = reply.ActualHeight;
                txtBox.FontSize = 14;
                txtBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                txtBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                txtBox.Background = new SolidColorBrush(Colors.Blue);
                txtBox.Foreground = new SolidColorBrush(Colors.White);
                this.reply.Children.Add(txtBox);
            }
            // Posting Online after drawing replaces the Received status.
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        /// <summary>
        /// Redraws a named chart of the GUI layout with one series: finds it in the reply grid by
        /// TargetName, clears its series, and adds the series built from the PBDataSerie.
        /// </summary>
        private void UpdateChart(object series)
        {
            FrameworkElement content = reply;
            Chart chart;

            chart = (Chart)content.FindName(TargetName);
            chart.Series.Clear();
            PBDataSerie pb1 = (PBDataSerie)series;

            Visifire.Charts.DataSeries chartDataSeries = new Visifire.Charts.DataSeries();
            if (pb1.LegendText != null && pb1.LegendText != "")
            {
                chartDataSeries.LegendText = pb1.LegendText;
            }
            else
            {
                chartDataSeries.ShowInLegend = false;
            }
            chartDataSeries.Name = pb1.Name;
            string RenderAs = pb1.RenderAs;
            // A missing render type falls back to Column; names are compared in lower case, and an
            // unlisted one keeps the library default.
            if (RenderAs == null || RenderAs == "")
            {
                RenderAs = "Column";
            }

            switch (RenderAs.ToLower())
            {
                case "area":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Area;
                    break;
                case "bar":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Bar;
                    break;
                case "bubble":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Bubble;
                    break;
                case "column":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Column;
                    break;
                case "doughnut":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Doughnut;
                    break;
                case "line":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Line;
                    break;
                case "pie":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Pie;
                    break;
                case "point":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Point;
                    break;
                case "stackedarea":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedArea;
                    break;
                case "stackedarea100":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedArea100;
                    break;
                case "stackedbar":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedBar;
                    break;
                case "stackedbar100":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedBar100;
                    break;
                case "stackedcolumn":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedColumn;
                    break;
                case "stackedcolumn100":
                    chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedColumn100;
                    break;
            }
            // Each point's value becomes its Y value and its name the X-axis label.
            foreach (PBDataPoint dp in pb1.DataPoints)
            {
                Visifire.Charts.DataPoint chartDataPoint = new Visifire.Charts.DataPoint();
                chartDataPoint.YValue = dp.Value;
                chartDataPoint.AxisXLabel = dp.Name;
                chartDataSeries.DataPoints.Add(chartDataPoint);
            }
            chart.Series.Add(chartDataSeries);

        }

        /// <summary>
        /// In a normal run the first chart replaces the reply content, and later charts are merged
        /// into the one on screen so it updates in place instead of being rebuilt.
        /// </summary>
        private void WriteChart(object chart)
        {
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
            if (GuiRaised)
            {
                
                // A GUI run builds the chart into the TargetChart field.
                TargetChart = CreateChart((PBElement)chart);
                this.FirstReceived = false;
            }
            else 
            {
                if (this.FirstReceived == true)
                {
                    this.reply.Children.Clear();
                    _chart = CreateChart((PBElement)chart);
                    this.reply.Children.Add(_chart);
                    this.FirstReceived = false;
                }
                else
                {
                    Chart chart2 = CreateChart((PBElement)chart);
                    // An update with more series than the chart on screen replaces it.
                    if (chart2.Series.Count > _chart.Series.Count)
                    {
                        this.reply.Children.Clear();
                        _chart = chart2;
                        this.reply.Children.Add(_chart);
                        return;
                    }
                    // Copies values by index into the chart on screen, adding points it lacks.
                    // E.g. a series of 3 points updated with 5 gets points 0 to 2 overwritten and
                    // 2 added; updated with 2 it gets its first 2 overwritten and keeps its third.
                    for (int i = 0; i < chart2.Series.Count; i++)
                    {
                        for (int j = 0; j < chart2.Series[i].DataPoints.Count; j++)
                        {
                            if (j >= _chart.Series[i].DataPoints.Count)
                            {
                                _chart.Series[i].DataPoints.Add(new Visifire.Charts.DataPoint());
                            }
                            _chart.Series[i].DataPoints[j].YValue = chart2.Series[i].DataPoints[j].YValue;
                            _chart.Series[i].DataPoints[j].AxisXLabel = chart2.Series[i].DataPoints[j].AxisXLabel;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Every data grid reply replaces the reply grid's content.
        /// </summary>
        private void WriteAgDataGrid(object grid)
        {
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
            DevExpress.AgDataGrid.AgDataGrid agGrid = CreateAgDataGrid((PBElement)grid);
            this.reply.Children.Clear();
            this.reply.Children.Add(agGrid);
        }

        /// <summary>
        /// In a normal run the reply content is replaced by a drag-dock host built from the
        /// element.
        /// </summary>
        void WriteBlackLightDashboard(object dashboard)
        {
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
            if (GuiRaised)
            {
                TargetDragDock = (Blacklight.Silverlight.Controls.DragDockPanelHost)dashboard;
            }
            else
            {
                DragDockPanelHost ddPanel = CreateBlackLightDashboard((PBElement)dashboard);
                this.reply.Children.Clear();
                this.reply.Children.Add(ddPanel);
            }
        }

        /// <summary>
        /// In a normal run the reply content is replaced by a flip book built from the element.
        /// </summary>
        void WriteFlipBook(object flipbook)
        {
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
            if (GuiRaised)
            {
                TargetFlipBook = (UCBook)flipbook;
            }
            else
            {
                UCBook UCBook = CreateFlipBook((PBElement)flipbook);
                this.reply.Children.Clear();                
                this.reply.Children.Add(UCBook);
            }
        }

        /// <summary>
        /// Rebuilds the reply grid from a PBContainer: clears its children and definitions, defines
        /// columns and rows, sizes it, records each element's type, and adds one control per
        /// element.
        /// </summary>
        private void WriteGui(object grid)
        {
            double gridWidth = 0;
            double gridHeight = 0;
            bool widthAutoSize = false;
            bool heightAutoSize = false;
            this.reply.Children.Clear();
            this.reply.ColumnDefinitions.Clear();
            this.reply.RowDefinitions.Clear();
            this.reply.Background = new SolidColorBrush(Colors.White);
            PBContainer pb = (PBContainer)grid;
            if (pb.ShowGridLines == true)
            {
                this.reply.ShowGridLines = true;
            }
            else
            {
                this.reply.ShowGridLines = false;
            }

            // Without a column list the grid gets a single Auto column.
            if (pb.Columns == null)
            {
                ColumnDefinition mainCols = new ColumnDefinition();
                mainCols.Width = GridLength.Auto;
                this.reply.ColumnDefinitions.Add(mainCols);
            }
            else
            {

                for (int x = 0; x < pb.Columns.Count; x++)
                {
                    ColumnDefinition columns = new ColumnDefinition();
                    object column = pb.Columns[x];
                    // A string ending in * is a star share: 2* is two shares and a bare * is one.
                    // An int or double is a pixel width added to the grid width; any other value
                    // adds a column with the default width.
                    if (column.GetType() ==Type.GetType("System.String") && column.ToString().EndsWith("*"))
                    {
                        widthAutoSize = true;
                        object newWidth = (object)column.ToString().Substring(0, column.ToString().Length - 1);
                        // A bare "*" is one share.
                        double starWidth = column.ToString() == "*" ? 1 : Convert.ToDouble(newWidth);
                        GridLength glength = new GridLength(starWidth, GridUnitType.Star);
                        columns.Width = glength;
                    }
                    else if (column.GetType() == Type.GetType("System.Int32") || column.GetType()==Type.GetType("System.Double"))
                    {
                        gridWidth += Convert.ToDouble(column);
                        GridLength glength = new GridLength(Convert.ToDouble(column), GridUnitType.Pixel);
                        columns.Width = glength;
                    }
                    this.reply.ColumnDefinitions.Add(columns);
                }
            }

            // Rows follow the same rules as columns, but the grid's height comes from pb.Height,
            // and only when it is above 0.
            if (pb.Rows == null)
            {
                RowDefinition mainRows = new RowDefinition();
                mainRows.Height = GridLength.Auto;
                this.reply.RowDefinitions.Add(mainRows);
            }
            else
            {

                for (int y = 0; y < pb.Rows.Count; y++)
                {
                    RowDefinition rows = new RowDefinition();
                    object row = pb.Rows[y];
                    if (row.GetType() == Type.GetType("System.String") && row.ToString().EndsWith("*"))
                    {
                        heightAutoSize = true;
                        object newHeight = (object)row.ToString().Substring(0, row.ToString().Length - 1);
                        // A bare "*" is one share.
                        double starHeight = row.ToString() == "*" ? 1 : Convert.ToDouble(newHeight);
                        GridLength glength = new GridLength(starHeight, GridUnitType.Star);
                        rows.Height = glength;
                    }
                    else if (row.GetType() == Type.GetType("System.Int32") || row.GetType()==Type.GetType("System.Double"))
                    {
                        gridHeight += Convert.ToDouble(row);
                        GridLength glength = new GridLength(Convert.ToDouble(row), GridUnitType.Pixel);
                        rows.Height = glength;
                    }
                    this.reply.RowDefinitions.Add(rows);
                }
            }

            if (pb.Height > 0)
            {
                this.reply.Height = (double)pb.Height;
            }

            // Any star column makes the grid as wide as LayoutRoot currently is; otherwise its
            // width is the sum of the pixel columns, e.g. columns 100 and 150 give 250.
            if (widthAutoSize)
            {
                this.reply.Width = this.LayoutRoot.ActualWidth;
            }
            else if (!widthAutoSize)
            {
                this.reply.Width = gridWidth;
            }
            controlsType.Clear();
            foreach (PBElement pbItem in pb.Content)
            {
                // Unnamed elements cannot be referenced, and a name given twice keeps its last type.
                if (pbItem.Name != null)
                    controlsType[pbItem.Name] = pbItem.Type;
                // Only textbox, textblock, button, combobox and chart elements are built; other
                // types are skipped but still recorded in controlsType. Type must not be null.
                switch (pbItem.Type.ToLower())
                {
                    case "textbox":
                        this.reply.Children.Add(CreateTextBox(pbItem));
                        break;
                    case "textblock":
                        this.reply.Children.Add(CreateTextBlock(pbItem));
                        break;
                    case "button":
                        this.reply.Children.Add(CreateButton(pbItem));                 
                        break;
                    case "combobox":
                        this.reply.Children.Add(CreateComboBox(pbItem));
                        break;
                    case "chart":
                        this.reply.Children.Add(CreateChart(pbItem));
                        break;
                }
            }
            this.uiThread.Post(SetConnectStatus, "Duplex Online");
        }

        /// <summary>
        /// BookPages has to be filled before SetData, because UCBook reads its pages back through
        /// this page's GetItem and GetCount.
        /// </summary>
        SLMitsuControls.UCBook CreateFlipBook(PBElement flipbook)
        {
            SLMitsuControls.UCBook ucbook = new SLMitsuControls.UCBook();
            BookPages.Clear();
            foreach (PBElement pbItem in flipbook.Content)
            {
                // Only textbox, chart and agdatagrid elements become pages; others are skipped.
                switch (pbItem.Type.ToLower())
                {
                    case "textbox":
                        BookPages.Add(CreateTextBox(pbItem));
                        break;
                    case "chart":
                        BookPages.Add(CreateChart(pbItem));
                        break;
                    case "agdatagrid":
                        BookPages.Add(CreateAgDataGrid(pbItem));
                        break;
                }

            }
            ucbook.SetData(this);
            return ucbook;
        }


        /// <summary>
        /// Each textbox, textblock, chart or agdatagrid element becomes a panel with a margin of 3
        /// headed by the element's name; other types are skipped.
        /// </summary>
        DragDockPanelHost CreateBlackLightDashboard(PBElement dashboard)
        {
            DragDockPanelHost dragdockpanel = new DragDockPanelHost();
            foreach (PBElement pbItem in dashboard.Content)
            {
                switch (pbItem.Type.ToLower())
                {
                    case "textbox":
                        DragDockPanel textBoxPanel = new DragDockPanel();
                        textBoxPanel.Header = pbItem.Name;
                        textBoxPanel.Margin = new Thickness(3);
                        textBoxPanel.Content = CreateTextBox(pbItem);
                        dragdockpanel.AddPanel(textBoxPanel);
                        break;
                    case "textblock":
                        DragDockPanel textBlockPanel = new DragDockPanel();
                        textBlockPanel.Header = pbItem.Name;
                        textBlockPanel.Margin = new Thickness(3);
                        textBlockPanel.Content = CreateTextBlock(pbItem);
                        dragdockpanel.AddPanel(textBlockPanel);
                        break;
                    case "chart":
                        DragDockPanel chartPanel = new DragDockPanel();
                        chartPanel.Header = pbItem.Name;
                        chartPanel.Margin = new Thickness(3);
                        chartPanel.Content = CreateChart(pbItem);
                        dragdockpanel.AddPanel(chartPanel);
                        break;
                    case "agdatagrid":
                        DragDockPanel agGridPanel = new DragDockPanel();
                        agGridPanel.Header = pbItem.Name;
                        agGridPanel.Margin = new Thickness(3);
                        agGridPanel.Content = CreateAgDataGrid(pbItem);
                        dragdockpanel.AddPanel(agGridPanel);
                        break;
                }

            }
            return dragdockpanel;
        }
        

        /// <summary>
        /// Builds a chart from an element; Properties must hold Theme, Title, xAxisLabel and
        /// yAxisLabel as strings and AnimationEnabled and ScrollingEnabled as booleans. Grid cell
        /// and spans follow the same rules as the other controls.
        /// </summary>
        Chart CreateChart(object chart)
        {
            PBElement pbItem = (PBElement)chart;
            Visifire.Charts.Chart mchart = new Visifire.Charts.Chart();
            mchart.Name = pbItem.Name;
            mchart.Watermark = false;
            mchart.SetValue(Grid.ColumnProperty, pbItem.Column);
            mchart.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                mchart.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                mchart.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            mchart.Theme = (string)pbItem.Properties["Theme"];
            mchart.AnimationEnabled = (bool)pbItem.Properties["AnimationEnabled"];
            mchart.ScrollingEnabled = (bool)pbItem.Properties["ScrollingEnabled"];
            Visifire.Charts.Title chartTitle = new Visifire.Charts.Title();
            chartTitle.Text = (string)pbItem.Properties["Title"];
            mchart.Titles.Add(chartTitle);

            Visifire.Charts.Axis chartxAxis = new Visifire.Charts.Axis();
            chartxAxis.Title = (string)pbItem.Properties["xAxisLabel"];
            mchart.AxesX.Add(chartxAxis);

            Visifire.Charts.Axis chartyAxis = new Visifire.Charts.Axis();
            chartyAxis.Title = (string)pbItem.Properties["yAxisLabel"];
            mchart.AxesY.Add(chartyAxis);


            foreach (PBDataSerie ds in pbItem.DataSeries)
            {
                Visifire.Charts.DataSeries chartDataSeries = new Visifire.Charts.DataSeries();
                if (ds.LegendText != null && ds.LegendText != "")
                {
                    chartDataSeries.LegendText = ds.LegendText;
                }
                else
                {
                    chartDataSeries.ShowInLegend = false;
                }
                // A line thickness of 0 counts as unset and becomes 2.
                if (ds.LineThickness != 0)
                {
                    chartDataSeries.LineThickness = (double)ds.LineThickness;
                }
                else
                {
                    chartDataSeries.LineThickness = 2;
                }
                // A null or unlisted line style keeps the library default.
                if (ds.LineStyle != null)
                {
                    switch (ds.LineStyle.ToLower())
                    {
                        case "solid":
                            chartDataSeries.LineStyle = Visifire.Charts.LineStyles.Solid;
                            break;
                        case "dashed":
                            chartDataSeries.LineStyle = Visifire.Charts.LineStyles.Dashed;
                            break;
                        case "dotted":
                            chartDataSeries.LineStyle = Visifire.Charts.LineStyles.Dotted;
                            break;
                    }
                }
                chartDataSeries.Name = ds.Name;
                // Same Column fallback and lower-case matching as in UpdateChart.
                string RenderAs = ds.RenderAs;
                if (RenderAs == null || RenderAs == "")
                {
                    RenderAs = "Column";
                }

                switch (RenderAs.ToLower())
                {
                    case "area":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Area;
                        break;
                    case "bar":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Bar;
                        break;
                    case "bubble":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Bubble;
                        break;
                    case "column":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Column;
                        break;
                    case "doughnut":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Doughnut;
                        break;
                    case "line":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Line;
                        break;
                    case "pie":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Pie;
                        break;
                    case "point":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.Point;
                        break;
                    case "stackedarea":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedArea;
                        break;
                    case "stackedarea100":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedArea100;
                        break;
                    case "stackedbar":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedBar;
                        break;
                    case "stackedbar100":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedBar100;
                        break;
                    case "stackedcolumn":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedColumn;
                        break;
                    case "stackedcolumn100":
                        chartDataSeries.RenderAs = Visifire.Charts.RenderAs.StackedColumn100;
                        break;
                }
                foreach (PBDataPoint dp in ds.DataPoints)
                {
                    Visifire.Charts.DataPoint chartDataPoint = new Visifire.Charts.DataPoint();
                    chartDataPoint.YValue = dp.Value;
                    chartDataPoint.AxisXLabel = dp.Name;
                    chartDataSeries.DataPoints.Add(chartDataPoint);
                }
                mchart.Series.Add(chartDataSeries);
            }
            return mchart;
        }

        /// <summary>
        /// Builds a textbox from an element: grid cell and spans, alignments, margin, optional
        /// size, then text and formatting from Properties.
        /// </summary>
        TextBox CreateTextBox(PBElement pbItem)
        {
            TextBox textBox = new TextBox();
            if (pbItem.Name.Length > 0)
            {
                textBox.Name = pbItem.Name;
            }
            textBox.SetValue(Grid.ColumnProperty, pbItem.Column);
            textBox.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                textBox.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                textBox.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
            textBox.VerticalAlignment = VerticalAlignment.Stretch;
            // Vertical alignment is lower-cased in place; a null or unlisted value keeps Stretch.
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    textBox.VerticalContentAlignment = VerticalAlignment.Top;
                    textBox.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    textBox.VerticalContentAlignment = VerticalAlignment.Bottom;
                    textBox.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    textBox.VerticalContentAlignment = VerticalAlignment.Stretch;
                    textBox.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
            textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            textBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    textBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    textBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    textBox.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    textBox.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            textBox.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                textBox.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                textBox.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            // Width and height are set only when positive; otherwise layout sizes the box.
            if (pbItem.Width > 0)
            {
                textBox.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                textBox.Height = (double)pbItem.Height;
            }
            // All these keys must be in Properties, FontSize and AcceptReturn must hold an int and
            // a boolean, and the string values must not be null, since each is lower-cased or
            // tested below.
            bool acceptReturn = (bool)pbItem.Properties["AcceptReturn"];
            object background = pbItem.Properties["Background"];
            int fontSize = (int)pbItem.Properties["FontSize"];
            string text = pbItem.Properties["Text"] as string;
            string textAlignment = pbItem.Properties["TextAlignment"] as string;
            string textWrapping = pbItem.Properties["TextWrapping"] as string;
            string horizontalscrollbar = pbItem.Properties["HorizontalScrollBarVisibility"] as string;
            string verticalscrollbar = pbItem.Properties["VerticalScrollBarVisibility"] as string;
            // Text beginning with { is not assigned, so the box stays empty.
            if (!text.StartsWith("{"))
            {
                textBox.Text = text;
            }
            textBox.AcceptsReturn = acceptReturn;
            // A font size of 0 keeps the default size.
            if (Convert.ToInt32(fontSize) != 0)
            {
                textBox.FontSize = (double)Convert.ToInt32(fontSize);
            }
            textAlignment = textAlignment.ToLower();
            switch (textAlignment)
            {
                case "center":
                    textBox.TextAlignment = System.Windows.TextAlignment.Center;
                    break;
                case "left":
                    textBox.TextAlignment = System.Windows.TextAlignment.Left;
                    break;
                case "right":
                    textBox.TextAlignment = System.Windows.TextAlignment.Right;
                    break;
            }
            textWrapping = textWrapping.ToLower();
            switch (textWrapping)
            {
                case "nowrap":
                    textBox.TextWrapping = System.Windows.TextWrapping.NoWrap;
                    break;
                case "wrap":
                    textBox.TextWrapping = System.Windows.TextWrapping.Wrap;
                    break;
            }
            horizontalscrollbar = horizontalscrollbar.ToLower();
            switch (horizontalscrollbar)
            {
                case "auto":
                    textBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Auto;
                    break;
                case "disabled":
                    textBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    break;
                case "hidden":
                    textBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    break;
                case "visible":
                    textBox.HorizontalScrollBarVisibility = ScrollBarVisibility.Visible;
                    break;
            }
            verticalscrollbar = verticalscrollbar.ToLower();
            switch (verticalscrollbar)
            {
                case "auto":
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;
                    break;
                case "disabled":
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Disabled;
                    break;
                case "hidden":
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Hidden;
                    break;
                case "visible":
                    textBox.VerticalScrollBarVisibility = ScrollBarVisibility.Visible;
                    break;
            }
            return textBox;
        }

        /// <summary>
        /// Builds a text block much as CreateTextBox builds a textbox, but with black text, Center
        /// allowed as vertical alignment, no scroll bars, and a font size applied only when above
        /// 0.
        /// </summary>
        TextBlock CreateTextBlock(PBElement pbItem)
        {
            TextBlock textBlock = new TextBlock();
            if (pbItem.Name.Length > 0)
            {
                textBlock.Name = pbItem.Name;
            }
            textBlock.SetValue(Grid.ColumnProperty, pbItem.Column);
            textBlock.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                textBlock.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                textBlock.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    textBlock.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            textBlock.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "center":
                    textBlock.VerticalAlignment = VerticalAlignment.Center;
                    break;
                case "top":
                    textBlock.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    textBlock.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
            }
            textBlock.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                textBlock.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                textBlock.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            if (pbItem.Width > 0)
            {
                textBlock.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                textBlock.Height = (double)pbItem.Height;
            }
            object background = pbItem.Properties["Background"];
            int fontSize = (int)pbItem.Properties["FontSize"];
            string text = pbItem.Properties["Text"] as string;
            string textAlignment = pbItem.Properties["TextAlignment"] as string;
            string textWrapping = pbItem.Properties["TextWrapping"] as string;
            if (!text.StartsWith("{"))
            {
                textBlock.Text = text;
            }
            textBlock.Foreground = new SolidColorBrush(Colors.Black);
            if (fontSize > 0)
            {
                textBlock.FontSize = (double)Convert.ToInt32(fontSize);
            }
            textAlignment = textAlignment.ToLower();
            switch (textAlignment)
            {
                case "center":
                    textBlock.TextAlignment = System.Windows.TextAlignment.Center;
                    break;
                case "left":
                    textBlock.TextAlignment = System.Windows.TextAlignment.Left;
                    break;
                case "right":
                    textBlock.TextAlignment = System.Windows.TextAlignment.Right;
                    break;
            }
            textWrapping = textWrapping.ToLower();
            switch (textWrapping)
            {
                case "nowrap":
                    textBlock.TextWrapping = System.Windows.TextWrapping.NoWrap;
                    break;
                case "wrap":
                    textBlock.TextWrapping = System.Windows.TextWrapping.Wrap;
                    break;
            }
            return textBlock;
        }

        /// <summary>
        /// Builds a combo box from an element; each sub-element in Content becomes an item showing
        /// its Text property in black.
        /// </summary>
        ComboBox CreateComboBox(PBElement pbItem)
        {
            ComboBox combo = new ComboBox();
            if (pbItem.Name.Length > 0)
            {
                combo.Name = pbItem.Name;
            }
            combo.SetValue(Grid.ColumnProperty, pbItem.Column);
            combo.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                combo.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                combo.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            combo.VerticalContentAlignment = VerticalAlignment.Stretch;
            combo.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    combo.VerticalContentAlignment = VerticalAlignment.Top;
                    combo.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    combo.VerticalContentAlignment = VerticalAlignment.Bottom;
                    combo.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    combo.VerticalContentAlignment = VerticalAlignment.Stretch;
                    combo.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
            combo.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            combo.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    combo.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    combo.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    combo.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    combo.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    combo.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    combo.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            combo.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                combo.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                combo.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            if (pbItem.Width > 0)
            {
                combo.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                combo.Height = (double)pbItem.Height;
            }
            object background = pbItem.Properties["Background"];
            string maxDropDownHeight = pbItem.Properties["MaxDropDownHeight"] as string;
            object horizontalContentAlignment = pbItem.Properties["HorizontalContentAlignment"];
            string verticalContentAlignment = pbItem.Properties["VerticalContentAlignment"] as string;
            // MaxDropDownHeight arrives as a string; null converts to 0 and keeps the default,
            // while text that is not a whole number throws FormatException.
            if (Convert.ToInt32(maxDropDownHeight) != 0)
            {
                combo.MaxDropDownHeight = (double)Convert.ToInt32(maxDropDownHeight);
            }
            // The VerticalContentAlignment property overrides the content alignment set from the
            // element's VerticalAlignment above; it must not be null.
            verticalContentAlignment = verticalContentAlignment.ToLower();
            switch (verticalContentAlignment)
            {
                case "top":
                    combo.VerticalContentAlignment = VerticalAlignment.Top;
                    break;
                case "center":
                    combo.VerticalContentAlignment = VerticalAlignment.Center;
                    break;
                case "bottom":
                    combo.VerticalContentAlignment = VerticalAlignment.Bottom;
                    break;
            }
            if (pbItem.Content != null)
            {
                if (pbItem.Content.Count > 0)
                {
                    foreach (PBElement subItem in pbItem.Content)
                    {
                        ListBoxItem item = new ListBoxItem();
                        item.Content = ((string)subItem.Properties["Text"]);
                        item.Foreground = new SolidColorBrush(Colors.Black);
                        combo.Items.Add(item);
                    }
                    // With at least one item the first is selected.
                    combo.SelectedIndex = 0;
                }
            }
            return combo;
        }
        /// <summary>
        /// Builds a button from an element and, for each Click event with a script, records the
        /// script in controlsList and wires PBButtonClick.
        /// </summary>
        private Button CreateButton(PBElement pbItem)
        {
            Button but = new Button();
            if (pbItem.Name.Length > 0)
            {
                but.Name = pbItem.Name;
            }
            but.SetValue(Grid.ColumnProperty, pbItem.Column);
            but.SetValue(Grid.RowProperty, pbItem.Row);
            if (pbItem.ColumnSpan > 1)
            {
                but.SetValue(Grid.ColumnSpanProperty, pbItem.ColumnSpan);
            }
            if (pbItem.RowSpan > 1)
            {
                but.SetValue(Grid.RowSpanProperty, pbItem.RowSpan);
            }
            but.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Stretch;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            but.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                but.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                but.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            object background = pbItem.Properties["Background"];
            int fontSize = (int)pbItem.Properties["FontSize"];
            string text = pbItem.Properties["Text"] as string;
            if (Convert.ToInt32(fontSize) != 0)
            {
                but.FontSize = (double)Convert.ToInt32(fontSize);
            }
            if (!text.StartsWith("{"))
            {
                but.Content = text;
            }
            but.VerticalContentAlignment = VerticalAlignment.Center;
            but.VerticalAlignment = VerticalAlignment.Stretch;
            if (pbItem.VerticalAlignment != null)
            {
                pbItem.VerticalAlignment = pbItem.VerticalAlignment.ToLower();
            }
            switch (pbItem.VerticalAlignment)
            {
                case "top":
                    but.VerticalContentAlignment = VerticalAlignment.Top;
                    but.VerticalAlignment = VerticalAlignment.Top;
                    break;
                case "bottom":
                    but.VerticalContentAlignment = VerticalAlignment.Bottom;
                    but.VerticalAlignment = VerticalAlignment.Bottom;
                    break;
                case "stretch":
                    but.VerticalContentAlignment = VerticalAlignment.Stretch;
                    but.VerticalAlignment = VerticalAlignment.Stretch;
                    break;
            }
            // Horizontal alignment and margin are applied a second time; this pass gives the final
            // values, with content centred unless the element names an alignment.
            but.HorizontalAlignment = System.Windows.HorizontalAlignment.Stretch;
            but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
            if (pbItem.HorizontalAlignment != null)
            {
                pbItem.HorizontalAlignment = pbItem.HorizontalAlignment.ToLower();
            }
            switch (pbItem.HorizontalAlignment)
            {
                case "center":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Center;
                    break;
                case "right":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Right;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Right;
                    break;
                case "left":
                    but.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                    but.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
                    break;
            }
            but.Margin = new Thickness(2);
            if (pbItem.Margin.Count == 1)
            {
                but.Margin = new Thickness(pbItem.Margin[0]);
            }
            else if (pbItem.Margin.Count == 4)
            {
                List<double> widths = pbItem.Margin;
                but.Margin = new Thickness(widths[0], widths[1], widths[2], widths[3]);
            }
            if (pbItem.Width > 0)
            {
                but.Width = (double)pbItem.Width;
            }
            if (pbItem.Height > 0)
            {
                but.Height = (double)pbItem.Height;
            }
            // Events must not be null.
            if (pbItem.Events.Count > 0)
            {
                foreach (PBEvent pbEvent in pbItem.Events)
                {
                    if (pbEvent.Script != null && pbEvent.Script.Length > 0)
                    {
                        if (pbEvent.Name == "Click")
                        {
                            // Keyed by element name, so a later button with the same name replaces
                            // the script; Tag keeps the element so PBButtonClick can read its
                            // events and references.
                            controlsList[pbItem.Name] = pbEvent.Script;
                            but.Tag = pbItem;
                            but.Click += new RoutedEventHandler(PBButtonClick);
                        }
                    }
                }
            }
            return but;
        }
    }
}
