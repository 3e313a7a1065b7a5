/// <summary>
/// What a DCCost is paid in; each value picks DCCostControl's icon tab by its number.
/// </summary>
public enum DCCostType {
	notAvailable,
	free,
	gem,
	arrow
}
