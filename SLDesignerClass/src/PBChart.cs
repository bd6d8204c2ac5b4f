using System.Collections.Generic;

namespace SLDesignerClass
{
    /// <summary>
    /// Width and Height are strings here, unlike the ints on PBElement.
    /// </summary>
    public class PBChart
    {
        public string Title;
        public string xAxisLabel;
        public string yAxisLabel;
        public string Width;
        public string Height;
        public string Theme;

        public bool AnimationEnabled;
        public bool ScrollingEnabled;

        public List<PBDataSerie> DataSeries = new List<PBDataSerie>();

        /// <summary>
        /// Appends as given, with no null or duplicate check.
        /// </summary>
        public void AddDataSerie(PBDataSerie dataserie)
        {
            this.DataSeries.Add(dataserie);
        }
    }
}
