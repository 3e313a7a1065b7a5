/// <summary>
/// Values of GameData.GameState (0: in menu, 1: in game, 2: game over).
/// </summary>
public static class GameState {
	public const int READY = 0;
	public const int PLAYING = 1;
}
