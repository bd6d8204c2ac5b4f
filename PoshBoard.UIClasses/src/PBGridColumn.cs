using System.Collections.Generic;

namespace PoshBoard.UIClasses
{
    /// <summary>
    /// Data holds values as object, so DataType is the only type hint for them.
    /// </summary>
    public class PBGridColumn
    {
        //Name of the Grid Column
        public string Name { get; set; }

        //DataType of the Grid Column
        public string DataType { get; set; }

        //Column Data for Grid Column
        public List<object> Data { get; set; }
    }
}
