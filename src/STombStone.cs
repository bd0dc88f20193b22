/*
 * Obstacle type that adds three NGUI tween references: two alpha and one position.
 */
using UnityEngine;

public class STombStone : SObstacle {

	public TweenAlpha twAlpha1;
	public TweenAlpha twAlpha2;
	public TweenPosition twPosition;

}
