/*
 * Stores a chart's display settings and an ordered list of data series; series are only added
 * through AddDataSerie or the public list.
 */
using System.Collections.Generic;

namespace SLDesignerClass
{
    public class PBChart
    {
        public string Title;
        public string xAxisLabel;
        public string yAxisLabel;
        /// <summary>
        /// Width and Height are kept as text and never parsed here.
        /// </summary>
        public string Width;
        public string Height;
        public string Theme;

        public bool AnimationEnabled;
        public bool ScrollingEnabled;

        public List<PBDataSerie> DataSeries = new List<PBDataSerie>();

        /// <summary>
        /// Appends in call order with no checks, so adding the same series twice lists it twice.
        /// </summary>
        public void AddDataSerie(PBDataSerie dataserie)
        {
            this.DataSeries.Add(dataserie);
        }
    }
}
