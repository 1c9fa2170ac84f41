/*
 * Declares Memory in the device DTO namespace as a class without members.
 */
namespace ZALDAVAN.DTO.Device
{
    public class Memory
    {
    }
}
