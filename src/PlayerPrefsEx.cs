using UnityEngine;

/// <summary>
/// Saved values of this device, kept in PlayerPrefs; the device's account uuid is made once and
/// then kept until changeUUID replaces it.
/// </summary>
public class PlayerPrefsEx
{
	private const string UUID_KEY = "uuid";

	public static void SetValue(string key, string value)
	{
		PlayerPrefs.SetString(key, value);
		PlayerPrefs.Save();
	}

	public static string GetString(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}

	public static string generatorUUID()
	{
		string uuid = GetString(UUID_KEY);
		if (string.IsNullOrEmpty(uuid)) {
			uuid = System.Guid.NewGuid().ToString("N");
			SetValue(UUID_KEY, uuid);
		}
		return uuid;
	}

	public static void changeUUID(string uuid)
	{
		SetValue(UUID_KEY, uuid);
	}
}
