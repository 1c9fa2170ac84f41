/*
 * Plain data holder for a device's battery readings, with one settable property per reading.
 */
namespace ZALDAVAN.DTO.Device {
	public class Battery {
		public string health { get; set; }
		public int level { get; set; }
		public int scale { get; set; }
		public string source { get; set; }
		public string status { get; set; }
		public double temp { get; set; }
		public double voltage { get; set; }
	}
}
