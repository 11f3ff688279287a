/// <summary>
/// Test groups; TOTAL_ABTYPES counts them and bounds the random draw.
/// </summary>
public enum ABType
{
	A = 0,
	B,
	TOTAL_ABTYPES
}
