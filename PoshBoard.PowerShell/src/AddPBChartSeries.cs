/*
 * Cmdlet that adds chart series to an existing PoshBoard element. ProcessRecord appends each entry
 * of ChartSeries to inputobject.ChartSeries, changing that element in place, and writes nothing to
 * the pipeline.
 */
using System.Collections.Generic;
using System.Management.Automation;
using PoshBoard.UIClasses;

namespace PoshBoard.PowerShell
{
    [Cmdlet("Add", "PBChartSeries")]
    public class AddPBChartSeries : PSCmdlet
    {
        /// <summary>
        /// Starts as a fresh element, but the mandatory inputobject binding replaces it before
        /// ProcessRecord runs.
        /// </summary>
        private PBElement _Element = new PBElement();
        [Parameter(Position = 1, Mandatory = true)]
        public PBElement inputobject
        {
            get
            {
                return _Element;
            }
            set
            {
                _Element = value;
            }
        }

    	private List<PBChartSerie> _ChartSeries = new List<PBChartSerie>();
        [Parameter(Position = 2, Mandatory = true)]
    	public List<PBChartSerie> ChartSeries
        {
            get
            {
                return _ChartSeries;
            }
            set
            {
                _ChartSeries = value;
            }
        }
    
        protected override void ProcessRecord()
        {
            base.ProcessRecord();

            // Appends rather than replaces, so running the cmdlet twice with the same series
            // leaves duplicates; an empty list leaves the element unchanged.
            foreach (PBChartSerie pbserie in _ChartSeries)
            {
                inputobject.ChartSeries.Add(pbserie);
            }
        }

    }
}
