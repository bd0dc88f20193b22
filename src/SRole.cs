/*
 * Plays named symbols from an SWF movie clip for a building, trap or unit. init picks the clip.
 * For a building whose swf must be loaded, it creates a WWWMovieClip from persistent storage with
 * a starting symbol; otherwise it uses the clip on the attached MovieClipBehaviour. Either way it
 * then hooks enterFarme to the clip. Each animation method sets state and builds a symbol name
 * ending in the level, such as Work_3 or Idle_5_2, before play restarts the clip at frame 1.
 * enterFarme runs the per-frame callback and signals the end of a cycle through the finish
 * callback.
 */
using pumpkin.display;
using pumpkin.events;
using pumpkin.swf;
using System;
using UnityEngine;

public class SRole : MonoBehaviour
{
	public enum State
	{
		Work,
		Attack,
		ldle,
		Stop,
		Sleep
	}

	public MovieClipBehaviour _movieClip;

	private MovieClip mc;

	public int lev;

	private CallbackNoneParam finishGridAnCallback;

	private CallbackNoneParam eachFrameCallback;

	public SRole.State state;

	private SMapUnit mapUnit;

	private bool isFinishLoadSwf;

	private bool isLastFrame;

	/// <summary>
	/// Looks up the MovieClipBehaviour on first access and caches it.
	/// </summary>
	public MovieClipBehaviour movieclip
	{
		get
		{
			if (_movieClip == null)
			{
				_movieClip = GetComponent<MovieClipBehaviour>();
			}
			return _movieClip;
		}
	}

	public void init(int lev, CallbackNoneParam frameCallback, CallbackNoneParam finishGridAnCallback, SMapUnit mapUnit, bool isBuilding = true)
	{
		this.lev = lev;
		eachFrameCallback = frameCallback;
		this.finishGridAnCallback = finishGridAnCallback;
		string text = string.Empty;
		SBuilding sBuilding;
		if (mapUnit is SBuilding && isBuilding)
		{
			sBuilding = (SBuilding)mapUnit;
			text = sBuilding.stBuilding.building().Name;
		}
		if (!string.IsNullOrEmpty(text) && SWFResManager.isNeedLoad(text))
		{
			// Once the download completes, later calls skip this block and mc keeps the clip it
			// already holds.
			if (!isFinishLoadSwf)
			{
				string url = "file://" + Application.persistentDataPath + "/SWF/buildings/" + text + ".swf";
				WWWMovieClip wWWMovieClip = null;
				string text2 = string.Empty;
				// The starting symbol depends on the building type; e.g. a gold mine at level 2
				// starts on Work_2.
				if (mapUnit is SElixir_Pump || mapUnit is SGold_Mine)
				{
					text2 = "Work_";
				}
				else if (mapUnit is SElixir_Storage || mapUnit is SGold_Storage)
				{
					text2 = "percent10_";
				}
				else
				{
					text2 = "Idle_";
				}
				text2 += lev;
				text2 += string.Empty;
				wWWMovieClip = new WWWMovieClip(url, text2);
				if (wWWMovieClip != null)
				{
					movieclip.stage.addChild(wWWMovieClip);
					mc = wWWMovieClip;
					wWWMovieClip.addEventListener(ErrorEvent.ERROR, delegate
					{
					});
					wWWMovieClip.addEventListener(CEvent.COMPLETE, delegate
					{
						isFinishLoadSwf = true;
					});
				}
			}
		}
		else
		{
			mc = movieclip.movieClip;
		}
		mc.addEventListener(CEvent.ENTER_FRAME, enterFarme);
		if (mapUnit != null)
		{
			this.mapUnit = mapUnit;
		}
	}

	private void enterFarme(CEvent e)
	{
		if (eachFrameCallback != null)
		{
			eachFrameCallback();
		}
		// A non-looping clip fires the finish callback on its last frame; a looping one only marks
		// that frame and fires when it wraps back to frame 1.
		if (mc.currentFrame == mc.totalFrames)
		{
			if (mc.looping)
			{
				isLastFrame = true;
			}
			else if (finishGridAnCallback != null)
			{
				finishGridAnCallback();
			}
		}
		if (mc.currentFrame == 1 && isLastFrame)
		{
			isLastFrame = false;
			if (finishGridAnCallback != null)
			{
				if (base.gameObject.transform.parent.parent.GetComponent<SBow>() != null)
				{
				}
				finishGridAnCallback();
			}
		}
	}

