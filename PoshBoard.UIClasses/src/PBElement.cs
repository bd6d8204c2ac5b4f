using System;
using System.Collections.Generic;
using System.Linq;

namespace PoshBoard.UIClasses
{
    /// <summary>
    /// One layout node; nesting through Content makes elements a tree, and every list here stays
    /// null unless assigned.
    /// </summary>
    public class PBElement
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public int Column { get; set; }
        public int ColumnSpan { get; set; }
        public int Row { get; set; }
        public int RowSpan { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public List<double> Margin { get; set; }
        public string HorizontalAlignment { get; set; }
        public string VerticalAlignment { get; set; }

        //Main element in many ways as it keeps all properties for passed element 
        //to display e.g. Text properties will contain "Text" as name of the property and 
        //parameter will be passed (i.e.: "< some text >")
        //Properties are passed as a dictionary (a hash) from PowerShell
        public Dictionary<string, List<object>> Properties { get; set; }
        
        //These three properties would be null for all elements except chart, grid, treeview respectively
        //AdDataElement(s) are PowerShell Cmdlets for respective PoshBoard UI Data Element(s)
        //E.g: AdChartSerie for Chart, AddGridColumn for DataGrid, etc.
        
        //Datapoints for chart
        public List<PBChartSerie> ChartSeries { get; set; }

        //Headers and List for grid
        public List<PBGridColumn> GridColumns { get; set; }

        //Event Handlers
        public List<PBEvent> Events { get; set; }
        
        //Only for Scrollable Panel, Containing Panel and TabPanel would be sub elements
        public List<PBElement> Content { get; set; }
    }
}
