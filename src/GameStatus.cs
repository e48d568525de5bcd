public enum GameStatus {
	Menu,
	Playing,
	End
}
