/*
 * Entity for a device group, holding its ID and display name.
 */
namespace ZALDAVAN.Entity
{
    public class DeviceGroup
    {
        public int ID { get; set; }
        public string Name { get; set; }
    }
}
