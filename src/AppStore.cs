/*
 * Empty MonoBehaviour whose static updateAppStore method has no body.
 */
using UnityEngine;

public class AppStore : MonoBehaviour
{
	public AppStore (){}

	public static void updateAppStore ()
	{
	}
}