	public void play(string name)
	{
		try
		{
			if (mc != null)
			{
				mc.setSymbolName(name);
				mc.gotoAndPlay(1);
				movieclip.Update();
			}
		}
		catch (Exception message)
		{
			UnityEngine.Debug.LogError(message);
		}
	}

	public void stop()
	{
		state = State.Stop;
		mc.stop();
		mc.currentFrame = 0;
	}

	public void work()
	{
		state = State.Work;
		string name = "Work_" + lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void show()
	{
		playAudio();
		string name = "Work_" + lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = false;
		mc.looping = false;
		play(name);
	}

	public void storage(string name)
	{
		state = State.ldle;
		name = name + "_" + lev;
		play(name);
	}

	public void half()
	{
		state = State.Work;
		string name = "Half_" + lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void full()
	{
		state = State.Work;
		string name = "Full_" + lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void ldle(int dial)
	{
		state = State.ldle;
		// E.g. dial 4 at level 2 plays Idle_4_2.
		string name = "Idle_" + dial + "_" + lev;
		play(name);
	}

	public void ldle()
	{
		state = State.ldle;
		string name = "Idle_" + lev;
		play(name);
	}

	public void trapldle()
	{
		state = State.ldle;
		string name = "Idle_1";
		play(name);
	}

	public void playAction(Utl.Direction _dir, ERole.Action _action)
	{
		// Units with level 0 or below play nothing.
		if (lev <= 0)
		{
			return;
		}
		string text = string.Empty;
		int num = 1;
		// Only right-facing symbols exist; left directions reuse them and are mirrored by a 180
		// degree turn about y. E.g. leftBack with run at level 2 plays RightDownRun_2 turned 180
		// degrees.
		switch (_dir)
		{
		case Utl.Direction.left:
			num = -1;
			text = "Right";
			break;
		case Utl.Direction.right:
			num = 1;
			text = "Right";
			break;
		case Utl.Direction.leftBack:
			num = -1;
			text = "RightDown";
			break;
		case Utl.Direction.rightBack:
			num = 1;
			text = "RightDown";
			break;
		case Utl.Direction.leftForward:
			num = -1;
			text = "RightUp";
			break;
		case Utl.Direction.rightForward:
			num = 1;
			text = "RightUp";
			break;
		default:
			num = 1;
			text = "Right";
			break;
		}
		switch (_action)
		{
		// Only attack plays a sound, and through playAudio it sets state to Attack; idle sets
		// ldle, and the others leave state unchanged.
		case ERole.Action.attack:
			playAudio();
			text += "Attack_1";
			break;
		case ERole.Action.cheer:
			text += "Cheer";
			break;
		case ERole.Action.idle:
			state = State.ldle;
			text += "Idle";
			break;
		case ERole.Action.jump:
			text += "Jump";
			break;
		case ERole.Action.run:
			text += "Run";
			break;
		case ERole.Action.trap:
			text += "Trap";
			break;
		}
		text = text + "_" + lev;
		movieclip.loop = true;
		mc.looping = true;
		mc.setSymbolName(text);
		mc.gotoAndPlay(1);
		if (num == 1)
		{
			base.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
		}
		else
		{
			base.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		}
	}

	public void attack()
	{
		playAudio();
		string name = "Idle_1";
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void trapAttack()
	{
		playAudio();
		string name = "Attack_1";
		movieclip.fps = 5;
		mc.setFrame(5);
		movieclip.loop = true;
		mc.looping = true;
		play(name);
	}

	public void attack(int dial)
	{
		playAudio();
		string name = "Attack_" + dial + "_" + lev;
		movieclip.fps = 5;
		mc.setFrame(5);
		mc.looping = true;
		play(name);
	}

	public void playAudio()
	{
		// State becomes Attack even when no effect or sound is found.
		state = State.Attack;
		Database.Effect effect = null;
		// Buildings take their AttackEffect and traps their Effect; any other unit plays no sound.
		if (mapUnit is SBuilding)
		{
			SBuilding sBuilding = (SBuilding)mapUnit;
			effect = data.DEffects.getByName(sBuilding.stBuilding.building().AttackEffect);
		}
		if (mapUnit is STrap)
		{
			STrap sTrap = (STrap)mapUnit;
			effect = data.DEffects.getByName(sTrap.stTrap.trap().Effect);
		}
		if (effect != null)
		{
			FPublic.playSound2(effect.Sound);
		}
	}
}
