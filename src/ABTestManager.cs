/*
 * Assigns the player to one A/B test group once and stores it through PersistenceManager under one
 * key, so later runs read that group back instead of drawing again. GetABTypeSuffix builds on
 * GetABType to turn the group into a version suffix.
 */
using UnityEngine;

public static class ABTestManager
{
	private static readonly string ABTEST_TYPE = "AB_TYPE";
	private static readonly string AB_SUFFIX_A = "_A";
	private static readonly string AB_SUFFIX_B = "_B";
	
	#region PRIVATE METHODS

	private static ABType GenerateRandomABType()
	{
		// Random.Range with int arguments excludes the upper bound, so with TOTAL_ABTYPES at 2 the
		// draw is 0 or 1, never the count itself.
		int abTypeIndexGenerated = Random.Range(0, (int)ABType.TOTAL_ABTYPES);
		return (ABType)abTypeIndexGenerated;
	}
	#endregion 

	public static bool IsABTypeSet()
	{
		if(PersistenceManager.ExistKey(ABTEST_TYPE))
			return true;
		return false;
	}

	public static ABType GetABType()
	{
		ABType abTypeGenerated;
		if(PersistenceManager.ExistKey(ABTEST_TYPE))
		{
			abTypeGenerated = (ABType)PersistenceManager.GetInt(ABTEST_TYPE);
			Debug.Log(string.Format("[ABTestManager] Read ABType {0}", abTypeGenerated.ToString()));
		}
		else
		{
			abTypeGenerated = GenerateRandomABType();
			PersistenceManager.SaveInt(ABTEST_TYPE, (int)abTypeGenerated);
			Debug.Log(string.Format("[ABTestManager] Generated ABType {0}", abTypeGenerated.ToString()));
		}
		return abTypeGenerated;
	}

	public static string GetABTypeSuffix()
	{
		ABType abType = GetABType();
		if(abType == ABType.A)
			return AB_SUFFIX_A;
		else if (abType == ABType.B)
			return AB_SUFFIX_B;
		

		Debug.LogWarning(string.Format("[ABTestManager] Something is wrong!! {0} ABType does not exists", abType.ToString()));
		return string.Empty;
	}
}
