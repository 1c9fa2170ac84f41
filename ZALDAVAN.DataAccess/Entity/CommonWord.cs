/*
 * Entity for a stored phrase, holding its ID, category name and text.
 */
namespace ZALDAVAN.Entity
{
    public class CommonWord
    {
        public int ID { get; set; }
        public string Category { get; set; }
        public string Content { get; set; }
    }
}
