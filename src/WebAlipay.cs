/*
 * Opens a given URL with Unity's Application.OpenURL, skipping null; the constructor makes self
 * the latest instance.
 */
using UnityEngine;
using Toolkit;

public class WebAlipay : MonoBehaviour {
	
	// 静态实例
	public static WebAlipay self = null;
	
	public WebAlipay() 
	{
		self = this;
	}
	
	private string _url = null;
	public string url{
		get{
			return _url;
		}
		set{
			this._url = value;
		}
	}
	public void openUrl(string url_)
	{
		if (url_ != null) {
			Application.OpenURL(url_);
		} 
	}
}
