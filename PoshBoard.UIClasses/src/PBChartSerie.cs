using System;
using System.Collections.Generic;
using System.Linq;

namespace PoshBoard.UIClasses
{
    /// <summary>
    /// One chart series; the add methods require DataPoints to be assigned first.
    /// </summary>
    public class PBChartSerie
    {
        //Specifies name of Chart's Serie
        public string Name { get; set; }

        //Specifies Legend Text for this Serie of Chart
        public string LegendText { get; set; }

        //Specifies Chart Visualize Type e.g. Spline, Column, Bar etc.
        public string RenderAs { get; set; }

        //Specifies line thickness if Chart is of Line visualization type
        public int LineThickness { get; set; }

        //Specifies Line style such as Thick, Dotted, Dashed, Inline etc.
        public string LineStyle { get; set; }

        //Specifies Chart's serie DataPoints, Should be supplied as from PowerShell
        //Set-ChartSerie cmdlet
        
        ///Type is List of PBDataPoints that defines Name of Data Point and its Value
        public List<PBDataPoint> DataPoints { get; set; }

        //Specifies Color code for this Serie from back-end (PowerShell)
        public string Color { get; set; }

        //Specifies font size for the chart
        public int FontSize { get; set; }
        
        //Method to add Name/Value Data Point to this Chart Serie
        public void AddDataPoint(string name, double value)
        {
            // DataPoints has no initializer, so this throws if the list was never assigned.
            PBDataPoint dataPoint = new PBDataPoint();
            dataPoint.Name = name;
            dataPoint.Value = value;
            DataPoints.Add(dataPoint);
        }

        /// <summary>
        /// Same as AddDataPoint but also sets Color.
        /// </summary>
        public void AddColoredDataPoint(string name, double value, string color)
        {
            PBDataPoint dataPoint = new PBDataPoint();
            dataPoint.Name = name;
            dataPoint.Value = value;
            dataPoint.Color = color;
            DataPoints.Add(dataPoint);
        }
    }
}
