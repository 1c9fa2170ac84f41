/*
 * Entity for a post-material group, holding the ID and the name that lookups use.
 */
namespace ZALDAVAN.Entity
{
    public class CircleSourceGroup
    {
        public int ID { get; set; }
        public string GroupName { get; set; }
    }
}
