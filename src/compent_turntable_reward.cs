/*
 * Shows one turntable reward slot from a Hashtable. init caches the first UISprite, UILabel and
 * TweenScale found under the object and has to run before refresh or playEffect. refresh picks a
 * layout from the "type" entry: "Double" hides the icon and shows a two-line localized text, while
 * any other type shows the "img" icon and the "count" prefixed with "x".
 */
using UnityEngine;
using System.Collections;

public class compent_turntable_reward : MonoBehaviour {
	
	private UISprite _oIcon;
	private UILabel _oNum;
	private TweenScale _ts;
	private Hashtable _data;
	
	public Hashtable reward_data{
		get {return _data; }
		set {_data=value; }
	}
	
	public UISprite Icon{
		get {return _oIcon; }
	}
	
	public UILabel Num{
		get {return _oNum; }
	}

	public void init(){
		_oIcon=GetComponentInChildren<UISprite>();
		_oNum=GetComponentInChildren<UILabel>();
		_ts=GetComponentInChildren<TweenScale>();
	}

	public void refresh() {
		// The "type" entry has to be a string; any value other than "Double" takes the icon
		// layout.
		string type =(string)_data["type"];
		if(type == "Double"){
			if(_oIcon != null){
				_oIcon.enabled = false;
			}
			if(_oNum != null){
				_oNum.transform.localScale  = new Vector3(27,27,1);
				_oNum.transform.localPosition = new Vector3(0,0,-2);
				_oNum.text  = data.DTexts.getStrByTid("TID_shuangbeijiangli1")+"\n"+data.DTexts.getStrByTid("TID_shuangbeijiangli2");
			}
		}else{
			if(_oIcon != null&& _data!=null) {
				_oIcon.enabled = true;
				UIDataUtil.setUIImgAutoScale(_oIcon,(string)_data["img"], 70,60);
			}
			if(_oNum != null) {
				_oNum.transform.localScale  = new Vector3(35,35,1);
				_oNum.transform.localPosition = new Vector3(-0.5f,-27.5f,-2);
				// "count" is unboxed as a double and then truncated to int; for example, 12.0 is
				// formatted by nStr(12) after an "x".
				_oNum.text = "x"+Toolkit.NumEx.nStr((int)(double)_data["count"]);
			}
		}
	}
	
	public void playEffect(){
		if(_ts != null) {
			// Rewinding first makes each call replay the scale tween forward from its start.
			_ts.Reset();
			_ts.Play(true);
		}
	}
	
	public void reset(){
		this.gameObject.transform.localScale = Vector3.one;
	}

}
