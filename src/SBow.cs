/*
 * Drives a bow defence's facing. palyDial and palyAttack turn a 12-step direction dial toward a
 * target, and ldle2 sweeps the idle pose back and forth across three neighbouring directions on a
 * timer that reschedules itself. getAttackPoint uses the last dial to find the matching child
 * point.
 */
using UnityEngine;
using Database;
using Toolkit;


public class SBow : SBuilding {

	/// <summary>
	/// Three neighbouring dial positions, with dial2 as the centre, used by the idle sweep.
	/// </summary>
	int dial1;

	int dial2;

	int dial3;

	public int attackCount;

	public GameObject attackPoints;

	/// <summary>
	/// count (1 to 3) picks dial1, dial2 or dial3 in ldle2; isbool tells whether the sweep is
	/// climbing.
	/// </summary>
	private int count = 1;

	private bool isbool = true;

	/// <summary>
	/// Same placement as SBarrack, but when restoring it also destroys the range panels and resets
	/// attackCount.
	/// </summary>
	public void initLocalPosition() {
		if (initXY == Vector3.zero) {
			int peak = 777 - tiled._num * 21;
			transform.localPosition = new Vector3(0, peak, 0);
		}
		else {
			sfWorker = null;
			if (mainPanel != null) {
				NGUITools.SetActive(mainPanel.gameObject, true);
			}
			if (shadowSprite != null) {
				NGUITools.SetActive(shadowSprite.gameObject, true);
			}
			if (rangePanel != null) {
				Destroy(rangePanel.gameObject);
			}
			if (minRangePanel != null) {
				Destroy(minRangePanel.gameObject);
			}
			if (progressBar != null) {
				progressBar.hide();
			}
			var smb = transform.Find("Fence_const");
			if (smb != null) {
				Destroy(smb.gameObject);
			}
			if (Obstacle != null) {
				NGUITools.SetActive(Obstacle, true);
			}
			if (ruinsSprite != null) {
				NGUITools.SetActive(ruinsSprite.gameObject, false);
			}
			transform.localPosition = initXY;
			attackCount = 0;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive(gameObject, true);
		mapXY = Vector2.zero;
	}

	public void palyDial(bool turn, Vector2 to, bool attack) {
		count = 1;
		isbool = true;
		dial2 = Utl.getMoveDirectionDial(transform.localPosition, to);
		// When not attacking, the bow turns to face away, e.g. 9 + 6 = 15 wraps to 3.
		if (!attack) {
			dial2 = dial2 + 6;
			dial2 = dial2 > 12 ? dial2 - 12 : dial2;
		}

		if (turn) {
			// Cancelling first keeps only one ldle2 chain running.
			CancelInvoke("ldle2");
			dial1 = dial2 - 1;
			dial1 = dial1 < 1 ? 12 : dial1;
			dial3 = dial2 + 1;
			dial3 = dial3 > 12 ? 1 : dial3;
			ldle2();
		} else {
			CancelInvoke("ldle2");
			sRole.ldle(dial2);
		}
	}

	public void palyDial2() {
		sRole.ldle(dial2);
	}

	public void palyAttack(Vector2 to) {
		dial2 = Utl.getMoveDirectionDial(transform.localPosition, to);
		sRole.attack(dial2);
	}

	public Vector3 getAttackPoint() {
		string s = "point_" + dial2;
		Transform t = attackPoints.transform.FindChild(s);
		if (t != null) {
			return t.localPosition;
		}
		return transform.localPosition;
	}

	/// <summary>
	/// count runs 1, 2, 3, 2, 1 and repeats; each step invokes itself again after NumEx.NextInt(1,
	/// 5) seconds.
	/// </summary>
	private void ldle2() {
		if (count < 3 && isbool) {
			count ++;
			isbool = count >= 3 ? false : true;
		} else {
			count --;
			isbool = count <= 1 ? true : false;
		}
		switch (count) {
		case 1:
			sRole.ldle(dial1);
			break;
		case 2:
			sRole.ldle(dial2);
			break;
		case 3:
			sRole.ldle(dial3);
			break;
		}
		int t = NumEx.NextInt(1, 5);
		Invoke("ldle2", t);
	}
}
