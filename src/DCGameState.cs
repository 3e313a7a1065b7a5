/// <summary>
/// The in-game state is the one GameStart sets, so it is GameState.PLAYING.
/// </summary>
public static class DCGameState {
	public const int IngameNormal = GameState.PLAYING;
}
