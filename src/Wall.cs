/*
 * Places a wall back on the map and holds the per-level sprite table that WallScript.updateShow
 * reads. init fills wallResources once with levels 1 to 10, and each entry gives sprite names plus
 * position, rotation and scale vectors for the four neighbour cases. initLocalPosition either
 * restores a wall that has a WallScript to its saved initXY with both neighbour joins cleared, or
 * parks it at a fixed spot; then it activates the wall and zeroes mapXY. Until init has run,
 * updateShow finds no entry and leaves wall sprites unchanged.
 */
using System;
using System.Collections;
using UnityEngine;

public class Wall : SBuilding
{
	/// <summary>
	/// The branch depends on whether wallScript is set, not on initXY as it does in
	/// SWorker_Building.initLocalPosition.
	/// </summary>
	public void initLocalPosition()
	{
		if (this.wallScript != null)
		{
			// Clearing both bottom flags leaves the lone-wall (None) sprite for this level. Each
			// call redraws the sprite, so the result of the second call is what stays.
			this.wallScript.updateShow(WallScript.Type.bottomLeft, false);
			this.wallScript.updateShow(WallScript.Type.bottomRight, false);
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
			// Any child named Fence_const is removed. Unity's Destroy takes effect at the end of
			// the frame, not at once.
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
			this.isClick = true;
			this.isDrag = true;
			// Labels go back to fixed heights above the restored wall.
			this.nameLabel.transform.localPosition = new Vector3(0f, 129.5f, 0f);
			this.lvlLabel.transform.localPosition = new Vector3(0f, 103.2444f, 0f);
		}
		else
		{
			// Walls without a WallScript go to a fixed spot, and their panels and flags are left
			// as they were.
			base.transform.localPosition = new Vector3(0f, 756f, -10f);
		}
		NGUITools.SetActive(base.gameObject, true);
		// Zeroing mapXY means the wall names no grid cell until it is placed again.
		this.mapXY = Vector2.zero;
	}

	/// <summary>
	/// Keys are boxed ints 1 to 10 that map to WallResources. An int level looks up by value, and a
	/// level outside that range returns null instead of throwing.
	/// </summary>
	public static Hashtable wallResources = new Hashtable();

