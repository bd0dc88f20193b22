/*
 * Joins wall sprites to their grid neighbours. init takes the four cells next to a unit's mapXY.
 * Two of those cells are told to set or clear their own bottom flag, and the other two set or
 * clear this wall's flags. updateShow turns the two bottom flags into one of four cases and
 * applies that case's sprite name, rotation, position and scale from Wall.wallResources for the
 * current lvl.
 */
using System;
using Toolkit;
using UnityEngine;

public class WallScript : MonoBehaviour
{
	public static WallScript self;

	public WallScript()
	{
		// Each construction overwrites the static self, so it refers to the most recent instance.
		WallScript.self = this;
	}

	public UISprite mainSprite;

	public bool _bottomLeft;

	public bool _bottomRight;

	public int lvl;

	public void initWall(Vector2 v2, WallScript go, WallScript.Type type)
	{
		// Only cells 0 to 39 on both axes are read from GLVar.lattices, and float coordinates are
		// truncated to ints. The cell must hold an SBuilding with a wallScript.
		if (v2.x >= 0f && v2.x <= 39f && v2.y >= 0f && v2.y <= 39f)
		{
			SMapUnit smapUnit = GLVar.lattices[(int)v2.x, (int)v2.y];
			if (smapUnit != null)
			{
				WallScript wallScript = smapUnit.wallScript;
				if (wallScript != null)
				{
					SBuilding sbuilding = smapUnit as SBuilding;
					if (sbuilding != null)
					{
						switch (type)
						{
						// For the x-1 and y-1 cells, the neighbour's own opposite bottom flag is
						// changed. For the other two cells, this wall's flag is changed, but only
						// when go is passed.
						case WallScript.Type.topLeft:
							wallScript.updateShow(WallScript.Type.bottomRight, true);
							break;
						case WallScript.Type.topRight:
							wallScript.updateShow(WallScript.Type.bottomLeft, true);
							break;
						case WallScript.Type.bottomLeft:
							if (go != null)
							{
								this.updateShow(WallScript.Type.bottomLeft, true);
							}
							break;
						case WallScript.Type.bottomRight:
							if (go != null)
							{
								this.updateShow(WallScript.Type.bottomRight, true);
							}
							break;
						}
					}
				}
			}
		}
	}

	public void emptyWall(Vector2 v2, WallScript go, WallScript.Type type)
	{
		// emptyWall uses the same checks and cases as initWall but clears the flags.
		if (v2.x >= 0f && v2.x <= 39f && v2.y >= 0f && v2.y <= 39f)
		{
			SMapUnit smapUnit = GLVar.lattices[(int)v2.x, (int)v2.y];
			if (smapUnit != null)
			{
				WallScript wallScript = smapUnit.wallScript;
				if (wallScript != null)
				{
					SBuilding sbuilding = smapUnit as SBuilding;
					if (sbuilding != null)
					{
						switch (type)
						{
						case WallScript.Type.topLeft:
							wallScript.updateShow(WallScript.Type.bottomRight, false);
							break;
						case WallScript.Type.topRight:
							wallScript.updateShow(WallScript.Type.bottomLeft, false);
							break;
						case WallScript.Type.bottomLeft:
							if (go != null)
							{
								this.updateShow(WallScript.Type.bottomLeft, false);
							}
							break;
						case WallScript.Type.bottomRight:
							if (go != null)
							{
								this.updateShow(WallScript.Type.bottomRight, false);
							}
							break;
						}
					}
				}
			}
		}
	}

