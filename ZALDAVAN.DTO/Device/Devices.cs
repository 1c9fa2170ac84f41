/*
 * Pairs a success flag with the returned list of devices.
 */
using System.Collections.Generic;

namespace ZALDAVAN.DTO.Device
{
    public class Devices
    {
        public bool success { get; set; }
        public List<Device> devices { get; set; }
    }
}
