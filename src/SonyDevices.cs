public static class SonyDevices {
	public static readonly string[] DeviceList = {
		"C6602", "C6603", "C6606", "C6616",
		"C6902", "C6903", "C6906", "C6943",
		"D5502", "D5503",
		"D6502", "D6503", "D6543",
		"D6603", "D6616", "D6633", "D6643", "D6653",
		"D5803", "D5833",
		"E6553", "E6533"
	};
}
