using UnityEngine;

/// <summary>
/// Values kept on the device (PlayerPrefs), written to storage at once.
/// </summary>
public static class PersistenceManager
{
	public static bool ExistKey(string key)
	{
		return PlayerPrefs.HasKey(key);
	}

	public static int GetInt(string key)
	{
		return PlayerPrefs.GetInt(key);
	}

	public static void SaveInt(string key, int value)
	{
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}
}
