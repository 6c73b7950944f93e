public static class LevelType {
	public const int LobbyLevel = -1;
}
