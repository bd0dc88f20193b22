/*
 * Tints four corner sprites with one colour and scales the whole panel uniformly by the given
 * range.
 */
using UnityEngine;
 
public class RangePanel : MonoBehaviour
{
	public UISprite TopLeftSprite;
	public UISprite TopRightSprite;
	public UISprite BottomLeftSprite;
	public UISprite BottomRightSprite;

	public void init(float range,Color color) {
		TopLeftSprite.color=color;
		TopRightSprite.color=color;
		BottomLeftSprite.color=color;
		BottomRightSprite.color=color;
		gameObject.transform.localScale=Vector3.one*range;
	}
}
