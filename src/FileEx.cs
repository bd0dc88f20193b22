using UnityEngine;

public class FileEx
{
	/// <summary>
	/// The StreamingAssets folder as a prefix ending in '/': a file path, or on Android a jar:
	/// address that WWW reads.
	/// </summary>
	public static string StreamingAssets()
	{
		return Application.streamingAssetsPath + "/";
	}
}
