/*
 * Runs a spell forge building and shows its spell-making progress. initSpellForgeData builds the
 * data entities. initMakingSpellInvoke then starts a once-per-second timer, guarded by isHasTimer
 * so at most one runs. Each tick reads the first factory item and either shows the remaining time
 * and progress through setBarrackState or finishes the spell once its time is up. It also calls
 * the UI callback while isShowUI is set. The timer stops itself when the factory has no items, and
 * cancelMakingSpellInvoke hides the display again.
 */
using System;
using Toolkit;
using UnityEngine;

public class SSpell_Forge : SBuilding
{
	public IconPanel icon;

	public UISubstanceDataEntity _uide;

	public UIArmsDataEntity _uade;

	private CallbackWithParam _exceUIFun;

	public MovieClipBehaviour movie;

	private object _paramUI;

	private bool _isShowUI;

	private bool _isHasTimer;

	public void initLocalPosition()
	{
		// Zero initXY places the building by tile size (for _num 2, y = 735); otherwise the saved
		// position and visuals are restored, with the acceleration and prompt panels hidden.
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
			if (accelerationEffects != null)
			{
				NGUITools.SetActive(accelerationEffects.gameObject, false);
			}
			if (promptPanel != null)
			{
				NGUITools.SetActive(promptPanel.gameObject, false);
			}
			if (shadowSprite != null)
			{
				NGUITools.SetActive(shadowSprite.gameObject, true);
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

	public CallbackWithParam exceUIFun
	{
		get
		{
			return _exceUIFun;
		}
		set
		{
			_exceUIFun = value;
		}
	}

	public object paramUI
	{
		get
		{
			return _paramUI;
		}
		set
		{
			_paramUI = value;
		}
	}

	public bool isShowUI
	{
		get
		{
			return _isShowUI;
		}
		set
		{
			_isShowUI = value;
		}
	}

	public bool isHasTimer
	{
		get
		{
			return _isHasTimer;
		}
		set
		{
			_isHasTimer = value;
		}
	}

	public void initSpellForgeData()
	{
		_uade = new UIArmsDataEntity();
		_uade.StSF = new SpellForgeFactory();
		_uade.curDT = UIDataUtil.DataType.Magic;
		_uide = new UISubstanceDataEntity();
		_uide.sfObject = this;
	}

	public void initMakingSpellInvoke(CallbackWithParam execFun = null, object param = null)
	{
		// Nothing starts when there is no data or the factory queue is empty.
		if (_uade != null && _uade.StSF != null && _uade.StSF.items.Count != 0)
		{
			_uade.StSFItem = (StSpellFactory)_uade.StSF.items[0];
			exceUIFun = execFun;
			paramUI = param;
			if (!isHasTimer)
			{
				InvokeRepeating("makingSpellInvoke", 0f, 1f);
				isHasTimer = true;
			}
		}
	}

	private void makingSpellInvoke()
	{
		if (_uade.StSF == null || _uade.StSF.items.Count == 0)
		{
			cancelMakingSpellInvoke();
			return;
		}
		_uade.StSFItem = (StSpellFactory)_uade.StSF.items[0];
		long num = DateEx.newDateLong();
		long cooldown = _uade.StSF.cooldown;
		// cooldown is read as the start time, so num2 is milliseconds elapsed and num3 the
		// training time divided by the speed multiple; e.g. 60 s at multiple 2 is 30000 ms, and
		// 12000 elapsed leaves 18000 with progress 0.4.
		long num2 = num - cooldown;
		long num3 = _uade.SpellOne.TrainingTime * 1000L / _uide.getSpeedMultiple();
		long num4 = num3 - num2;
		// A negative remainder means the spell is done and finishedBuildNewArmy is called; the
		// timer keeps running and picks up the next item.
		if (num4 >= 0)
		{
			string time = UIDataUtil.getTimeStrMS(num4);
			float f = (float)num2 / (float)num3;
			string armyImgStr = UIDataUtil.getArmyImgStr(_uade.SpellOne.Name);
			setBarrackState(armyImgStr, time, f);
		}
		else
		{
			_uade.finishedBuildNewArmy(null);
		}
		if (isShowUI && exceUIFun != null)
		{
			exceUIFun(paramUI);
		}
	}

	public void cancelMakingSpellInvoke()
	{
		if (isHasTimer)
		{
			CancelInvoke("makingSpellInvoke");
			hideBarrackState();
			isHasTimer = false;
		}
	}

	public void setBarrackState(string name, string time, float f)
	{
		// Labels sit at their base positions while the bar shows, and drop 30 units in
		// hideBarrackState.
		lvlLabel.transform.localPosition = lvlXY;
		nameLabel.transform.localPosition = nameXY;
		if (icon != null)
		{
			icon.show(name);
		}
		if (timeLabel != null)
		{
			timeLabel.text = time;
			NGUITools.SetActive(timeLabel.gameObject, true);
		}
		if (progressBar != null)
		{
			_setSchedule(f);
		}
		if (sRole != null)
		{
			sRole.work();
		}
		if (movie != null)
		{
			NGUITools.SetActive(movie.gameObject, true);
			if (movie != null)
			{
				movie.movieClip.gotoAndPlay(1);
			}
		}
	}

	public void hideBarrackState()
	{
		if (icon != null)
		{
			icon.hide();
		}
		if (timeLabel != null)
		{
			NGUITools.SetActive(timeLabel.gameObject, false);
		}
		if (progressBar != null)
		{
			progressBar.hide();
		}
		if (sRole != null)
		{
			sRole.ldle();
		}
		if (movie != null && movie.movieClip != null && movie.gameObject.activeSelf)
		{
			// Exceptions from stopping the clip are ignored so the labels below are still moved.
			try
			{
				movie.movieClip.gotoAndStop(1);
				NGUITools.SetActive(movie.gameObject, false);
			}
			catch (Exception)
			{
			}
		}
		lvlLabel.transform.localPosition = lvlXY - new Vector3(0f, 30f, 0f);
		nameLabel.transform.localPosition = nameXY - new Vector3(0f, 30f, 0f);
	}

	public void controlWater()
	{
		int num = lvl;
		Vector3 localPosition = Vector3.zero;
		// Reduced-resource mode always uses the level 6 position; levels outside 1 to 6 leave the
		// movie at the origin.
		if (SCfg.isReduceResource)
		{
			num = 6;
		}
		switch (num)
		{
		case 1:
		case 2:
			localPosition = new Vector3(3.093965f, 7.095238f, -5f);
			break;
		case 3:
			localPosition = new Vector3(2.732351f, 20.11477f, -5f);
			break;
		case 4:
			localPosition = new Vector3(2.732351f, 21.19985f, -5f);
			break;
		case 5:
			localPosition = new Vector3(1.647492f, 10.35195f, -5f);
			break;
		case 6:
			localPosition = new Vector3(1.647492f, 10.35195f, -5f);
			break;
		}
		movie.transform.localPosition = localPosition;
	}

	public void isAccelerationEffects()
	{
		if (accelerationEffects != null)
		{
			long num = DateEx.newDateLong();
			long speedEnd = STown.stUser.speedEnd;
			long num2 = speedEnd - num;
			// Nothing is shown once speedEnd has already passed.
			if (num2 > 0)
			{
				NGUITools.SetActive(accelerationEffects.gameObject, true);
				// Remaining milliseconds are divided as integers before conversion, so 2500 ms
				// hides the effect after 2 seconds.
				Invoke("endAccelerationEffects", (float)(num2 / 1000));
			}
		}
	}

	public void endAccelerationEffects()
	{
		if (accelerationEffects != null)
		{
			NGUITools.SetActive(accelerationEffects.gameObject, false);
		}
	}
}
