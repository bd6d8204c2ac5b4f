using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Emits one chart series with an empty DataPoints list, ready for Add-PBDataPoint and
    /// Add-PBChartSeries.
    /// </summary>
    [Cmdlet(VerbsCommon.New, "PBChartSerie")]
    public class NewPBChartSerie : PSCmdlet
    {
        #region Parameter
        /// <summary>
        /// Only a null Name gets a generated "Serie__" name. An empty string passed as Name is kept
        /// as it is.
        /// </summary>
        private string _Name;
        [Parameter(Position = 0, Mandatory = false, ValueFromPipeline = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _LegendText;
        [Parameter(Position = 1, Mandatory = false)]
        public string LegendText
        {
            get { return _LegendText; }
            set { _LegendText = value; }
        }
        /// <summary>
        /// RenderAs has no ValidateSet, so any string reaches the series unchanged. "Column"
        /// applies only when the parameter is omitted.
        /// </summary>
        private string _RenderAs = "Column";
        [Parameter(Position = 2, Mandatory = false)]
        public string RenderAs
        {
            get { return _RenderAs; }
            set { _RenderAs = value; }
        }
        /// <summary>
        /// LineThickness and FontSize stay 0 when omitted and are copied to the series as 0.
        /// </summary>
        private int _LineThickness;
        [Parameter(Position = 3, Mandatory = false)]
        public int LineThickness
        {
            get { return _LineThickness; }
            set { _LineThickness = value; }
        }
        private string _LineStyle;
        [ValidateSet("Dashed", "Dotted", "Solid")]
        [Parameter(Position = 4, Mandatory = false)]
        public string LineStyle
        {
            get { return _LineStyle; }
            set { _LineStyle = value; }
        }
        private string _Color;
        [Parameter(Position = 5, Mandatory = false)]
        public string Color
        {
            get { return _Color; }
            set { _Color = value; }
        }
        private int _FontSize;
        [Parameter(Position = 6, Mandatory = false)]
        public int FontSize
        {
            get { return _FontSize; }
            set { _FontSize = value; }
        }
        #endregion

        /// <summary>
        /// Runs once per piped Name, so piping several names emits one series for each.
        /// </summary>
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            PBChartSerie serie = new PBChartSerie();
            serie.DataPoints = new List<PBDataPoint>();
            if (_Name == null) serie.Name = "Serie__" + RandomGenerator.NextValue();
            else serie.Name = _Name;
            serie.LegendText = _LegendText;
            serie.RenderAs = _RenderAs;
            serie.LineThickness = _LineThickness;
            serie.LineStyle = _LineStyle;
            serie.Color = _Color;
            serie.FontSize = _FontSize;

            WriteObject(serie);
        }
    }
}
