/*
 * Pairs a device with a contact string, with no change notification.
 */
namespace ZALDAVAN.Model
{
    using ZALDAVAN.DTO.Device;

    public class DeviceContact
    {
        public Device device { get; set; }
        public string contact { get; set; }
    }
}
