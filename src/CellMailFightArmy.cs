/*
 * Draws one army icon in a battle mail: the icon shrunk to 50 by 50, an x count label, and level
 * stars.
 */
using UnityEngine;
using Toolkit;

public class CellMailFightArmy : UIEventListener {
	public UISprite armySpr;//icon
	public GameObject starObj;
	public UILabel numLab;//num

	public void initCellView(string imgName, int num, int lvl){
		UIDataUtil.setUIImgLessenBy(armySpr, imgName, 50, 50);
		string tstr = string.Empty;
		if(num > 0){
			tstr = "x" + num;
		}
		numLab.text = tstr;
		int c = starObj.transform.GetChildCount();
		for(int i = 0; i < c; i++){
			Transform tf = starObj.transform.GetChild(i);
			tf.gameObject.SetActive(false);
			// Stars appear only above level 1; level 3 shows the children named 000, 001 and 002.
			if(lvl > 1){
				for(int m = 0; m < lvl; m++){
					if(tf.name == "00" + m){
						tf.gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
