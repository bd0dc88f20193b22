/*
 * Positions a mortar building and turns its idle animation: palyDial picks a facing dial and, when
 * asked to turn, starts ldle2, which swings between that dial and its two neighbours on a random
 * timer; palyDial2 and palyAttack play one facing directly.
 */
using System;
using Toolkit;
using UnityEngine;

public class SMortar : SBuilding
{
	private int dial1;

	private int dial2;

	private int dial3;

	private int count = 1;

	private bool isbool = true;

	public void initLocalPosition()
	{
		// A zero initXY places the unit by tile size; for _num 3 that is y = 777 - 63 = 714.
		// Otherwise the saved position and default visuals are restored.
		if (initXY == Vector3.zero)
		{
			int num = 777 - tiled._num * 21;
			base.transform.localPosition = new Vector3(0f, num, 0f);
		}
		else
		{
			sfWorker = null;
			if (mainPanel != null)
			{
				NGUITools.SetActive(mainPanel.gameObject, true);
			}
			if (shadowSprite != null)
			{
				NGUITools.SetActive(shadowSprite.gameObject, true);
			}
			if (rangePanel != null)
			{
				UnityEngine.Object.Destroy(rangePanel.gameObject);
			}
			if (minRangePanel != null)
			{
				UnityEngine.Object.Destroy(minRangePanel.gameObject);
			}
			if (progressBar != null)
			{
				progressBar.hide();
			}
			Transform transform = base.transform.Find("Fence_const");
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
			if (Obstacle != null)
			{
				NGUITools.SetActive(Obstacle, true);
			}
			if (ruinsSprite != null)
			{
				NGUITools.SetActive(ruinsSprite.gameObject, false);
			}
			base.transform.localPosition = initXY;
			isClick = true;
			isDrag = true;
		}
		NGUITools.SetActive(base.gameObject, true);
		mapXY = Vector2.zero;
	}

	public void palyDial(bool turn, Vector2 to, bool attack)
	{
		count = 1;
		isbool = true;
		dial2 = Utl.getMoveDirectionDial(base.transform.localPosition, to);
		if (!attack)
		{
			// Facing away from the target: adding 6 and wrapping keeps a 1..12 dial in range, so 9
			// becomes 15 and then 3.
			dial2 += 6;
			dial2 = ((dial2 <= 12) ? dial2 : (dial2 - 12));
		}
		if (turn)
		{
			CancelInvoke("ldle2");
			// Neighbours wrap around the dial: dial2 1 gives dial1 12, and dial2 12 gives dial3 1.
			dial1 = dial2 - 1;
			dial1 = ((dial1 >= 1) ? dial1 : 12);
			dial3 = dial2 + 1;
			dial3 = ((dial3 <= 12) ? dial3 : 1);
			ldle2();
		}
		else
		{
			CancelInvoke("ldle2");
			sRole.ldle(dial2);
		}
	}

	public void palyDial2()
	{
		sRole.ldle(dial2);
	}

	public void palyAttack(Vector2 to)
	{
		dial2 = Utl.getMoveDirectionDial(base.transform.localPosition, to);
		sRole.attack(dial2);
	}

	private void ldle2()
	{
		// From the reset state count runs 2, 3, 2, 1, 2, 3..., playing dial2, dial3, dial2, dial1
		// in turn; palyDial cancels any pending call first so only one chain runs.
		if (count < 3 && isbool)
		{
			count++;
			isbool = ((count >= 3) ? false : true);
		}
		else
		{
			count--;
			isbool = (count <= 1);
		}
		switch (count)
		{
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
		int seconds = NumEx.NextInt(1, 5);
		Invoke("ldle2", seconds);
	}
}
