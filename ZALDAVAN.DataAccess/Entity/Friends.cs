/*
 * Entity for a friend, holding its category ID, a serial and a nickname.
 */
namespace ZALDAVAN.Entity
{
    public class Friends
    {
        public int FCID { get; set; }
        public string Serial { get; set; }
        public string NickName { get; set; }
    }
}
