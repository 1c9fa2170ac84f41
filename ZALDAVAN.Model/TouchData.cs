/*
 * Holds one touch sample: integer contact and sequence values, pressure, and x and y coordinates.
 */
namespace ZALDAVAN.Model
{
    public class TouchData
    {
        public int contact { get; set; }
        public double pressure { get; set; }
        public int seq { get; set; }
        public double x { get; set; }
        public double y { get; set; }
    }
}