	/// <summary>
	/// In every level, Left reuses the Right sprite name with rotation (180,0,180). That rotation
	/// equals a half turn about Y, so the same picture faces the other way.
	/// </summary>
	public static void init()
	{
		// The Count guard makes init run only once. Without it a second call would throw, because
		// Hashtable.Add rejects a key that is already present.
		if (Wall.wallResources.Count != 0)
		{
			return;
		}
		// At level 1 all four cases share position (0,7.5,-10) and scale (53,56,1), so only the
		// sprite name and the Left rotation differ between cases.
		Wall.wallResources.Add(1, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl1_defense_wall_lvl1",
			mainSpriteLeft = "defense_wall_lvl1_defense_wall_lvl1_2",
			mainSpriteRight = "defense_wall_lvl1_defense_wall_lvl1_2",
			mainSpriteLeftRight = "defense_wall_lvl1_defense_wall_lvl1_3",
			mainSpriteNoneP = new Vector3(0f, 7.5f, -10f),
			mainSpriteLeftP = new Vector3(0f, 7.5f, -10f),
			mainSpriteRightP = new Vector3(0f, 7.5f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 7.5f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 56f, 1f),
			mainSpriteLeftX = new Vector3(53f, 56f, 1f),
			mainSpriteRightX = new Vector3(53f, 56f, 1f),
			mainSpriteLeftRightX = new Vector3(53f, 56f, 1f)
		});
		// Level 2 differs from level 1 only in its height offset of 6.5 and its scale height of
		// 54.
		Wall.wallResources.Add(2, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl2_defense_wall_lvl2",
			mainSpriteLeft = "defense_wall_lvl2_defense_wall_lvl2_2",
			mainSpriteRight = "defense_wall_lvl2_defense_wall_lvl2_2",
			mainSpriteLeftRight = "defense_wall_lvl2_defense_wall_lvl2_3",
			mainSpriteNoneP = new Vector3(0f, 6.5f, -10f),
			mainSpriteLeftP = new Vector3(0f, 6.5f, -10f),
			mainSpriteRightP = new Vector3(0f, 6.5f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 6.5f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 54f, 1f),
			mainSpriteLeftX = new Vector3(53f, 54f, 1f),
			mainSpriteRightX = new Vector3(53f, 54f, 1f),
			mainSpriteLeftRightX = new Vector3(53f, 54f, 1f)
		});
		// Level 3 is the first level with a separate position for each case: Left shifts x to -2,
		// Right to +2, and LeftRight widens to 58. For example, both neighbours set gives the
		// LeftRight sprite at (2,5,-10) with scale (58,55,1).
		Wall.wallResources.Add(3, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl3_defense_wall_lvl3",
			mainSpriteLeft = "defense_wall_lvl3_defense_wall_lvl3_2",
			mainSpriteRight = "defense_wall_lvl3_defense_wall_lvl3_2",
			mainSpriteLeftRight = "defense_wall_lvl3_defense_wall_lvl3_3",
			mainSpriteNoneP = new Vector3(2f, 7f, -10f),
			mainSpriteLeftP = new Vector3(-2f, 5f, -10f),
			mainSpriteRightP = new Vector3(2f, 6f, -10f),
			mainSpriteLeftRightP = new Vector3(2f, 5f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 55f, 1f),
			mainSpriteLeftX = new Vector3(53f, 55f, 1f),
			mainSpriteRightX = new Vector3(53f, 55f, 1f),
			mainSpriteLeftRightX = new Vector3(58f, 55f, 1f)
		});
		// Level 4 uses one position (0,6,-10) for every case and widens only LeftRight, to 56.
		Wall.wallResources.Add(4, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl4_defense_wall_lvl4",
			mainSpriteLeft = "defense_wall_lvl4_defense_wall_lvl4_2",
			mainSpriteRight = "defense_wall_lvl4_defense_wall_lvl4_2",
			mainSpriteLeftRight = "defense_wall_lvl4_defense_wall_lvl4_3",
			mainSpriteNoneP = new Vector3(0f, 6f, -10f),
			mainSpriteLeftP = new Vector3(0f, 6f, -10f),
			mainSpriteRightP = new Vector3(0f, 6f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 6f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 53f, 1f),
			mainSpriteLeftX = new Vector3(53f, 53f, 1f),
			mainSpriteRightX = new Vector3(53f, 53f, 1f),
			mainSpriteLeftRightX = new Vector3(56f, 53f, 1f)
		});
		// Level 5 widens Left and Right to 55 and LeftRight to 58, and lowers LeftRight to y 3
		// while the other cases stay at 5.
		Wall.wallResources.Add(5, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl5_defense_wall_lvl5",
			mainSpriteLeft = "defense_wall_lvl5_defense_wall_lvl5_2",
			mainSpriteRight = "defense_wall_lvl5_defense_wall_lvl5_2",
			mainSpriteLeftRight = "defense_wall_lvl5_defense_wall_lvl5_3",
			mainSpriteNoneP = new Vector3(0f, 5f, -10f),
			mainSpriteLeftP = new Vector3(0f, 5f, -10f),
			mainSpriteRightP = new Vector3(0f, 5f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 3f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 53f, 1f),
			mainSpriteLeftX = new Vector3(55f, 53f, 1f),
			mainSpriteRightX = new Vector3(55f, 53f, 1f),
			mainSpriteLeftRightX = new Vector3(58f, 53f, 1f)
		});
		// Level 6 raises every case to y 13 (LeftRight to 11) with None at x -2. Widths grow 53,
		// 57, 57, 60 from None to LeftRight at a scale height of 66.
		Wall.wallResources.Add(6, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl6_defense_wall_lvl6",
			mainSpriteLeft = "defense_wall_lvl6_defense_wall_lvl6_2",
			mainSpriteRight = "defense_wall_lvl6_defense_wall_lvl6_2",
			mainSpriteLeftRight = "defense_wall_lvl6_defense_wall_lvl6_3",
			mainSpriteNoneP = new Vector3(-2f, 13f, -10f),
			mainSpriteLeftP = new Vector3(0f, 13f, -10f),
			mainSpriteRightP = new Vector3(0f, 13f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 11f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 66f, 1f),
			mainSpriteLeftX = new Vector3(57f, 66f, 1f),
			mainSpriteRightX = new Vector3(57f, 66f, 1f),
			mainSpriteLeftRightX = new Vector3(60f, 66f, 1f)
		});
		// Level 7 sets opposite x offsets, Left at -2 and Right at +2, both at y 12.5, with None
		// at 13.5 and LeftRight at 12.
		Wall.wallResources.Add(7, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl7_defense_wall_lvl7",
			mainSpriteLeft = "defense_wall_lvl7_defense_wall_lvl7_2",
			mainSpriteRight = "defense_wall_lvl7_defense_wall_lvl7_2",
			mainSpriteLeftRight = "defense_wall_lvl7_defense_wall_lvl7_3",
			mainSpriteNoneP = new Vector3(0f, 13.5f, -10f),
			mainSpriteLeftP = new Vector3(-2f, 12.5f, -10f),
			mainSpriteRightP = new Vector3(2f, 12.5f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 12f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 68f, 1f),
			mainSpriteLeftX = new Vector3(54f, 68f, 1f),
			mainSpriteRightX = new Vector3(54f, 68f, 1f),
			mainSpriteLeftRightX = new Vector3(58f, 68f, 1f)
		});
		// Level 8 keeps y 9 for every case, with widths 53, 59, 59 and 64.
		Wall.wallResources.Add(8, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl8_defense_wall_lvl8",
			mainSpriteLeft = "defense_wall_lvl8_defense_wall_lvl8_2",
			mainSpriteRight = "defense_wall_lvl8_defense_wall_lvl8_2",
			mainSpriteLeftRight = "defense_wall_lvl8_defense_wall_lvl8_3",
			mainSpriteNoneP = new Vector3(0f, 9f, -10f),
			mainSpriteLeftP = new Vector3(0f, 9f, -10f),
			mainSpriteRightP = new Vector3(0f, 9f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 9f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 59f, 1f),
			mainSpriteLeftX = new Vector3(59f, 59f, 1f),
			mainSpriteRightX = new Vector3(59f, 59f, 1f),
			mainSpriteLeftRightX = new Vector3(64f, 59f, 1f)
		});
		// Level 9 keeps y 13.5 and a scale height of 68 for every case, with widths 53, 57, 57 and
		// 64.
		Wall.wallResources.Add(9, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl9_defense_wall_lvl9",
			mainSpriteLeft = "defense_wall_lvl9_defense_wall_lvl9_2",
			mainSpriteRight = "defense_wall_lvl9_defense_wall_lvl9_2",
			mainSpriteLeftRight = "defense_wall_lvl9_defense_wall_lvl9_3",
			mainSpriteNoneP = new Vector3(0f, 13.5f, -10f),
			mainSpriteLeftP = new Vector3(0f, 13.5f, -10f),
			mainSpriteRightP = new Vector3(0f, 13.5f, -10f),
			mainSpriteLeftRightP = new Vector3(0f, 13.5f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 68f, 1f),
			mainSpriteLeftX = new Vector3(57f, 68f, 1f),
			mainSpriteRightX = new Vector3(57f, 68f, 1f),
			mainSpriteLeftRightX = new Vector3(64f, 68f, 1f)
		});
		// Level 10 is the last key, and only its LeftRight case shifts x, to 3. Any lvl above 10
		// finds no entry, so updateShow leaves the sprite as it is.
		Wall.wallResources.Add(10, new WallResources
		{
			mainSpriteNone = "defense_wall_lvl10_defense_wall_lvl10",
			mainSpriteLeft = "defense_wall_lvl10_defense_wall_lvl10_2",
			mainSpriteRight = "defense_wall_lvl10_defense_wall_lvl10_2",
			mainSpriteLeftRight = "defense_wall_lvl10_defense_wall_lvl10_3",
			mainSpriteNoneP = new Vector3(0f, 11.5f, -10f),
			mainSpriteLeftP = new Vector3(0f, 11.5f, -10f),
			mainSpriteRightP = new Vector3(0f, 11.5f, -10f),
			mainSpriteLeftRightP = new Vector3(3f, 11.5f, -10f),
			mainSpriteNoneR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftR = new Vector3(180f, 0f, 180f),
			mainSpriteRightR = new Vector3(0f, 0f, 0f),
			mainSpriteLeftRightR = new Vector3(0f, 0f, 0f),
			mainSpriteNoneX = new Vector3(53f, 63f, 1f),
			mainSpriteLeftX = new Vector3(61f, 63f, 1f),
			mainSpriteRightX = new Vector3(61f, 63f, 1f),
			mainSpriteLeftRightX = new Vector3(64f, 63f, 1f)
		});
	}
}
