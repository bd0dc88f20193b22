/*
 * Places a cannon building and turns its sprite on a 12-step direction dial. initLocalPosition
 * either stages a new cannon or restores a placed one. palyDial and palyAttack set dial2 toward a
 * target. getAttackPoint and palyDial2 read dial2, so one of those two must run first.
 */
using UnityEngine;

public class SCannon : SBuilding
{
	private int count = 1;
	private int dial1;
	private int dial2;
	private int dial3;
	private bool isbool = true;
	public GameObject attackPoints;
	public MovieClipBehaviour movie;
	public void initLocalPosition ()
	{
		if (initXY == Vector3.zero) {
			// A new cannon is staged at an x of 0 and a height set by its tile count: _num 3 gives
			// 777 - 63 = 714.
			int py = 777 - tiled._num * 21;
			transform.localPosition = new Vector3 (0, py, 0);
		} else {
			sfWorker = null;
			if (mainPanel != null) {
				NGUITools.SetActive (mainPanel.gameObject, true);
			}
			if (shadowSprite != null) {					
				NGUITools.SetActive (shadowSprite.gameObject, true);
			}
			if (rangePanel != null) {
				Destroy (rangePanel.gameObject);
			}
			if (minRangePanel != null) {
				Destroy (minRangePanel.gameObject);
			}
			if (progressBar != null) {
				
				progressBar.hide ();
			}
			Transform Fence_const = transform.Find ("Fence_const");
			if (Fence_const != null) {
				Destroy (Fence_const.gameObject);
			}
			if (Obstacle != null) {
				NGUITools.SetActive (Obstacle, true);
			}
			if (ruinsSprite != null) {
				NGUITools.SetActive (ruinsSprite.gameObject, false);
			}
			if (movie != null) {
				NGUITools.SetActive (movie.gameObject, false);
			}
			transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive (gameObject, true);

		mapXY = Vector2.zero;
	}
	
	public void palyDial (bool turn, Vector2 to, bool attack)
	{
		count = 1;
		isbool = true;
		// When not attacking, the cannon faces the opposite way: dial 9 plus 6 is 15, which wraps
		// to 3.
		dial2 = Utl.getMoveDirectionDial ((Vector2)transform.localPosition, to);
		if (!attack) {
			dial2+=6;
			dial2=dial2>12?dial2-12:dial2;
		}

		if (turn) {
			CancelInvoke ("ldle2");
			// The neighbouring dials wrap around: dial2 1 gives dial1 12 and dial3 2. The earlier
			// CancelInvoke keeps a single idle-sweep timer.
			dial1 = dial2 - 1;
			dial1 = dial1 < 1 ? 12 : dial1;
			dial3 = dial2 + 1;
			dial3 = dial3 > 12 ? 1 : dial3;
			ldle2 ();
		} else {
			CancelInvoke ("ldle2");
			sRole.ldle (dial2);
		}
	}

	public Vector3 getAttackPoint ()
	{
		string pointStr = "point_" + dial2;
		// If no child is named for the dial, the cannon's own position is returned.
		Transform tp = attackPoints.transform.FindChild (pointStr);
		if (tp != null) {
			return tp.localPosition;
		} else {
			return transform.localPosition;
		}
	}
	
	public void palyDial2 ()
	{
		sRole.ldle (dial2);
	}
	public void palyAttack (Vector2 to)
	{

		CancelInvoke ("ldle2");	
		dial2 = Utl.getMoveDirectionDial ((Vector2)transform.localPosition, to);
		sRole.attack (dial2);
	}
	private void ldle2 ()
	{
		// Starting from count 1, count runs 2, 3, 2, 1, 2 and so on, with isbool as the direction.
		// The idle pose swings across dial1, dial2 and dial3 and reschedules itself after a random
		// number of seconds.
		if (count < 3 && isbool) {
			count++;
			isbool = count >= 3 ? false : true;
		} else {
			count--;
			isbool = count <= 1 ? true : false;
		}
		switch (count) {
		case 1:		
			sRole.ldle (dial1);
			break;
		case 2:
			sRole.ldle (dial2);
			break;
		case 3:
			sRole.ldle (dial3);
			break;
		}
		int i = Toolkit.NumEx.NextInt (1, 5); 
		Invoke ("ldle2", i);
	}
}