	public void init(SMapUnit sm, WallScript.Type type)
	{
		Vector2 mapXY = sm.mapXY;
		// The offsets are x-1 for topLeft, y-1 for topRight, y+1 for bottomLeft and x+1 for
		// bottomRight. For example, at mapXY (5,5), cell (4,5) gets its bottomRight flag and cell
		// (5,6) sets this wall's bottomLeft.
		Vector2 v = new Vector2(mapXY.x - 1f, mapXY.y);
		Vector2 v2 = new Vector2(mapXY.x, mapXY.y - 1f);
		Vector2 v3 = new Vector2(mapXY.x, mapXY.y + 1f);
		Vector2 v4 = new Vector2(mapXY.x + 1f, mapXY.y);
		// lvl must be set before the neighbour calls, because updateShow looks up its sprite set
		// by lvl.
		this.lvl = sm.lvl;
		if (type == WallScript.Type.init)
		{
			this.initWall(v, null, WallScript.Type.topLeft);
			this.initWall(v2, null, WallScript.Type.topRight);
			this.initWall(v3, this, WallScript.Type.bottomLeft);
			this.initWall(v4, this, WallScript.Type.bottomRight);
		}
		if (type == WallScript.Type.empty)
		{
			this.emptyWall(v, null, WallScript.Type.topLeft);
			this.emptyWall(v2, null, WallScript.Type.topRight);
			this.emptyWall(v3, this, WallScript.Type.bottomLeft);
			this.emptyWall(v4, this, WallScript.Type.bottomRight);
		}
	}

	public void updateShow(WallScript.Type type, bool show)
	{
		// Types other than bottomLeft or bottomRight leave both flags unchanged but still redraw
		// the sprite.
		switch (type)
		{
		case WallScript.Type.bottomLeft:
			this._bottomLeft = show;
			break;
		case WallScript.Type.bottomRight:
			this._bottomRight = show;
			break;
		}
		WallResources wallResources = (WallResources)Wall.wallResources[this.lvl];
		// A level with no table entry returns here, with the flag already changed but the sprite
		// untouched.
		if (wallResources == null)
		{
			return;
		}
		Vector3 localScale = Vector3.zero;
		Vector3 localEulerAngles = Vector3.zero;
		Vector3 localPosition = Vector3.zero;
		// The four flag tests exclude each other, so exactly one branch fires and the zero vectors
		// are always replaced. For example, lvl 3 with only bottomLeft set uses position
		// (-2,5,-10) and scale (53,55,1).
		if (this._bottomLeft && this._bottomRight)
		{
			this.mainSprite.spriteName = wallResources.mainSpriteLeftRight;
			localScale = wallResources.mainSpriteLeftRightX;
			localPosition = wallResources.mainSpriteLeftRightP;
			localEulerAngles = wallResources.mainSpriteLeftRightR;
		}
		if (!this._bottomLeft && !this._bottomRight)
		{
			this.mainSprite.spriteName = wallResources.mainSpriteNone;
			localScale = wallResources.mainSpriteNoneX;
			localPosition = wallResources.mainSpriteNoneP;
			localEulerAngles = wallResources.mainSpriteNoneR;
		}
		if (!this._bottomLeft && this._bottomRight)
		{
			this.mainSprite.spriteName = wallResources.mainSpriteRight;
			localScale = wallResources.mainSpriteRightX;
			localPosition = wallResources.mainSpriteRightP;
			localEulerAngles = wallResources.mainSpriteRightR;
		}
		if (this._bottomLeft && !this._bottomRight)
		{
			this.mainSprite.spriteName = wallResources.mainSpriteLeft;
			localScale = wallResources.mainSpriteLeftX;
			localPosition = wallResources.mainSpriteLeftP;
			localEulerAngles = wallResources.mainSpriteLeftR;
		}
		this.mainSprite.transform.localEulerAngles = localEulerAngles;
		this.mainSprite.transform.localPosition = localPosition;
		this.mainSprite.transform.localScale = localScale;
	}

	/// <summary>
	/// The first four values name neighbour directions, and init and empty choose whether init sets
	/// or clears the joins.
	/// </summary>
	public enum Type
	{
		topLeft,
		topRight,
		bottomLeft,
		bottomRight,
		init,
		empty
	}
}
