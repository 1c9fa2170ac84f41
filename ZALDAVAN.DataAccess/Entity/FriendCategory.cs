/*
 * Entity for a friend category of one device serial, holding its ID, name and a counter.
 */
namespace ZALDAVAN.Entity
{
    public class FriendCategory
    {
        public int ID { get; set; }
        public string Serial { get; set; }
        public string Name { get; set; }
        public int Count { get; set; }
    }
}
