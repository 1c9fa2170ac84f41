/*
 * Entity for a queued QQ message of one serial, holding its text and an update time kept as a
 * string.
 */
namespace ZALDAVAN.Entity
{
    public class QQMessage
    {
        public int ID { get; set; }
        public string Serial { get; set; }
        public string Message { get; set; }
        public string UpdateTime { get; set; }
    }
}
