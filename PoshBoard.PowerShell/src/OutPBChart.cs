using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Collects piped objects as Out-PBChartSerie does and writes one "Chart" element holding that
    /// series, with the properties New-PBChart writes; Name names both the chart and its series.
    /// </summary>
    [Cmdlet(VerbsData.Out, "PBChart")]
    public class OutPBChart : OutPBChartSerie
    {
        #region Parameter
        /// <summary>
        /// Positions here start at 6 and must stay clear of the positions used by the
        /// OutPBChartSerie parameters.
        /// </summary>
        int _Column;
        [Parameter(Position = 6, Mandatory = false)]
        public int Column
        {
            get { return _Column; }
            set { _Column = value; }
        }
        int _ColumnSpan;
        [Parameter(Position = 7, Mandatory = false)]
        public int ColumnSpan
        {
            get { return _ColumnSpan; }
            set { _ColumnSpan = value; }
        }
        int _Row;
        [Parameter(Position = 8, Mandatory = false)]
        public int Row
        {
            get { return _Row; }
            set { _Row = value; }
        }
        int _RowSpan;
        [Parameter(Position = 9, Mandatory = false)]
        public int RowSpan
        {
            get { return _RowSpan; }
            set { _RowSpan = value; }
        }
        int _Width;
        [Parameter(Position = 10, Mandatory = false)]
        public int Width
        {
            get { return _Width; }
            set { _Width = value; }
        }
        int _Height;
        [Parameter(Position = 11, Mandatory = false)]
        public int Height
        {
            get { return _Height; }
            set { _Height = value; }
        }
        string _Title;
        [Parameter(Position = 12, Mandatory = false)]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }
        string _xAxisLabel;
        [Parameter(Position = 13, Mandatory = false)]
        public string xAxisLabel
        {
            get { return _xAxisLabel; }
            set { _xAxisLabel = value; }
        }
        string _yAxisLabel;
        [Parameter(Position = 14, Mandatory = false)]
        public string yAxisLabel
        {
            get { return _yAxisLabel; }
            set { _yAxisLabel = value; }
        }
        string _Theme;
        [Parameter(Position = 15, Mandatory = false)]
        public string Theme
        {
            get { return _Theme; }
            set { _Theme = value; }
        }
        /// <summary>
        /// Stored as a bool. The SwitchParameter property converts to and from it implicitly.
        /// </summary>
        bool _View3D;
        [Parameter(Position = 16, Mandatory = false)]
        public SwitchParameter View3D
        {
            get { return _View3D; }
            set { _View3D = value; }
        }
        #endregion

        /// <summary>
        /// Wraps the series the base class collected (_Serie) in a chart element and returns that
        /// element instead.
        /// </summary>
        protected override object Output()
        {
            PBElement element = new PBElement();
            element.Events = new List<PBEvent>();
            element.Properties = new Dictionary<string, List<object>>();
            element.Margin = new List<double>();
            element.Content = new List<PBElement>();
            element.ChartSeries = new List<PBChartSerie>();
            // The chart holds exactly this one series.
            element.ChartSeries.Add(_Serie);
            element.Type = "Chart";
            element.Name = _Serie.Name;

            // Only Title, the axis labels, Theme and View3D come from parameters. The three
            // literal arguments are the same for every chart this cmdlet writes.
            NewPBChart.WriteProperties(element, _Title, _xAxisLabel, _yAxisLabel, _Theme, true, false, 0, _View3D);

            // Placement and size stay 0 when not passed.
            element.Column = _Column;
            element.Row = _Row;
            element.ColumnSpan = _ColumnSpan;
            element.RowSpan = _RowSpan;
            element.Width = _Width;
            element.Height = _Height;
            return element;
        }
    }
}
