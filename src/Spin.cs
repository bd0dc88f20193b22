using UnityEngine;

/// <summary>
/// Turns its transform by rotationsPerSecond (whole turns per second on each axis) while enabled.
/// </summary>
public class Spin : MonoBehaviour
{
	public Vector3 rotationsPerSecond;

	void Update()
	{
		if (rotationsPerSecond != Vector3.zero)
		{
			transform.localEulerAngles += rotationsPerSecond * (360f * Time.deltaTime);
		}
	}
}
