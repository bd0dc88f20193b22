using UnityEngine;

/// <summary>
/// On the main camera: while target is set, glides the camera across its view plane until the
/// target is in the middle of the screen.
/// </summary>
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	const float damping = 6f;

	void LateUpdate()
	{
		if (!target)
		{
			return;
		}
		Vector3 p = transform.position, f = transform.forward, t = target.position;
		Vector3 want = t - f * Vector3.Dot(t - p, f);
		transform.position = Vector3.Lerp(p, want, damping * Time.deltaTime);
	}
}
