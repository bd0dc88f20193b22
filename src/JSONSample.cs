using UnityEngine;
using Toolkit;

public class JSONSample : MonoBehaviour {
	public TextAsset tex;
	// Use this for initialization
	void  Start () {
		Debug.Log(tex.bytes.Length);
		
		Database.Faqs ts = Database.Faqs.readInstance (new B2Input (tex.bytes));
		Debug.Log(ts.datas.Count);
		// Indexing at 1 needs at least two records in the asset, or this throws
		// ArgumentOutOfRangeException.
		Debug.Log(((Database.Faq)ts.datas[1]).ToString());
	}
	
	// Update is called once per frame
	void  Update () {
		
	}
	
	
}
