/*
 * Pairs a name with a numeric value as one plain data point.
 */
namespace SLDesignerClass
{
    public class PBDataPoint
    {
        public double Value;
        public string Name;
    }
}
