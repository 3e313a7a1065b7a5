/// <summary>
/// GameData.SelectedArrowType values; 0 is the free arrow.
/// </summary>
public static class ArrowType {
	public const int NORMAL = 0;
}
