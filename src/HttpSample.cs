using UnityEngine;

public class HttpSample : MonoBehaviour {
	public UILabel label;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	/// <summary>
	/// NGUI calls this by message on the clicked object. No code here calls it.
	/// </summary>
	void OnClick(){
		Debug.Log("http sample");
	}
}
