using UnityEngine;

public class TestSampe : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Vector2 a = new Vector2(0,0);
		Vector2 b = new Vector2(1,1);
		// This runs in Update, so it logs again every frame.
		float c = Vector2.Angle(a, b);
		MonoBehaviour.print(c);
	}

}
