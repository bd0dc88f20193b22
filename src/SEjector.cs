/*
 * Reveals the trap's main panel on its first attack, and later attacks only play the animation;
 * hide resets this.
 */
using UnityEngine;

public class SEjector : STrap {
	private bool isShow;
	public void palyDial(){
		sRole.trapldle ();
	}
	public void palyAttack(){
		if(!isShow){
			show();
		}else{
			sRole.trapAttack ();
		}
	}
	public void show(){
		if(!isShow){
			NGUITools.SetActive(mainPanel.gameObject,true);
			isShow=true;
			sRole.trapAttack ();
		}
	}
	public void hide(){
		isShow=false;
		NGUITools.SetActive(mainPanel.gameObject,false);
	}
}
