using UnityEngine;

/// <summary>
/// A unit's shadow sprite; it is drawn just behind its body.
/// </summary>
public class SShadow : MonoBehaviour
{
	public GameObject selfBody;

	public void setDepth()
	{
		SDepthManager.setShadeDepth(this);
	}
}
