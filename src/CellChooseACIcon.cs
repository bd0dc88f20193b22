using UnityEngine;

/// <summary>
/// One clan badge to pick; icon is its index in UIOwnerAC.icons. A tap passes the cell to the
/// callback.
/// </summary>
public class CellChooseACIcon : UIEventListener
{
	public UISprite iconSpr;
	public int icon;
	private CallbackWithParam exceFunClick;

	void OnClick()
	{
		if (exceFunClick != null) {
			exceFunClick(this);
		}
	}

	public void initIconView(int index, string iconImg, CallbackWithParam clickFun)
	{
		icon = index;
		exceFunClick = clickFun;
		UIDataUtil.setUIImgAutoScale(iconSpr, iconImg, 80, 80);
	}
}
