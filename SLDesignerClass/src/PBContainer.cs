/*
 * Holds one container's grid placement (row, column and their spans), its child elements, a
 * separate list of referenced elements, and untyped column and row definitions; it has no
 * behaviour.
 */
using System.Collections.Generic;

namespace SLDesignerClass
{
    public class PBContainer
    {
        public string Name;
        public string PBType;
        public int Column;
        public int ColumnSpan;
        public int Row;
        public int RowSpan;
        public int Height;
        public List<PBElement> Content = new List<PBElement>();
        public bool ShowGridLines;
        public List<PBElement> References = new List<PBElement>();
        /// <summary>
        /// Any object type is accepted here; nothing in this class checks it.
        /// </summary>
        public List<object> Columns = new List<object>();
        public List<object> Rows = new List<object>();
    }
}
