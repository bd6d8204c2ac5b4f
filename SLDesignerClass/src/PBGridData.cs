/*
 * Stores a column's name and data-type text, with its values kept as untyped objects in insertion
 * order.
 */
using System.Collections.Generic;

namespace SLDesignerClass
{
    /// <summary>
    /// One grid column.
    /// </summary>
    public class PBGridData
    {
        public string Name;
        public string DataType;
        public List<object> Data = new List<object>();
    }
}
