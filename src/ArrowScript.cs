/*
 * Positions four corner arrow sprites around a tiled footprint and toggles which of them are
 * visible. line re-runs the corner layout, then shows only the chosen sprite and the arrow object;
 * lineOn checks that state; initWall shows every sprite but hides the arrow object.
 */
using System;
using System.Linq;
using System.Collections;
using UnityEngine;
public class ArrowScript : MonoBehaviour
{
	public UISprite sprite_1 = null;
	public UISprite sprite_2= null;
	public UISprite sprite_3= null;
	public UISprite sprite_4= null;
	public UITiledSprite tile = null;
	/// <summary>
	/// Filled once, in sprite_1 to sprite_4 order, by whichever of line, lineOn or initWall runs
	/// first.
	/// </summary>
	private System.Collections.ArrayList list = new System.Collections.ArrayList();
	public void init () {
	// Skips the layout unless the tile and all four sprites are assigned.
	if(tile != null && sprite_1 != null && sprite_2 != null && sprite_3 != null && sprite_4 != null)
	{
		int wallNum = tile._num;
		// Offsets grow with the tile count, for example with _num 3: x = 27 + 27 + 5 = 59 and y =
		// 21 + 21 + 5 = 47.
		float length_x = 27.0f+((wallNum-1)*13.5f)+5;
		float length_y = 21.0f+((wallNum-1)*10.5f)+5;
		Vector3 localPosition_sprite = sprite_1.transform.localPosition;
		// Corners are sprite_1 top-left, sprite_2 top-right, sprite_3 bottom-left and sprite_4
		// bottom-right; z is kept.
		localPosition_sprite.x = -length_x;
		localPosition_sprite.y = length_y;
		sprite_1.transform.localPosition = localPosition_sprite;
		
		localPosition_sprite = sprite_2.transform.localPosition;
		localPosition_sprite.x = length_x;
		localPosition_sprite.y = length_y;
		sprite_2.transform.localPosition = localPosition_sprite;
		
		localPosition_sprite = sprite_3.transform.localPosition;
		localPosition_sprite.x = -length_x;
		localPosition_sprite.y = -length_y;
		sprite_3.transform.localPosition = localPosition_sprite;
		
		localPosition_sprite = sprite_4.transform.localPosition;
		localPosition_sprite.x = length_x;
		localPosition_sprite.y = -length_y;
		sprite_4.transform.localPosition = localPosition_sprite;	
	}	
	}

	public void line (UISprite sprite) 
	{
		init();
		if(list.Count < 1)
		{
		  list.Add(sprite_1);
		  list.Add(sprite_2);
		  list.Add(sprite_3);
		  list.Add(sprite_4);
		}
		foreach(UISprite item in list)
		{
			if(sprite == item)
			{
				NGUITools.SetActive(item.gameObject , true);
			}
			else
			{
				NGUITools.SetActive(item.gameObject , false);
			}
				
		}
		NGUITools.SetActive(this.gameObject , true);
	}
	public bool lineOn(UISprite sprite)
	{
		if(list.Count < 1)
		{
		  list.Add(sprite_1);
		  list.Add(sprite_2);
		  list.Add(sprite_3);
		  list.Add(sprite_4);
		}
		
		bool isOn = false;
		
		foreach(UISprite item in list)
		{
			// True only when the argument is one of the four and both it and this object are
			// active themselves.
			if(sprite == item && this.gameObject.activeSelf && item.gameObject.activeSelf)
			{
				isOn = true;
				break;
			}
			else
			{
				isOn = false;
			}
				
		}
		return isOn;
	}
	public void initWall()
	{
		if(list.Count < 1)
		{
		  list.Add(sprite_1);
		  list.Add(sprite_2);
		  list.Add(sprite_3);
		  list.Add(sprite_4);
		}
		
		foreach(UISprite item in list)
		{
				NGUITools.SetActive(item.gameObject , true);
				
		}
		NGUITools.SetActive(this.gameObject , false);
	}
}
