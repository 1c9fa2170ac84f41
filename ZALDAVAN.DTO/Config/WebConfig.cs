/*
 * Declares WebConfig in the DTO config namespace as a class without members.
 */
namespace ZALDAVAN.DTO.Config
{
    public class WebConfig
    {
    }
}
