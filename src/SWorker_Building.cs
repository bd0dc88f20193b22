/*
 * Resets a worker building for reuse and looks up workers by their idle flag. The sleep setter
 * shows or hides the movie clip, but fight and playBack modes always force it to false.
 * initLocalPosition either stacks a building without a saved initXY at a computed height, or
 * restores one to initXY with its panels, flags and obstacle reset. getSleepWorKer searches the
 * shared GLVar.workers list.
 */
using System;
using UnityEngine;

public class SWorker_Building : SBuilding
{
	public MovieClipBehaviour movie;

	public bool _sleep = true;

	public bool sleep
	{
		get
		{
			return this._sleep;
		}
		// Stores the value, overrides it to false in fight or playBack mode, then shows the movie
		// only if the stored result is true.
		set
		{
			this._sleep = value;
			if (GLVar.currMode == GLVar.Mode.fight || GLVar.currMode == GLVar.Mode.playBack)
			{
				this._sleep = false;
			}
			NGUITools.SetActive(this.movie.gameObject, this._sleep);
		}
	}

	public bool _Idle = true;

	public void initLocalPosition()
	{
		if (this.initXY == Vector3.zero)
		{
			// A zero initXY means no saved spot; each step of _num lowers the building 21 units,
			// e.g. _num 3 gives 777 - 63 = 714.
			int num = 777 - this.tiled._num * 21;
			base.transform.localPosition = new Vector3(0f, (float)num, 0f);
		}
		else
		{
			this.sfWorker = null;
			if (this.mainPanel != null)
			{
				NGUITools.SetActive(this.mainPanel.gameObject, true);
			}
			if (this.shadowSprite != null)
			{
				NGUITools.SetActive(this.shadowSprite.gameObject, true);
			}
			if (this.progressBar != null)
			{
				this.progressBar.hide();
			}
			Transform transform = base.transform.Find("Fence_const");
			if (transform != null)
			{
				UnityEngine.Object.Destroy(transform.gameObject);
			}
			if (this.Obstacle != null)
			{
				NGUITools.SetActive(this.Obstacle, true);
			}
			if (this.ruinsSprite != null)
			{
				NGUITools.SetActive(this.ruinsSprite.gameObject, false);
			}
			base.transform.localPosition = this.initXY;
			// Sets the field directly, so the movie's active state is not updated here.
			this._sleep = true;
			this._Idle = true;
			this.isClick = true;
			this.isDrag = true;
		}
		NGUITools.SetActive(base.gameObject, true);
		this.mapXY = Vector2.zero;
	}

	public static SWorker_Building getSleepWorKer(bool _Idle)
	{
		// Returns the first worker in list order whose _Idle equals the argument, or null if none
		// match or the list is empty.
		foreach (SWorker_Building sworker_Building in GLVar.workers)
		{
			if (sworker_Building._Idle == _Idle)
			{
				return sworker_Building;
			}
		}
		return null;
	}
}
