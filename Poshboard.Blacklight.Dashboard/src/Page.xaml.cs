/*
 * Runs a PowerShell script typed into the widget and shows the charts the Poshboard service
 * returns, each in its own drag-dock panel. The script is kept in an XML state. Its poshcode
 * element is read from the host's InitParams on load and written back through
 * SaveWidgetStateAsync. LaunchCode hides the editor, shows a timestamped loading log, saves the
 * state, then calls ReturnChartsAsync. webService_ReturnChartsCompleted swaps the loader for the
 * dock, building a text panel for a result titled "PowerShell Error" and a chart through
 * CreateChart for any other, while editMode and the Edit button switch between the code box and
 * the output grid.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

using System.Windows.Browser;

using System.Xml.Linq;

using VisifireClass;
using Visifire.Charts;

using Blacklight.Silverlight.Controls;

using Poshboard.Blacklight.Dashboard.PoshboardWCFRef;

namespace Poshboard.Blacklight.Dashboard
{
    /// <summary>
    /// Interface Widget Instance of Poshboard
    /// </summary>
    public partial class Page : UserControl
    {
        // Widget main variable :
        private XElement _State = null;
        /// <summary>
        /// Last chart built by CreateChart; each call replaces it, so it only refers to the newest
        /// panel's chart.
        /// </summary>
        private Chart _chart;
        /// <summary>
        /// Loader placed in VisiChartGrid while a call is in flight; LaunchCode and the completion
        /// handler write one timestamped line into its Content for each stage.
        /// </summary>
        public LoadingAnimation loadwait = new LoadingAnimation();
        /// <summary>
        /// True while the code box is showing; btnEdit_Click flips it and LaunchCode clears it.
        /// </summary>
        private bool editMode = true;
        /// <summary>
        /// Holds one panel per returned result; it is cleared when a result arrives and added to
        /// VisiChartGrid once the loader has been removed.
        /// </summary>
        public DragDockPanelHost dock = new DragDockPanelHost();

        // Constructor
        public Page()
        {
            InitializeComponent();

            // Forcing focus to the textbox
            txtPoshCode.Focus();

            // Reading the state, and the automatic run it may start, waits for the Loaded event.
            this.Loaded += new RoutedEventHandler(OnLoaded);
            this.btnEdit.Click += new RoutedEventHandler(btnEdit_Click);
            this.btnExecute.Click += new RoutedEventHandler(btnExecute_Click);
            this.btnOptions.Click += new RoutedEventHandler(btnConfig_Click);
            this.txtPoshCode.GotFocus += new RoutedEventHandler(txtPoshCode_GotFocus);
        }

        #region WIDGET MANAGEMENT : GetState / SaveState / property specifics variables

        // Get & Set POSHCODE out of the state attribute
        public string Poshcode
        {
            // A missing poshcode element reads as an empty string through a throwaway element.
            get
            {
                return (this.State.Element("poshcode") ?? new XElement("poshcode", "")).Value;
            }
            set
            {
                // The setter needs the poshcode element to exist; the default state has it, but a
                // state parsed from InitParams must carry it too or this throws
                // NullReferenceException.
                this.State.Element("poshcode").Value = value;
            }
        }

        private XElement State
        {
            get
            {
                // The first read creates a default state holding only the prompt text as its
                // script.
                if (_State == null) _State = XElement.Parse("<state><poshcode>Type your PowerShell code here...</poshcode></state>");
                return _State;
            }
            set
            {
                _State = value;
            }
        }

        /// <summary>
        /// Only acts when the host supplied a WidgetId; the State parameter must then be present
        /// and well-formed XML, or the indexer or XElement.Parse throws.
        /// </summary>
        private void GetState()
        {
            // Fetching Initialisation Options from HTML Object Tag ( WidgetId, State )
            App app = Application.Current as App;
            
            // is the widget init parameters contains required parameters
            if (app.InitParams.ContainsKey("WidgetId"))
            {
                _State = XElement.Parse(app.InitParams["State"]);

                // A stored script other than the prompt text is decoded and run at once, so a
                // saved widget shows its output on load without a click.
                if (Poshcode != "Type your PowerShell code here...")
                {
                    // transcoding funky characters
                    string restoreposhcode = Poshcode.Replace("%%", ",");
                    // Reverses the encoding used when saving: %% back to a comma and ?? back to a
                    // double quote, e.g. stored ??a??%%b becomes "a",b.
                    restoreposhcode = restoreposhcode.Replace("??", "\"");

                    txtPoshCode.Text = restoreposhcode;
                    LaunchCode();
                }
                else
                {
                    txtPoshCode.Text = Poshcode;
                }
            }
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Calling GetState and fetching the Widget init paramaters
            GetState();
        }

        /// <summary>
        /// Encodes commas as %% and double quotes as ?? before storing, e.g. "a",b becomes
        /// ??a??%%b; the service call is made only inside a widget, and no completion handler is
        /// attached to it.
        /// </summary>
        private void SaveState()
        {
            // Fetching Initialisation Options from HTML Object Tag ( WidgetId, State )
            App app = Application.Current as App;

            // transcoding funky Characters
            string stateToString = txtPoshCode.Text.Replace(",", "%%");
            stateToString = stateToString.Replace("\"", "??");
            Poshcode = stateToString;

            // Asking the Poshboard web service to save the state
            if (app.InitParams.ContainsKey("WidgetId"))
            {
                // Convert.ToInt32 throws FormatException if WidgetId is not a whole number.
                int widgetId = Convert.ToInt32(app.InitParams["WidgetId"]);

                PoshboardServiceClient webService = ServiceUtil.GetPoshboardServiceClient();

                // Oneway HTTP call
                webService.SaveWidgetStateAsync(widgetId, State.ToString());
            }
        }

        #endregion


        // Function called by function ReturnChartsCompleted that launches the chart creation
        private void CreateChart(VFChart chart)
        {
            // Creates a wrapper "Document control" to wrap the chart and getting a title
            DragDockPanel widget = new DragDockPanel();
            widget.Margin = new Thickness(3);
            widget.Header = chart.Title;

            _chart = new Chart();
            
            // Sizing the chart according to the control wrapper size
            _chart.Width = myControl.Width;
            _chart.Height = widget.Height * 92 / 100;

            // Setting chart paramaters
            _chart.Watermark = false;
            _chart.Theme = chart.Theme;
            _chart.AnimationEnabled = chart.AnimationEnabled;

            // Axis Labels
            Axis x = new Axis();
            x.Title = chart.xAxisLabel;
            _chart.AxesX.Add(x);

            Axis y = new Axis();
            y.Title = chart.yAxisLabel;
            _chart.AxesY.Add(y);

            // Each VFDataSerie becomes one chart series; an empty or null legend text hides the
            // series from the legend instead of showing a blank entry.
            foreach (VFDataSerie serie in chart.DataSeries)
            {
                // New datapoint serie creation
                DataSeries dataSerie = new DataSeries();
                if (serie.LegendText != null && serie.LegendText != "") {
                    dataSerie.LegendText = serie.LegendText;
                }
                else {
                    dataSerie.ShowInLegend = false;
                }
                
                dataSerie.Name = serie.Name;

                // Chart type
                string strType = serie.RenderAs;
                // A missing render type falls back to Column; names are compared in lower case,
                // and one outside the list leaves the library's default RenderAs.
                if (strType == null ||strType == "") {strType = "Column";}

                switch (strType.ToLower()) {
                    case "area":
                        dataSerie.RenderAs = RenderAs.Area;
                        break;
                    case "bar":
                        dataSerie.RenderAs = RenderAs.Bar;
                        break;
                    case "bubble":
                        dataSerie.RenderAs = RenderAs.Bubble;
                        break;
                    case "column":
                        dataSerie.RenderAs = RenderAs.Column;
                        break;
                    case "doughnut":
                        dataSerie.RenderAs = RenderAs.Doughnut;
                        break;
                    case "line":
                        dataSerie.RenderAs = RenderAs.Line;
                        break;
                    case "pie":
                        dataSerie.RenderAs = RenderAs.Pie;
                        break;
                    case "point":
                        dataSerie.RenderAs = RenderAs.Point;
                        break;
                    case "stackedarea":
                        dataSerie.RenderAs = RenderAs.StackedArea;
                        break;
                    case "stackedarea100":
                        dataSerie.RenderAs = RenderAs.StackedArea100;
                        break;
                    case "stackedbar":
                        dataSerie.RenderAs = RenderAs.StackedBar;
                        break;
                    case "stackedbar100":
                        dataSerie.RenderAs = RenderAs.StackedBar100;
                        break;
                    case "stackedcolumn":
                        dataSerie.RenderAs = RenderAs.StackedColumn;
                        break;
                    case "stackedcolumn100":
                        dataSerie.RenderAs = RenderAs.StackedColumn100;
                        break;
                }

                // Populating each serie with datapoints
                foreach (VFDataPoint datapoint in serie.DataPoints)
                {
                    // Each point's value becomes its Y value and its name the X-axis label.
                    DataPoint dp = new DataPoint();
                    dp.YValue = datapoint.Value;
                    dp.AxisXLabel = datapoint.Name;
                    dataSerie.DataPoints.Add(dp);
                }

                _chart.Series.Add(dataSerie);    
            }

            widget.Content = _chart;
            dock.AddPanel(widget);
        }

        // Function called by the Execute button and Widget Initialization that launches PowerShell Execution
        public void LaunchCode()
        {
            // Set UI
            txtPoshCode.Visibility = Visibility.Collapsed;
            // Switching to the output view before the call lets the loader show while the service
            // works.
            VisiChartGrid.Visibility = Visibility.Visible;
            btnEdit.Content = "Edit Code";
            editMode = false;

            // Automating loader animation
            loadwait.AutoPlay = true;
            loadwait.Content = null;
            loadwait.HorizontalContentAlignment = System.Windows.HorizontalAlignment.Left;
            loadwait.Content = "[" + DateTime.Now.ToString() + "] Saving Widget State...";

            // Creating an animated loader to mask black holes
            if (VisiChartGrid.Children.Count == 1)
            {
                VisiChartGrid.Children.RemoveAt(0);
            }
            VisiChartGrid.Children.Clear();
            // From here until the result arrives the grid holds only the loader.
            VisiChartGrid.Children.Add(loadwait);

            // transcoding funky characters
            string stateToString = txtPoshCode.Text.Replace(",", "%%");
            stateToString = stateToString.Replace("\"", "??");
            Poshcode = stateToString;

            // Saving the new state to the Poshboard framework by one way WCF call
            SaveState();

            // Appending some logging - Preparing PowerShell call
            loadwait.Content = loadwait.Content + "\r\n[" + DateTime.Now.ToString() + "] Calling PowerShell WCF Service...";
            // A new client is made for each run and the handler is attached to that client only,
            // so each completion is handled once.
            PoshboardServiceClient webService = ServiceUtil.GetPoshboardServiceClient();
            webService.ReturnChartsCompleted += new EventHandler<ReturnChartsCompletedEventArgs>(webService_ReturnChartsCompleted);

            // The raw script text is sent, not the encoded form kept in State.
            webService.ReturnChartsAsync(txtPoshCode.Text);
        }

        #region Invents GotFocus / Btn_Click

        /// <summary>
        /// Clears the prompt text, compared without regard to case, when the box gets focus so the
        /// user types into an empty box.
        /// </summary>
        private void txtPoshCode_GotFocus(object sender, RoutedEventArgs e)
        {
            if (txtPoshCode.Text.ToLower() == "Type your PowerShell code here...".ToLower()) {
                txtPoshCode.Text = "";
            }
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            // Entering edit mode shows the code box and leaves VisiChartGrid's visibility as it
            // was; leaving it shows the output grid again.
            if (editMode == false) {
                this.txtPoshCode.Visibility = Visibility.Visible;
                this.OptionsGrid.Visibility = Visibility.Collapsed;
                txtPoshCode.Focus();
                btnEdit.Content = "Show Output";
                editMode = true;
            } else {
                this.txtPoshCode.Visibility = Visibility.Collapsed;
                this.VisiChartGrid.Visibility = Visibility.Visible;
                this.OptionsGrid.Visibility = Visibility.Collapsed;
                btnEdit.Content = "Edit Code";
                editMode = false;
            }
        }

        private void btnExecute_Click(object sender, RoutedEventArgs e)
        {
            LaunchCode();
        }

        private void btnConfig_Click(object sender, RoutedEventArgs e)
        {
            this.VisiChartGrid.Visibility = Visibility.Collapsed;
            this.txtPoshCode.Visibility = Visibility.Collapsed;
            this.OptionsGrid.Visibility = Visibility.Visible;
            ChartHeight.Focus();
        }
        #endregion


        #region Web Service 
        // Function called at the end of the PowerShell execution and WCF tunnel through the Poshboard Service
        private void webService_ReturnChartsCompleted(object sender, ReturnChartsCompletedEventArgs e)
        {
            // A failed call shows its message in place of the loader
            if (e.Error != null)
            {
                VisiChartGrid.Children.Remove(loadwait);
                VisiChartGrid.Children.Add(new TextBox { Text = e.Error.Message, TextWrapping = System.Windows.TextWrapping.Wrap });
                return;
            }
            // Replaces the loader's log with one line naming the type of the result.
            loadwait.Content = "\r\n[" + DateTime.Now.ToString() + "] Charts received ! computing Silverlight rendering... Content : " + e.Result.ToString();

            // Clearing Grid
            dock.Children.Clear();

            // Creating error windowing with powershell error message
            foreach (VFChart chart in e.Result)
            {
                // A result titled "PowerShell Error" carries the error text in xAxisLabel and is
                // shown as wrapped, centred text in its own panel instead of a chart.
                if (chart.Title == "PowerShell Error")
                {
                    // Windowing
                    TextBox Test = new TextBox();
                    Test.TextAlignment = System.Windows.TextAlignment.Center;
                    Test.TextWrapping = System.Windows.TextWrapping.Wrap;
                    Test.Text = chart.xAxisLabel;
                    VisiChartGrid.Children.Remove(loadwait);

                    // Creates a wrapper "Document control" to wrap the chart and getting a title
                    DragDockPanel widget = new DragDockPanel();
                    widget.Margin = new Thickness(3);
                    widget.Header = chart.Title;
                    widget.Content = Test; ;
                    dock.AddPanel(widget);
                } else {
                    CreateChart(chart);
                }
            }
            // The loader is removed only after every panel is built, so the dock appears in one
            // step.
            VisiChartGrid.Children.Remove(loadwait);
            VisiChartGrid.Children.Add(dock);
        }
        #endregion
    }
}
