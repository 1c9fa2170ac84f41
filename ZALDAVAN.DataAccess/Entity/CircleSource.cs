/*
 * Entity for one piece of post material, holding its text, file path, type, edit time and the ID
 * of its group.
 */
namespace ZALDAVAN.Entity
{
    public class CircleSource
    {
        public int ID { get; set; }
        public string Content { get; set; }
        public int TYPE { get; set; }
        public string EditTime { get; set; }
        public string PATH { get; set; }
        public int GroupID { get; set; }
    }
}
