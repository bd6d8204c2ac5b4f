/*
 * Builds a single chart element from the New-PBChart parameters and writes it to the PowerShell
 * pipeline. ProcessRecord creates a fresh PBElement with empty lists, fills its Properties through
 * WriteProperties, and sets the name, content and grid placement before emitting it.
 * WriteProperties is internal and static, so it needs no cmdlet instance and works on any element
 * passed in. Every key goes through PropUpdater.Update, and each call's return value is stored
 * back into the element's Properties.
 */
using System;
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits one "Chart" element; all display settings go into Properties and the chart has no
    /// events.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBChart")]
    public class NewPBChart : PSCmdlet
    {
        /// <summary>
        /// Stays null when -Name is omitted, which makes ProcessRecord generate a name.
        /// </summary>
        string _Name;
        /// <summary>
        /// Stays null unless -Content is passed, in which case it replaces the element's empty
        /// content list.
        /// </summary>
        List<PBElement> _Content;

        /// <summary>
        /// Grid placement values default to 0 when not passed and are copied to the element as
        /// given, with no range checks.
        /// </summary>
        int _Column;
        int _ColumnSpan;
        int _Row;
        int _RowSpan;

        /// <summary>
        /// These strings are passed to WriteProperties even when null, so their keys are written
        /// whether or not the parameters were given.
        /// </summary>
        string _Title;
        string _xAxisLabel;
        string _yAxisLabel;
        string _Theme;
        /// <summary>
        /// Animation defaults to on and scrolling to off when the switches are not passed.
        /// </summary>
        bool _AnimationEnabled = true;
        bool _ScrollingEnabled = false;

        /// <summary>
        /// Size defaults to 0 when not passed and is copied to the element unchanged.
        /// </summary>
        int _Width;
        int _Height;

        /// <summary>
        /// Written to Properties as given, so an omitted font size is stored as 0.
        /// </summary>
        int _FontSize;
        bool view3D;



        [Parameter(Position = 0, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [Parameter(Position = 1, Mandatory = false)]
        public List<PBElement> Content
        {
            get { return _Content; }
            set { _Content = value; }
        }

        [Parameter(Position = 2, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }

        [Parameter(Position = 3, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }

        [Parameter(Position = 4, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }

        [Parameter(Position = 5, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }

        [Parameter(Position = 6, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }

        [Parameter(Position = 7, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }

        [Parameter(Position = 8, Mandatory = false)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        [Parameter(Position = 9, Mandatory = false)]
        public string xAxisLabel
        {
            get { return _xAxisLabel; }
            set { _xAxisLabel = value; }
        }

        [Parameter(Position = 10, Mandatory = false)]
        public string yAxisLabel
        {
            get { return _yAxisLabel; }
            set { _yAxisLabel = value; }
        }

        [Parameter(Position = 11, Mandatory = false)]
        public string Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }

        /// <summary>
        /// A bool parameter rather than a switch, so turning animation off takes an explicit value
        /// such as -AnimationEnabled $false.
        /// </summary>
        [Parameter(Position = 12, Mandatory = false)]
        public bool AnimationEnabled
        {
            get { return _AnimationEnabled; }
            set { _AnimationEnabled = value; }
        }

        /// <summary>
        /// Also a bool parameter, so enabling scrolling takes -ScrollingEnabled $true.
        /// </summary>
        [Parameter(Position = 13, Mandatory = false)]
        public bool ScrollingEnabled
        {
            get { return _ScrollingEnabled; }
            set { _ScrollingEnabled = value; }
        }

        [Parameter(Position = 14, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }

        /// <summary>
        /// The only switch here; naming -View3D alone sets it to true.
        /// </summary>
        [Parameter(Position = 15, Mandatory = false)]
        public System.Management.Automation.SwitchParameter View3D
        {
            // A SwitchParameter converts to bool on assignment, so an absent switch stores false.
            get { return view3D; }
            set { view3D = value; }
        }



        /// <summary>
        /// The element is new on every call, so the Clear calls below run on lists that are already
        /// empty.
        /// </summary>
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // A new element per ProcessRecord call, so nothing carries over between emitted
            // charts.
            PBElement element = new PBElement();
            element.Events = new List<PBEvent>();
            element.Properties = new Dictionary<string, List<object>>();
            // Starts empty, and this cmdlet adds no series to it.
            element.ChartSeries = new List<PBChartSerie>();
            // Margin is left empty; no parameter sets it.
            element.Margin = new List<double>();
            element.Events = new List<PBEvent>();
            // This empty list is kept unless a Content list was passed.
            element.Content = new List<PBElement>();

            //Clear any previous ChartSeries
            if (element.ChartSeries != null)
            {
                element.ChartSeries.Clear();
            }

            // Charts carry no events, unlike the dashboard and combo box.
            element.Events.Clear(); //we don't need any events

            // Type is set to "Chart"; the combo box cmdlet uses "ComboBox" instead.
            element.Type = "Chart";
            //Update the Hashtable
            WriteProperties(element, _Title, _xAxisLabel, _yAxisLabel, _Theme, _AnimationEnabled, _ScrollingEnabled, _FontSize, view3D);

            // An unnamed chart gets a "Chart__" prefix plus a generated value.
            if (_Name == null) element.Name = "Chart__" + RandomGenerator.NextValue();
            else element.Name = _Name;

            //if the content given is not empty
            if (_Content != null)
                element.Content = _Content;

            // Placement is copied after the name and properties; none of these steps reads
            // another, so their order does not matter.
            element.Column = _Column;
            element.Row = _Row;
            element.ColumnSpan = _ColumnSpan;
            element.RowSpan = _RowSpan;

            element.Width = _Width;
            element.Height = _Height;

            // Emits exactly one element for each ProcessRecord call.
            WriteObject(element);
        }

        /// <summary>
        /// Writes every property the client's chart reads, so a chart from New-PBChart and one
        /// from Out-PBChart carry the same keys.
        /// </summary>
        internal static void WriteProperties(PBElement element, string title, string xAxisLabel, string yAxisLabel, string theme, bool animationEnabled, bool scrollingEnabled, int fontSize, bool view3D)
        {
            // Each call stores Update's return value back into element.Properties, so the element
            // keeps whatever dictionary Update returns.
            element.Properties = PropUpdater.Update(element.Properties, "Title", title);
            element.Properties = PropUpdater.Update(element.Properties, "xAxisLabel", xAxisLabel);
            element.Properties = PropUpdater.Update(element.Properties, "yAxisLabel", yAxisLabel);
            element.Properties = PropUpdater.Update(element.Properties, "Theme", theme);
            element.Properties = PropUpdater.Update(element.Properties, "AnimationEnabled", animationEnabled);
            element.Properties = PropUpdater.Update(element.Properties, "ScrollingEnabled", scrollingEnabled);
            element.Properties = PropUpdater.Update(element.Properties, "FontSize", fontSize);
            element.Properties = PropUpdater.Update(element.Properties, "View3D", view3D);
            // AddMode, MinValue, MaxValue and Interval have no parameters and are fixed at false
            // and 0 on every chart written here.
            element.Properties = PropUpdater.Update(element.Properties, "AddMode", false);
            element.Properties = PropUpdater.Update(element.Properties, "MinValue", 0);
            element.Properties = PropUpdater.Update(element.Properties, "MaxValue", 0);
            element.Properties = PropUpdater.Update(element.Properties, "Interval", 0);
        }
    }
}
