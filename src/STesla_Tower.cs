/*
 * Controls the tower's visibility and role animation. palyAttack reveals the tower through show on
 * first use. Once isShow is set, it activates every entry of sRoles and makes it attack. palyDial
 * idles sRole and hides the roles, and hide clears isShow. initLocalPosition either places a new
 * building above the grid or restores a saved one.
 */
using UnityEngine;

public class STesla_Tower : SBuilding {
	private bool isShow = false;
	public MovieClipBehaviour movie;
	public void palyDial(){//播放静止播
		sRole.ldle();
		foreach(SRole sr in sRoles){
			NGUITools.SetActive(sr.gameObject,false);
		}
	}

	public void palyAttack(){
		// When the tower is hidden, show sets isShow before calling back here, so the second pass
		// takes the else branch and the roles attack.
		if(!isShow){
			show();

		}else{
			foreach(SRole sr in sRoles){
				NGUITools.SetActive(sr.gameObject,true);
				sr.attack();
			}
		}
	}

	public void show(){
		if(!isShow){
			NGUITools.SetActive(mainPanel.gameObject,true);
			NGUITools.SetActive(shadowSprite.gameObject,true);

			NGUITools.SetActive(turfSprite.gameObject,true);

			isShow=true;
			sRole.show();
			palyAttack();
		}
	}
	public void hide(){
		isShow=false;
		NGUITools.SetActive(mainPanel.gameObject,false);
		NGUITools.SetActive(shadowSprite.gameObject,false);
		// While stBuilding.cooldown is positive, turf and shadow stay visible after the panel is
		// hidden; otherwise both are hidden.
		if(stBuilding.cooldown>0){
			NGUITools.SetActive(turfSprite.gameObject,true);
			NGUITools.SetActive(shadowSprite.gameObject,true);
		}else{
			NGUITools.SetActive(turfSprite.gameObject,false);
			NGUITools.SetActive(shadowSprite.gameObject,false);
		}
	}
	
	public void initLocalPosition(){
		if(initXY==Vector3.zero){//如果不是从数据库初始化(比如主基地升级,刚刚购买的时候)
			// Example: tiled._num 3 gives Y = 777 - 63 = 714.
			int Y=777-tiled._num*21;
			this.transform.localPosition=new Vector3(0,Y,0);
		}else{
			sfWorker=null;
			if(mainPanel!=null)NGUITools.SetActive(mainPanel.gameObject,true);
			
			if(shadowSprite!=null)NGUITools.SetActive(shadowSprite.gameObject,true);
			if(rangePanel!=null)Destroy(rangePanel.gameObject);//范围
			if(minRangePanel!=null)Destroy(minRangePanel.gameObject);
			if(progressBar!=null) progressBar.hide();
			Transform tf=this.transform.Find("Fence_const");
			if(tf!=null)Destroy(tf.gameObject);//修理中/升级中
			if(Obstacle!=null)NGUITools.SetActive(Obstacle,true);
			if(ruinsSprite!=null)NGUITools.SetActive(ruinsSprite.gameObject,false);
			
			this.transform.localPosition=initXY;
			isClick=true;
			isDrag=true;
			isShow=false;
		}
		NGUITools.SetActive(this.gameObject,true);
		mapXY=Vector2.zero;
	}
}
