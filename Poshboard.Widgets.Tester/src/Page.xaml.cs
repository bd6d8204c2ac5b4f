/*
 * Runs PowerShell code typed into a widget tester on a server over a polling duplex channel and
 * shows each reply either as text or as a chart, while plotting the time between replies. The Play
 * and Snapshot buttons save the code into the widget's XML state through a plain HTTP service,
 * then start a chain of asynchronous open, send and receive steps that ends in a receive loop.
 * Callbacks may run off the UI thread, so the visual changes they make are posted through the
 * SynchronizationContext captured when the chain starts. Flags shared across these steps
 * (RenderType, SetStop, OneShot, FirstReceived) decide what is sent, when the channel closes and
 * whether the reply area must be rebuilt.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Poshboard.Widgets.Tester.PoshboardWCFRef;
using System.ServiceModel;
using System.Xml.Linq;
using System.Threading;
using System.ServiceModel.Channels;
using Visifire.Charts;

namespace Poshboard.Widgets.Tester
{
    public partial class Page : UserControl
    {   private bool FirstReceived = true;
        /// <summary>
        /// Backing XML for the widget state; GetState replaces it wholesale when the host passes a
        /// widget id, otherwise State builds a default on first use.
        /// </summary>
        private XElement _State;
#region Properties

		public string Poshcode
		{
			// Reads fall back to an empty string when the element is absent, while the setter
			// needs the element to exist in State; the same pattern holds for the three properties
			// below.
			get { return (State.Element("poshcode") ?? new XElement("poshcode", "")).Value; }
			set { State.Element("poshcode").Value = value; }
		}
		
		public string playchart
		{
			get { return (State.Element("playchart") ?? new XElement("playchart", "")).Value; } 
			set { State.Element("playchart").Value = value; }
		}

        public string playstring
        {
            get { return (State.Element("playstring") ?? new XElement("playstring", "")).Value; }
            set { State.Element("playstring").Value = value; }
        }

        public string snapshot
        {
            get { return (State.Element("snapshot") ?? new XElement("snapshot", "")).Value; }
            set { State.Element("snapshot").Value = value; }
        }

		private XElement State
		{
			// Lazily creates the default document with all four elements, so a page without host
			// state can still read and set every property.
			get
			{
				if (_State == null)
				{
					_State = XElement.Parse("<state>" +
			            "<poshcode>Type your PowerShell code here...</poshcode>" +
                        "<playchart></playchart>" +
			            "<playstring></playstring>" +
			            "<snapshot></snapshot>" +
			            "</state>");
				}
				return _State;
			}
			set { _State = value; }
		}
#endregion

        /// <summary>
        /// Set until the first reply arrives, so the statistics chart's axes, series and points are
        /// built only once.
        /// </summary>
        private bool initStatChart = true;

        //3 Modes of Operations
        private string RenderType = "";
        /// <summary>
        /// Captured in InitializeDuplex on the calling thread; callbacks post their UI work through
        /// it.
        /// </summary>
        private SynchronizationContext uiThread;
        /// <summary>
        /// Script text sent as the body of the order message.
        /// </summary>
        private string order = "";
        /// <summary>
        /// One text box reused for every text reply; it is added to the reply area again after the
        /// area has been cleared.
        /// </summary>
        private TextBox textreturn = new TextBox();
        /// <summary>
        /// Chart currently shown in the reply area; WriteChart updates it in place or swaps it for
        /// a new one.
        /// </summary>
        private Chart _chart = new Chart();
        public Page()
        {
            InitializeComponent();
            GetState(); //has to happen that way loadsate is called before user loadstate happens
            // Stop stays disabled until a Play run starts; Snapshot never enables it.
            Stop.IsEnabled = false;
            PoshInput.Focus();
            Loaded += OnLoaded;
            Snapshot.Click += Snapshot_Click;
            PlayString.Click += PlayString_Click;
            PlayChart.Click += PlayChart_Click;
            Stop.Click += Stop_Click;
            PoshInput.GotFocus += PoshInput_GotFocus;
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {   
            GetState();
        }

        /// <summary>
        /// OneShot makes the loop stop after the first displayed reply; SetStop asks the loop to
        /// close the channel when the next message arrives.
        /// </summary>
        bool OneShot = false;
        bool SetStop = false;
        private void Snapshot_Click(object sender, RoutedEventArgs e)
        {
            // Snapshot leaves RenderType as it is, so it sends whichever order type was used last.
            // If none has been used, it sends a string order.
            if (RenderType == "")
                RenderType = "string";
            OneShot = true; //Set for closing channel at complete receive instead of sending receive loop
            Snapshot.IsEnabled = false;
            PlayString.IsEnabled = false;
            PlayChart.IsEnabled = false;
            // The code is saved before the channel opens; the order sent later reads
            // PoshInput.Text directly, not the saved form.
            SaveState();
            InitializeDuplex();
        }

        /// <summary>
        /// Start of the interval measured in CompleteReceive: the send time for the first reply,
        /// then the arrival time of the previous reply.
        /// </summary>
        DateTime ScriptStartTime = new DateTime();
        DateTime ScriptStopTime = new DateTime();
        /// <summary>
        /// Sliding window of the last 20 intervals in seconds, oldest first; its length also fixes
        /// the point count of the statistics chart.
        /// </summary>
        double[] _data = new double[20];
        private void PlayString_Click(object sender, RoutedEventArgs e)
        {
            PlayString.IsEnabled = false;
            PlayChart.IsEnabled = false;
            Snapshot.IsEnabled = false;

            SaveState();

            // The first string run adds the shared text box to the reply area; later runs only
            // blank its text, since the box is still shown.
            if (FirstReceived)
            {
                textreturn.Background = new SolidColorBrush(Colors.Black);
                textreturn.Foreground = new SolidColorBrush(Colors.White);
                reply.Children.Add(textreturn);
                FirstReceived = false;
            }
            else
            {
                textreturn.Text = "";
            }

            RenderType = "string";
            // Stop becomes usable, and a stop request left from an earlier run is cleared so the
            // new loop keeps receiving.
            Stop.IsEnabled = true;
            SetStop = false;
            InitializeDuplex();
             
        }

        private void PlayChart_Click(object sender, RoutedEventArgs e)
        {
            PlayString.IsEnabled = false;
            PlayChart.IsEnabled = false;
            Snapshot.IsEnabled = false;

            // No reply-area setup happens here; WriteChart builds or updates the chart when data
            // arrives.
            RenderType = "chart";
            Stop.IsEnabled = true;
            SetStop = false;

            SaveState();

             InitializeDuplex();
            
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            Stop.IsEnabled = false;
            Stop.Focus();
            // The channel is not closed here; CompleteReceive sees the flag when the next message
            // arrives and closes then, discarding that message.
            SetStop = true;
        }

        private void PoshInput_GotFocus(object sender, RoutedEventArgs e)
        {
            // Compared case-insensitively against the placeholder, so the prompt clears on focus
            // while user code is kept.
            if (PoshInput.Text.ToLower() == "type your powershell code here...")
                PoshInput.Text = "";
        }

        private void GetState()
        {
            var app = Application.Current as App;
            // State is read from the host only when a widget id is present; otherwise the default
            // document from State stays in use.
            if (app.InitParams.ContainsKey("WidgetId"))
            {
                _State = XElement.Parse(app.InitParams["State"]);
                if (Poshcode != "Type your PowerShell code here...")
                {
                    // Reverses the encoding done in SaveState: "%%" back to commas and "??" back
                    // to double quotes, so a%%??b?? becomes a,"b".
                    string _holder = this.Poshcode.Replace("%%", ",");
                    _holder = _holder.Replace("??", "\"");
                    PoshInput.Text = _holder;
                }
                else
                {
                    PoshInput.Text = Poshcode;
                }
            }
            
        }

        private void SaveState()
        {
            var app = Application.Current as App;
            string username = app.InitParams["username"];
            //change Poshcode and save

            string _holder = PoshInput.Text.Replace(",", "%%");
            // Commas become "%%" and double quotes become "??" before storing, so a,"b" is stored
            // as a%%??b??; GetState undoes this.
            _holder = _holder.Replace("\"", "??");

            this.Poshcode = _holder;
            // Without a widget id the encoded code stays only in the in-memory State and nothing
            // is sent to the service.
            if (app.InitParams.ContainsKey("WidgetId"))
            {
                int WidgetId = Convert.ToInt32(app.InitParams["WidgetId"]);
                PoshboardServiceClient proxy = GetPoshboardServiceClient();
                // No completion handler is attached, so the duplex run that follows starts whether
                // or not the save succeeds.
                proxy.SaveWidgetStateAsync(WidgetId, this.State.ToString(), username);
            }
        }

        /// Returns PoshboardServiceClient connected to $baseUrl/PoshboardService.svc
        public static PoshboardServiceClient GetPoshboardServiceClient()
        {
            // Transport security is chosen when the page itself was served over https, otherwise
            // none; both size limits are raised to int.MaxValue so large messages are not rejected
            // for size.
            var binding = new BasicHttpBinding(System.Windows.Application.Current.Host.Source.Scheme.Equals("https", 
                StringComparison.InvariantCultureIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None) 
                { MaxReceivedMessageSize = int.MaxValue, MaxBufferSize = int.MaxValue};

            // The relative path resolves against the package's own URI, so the service is looked
            // up one folder above the folder holding the package.
            var endpoint = new EndpointAddress(new Uri(System.Windows.Application.Current.Host.Source, "../PoshboardService.svc"));
            return new PoshboardServiceClient(binding, endpoint);
        }

        private void InitializeDuplex()
        {
            // Must run on the UI thread, as the button handlers do, so that callbacks posted later
            // reach the controls' thread.
            uiThread = SynchronizationContext.Current;
            uiThread.Post(SetConnectStatus, "Start Pending...");

            // --------------------------------  Component Creation ---------------------------------------
            // Binding: Uses a custom polling duplex binding that is configured on the client and server
            PollingDuplexHttpBinding binding = new PollingDuplexHttpBinding();
            // Sets how long the session may stay idle, one minute here.
            binding.InactivityTimeout = TimeSpan.FromMinutes(1);
            IChannelFactory<IDuplexSessionChannel> factory = binding.BuildChannelFactory<IDuplexSessionChannel>(new BindingParameterCollection());

            // Each async step below follows one pattern: if Begin completed synchronously the
            // caller finishes it and the callback returns early, so each End call runs once.
            IAsyncResult result = factory.BeginOpen(OnOpenCompleteFactory, factory);
            if (result.CompletedSynchronously)
            {
                CompleteOpenFactory(result);
            }
        }

        private void OnOpenCompleteFactory(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }
            CompleteOpenFactory(result);
        }

        void CompleteOpenFactory(IAsyncResult result)
        {
            IChannelFactory<IDuplexSessionChannel> factory = (IChannelFactory<IDuplexSessionChannel>)result.AsyncState;
            factory.EndOpen(result);

            // The duplex service is resolved the same way as the plain service, next to it
            // relative to the package URI.
            var endpoint = new EndpointAddress(new Uri(System.Windows.Application.Current.Host.Source, "../PoshboardDuplexService.svc"));
            IDuplexSessionChannel channel = factory.CreateChannel(endpoint);
           
            IAsyncResult channelResult = channel.BeginOpen(OnOpenCompleteChannel, channel);
            if (channelResult.CompletedSynchronously)
            {
                CompleteOpenChannel(channelResult);
            }
        }
        
        private void OnOpenCompleteChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }
            CompleteOpenChannel(result);
        }

        private void CompleteOpenChannel(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndOpen(result);

            // The raw editor text is sent, not the comma and quote encoded form stored in State.
            order = PoshInput.Text;

            // Timing starts here, so the first interval covers sending, running the script and the
            // first reply.
            ScriptStartTime = DateTime.Now;
            // Any other RenderType sends nothing, yet the receive loop below still starts.
            if (RenderType == "string")
            {

                // The action string selects the text order on the service; the body is the script
                // text.
                Message orderToSend = Message.CreateMessage(channel.GetProperty<MessageVersion>(),
                    "Silverlight/IDuplexService/OrderString", order);
                IAsyncResult sendResult = channel.BeginSend(orderToSend, OnSend, channel);
                if (sendResult.CompletedSynchronously)
                {
                    CompleteOnSend(sendResult);
                }
            }
            else if (RenderType == "chart")
            {
                // The chart order uses its own action, so the service replies with chart elements
                // instead of strings.
                Message orderToSend = Message.CreateMessage(channel.GetProperty<MessageVersion>(),
                  "Silverlight/IDuplexService/OrderChart", order);
                IAsyncResult sendResult = channel.BeginSend(orderToSend, OnSend, channel);
                if (sendResult.CompletedSynchronously)
                {
                    CompleteOnSend(sendResult);
                }
            }

            // Receiving begins right after BeginSend, without waiting for the send to finish.
            ReceiveLoop(channel);
        }


        private void OnSend(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }
            CompleteOnSend(result);

        }

        private void CompleteOnSend(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndSend(result);

            // Status turns green once the order has been sent.
            uiThread.Post(SetConnectStatus, "Duplex Online");
        }


        private void ReceiveLoop(IDuplexSessionChannel channel)
        {
            // Each receive handles one message; CompleteReceive calls back here to wait for the
            // next, forming a loop that runs until the channel is closed.
            IAsyncResult result = channel.BeginReceive(OnReceiveComplete, channel);
            if (result.CompletedSynchronously)
            {
                CompleteReceive(result);
            }
        }
        private void OnReceiveComplete(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }
            CompleteReceive(result);
        }

        private void CompleteReceive(IAsyncResult result)
        {
            // Time is taken when the receive completes, before the body is read, and the start is
            // reset, so each interval spans from the previous reply to this one; a gap of 1 s 234
            // ms shows as 0 mn 1 sec 234 ms.
            ScriptStopTime = DateTime.Now;
            TimeSpan duration = ScriptStopTime - ScriptStartTime;
            string _content = "Script Execution time = " + duration.Minutes + " mn " + duration.Seconds + " sec " + duration.Milliseconds + " ms";
            ScriptStartTime = DateTime.Now;

            //----------------------- Update Chart -----------------------
            if (initStatChart)
            {
                // Queued ahead of the first update, so the statistics chart has its 20 points when
                // UpdateScriptStatChart runs.
                uiThread.Post(InitializeSCriptStatChart, "");
                initStatChart = false;
            }
            uiThread.Post(SetScriptTime, _content);
            uiThread.Post(UpdateScriptStatChart, duration);
            //----------------------- Update Chart End -------------------

            IDuplexSessionChannel channel2 = (IDuplexSessionChannel)result.AsyncState;
            try
            {
                // EndReceive may throw when the channel has faulted; that case is caught at the
                // end of this method.
                Message response = channel2.EndReceive(result);

                // response is null when channel is ignorantly closed while service is waiting for a message
                if (response == null)
                {
                    // A null message ends the loop by closing this side of the channel.
                    IAsyncResult clientCloseResult = channel2.BeginClose(OnCloseChannel, channel2);
                    if (clientCloseResult.CompletedSynchronously)
                    {
                        CompleteCloseChannel(clientCloseResult);
                    }
                }
                else
                {
                    if (RenderType == "string")
                    {

                       // The body is read before the stop check, so a message arriving after Stop
                       // is consumed but never displayed.
                       string reply = response.GetBody<string>();
                       
                       if (SetStop)
                       {
                           uiThread.Post(SetConnectStatus, "Stop Pending...");
                           IAsyncResult clientCloseResult = channel2.BeginClose(OnCloseChannel, channel2);
                           if (clientCloseResult.CompletedSynchronously)
                           {
                               CompleteCloseChannel(clientCloseResult);
                           }
                       }
                       else
                       {
                           uiThread.Post(SetConnectStatus, "Data Received");
                           uiThread.Post(WriteText, reply);

                           // In snapshot mode the first shown reply arms the stop, so the next
                           // message closes the channel.
                           if (OneShot)
                               SetStop = true;

                           ReceiveLoop(channel2);
                       }
                    }
                    else if (RenderType == "chart")
                    {

                        // Chart replies carry a designer element describing grid placement,
                        // properties and data series.
                        SLDesignerClass.PBElement element = response.GetBody<SLDesignerClass.PBElement>();

                        if (SetStop)
                        {
                            uiThread.Post(SetConnectStatus, "Stop Pending...");
                            IAsyncResult clientCloseResult = channel2.BeginClose(OnCloseChannel, channel2);
                            if (clientCloseResult.CompletedSynchronously)
                            {
                                CompleteCloseChannel(clientCloseResult);
                            }
                        }
                        else
                        {
                            uiThread.Post(SetConnectStatus, "Data Received");
                            uiThread.Post(WriteChart, element);
                            if (OneShot)
                                SetStop = true;

                            ReceiveLoop(channel2);
                        }
                    }

                }
            }
            catch (CommunicationObjectFaultedException)
            {
                // User closed window/app
            }
        }

        void WriteChart(object chart)
        {   
            uiThread.Post(SetConnectStatus, "Duplex Online");
            // The first chart message builds the chart. Later messages copy YValue and the label
            // into the existing points, adding the points the chart lacks; a message with more
            // series than the chart replaces it.
            if (FirstReceived)
            {
                _chart = CreateChart((SLDesignerClass.PBElement)chart);
                reply.Children.Add(_chart);
                FirstReceived = false;
            }
            else
            {
                if (!FirstReceived)
                {
                    Chart tempchart = CreateChart((SLDesignerClass.PBElement)chart);
                    // Example: the chart shows 2 series and a message brings 3, so the new chart
                    // replaces the old one outright and nothing is copied.
                    if (tempchart.Series.Count > _chart.Series.Count)
                    {
                        reply.Children.Remove(_chart);
                        _chart = tempchart;
                        reply.Children.Add(_chart);
                        return;
                    }
                    // With equal or fewer series, each series is matched by index; if the chart
                    // has 3 points and the message 5, two empty points are added and all five get
                    // new values, while points past the message's count keep their old ones.
                    // Theme, title and axis titles stay as first built.
                    for (int i = 0; i < tempchart.Series.Count; i++)
                    {
                        for (int j = 0; j < tempchart.Series[i].DataPoints.Count; j++)
                        {
                            if (j >= _chart.Series[i].DataPoints.Count)
                            {
                                _chart.Series[i].DataPoints.Add(new DataPoint());
                            }
                            _chart.Series[i].DataPoints[j].YValue = tempchart.Series[i].DataPoints[j].YValue;
                            _chart.Series[i].DataPoints[j].AxisXLabel = tempchart.Series[i].DataPoints[j].AxisXLabel;
                        }  
                    }
                }
            }
            
        }
        void WriteText(object text)
        {
            // "Duplex Offline" empties the reply area, so a later snapshot shows the text box again.
            if (textreturn.Parent == null)
            {
                reply.Children.Add(textreturn);
                FirstReceived = false;
            }
            textreturn.Text = (string)text;
            uiThread.Post(SetConnectStatus, "Duplex Online");
        }
        void InitializeSCriptStatChart(object stat)
        {
            // Sets up the statistics chart once: hidden X labels, a Y axis starting at zero, green
            // grid lines and one line series with one empty point per slot of _data.
            Axis _xaxis = new Axis();
            _xaxis.AxisLabels.Enabled = false;
            ChartGrid _xchartgrid = new ChartGrid();
            _xchartgrid.LineColor = new SolidColorBrush(Color.FromArgb(255, 0, 128, 64));
            _xchartgrid.LineThickness = 1;
            _xaxis.Grids.Add(_xchartgrid);
            ScriptStatChart.AxesX.Add(_xaxis);

            Axis _yaxis = new Axis();
            _yaxis.AxisMinimum = 0;
            _yaxis.AxisLabels.Enabled = true;
            ChartGrid _ychartgrid = new ChartGrid();
            _ychartgrid.LineColor = new SolidColorBrush(Color.FromArgb(255, 0, 128, 64));
            _ychartgrid.LineThickness = 1;
            _yaxis.Grids.Add(_ychartgrid);
            ScriptStatChart.AxesY.Add(_yaxis);

            ScriptStatChart.Series.Add(new DataSeries
            {
                RenderAs = RenderAs.Line
            }
            );
            ScriptStatChart.Series[0].Color = new SolidColorBrush(Color.FromArgb(255, 0, 255, 0));
            for (int i = 0; i < _data.Length; i++)
            {
                ScriptStatChart.Series[0].DataPoints.Add(new DataPoint());
            }
           
        }
        void UpdateScriptStatChart(object duration)
        {
            TimeSpan _duration = (TimeSpan)duration;
            // The window is shifted first, then every point is rewritten, so point i always shows
            // _data[i] and the newest interval is at the right.
            UpdateData(_duration);
            for (int i = 0; i < _data.Length; i++)
            {
                ScriptStatChart.Series[0].DataPoints[i].YValue = _data[i];
            }
        }

        double[] UpdateData(TimeSpan _duration)
        {
            //Shift Data Points
            for (int i = 0; i < _data.Length - 1; i++)
            {
                // Each value moves one slot toward the start, dropping the oldest at index 0.
                _data[i] = _data[i + 1];
            }

            //Update data point per new session results
            double _value = 0;

            // Example: 1 s 234 ms gives 1 + 0.234 = 1.234, stored as 1.23 after rounding to two
            // places.
            _value = _duration.Seconds + ((double)_duration.Milliseconds / 1000);

            _data[_data.Length - 1] = Math.Round(_value, 2);

            return _data;


        }


        private void OnCloseChannel(IAsyncResult result)
        {
            if (result.CompletedSynchronously)
            {
                return;
            }
           CompleteCloseChannel(result);
        }

        private void CompleteCloseChannel(IAsyncResult result)
        {
            IDuplexSessionChannel channel = (IDuplexSessionChannel)result.AsyncState;
            channel.EndClose(result);

            // A snapshot close re-enables the buttons but keeps the reply on screen, while a
            // normal close posts "Duplex Offline", which clears the reply area.
            if (OneShot)
            {
                uiThread.Post(SetOneShotAvailability, "Available");
                OneShot = false;
                // Both flags are reset so the next run starts with a live loop.
                SetStop = false;
            }
            else
            {
                uiThread.Post(SetConnectStatus, "Duplex Offline");
                SetStop = false;
            }
        }

        /// <summary>
        /// Shows the offline state like SetConnectStatus does, but leaves the reply area and
        /// FirstReceived untouched, so the snapshot result stays visible.
        /// </summary>
        private void SetOneShotAvailability(object text)
        {
            Snapshot.IsEnabled = true;
            PlayString.IsEnabled = true;
            PlayChart.IsEnabled = true;
            ConnectStatus.Background = new SolidColorBrush(Colors.Red);
            ConnectStatus.Text = "Duplex Offline";
        }
        private void SetScriptTime(object text)
        {
            Stats.Text = text.ToString();
        }
        /// <summary>
        /// The status text picks the colour: red offline, green online, white on data, yellow while
        /// starting or stopping; any other text changes nothing.
        /// </summary>
        private void SetConnectStatus(object text)
        {
            // Offline also empties the reply area and sets FirstReceived, so the next text or
            // chart reply rebuilds its element, then re-enables the three start buttons.
            if (text.ToString() == "Duplex Offline")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Red);
                ConnectStatus.Text = text.ToString();

                reply.Children.Clear();
                FirstReceived = true;
                PlayString.IsEnabled = true;
                PlayChart.IsEnabled = true;
                Snapshot.IsEnabled = true;
            }
            else if (text.ToString() == "Duplex Online")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Green);
                ConnectStatus.Text = text.ToString();

            }
            else if (text.ToString() == "Data Received")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.White);
                ConnectStatus.Text = text.ToString();

            }
            else if (text.ToString() == "Start Pending...")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                ConnectStatus.Text = text.ToString();

            }
            else if (text.ToString() == "Stop Pending...")
            {
                ConnectStatus.Background = new SolidColorBrush(Colors.Yellow);
                ConnectStatus.Text = text.ToString();

            }
        }
        /// <summary>
        /// Builds a new chart from a designer element, placing it in the grid cell given by Column
        /// and Row and setting spans only when above 1; the Theme, Title, xAxisLabel and yAxisLabel
        /// entries of Properties are cast to strings.
        /// </summary>
        private Chart CreateChart(SLDesignerClass.PBElement chart)
        {
            SLDesignerClass.PBElement _chart = chart;
            Chart _result = new Chart();
            _result.Watermark = false;
            _result.SetValue(Grid.ColumnProperty, _chart.Column);
            _result.SetValue(Grid.RowProperty, _chart.Row);
            if (_chart.ColumnSpan > 1) _result.SetValue(Grid.ColumnSpanProperty, _chart.ColumnSpan);
            if (_chart.RowSpan > 1) _result.SetValue(Grid.RowSpanProperty, _chart.RowSpan);
            _result.Theme = (string)_chart.Properties["Theme"];
            _result.AnimationEnabled = false;
            Title _chartTitle = new Title();
            _chartTitle.Text = (string)_chart.Properties["Title"];
            _result.Titles.Add(_chartTitle);
            Axis _xAxis = new Axis();
            _xAxis.Title = (string)_chart.Properties["xAxisLabel"];
            _result.AxesX.Add(_xAxis);
            Axis _yAxis = new Axis();
            _yAxis.Title = (string)_chart.Properties["yAxisLabel"];
            _result.AxesY.Add(_yAxis);
            foreach (SLDesignerClass.PBDataSerie data in _chart.DataSeries)
            {
                DataSeries _dataSeries = new DataSeries();
                // Series without legend text are hidden from the legend.
                if (data.LegendText != "" && data.LegendText != null)
                {
                    _dataSeries.LegendText = data.LegendText;
                }
                else
                {
                    _dataSeries.ShowInLegend = false;
                }
                _dataSeries.Name = data.Name;
                string _renderType = data.RenderAs;
                // A missing or empty RenderAs falls back to Column.
                if (_renderType == null || _renderType == "")
                {
                    //Set default value to Column
                    _renderType = "Column";
                }
                // Matching is case-insensitive, so "StackedBar" selects StackedBar; a name
                // matching no case leaves RenderAs unassigned.
                switch (_renderType.ToLower())
                {
                    case "area":
                        _dataSeries.RenderAs = RenderAs.Area;
                        break;
                    case "bar":
                        _dataSeries.RenderAs = RenderAs.Bar;
                        break;
                    case "bubble":
                        _dataSeries.RenderAs = RenderAs.Bubble;
                        break;
                    case "column":
                        _dataSeries.RenderAs = RenderAs.Column;
                        break;
                    case "doughnut":
                        _dataSeries.RenderAs = RenderAs.Doughnut;
                        break;
                    case "line":
                        _dataSeries.RenderAs = RenderAs.Line;
                        break;
                    case "pie":
                        _dataSeries.RenderAs = RenderAs.Pie;
                        break;
                    case "point":
                        _dataSeries.RenderAs = RenderAs.Point;
                        break;
                    case "stackedarea":
                        _dataSeries.RenderAs = RenderAs.StackedArea;
                        break;
                    case "stackedarea100":
                        _dataSeries.RenderAs = RenderAs.StackedArea100;
                        break;
                    case "stackedbar":
                        _dataSeries.RenderAs = RenderAs.StackedBar;
                        break;
                    case "stackedbar100":
                        _dataSeries.RenderAs = RenderAs.StackedBar100;
                        break;
                    case "stackedcolumn":
                        _dataSeries.RenderAs = RenderAs.StackedColumn;
                        break;
                    case "stackedcolumn100":
                        _dataSeries.RenderAs = RenderAs.StackedColumn100;
                        break;
                }
                // Each point takes its Value as Y and its Name as the X-axis label, in the order
                // received.
                foreach (SLDesignerClass.PBDataPoint dataPoint in data.DataPoints)
                {
                    DataPoint _dataPoint = new DataPoint();
                    _dataPoint.YValue = dataPoint.Value;
                    _dataPoint.AxisXLabel = dataPoint.Name;
                    _dataSeries.DataPoints.Add(_dataPoint);
                }
                _result.Series.Add(_dataSeries);
            }
            return _result;
        }
    }
}
