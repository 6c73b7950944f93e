public enum KeyType {
	Red,
	Green,
	Blue,
	Yellow
}
