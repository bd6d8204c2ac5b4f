using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    /// <summary>
    /// Collects piped objects into one chart series, one data point per object: its name is the
    /// NameProperty value as text and its value the ValueProperty value as a double. The series is
    /// written only in EndProcessing.
    /// </summary>
    [Cmdlet(VerbsData.Out, "PBChartSerie")]
    public class OutPBChartSerie : PSCmdlet
    {
        #region Parameter
        Collection<PSObject> _inputObject;
        [Parameter(Mandatory = false, ValueFromPipeline = true)]
        public Collection<PSObject> inputObject
        {
            get { return _inputObject; }
            set { _inputObject = value; }
        }
        string _NameProperty;
        [Parameter(Position = 0, Mandatory = true)]
        public string NameProperty
        {
            get { return _NameProperty; }
            set { _NameProperty = value; }
        }
        string _ValueProperty;
        [Parameter(Position = 1, Mandatory = true)]
        public string ValueProperty
        {
            get { return _ValueProperty; }
            set { _ValueProperty = value; }
        }
        string _Name;
        [Parameter(Position = 2, Mandatory = false)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        string _LegendText;
        [Parameter(Position = 3, Mandatory = false)]
        public string LegendText
        {
            get { return _LegendText; }
            set { _LegendText = value; }
        }
        string _RenderAs = "Column";
        [Parameter(Position = 4, Mandatory = false)]
        public string RenderAs
        {
            get { return _RenderAs; }
            set { _RenderAs = value; }
        }
        string _Color;
        [Parameter(Position = 5, Mandatory = false)]
        public string Color
        {
            get { return _Color; }
            set { _Color = value; }
        }
        #endregion

        /// <summary>
        /// The series the piped objects fill; Out-PBChart hands it to its chart.
        /// </summary>
        protected PBChartSerie _Serie = new PBChartSerie() { DataPoints = new List<PBDataPoint>() };

        protected override void ProcessRecord()
        {
            base.ProcessRecord();
            if (_inputObject == null) return;
            foreach (PSObject item in _inputObject)
            {
                // A property the object lacks throws here, and the script reports it.
                _Serie.AddDataPoint(item.Properties[_NameProperty].Value.ToString(),
                                    Convert.ToDouble(item.Properties[_ValueProperty].Value));
            }
        }

        protected override void EndProcessing()
        {
            base.EndProcessing();
            if (_Name == null) _Serie.Name = "Serie__" + RandomGenerator.NextValue();
            else _Serie.Name = _Name;
            _Serie.LegendText = _LegendText;
            _Serie.RenderAs = _RenderAs;
            _Serie.Color = _Color;
            WriteObject(Output());
        }

        /// <summary>
        /// What EndProcessing writes: here the series itself.
        /// </summary>
        protected virtual object Output()
        {
            return _Serie;
        }
    }
}
