/*
 * Holds an image upload result: success flag and text info.
 */
namespace ZALDAVAN.DTO.FIle
{
    public class ImageUpload
    {
        public bool success { get; set; }
        public string info { get; set; }
    }
}
