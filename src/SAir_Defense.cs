/*
 * Positions and skins the air defense building. initLocalPosition either places a fresh building
 * at a height set by its footprint or returns an already placed one to initXY, undoing the visuals
 * shown while it was being placed. setImg picks the sprite for the current level along with its
 * size and offset.
 */
using UnityEngine;
using Database;

public class SAir_Defense : SBuilding {


	public void initLocalPosition() {
		if(initXY==Vector3.zero) {
			// Larger footprints sit lower: _num 3 gives y 777-63=714.
			int cy=777-tiled._num*21;
			transform.localPosition=new Vector3(0,cy,0);
		}else {
			sfWorker=null;
			if(mainPanel!=null) {
				NGUITools.SetActive(mainPanel.gameObject,true);
			}
			if(shadowSprite!=null) {
				NGUITools.SetActive(shadowSprite.gameObject,true);
			}
			if(rangePanel!=null) {
				Destroy(rangePanel.gameObject);
			}
			if(minRangePanel!=null) {
				Destroy(minRangePanel.gameObject);
			}
			if(progressBar!=null) {
				progressBar.hide();
			}
			Transform t=transform.Find("Fence_const");
			if(t!=null) {
				Destroy(t.gameObject);
			}
			
			if(Obstacle!=null) {
				NGUITools.SetActive(Obstacle,true);
			}
			if(ruinsSprite!=null) {
				NGUITools.SetActive(ruinsSprite.gameObject,false);
			}
			
			transform.localPosition=initXY;
			isClick=true;
			isDrag=true;
		}
		NGUITools.SetActive(gameObject,true);
		// mapXY is cleared in both branches, so the building holds no map cell until one is
		// assigned.
		mapXY=Vector2.zero;
	}

	public void setImg(GameObject mainPanel) {
		Transform mainSprite=mainPanel.transform.Find("mainSprite");
		if(mainSprite!=null) {
			UISprite us=mainSprite.GetComponent<UISprite>();
			string s="Air Defense_Air Defense"; 
			int level=lvl;
			// Reduced-resource mode always shows level 5 art, whatever the real level.
			if(SCfg.isReduceResource) {
				s="Air Defense_Air Defense5";
				level=5;
			}else{
				s+=lvl;
			}
			us.spriteName=s;
			Vector3 scale=Vector3.zero;
			Vector3 lp=Vector3.zero;
			// A level outside 1 to 7 leaves scale and offset at zero.
			switch(level) {
			case 1:
				scale=new Vector3(52,88,0);
				lp=new Vector3(1,16,0);
				break;
			case 2:
				scale=new Vector3(52,95,0);
				lp=new Vector3(1,16,0);
				break;
			case 3:
				scale=new Vector3(52,98,0);
				lp=new Vector3(1,16,0);
				break;
			case 4:
				scale=new Vector3(79,124,0);
				lp=new Vector3(1,23.8f,0);
				break;
			case 5:
				scale=new Vector3(74,114,0);
				lp=new Vector3(5,23.8f,0);
				break;
			case 6:
				scale=new Vector3(71,76,0);
				lp=new Vector3(5,3,0);
				break;
			case 7:
				scale=new Vector3(71,78,0);
				lp=new Vector3(5,3,0);
				break;
			}
			us.transform.localScale=scale;
			us.transform.localPosition=lp;
		}
	}

}
