using UnityEngine;

/// <summary>
/// One thing the next level unlocks: a sprite or SWF icon, "x num" when num is above 0, and the
/// "new" mark when it was not there before.
/// </summary>
public class CellUnLock : UIEventListener
{
	public UISprite wpSpr;
	public MovieClipBehaviour wpMcb;
	public UILabel numLab;
	public GameObject newObj;

	public void initView(bool isNew, int num, string wpImg, string swfStr, string swfKey, bool isSwf)
	{
		newObj.SetActive(isNew);
		numLab.text = num > 0 ? "x" + num : string.Empty;
		wpSpr.gameObject.SetActive(!isSwf);
		wpMcb.gameObject.SetActive(isSwf);
		if (isSwf) {
			UIDataUtil.initMovieClipBehaviour(swfKey, wpMcb, swfStr, wpImg);
		} else {
			UIDataUtil.setUIImgAutoScale(wpSpr, wpImg, 80, 80);
		}
	}
}
