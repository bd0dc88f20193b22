/*
 * Manages a housing building's capacity prompt, standing spots and level art. The nowNum and
 * maxNum setters both compare the current count with the capacity and show the full prompt once it
 * is reached, so either can be set first. point picks a random standing spot. setImg hides the
 * animation in fight or playback mode and chooses sprite and size by level.
 */
using UnityEngine;
using System.Collections;

public class STroop_Housing : SBuilding {
	public int _maxNum;
	public int _nowNum;
	public int count;
	public Hashtable countIDs=new Hashtable();
	public UIPanel standingPanel;
	public MovieClipBehaviour movieClip;
	
	public void initLocalPosition(){
		if(initXY==Vector3.zero){//如果不是从数据库初始化(比如主基地升级,刚刚购买的时候)
			int Y=777-tiled._num*21;
			this.transform.localPosition=new Vector3(0,Y,0);
		}else{
			sfWorker=null;
			if(mainPanel!=null)NGUITools.SetActive(mainPanel.gameObject,true);
			// These setters run with 0 against 0, which counts as full and shows the prompt; the
			// promptPanel line below hides it again.
			maxNum=0;
			nowNum=0;
			count=0;
			countIDs.Clear();
			
			if(promptPanel!=null)NGUITools.SetActive(promptPanel.gameObject,false);
			
			if(shadowSprite!=null)NGUITools.SetActive(shadowSprite.gameObject,true);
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
	
	public Transform point{
		get{
			// Returns null when there is no standing panel or it has no children.
			if(standingPanel==null || standingPanel.transform.childCount==0){
				return null;
			}
			int k=Toolkit.NumEx.NextInt(0,standingPanel.transform.childCount-1);
			return standingPanel.transform.GetChild(k);
		}
	}
	
	public int nowNum{
		get{return _nowNum;}
		set{
			_nowNum= value;
			if(promptPanel!=null){
				// The building is full once the count reaches capacity: 20 of 20 shows the prompt,
				// and 19 of 20 hides it.
				if(_nowNum>=maxNum){
					promptPanel.label.text=data.DTexts.getStrByTid("TID_BUILDING_TEXT_FULL");
					NGUITools.SetActive(promptPanel.gameObject,true);
				}else{
					NGUITools.SetActive(promptPanel.gameObject,false);
				}
			}
		}
	}
	
	public int maxNum{
		get {
			return _maxNum;
		}
		set {
			_maxNum = value;
			if(promptPanel!=null){
				if(_nowNum>=maxNum){
					promptPanel.label.text=data.DTexts.getStrByTid("TID_BUILDING_TEXT_FULL");
					NGUITools.SetActive(promptPanel.gameObject,true);
				}else{
					NGUITools.SetActive(promptPanel.gameObject,false);
				}
			}
		}
	}
	
	
	public void setImg(GameObject mainPanel){//根据当前节点，修改里面图片的大小和参数

		if (movieClip != null) {
			if(GLVar.currMode==GLVar.Mode.fight || GLVar.currMode==GLVar.Mode.playBack){
				NGUITools.SetActive(movieClip.gameObject,false);
			}else{
				NGUITools.SetActive(movieClip.gameObject,true);
			}
		}
		Transform transform=mainPanel.transform.Find("mainSprite");
		
		
		if(transform!=null){
			UISprite sprite=transform.GetComponent<UISprite>();
			string spritename="Troop Housing_Troop Housing";
			int tflvl=lvl;
			// Reduce-resource mode forces the level 7 art and size. Levels outside 1 to 7 leave
			// scale and position at zero.
			if(SCfg.isReduceResource) {
				spritename="Troop Housing_Troop Housing7";
				tflvl=7;//内存过低+2
			}else{
				spritename+=lvl;
			}
			
			sprite.spriteName=spritename;
			
			
			Vector3 scale=Vector3.zero;
			Vector3 v3=Vector3.zero;
			switch (tflvl) {
			case 1:
				scale=new Vector3(78,57,0);
				v3=new Vector3(-6,-9,0);
				break;
			case 2:
				scale=new Vector3(87,75,0);
				v3=new Vector3(-11.5f,0,0);
				break;
			case 3:
				scale=new Vector3(90,79,0);
				v3=new Vector3(-11.5f,-0,0);
				break;
			case 4:
				scale=new Vector3(87,75,0);
				v3=new Vector3(-11.5f,-0,0);
				break;
			case 5:
				scale=new Vector3(87,75,0);
				v3=new Vector3(-11.5f,-0,0);
				break;
			case 6:
				scale=new Vector3(91,80,0);
				v3=new Vector3(-4.51f,-3.11f,0);
				break;
			case 7:
				scale=new Vector3(97,90,0);
				v3=new Vector3(-4.51f,-6,0);
				break;
			}
			sprite.transform.localScale=scale;
			sprite.transform.localPosition=v3;
		}
		
	}
}
