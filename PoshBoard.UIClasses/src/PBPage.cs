using System;
using System.Collections.Generic;
using System.Linq;

namespace PoshBoard.UIClasses
{
    public class PBPage
    {
        public string Name { get; set; }
        public string Type { get; set; }
        public int Height { get; set; }

        /// <summary>
        /// Unlike WidgetList, this list has no initializer and stays null until assigned.
        /// </summary>
        public List<Access> Accesses { get; set; }

        /// <summary>
        /// The list starts empty rather than null, so widgets can be added without setup; the
        /// setter can still replace it, including with null.
        /// </summary>
        private List<PBWidget> widgetList = new List<PBWidget>();
        public List<PBWidget> WidgetList
        {
            get { return widgetList; }
            set { widgetList = value; }
        }

        //Main snapshot for each PoshBoard Page
        public string Snapshot { get; set; }

        //Generate defines if the page is to be generated or only when requested from UI
        public bool IsGenerated { get; set; }
        public int RefreshCounter { get; set; }
        //When a page selector is clicked
        public bool PageSelectorClicked { get; set; }
        //Defines if a page is to be cycled or not
        public bool IsFlipBook { get; set; }
    }
}
