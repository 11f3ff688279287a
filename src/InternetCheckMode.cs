/// <summary>
/// How the store checks for internet before it opens: not at all, by pinging an IP, or by fetching a URL.
/// </summary>
public enum InternetCheckMode
{
	NONE,
	IP,
	URL
}
