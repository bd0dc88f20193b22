/*
 * Reads a binary file from a fixed path at startup, deserializes it as NewbieGuides through
 * B2Input and prints each entry. The file read happens synchronously in Start.
 */
using UnityEngine;
using System.Collections;
using Toolkit;

public class PBsSample : MonoBehaviour {
	public UILabel label;
	// Use this for initialization
	void Start () {
		
		string path = "/Users/lorneto/KingOfClans/Assets/StreamingAssets/pbs/newbie_guide.pb";
		byte[] binary = System.IO.File.ReadAllBytes(path);
		
		print (binary);
		
		Database.NewbieGuides newbies =  Database.NewbieGuides.readInstance (new B2Input (binary));
		System.Collections.ArrayList list = newbies.datas;
		
		foreach (Database.NewbieGuide entity in list) {
			print (entity.ToString());
		}
		
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
