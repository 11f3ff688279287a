/// <summary>
/// Where the in-game promotion button stands. The config names it in text (HOME, ACTIVITY).
/// </summary>
public enum IngamePromoButtonPosition
{
	HOME,
	ACTIVITY
}
