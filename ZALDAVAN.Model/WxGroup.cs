namespace ZALDAVAN.Model
{
    /// <summary>
    /// 微信群组实体
    /// </summary>
    public class WxGroup
    {
        /// <summary>
        /// 群组名称
        /// </summary>
        public string GroupName { get; set; }
    }
}
