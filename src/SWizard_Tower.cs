/*
 * Restores or places the building, turns its roles toward a point for idle or attack, and sizes
 * its sprite by level. dial2 keeps the last direction, so palyDial2 replays whatever palyDial or
 * palyAttack last set.
 */
using UnityEngine;

public class SWizard_Tower : SBuilding {

	private Utl.Direction dial2=Utl.Direction.forward;
	
	public void initLocalPosition(){
		if(initXY==Vector3.zero){//如果不是从数据库初始化(比如主基地升级,刚刚购买的时候)
			// Example: tiled._num 2 gives Y = 777 - 42 = 735.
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
		}
		NGUITools.SetActive(this.gameObject,true);
		mapXY=Vector2.zero;
	}
	
	public void palyDial(Vector2 to){//播放静止播
		// Idle passes the target before the tower position; palyAttack passes them to the same
		// helper in the opposite order.
		dial2=Utl.getMoveDirection2(to,(Vector2)this.transform.localPosition);
		foreach(SRole sr in sRoles){
			sr.playAction(dial2,ERole.Action.idle);
		}
	}
	
	public void palyDial2(){
		foreach(SRole sr in sRoles){
			sr.playAction(dial2,ERole.Action.idle);
		}
	}
	
	public void palyAttack(Vector2 to){//播放攻击
		dial2=Utl.getMoveDirection2((Vector2)this.transform.localPosition,to);
		foreach(SRole sr in sRoles){
			sr.playAction(dial2,ERole.Action.attack);
		}
	}
	
	public void setImg(GameObject mainPanel){
		Transform transform=mainPanel.transform.Find("mainSprite");
		if(transform!=null){
			UISprite sprite=transform.GetComponent<UISprite>();
			string spritename="Wizard Tower_Wizard Tower";
			int tflvl=lvl;
			// Reduce-resource mode forces the level 6 art. Every level from 1 to 7 gets the same
			// scale and offset, and any other level leaves both at zero.
			if(SCfg.isReduceResource) {
				spritename="Wizard Tower_Wizard Tower6";
				tflvl=6;//内存过低+2
			}else{
				spritename+=lvl;
			}
			
			sprite.spriteName=spritename;
			Vector3 scale=Vector3.zero;
			Vector3 v3=Vector3.zero;
			
			switch (tflvl) {
			case 1:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 2:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 3:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 4:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 5:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 6:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			case 7:
				scale=new Vector3(70,100,0);
				v3=new Vector3(10,5,0);
				break;
			}
			sprite.transform.localScale=scale;
			sprite.transform.localPosition=v3;
		}
	}
}
