using UnityEngine;

/// <summary>
/// Reward effect: "+amount" with the resource icon and "+exp" (hidden when 0) rise from pos for a
/// second, then the effect removes itself.
/// </summary>
public class UICResExpEffect : UIPBase
{
	public UISprite resSpr;
	public UILabel resLab;
	public GameObject expObj;
	public UILabel expLab;

	void OnClick() {}

	public static GameObject preInitView(GameObject parent, GameObject selfPre, Vector3 pos, string res, int resNum, int exp)
	{
		GameObject go = NGUITools.AddChild(parent, selfPre);
		go.name = "Panel_ResExpEffect";
		UICResExpEffect eff = go.GetComponent<UICResExpEffect>();
		go.transform.localPosition = pos;
		eff.initEffectView(res, resNum, exp);
		return go;
	}

	public void initEffectView(string res, int resNum, int exp)
	{
		UIDataUtil.setUIImgAutoScale(resSpr, UIDataUtil.getResUIImgString(res), 32, 32);
		resSpr.gameObject.SetActive(resNum > 0);
		resLab.text = resNum > 0 ? "+" + resNum : string.Empty;
		expObj.SetActive(exp > 0);
		expLab.text = "+" + exp;
		gameObject.SetActive(true);
		TweenPosition tp = TweenPosition.Begin(gameObject, 1f, transform.localPosition + new Vector3(0, 80, 0));
		tp.eventReceiver = gameObject;
		tp.callWhenFinished = "effectFinished";
	}

	private void effectFinished()
	{
		Destroy(gameObject);
	}
}
