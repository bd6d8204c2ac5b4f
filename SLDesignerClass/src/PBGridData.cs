using System.Collections.Generic;

namespace SLDesignerClass
{
    /// <summary>
    /// One grid column. Data holds untyped values, and nothing here checks them against DataType.
    /// </summary>
    public class PBGridData
    {
        public string Name;
        public string DataType;
        public List<object> Data = new List<object>();
    }
}
