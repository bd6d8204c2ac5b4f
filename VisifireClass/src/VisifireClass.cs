/*
 * Plain data holders for a chart: a VFChart keeps a list of VFDataSerie objects, and each of those
 * keeps a list of VFDataPoint name/value pairs. Callers fill a series with AddDataPoint and attach
 * it with AddDataSerie, and nothing here checks the values.
 */
using System.Collections.Generic;

namespace VisifireClass
{
    public class VFDataPoint
    {
        public double Value;
        public string Name;

        public VFDataPoint()
        {
        }
    }

    public class VFDataSerie
    {
        public string Name;
        public string LegendText;
        public string RenderAs;
        /// <summary>
        /// Created up front so AddDataPoint works at once; points with duplicate names are kept
        /// side by side.
        /// </summary>
        public List<VFDataPoint> DataPoints = new List<VFDataPoint>();

        public void AddDataPoint(string Name, double Value)
        {
            VFDataPoint LocalVFDataPoint = new VFDataPoint();
            LocalVFDataPoint.Name = Name;
            LocalVFDataPoint.Value = Value;

            DataPoints.Add(LocalVFDataPoint);
        }

        public VFDataSerie()
        {

        }
    }

    public class VFChart
    {
        public string Title;
        public string xAxisLabel;
        public string yAxisLabel;

        public string Width;
        public string Height;

        public string Theme;
        public bool AnimationEnabled;

        public List<VFDataSerie> DataSeries = new List<VFDataSerie>();
        public void AddDataSerie(VFDataSerie dataserie)
        {
            // Stores the same instance, not a copy, so points added to it later still appear here.
            DataSeries.Add(dataserie);
        }

        public VFChart()
        {
        }
    }
}
