/*
 * Forwards add and delete clicks to the bound map unit; add also requires the unit's put-down
 * state.
 */
using UnityEngine;

public class PanelAddScript : MonoBehaviour
{
	public UISprite addSprite = null;
	public UISprite delSprite = null;
	public SMapUnit mapUnit = null;
	
	private void addClick()
	{
		if(mapUnit != null && mapUnit.IsPutDownState)
		{
			mapUnit.addUnit();
		}
	}
	
	private void delClick()
	{
		if(mapUnit != null)
		{
			mapUnit.delUnit();
		}
	}
}
