/*
 * Declares WxMessage in the DTO message namespace as a class without members.
 */
namespace ZALDAVAN.DTO.Message
{
    public class WxMessage
    {
    }
}
