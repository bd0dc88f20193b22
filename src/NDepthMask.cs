/*
 * Exposes the latest constructed instance, with its root and mask objects, through self.
 */
using UnityEngine;

public class NDepthMask : MonoBehaviour {
	#region singleton
	public static NDepthMask self;
	#endregion singleton
	public GameObject root;
	public GameObject mask;
	public NDepthMask() {
		self = this;
	}
}
