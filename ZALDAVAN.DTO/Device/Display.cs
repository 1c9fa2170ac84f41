namespace ZALDAVAN.DTO.Device
{
    /// <summary>
    /// Screen size and the URL of the device's display socket, as the device-farm server sends them.
    /// </summary>
    public class Display
    {
        public int width { get; set; }
        public int height { get; set; }
        public double density { get; set; }
        public string url { get; set; }
    }
}
