/*
 * Positions and skins the archer tower and drives the archers standing on it. dial2 holds the last
 * facing: palyDial and palyAttack compute a new direction and play idle or attack on every role in
 * sRoles, while palyDial2 replays the stored direction. getSoldierCoordinates supplies the three
 * archer offsets that all towers share.
 */
using System;
using UnityEngine;
using System.Collections;
using Database;

public class SArcher_Tower : SBuilding {
	/// <summary>
	/// Last computed facing, reused by palyDial2.
	/// </summary>
	Utl.Direction dial2=Utl.Direction.forward;
	public static ArrayList soldierCoordinates;

	public void initLocalPosition() {
		if(initXY==Vector3.zero) {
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
		mapXY=Vector2.zero;
	}

	public static ArrayList getSoldierCoordinates(int lvl) {
		// The list is built once and cached statically, so the lvl of the first call fixes the
		// offsets for every later call until the list is emptied.
		if(soldierCoordinates==null || soldierCoordinates.Count<1) {
			soldierCoordinates=new ArrayList();
			int cy=lvl;
			// Level 11 rises 7 more: lvl 11 gives cy 18, so the centre slot is (0,53,-6) and the
			// side slots are (±13.5,66,-5).
			if(lvl==11) {
				cy+=7;
			}
			Vector3 v=new Vector3(0, 35+cy, -6);
			Vector3 vLeft=new Vector3(13.5f, 48+cy, -5);
			Vector3 vRight=new Vector3(-13.5f, 48+cy, -5);
			soldierCoordinates.Add(v);
			soldierCoordinates.Add(vLeft);
			soldierCoordinates.Add(vRight);
		}
		return soldierCoordinates;
	}

	public void palyDial(Vector2 to) {
		// The target comes first here and the tower position second, the reverse of the order in
		// palyAttack.
		dial2=Utl.getMoveDirection2(to,transform.localPosition);
		foreach(SRole rs in sRoles) {
			rs.playAction(dial2,ERole.Action.idle);
		}
		
	}
	
	public void palyDial2() {
		foreach(SRole rs in sRoles) {
			rs.playAction(dial2,ERole.Action.idle);
		}
		
	}

	public void palyAttack(Vector2 to) {
		dial2=Utl.getMoveDirection2(transform.localPosition,to);
		foreach(SRole rs in sRoles) {
			rs.playAction(dial2,ERole.Action.attack);
		}
	}

	public void setImg(GameObject mainPanel) {
		Transform mainSprite=mainPanel.transform.Find("mainSprite");
		if(mainSprite!=null) {
			UISprite us=mainSprite.GetComponent<UISprite>();
			string s="Archer Tower_Archer Tower";
			int level=lvl;
			// Reduced-resource mode always shows level 8 art.
			if(SCfg.isReduceResource) {
				level=8;
				s="Archer Tower_Archer Tower8";
			}else{
				s+=lvl;
			}
			us.spriteName=s;
			Vector3 scale=Vector3.zero;
			Vector3 lp=Vector3.zero;
			// Levels 1 to 11 each have their own size, with an upward offset rising from 8 at
			// level 1 to 19 at level 11; any other level leaves both at zero.
			switch(level) {
			case 1:
				scale=new Vector3(78,112,0);
				lp=new Vector3(0,8,0);
				break;
			case 2:
				scale=new Vector3(82,128,0);
				lp=new Vector3(0,10,0);
				break;
			case 3:
				scale=new Vector3(87,130,0);
				lp=new Vector3(0,11,0);
				break;
			case 4:
				scale=new Vector3(93,133,0);
				lp=new Vector3(0,12,0);
				break;
			case 5:
				scale=new Vector3(93,131,0);
				lp=new Vector3(0,13,0);
				break;
			case 6:
				scale=new Vector3(82,124,0);
				lp=new Vector3(0,14,0);
				break;
			case 7:
				scale=new Vector3(81,126,0);
				lp=new Vector3(0,15,0);
				break;
			case 8:
				scale=new Vector3(92,135,0);
				lp=new Vector3(0,16,0);
				break;
			case 9:
				scale=new Vector3(93,136,0);
				lp=new Vector3(0,17,0);
				break;
			case 10:
				scale=new Vector3(94,137,0);
				lp=new Vector3(0,18,0);
				break;
			case 11:
				scale=new Vector3(100,147,0);
				lp=new Vector3(0,19,0);
				break;
			}
			us.transform.localScale=scale;
			us.transform.localPosition=lp;
		
		}
	}
}
