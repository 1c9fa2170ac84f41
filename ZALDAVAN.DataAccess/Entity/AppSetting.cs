/*
 * Entity for one settings row, holding a setting's name and its text value.
 */
namespace ZALDAVAN.Entity
{
    public class AppSetting
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
