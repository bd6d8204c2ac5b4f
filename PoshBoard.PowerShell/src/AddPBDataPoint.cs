/*
 * Adds one named value to an existing chart series in place: ProcessRecord builds a PBDataPoint
 * from Name and Value and appends it to the series' DataPoints list. Nothing is written to the
 * pipeline, so the caller must keep its own reference to the series to see the new point.
 */
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet(VerbsCommon.Add, "PBDataPoint")]
    public class AddPBDataPoint : PSCmdlet
    {
        private PBChartSerie _inputObject = new PBChartSerie();
        [Parameter(ValueFromPipeline = true, Position = 0, Mandatory = true)]
        public PBChartSerie inputobject
        {
            get { return _inputObject; }
            set { _inputObject = value; }
        }

        string _Name;
        [Parameter(ValueFromPipeline = true, Position = 1, Mandatory = true)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        double _Value;
        [Parameter(ValueFromPipeline = true, Position = 2, Mandatory = true)]
        public double Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            var point = new PBDataPoint();
            point.Name = _Name;
            point.Value = _Value;
            // A new point object is built on every ProcessRecord call, so several piped series
            // never share one point.
            inputobject.DataPoints.Add(point);

            
        }
        
    }

}
