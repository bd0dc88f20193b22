/*
 * Runs a spawned figure toward a fixed point at speed 300, updating draw depth while it moves. On
 * arrival it calls the optional callback and destroys itself.
 */
using UnityEngine;

public class SFGnomeEngineerRun : MonoBehaviour {

	public ERole role;
	public Reposition moveing;
	private CallbackWithParam finishCallback;

	/// <summary>
	/// Fixed destination; play works out the run direction from the current x and z toward it.
	/// </summary>
	Vector2 toPos = new Vector2(1475, 0);

	public void play(CallbackWithParam callback) {
		finishCallback = callback;
		Vector2 from = new Vector2(transform.position.x, transform.position.z);
		Utl.Direction direc = Utl.getMoveDirection2(from, toPos);
		role.init(string.Empty, 1, null, null);
		role.play(direc, "Run2", true);
		moveing.repositionNow(toPos, 300, 10, OnMove, finishMove, true);
	}

	void finishMove(object obj) {
		if(finishCallback != null) {
			finishCallback(this);
		}
		NGUITools.Destroy(this.gameObject);
	}

	void OnMove(object obj) {
		SDepthManager.setDepth(this.gameObject);
	}
}
