/*
 * Panel subclass that stores each newly constructed instance in its own static self field.
 */
using Database;
using UnityEngine;

public class UIAirDefense : UIDefenseBuild
{
	public static new UIAirDefense self ;

	public UIAirDefense()
	{
		self = this;
	}
}
