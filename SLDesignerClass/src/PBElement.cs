/*
 * Describes one UI element in a tree of elements: its grid placement, size, alignment and margin,
 * a type limited to a fixed set of names, a property bag whose keys ignore case, and lists of data
 * series, grid data, events, nested child elements and references.
 */
using System;
using System.Collections.Generic;

namespace SLDesignerClass
{

    public class PBElement
    {
        //Private variables
        private string _type;

        public string Name;
        public int Column;
        public int ColumnSpan;
        public int Row;
        public int RowSpan;
        public int Width;
        public int Height;
        public string HorizontalAlignment;
        public string VerticalAlignment;
        public List<double> Margin = new List<double>();


        public string Type
        {
            get { return this._type; }
            // A match that ignores case keeps the value in its given casing, so "textbox" is
            // stored as "textbox"; a name outside the list, such as "Label", leaves the type null.
            set
            {
                foreach (string t in _ValidTypes)
                {
                    if (value.ToLower() == t.ToLower())
                    {
                        _type = value;
                        return;
                    }
                    else
                    {
                        _type = null;
                    }
                }
            }
        }
        /// <summary>
        /// The only names Type accepts, compared without regard to case.
        /// </summary>
        private string[] _ValidTypes = new string[] { "Grid", "TextBox", "ComboBox", "TextBlock", "Button", "Dashboard", "FlipBook", "Chart", "AgDataGrid" };
        //Public Variables
        public Dictionary<string, object> Properties = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase);
        public List<PBDataSerie> DataSeries = new List<PBDataSerie>();
        public List<PBGridData> GridData = new List<PBGridData>();
        public List<PBEvent> Events = new List<PBEvent>();
        public List<PBElement> Content = new List<PBElement>();
        public List<string> References = new List<string>();
    }
}
