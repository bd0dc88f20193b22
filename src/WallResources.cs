/*
 * Holds the sprite set for one wall level: a sprite name and rotation (R), position (P) and scale
 * (X) vectors for each of four neighbour cases, which WallScript.updateShow applies to its
 * mainSprite.
 */
using UnityEngine;

public class WallResources
{
	public string mainSpriteNone;

	public string mainSpriteLeft;

	public string mainSpriteRight;

	public string mainSpriteLeftRight;

	public Vector3 mainSpriteNoneR;

	public Vector3 mainSpriteLeftR;

	public Vector3 mainSpriteRightR;

	public Vector3 mainSpriteLeftRightR;

	public Vector3 mainSpriteNoneP;

	public Vector3 mainSpriteLeftP;

	public Vector3 mainSpriteRightP;

	public Vector3 mainSpriteLeftRightP;

	public Vector3 mainSpriteNoneX;

	public Vector3 mainSpriteLeftX;

	public Vector3 mainSpriteRightX;

	public Vector3 mainSpriteLeftRightX;
}
