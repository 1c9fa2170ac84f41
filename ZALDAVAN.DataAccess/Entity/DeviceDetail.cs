/*
 * Entity that links one device serial to the ID of its device group.
 */
namespace ZALDAVAN.Entity
{
    public class DeviceDetail
    {
        public int GroupID { get; set; }
        public string Serial { get; set; }
    }
}
