public enum PlayerKind {
	PLAYER1,
	PLAYER2,
}
