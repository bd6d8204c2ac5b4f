/*
 * Holds one chart series' line and legend settings plus its data points, which AddDataPoint builds
 * one per call.
 */
using System.Collections.Generic;

namespace SLDesignerClass
{
    public class PBDataSerie
    {
        public string Name;
        public string LegendText;
        public string RenderAs;
        public int LineThickness;
        public string LineStyle;

        public List<PBDataPoint> DataPoints = new List<PBDataPoint>();

        /// <summary>
        /// Each call creates a new point and appends it, so AddDataPoint("Jan", 4.5) adds a point
        /// named "Jan" with value 4.5 at the end.
        /// </summary>
        public void AddDataPoint(string Name, double Value)
        {
            PBDataPoint DataPoint = new PBDataPoint();
            DataPoint.Name = Name;
            DataPoint.Value = Value;
            DataPoints.Add(DataPoint);
        }
    }
}
