/*
 * Plain record of string properties: a label, name, type, values and selected value.
 */
using System;

namespace PoshBoard.UIClasses
{
    public class PBBackConfigItem
    {
        public string Label { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public string Values { get; set; }
        public string SelectedValue { get; set; }
    }
}
