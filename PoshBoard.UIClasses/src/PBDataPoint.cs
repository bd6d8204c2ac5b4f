/*
 * Named double value with a color string, which AddDataPoint leaves null.
 */
namespace PoshBoard.UIClasses
{
    public class PBDataPoint
    {
        public double Value{ get; set; }
        public string Name{ get; set; }
        public string Color{ get; set; }
    }
}
